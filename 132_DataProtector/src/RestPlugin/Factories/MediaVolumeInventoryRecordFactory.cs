/*
 * Maps storage volume items to volume inventory records for one media server. Library, pool, size,
 * capacity, type, name, creation and allocation dates come from the item's getters. InventoryID is
 * fixed at 1 to match the volume header from MediaVolumeInventoryFactory. FactoryAll yields one
 * record per item in input order.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaVolumeInventoryRecordFactory
    {
        internal MediaVolumeInventoryRecord Factory(String server, StorageVolumeItem item)
        {
            // Status is set to 1 for every volume whatever the item holds.
            return new MediaVolumeInventoryRecord()
            {
                InventoryID = 1,
                LibraryName = item.GetLibraryName(),
                MediaServerName = server,
                PoolName = item.GetPoolName(),
                ByteCount = item.GetByteCount(),
                Capacity = item.GetCapacity(),
                TypeName = item.GetTypeName(),
                VolumeName = item.GetVolumeName(),
                CreationDate = item.GetCreationDate(),
                AllocationDate = item.GetAllocationDate(),
                Status = 1,
            };
        }

        internal List<MediaVolumeInventoryRecord> FactoryAll(String server, List<StorageVolumeItem> items)
        {
            var records = new List<MediaVolumeInventoryRecord>();
            foreach (var item in items)
            {
                records.Add(this.Factory(server, item));
            }
            return records;
        }
    }
}
