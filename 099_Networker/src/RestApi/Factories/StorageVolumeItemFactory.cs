/*
 * Wraps each volume of the storage API context in its own StorageVolumeItem, one item per volume
 * and in the same order, with no filtering. StorageContextFactory later turns these items into
 * volume inventory records.
 */
using System.Collections.Generic;
using Networker.RestApi.Models;

namespace Networker.RestApi.Factories
{
    internal class StorageVolumeItemFactory
    {
        public StorageVolumeItem Factory(Volume volume)
        {
            var storageVolumeItem = new StorageVolumeItem()
            {
                Volume = volume
            };

            return storageVolumeItem;
        }

        public List<StorageVolumeItem> FactoryAll(StorageApiContext storageApiContext)
        {
            var storageVolumeItems = new List<StorageVolumeItem>();

            foreach (var volume in storageApiContext.Volumes)
            {
                storageVolumeItems.Add(Factory(volume));
            }

            return storageVolumeItems;
        }
    }
}
