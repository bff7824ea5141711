/*
 * Abstract base with no implementation of its own: subclasses must supply setup, disposal,
 * closing, item add-or-update, cache writes, a status parameter setter, lookups of incomplete jobs
 * and single items, and flushing.
 */
using Selrifen.ManagedAPI;
using Selrifen.Rubrik.Models;
using System;
using System.Collections.Generic;

namespace Selrifen.Rubrik.Persistence
{
    public abstract class IJobCache : IDisposable
    {
        public abstract void Initialize();
        public abstract void Dispose();
        public abstract void Close();
        internal abstract void AddOrUpdateCacheItem(JobCacheItem item);
        internal abstract void UpdateDbCache();
        internal abstract void SetCacheStatusParameter(string isCacheValidStatusParameter, int v);
        internal abstract List<JobCacheItem> GetIncompleteJobs();
        internal abstract object GetItem(string id);
        internal abstract void Flush();
    }
}
