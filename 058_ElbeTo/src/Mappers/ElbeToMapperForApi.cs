/*
 * Fetches raw data from the API client and packs it into the DTOs the job mapper consumes: events
 * together with endpoint backups, and users together with devices keyed by their id strings. Both
 * getters log and rethrow any failure, so callers see the original exception. The constructor also
 * changes process-wide HTTP connection settings.
 */
using ElbeTo.Api;
using ElbeTo.Api.Dto;
using ElbeTo.Api.Model;
using ElbeTo.Helpers;
using ElbeTo.Mappers.Dto;
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System.Net;

namespace ElbeTo.Mappers
{
    /// <summary>
    /// Maps the data between inSync API and Selrifen Jobs
    /// </summary>
    internal class ElbeToMapperForApi
    {
        private readonly BackupUpdateType backupUpdateType;
        private readonly ElbeToApiClient api;
        /// <summary>
        /// Key Value pairs of Job Request Params
        /// </summary>
        private readonly Dictionary<string, string> jobRequestParamsKeyValues;
        public static class Const
        {
            /// <summary>
            /// Record Limit per query
            /// </summary>
            public const int RecordLimit = 100;
            /// <summary>
            /// Record Limit with 'all'
            /// </summary>
            public const int RecordLimitAll = 2048;
            /// <summary>
            /// fixed level of parallel execution
            /// </summary>
            public const int EventParallelRuns = 16;
        }


        /// <summary>
        /// ServicePointManager settings are static and apply to every connection the process opens
        /// afterwards, not just this client's. The connection limit becomes 2048 * 32 = 65536.
        /// </summary>
        public ElbeToMapperForApi(ElbeToApiClient api, BackupUpdateType backupUpdateType, JobRequestParams jobRequestParams)
        {
            this.backupUpdateType = backupUpdateType;
            this.api = api;
            this.jobRequestParamsKeyValues = jobRequestParams.ToKeyValue(false);

            ServicePointManager.UseNagleAlgorithm = true;
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = Const.RecordLimitAll * 32;
        }

        /// <summary>
        /// Gets backup events and endpoint backups
        /// </summary>
        /// <returns>Events and endpoint backups obtained from inSync api</returns>
        public ElbeToJobEventsDto GetBackupEvents()
        {
            Logger.LogInfo("entering GetBackupEvents");
            var backupJobDto = new ElbeToJobEventsDto();
            try
            {
                // The DTO's initial empty lists are replaced by whatever the API returns, so
                // either list may be null afterwards; GetBackupJobs checks both for null. Events
                // are fetched before endpoint backups, and a failure in either discards the whole
                // result.
                backupJobDto.Events = api.GetEvents();
                backupJobDto.EndpointBackups = api.GetEndpointBackups();
            }
            catch (Exception ex)
            {
                // Failures are logged at info level, with the inner exception's message if there
                // is one, and rethrown unchanged.
                Logger.LogInfo("inSync api issue while getting Backup Jobs: " +
                    ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }
            Logger.LogInfo("exiting GetBackupEvents");
            return backupJobDto;
        }

        /// <summary>
        /// Gets users and devices
        /// </summary>
        /// <returns>Users and Computers obtained from inSync api</returns>
        public ElbeToClientsDto GetClients()
        {
            Logger.LogInfo("entering GetClients");
            var backupClientsDto = new ElbeToClientsDto();
            try
            {
                var users = api.GetUsers();
                var devices = api.GetDevices();

                // Users and devices are keyed by their id strings, which is how GetBackupJobs
                // looks devices up. When an id repeats, the first record is kept and later ones
                // are dropped.
                if (users != null)
                {
                    var userMap = backupClientsDto.UserMap;
                    foreach (var user in users)
                    {
                        if (!userMap.ContainsKey(user.UserIdString))
                        {
                            userMap.Add(user.UserIdString, user);
                        }
                    }
                }

                if (devices != null)
                {
                    var deviceMap = backupClientsDto.DeviceMap;
                    foreach (var device in devices)
                    {
                        if (!deviceMap.ContainsKey(device.DeviceIdString))
                        {
                            deviceMap.Add(device.DeviceIdString, device);
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                Logger.LogInfo("inSync api issue while getting clients: "+
                    ex.Message + " \r\n Inner Exception: "+ ex.InnerException?.Message);
                throw;
            }
            Logger.LogInfo("exiting GetClients");
            return backupClientsDto;
        }
    }
}
