/*
 * Turns an Acronis activity list into BackupJob records for finished runs and InProgressBackupJob
 * records for running ones, and collects the distinct clients those records name. Both public
 * entry points group activities by TaskId and pass each group to a mapper. For every activity the
 * mapper derives status and error code, client, target, policy, dates, byte counts, level and
 * retention, skips activities without a start date or client name, and drops duplicates through a
 * BackupJobKey dictionary. Clients are deduplicated by lowercased name, first within a task group
 * and then across groups, and error codes become ErrorSet masks through a static lookup table.
 */
using AcronisCyberProtect.Api.Dto;
using AcronisCyberProtect.Common;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;


namespace AcronisCyberProtect.Mappers
{
    /// <summary>
    /// Holds no mutable state; its only static field is the read-only error code table, so the
    /// methods need no call order.
    /// </summary>
    public static class JobMapper
    {
        /// <summary>
        /// Returns the finished jobs of every task group and, through the out parameter, the
        /// clients they reference; the out list is never null.
        /// </summary>
        public static List<BackupJob> GetBackupJobs(AcronisJobsDto acronisJob, List<ResourceDto> resourcesDto, out List<Client> uniqueBackupClients)
        {
            Logger.LogInfo("In GetBackupJobs");

            var backupJobs = new List<BackupJob>();
            var uniqueClient = new Dictionary<string, Client>();

            // A null DTO, null activity list or empty list yields two empty lists, since the out
            // parameter must be assigned before returning.
            if (acronisJob?.Activities == null || acronisJob.Activities.Count < 1)
            {
                uniqueBackupClients = new List<Client>();
                return backupJobs;
            }

            // Each TaskId group is mapped on its own, so duplicate detection in MapBackupJobs only
            // compares activities that share a TaskId.
            var separateByTaskIdJobs = acronisJob.Activities.GroupBy(j => j.TaskId);

            foreach (var task in separateByTaskIdJobs)
            {
                backupJobs.AddRange(MapBackupJobs(task, resourcesDto, out Dictionary<string, Client> clientMap));

                foreach (KeyValuePair<string, Client> entry in clientMap)
                {
                    // Keys are already lowercased names from AddUniqueClient, so the first client
                    // seen for a name wins across groups; later ones with the same name are
                    // dropped.
                    if (!uniqueClient.ContainsKey(entry.Key)){
                        uniqueClient.Add(entry.Key, entry.Value);
                    }
                }
            }
            uniqueBackupClients = uniqueClient.Values.ToList();
            return backupJobs;
        }

        /// <summary>
        /// Same flow as GetBackupJobs, but it maps activities through MapInProgressBackupJobs and
        /// GetInProgressJobStatus instead.
        /// </summary>
        public static List<InProgressBackupJob> GetInProgressBackupJobs(AcronisJobsDto acronisJob, List<ResourceDto> resourcesDto, out List<Client> uniqueBackupClients)
        {
            Logger.LogInfo("In GetInProgressBackupJobs");

            var uniqueClient = new Dictionary<string, Client>();
            var inProgressBackupJobs = new List<InProgressBackupJob>();

            if (acronisJob?.Activities == null || acronisJob.Activities.Count < 1)
            {
                uniqueBackupClients = new List<Client>();
                return inProgressBackupJobs;
            }

            var separateByTaskIdJobs = acronisJob.Activities.GroupBy(j => j.TaskId);

            foreach (var task in separateByTaskIdJobs)
            {
                inProgressBackupJobs.AddRange(MapInProgressBackupJobs(task, resourcesDto, out Dictionary<string, Client> clientMap));

                foreach (KeyValuePair<string, Client> entry in clientMap)
                {
                    // First client per lowercased name wins, as in GetBackupJobs.
                    if (!uniqueClient.ContainsKey(entry.Key))
                    {
                        uniqueClient.Add(entry.Key, entry.Value);
                    }
                }
            }
            uniqueBackupClients = uniqueClient.Values.ToList();
            return inProgressBackupJobs;
        }      

