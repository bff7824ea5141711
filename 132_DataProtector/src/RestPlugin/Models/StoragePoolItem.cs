/*
 * Reports totals and a canonical media type for one media pool by aggregating its media array.
 * Byte count and capacity are summed across the media, and the type is resolved through
 * HpOccupancyDataCollector.MediaPoolTypesMapping.
 */
namespace DataProtector.RestPlugin.Models
{
    using System;
    using Selrifen.ManagedAPI;
    using DataProtector.Api.ResponseModels;
    using DataProtector.RestPlugin.Models.ApiResponse;
    using DataProtector.RestPlugin.Utils;

    internal class StoragePoolItem
    {
        public Pool Pool { get; set; }
        public Media[] Medias { get; set; }

        internal string GetPoolName()
        {
            return Pool?.PoolName ?? "Unknown";
        }

        internal long? GetByteCount()
        {
            // Null media and null space values add 0. Example: media of 100, 250 and a null entry
            // give 350, while a null or empty array, or a zero total, gives null rather than 0.
            long byteCount = 0;
            if (Medias != null && Medias.Length > 0)
            {
                foreach (Media media in Medias)
                {
                    byteCount += ((long?)media?.UsedSpace) ?? 0;
                }
            }
            long? result = null;
            if (byteCount > 0)
            {
                result = byteCount;
            }
            return result;
        }

        internal long? GetCapacity()
        {
            // Summed the same way as GetByteCount, and a zero total is likewise reported as null.
            long capacity = 0;
            if (Medias != null && Medias.Length > 0)
            {
                foreach (Media media in Medias)
                {
                    capacity += ((long?)media?.TotalSpace) ?? 0;
                }
            }
            long? result = null;
            if (capacity > 0)
            {
                result = capacity;
            }
            return result;
        }

        internal string GetCanonicalType()
        {
            if (Pool?.MediaType == null || Pool.MediaType.Length == 0)
            {
                return "Unknown";
            }

            // The type is upper-cased before a culture-sensitive CompareTo, so mapping keys match
            // only when stored upper case: "lto" matches a key "LTO" but not "Lto".
            string mediaTypeUpper = Pool.MediaType.ToUpper();
            foreach (string mediaType in HpOccupancyDataCollector.MediaPoolTypesMapping.Keys)
            {
                if (mediaType.CompareTo(mediaTypeUpper) == 0)
                {
                    return HpOccupancyDataCollector.MediaPoolTypesMapping[mediaType];
                }
            }
            Logger.LogDebug("Could not find CanonicalType for: " + Pool.MediaType);
            return "Unknown";
        }

        internal string GetTypeName()
        {
            return Pool?.MediaType ?? "Unknown";
        }
    }
}
