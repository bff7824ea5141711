/*
 * Exposes the fields reported for one storage volume from its media record and specification.
 * Names and types fall back to "Unknown", and dates come from parsing text. The canonical type is
 * looked up in HpOccupancyDataCollector.MediaPoolTypesMapping after upper-casing, as for pools,
 * but a miss is not logged.
 */
namespace DataProtector.RestPlugin.Models
{
    using Selrifen.ManagedAPI;
    using DataProtector.Api.ResponseModels;
    using DataProtector.RestPlugin.Models.ApiResponse;
    using System;

    internal class StorageVolumeItem
    {
        public ExtendedMedia Media { get; set; }

        internal long? GetAllocationDate()
        {
            // The allocation date comes from the MediaProtection text. It is parsed with the
            // current culture, read as local time and converted to UTC, and text that fails to
            // parse gives null.
            if (Media?.MediaProtection != null && DateTime.TryParse(Media.MediaProtection, out DateTime mediaProtectionDate))
            {
                return mediaProtectionDate.ToUniversalTime().ToSelrifenDate();
            }
            return null;
        }

        public Specification Specification { get; set; }

        internal string GetVolumeName()
        {
            return Media?.MediumLabel ?? "Unknown";
        }

        internal long? GetCreationDate()
        {
            return null;
        }

        internal string GetTag()
        {
            // The volume name and the tag both come from MediumLabel.
            return Media?.MediumLabel ?? "Unknown";
        }

        internal string GetPoolName()
        {
            return Media?.MediaPool ?? "Unknown";
        }

        internal long? GetByteCount()
        {
            double? byteCount = Media?.UsedSpace;
            if (!byteCount.HasValue)
            {
                return null;
            }
            // The cast to long drops any fractional part, so 1023.9 becomes 1023.
            return (long)byteCount.Value;
        }

        internal long? GetCapacity()
        {
            double? capacity = Media?.TotalSpace ?? 0;
            if (!capacity.HasValue)
            {
                return null;
            }
            return (long)capacity.Value;
        }

        internal string GetCanonycalType()
        {
            if (Media?.MediaType == null || Media.MediaType.Length == 0)
            {
                return "Unknown";
            }

            string mediaTypeUpper = Media.MediaType.ToUpper();
            foreach (string mediaType in HpOccupancyDataCollector.MediaPoolTypesMapping.Keys)
            {
                if (mediaType.CompareTo(mediaTypeUpper) == 0)
                {
                    return HpOccupancyDataCollector.MediaPoolTypesMapping[mediaType];
                }
            }
            return "Unknown";
        }

        internal string GetTypeName()
        {
            return Media?.MediaType ?? "Unknown";
        }

        internal string GetLibraryName()
        {
            return Specification?.Target ?? "Unknown";
        }
    }
}
