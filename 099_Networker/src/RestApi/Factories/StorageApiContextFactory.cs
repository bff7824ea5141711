/*
 * Builds a StorageApiContext snapshot by fetching devices, pools, clients, protection groups and
 * volumes from the NetworkerService, one call each, and stamps it with the given snapshot date.
 */
using System;
using Networker.RestApi.Models;

namespace Networker.RestApi.Factories
{
    internal class StorageApiContextFactory
    {
        Networker.RestApi.Services.NetworkerService NetworkerService;
        public StorageApiContextFactory(Networker.RestApi.Services.NetworkerService NetworkerService)
        {
            this.NetworkerService = NetworkerService;
        }

        public StorageApiContext Factory(string serverName, DateTime snapshotDate)
        {
            // The five fetches run in sequence before the context is created, so an exception from
            // any of them ends the build with no context returned.
            var devices = NetworkerService.GetDevices();
            var pools = NetworkerService.GetPools();
            var clients = NetworkerService.GetClients();
            var protectionGroups = NetworkerService.GetProtectionGroups();
            var volumes = NetworkerService.GetVolumes();

            var apiContext = new StorageApiContext()
            {
                ProtectionGroups = protectionGroups,
                Clients = clients,
                Devices = devices,
                Volumes = volumes,
                Pools = pools,
                SnapshotDate = snapshotDate,
            };

            return apiContext;
        }
    }
}
