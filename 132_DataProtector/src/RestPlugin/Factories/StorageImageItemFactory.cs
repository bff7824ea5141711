/*
 * Builds StorageImageItem rows from a StorageApiContext, pairing each extended media with its
 * volume expiration and with each of its specifications. FactoryAll is a lazy iterator, so the
 * work and the progress logging happen only as the caller enumerates it.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;
using System.Collections.Generic;
using DataProtector.RestPlugin.Models.ApiResponse;

namespace DataProtector.RestPlugin.Factories
{
    internal class StorageImageItemFactory
    {
        public StorageImageItem Factory(ExtendedMedia media, VolumeExpiration volumeExpiration, Specification specification)
        {
            var result = new StorageImageItem();
            result.Specification = specification;
            result.ExtendedMedia = media;
            result.VolumeExpiration = volumeExpiration;
            return result;
        }

        public IEnumerable<StorageImageItem> FactoryAll(StorageApiContext storageApiContext)
        {
            int counter = 0;
            foreach (var media in storageApiContext.ExtendedMedias)
            {
                // Logs before the 101st, 201st and later media, when counter shows 100, 200 and so
                // on already done.
                if (counter > 0 && counter % 100 == 0)
                {
                    Logger.LogDomInfo($"{counter} media of {storageApiContext.ExtendedMedias.Count} have been mapped (processed)");
                }

                var specifications = storageApiContext.GetSpecificationsFromExtendedMedia(media);
                int i = counter;
                counter = i + 1;
                // A media with two specifications yields two rows. A media with none, or a null
                // list, yields one row with a null specification.
                if (specifications != null && specifications.Count > 0)
                {
                    foreach (var specification in specifications)
                    {
                        yield return Factory(media, storageApiContext.GetVolumeExpiration(media), specification);
                    }
                    continue;
                }
                yield return Factory(media, storageApiContext.GetVolumeExpiration(media), null);
            }

            // Reached only if the caller enumerates to the end.
            Logger.LogDomInfo($"All media of {storageApiContext.ExtendedMedias.Count} have been mapped (processed)");
        }
    }
}
