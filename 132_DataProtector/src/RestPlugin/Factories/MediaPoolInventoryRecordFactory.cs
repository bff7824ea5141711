/*
 * Maps storage pool items to pool inventory records with InventoryID 1, matching the pool header.
 * Records carry no server name, and TypeName is the same constant for every pool. The canonical
 * type and the proprietary type name come from the item. FactoryAll returns one record per item,
 * in order.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaPoolInventoryRecordFactory
    {
        internal MediaPoolInventoryRecord Factory(StoragePoolItem item)
        {
            return new MediaPoolInventoryRecord()
            {
                InventoryID = 1,
                PoolName = item.GetPoolName(),
                ByteCount = item.GetByteCount(),
                Capacity = item.GetCapacity(),
                TypeName = "Data Protector",
                CanonicalType = item.GetCanonicalType(),
                ProprietaryType = item.GetTypeName()
            };
        }

        internal List<MediaPoolInventoryRecord> FactoryAll(List<StoragePoolItem> items)
        {
            var records = new List<MediaPoolInventoryRecord>();
            foreach (var item in items)
            {
                records.Add(this.Factory(item));
            }
            return records;
        }
    }
}
