/*
 * Adapts a job cache built by JobCacheFactory for one job request to ICacheService. It stores job
 * items, answers whether an id is cached or committed, and lists incomplete jobs. Init must be
 * called first with the request parameters, because it builds and initializes the cache that every
 * other member uses. Persist then writes the cache out and marks it valid, and Flush logs its
 * failures instead of throwing them.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Factories;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using System;
using System.Collections.Generic;

namespace Selrifen.Rubrik.Services
{
    internal class JobCacheService : ICacheService
    {
        private IJobCache _sessionCache;
        private readonly JobCacheFactory _jobCacheFactory;

        public JobCacheService(JobCacheFactory jobCacheFactory)
        {
            _jobCacheFactory = jobCacheFactory;
        }

        public void Close()
        {
            _sessionCache.Close();
        }

        public void Dispose()
        {
            _sessionCache.Dispose();
        }

        /// <summary>
        /// JobCacheService initialization.
        /// </summary>
        public void Init(JobRequestParams jobRequestParams)
        {
            _sessionCache = _jobCacheFactory.Factory(jobRequestParams, false);
            _sessionCache.Initialize();
        }

        /// <summary>
        /// Persist cache data.
        /// </summary>
        public void Persist()
        {
            _sessionCache.UpdateDbCache();
            // This runs only after UpdateDbCache returns, so an exception during the write leaves
            // the valid status parameter unwritten.
            _sessionCache.SetCacheStatusParameter(JobCache.IsCacheValidStatusParameter, 1);
        }

        public void Set(JobCacheItem item)
        {
            _sessionCache.AddOrUpdateCacheItem(item);
        }

        public bool IsCached(string id)
        {
            return _sessionCache.GetItem(id) != null;
        }

        public List<JobCacheItem> GetIncompleteJobs()
        {
            return _sessionCache.GetIncompleteJobs();
        }

        public bool IsCommitted(string id)
        {
            // An entry that is missing, or is not a JobCacheItem, gives null here and so counts as
            // not committed.
            var item = _sessionCache.GetItem(id) as JobCacheItem;

            if (item == null)
            {
                return false;
            }

            return item.JobState == JobState.Committed;
        }

        public void Flush()
        {
            // Errors are logged rather than thrown, so a failed flush does not stop the caller.
            try
            {
                _sessionCache.Flush();
            }
            catch (Exception ex)
            {
                Logger.LogError("Error during JobCacheService::Flush - Exception {0} - Stack {1}", ex.Message, ex.StackTrace);
            }
        }
    }
}