        /// <summary>
        /// Builds one BackupJob per distinct activity of a task group and fills clientMap with the
        /// valid clients seen; the result holds only jobs that AddUniqueJob accepted.
        /// </summary>
        static List<BackupJob> MapBackupJobs(IGrouping<long, ActivityDto> task, List<ResourceDto> resourcesDto, out Dictionary<string, Client> clientMap)
        {
            clientMap = new Dictionary<string, Client>();
            var parentJobs = new Dictionary<BackupJobKey, BackupJob>(new BackupJobKeyComparer());

            foreach (var activity in task)
            {
                // The status decides which byte figures are read, and the out code drives the
                // error mask and the job message.
                var status = GetJobStatus(activity, out var code, out var errorMessage);

                // Success, Warning, Error and Unknown all pass through; any other status skips the
                // activity.
                switch (status)
                {
                    case BackupStatus.Success:
                        break;

                    case BackupStatus.Warning:
                        break;

                    case BackupStatus.Error:
                        break;
                    case BackupStatus.Unknown:
                        break;

                    default:
                        continue;
                }
                // For Error both byte values stay null; for the other three statuses they come
                // from Context.RunTime when present.
                var byteCount = GetByteCount(activity, status);
                var byteProcessed = GetByteProcessed(activity, status);


                var client = GetClientFromBackup(activity, resourcesDto);
                var clientName = client != null ? client.ClientName : string.Empty;
                // Policy name prefers Policy.Name and falls back to the plan name;
                // GetTargetFromBackup uses the opposite order.
                var policyName = activity.Policy?.Name;
                if(string.IsNullOrEmpty(policyName))
                {
                    policyName = activity.Context?.BackupPlanName ?? string.Empty;
                }
                // Lowercasing lets "Replicate" or "REPLICATE" match the replicate branch below.
                var policyType = activity.Policy?.PolicyType?.ToLower() ?? string.Empty;
                var targetName = GetTargetFromBackup(activity, resourcesDto);
                var setMask = GetErrorSet((long?)code);

                // A finished job needs both timestamps for its start and duration; missing byte
                // values are printed as -1 in the log.
                if (!activity.StartedAt.HasValue || !activity.CompletedAt.HasValue)
                {
                    Logger.LogWarn($"Skipping job with no date time. Started at:{activity.StartedAtString}, Completed at:{activity.CompletedAtString}{Environment.NewLine}client:{clientName}, target:{targetName}, policy:{policyName}{Environment.NewLine}" 
                        + $"byte saved:{byteCount ?? -1}, byte processed:{byteProcessed ?? -1}");
                    continue;
                }
                // Activities without a client name are always skipped, but only successful ones
                // are logged, through the domain warning channel.
                if (string.IsNullOrWhiteSpace(clientName))
                {
                    if (status == BackupStatus.Success)
                    {
                        Logger.LogDomWarn($"Skipping job with no client name. Job started at:{activity.StartedAtString}, completed at:{activity.CompletedAtString}target:{targetName}, policy:{policyName}, ErrorSet:{(setMask == null ? "null" : setMask.ToString())}");
                    }
                    continue;
                }                

                // The null checks here always pass because of the date check above; both times go
                // through UTC before ToSelrifenDate.
                long? startTime = activity.StartedAt is null ? (long?) null:  activity.StartedAt.Value.ToUniversalTime().ToSelrifenDate(); ;
                long? endTime = activity.CompletedAt is null ? (long?) null: activity.CompletedAt.Value.ToUniversalTime().ToSelrifenDate();
                // The duration is the plain difference of the two converted values; for example,
                // converted start 1000 and end 1600 give 600.
                long? jobDurationSeconds = (startTime.HasValue && endTime.HasValue)? endTime.Value - startTime.Value : (long?)null;               
                
                // This is always true at this point because blank names were skipped above; it
                // registers the client once per lowercased name.
                if(IsValidClientName(client))
                {
                    AddUniqueClient(clientMap, client);
                }
                var scheduleName = activity.PolicyInformation?.data?.name ?? String.Empty;       
                // Safe to call here because CompletedAt was checked above, and GetRetentionDate
                // reads CompletedAt.Value without its own check.
                DateTime? retentionDate = GetRetentionDate(activity);
                
                // Key is a fresh Guid per job, so it plays no part in deduplication; GroupName
                // copies the policy name and is part of the BackupJobKey.
                var backupJob = new BackupJob
                {
                    Key = Guid.NewGuid().ToString(),
                    ClientName = clientName,
                    TargetName = targetName,
                    Description = $"{clientName}:{targetName}",
                    ErrorSet = setMask != null && setMask != 0 ? setMask : null,
                    PolicyName = policyName,
                    GroupName = policyName,  
                    ScheduleName = scheduleName,
                    StartDate = startTime,
                    GroupDate = startTime,
                    JobDuration = jobDurationSeconds,
                    GroupDuration = jobDurationSeconds,
                    ByteCount = byteCount,
                    BytesBackedUp = byteCount,                   
                    BytesProtected = byteProcessed,
                    PolicyType = !string.IsNullOrEmpty(policyType) ? policyType : "n/a",
                    ExpirationDate = retentionDate.HasValue ? retentionDate.Value.ToUniversalTime().ToSelrifenDate() : (long?)null,
                    GroupSession = activity.TaskId.ToString(),
                    Note =  activity.Context?.IsProcessRoot ?? false? "Parent Job" :"Child Job",
                };
                // Replication runs get fixed level code 2 and the replicate canonical values for
                // both level and type; all other policies take their level from the task group.
                if (policyType == "replicate")
                {
                    backupJob.LevelCode = 2;
                    backupJob.CanonicalLevel = Utility.CanonicalLevel(LevelCode.Replicate);
                    backupJob.LevelName = "Archive Replication";
                    backupJob.ProprietaryType = AcronisBackupType.Replicate.GetStringValue();
                    backupJob.CanonicalType = Utility.CanonicalLevel(LevelCode.Replicate);

                }
                else
                {
                    backupJob.ProprietaryType = AcronisBackupType.Backup.GetStringValue();
                    backupJob.CanonicalType = "Backup"; // Acronis does not support other for backup level code. 

                    // The level comes from the first activity in the whole group with a
                    // BackupType, so every backup job of one task shares the same level.
                    var levelCode = GetLevelCode(task);
                    backupJob.LevelCode = (long)levelCode;
                    backupJob.CanonicalLevel = Utility.CanonicalLevel(levelCode);
                    backupJob.LevelName = Utility.ProprietaryLevel(levelCode);
                }                

                // The message event is attached only when the job is newly added, so a duplicate
                // activity never adds another event to a kept job.
                if (AddUniqueJob(parentJobs, backupJob, activity.IdString))
                {
                    AddJobMessage(backupJob, code?.ToString() ?? string.Empty, setMask, errorMessage);
                }
                // A missing PolicyInformation or IsEncrypted value is recorded as "No".
                var isEncrypted = activity.PolicyInformation?.IsEncrypted ?? false; 
                CommonPluginHelper.AddJobExtension(ref backupJob, "Encrypted", isEncrypted ? "Yes" : "No");
            }
            return parentJobs.Values.ToList();
        }

