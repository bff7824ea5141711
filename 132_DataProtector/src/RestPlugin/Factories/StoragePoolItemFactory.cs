/*
 * Pairs each pool in a StorageApiContext with the media the context reports for it. FactoryAll is
 * lazy, so the media lookup for a pool runs only when that element is enumerated.
 */
using DataProtector.Api;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    class StoragePoolItemFactory
    {
        public StoragePoolItem Factory(Pool pool, Media[] medias)
        {
            return new StoragePoolItem()
            {
                Medias = medias,
                Pool = pool
            };
        }

        public IEnumerable<StoragePoolItem> FactoryAll(StorageApiContext storageApiContext)
        {
            foreach(var pool in storageApiContext.Pools) {
                var medias = storageApiContext.GetMediasFromPool(pool);
                // One item is yielded per pool, in the context's pool order.
                yield return this.Factory(pool, medias);
            }
        }

    }
}
