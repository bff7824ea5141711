/*
 * Keeps per-job states in a JobCache obtained for a capture path. Init must run before any other
 * member, because every member uses the cache it opens. Persist writes the cache to its database
 * and then sets the validity status parameter to 1. Lookups are keyed on JobItem.Id(), and
 * IsCommitted is true only for an entry whose state is Committed.
 */
using Networker.RestApi.Models;
using Networker.RestApi.Persistence;
using System;
using System.Collections.Generic;

namespace Networker.RestApi.Services
{

    internal class JobCacheService
        : ICacheService, IDisposable
    {
        private JobCache _sessionCache;

        public void Dispose()
        {
            _sessionCache.Dispose();
        }

        public void Init(string rawCapturePath)
        {
            _sessionCache = JobCache.GetInstance(rawCapturePath, false);
            _sessionCache.Initialize();
        }

        public void Persist()
        {
            _sessionCache.UpdateDbCache();
            _sessionCache.SetCacheStatusParameter(JobCache.IsCacheValidStatusParameter, 1);
        }

        public void Set(string jobId, JobState sessionState)
        {
            _sessionCache.AddOrUpdateCacheItem(new JobCacheItem
            {
                JobName = jobId,
                JobState = sessionState
            });
        }

        public bool IsCached(JobItem jobItem)
        {
            return (_sessionCache[jobItem.Id()] != null);
        }

        public List<JobCacheItem> GetItems()
        {
            return _sessionCache.GetItems();
        }

        public bool IsCommitted(JobItem b)
        {
            JobCacheItem item = _sessionCache[b.Id()];
            if (item == null)
            {
                return false;
            }
            else
            {
                return item.JobState == JobState.Committed;
            }
        }
    }
}
