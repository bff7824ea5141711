/*
 * Maps storage device items to inventory records for one media server. Device, library and type
 * names and status come from the item's accessors. InventoryID also comes from item.InventoryId(),
 * where the image, pool and volume record factories fix it at 1. FactoryAll keeps input order, one
 * record per item.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class MediaDeviceInventoryRecordFactory
    {
        internal MediaDeviceInventoryRecord Factory(String server, StorageDeviceItem item)
        {
            return new MediaDeviceInventoryRecord
            {
                DeviceName = item.DeviceName(),
                InventoryID = item.InventoryId(),
                LibraryName = item.LibraryName(),
                MediaServerName = server,
                TypeName = item.TypeName(),
                Status = item.Status()
            };
        }

        internal List<MediaDeviceInventoryRecord> FactoryAll(string server, List<StorageDeviceItem> deviceItems)
        {
            var records = new List<MediaDeviceInventoryRecord>();
            foreach (var item in deviceItems)
            {
                records.Add(this.Factory(server, item));
            }

            return records;
        }
    }
}
