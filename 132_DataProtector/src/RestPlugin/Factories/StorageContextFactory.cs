/*
 * Wraps one StorageApiContext snapshot for a server and exposes four media inventories (device,
 * volume, pool, image) together with their record streams. The constructor converts the snapshot
 * date once and builds all four inventory headers with it, so they share one timestamp. Each
 * Get…Records method is an iterator: its factories are created and items converted only while it
 * is enumerated, and every new enumeration repeats the work against the same context.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using DataProtector.Api.Services;
using DataProtector.Api;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Utils;

namespace DataProtector.RestPlugin.Factories
{
    class StorageContextFactory
    {
         readonly MediaDeviceInventory _mediaDeviceInventory;
         readonly MediaVolumeInventory _mediaVolumeInventory;
         readonly MediaPoolInventory _mediaPoolInventory;
         readonly MediaImageInventory _mediaImageInventory;

         readonly string _serverName;
         /// <summary>
         /// The snapshot date in the form returned by ToSelrifenDate, shared by all four
         /// inventories.
         /// </summary>
         readonly long _date;
         readonly StorageApiContext _storageApiContext;

        public StorageContextFactory(string serverName, StorageApiContext storageApiContext)
        {
            _serverName = serverName;
            _storageApiContext = storageApiContext;
            // The snapshot date is converted to UTC before the Selrifen conversion.
            // ToUniversalTime treats a DateTime of Unspecified kind as local time.
            _date = SelrifenUtils.ToSelrifenDate(storageApiContext.SnapshotDate.ToUniversalTime());
            _mediaDeviceInventory = new MediaDeviceInventoryFactory().Factory(_date, _serverName);
            _mediaVolumeInventory = new MediaVolumeInventoryFactory().Factory(_date, _serverName);
            _mediaPoolInventory = new MediaPoolInventoryFactory().Factory(_date, _serverName);
            _mediaImageInventory = new MediaImageInventoryFactory().Factory(_date, _serverName);
        }

        public MediaDeviceInventory GetMediaDeviceInventory() {
            return _mediaDeviceInventory;
        }

        public IEnumerable<MediaDeviceInventoryRecord> GetMediaDeviceInventoryRecords() {
            
            var storageDeviceItemFactory = new StorageDeviceItemFactory();
            MediaDeviceInventoryRecordFactory mediaDeviceInventoryRecordFactory = new MediaDeviceInventoryRecordFactory();

            // Only device items need the device inventory besides the context. The volume, pool
            // and image item factories take the context alone.
            foreach(StorageDeviceItem storageDeviceItem in storageDeviceItemFactory.FactoryAll(_storageApiContext, _mediaDeviceInventory)) {
                yield return mediaDeviceInventoryRecordFactory.Factory(_serverName, storageDeviceItem);
            }
        }

        public MediaVolumeInventory GetMediaVolumeInventory() {
            return _mediaVolumeInventory;
        }

        public IEnumerable<MediaVolumeInventoryRecord> GetMediaVolumeInventoryRecords() {

            var storageVolumeItemFactory = new StorageVolumeItemFactory();
            MediaVolumeInventoryRecordFactory mediaVolumeInventoryRecordFactory = new MediaVolumeInventoryRecordFactory();

            foreach (StorageVolumeItem storageVolumeItem in storageVolumeItemFactory.FactoryAll(_storageApiContext)) {
                // Each volume item is converted to a record tagged with the server name as it is
                // yielded.
                yield return mediaVolumeInventoryRecordFactory.Factory(_serverName, storageVolumeItem);
            }
        }

        public MediaPoolInventory GetMediaPoolInventory() {
            return _mediaPoolInventory;
        }

        public IEnumerable<MediaPoolInventoryRecord> GetMediaPoolInventoryRecords() {

            var storagePoolItemFactory = new StoragePoolItemFactory();
            MediaPoolInventoryRecordFactory mediaPoolInventoryRecordFactory = new MediaPoolInventoryRecordFactory();

            foreach (StoragePoolItem storagePoolItem in storagePoolItemFactory.FactoryAll(_storageApiContext)) {
                // The pool record factory is the only one of the four that is not given the server
                // name.
                yield return mediaPoolInventoryRecordFactory.Factory(storagePoolItem);
            }
        }

        public MediaImageInventory GetMediaImageInventory() {
            return _mediaImageInventory;
        }

        public IEnumerable<MediaImageInventoryRecord> GetMediaImageInventoryRecords() {
            
            var storageImageItemFactory = new StorageImageItemFactory();
            MediaImageInventoryRecordFactory mediaImageInventoryRecordFactory = new MediaImageInventoryRecordFactory();

            foreach (StorageImageItem storageImageItem in storageImageItemFactory.FactoryAll(_storageApiContext)) {
                // Image items come from the same context and are converted with the server name as
                // they are yielded.
                yield return mediaImageInventoryRecordFactory.Factory(_serverName, storageImageItem);
            }
        }
    }
}
