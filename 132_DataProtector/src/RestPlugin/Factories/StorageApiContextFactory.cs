/*
 * Gathers the storage datasets for one cell manager into a single StorageApiContext. Factory asks
 * the service for medias, devices, extended medias, pools, specifications and volume expirations
 * one after another, and logs a start message and a count around each call. It stores the snapshot
 * date with the results, so the storage item factories read everything they need from one object.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;
using DataProtector.RestPlugin.Models.ApiResponse;
using System;

namespace DataProtector.RestPlugin.Factories
{
    internal class StorageApiContextFactory
    {
        /// <summary>
        /// The service supplied by the caller; every collection in Factory is fetched through it.
        /// </summary>
        private DataProtectorService DataProtectorService;

        public StorageApiContextFactory(DataProtectorService DataProtectorService)
        {
            this.DataProtectorService = DataProtectorService;
        }

        public StorageApiContext Factory(string serverName, string cellManagerName, DateTime snapshotDate)
        {
            Logger.LogDomInfo("Collecting medias..");
            var medias = DataProtectorService.GetMedias(cellManagerName);
            Logger.LogDomInfo($"{medias.Count} medias collected.");

            Logger.LogDomInfo("Collecting devices..");
            // Devices are requested without the cell manager name, unlike the other collections.
            var devices = DataProtectorService.GetDevices();
            Logger.LogDomInfo($"{devices.Count} devices collected.");

            Logger.LogDomInfo("Collecting extended medias..");
            // The snapshot date is passed to this call, so the extended media set depends on it as
            // well as on the cell manager.
            var extendedMedias = DataProtectorService.GetExtendedMediaListFromLast90days(snapshotDate, cellManagerName);
            Logger.LogDomInfo($"{extendedMedias.Count} extended medias collected.");

            Logger.LogDomInfo("Collecting pools..");
            var pools = DataProtectorService.GetPools(cellManagerName);
            Logger.LogDomInfo($"{pools.Count} pools collected.");

            Logger.LogDomInfo("Collecting specifications..");
            var specifications = DataProtectorService.GetAllSpecifications(cellManagerName);
            Logger.LogDomInfo($"{specifications.Count} specifications collected.");

            Logger.LogDomInfo("Collecting volume expirations..");
            var volumeExpirations = DataProtectorService.GetVolumeExpirations(cellManagerName);
            Logger.LogDomInfo($"{volumeExpirations.Count} volume expirations collected.");

            // SnapshotDate is kept on the context next to the data it was used to fetch.
            return new StorageApiContext
            {
                Medias = medias,
                Devices = devices,
                ExtendedMedias = extendedMedias,
                Pools = pools,
                Specifications = specifications,
                VolumeExpirations = volumeExpirations,
                SnapshotDate = snapshotDate
            };
        }
    }
}
