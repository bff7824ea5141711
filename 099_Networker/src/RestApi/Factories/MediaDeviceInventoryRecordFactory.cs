/*
 * Converts the storage device items read for one media server into MediaDeviceInventoryRecord
 * rows. Device, library, type, status and inventory ID are copied from each item, and every row
 * gets the same server name.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class MediaDeviceInventoryRecordFactory
    {
        private MediaDeviceInventoryRecord Factory(string server, StorageDeviceItem item)
        {
            var mdir = new MediaDeviceInventoryRecord()
            {
                DeviceName = item.DeviceName(),
                InventoryID = item.InventoryId(),
                LibraryName = item.LibraryName(),
                MediaServerName = server,
                TypeName = item.TypeName(),
                Status = item.Status(),
            };

            return mdir;
        }

        /// <summary>
        /// Produces one record per item, in input order; an empty list gives an empty result.
        /// </summary>
        internal List<MediaDeviceInventoryRecord> FactoryAll(string server, List<StorageDeviceItem> deviceItems)
        {
            List<MediaDeviceInventoryRecord> result = new List<MediaDeviceInventoryRecord>();
            foreach (var di in deviceItems)
            {
                result.Add(Factory(server, di));
            }
            return result;
        }
    }
}
