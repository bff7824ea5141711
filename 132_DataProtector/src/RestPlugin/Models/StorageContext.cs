namespace DataProtector.RestPlugin.Models
{
    using System.Collections.Generic;
    using Selrifen.ManagedAPI;
    using DataProtector.BackupCollection;
    /// <summary>
    /// Holds inventory records and the inventory objects for devices, pools, volumes and images, so
    /// one collection pass can share them.
    /// </summary>
    internal class StorageContext
    {
        /// <summary>
        /// cached list of media pool inventory
        /// </summary>
        internal List<MediaPoolInventoryRecord> MediaPoolInventoryRecords { get; set; }
        /// <summary>
        /// cached list of device inventory
        /// </summary>
        internal List<MediaDeviceInventoryRecord> MediaDeviceInventoryRecords { get; set; }
        /// <summary>
        /// cached list of volume inventory
        /// </summary>
        internal List<MediaVolumeInventoryRecord> MediaVolumeInventoryRecords { get; set; }
        /// <summary>
        /// cached list of image inventory
        /// </summary>
        internal List<MediaImageInventoryRecord> MediaImageInventoryRecords { get; set; }

        /// <summary>
        /// Inventory objects kept beside the cached record lists above.
        /// </summary>
        public MediaDeviceInventory MediaDeviceInventory { get; set; }
        public MediaPoolInventory MediaPoolInventory { get; set; }
        public MediaVolumeInventory MediaVolumeInventory { get; set; }
        public MediaImageInventory MediaImageInventory { get; set; }
    }
}
