/*
 * Builds the JobContext for a date range. It gathers the jobs whose end time is in the range and
 * all pools. It then makes one extra start-time query for each state that JobStates does not mark
 * as final. The results are keyed by the state's string form, so the number of requests grows with
 * the number of non-final states.
 */
using System;
using System.Collections.Generic;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class JobContextFactory
    {
        private JobStates JobStates = new JobStates();
        private NetworkerService NetworkerService { get; set; }

        public JobContextFactory(NetworkerService networkerService)
        {
            NetworkerService = networkerService;
        }

        public JobContext FactoryAll(DateTime startDate, DateTime endDate)
        {
            var jobs = NetworkerService.GetJobs(startDate, endDate);
            var pools = NetworkerService.GetPools();
            var jobsByState = new Dictionary<string, List<Job>>();

            foreach (var state in JobStates.States)
            {
                // Final states are skipped because their jobs are already in the end-time query.
                // If two states had the same string form, Add would throw on the duplicate key.
                if (!JobStates.IsFinalOfStateMachine(state.ToString()))
                {
                    var jobsByFilter = NetworkerService.GetJobsByStartTime(startDate, endDate, state.ToString());
                    jobsByState.Add(state.ToString(), jobsByFilter);
                }
            }

            return new JobContext
            {
                StartDate = startDate,
                EndDate = endDate,
                FinishedJobs = jobs,
                Pools = pools,
                JobsByState = jobsByState
            };
        }
    }
}
