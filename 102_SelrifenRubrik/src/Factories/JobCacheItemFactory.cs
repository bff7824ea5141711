/*
 * Builds cache entries that track jobs: an incomplete entry stores the data item serialized as
 * JSON, and a committed entry stores only the id with empty data.
 */
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Factories
{
    internal class JobCacheItemFactory
    {
        public JobCacheItem FactoryIncomplete(string id, DataCacheItem data)
        {
            var json = JsonConvert.SerializeObject(data);
            return new JobCacheItem { Id = id, JsonData = json, JobState = JobState.Incomplete };
        }

        public JobCacheItem FactoryCommitted(string id)
        {
            return new JobCacheItem { Id = id, JsonData = "", JobState = JobState.Committed };
        }
    }
}
