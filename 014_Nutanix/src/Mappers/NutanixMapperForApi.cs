/*
 * Wraps a NutanixRestApiClient so that every fetch of cluster data goes straight to the client and
 * returns its result unchanged. When a call fails, the wrapper logs the exception message and any
 * inner exception message, then rethrows the same exception, so callers still see the original
 * type and stack trace. No method retries, converts or filters the data.
 */
using Selrifen.ManagedAPI;
using Nutanix.Api;
using Nutanix.Api.Dto;
using Nutanix.Api.Models;
using System;
using System.Collections.Generic;

namespace Nutanix.Mappers
{
    internal class NutanixMapperForApi
    {
        /// <summary>
        /// The client is shared by all calls and supplied once by the constructor; it is not
        /// checked for null, so a null client fails on the first call with a
        /// NullReferenceException, which is then logged and rethrown like any other error.
        /// </summary>
        private readonly NutanixRestApiClient client;

        public NutanixMapperForApi(NutanixRestApiClient client)
        {
            this.client = client;
        }

        /// <summary>
        /// Returns the events and alerts together as a tuple; the protection domains and snapshots
        /// passed in are handed to the client unchanged.
        /// </summary>
        public (List<EventDto>, List<AlertDto>) GetAllEventsAndAlerts(JobRequestParams jobRequestParams, List<ProtectionDomainDto> protectionDomains, List<SnapshotDto> snapshots)
        {
            try
            {
                return client.GetAllEventsAndAlerts(jobRequestParams, protectionDomains, snapshots);
            }
            catch (Exception ex)
            {
                // Failures are logged at info level; when there is no inner exception, the inner
                // message part is left empty rather than failing, and the bare throw keeps the
                // original stack trace.
                Logger.LogInfo("Nutanix api issue while getting activities: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        public List<ProtectionDomainDto> GetAllProtectionDomains()
        {
            try
            {
                return client.GetAllProtectionDomains();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting protection domains: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        public List<VmDto> GetAllVms()
        {
            try
            {
                return client.GetAllVms();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting all vms: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        public List<SnapshotDto> GetAllSnapshots()
        {
            try
            {
                return client.GetAllSnapshots();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting all snapshots: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        public List<StorageContainerDto> GetAllStorageContainers()
        {
            try
            {
                return client.GetAllStorageContainers();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting storage containers: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        public List<StoragePoolDto> GetAllStoragePools()
        {
            try
            {
                return client.GetAllStoragePools();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting storage pools: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        public List<VolumeGroupDto> GetAllVolumeGroups()
        {
            try
            {
                return client.GetAllVolumeGroups();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting volume groups: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }

        /// <summary>
        /// Follows the same log-and-rethrow pattern as the other methods; only the logged text
        /// differs.
        /// </summary>
        public List<DiskDto> GetAllDisks()
        {
            try
            {
                return client.GetAllDisks();
            }
            catch (Exception ex)
            {
                Logger.LogInfo("Nutanix api issue while getting disks: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
        }
    }
}
