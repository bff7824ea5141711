/*
 * Maps storage image items to image inventory records tied to one media server name. Pool, size,
 * client, group, expiration and file count come from the item's getters. InventoryID is fixed at 1
 * to match the header from MediaImageInventoryFactory. FactoryAll returns one record per item in
 * input order.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaImageInventoryRecordFactory
    {
        internal MediaImageInventoryRecord Factory(String serverName, StorageImageItem item)
        {
            return new MediaImageInventoryRecord()
            {
                InventoryID = 1,
                MediaServerName = serverName,
                PoolName = item.GetPoolName(),
                ByteCount = item.GetByteCount(),
                ClientName = item.GetClientName(),
                MediaGroupName = item.GetGroupName(),
                Expiration = item.GetExpiration(),
                FileCount = item.GetFileCount()
            };
        }

        internal List<MediaImageInventoryRecord> FactoryAll(string serverName, List<StorageImageItem> items)
        {
            var records = new List<MediaImageInventoryRecord>();
            foreach (var item in items)
            {
                records.Add(this.Factory(serverName, item));
            }
            return records;
        }
    }
}
