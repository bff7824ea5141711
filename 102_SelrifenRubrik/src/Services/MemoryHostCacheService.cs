/*
 * Holds host cache items in an in-memory list that lasts only for the life of the instance; Init,
 * Persist and Dispose do nothing.
 */
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.Rubrik.Services
{
    internal class MemoryHostCacheService : IHostCacheService
    {
        public void Dispose()
        {

        }

        public List<Models.HostCacheItem> GetItems()
        {
            return _hostCacheItems.ToList();
        }

        public void Init()
        {

        }

        public bool IsCached(string id)
        {
            return _hostCacheItems?.FirstOrDefault(s => id.CompareTo(s.Id) == 0) != null;
        }

        public void Persist()
        {

        }

        public void Set(Models.HostCacheItem item)
        {
            // Replaces any item with the same Id, matched when CompareTo returns 0, by removing it
            // and appending the new one at the end.
            var currentItem = _hostCacheItems?.FirstOrDefault(s => item.Id.CompareTo(s.Id) == 0);

            if (currentItem != null)
            {
                _hostCacheItems.Remove(currentItem);
            }

            _hostCacheItems.Add(item);
        }

        private List<Models.HostCacheItem> _hostCacheItems = new List<Models.HostCacheItem>();
    }
}