        /// <summary>
        /// In-progress counterpart of MapBackupJobs: only a start time is needed, duration is
        /// measured up to now, and no message events or extensions are added.
        /// </summary>
        static List<InProgressBackupJob> MapInProgressBackupJobs(IGrouping<long, ActivityDto> task, List<ResourceDto> resourcesDto, out Dictionary<string, Client> clientMap)
        {
            clientMap = new Dictionary<string, Client>();
            var parentJobs = new Dictionary<BackupJobKey, InProgressBackupJob>(new BackupJobKeyComparer());

            foreach (var activity in task)
            {
                var status = GetInProgressJobStatus(activity, out var code, out var errorMessage);

                // GetInProgressJobStatus only returns these four statuses, so this filter keeps
                // every activity it classifies.
                if (status != BackupStatus.Running && status != BackupStatus.Pending && status != BackupStatus.SuccessIP && status != BackupStatus.FailedIP)
                {
                    continue;
                }

                // GetByteCount nulls the count only for Error, which the in-progress status never
                // returns, so FailedIP jobs still report bytes.
                var byteCount = GetByteCount(activity, status);

                var client = GetClientFromBackup(activity, resourcesDto);
                var clientName = client != null ? client.ClientName : string.Empty;
                var policyName = activity.Policy?.Name;
                if (string.IsNullOrEmpty(policyName))
                {
                    policyName = activity.Context?.BackupPlanName ?? string.Empty;
                }
                var policyType = activity.Policy?.PolicyType?.ToLower() ?? string.Empty;
                var targetName = GetTargetFromBackup(activity, resourcesDto);
                var setMask = GetErrorSet((long?)code);

                // A running job has no completion time yet, so only the start is required.
                if (!activity.StartedAt.HasValue)
                {
                    Logger.LogWarn("Skipping job with no date time. Started at:" + activity.StartedAtString + "client:" + clientName + ", target:" + targetName + ", policy:" + policyName);
                    continue;
                }
                if (string.IsNullOrWhiteSpace(clientName))
                {
                    continue;
                }
                
                long? startTime = activity.StartedAt.Value.ToUniversalTime().ToSelrifenDate();
                // Elapsed time so far: current UTC converted minus the converted start.
                long? duration = DateTime.UtcNow.ToSelrifenDate() - startTime.Value;

                if (IsValidClientName(client))
                {
                    AddUniqueClient(clientMap, client);
                }

                // Retention for running jobs comes from the lowercased Comments text, not from
                // policy rules; for example, "Hourly Backup" with a 10:00 start gives an 11:00
                // expiration.
                var keepForSeccondFullOfRetentionRule = activity.Context?.Comments?.ToLower() ?? string.Empty;
                DateTime? retentionDate = null;
                switch (keepForSeccondFullOfRetentionRule)
                {
                    case "monthly backup":
                        retentionDate = activity.StartedAt.Value.AddMonths(1);
                        break;
                    case "weekly backup":
                        retentionDate = activity.StartedAt.Value.AddDays(7);
                        break;
                    case "daily backup":
                        retentionDate = activity.StartedAt.Value.AddDays(1);
                        break;
                    case "hourly backup":
                        retentionDate = activity.StartedAt.Value.AddHours(1);
                        break;
                    // Any other comment text leaves the expiration date null.
                    default:break;
                }
                
                var inProgressBackupJob = new InProgressBackupJob
                {
                    Key = Guid.NewGuid().ToString(),
                    Status = status.ToString(),
                    ClientName = clientName,
                    TargetName = targetName,
                    Description = $"{clientName}:{targetName}",
                    ErrorSet = setMask != null && setMask != 0 ? setMask : null,
                    PolicyName = policyName,
                    ScheduleName = activity.Context?.Comments ?? string.Empty ,                    
                    StartDateTime = startTime,
                    GroupDateTime = startTime,
                    BackupDurationSeconds = duration,
                    GroupDuration = duration,
                    ByteCount = byteCount,
                    ExpirationDate = retentionDate.HasValue ? retentionDate.Value.ToUniversalTime().ToSelrifenDate() : (long?)null
                };               
               
                if (policyType == "replicate")
                {
                    inProgressBackupJob.LevelCode = 2;
                    inProgressBackupJob.CanonicalLevel = Utility.CanonicalLevel(LevelCode.Replicate);
                    inProgressBackupJob.ProprietaryLevel = "Archive Replication";
                    inProgressBackupJob.ProprietaryType = AcronisBackupType.Replicate.GetStringValue();
                    inProgressBackupJob.CanonicalType = Utility.CanonicalLevel(LevelCode.Replicate);

                }
                else
                {                                
                    inProgressBackupJob.ProprietaryType = AcronisBackupType.Backup.GetStringValue();
                    inProgressBackupJob.CanonicalType = "Backup"; // Acronis does not support other for backup level code.

                    var levelCode = GetLevelCode(task);
                    inProgressBackupJob.LevelCode = (long)levelCode;
                    inProgressBackupJob.CanonicalLevel = Utility.CanonicalLevel(levelCode);
                    inProgressBackupJob.ProprietaryLevel = Utility.ProprietaryLevel(levelCode);
                }

                // Duplicates by BackupJobKey are dropped; the first in-progress job for a key is
                // kept.
                AddUniqueInProgressJob(parentJobs, inProgressBackupJob, activity.IdString);
            }

            return parentJobs.Values.ToList();
        }

