using Networker.RestApi.Models;
using Networker.RestApi.Persistence;
using System;
using System.Collections.Generic;

namespace Networker.RestApi.Services
{
    /// <summary>
    /// States of the jobs seen by earlier collection runs. Init before any other call, Persist to keep the changes,
    /// Dispose at the end of a phase.
    /// </summary>
    internal interface ICacheService : IDisposable
    {
        /// <summary>
        /// Opens the cache kept in that folder.
        /// </summary>
        void Init(string rawCapturePath);

        /// <summary>
        /// Writes the cached states.
        /// </summary>
        void Persist();

        /// <summary>
        /// Records the state of a job.
        /// </summary>
        void Set(string jobId, JobState jobState);

        /// <summary>
        /// Whether the job has a state in the cache.
        /// </summary>
        bool IsCached(JobItem jobItem);

        /// <summary>
        /// Every cached job state.
        /// </summary>
        List<JobCacheItem> GetItems();

        /// <summary>
        /// Whether the job was committed by an earlier run.
        /// </summary>
        bool IsCommitted(JobItem jobItem);
    }
}
