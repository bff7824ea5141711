/*
 * Wraps a file-backed HostCache opened from the path given at construction, adding and querying
 * host items and writing them back only when something was set. Init must run before any other
 * member, because it creates the cache object the rest use.
 */
using Selrifen.Rubrik.Models;
using Selrifen.Rubrik.Persistence;
using System.Collections.Generic;

namespace Selrifen.Rubrik.Services
{
    internal class HostCacheService : IHostCacheService
    {
        private HostCache _sessionCache;
        private readonly string _filePath;
        /// <summary>
        /// Set sets this and nothing here clears it, so after the first Set every later Persist
        /// writes again.
        /// </summary>
        private bool _changed;

        public HostCacheService(string filePath)
        {
            _filePath = filePath;
        }

        public void Dispose()
        {
            _sessionCache.Dispose();
        }

        /// <summary>
        /// HostCacheService initialization.
        /// </summary>
        public void Init()
        {
            _sessionCache = HostCache.GetInstance(_filePath, false);
            _sessionCache.Initialize();
        }

        /// <summary>
        /// Persist cache data.
        /// </summary>
        public void Persist()
        {
            if (_changed)
            {
                _sessionCache.UpdateDbCache();
            }
        }

        public void Set(HostCacheItem item)
        {
            _changed = true;

            _sessionCache.AddOrUpdateCacheItem(item);
        }

        public bool IsCached(string id)
        {
            // Looks up the id through the cache indexer; a null entry means the id is not cached.
            return _sessionCache[id] != null;
        }

        public List<HostCacheItem> GetItems()
        {
            return _sessionCache.GetItems();
        }
    }
}
