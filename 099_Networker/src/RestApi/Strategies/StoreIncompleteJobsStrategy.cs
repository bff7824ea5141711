/*
 * Records every job in six unfinished-state buckets of a job context as Incomplete in the cache
 * service, keyed by the job's Id as a string. Each bucket is looked up by the string form of its
 * JobStateType value. Like the complete-jobs strategy, it only calls Set and leaves Persist to the
 * caller.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Factories;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using System.Collections.Generic;

namespace Networker.RestApi.Strategies
{
    internal class StoreIncompleteJobsStrategy
    {
        private ICacheService _jobCacheService;

        public StoreIncompleteJobsStrategy(ICacheService jobCacheService)
        {
            _jobCacheService = jobCacheService;
        }

        public void Persist(JobContext jobContext) {

            List<Networker.RestApi.Models.Job> activeJobs = jobContext.JobsByState[JobStates.JobStateType.Active.ToString()];
            List<Networker.RestApi.Models.Job> startedJobs = jobContext.JobsByState[JobStates.JobStateType.Started.ToString()];
            List<Networker.RestApi.Models.Job> queuedJobs = jobContext.JobsByState[JobStates.JobStateType.Queued.ToString()];
            List<Networker.RestApi.Models.Job> sessionActiveJobs = jobContext.JobsByState[JobStates.JobStateType.SessionActive.ToString()];
            List<Networker.RestApi.Models.Job> unknownStateJobs = jobContext.JobsByState[JobStates.JobStateType.Unknown.ToString()];
            List<Networker.RestApi.Models.Job> createdJobs = jobContext.JobsByState[JobStates.JobStateType.Created.ToString()];

            List<Networker.RestApi.Models.Job>[] listsForCaching = new List<Networker.RestApi.Models.Job>[] {
                activeJobs, startedJobs, queuedJobs, sessionActiveJobs, unknownStateJobs, createdJobs
            };

            // A job present in several buckets is simply set again; every write is Incomplete, so
            // the result is the same.
            foreach (var listForCaching in listsForCaching) {
                foreach (Networker.RestApi.Models.Job jobInfo in listForCaching) {
                    string sessionName = jobInfo.Id.ToString();
                    _jobCacheService.Set(sessionName, Persistence.JobState.Incomplete);
                }
            }
        }
    }
}
