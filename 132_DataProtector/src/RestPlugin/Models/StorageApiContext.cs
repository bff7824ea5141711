using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models.ApiResponse;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Models
{
    /// <summary>
    /// Holds the storage data fetched for one run, with the date the snapshot was taken.
    /// </summary>
    internal class StorageApiContext
    {
        // 
        // This Snapshot date purpose is to allow playback for slower queries. Otherwise test will fail when playbacking.
        // 
        // For example, if the Backups delete operation target brings up Media A. Due two media refers to the same Device, we bring Media B as well.
        // Due the query is very slow (maybe takes a minute to run or more) we can end up having Media C. Tests were failing due to a inconsistent dataset.
        // Here we are querying a second time, so we are going to have M1, M2, M3, otherwise API will return M1, M3 and playback will fails because M2 is not in the expected record dataset.
        // 
        // Take a look and: 
        // 
        // Test11_Unloaded_Regular_Backup_Ondemand_NO_EVENT_ERROR
        // 115, 116
        // 
        // On BackupsApi.cs
        // 
        public DateTime SnapshotDate { get; set; }
        public List<Media> Medias { get; set; }
        public List<Device> Devices { get; set; }
        public List<ExtendedMedia> ExtendedMedias { get; set; }
        public List<Pool> Pools { get; set; }
        public List<Specification> Specifications { get; set; }
        public List<VolumeExpiration> VolumeExpirations { get; internal set; }

        /// <summary>
        /// Every lookup returns null when its list was never set; Find returns the first match
        /// only.
        /// </summary>
        internal Specification GetSpecificationFromExtendedMedia(ExtendedMedia media)
        {
            return Specifications?.Find(t => t.IsFromMedia(media));
        }

        internal List<Specification> GetSpecificationsFromExtendedMedia(ExtendedMedia media)
        {
            // Returns every specification matching the media, not just the first.
            return  Specifications?.FindAll(t => t.IsFromMedia(media));
        }

        internal ExtendedMedia GetExtendedMediaFromDevice(Device device)
        {
            return ExtendedMedias?.Find(t => t.IsFromDevice(device));
        }

        internal Media[] GetMediasFromPool(Pool pool)
        {
            // Null when Medias is unset; otherwise an array, which may be empty.
            return Medias?.FindAll(t => t.IsFromPool(pool))?.ToArray();
        }

        internal VolumeExpiration GetVolumeExpiration(ExtendedMedia media)
        {
            // Unlike the lookups above, this throws if VolumeExpirations is unset.
            return VolumeExpirations.Find(t => t.MediumLabel?.CompareTo(media.MediumLabel) == 0);
        }
    }
}
