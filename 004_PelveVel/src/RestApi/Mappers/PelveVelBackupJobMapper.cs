/*
 * Turns job records from the backup server's web API search results into BackupJob and
 * InProgressBackupJob objects, and collects deduplicated clients, policy clients and policy
 * targets along the way. Callers build the mapper with request parameters and a client-name
 * source, then call SetStoragePools and SetStoragePolicies before mapping, because CreateBackupJob
 * resolves each job's storage pool from those lists to get media type, media agent and
 * immutability. Both public mapping methods filter the jobs and pass each kept job to
 * CreateBackupJob together with dictionaries shared across the loop. Those dictionaries are keyed
 * by job id or by lower-cased name, so the first record for a key wins, and they are returned as
 * lists. An exception on one job is logged and that job is skipped, so the rest of the batch still
 * maps.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using PelveVel.RestApi.Api.Dto;
using PelveVel.RestApi.Api.ResponseModels;
using PelveVel.RestApi.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System;

namespace PelveVel.RestApi.Mappers
{
    /// <summary>
    /// Holds per-request settings and storage lookup lists, so one instance serves one mapping pass
    /// and is not shared between threads.
    /// </summary>
    internal class PelveVelBackupJobMapper
    {
        private JobRequestParams JobRequestParams;
        private ClientNameSourceSelection _clientNameSource;
        /// <summary>
        /// Read by CreateBackupJob through GetStoragePool; an empty list means no job finds a pool
        /// and media-derived fields fall back to defaults.
        /// </summary>
        private List<StoragePolicyDto> storagePolicies;
        private List<StoragePoolDto> storagePools;        

        /// <summary>
        /// Both lookup lists start empty rather than null, so mapping can run even if neither
        /// setter is called.
        /// </summary>
        public PelveVelBackupJobMapper(JobRequestParams parameters, ClientNameSourceSelection clientNameSourceSelection)
        {
            JobRequestParams = parameters;
            _clientNameSource = clientNameSourceSelection;
            storagePolicies = new List<StoragePolicyDto>();
            storagePools = new List<StoragePoolDto>();
        }

        /// <summary>
        /// Appends rather than replaces, so calling this twice accumulates both sets of pools; a
        /// null argument leaves the list unchanged.
        /// </summary>
        public void SetStoragePools(List<StoragePoolDto> pools)
        {
            if (pools != null)
            {
                storagePools.AddRange(pools);
            }
        }

        /// <summary>
        /// Unlike SetStoragePools, this replaces the current list on every call, and a null
        /// argument leaves it empty.
        /// </summary>
        public void SetStoragePolicies(List<StoragePolicyDto> policies)
        {
            storagePolicies = new List<StoragePolicyDto>();
            if (policies != null)
            {
                storagePolicies.AddRange(policies);
            }
        }

        /// <summary>
        /// Only delegates to the shared parser; it uses no mapper state.
        /// </summary>
        public string GetServerVersion(ServerVersionRsp serverVersionRsp)
        {
            return Common.Utility.ParseServerVersion(serverVersionRsp);
        }

        /// <summary>
        /// Create BackupJob objects from PelveVelJob Objects retrieved from Web API Search Result.
        /// Also create lists of unique clients, policy clients annd policy targets
        /// </summary>
        public List<BackupJob> GetBackupJobs(List<PelveVelJobDto> pelveVelJobs, out List<Client> uniqueBackupClients, out List<PelveVelPolicyClientDto> uniquePolicyClients, out List<PelveVelPolicyTargetDto> uniquePolicyTargets)
        {
            Logger.LogInfo("In GetBackupJobs");
            //Using the jobId as key for unique backupJobs
            IDictionary<long, BackupJob> uniqueBackupJobs = new Dictionary<long, BackupJob>();

            uniqueBackupClients = new List<Client>();
            uniquePolicyClients = new List<PelveVelPolicyClientDto>();
            uniquePolicyTargets = new List<PelveVelPolicyTargetDto>();

            // With a null or empty input, the out lists stay empty and an empty job list is
            // returned.
            if (pelveVelJobs?.Count > 0)
            {
                //Create dictionaries to hold client, policy client and policy target values until we finish going through each job
                IDictionary<string, Client> clientMap = new Dictionary<string, Client>();
                IDictionary<string, PelveVelPolicyTargetDto> policyTargetMap = new Dictionary<string, PelveVelPolicyTargetDto>();
                IDictionary<string, PelveVelPolicyClientDto> policyClientMap = new Dictionary<string, PelveVelPolicyClientDto>();

                // Jobs are kept only when finished, with a start time, a non-null and non-zero end
                // time, and an operation name found in the canonical job type map; CreateBackupJob
                // looks that name up with an indexer and needs it to be present.
                foreach (var pelveVelJob in pelveVelJobs)
                {
                    try
                    {
                        string operationName = pelveVelJob.JobSummary?.LocalizedOperationName ?? pelveVelJob.JobSummary?.LocalizedBackupLevelName ?? string.Empty;
                        // A job without a JobSummary passes the null-conditional above but throws
                        // on this dereference, and the catch below logs it and moves to the next
                        // job.
                        if (pelveVelJob.IsRunning() == false && pelveVelJob.JobSummary.JobStartTime != null && pelveVelJob.JobSummary.JobEndTime != null && pelveVelJob.JobSummary.JobEndTime != 0)
                        {
                            if (Constants.localizedOperationsToCanonicalJobType.ContainsKey(operationName))
                            {
                                CreateBackupJob(pelveVelJob, uniqueBackupJobs, clientMap, policyClientMap, policyTargetMap);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogDomError(string.Format("Error processing job with id {0}. Exception: {1}", pelveVelJob?.JobSummary?.JobId, ex?.Message), ex);
                    }
                }

                // The out lists are built only after the loop, so they hold the first entry seen
                // for each lower-cased name across the whole batch.
                uniqueBackupClients = clientMap.Values.ToList();
                uniquePolicyClients = policyClientMap.Values.ToList();
                uniquePolicyTargets = policyTargetMap.Values.ToList();
            }
            return uniqueBackupJobs.Values.ToList();
        }

        /// <summary>
        /// Create InProgressBackupJob objects from PelveVelJob Objects retrieved from Web API Search Result. 
        /// Also create a list of unique clients
        /// </summary>
        public List<InProgressBackupJob> GetInProgressBackupJobs(List<PelveVelJobDto> PelveVelJobs, out List<Client> uniqueBackupClients)
        {
            Logger.LogInfo("In GetInProgressBackupJobs");

            // Each job is deduplicated twice: by CreateBackupJob in the local backup-job
            // dictionary, and here by job id before output.
            IDictionary<long, InProgressBackupJob> uniqueInProgressBackupJobs = new Dictionary<long, InProgressBackupJob>();
            IDictionary<long, BackupJob> uniqueBackupJobs = new Dictionary<long, BackupJob>();

            // Policy clients and targets are collected in the maps below but only the clients are
            // handed back to the caller.
            uniqueBackupClients = new List<Client>();

            if (PelveVelJobs?.Count > 0)
            {
                //Create dictionaries to hold client, policy client and policy target values until we finish going through each job
                IDictionary<string, Client> clientMap = new Dictionary<string, Client>();
                IDictionary<string, PelveVelPolicyClientDto> policyClientMap = new Dictionary<string, PelveVelPolicyClientDto>();
                IDictionary<string, PelveVelPolicyTargetDto> policyTargetMap = new Dictionary<string, PelveVelPolicyTargetDto>();

                foreach (var PelveVelJob in PelveVelJobs)
                {
                    try
                    {
                        // An empty localized operation name falls back to the backup level name,
                        // matching the lookup CreateBackupJob performs, so a job that passes this
                        // filter does not fail that lookup.
                        string operationName = string.IsNullOrEmpty(PelveVelJob.JobSummary?.LocalizedOperationName) ? PelveVelJob.JobSummary?.LocalizedBackupLevelName ?? string.Empty : PelveVelJob.JobSummary.LocalizedOperationName;
                        // Unlike GetBackupJobs, finished jobs and jobs with no end time are not
                        // excluded; only a missing start time or an unmapped operation skips the
                        // job.
                        if (PelveVelJob.JobSummary.JobStartTime == null || !Constants.localizedOperationsToCanonicalJobType.ContainsKey(operationName))
                        {
                            continue;
                        }

                        var backupStatus = GetInProgressJobStatus(PelveVelJob);

                        // For a job id already seen, CreateBackupJob still returns a new object,
                        // but one without messages; AddUniqueInProgressJob later drops it because
                        // the id is already present.
                        var backupJob = CreateBackupJob(PelveVelJob, uniqueBackupJobs, clientMap, policyClientMap, policyTargetMap);

                        // Jobs whose resolved client name is empty are not reported, though
                        // CreateBackupJob has already run for them.
                        if (backupJob == null || string.IsNullOrEmpty(backupJob.ClientName))
                        {
                            continue;
                        }

                        // Elapsed time from start to now in the same units as StartDate; if
                        // StartDate is null the result and all derived durations are null.
                        long? duration = SelrifenUtils.ToSelrifenDate(DateTime.UtcNow) - backupJob.StartDate;

                        long jobDurationSeconds = 1000;

                        // Integer division truncates: a difference of 125,500 gives 125.
                        long? durationSeconds = duration / jobDurationSeconds;

                        if (backupJob?.BackupEvent != null && backupJob != null)
                        {
                            if (backupJob.BackupEvent?.Count > 0)
                            {
                                // The error count is the number of messages attached to the job.
                                // This includes the "Job Status from Pelvevel" line that
                                // CreateBackupJob always adds to a newly added job, so the count
                                // is at least 1 for such jobs.
                                backupJob.ErrorCount = backupJob.BackupEvent.Count;
                            }
                        }

                        // Pending jobs report zero errors. Jobs that are not Running, meaning
                        // Pending or FailedIP, report the start as the queue time and the whole
                        // elapsed time as queue time. Running jobs get no queue date and zero
                        // queue seconds.
                        var job = new InProgressBackupJob()
                        {
                            Key = backupJob.Key,
                            Status = backupStatus.ToString(),
                            ClientName = backupJob.ClientName,
                            TargetName = backupJob.TargetName,
                            Description = backupJob.Description,
                            ErrorSet = backupStatus == BackupStatus.Pending ? 0 : backupJob.ErrorSet,
                            ErrorCount = backupStatus == BackupStatus.Pending ? 0 : backupJob.ErrorCount,
                            CanonicalType = backupJob.CanonicalType,
                            ProprietaryType = backupJob.ProprietaryType,
                            ScheduleName = backupJob.ScheduleName,
                            PolicyName = backupJob.PolicyName,
                            StartDateTime = backupJob.StartDate,
                            QueuedDateTime = backupStatus != BackupStatus.Running ? backupJob.StartDate : new long?(),
                            QueuedDurationSeconds = backupStatus != BackupStatus.Running ? durationSeconds : 0,
                            BackupDurationSeconds = durationSeconds,
                            GroupDateTime = backupJob.StartDate,
                            GroupDuration = durationSeconds,
                            GroupName = backupJob.GroupName,
                            ByteCount = backupJob.ByteCount,
                            LevelCode = backupJob.LevelCode,
                            CanonicalLevel = backupJob.CanonicalLevel,
                            ProprietaryLevel = backupJob.LevelName,
                            ExpirationDate = backupJob.ExpirationDate
                        };

                        AddUniqueInProgressJob(uniqueInProgressBackupJobs, job, PelveVelJob.JobSummary.JobId);
                    }
                    catch (System.Exception ex)
                    {
                        Logger.LogDomError(string.Format("Error processing job with id {0}. Exception: {1}", PelveVelJob?.JobSummary?.JobId, ex?.Message), ex);
                    }
                }

                uniqueBackupClients = clientMap.Values.ToList();
            }
            return uniqueInProgressBackupJobs.Values.ToList();
        }        

        /// <summary>
        /// Picks a retention end date: the job's RetainedUntil when present, otherwise the largest
        /// RetentionDays over every copy of every storage policy. The chosen value is converted
        /// from epoch seconds into the Selrifen date format. For example, copies with 100, null and
        /// 250 give 100 first, keep it past the null, then replace it with 250.
        /// </summary>
        private long? GetExpirationDate(PelveVelJobDto pelveVelJob, long? startAt, BackupStatus backupStatus)
        {
            long? expirationDate = null;

            if (pelveVelJob.JobDetail != null && pelveVelJob.JobDetail?.GeneralInfo != null && pelveVelJob.JobDetail?.GeneralInfo?.RetainedUntil != null)
            {
                expirationDate = pelveVelJob.JobDetail?.GeneralInfo?.RetainedUntil;
            }

            // The policy scan runs only when the job detail gives no RetainedUntil value.
            if (!expirationDate.HasValue)
            {
                if (pelveVelJob.JobRetention?.StoragePolicyRetentionInfoList != null)
                {
                    foreach (StoragePolicyEntityDto sp in pelveVelJob.JobRetention.StoragePolicyRetentionInfoList)
                    {
                        if (sp.CopyRetentionInfoList != null)
                        {
                            foreach (CopyRetentionInfoDto cri in sp.CopyRetentionInfoList)
                            {
                                // A null RetentionDays never beats a held value, because a lifted
                                // comparison with null is false; it only matters while nothing is
                                // held yet.
                                if (expirationDate.HasValue)
                                {
                                    if (cri.RetentionDays > expirationDate && cri.RetentionDays != null)
                                    {
                                        expirationDate = cri.RetentionDays;
                                        continue;
                                    }
                                }

                                if (!expirationDate.HasValue)
                                    expirationDate = cri.RetentionDays;
                            }
                        }
                    }
                }
            }

            // Both sources are treated as epoch seconds here, so the conversion applies to
            // whichever one supplied the value.
            if (expirationDate.HasValue)
                expirationDate = SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeSecondsToUniversalDateTime(expirationDate.Value));

            // Failed jobs with no retention data fall back to the start time, which is already in
            // Selrifen units, so it skips the conversion above.
            if (!expirationDate.HasValue && (backupStatus == BackupStatus.Error || backupStatus == BackupStatus.FailedIP))
                expirationDate = startAt;

            return expirationDate;
        }

        /// <summary>
        /// Maps PelveVelJobDto to Selrifen BackupJob object
        /// </summary>
        private BackupJob CreateBackupJob(PelveVelJobDto pelveVelJob, IDictionary<long, BackupJob> uniqueBackupJobs, IDictionary<string, Client> clientMap, IDictionary<string, PelveVelPolicyClientDto> policyClientMap, IDictionary<string, PelveVelPolicyTargetDto> policyTargetMap)
        {
            // Builds one BackupJob from a job record. It registers the job's client, policy client
            // and target in the shared maps, fills in scheduling, level, size and storage data,
            // and attaches extensions. It adds error and event messages only when the job id is
            // new to uniqueBackupJobs. Callers must ensure the operation name is a key of the
            // canonical job type map.
            Logger.LogInfo(string.Format("Mapping Job Id: {0}", pelveVelJob.JobSummary.JobId));

            //Get and Add Clients
            var client = GetClientName(pelveVelJob, out PelveVelPolicyClientDto? policyClient, out PelveVelPolicyTargetDto? policyTarget, _clientNameSource);
            var cName = client?.ClientName?.Trim() ?? string.Empty;
            long? startAt = pelveVelJob.GetStartTime();
            // Null when either time is null, following lifted arithmetic on nullable longs.
            long? duration = pelveVelJob.GetEndTime() - startAt;
            bool validClient = IsValidClientName(client);

            //Get and add client
            if (validClient)
            {
                AddUniqueClient(clientMap, client, policyClientMap, policyTargetMap, policyClient, policyTarget);
            }

            string? cSchedule = pelveVelJob.GetSchedule();

            // The plan name is preferred; the name derived from the schedule is used only when the
            // plan name is null or empty.
            string? policyName = string.IsNullOrEmpty(pelveVelJob.JobSummary.Plan?.PlanName) ? pelveVelJob.JobDetail?.GeneralInfo?.GetPolicyNameFromSchedule() : pelveVelJob.JobSummary.Plan?.PlanName;

            string operationName = string.IsNullOrEmpty(pelveVelJob.JobSummary?.LocalizedOperationName) ? pelveVelJob.JobSummary?.LocalizedBackupLevelName ?? string.Empty : pelveVelJob.JobSummary.LocalizedOperationName;
            // The indexer throws when the name is missing, which is why both callers check the
            // same key first.
            string backupType = Constants.localizedOperationsToCanonicalJobType[operationName];
            string levelName = string.IsNullOrEmpty(pelveVelJob.JobSummary.BackupLevelName) ? operationName : pelveVelJob.JobSummary.BackupLevelName;
            // -1 marks a job with no backup level value and is passed on to GetLevel as is.
            int levelCode = pelveVelJob.JobSummary.BackupLevel.HasValue ? pelveVelJob.JobSummary.BackupLevel.Value : -1;
            Level level = Common.Utility.GetLevel(levelCode, levelName, backupType);

            BackupStatus backupStatus = pelveVelJob.JobSummary.GetJobBackupStatus();
            string errorCode = pelveVelJob.GetErrorCode(backupStatus);            
            string errorMessage = pelveVelJob.JobSummary.GetErrorMessage(backupStatus);
            long? defaultErrorSet = pelveVelJob.GetErrorSet();

            var storagePool = pelveVelJob.GetStoragePool(storagePools, storagePolicies);
            // The media type string is resolved from the pool matched against both storage lists;
            // with no match a fixed placeholder type is used.
            string proprietaryType = storagePool != null ? storagePool.GetMediaType() : "unknow";

            var backupJob = new BackupJob()
            {
                Key = Guid.NewGuid().ToString(),
                ClientName = cName,
                TargetName = pelveVelJob.GetTargetName(cName),
                Description = pelveVelJob.JobSummary?.JobId?.ToString(),
                ErrorSet = (defaultErrorSet != null && defaultErrorSet != 0) ? defaultErrorSet : null,
                GroupSession = pelveVelJob.GetGroupSession(),
                ScheduleName = cSchedule,
                PolicyName = policyName,
                PolicyType = "Storage Policy",
                CanonicalType = Utility.GetCanonicalType(proprietaryType),
                ProprietaryType = storagePool != null ? storagePool.GetMediaType() : "unknow",
                StartDate = startAt,
                GroupDate = startAt,
                JobDuration = duration,
                GroupDuration = duration,
                ExpirationDate = GetExpirationDate(pelveVelJob, startAt, backupStatus),
                ByteCount = pelveVelJob.GetBytesCount(),
                BytesBackedUp = pelveVelJob.GetBytesBackedup(),
                BytesProtected = pelveVelJob.GetBytesProtected(),
                LevelCode = levelCode,
                CanonicalLevel = level.CanonicalName,
                LevelName = level.LevelName,
                FileCount = pelveVelJob.JobSummary.TotalNumOfFiles,
            };

            if (!string.IsNullOrEmpty(pelveVelJob.JobSummary.Subclient?.InstanceName))
            {
                Utility.AddJobExtension(ref backupJob, "Instance", pelveVelJob.JobSummary.Subclient.InstanceName);
            }            

            //client group from Office 365 Client Group field referring to the Office 365 client
            string clientGroupName = string.Empty;
            if (pelveVelJob != null && pelveVelJob?.JobSummary?.ClientGroups?.Any() == true)
            {
                // The first client group that is not the media agent group names the job's group;
                // with none, clientGroupName stays empty.
                var cg = pelveVelJob.JobSummary.ClientGroups.Where(x => x.ClientGroupName != "Media Agent").FirstOrDefault()?.ClientGroupName;
                clientGroupName = cg ?? string.Empty;
            }

            string mediaAgent = string.Empty;
            // Membership in the "Media Agent" group makes the destination client the media agent,
            // but a non-empty media agent from the storage pool overrides it.
            if (pelveVelJob.JobSummary.ClientGroups?.Exists(x => x.ClientGroupName == "Media Agent") == true)
            {
                if (!string.IsNullOrEmpty(pelveVelJob.JobSummary.DestinationClient?.ClientName))
                    mediaAgent = pelveVelJob.JobSummary.DestinationClient.ClientName;
            }
            mediaAgent = !string.IsNullOrEmpty(storagePool?.GetMediaAgent()) ? storagePool?.GetMediaAgent() : mediaAgent;

            if (!string.IsNullOrEmpty(mediaAgent))
            {
                Utility.AddJobExtension(ref backupJob, "Media Agent", mediaAgent);
            }

            //To reflect data shown in the console, Disaster Recovery and Aux Copy should be tracked as type itself, not as App Type.
            if (backupType != "Disaster Recovery" && backupType != "Aux Copy" && !pelveVelJob.JobSummary.IsAdminJob())
            {
                backupType = pelveVelJob.JobSummary?.AppTypeName;
            }

            if (pelveVelJob.JobSummary.IsAdminJob())
            {
                backupType = operationName;
            }

            Utility.AddJobExtension(ref backupJob, "Backup Type", backupType);

            if (!string.IsNullOrEmpty(pelveVelJob.GetHostName()))
            {
                Utility.AddJobExtension(ref backupJob, "Host Name", pelveVelJob.GetHostName());
            }

            // GetJobGroup runs after backupType is rewritten, so only jobs whose type stayed "Aux
            // Copy" or "Disaster Recovery" take the policy-based group name.
            backupJob.GroupName = GetJobGroup(pelveVelJob, policyName, backupType, clientGroupName);

            if (!string.IsNullOrEmpty(pelveVelJob?.JobDetail?.GeneralInfo?.Encrypted))
            {
                Utility.AddJobExtension(ref backupJob, "Encrypted", pelveVelJob?.JobDetail?.GeneralInfo?.Encrypted);
            }
            
            if (storagePool != null)
            {
                Utility.AddJobExtension(ref backupJob, "Immutable", storagePool.Immutable());
            }

            if (!string.IsNullOrEmpty(policyName))
            {
                Utility.AddJobExtension(ref backupJob, "Storage Policy", policyName);
            }

            // Messages are attached only when this call stored the job, so a later record with the
            // same id keeps the first record's messages and gets none of its own.
            if (AddUniqueJob(uniqueBackupJobs, backupJob, pelveVelJob.JobSummary.JobId))
            {
                if (!string.IsNullOrEmpty(pelveVelJob?.JobDetail?.ProgressInfo?.ReasonForJobDelay)) //has the same error message
                {
                    // The delay reason is added only when it differs from the error message, so
                    // the same text is not recorded twice; a missing error code becomes "1".
                    if (errorMessage != pelveVelJob?.JobDetail?.ProgressInfo?.ReasonForJobDelay)
                    {
                        AddJobMessage(backupJob, backupJob.StartDate, string.IsNullOrEmpty(errorCode) ? "1" : errorCode, defaultErrorSet, pelveVelJob.JobDetail.ProgressInfo.ReasonForJobDelay);
                    }
                }

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    AddJobMessage(backupJob, backupJob.StartDate, string.IsNullOrEmpty(errorCode) ? "1" : errorCode, defaultErrorSet, errorMessage);
                }

                if (pelveVelJob?.JobEvents != null && pelveVelJob.JobEvents.Count() > 0)
                {
                    // For an int, GetHashCode returns the value itself, so this compares numeric
                    // codes: an error set meaning not-an-error is raised to software error for the
                    // events below.
                    defaultErrorSet = defaultErrorSet == ((int)(ErrorSet.BACKUP_NOT_AN_ERROR)).GetHashCode() ? ((int)(ErrorSet.BACKUP_SOFTWARE_ERROR)).GetHashCode() : defaultErrorSet;

                    foreach (BackupJobEventDto? backupJobEvent in pelveVelJob?.JobEvents)
                    {
                        AddJobMessage(backupJob, backupJobEvent.EventDate(), backupJobEvent.EventCodeString, defaultErrorSet, backupJobEvent.Description);
                    }
                }
                // Always the last message, with no error code or error set, so it is never flagged
                // as an error by AddJobMessage.
                AddJobMessage(backupJob, backupJob?.StartDate, string.Empty, null, "Job Status from Pelvevel: " + (pelveVelJob?.JobSummary?.Status ?? string.Empty));
            }
            return backupJob;
        }

        /// <summary>
        /// Builds a backslash-separated group path. Aux Copy and Disaster Recovery give the policy
        /// name plus the type, for example "P Aux Copy". Other jobs join client group, policy,
        /// backup set and subclient, skipping empty parts, then append the backup type. Client
        /// group "CG", policy "P", backup set "BS", subclient "SC" and type "File System" give
        /// "CG\P\BS\SC\File System". With only backup set "BS", the result is "BS\File System".
        /// </summary>
        private string GetJobGroup(PelveVelJobDto pelveVelJob, string policyName, string backupType, string clientGroupName)
        {
            if (backupType.Equals("Aux Copy") || backupType.Equals("Disaster Recovery"))
            {
                return policyName + " " + backupType;
            }
            else
            {
                // The client group leads the policy name; with no policy name, the group name
                // alone is used, possibly empty.
                var groupName = string.IsNullOrEmpty(policyName) ? clientGroupName ?? "" : !string.IsNullOrEmpty(clientGroupName) ? (clientGroupName + "\\" + policyName) : (policyName ?? "");

                var backupSetGroup = string.IsNullOrEmpty(pelveVelJob.JobSummary.BackupSetName) ? groupName : string.IsNullOrEmpty(groupName) ? pelveVelJob.JobSummary.BackupSetName : groupName + "\\" + pelveVelJob.JobSummary.BackupSetName;
                var subClientGroup = !string.IsNullOrEmpty(pelveVelJob.JobSummary.SubclientName) ? (!string.IsNullOrEmpty(backupSetGroup)) ? (backupSetGroup + "\\" + pelveVelJob.JobSummary.SubclientName) : pelveVelJob.JobSummary.SubclientName ?? "" : backupSetGroup;

                // When every part is empty, the group is just the backup type.
                if (!string.IsNullOrEmpty(subClientGroup))
                {
                    return subClientGroup + "\\" + backupType;
                }
                else
                {
                    return backupType;
                }
            }
        }

        /// <summary>
        /// Maps a live job's status to Running, Pending or FailedIP; the comparison is
        /// case-insensitive because the status text is lower-cased first.
        /// </summary>
        private BackupStatus GetInProgressJobStatus(PelveVelJobDto pelveVelJobDto)
        {
            BackupStatus backupStatus;

            var status = pelveVelJobDto.GetJobStatus().ToLower();

            backupStatus = BackupStatus.Running;
            if (status == "queued" || status == "waiting")
            {
                backupStatus = BackupStatus.Pending;
            }

            // An error flag does not override Pending, so a queued or waiting job is never
            // reported as failed.
            if (pelveVelJobDto != null && pelveVelJobDto.IsError() && backupStatus != BackupStatus.Pending)
            {
                backupStatus = BackupStatus.FailedIP;
            }

            return backupStatus;
        }

        /// <summary>
        /// Create Selrifen Client Object and assign a policy client and target.
        /// </summary>
        private Client GetClientName(PelveVelJobDto pelveVelJob, out PelveVelPolicyClientDto? policyClient, out PelveVelPolicyTargetDto? policyTarget, ClientNameSourceSelection clientNameSourceSelection)
        {
            policyClient = null;
            policyTarget = null;
            if (pelveVelJob.JobSummary?.Subclient != null)
            {
                var commCell = string.IsNullOrEmpty(pelveVelJob.JobSummary.Subclient?.CommCellName) ? string.Empty : "CommCellName: " + pelveVelJob.JobSummary.Subclient.CommCellName;
                // The CommCell and user labels are joined with no separator in ClientDescription.
                var userName = string.IsNullOrEmpty(pelveVelJob.JobSummary.UserName?.UserName) ? string.Empty : "Username: " + pelveVelJob.JobSummary.UserName.UserName;

                var clientName = clientNameSourceSelection == ClientNameSourceSelection.Name ? pelveVelJob.GetClientName() : pelveVelJob.GetDisplayClientName();

                //Get clientname from CommcellName when disabled on hostname
                //CommcellName is UUID
                if (string.IsNullOrEmpty(clientName) && !string.IsNullOrEmpty(commCell))
                {
                    clientName = pelveVelJob.JobSummary.Subclient.CommCellName;
                }

                //Add policy client and target
                if (!string.IsNullOrEmpty(pelveVelJob.JobSummary.StoragePolicy?.StoragePolicyName))
                {
                    // Both entries use the client name as their id, so AddUniqueClient keeps one
                    // per client name even when the client appears under several storage policies.
                    policyClient = new PelveVelPolicyClientDto()
                    {
                        PolicyID = pelveVelJob.JobSummary.StoragePolicy.StoragePolicyName,
                        ClientID = clientName,
                        ClientName = clientName
                    };

                    policyTarget = new PelveVelPolicyTargetDto()
                    {
                        PolicyID = pelveVelJob.JobSummary.StoragePolicy.StoragePolicyName,
                        TargetID = clientName,
                        TargetName = clientName,
                        ClientID = clientName
                    };
                }

                return new Client()
                {
                    Vm_Uuid = clientName,
                    ClientName = clientName,
                    ClientDescription = commCell + userName,
                    ClientOs = pelveVelJob.JobDetail?.GeneralInfo?.Subclient?.AppName ?? string.Empty,
                    ClientVersion = string.Empty
                };
            }
            return null;
        }

        /// <summary>
        /// A client counts as valid when it is not null and its name is not null or empty;
        /// whitespace-only names pass.
        /// </summary>
        private bool IsValidClientName(Client client)
        {
            var isValid = false;
            if (!string.IsNullOrEmpty(client?.ClientName))
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Client, policy client and policy target are each added on their own, keyed by
        /// lower-cased name, and the first entry for a key wins: "HostA" under policy P1 and later
        /// "hosta" under P2 keep only the P1 entries. The result is true only when the client
        /// itself was newly added.
        /// </summary>
        private bool AddUniqueClient(IDictionary<string, Client> uniqueClient, Client client, IDictionary<string, PelveVelPolicyClientDto> uniquePolicyClient, IDictionary<string, PelveVelPolicyTargetDto> uniquePolicyTarget, PelveVelPolicyClientDto policyClient, PelveVelPolicyTargetDto policyTarget)
        {
            var isSuccess = false;
            if (IsValidClientName(client))
            {
                var key = client.ClientName.ToLower();
                if (!uniqueClient.ContainsKey(key))
                {
                    uniqueClient.Add(key, client);
                    isSuccess = true;
                }
            }

            if (!string.IsNullOrEmpty(policyClient?.ClientID))
            {
                var key = policyClient.ClientID.ToLower();
                if (!uniquePolicyClient.ContainsKey(key))
                {
                    uniquePolicyClient.Add(key, policyClient);
                }
            }

            if (!string.IsNullOrEmpty(policyTarget?.TargetID))
            {
                var key = policyTarget.TargetID.ToLower();
                if (!uniquePolicyTarget.ContainsKey(key))
                {
                    uniquePolicyTarget.Add(key.ToLower(), policyTarget);
                }
            }

            return isSuccess;
        }

        /// <summary>
        /// Checks by substring in a fixed order, so a type text holding the Files value is
        /// classified as Files even if it also holds the Disks or Items value.
        /// </summary>
        private PelveVelTargetBackupType GetTargetBackupType(string backupType)
        {
            if (!string.IsNullOrWhiteSpace(backupType))
            {
                if (backupType.Contains(PelveVelTargetBackupType.Files.GetStringValue()))
                {
                    return PelveVelTargetBackupType.Files;
                }
                else if (backupType.Contains(PelveVelTargetBackupType.Disks.GetStringValue()))
                {
                    return PelveVelTargetBackupType.Disks;
                }
                else if (backupType.Contains(PelveVelTargetBackupType.Items.GetStringValue()))
                {
                    return PelveVelTargetBackupType.Items;
                }
                //Users, SystemState, DataBase and Exchange folders are not parsed and classified as Unknown.
            }
            return PelveVelTargetBackupType.Unknown;
        }

        /// <summary>
        /// Returns the shared leading characters: "abcd" and "abxy" give "ab", strings that differ
        /// at the first character give an empty string, and a null or empty input gives null.
        /// </summary>
        private string FindCommonPrefix(string first, string second)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
            {
                return null;
            }
            var sb = new StringBuilder();
            for (int t = 0; t < first.Length && t < second.Length; t++)
            {
                if (first[t] != second[t])
                    break;
                sb.Append(first[t]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns true only when the job was stored; a missing id, a null job, a null dictionary
        /// or an existing id all return false and leave the dictionary unchanged.
        /// </summary>
        private bool AddUniqueJob(IDictionary<long, BackupJob> jobs, BackupJob backupJobToAdd, long? jobId = null)
        {
            if (!jobId.HasValue || backupJobToAdd == null)
                return false;

            if (jobs != null)
            {
                if (!jobs.ContainsKey(jobId.Value))
                {
                    jobs.Add(jobId.Value, backupJobToAdd);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same rules as AddUniqueJob, except that the dictionary must not be null.
        /// </summary>
        private bool AddUniqueInProgressJob(IDictionary<long, InProgressBackupJob> jobs, InProgressBackupJob inProgressBackupJobToAdd, long? jobId = null)
        {
            if (!jobId.HasValue || inProgressBackupJobToAdd == null)
                return false;

            if (!jobs.ContainsKey(jobId.Value))
            {
                jobs.Add(jobId.Value, inProgressBackupJobToAdd);
                return true;
            }
            return false;
        }

        private void AddJobMessage(BackupJob backupJob, long? dateMessage, string errorCode, long? errorSet, string jobMessage)
        {
            if (backupJob == null)
                return;

            // The message is flagged as an error only when an error set is present and non-zero.
            EventMessageHelper.AddMessage(backupJob, jobMessage, dateMessage, errorCode, errorSet, (errorSet.HasValue && errorSet.Value != 0));
        }
    }
}
