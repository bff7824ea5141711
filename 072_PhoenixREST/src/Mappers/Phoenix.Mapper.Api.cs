/*
 * Pulls job records and backup sets from the PhoenixApiClient and assembles them into the two
 * aggregate DTOs. For each of the File Server, NAS, VMware, HyperV and SQL Server workloads,
 * GetBackupEvents concatenates the backup-job and restore-job calls. It then appends records from
 * a third call, filtered by an extra jobType parameter and converted through the Map methods at
 * the end. The Oracle lists are stored as the API returns them. GetBackupClients makes one list
 * call per workload. Both methods log any failure and rethrow it, so a caller gets either a filled
 * DTO or an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using PhoenixREST.Api;
using PhoenixREST.Api.Dto;
using PhoenixREST.Api.Model;
using PhoenixREST.Mappers.Dto;

namespace PhoenixREST.Mappers
{
    /// <summary>
    /// Maps backup data into DataContract objects.
    /// </summary>
    internal class PhoenixMapperForApi
    {
        private readonly BackupUpdateType _backupUpdateType;
        private readonly PhoenixApiClient _api;
        /// <summary>
        /// Flattened once from JobRequestParams and passed unchanged to every job call. When a call
        /// needs extra parameters, a copy is made instead of changing this dictionary.
        /// </summary>
        private readonly Dictionary<string, string> _jobRequestParamsKeyValues;

        public PhoenixMapperForApi(PhoenixApiClient api, BackupUpdateType backupUpdateType, JobRequestParams jobRequestParams)
        {
            _backupUpdateType = backupUpdateType;
            _api = api;
            _jobRequestParamsKeyValues = jobRequestParams.ToKeyValue(false);
            // ServicePointManager settings are static and process-wide. Each construction resets
            // them for every HttpWebRequest-based connection in the process, not only this
            // client's. The connection limit raises the per-host cap, Expect100Continue makes
            // request bodies wait for a 100-Continue reply, and Nagle batches small TCP writes.
            ServicePointManager.UseNagleAlgorithm = true;
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = 65536;
        }

        public static class Const
        {
            public const int RecordLimit = 100;
            public const int RecordLimitAll = 2048; // this is the max GET allowed
            public const int EventParallelRuns = 16;
        }

        /// <summary>
        /// A plain pass-through without the log-and-rethrow wrapper the two methods below use, so a
        /// failure here propagates without being logged.
        /// </summary>
        public List<OrganizationDto> GetOrganizations()
        {
            return _api.GetOrganizationsList();
        }

        public PhoenixJobEventsDto GetBackupEvents()
        {
            var phoenixJobEventsDto = new PhoenixJobEventsDto();

            try
            {
                // A copy, so adding jobType does not leak into _jobRequestParamsKeyValues, which
                // the backup and restore calls still use unfiltered. Dictionary.Add throws
                // ArgumentException if the copied entries already hold a jobType key. Each region
                // below also calls AddRange on the list returned by its backup call, so those
                // calls must return a list, not null.
                var jobRequestParamsKeyValuesTemp = new Dictionary<string, string>();
                jobRequestParamsKeyValuesTemp.AddRangeOverride(_jobRequestParamsKeyValues);
                jobRequestParamsKeyValuesTemp.Add("jobType", "Defreeze");

                #region File Server

                // gets jobs for both Backup and Restore since Job API is common between both
                phoenixJobEventsDto.FileServerJobs = _api.GetFileServerBackupJobList(_jobRequestParamsKeyValues);
                // feb 2025 phoenix api adds separate get endpoint for Restore but the values are the same as JOB common endpoints
                phoenixJobEventsDto.FileServerJobs.AddRange(_api.GetFileServerRestoreJobList(_jobRequestParamsKeyValues));
                // Third source for the workload. These come back as FileServerJobDto records and
                // are converted into the FileServerAllJobsDto shape, then appended after the
                // backup and restore entries.
                var nonBackupRestoreJobs = _api.GetFileServerAllJobsList(jobRequestParamsKeyValuesTemp);
                foreach (var fileServerUpdatedList in nonBackupRestoreJobs)
                {
                    phoenixJobEventsDto.FileServerJobs.Add(MapFileServerJobDtoToAllJobsDto(fileServerUpdatedList));
                }
                #endregion

                #region NAS

                // gets jobs for both Backup and Restore since Job API is common between both
                phoenixJobEventsDto.NasJobs = _api.GetNasBackupJobList(_jobRequestParamsKeyValues);
                // feb 2025 phoenix api adds separate get endpoint for Restore but the values are the same as JOB common endpoints
                phoenixJobEventsDto.NasJobs.AddRange(_api.GetNasRestoreJobList(_jobRequestParamsKeyValues));
                // Same three-source pattern as the File Server region, converted with
                // MapNasJobDtoToAllJobsDto.
                var nasUpdatedList = _api.GetNasAllJobsList(jobRequestParamsKeyValuesTemp);
                foreach (var fileServerUpdatedList in nasUpdatedList)
                {
                    phoenixJobEventsDto.NasJobs.Add(MapNasJobDtoToAllJobsDto(fileServerUpdatedList));
                }
                #endregion

                #region VM Ware

                // gets jobs for both Backup and Restore since Job API is common between both
                phoenixJobEventsDto.VmWareJobs = _api.GetVmWareBackupJobList(_jobRequestParamsKeyValues);
                // feb 2025 phoenix api adds separate get endpoint for Restore but the values are the same as JOB common endpoints
                phoenixJobEventsDto.VmWareJobs.AddRange(_api.GetVmWareRestoreJobList(_jobRequestParamsKeyValues));
                // Same pattern again. The converted VMware records keep vmName as their
                // identifying field.
                var vmWareJobs = _api.GetVmWareAllJobsList(jobRequestParamsKeyValuesTemp);
                foreach (var vmWareJob in vmWareJobs)
                {
                    phoenixJobEventsDto.VmWareJobs.Add(MapVmWareJobDtoToAllJobsDto(vmWareJob));
                }
                #endregion

                #region HyperV

                // gets jobs for both Backup and Restore since Job API is common between both
                phoenixJobEventsDto.HyperVJobs = _api.GetHyperVBackupJobList(_jobRequestParamsKeyValues);
                // feb 2025 phoenix api adds separate get endpoint for Restore but the values are the same as JOB common endpoints
                phoenixJobEventsDto.HyperVJobs.AddRange(_api.GetHyperVRestoreJobList(_jobRequestParamsKeyValues));
                // HyperV follows the same pattern and uses the HyperV map, which also keys on
                // vmName.
                var hyperVJobs = _api.GetHyperVAllJobsList(jobRequestParamsKeyValuesTemp);
                foreach (var hyperVJob in hyperVJobs)
                {
                    phoenixJobEventsDto.HyperVJobs.Add(MapHyperVJobDtoToAllJobsDto(hyperVJob));
                }
                #endregion

                #region SQL Server

                // gets jobs for both Backup and Restore since Job API is common between both
                phoenixJobEventsDto.SqlServerJobs = _api.GetSqlServerBackupJobList(_jobRequestParamsKeyValues);
                // feb 2025 phoenix api adds separate get endpoint for Restore but the values are the same as JOB common endpoints
                phoenixJobEventsDto.SqlServerJobs.AddRange(_api.GetSqlServerRestoreJobList(_jobRequestParamsKeyValues));
                // SQL Server records keep both resourceName and resourceType after conversion.
                var sqlServerJobs = _api.GetSqlServerAllJobsList(jobRequestParamsKeyValuesTemp);
                foreach (var sqlServerJob in sqlServerJobs)
                {
                    phoenixJobEventsDto.SqlServerJobs.Add(MapSqlServerJobDtoToAllJobsDto(sqlServerJob));
                }
                #endregion

                #region Oracle Cloud
                // The Oracle sources differ: backup and restore go to separate lists, no
                // jobType-filtered call is made, and results are stored unconverted.
                phoenixJobEventsDto.OracleCloudBackupJobs = _api.GetOracleBackupJobList(_jobRequestParamsKeyValues);
                phoenixJobEventsDto.OracleCloudRestoreJobs = _api.GetOracleRestoreJobList(_jobRequestParamsKeyValues);
                #endregion

                #region Oracle Store
                phoenixJobEventsDto.OracleStoreBackupJobs = _api.GetOracleStoreBackupJobList(_jobRequestParamsKeyValues);
                phoenixJobEventsDto.OracleStoreRestoreJobs = _api.GetOracleStoreRestoreJobList(_jobRequestParamsKeyValues);
                #endregion
            }
            catch (Exception ex)
            {
                // Logs the outer and inner messages, then uses throw; so the original stack trace
                // survives and no partly filled DTO is returned.
                Logger.LogError("Phoenix api issue while getting Backup Jobs: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }

            return phoenixJobEventsDto;
        }

        public PhoenixBackupClientsDto GetBackupClients()
        {
            var phoenixBackupClientsDto = new PhoenixBackupClientsDto();
            try
            {
                // One call per workload in this fixed order, and the first call that throws aborts
                // the rest. SelrifenBackupClients keeps the constructor's empty list here.
                phoenixBackupClientsDto.FileServerClients = _api.GetFileServerBackupSetsList();
                phoenixBackupClientsDto.NasClients = _api.GetNasBackupSetsList();
                phoenixBackupClientsDto.VmWareClients = _api.GetVmWareBackupSetsList();
                phoenixBackupClientsDto.HyperVClients = _api.GetHyperVBackupSetsList();
                phoenixBackupClientsDto.SqlServerClients = _api.GetSqlServerBackupSetsList();
                phoenixBackupClientsDto.SqlServerAvailabilityGroups = _api.GetSqlServerAvailabilityGroupsList();
                phoenixBackupClientsDto.OracleCloudClients = _api.GetOracleDatabasesList();
                phoenixBackupClientsDto.OracleStoreClients = _api.GetOracleStoreBackupSetsList();
                phoenixBackupClientsDto.OracleClients = _api.GetOracleBackupSetsList();
            }
            catch (Exception ex)
            {
                // Logged at info level, unlike the error level used for job failures, then
                // rethrown unchanged.
                Logger.LogInfo("Phoenix api issue while getting Backup Clients: " + ex.Message + " \r\n Inner Exception: " + ex.InnerException?.Message);
                throw;
            }

            return phoenixBackupClientsDto;
        }

        #region Mapper Functions
        /// <summary>
        /// Copies a flat job record into the nested all-jobs shape, moving start, end, status and
        /// error details under executionDetails. The nested initializer writes into the
        /// executionDetails object that the new HyperVAllJobsDto already holds rather than
        /// assigning a new one. It therefore relies on the target type creating that object.
        /// </summary>
        public HyperVAllJobsDto MapHyperVJobDtoToAllJobsDto(HyperVJobDto inModel)
        {
            var model = new HyperVAllJobsDto()
            {
                jobID = inModel.jobID,
                organizationName = inModel.organizationName,
                jobType = inModel.jobType,
                vmName = inModel.vmName,
                executionDetails =
                {
                    startTime = inModel.startTime,
                    endTime = inModel.endTime,
                    status = inModel.status,
                    errorCode = inModel.errorCode,
                    errorMessage = inModel.errorMessage
                }
            };
            return model;
        }

        /// <summary>
        /// Same flattening as the HyperV map, keeping serverName. The ?. on backupContent gives a
        /// null ruleName for a record without backup content instead of throwing. The target's
        /// backupContent must already exist, because the nested initializer writes into it.
        /// </summary>
        public FileServerAllJobsDto MapFileServerJobDtoToAllJobsDto(FileServerJobDto inModel)
        {
            var model = new FileServerAllJobsDto()
            {
                jobID = inModel.jobID,
                organizationName = inModel.organizationName,
                jobType = inModel.jobType,
                serverName = inModel.serverName,
                executionDetails =
                {
                    startTime = inModel.startTime,
                    endTime = inModel.endTime,
                    status = inModel.status,
                    errorCode = inModel.errorCode,
                    errorMessage = inModel.errorMessage
                },
                backupContent =
                {
                    ruleName = inModel.backupContent?.ruleName,
                }
            };
            return model;
        }

        /// <summary>
        /// Keeps hostName, proxyName and shareName alongside the common job fields.
        /// </summary>
        public NasAllJobsDto MapNasJobDtoToAllJobsDto(NasJobDto inModel)
        {
            var model = new NasAllJobsDto()
            {
                jobID = inModel.jobID,
                organizationName = inModel.organizationName,
                jobType = inModel.jobType,
                hostName = inModel.hostName,
                proxyName = inModel.proxyName,
                shareName = inModel.shareName,
                executionDetails =
                {
                    startTime = inModel.startTime,
                    endTime = inModel.endTime,
                    status = inModel.status,
                    errorCode = inModel.errorCode,
                    errorMessage = inModel.errorMessage
                }
            };
            return model;
        }

        /// <summary>
        /// Same structure as the HyperV map, keyed by vmName.
        /// </summary>
        public VmWareAllJobsDto MapVmWareJobDtoToAllJobsDto(VmWareJobDto inModel)
        {
            var model = new VmWareAllJobsDto()
            {
                jobID = inModel.jobID,
                organizationName = inModel.organizationName,
                jobType = inModel.jobType,
                vmName = inModel.vmName,
                executionDetails =
                {
                    startTime = inModel.startTime,
                    endTime = inModel.endTime,
                    status = inModel.status,
                    errorCode = inModel.errorCode,
                    errorMessage = inModel.errorMessage
                }
            };
            return model;
        }

        /// <summary>
        /// Carries both resourceName and resourceType, so SQL jobs stay identifiable after
        /// flattening.
        /// </summary>
        public SqlServerAllJobsDto MapSqlServerJobDtoToAllJobsDto(SqlServerJobDto inModel)
        {
            var model = new SqlServerAllJobsDto()
            {
                jobID = inModel.jobID,
                organizationName = inModel.organizationName,
                jobType = inModel.jobType,
                resourceName = inModel.resourceName,
                resourceType = inModel.resourceType,
                executionDetails =
                {
                    startTime = inModel.startTime,
                    endTime = inModel.endTime,
                    status = inModel.status,
                    errorCode = inModel.errorCode,
                    errorMessage = inModel.errorMessage
                }
            };
            return model;
        }
        #endregion
    }
}
