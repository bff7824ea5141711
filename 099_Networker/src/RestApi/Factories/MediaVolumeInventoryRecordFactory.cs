/*
 * Converts the storage volume items for one media server into MediaVolumeInventoryRecord rows.
 * Library, pool, size, capacity, type, volume name, creation date and allocation date are taken
 * from each item.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Services;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class MediaVolumeInventoryRecordFactory
    {
        /// <summary>
        /// The inventory ID is fixed at 1 and Status is set to the constant 4 for every record;
        /// neither value comes from the item.
        /// </summary>
        internal MediaVolumeInventoryRecord Factory(string server, StorageVolumeItem item)
        {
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
                Status = 4,
            };
        }

        /// <summary>
        /// One record per volume item, in input order, all tagged with the same server name.
        /// </summary>
        internal List<MediaVolumeInventoryRecord> FactoryAll(string server, List<StorageVolumeItem> items)
        {
            List<MediaVolumeInventoryRecord> results = new List<MediaVolumeInventoryRecord>();
            foreach (var item in items)
            {
                results.Add(Factory(server, item));
            }
            return results;
        }
    }
}
