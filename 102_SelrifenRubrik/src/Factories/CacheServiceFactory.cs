/*
 * Chooses the job cache implementation from the REST API mode: capture and playback each get a new
 * in-memory cache, and any other mode gets a job-backed cache built from the shared job cache
 * factory.
 */
using Selrifen.Rubrik.Adapters;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Services;

namespace Selrifen.Rubrik.Factories
{
    internal class CacheServiceFactory
    {
        private JobCacheFactory _jobCacheFactory;

        public CacheServiceFactory(JobCacheFactory jobCacheFactory)
        {
            _jobCacheFactory = jobCacheFactory;
        }

        internal ICacheService Factory(RestApiProperties restApiProperties)
        {
            if (restApiProperties.IsCapture())
            {
                return new MemoryCacheService();
            }

            if (restApiProperties.IsPlayback())
            {
                return new MemoryCacheService();
            }

            return new JobCacheService(_jobCacheFactory);
        }
    }
}
