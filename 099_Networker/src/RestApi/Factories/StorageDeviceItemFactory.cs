/*
 * Wraps each device of the storage API context in a StorageDeviceItem that also carries the device
 * inventory header passed in by the caller.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;

namespace Networker.RestApi.Factories
{
    internal class StorageDeviceItemFactory
    {
        /// <summary>
        /// Returns a one-element list per device, which FactoryAll flattens with AddRange into one
        /// item per device.
        /// </summary>
        public List<StorageDeviceItem> Factory(Device device, MediaDeviceInventory mediaDeviceInventory)
        {
            var storageDeviceItems = new List<StorageDeviceItem>();

            var item = new StorageDeviceItem();
            item.Device = device;
            item.MediaDeviceInventory = mediaDeviceInventory;

            storageDeviceItems.Add(item);

            return storageDeviceItems;
        }

        public List<StorageDeviceItem> FactoryAll(StorageApiContext storageApiContext, MediaDeviceInventory mediaDeviceInventory)
        {
            var storageDeviceItems = new List<StorageDeviceItem>();

            foreach (var device in storageApiContext.Devices)
            {
                storageDeviceItems.AddRange(Factory(device, mediaDeviceInventory));
            }

            return storageDeviceItems;
        }
    }
}
