/*
 * Turns a StorageApiContext into a StorageContext. It converts the snapshot date to UTC and then
 * to a Selrifen date, and creates device, pool, volume and image inventory headers for that date
 * and server. It wraps the API's pools, volumes, protection groups and devices into intermediate
 * items and converts those into inventory records, which are bundled with the headers and
 * converted clients.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;

namespace Networker.RestApi.Factories
{
    internal class StorageContextFactory
    {
        /// <summary>
        /// These inventory and client factories live with the instance and are reused across calls,
        /// while the item and record factories are created fresh in every call.
        /// </summary>
        MediaDeviceInventoryFactory MediaDeviceInventoryFactory = new MediaDeviceInventoryFactory();
        MediaPoolInventoryFactory MediaPoolInventoryFactory = new MediaPoolInventoryFactory();
        MediaVolumeInventoryFactory MediaVolumeInventoryFactory = new MediaVolumeInventoryFactory();
        MediaImageInventoryFactory MediaImageInventoryFactory = new MediaImageInventoryFactory();
        ClientFactory ClientFactory = new ClientFactory();

        public StorageContext Factory(string serverName, StorageApiContext storageApiContext)
        {
            // ToUniversalTime treats a date of Unspecified kind as local time, so the same
            // snapshot value can give a different Selrifen date on machines in other time zones.
            long sessionDateToSelrifen = SelrifenUtils.ToSelrifenDate(storageApiContext.SnapshotDate.ToUniversalTime());

            var mediaDeviceInventory = MediaDeviceInventoryFactory.Factory(sessionDateToSelrifen, serverName);
            var mediaPoolInventory = MediaPoolInventoryFactory.Factory(sessionDateToSelrifen, serverName);
            var mediaVolumeInventory = MediaVolumeInventoryFactory.Factory(sessionDateToSelrifen, serverName);
            var mediaImageInventory = MediaImageInventoryFactory.Factory(sessionDateToSelrifen, serverName);
            var clients = ClientFactory.FactoryAll(storageApiContext.Clients);

            var storageDeviceItemFactory = new StorageDeviceItemFactory();
            var storageVolumeItemFactory = new StorageVolumeItemFactory();
            var storageImageItemFactory = new StorageImageItemFactory();
            var storagePoolItemFactory = new StoragePoolItemFactory();

            var storagePoolItems = storagePoolItemFactory.FactoryAll(storageApiContext);
            var storageVolumeItems = storageVolumeItemFactory.FactoryAll(storageApiContext);
            var storageImageItems = storageImageItemFactory.FactoryAll(storageApiContext, serverName);
            // Device items are the only ones given their inventory header at this stage, while
            // pool, volume and image items are built from the API context alone.
            var storageDeviceItems = storageDeviceItemFactory.FactoryAll(storageApiContext, mediaDeviceInventory);

            var mediaPoolInventoryRecordFactory = new MediaPoolInventoryRecordFactory();
            var mediaDeviceInventoryRecordFactory = new MediaDeviceInventoryRecordFactory();
            var mediaVolumeInventoryRecordFactory = new MediaVolumeInventoryRecordFactory();
            var mediaImageInventoryRecordFactory = new MediaImageInventoryRecordFactory();

            var storageContext = new StorageContext()
            {
                MediaPoolInventoryRecords = mediaPoolInventoryRecordFactory.FactoryAll(storagePoolItems),
                MediaDeviceInventoryRecords = mediaDeviceInventoryRecordFactory.FactoryAll(serverName, storageDeviceItems),
                MediaVolumeInventoryRecords = mediaVolumeInventoryRecordFactory.FactoryAll(serverName, storageVolumeItems),
                MediaImageInventoryRecords = mediaImageInventoryRecordFactory.FactoryAll(serverName, storageImageItems),
                MediaDeviceInventory = mediaDeviceInventory,
                MediaPoolInventory = mediaPoolInventory,
                MediaVolumeInventory = mediaVolumeInventory,
                MediaImageInventory = mediaImageInventory,
                Clients = clients
            };

            return storageContext;
        }
    }
}
