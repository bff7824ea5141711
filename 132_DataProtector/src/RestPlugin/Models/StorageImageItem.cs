/*
 * Combines a specification, media details and volume expiration into the fields reported for one
 * storage image. Missing text values become "Unknown", and missing numbers become null.
 */
namespace DataProtector.RestPlugin.Models
{
    using Selrifen.ManagedAPI;
    using DataProtector.Api.ResponseModels;
    using DataProtector.RestPlugin.Models.ApiResponse;
    using System;

    internal class StorageImageItem
    {
        public Specification Specification;
        public ExtendedMedia ExtendedMedia;
        public VolumeExpiration VolumeExpiration;

        internal string GetPoolName()
        {
            return ExtendedMedia?.MediaPool ?? "Unknown";
        }

        internal long? GetByteCount()
        {
            return (long?)ExtendedMedia?.UsedSpace;
        }

        internal long? GetCapacity()
        {
            return (long?)ExtendedMedia?.TotalSpace;
        }

        internal string GetClientName()
        {
            // An empty client name is treated like a missing one and reported as "Unknown".
            if (this.Specification?.ClientName?.Length > 0)
            {
                return this.Specification?.ClientName;
            }
            return "Unknown";
        }

        internal string GetMediaServerName()
        {
            return this.Specification?.Target ?? "Unknown";
        }

        internal string GetGroupName()
        {
            return Specification?.PolicyName() ?? "Unknown";
        }

        internal long? GetExpiration()
        {
            if (VolumeExpiration == null)
            {
                return null;
            }
            // DateTime.TryParse uses the current culture and yields an unspecified-kind value,
            // which ToUniversalTime treats as local time before ToSelrifenDate converts it. Text
            // that fails to parse gives null.
            if (DateTime.TryParse(VolumeExpiration.ExpirationDate, out DateTime expirationDate))
            {
                return expirationDate.ToUniversalTime().ToSelrifenDate();
            }
            return null;
        }
        internal long? GetFileCount()
        {
            return null;
        }
    }
}
