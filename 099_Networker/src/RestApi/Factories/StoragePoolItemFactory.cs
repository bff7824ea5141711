/*
 * Builds one StoragePoolItem per pool in the storage API context, attaching the volume array that
 * the context resolves for that pool through GetVolumesFromPool.
 */
using System.Collections.Generic;
using Networker.RestApi.Models;

namespace Networker.RestApi.Factories
{
    internal class StoragePoolItemFactory
    {
        public StoragePoolItem Factory(Pool pool, Volume[] volumes)
        {
            var storagePoolItem = new StoragePoolItem()
            {
                Volumes = volumes,
                Pool = pool
            };

            return storagePoolItem;
        }

        public List<StoragePoolItem> FactoryAll(StorageApiContext storageApiContext)
        {
            var storagePoolItems = new List<StoragePoolItem>();

            foreach (var pool in storageApiContext.Pools)
            {
                var volumes = storageApiContext.GetVolumesFromPool(pool);
                // Pools keep their context order, and none is dropped, whatever volumes are found.
                storagePoolItems.Add(Factory(pool, volumes));
            }

            return storagePoolItems;
        }

    }
}
