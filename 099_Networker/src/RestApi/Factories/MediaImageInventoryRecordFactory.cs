/*
 * Converts the storage image items for one media server into MediaImageInventoryRecord rows
 * carrying pool, client, group, size, file count and expiration. The inventory ID here is fixed at
 * 1 instead of being read from the item.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class MediaImageInventoryRecordFactory
    {
        internal MediaImageInventoryRecord Factory(string serverName, StorageImageItem item)
        {
            MediaImageInventoryRecord mvir = new MediaImageInventoryRecord()
            {
                InventoryID = 1,

                MediaServerName = serverName,
                PoolName = item.GetPoolName(),
                ByteCount = item.GetByteCount(),
                ClientName = item.GetClientName(),
                MediaGroupName = item.GetGroupName(),
                Expiration = item.GetExpiration(),
                FileCount = item.GetFileCount(),
            };

            return mvir;
        }

        /// <summary>
        /// Maps every item in input order with the same server name; an empty list yields an empty
        /// list.
        /// </summary>
        internal List<MediaImageInventoryRecord> FactoryAll(string serverName, List<StorageImageItem> items)
        {
            List<MediaImageInventoryRecord> result = new List<MediaImageInventoryRecord>();
            foreach (var i in items)
            {
                result.Add(Factory(serverName, i));
            }
            return result;
        }
    }
}
