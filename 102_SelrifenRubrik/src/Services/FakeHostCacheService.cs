/*
 * A do-nothing IHostCacheService: its writes and lifecycle calls have no effect, and its queries
 * report no hosts and no cached ids.
 */
using System.Collections.Generic;

namespace Selrifen.Rubrik.Services
{
    internal class FakeHostCacheService : IHostCacheService
    {
        public void Dispose()
        {
        }

        public List<Models.HostCacheItem> GetItems()
        {
            return new List<Models.HostCacheItem>();
        }

        public void Init()
        {
        }

        public bool IsCached(string id)
        {
            return false;
        }

        public void Persist()
        {
        }

        public void Set(Models.HostCacheItem item)
        {
        }
    }
}
