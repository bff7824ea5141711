/*
 * A do-nothing ICacheService: every write, flush and lifecycle call has no effect, and every query
 * reports an empty cache, so each job id reads as neither cached nor committed.
 */
using System.Collections.Generic;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Services
{
    internal class FakeCacheService : ICacheService
    {
        public void Close()
        {

        }

        public void Dispose()
        {

        }

        public void Flush()
        {

        }

        public List<JobCacheItem> GetIncompleteJobs()
        {
            // A new empty list is returned on each call, so callers may change it freely.
            return new List<JobCacheItem>();
        }

        public void Init(JobRequestParams jobRequestParams)
        {

        }

        public bool IsCached(string id)
        {
            return false;
        }

        public bool IsCommitted(string id)
        {
            return false;
        }

        public void Persist()
        {

        }

        public void Set(JobCacheItem item)
        {

        }
    }
}
