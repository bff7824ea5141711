/*
 * Converts storage pool items into MediaPoolInventoryRecord rows holding the pool name, used
 * bytes, capacity and type fields, with the inventory ID fixed at 1. These rows get no server
 * name, since FactoryAll takes none.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class MediaPoolInventoryRecordFactory
    {
        internal MediaPoolInventoryRecord Factory(StoragePoolItem item)
        {
            MediaPoolInventoryRecord mdir = new MediaPoolInventoryRecord()
            {
                InventoryID = 1,
                PoolName = item.GetPoolName(),
                ByteCount = item.GetByteCount(),
                Capacity = item.GetCapacity(),
                TypeName = item.GetTypeName(),
                CanonicalType = item.GetCanonicalType(),
                ProprietaryType = item.GetProprietaryType(),
            };

            return mdir;
        }

        /// <summary>
        /// One record per pool item, in input order; an empty list gives an empty result.
        /// </summary>
        internal List<MediaPoolInventoryRecord> FactoryAll(List<StoragePoolItem> items)
        {
            List<MediaPoolInventoryRecord> result = new List<MediaPoolInventoryRecord>();
            foreach (var item in items)
            {
                result.Add(Factory(item));
            }
            return result;
        }
    }
}