        /// <summary>
        /// Derives an expiration date from the first route stage's retention rules. The result is
        /// null when BackupType, stages or rules are missing.
        /// </summary>
        private static DateTime? GetRetentionDate(ActivityDto activityDto)
        {
            DateTime? retentionDate = null;
            if(activityDto.Context.BackupType.HasValue 
                && activityDto.PolicyInformation?.data?.route?.stages?.Any() == true
                && activityDto.PolicyInformation.data.route.stages[0]?.rules?.Any() == true)
            {
                // Maps the numeric BackupType to the rule name used in policy data; other types
                // leave it null, so only rules without a set name or rules named in Comments
                // apply.
                string backupSetIndex=null;
                switch(activityDto.Context.BackupType)
                {
                    case (int)AcronisBackupType.Backup:
                        backupSetIndex = "full";
                        break;
                    case (int)AcronisBackupType.Incremental:
                        backupSetIndex = "incremental";
                        break;
                    case (int)AcronisBackupType.Differential:
                        backupSetIndex = "differential";
                        break;
                }

                Logger.LogDebug($"{nameof(activityDto.Context.BackupType)} is {activityDto.Context.BackupType} and {nameof(backupSetIndex)} is {backupSetIndex}.");
                foreach (var rule in activityDto.PolicyInformation.data.route.stages[0].rules)
                {
                    Logger.LogDebug($"Rule backupSetIndex is {rule.backupSetIndex} and Comments is {activityDto.Context.Comments}.");
                    // A rule applies if it has no set name, names the current set, or is named
                    // inside Comments, ignoring case. For example, an incremental activity with
                    // rules [full: 30 days, incremental: 2 weeks] skips the first rule and takes
                    // the second.
                    if (!string.IsNullOrEmpty(rule.backupSetIndex) && rule.backupSetIndex != backupSetIndex && !(activityDto.Context.Comments?.Contains(rule.backupSetIndex, StringComparison.InvariantCultureIgnoreCase) ?? false))
                    {
                        continue;
                    }

                    // Periods count from CompletedAt; "weeks" becomes days times seven, so value 2
                    // adds 14 days.
                    switch(rule.deleteOlderThan?.type)
                    {
                        case "days":
                            retentionDate = activityDto.CompletedAt.Value.AddDays(rule.deleteOlderThan.value);
                            break;
                        case "weeks":
                            retentionDate = activityDto.CompletedAt.Value.AddDays(rule.deleteOlderThan.value * 7);
                            break;
                        case "months":
                            retentionDate = activityDto.CompletedAt.Value.AddMonths(rule.deleteOlderThan.value);
                            break;
                        case "years":
                            retentionDate = activityDto.CompletedAt.Value.AddYears(rule.deleteOlderThan.value);
                            break;
                        default:
                            break;
                    }
                    // Only the first matching rule counts; an unrecognised period type still ends
                    // the loop and leaves the date null.
                    break;
                }
                return retentionDate;
            }
            Logger.LogDebug("Activity context BackupType has no value or PolicyInformation is incomplete.");

            return retentionDate;
        }

