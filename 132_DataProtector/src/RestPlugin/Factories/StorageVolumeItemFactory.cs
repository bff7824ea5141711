/*
 * Wraps each extended media of a StorageApiContext in a StorageVolumeItem, together with the
 * single specification the context returns for that media, one item per media in the context's
 * order. FactoryAll is a lazy iterator, so the specification lookups run only as the caller
 * enumerates the result.
 */
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;
using System.Collections;
using System.Collections.Generic;
using DataProtector.RestPlugin.Models.ApiResponse;

namespace DataProtector.RestPlugin.Factories
{
    internal class StorageVolumeItemFactory
    {
        public StorageVolumeItem Factory(ExtendedMedia media, Specification specification)
        {
            var result = new StorageVolumeItem();
            result.Media = media;
            result.Specification = specification;
            return result;
        }

        public IEnumerable<StorageVolumeItem> FactoryAll(StorageApiContext storageApiContext)
        {
            foreach (var media in storageApiContext.ExtendedMedias)
            {
                yield return Factory(media, storageApiContext.GetSpecificationFromExtendedMedia(media));
            }
        }
    }
}
