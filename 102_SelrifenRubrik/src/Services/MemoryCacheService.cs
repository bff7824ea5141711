/*
 * Keeps job cache items in a private in-memory list for the life of the instance and writes
 * nothing anywhere: Persist, Init and Close do nothing, and Flush empties the list. Items are
 * keyed by Id, matched when string.CompareTo returns 0. Set replaces an existing item by removing
 * it and appending the new one.
 */
using Selrifen.Rubrik.Api.Model;
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Services
{
    internal class MemoryCacheService : ICacheService
    {
        public void Close()
        {

        }

        public void Dispose()
        {

        }

        public void Flush()
        {
            _jobCacheItems.Clear();
        }

        public List<JobCacheItem> GetIncompleteJobs()
        {
            // Returns a new list holding every stored item, whatever its JobState.
            return _jobCacheItems.ToList();
        }

        public void Init(JobRequestParams jobRequestParams)
        {

        }

        public bool IsCached(string id)
        {
            return _jobCacheItems?.FirstOrDefault(s => id.CompareTo(s.Id) == 0) != null;
        }

        public bool IsCommitted(string id)
        {
            foreach (var job in _jobCacheItems)
            {
                if (id.CompareTo(job.Id) == 0)
                {
                    return job.JobState == JobState.Committed;
                }
            }

            return false;
        }

        public void Persist()
        {

        }

        /// <summary>
        /// Example: with items [a, b], Set("a", Committed) removes a and appends a fresh item,
        /// giving [b, a]; only Id and JobState are filled in.
        /// </summary>
        public void Set(string jobId, JobState jobState)
        {
            var currentItem = _jobCacheItems?.FirstOrDefault(s => jobId.CompareTo(s.Id) == 0);

            if (currentItem != null)
            {
                _jobCacheItems.Remove(currentItem);
            }

            _jobCacheItems.Add(new JobCacheItem()
            {
                Id = jobId,
                JobState = jobState
            });
        }

        public void Set(JobCacheItem item)
        {
            JobCacheItem currentItem = null;

            // The loop keeps the last match, but both Set overloads keep at most one item per id,
            // so that is the only match.
            foreach (var job in _jobCacheItems)
            {
                if (item.Id.CompareTo(job.Id) == 0)
                {
                    currentItem = job;
                }
            }

            if (currentItem != null)
            {
                _jobCacheItems.Remove(currentItem);
            }

            _jobCacheItems.Add(item);
        }

        private List<JobCacheItem> _jobCacheItems = new List<JobCacheItem>();
    }
}
