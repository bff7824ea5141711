/*
 * A serializable cache container that adds a date range, a time zone id and client ids to the
 * inherited CacheGuid.
 */
using System;
using System.Collections.Generic;

namespace TormeVan.Common.SessionHelper
{
    [Serializable]
    public class AnnotationContainer : CachedItemsContainer
    {
        public DateTime? DateFrom;
        public DateTime? DateTo;
        public int? TimeZoneId;
        public List<int> ClientIdsDirectory;
    }
}
