/*
 * Plain holder for inventory data: record lists and inventory objects for devices, pools, volumes
 * and images, plus the client list. It has no behaviour; Clients can be set only from within this
 * assembly.
 */
using Selrifen.ManagedAPI;
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
    internal class StorageContext
    {
        internal List<MediaPoolInventoryRecord> MediaPoolInventoryRecords { get; set; }
        internal List<MediaDeviceInventoryRecord> MediaDeviceInventoryRecords { get; set; }
        internal List<MediaVolumeInventoryRecord> MediaVolumeInventoryRecords { get; set; }
        internal List<MediaImageInventoryRecord> MediaImageInventoryRecords { get; set; }
        public MediaDeviceInventory MediaDeviceInventory { get; set; }
        public MediaPoolInventory MediaPoolInventory { get; set; }
        public MediaVolumeInventory MediaVolumeInventory { get; set; }
        public MediaImageInventory MediaImageInventory { get; set; }
        public List<Client> Clients { get; internal set; }
    }
}
