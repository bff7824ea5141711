/*
 * Holds one collection run: its date range, the finished jobs, the known pools and the jobs
 * grouped under a state string key.
 */
using System.Collections.Generic;
using System;

namespace Networker.RestApi.Models
{
    internal class JobContext
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        public List<Job> FinishedJobs { get; set; }

        public List<Pool> Pools { get; set; }

        public Dictionary<string, List<Job>> JobsByState { get; set; }
        
    }
}
