using System;
using System.Collections.Generic;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Services
{
    /// <summary>
    /// Job cache kept between runs. Call Init before Set or any lookup, Persist to write, then
    /// Close or Dispose. GetIncompleteJobs lets a later run find jobs that earlier runs could not
    /// commit yet.
    /// </summary>
    internal interface ICacheService : IDisposable
    {
        /// <summary>
        /// Cache initial setup
        /// </summary>
        /// <param name="jobRequestParams">Request Parameters</param>
        void Init(JobRequestParams jobRequestParams);

        /// <summary>
        /// Write cached items
        /// </summary>
        void Persist();

        /// <summary>
        /// Stores a job cache item
        /// </summary>
        /// <param name="item">Job</param>
        void Set(JobCacheItem item);

        /// <summary>
        /// Determines whether the item is already cached
        /// </summary>
        /// <param name="id">Job id</param>
        /// <returns>true if the item is in cache, otherwise false</returns>
        bool IsCached(string id);

        /// <summary>
        /// Retrieves a list of known incomplete jobs
        /// </summary>
        /// <returns>List of incomplete jobs</returns>
        List<JobCacheItem> GetIncompleteJobs();

        /// <summary>
        /// Determines whether a job is commited
        /// </summary>
        /// <param name="id">Job id</param>
        /// <returns>true if committed, otherwise false</returns>
        bool IsCommitted(string id);

        /// <summary>
        /// Cache session
        /// </summary>
        void Flush();

        /// <summary>
        /// Close session
        /// </summary>
        void Close();
    }
}
