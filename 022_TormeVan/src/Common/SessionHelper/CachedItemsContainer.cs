/*
 * A serializable base class whose CacheGuid identifies a cached item set. Subclasses add the data
 * fields.
 */
using System;

namespace TormeVan.Common.SessionHelper
{
    [Serializable]
    public class CachedItemsContainer
    {
        public Guid CacheGuid;
    }
}
