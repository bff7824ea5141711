/*
 * Implements ICacheService with a plain list of job entries held only in memory. Init, Persist and
 * Dispose do nothing, so all state is lost when the instance goes away. Lookups scan the list and
 * compare job ids to stored names with string.CompareTo.
 */
using Networker.RestApi.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Networker.RestApi.Services
{
    internal class MemoryCacheService : ICacheService, IDisposable
    {
        private List<JobCacheItem> _jobCacheItems = new List<JobCacheItem>();

        public MemoryCacheService()
        {
            

        }

        public void Dispose()
        {
           
        }

        public List<JobCacheItem> GetItems()
        {
            // Returns a copy, so callers cannot change which entries the service holds.
            return _jobCacheItems.ToList(); 
        }

        public void Init(string rawCapturePath)
        {
            return;
        }

        public bool IsCached(Models.JobItem jobItem)
        {
            foreach (var jobCacheItem in _jobCacheItems)
            {
                if (jobItem.Id().CompareTo(jobCacheItem.JobName) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsCommitted(Models.JobItem b)
        {
            foreach (var jobCacheItem in _jobCacheItems)
            {
                if (b.Id().CompareTo(jobCacheItem.JobName) == 0)
                {
                    // The first entry with a matching name decides; a job with no entry counts as
                    // not committed.
                    return jobCacheItem.JobState == JobState.Committed;
                }
            }
            return false;
        }

        public void Persist()
        {
            return;
        }

        public void Set(string jobId, JobState jobState)
        {
            JobCacheItem foundJobCacheItem = null;
            // The loop does not stop at a match, so the last matching entry is the one removed;
            // the new entry is then appended, which moves the job to the end of the list.
            foreach (var jobCacheItem in _jobCacheItems)
            {
                if (jobId.CompareTo(jobCacheItem.JobName) == 0)
                {
                    foundJobCacheItem = jobCacheItem;
                }
            }
            if (foundJobCacheItem != null)
            {
                _jobCacheItems.Remove(foundJobCacheItem);
            }
            _jobCacheItems.Add(new JobCacheItem()
                {
                    JobName = jobId,
                    JobState = jobState
                });
         
        }
    }
}
