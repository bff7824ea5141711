/*
 * Marks each given job item as Committed in the cache service under its Id. It never calls
 * Persist, so writing to storage is left to the caller; an empty list changes nothing.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using System.Collections.Generic;

namespace Networker.RestApi.Strategies
{
    internal class StoreCompleteJobsStrategy
    {
        private ICacheService _jobCacheService;

        public StoreCompleteJobsStrategy(ICacheService jobCacheService)
        {
            _jobCacheService = jobCacheService;
        }

        public void Persist(List<JobItem> jobs) {

            foreach (JobItem jobItem in jobs)
            {
                _jobCacheService.Set(jobItem.Id(), Persistence.JobState.Committed);
           }
        }
    }
}