        /// <summary>
        /// Checks "ok" first, then error codes, then warning. The message starts with the context
        /// title and resource name, or "N/A" for each, and ends with the code or the extracted
        /// error or warning text.
        /// </summary>
        private static BackupStatus GetJobStatus(ActivityDto activityDto, out long? code, out string message)
        {
            message = $"{activityDto.Context?.Title ?? "N/A"} {activityDto.Resource?.Name ?? "N/A"} - Completed with status ";
            code = null;
            if (activityDto.Result?.Code?.ToLower() == "ok")
            {
                message += activityDto.Result.Code;
                // Success carries the not-an-error value as its code rather than null.
                code = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                return BackupStatus.Success;
            }
            else if (IsError(activityDto))
            {
                message += GetError(activityDto, out code);
                return BackupStatus.Error;
            }
            else if (IsWarning(activityDto))
            {
                message += GetWarning(activityDto, out code);
                return BackupStatus.Warning;
            }

            // Any other result code, or no result at all, yields Unknown, with code null and the
            // message ending after "status ".
            return BackupStatus.Unknown;
        }

        /// <summary>
        /// Starts from Running. "paused" makes it Pending, and a later "ok" result overrides that
        /// with SuccessIP. Error and warning results are checked only while still Running and both
        /// give FailedIP, so a paused activity with an error stays Pending; a null activity stays
        /// Running.
        /// </summary>
        private static BackupStatus GetInProgressJobStatus(ActivityDto activityDto, out long? code, out string message)
        {
            BackupStatus status = BackupStatus.Running;
            message = string.Empty;
            code = null;
            if (activityDto is not null)
            {
                if (activityDto.State != null && activityDto.State.ToLower() == "paused")
                {
                    status = BackupStatus.Pending;
                }
                if (activityDto.Result?.Code != null && activityDto.Result.Code.ToLower() == "ok")
                {
                    status = BackupStatus.SuccessIP;
                    message = activityDto.Result.Code;
                    code = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                }
                if (status == BackupStatus.Running)
                {
                    if (IsError(activityDto))
                    {
                        status = BackupStatus.FailedIP;
                        message = GetError(activityDto, out code);
                    }
                    else if (IsWarning(activityDto))
                    {
                        status = BackupStatus.FailedIP;
                        message = GetWarning(activityDto, out code);
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Case-insensitive match on the result code; a missing result gives false.
        /// </summary>
        private static bool IsWarning(ActivityDto activityDto)
        {
            return activityDto?.Result?.Code?.ToLower() == "warning";
        }

        /// <summary>
        /// Reads only the first warning. Its source code is set when present, while its message is
        /// returned even without a source; with no warnings the result is an empty string and code
        /// stays null.
        /// </summary>
        private static string GetWarning(ActivityDto activityDto, out long? code)
        {
            code = null;
            if (IsWarning(activityDto))
            {
                if (activityDto?.Result?.Warnings != null && activityDto.Result.Warnings.Count > 0 &&
                    activityDto.Result.Warnings[0].Context != null)
                {
                    if (activityDto.Result.Warnings[0].Context.Source != null)
                    {
                        code = activityDto.Result.Warnings[0].Context.Source.Code;
                    }

                    return activityDto.Result.Warnings[0].Context.WarningMessage;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// Any of these five lowercased result codes counts as an error, including cancelled and
        /// abandoned runs.
        /// </summary>
        private static bool IsError(ActivityDto activityDto)
        {
            return activityDto?.Result?.Code?.ToLower() == "error" ||
                activityDto?.Result?.Code?.ToLower() == "abandoned" ||
                activityDto?.Result?.Code?.ToLower() == "timedout" ||
                activityDto?.Result?.Code?.ToLower() == "outofsync" ||
                activityDto?.Result?.Code?.ToLower() == "cancelled";
        }

        /// <summary>
        /// Takes the code from the error source when present. A timed-out run without a source gets
        /// a fixed code, which has an entry in errorCodeToSetMap. Without an error context the
        /// result is an empty string and code null.
        /// </summary>
        private static string GetError(ActivityDto activityDto, out long? code)
        {
            code = null;
            if (IsError(activityDto))
            {
                if (activityDto?.Result?.Error?.Context != null)
                {
                    if (activityDto.Result.Error.Context.Source != null)
                    {
                        code = activityDto.Result.Error.Context.Source.Code;
                    }
                    else if (activityDto?.Result?.Code?.ToLower() == "timedout")
                    {
                        code = 20262166;
                    }
                    return activityDto.Result.Error.Context.ErrorMessage;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null only when the activity has no Context; otherwise it always builds a client
        /// typed as a virtual machine.
        /// </summary>
        private static Client GetClientFromBackup(ActivityDto activityDto, List<ResourceDto> resourcesDto)
        {
            if (activityDto?.Context == null)
            {
                return null;
            }

            string machineName = activityDto.Context.MachineName;

            try
            {
                // The resource is matched by Id, ignoring case. A null resource list or a resource
                // with a null Id throws here, is logged, and leaves the context machine name in
                // place.
                var resource = resourcesDto.FirstOrDefault(x => x.Id.Equals(activityDto.Resource?.Id, StringComparison.CurrentCultureIgnoreCase));
                // For cluster VM resource types the resource name replaces the machine name.
                if (ResourceConstants.ClusterVMTypes.Contains(resource?.Type))
                {
                    machineName = resource.Name;
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarn($"Failed to resolve client from resource: {ex}");
            }

            var client = new Client
            {
                ClientName = machineName,
                ClientDescription = activityDto.Context.UserName,
                ClientOs = String.Empty,
                ClientVersion = String.Empty,
                CanonicalClientType = "Virtual Machine",
                ProprietaryClientType = "Machine"
            };

            return client;
        }

        /// <summary>
        /// Starts from the plan name, falling back to the policy name. It then narrows to a
        /// database name for SQL Server resources or single-database sources; any exception keeps
        /// the plan or policy value.
        /// </summary>
        private static string GetTargetFromBackup(ActivityDto activityDto, List<ResourceDto> resourcesDto)
        {

            var target = activityDto.Context?.BackupPlanName;
            if(string.IsNullOrEmpty(target))
            {
                target = activityDto.Policy?.Name;
            }

            if (activityDto?.Context == null)
            {
                return target;
            }

            try
            {
                var resource = resourcesDto.FirstOrDefault(x => x.Id.Equals(activityDto.Resource?.Id, StringComparison.CurrentCultureIgnoreCase));
                if (ResourceConstants.SqlServerDatabaseTypes.Contains(resource?.Type))
                {
                    // The activity's resource name wins over the resource's user-defined name; a
                    // blank pair keeps the plan or policy target.
                    if (activityDto.Resource?.Name != null && !string.IsNullOrWhiteSpace(activityDto.Resource?.Name) )
                    {
                        target = activityDto.Resource?.Name;
                    }
                    else if (!string.IsNullOrWhiteSpace(resource.UserDefinedName))
                    {
                        target = resource.UserDefinedName;
                    }
                }
                else if (activityDto.Context?.Persistent?.Sources?.Any(x => x.ItemKey.ItemType == "mms::mssql::database") == true)
                {
                    var dbSource = activityDto.Context.Persistent.Sources.Where(x => x.ItemKey.ItemType == "mms::mssql::database");
                    var source = dbSource.FirstOrDefault();
                    // Only one database source with a non-blank path replaces the target; for
                    // example, two database sources keep the plan name.
                    if (dbSource != null && dbSource.Count() == 1 && !string.IsNullOrWhiteSpace(source.ItemPath))
                    {
                        target = source.ItemPath;
                    }
                }
                
                
            }
            catch (Exception ex)
            {
                Logger.LogWarn("Target mapping issue. The target name will be set by the Context or Policy Target Name. \n " + ex.Message);
            }
            return target;
        }


        /// <summary>
        /// A null client or one with a blank name is invalid.
        /// </summary>
        static bool IsValidClientName(Client client)
        {
            return client != null && !string.IsNullOrWhiteSpace(client.ClientName);
        }

        /// <summary>
        /// Keyed by lowercased name, so "HostA" and "hosta" collapse to the first one added.
        /// </summary>
        static void AddUniqueClient(Dictionary<string, Client> uniqueClient, Client client)
        {
            if (uniqueClient != null && IsValidClientName(client))
            {
                var key = client.ClientName.ToLower();
                if (!uniqueClient.ContainsKey(key))
                {
                    uniqueClient.Add(key, client);
                }
            }
        }

        /// <summary>
        /// Any status except Error reads BytesSaved; no RunTime gives null.
        /// </summary>
        private static long? GetByteCount(ActivityDto activityDto, BackupStatus status)
        {
            long? byteCount = null;
            if (status != BackupStatus.Error)
            {
                if (activityDto?.Context?.RunTime != null)
                {
                    byteCount = activityDto.Context.RunTime.BytesSaved;
                }
            }

            return byteCount;
        }

        private static long? GetByteProcessed(ActivityDto activityDto, BackupStatus status)
        {
            long? byteProcessed = null;

            // Only Success, Warning and Unknown read BytesProcessed; every other status returns
            // null.
            switch (status)
            {
                case BackupStatus.Success:
                    break;
                case BackupStatus.Warning:
                    break;
                case BackupStatus.Unknown:
                    break;
                default:
                {
                    return byteProcessed;
                }                    
            }

            if (activityDto?.Context?.RunTime != null)
            {
                byteProcessed = activityDto.Context.RunTime.BytesProcessed;
            }

            return byteProcessed;
        }

        /// <summary>
        /// Returns true only when the job was stored. The key is built from the activity's
        /// IdString, the start date, client, target and group; how keys compare is up to
        /// BackupJobKeyComparer.
        /// </summary>
        static bool AddUniqueJob(IDictionary<BackupJobKey, BackupJob> jobs, BackupJob backupJobToAdd, string taskId)
        {
            if (jobs == null || backupJobToAdd == null)
            {
                return false;
            }

            var jobKey = new BackupJobKey
            {
                TaskId = taskId,
                StartTime = backupJobToAdd.StartDate,
                Client = backupJobToAdd.ClientName,
                Target = backupJobToAdd.TargetName,
                Group = backupJobToAdd.GroupName
            };

            if (!jobs.ContainsKey(jobKey))
            {
                jobs.Add(jobKey, backupJobToAdd);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same key as AddUniqueJob, with PolicyName in the Group slot and StartDateTime as the
        /// start time.
        /// </summary>
        static bool AddUniqueInProgressJob(IDictionary<BackupJobKey, InProgressBackupJob> jobs, InProgressBackupJob inProgressBackupJobToAdd, string taskId)
        {
            if (jobs == null || inProgressBackupJobToAdd == null)
            {
                return false;
            }

            var jobKey = new BackupJobKey
            {
                TaskId = taskId,
                StartTime = inProgressBackupJobToAdd.StartDateTime,
                Client = inProgressBackupJobToAdd.ClientName,
                Target = inProgressBackupJobToAdd.TargetName,
                Group = inProgressBackupJobToAdd.PolicyName
            };

            if (!jobs.ContainsKey(jobKey))
            {
                jobs.Add(jobKey, inProgressBackupJobToAdd);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Null or zero codes map to the not-an-error set; codes missing from the table map to the
        /// unknown-error set.
        /// </summary>
        static long? GetErrorSet(long? errorCode)
        {
            if (!errorCode.HasValue || errorCode.Value == 0)
            {
                return (long)ErrorSet.BACKUP_NOT_AN_ERROR;
            }

            if (!errorCodeToSetMap.TryGetValue(errorCode.Value, out var setCode))
            {
                setCode = ErrorSet.BACKUP_UNKNOWN_ERROR;
            }
            return (long)setCode;
        }

        /// <summary>
        /// Adds one event dated at the job start. ErrorCount is 1 for any non-zero mask and 0 for
        /// null or zero.
        /// </summary>
        static void AddJobMessage(BackupJob backupJob, string errorCode, long? errorSet, string jobMessage)
        {
            if (backupJob != null)
            {
                backupJob.BackupEvent.Add(new BackupEvent
                {
                    MessageText = jobMessage,
                    EventDate = backupJob.StartDate,
                    ErrorCount = (errorSet.HasValue && errorSet.Value != 0) ? 1 : 0,
                    ProprietaryErrorCode = errorCode,
                    ErrorSet = errorSet
                });
            }
        }

        /// <summary>
        /// Uses the first activity with a BackupType; if none has one, or the type is unrecognised,
        /// the level is Unknown.
        /// </summary>
        private static LevelCode GetLevelCode(IEnumerable<ActivityDto> task)
        {
            var firstActivity = task.FirstOrDefault(t => t.Context?.BackupType != null);
            if(firstActivity == null)
            {
                return LevelCode.Unknown;
            }

            switch (firstActivity.Context.BackupType)
            {
                case (int)AcronisBackupType.Backup:
                    return LevelCode.Job;

                case (int)AcronisBackupType.Incremental:
                    return LevelCode.Incremental;

                case (int)AcronisBackupType.Differential:
                    return LevelCode.Differential;

                default:
                    return LevelCode.Unknown;
            }
        }

        /// <summary>
        /// Lookup table used only by GetErrorSet; a code not listed here becomes an unknown error.
        /// </summary>
        static readonly IDictionary<long, ErrorSet> errorCodeToSetMap = new Dictionary<long, ErrorSet>
        {
            {20250646, (ErrorSet)1024},
            {20250685, (ErrorSet)2048},
            {20250694, (ErrorSet)1},
            {2147943860, (ErrorSet)32768},
            {2147943065, (ErrorSet)64},
            {20262166, (ErrorSet)8192},
            {9765393, (ErrorSet)128},
            {196610, (ErrorSet)4096},
            {22937641, (ErrorSet)8},
        };   
    }
}
