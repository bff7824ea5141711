/*
 * Rebuilds Job objects for cached job entries by asking NetworkerService for each job's current
 * data.
 */
using Networker.RestApi.Models;
using Networker.RestApi.Persistence;
using Networker.RestApi.Services;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class JobFactory
    {
        private NetworkerService _networkerService;
        public JobFactory(NetworkerService networkerService)
        {
            _networkerService = networkerService;
        }


        /// <summary>
        /// Entries whose JobId() is null are skipped, so the result can be shorter than the input.
        /// Every other entry makes one GetJob call, in input order.
        /// </summary>
        public List<Job> FactoryAll(List<JobCacheItem> incompleteItems)
        {
            List<Job> result = new List<Job>();
            foreach (var ji in incompleteItems)
            {
                long? jobId = ji.JobId();
                if (jobId != null)
                {
                    Job job = _networkerService.GetJob((long)jobId);
                    result.Add(job);
                }
            }
            return result;
        }
    }
}
