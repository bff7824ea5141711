/*
 * Turns Acronis activity records into BackupJob records, and also builds client and user maps.
 * GetBackupJobs groups activities by TaskId and sends each group to MapBackupJobs. One client
 * dictionary and the two user maps are shared across all groups. Within a group, each activity is
 * filtered by activity type, the endpoint opt-in, status, timestamps, client name, date range and
 * level. It then yields one job per target name, deduplicated by a composite key inside that
 * group. GetJobStatus and the GetError and GetWarning helpers supply status and message data, and
 * events are attached only to jobs that were newly added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using AcronisCyberCloud.Api;
using AcronisCyberCloud.Api.Dto;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using AcronisCyberCloud.Api.Model;
using AcronisCyberCloud.Mappers.Dto;
using AcronisCyberCloud.Helper;
using Newtonsoft.Json;

namespace AcronisCyberCloud.Mappers
{
    /// <summary>
    /// Instances keep only the request parameters and the endpoint opt-in. All other per-call state
    /// lives in locals and out parameters, so one instance can map several activity batches.
    /// </summary>
    internal class AcronisCyberCloudBackupJobMapper
    {
        /// <summary>
        /// Keyed by the source code taken from an error or warning context. GetErrorSet turns any
        /// code missing from this map, or a null code, into BACKUP_NOT_AN_ERROR. Code 0 is what
        /// GetJobStatus reports for a successful activity.
        /// </summary>
        private static IDictionary<long, ErrorSet> errorCodeToSetMap = new Dictionary<long, ErrorSet>()
        {
            { 0, ErrorSet.BACKUP_NOT_AN_ERROR},
            { 20250646, ErrorSet.BACKUP_FILE_PERMISSION_ERROR }
        };
        private JobRequestParams jobRequestParams;
        /// <summary>
        /// When false, any activity flagged IsEndpoint is dropped before its status is even
        /// evaluated.
        /// </summary>
        private bool CollectEndpoints = false;
        public AcronisCyberCloudBackupJobMapper(JobRequestParams parameters, bool collectEndpoints = false)
        {
            jobRequestParams = parameters;
            CollectEndpoints = collectEndpoints;
        }

        /// <summary>
        /// Every out parameter is assigned before the early return, so callers get empty
        /// collections rather than nulls for missing input. The start and end dates used for
        /// filtering come from the constructor's parameters, not from this method's
        /// jobRequestParams argument.
        /// </summary>
        public List<BackupJob> GetBackupJobs(AcronisJobsDto acronisJob, out List<Client> uniqueBackupClients, out Dictionary<string, List<Client>> userClientMap, out Dictionary<string, string> userUUIDMap, JobRequestParams jobRequestParams)
        {
            Logger.LogInfo("In GetBackupJobs");
            List<BackupJob> backupJobs = new List<BackupJob>();
            Dictionary<string, Client> clientDictionary = new Dictionary<string, Client>();
            uniqueBackupClients = new List<Client>();
            userClientMap = new Dictionary<string, List<Client>>();
            userUUIDMap = new Dictionary<string, string>();

            if (acronisJob == null || acronisJob.Activities == null || acronisJob.Activities.Count < 1)
            {
                return backupJobs;
            }

            // Grouping by TaskId lets MapBackupJobs look at sibling activities of the same task.
            // It needs them for the level code and for collecting errors and warnings across the
            // whole task. Job deduplication is per group, because each call builds its own job
            // dictionary.
            foreach (var job in acronisJob.Activities.GroupBy(j => j.TaskId))
            {
                var batch = MapBackupJobs(job, clientDictionary, userClientMap, userUUIDMap);
                backupJobs.AddRange(batch);
            }

            // Holds the first client seen for each lowercased name across all groups, in the order
            // AddUniqueClient accepted them.
            uniqueBackupClients = clientDictionary.Values.ToList();
            return backupJobs;
        }

        /// <summary>
        /// Filters and maps one task group. clientMap, userClientMap and userUUIDMap are shared
        /// with the caller and grow across groups, while the job dictionary is local. It returns
        /// the jobs that survived deduplication.
        /// </summary>
        private List<BackupJob> MapBackupJobs(IGrouping<string, ActivityDto> task, Dictionary<string, Client> clientMap, Dictionary<string, List<Client>> userClientMap, Dictionary<string, string> userUUIDMap)
        {
            if (task == null)
            {
                return new List<BackupJob>();
            }

            // The range is re-parsed for every group with DateTime.TryParse, which uses the
            // current culture. A bad string throws on the first group and aborts the whole
            // GetBackupJobs call.
            if (!DateTime.TryParse(jobRequestParams.StartTime, out var startDatetime))
            {
                throw new ApplicationException(string.Format("Invalid date range(from date):{0}", jobRequestParams.StartTime));
            }

            if (!DateTime.TryParse(jobRequestParams.EndTime, out var endDatetime))
            {
                throw new ApplicationException(string.Format("Invalid date range(to date):{0}", jobRequestParams.EndTime));
            }

            IDictionary<BackupJobKey, BackupJob> backupJobs = new Dictionary<BackupJobKey, BackupJob>(new BackupJobKeyComparer());

            Logger.LogInfo("GetBackupJobs checking acronis activities");
            foreach (var dto in task)
            {
                if (dto == null)
                {
                    continue;
                }

                // Skip discovery activities, they are not backup jobs
                if (dto.Context?.ActivityType == "discovery")
                    {
                        Logger.LogInfo($"Skipping non-backup activity. ActivityType: {dto.Context.ActivityType}, " +
                            $"Started at: {dto.StartedAtString} " +
                            $"Data: {JsonConvert.SerializeObject(dto, Formatting.Indented)}");
                        continue;
                    }

                // Skip endpoint jobs unless user has opted in to Collect Endpoints
                if (!CollectEndpoints && dto.IsEndpoint)
                {
                    Logger.LogInfo($"Skipping endpoint job (CollectEndpoints=false). ActivityType: {dto.Context.ActivityType}, " +
                        $"Started at: {dto.StartedAtString} " +
                        $"Data: {JsonConvert.SerializeObject(dto, Formatting.Indented)}");
                    continue;
                }

                // A result code other than ok, error or warning gives Unknown, and so does a
                // missing Result. An ok activity that fails the IsOk byte-count check also gives
                // Unknown. All of these fall into the default branch and are skipped without
                // logging.
                var status = this.GetJobStatus(dto, out var errorCode, out var message);
                switch (status)
                {
                    case Api.BackupStatus.Success:
                    case Api.BackupStatus.Warning:
                    case Api.BackupStatus.Error:
                        break;
                    default:
                        continue;
                }

                // Both byte counts stay null for Error status, because the helpers read RunTime
                // only for Success and Warning.
                var bytesSaved = this.GetByteCount(dto, status);
                var bytesProcessed = this.GetByteProcessed(dto, status);
                var client = this.GetClientFromBackup(dto);
                var clientName = client != null ? client.ClientName : string.Empty;
                var policyName = this.GetPolicyName(dto);
                var policyType = this.GetPolicyType(dto);
                // GetPolicyName can return an empty or whitespace BackupPlanName without falling
                // through to Policy.Name. This second lookup covers that case, but only for jobs
                // that did not succeed.
                if (status != Api.BackupStatus.Success && string.IsNullOrWhiteSpace(policyName))
                {
                    policyName = this.GetPolicyNameForFailedJob(dto);
                }
                // Never null, since GetErrorSet always returns a cast enum value. For example, a
                // success code of 0 or an unmapped code both give 0, and the job's ErrorSet later
                // stores that 0 as null.
                var errorSet = this.GetErrorSet(errorCode);

                // The -1 in the log line stands in for byte counts that are null, such as those of
                // Error jobs.
                if (!dto.StartedAt.HasValue || !dto.CompletedAt.HasValue)
                {
                    var targetNameForError = dto?.Context?.ArchiveNamesStr ?? policyName;
                    Logger.LogWarn("Skipping job with no date time. Started at:" + dto.StartedAtString + ", Completed at:" + dto.CompletedAtString);
                    Logger.LogWarn("client:" + clientName + ", target:" + targetNameForError + ", policy:" + policyName);
                    Logger.LogWarn(string.Format("byte saved:{0}, byte processed:{1}", bytesSaved ?? -1, bytesProcessed ?? -1));
                    continue;
                }

                // A blank client name drops the activity only when ActivityType is also blank.
                // Failed ones are dropped silently and successful ones are logged. With a
                // non-blank ActivityType the job goes ahead with an empty client name.
                if (string.IsNullOrWhiteSpace(clientName))
                {
                    if (string.IsNullOrWhiteSpace(dto?.Context?.ActivityType))
                    {
                        var targetNameForError = dto?.Context?.ArchiveNamesStr ?? policyName;

                        if (status != Api.BackupStatus.Success)
                        {
                            continue;
                        }
                        Logger.LogDomWarn("Skipping job with no client name. Job started at:" + dto.StartedAtString + ", completed at:" + dto.CompletedAtString);
                        Logger.LogDomWarn("target:" + targetNameForError + ", policy:" + policyName + ", ErrorSet:" + (errorSet.HasValue ? errorSet.Value.ToString(): "null"));
                        continue;
                    }
                }

                // Both bounds are inclusive and are compared with CompletedAt as parsed, before
                // any conversion to UTC.
                if (dto.CompletedAt.Value < startDatetime || dto.CompletedAt.Value > endDatetime)
                {
                    Logger.LogInfo($"Skipping job out of date range. Job started at:{dto.StartedAtString}, completed at:{dto.CompletedAtString}. Range: from {startDatetime} to {endDatetime}");
                    continue;
                }

                // Start and end are converted to UTC before ToSelrifenDate. The duration is their
                // difference; for example, a start of 1000 and an end of 1600 give 600.
                long? startDateSeconds = dto.StartedAt == null ? null : (long?)dto.StartedAt.Value.ToUniversalTime().ToSelrifenDate();
                // The earlier HasValue check guarantees both timestamps here, so the null branches
                // are not taken and durationSeconds always has a value.
                long? endDateSeconds = dto.CompletedAt == null ? null : (long?)dto.CompletedAt.Value.ToUniversalTime().ToSelrifenDate();
                long? durationSeconds = startDateSeconds == null || endDateSeconds == null ? null : (long?)(endDateSeconds.Value - startDateSeconds.Value);

                // Clients are registered before the level check, so a client can enter the shared
                // maps even when this activity is skipped below for an Unknown level.
                if (IsValidClientName(client))
                {
                    // A client is linked to a user only on its first appearance. If the same
                    // lowercased client name later appears under another user id, it is not added
                    // to that user's list.
                    if (AddUniqueClient(clientMap, client) && dto != null && !string.IsNullOrWhiteSpace(dto.UserInfo.Id))
                    {
                        // userClientMap and userUUIDMap get their keys together, so both hold the
                        // same user ids. A missing UUID is stored as an empty string.
                        if (!userClientMap.ContainsKey(dto.UserInfo.Id))
                        {
                            userClientMap.Add(dto.UserInfo.Id, new List<Client>());
                            userUUIDMap.Add(dto.UserInfo.Id, dto.UserInfo.UUID.HasValue ? dto.UserInfo.UUID.ToString() : string.Empty);
                        }
                        userClientMap[dto.UserInfo.Id].Add(client);
                    }
                }

                // The level comes from the first activity in the whole task group that carries a
                // BackupType, not from this dto. Every activity in a group therefore gets the same
                // level code.
                var levelCode = Utility.GetLevelCode(task.FirstOrDefault(x => x.Context?.BackupType != null)?.Context?.BackupType);

                // Unknown covers the case where no activity in the group has a BackupType.
                // Endpoint activities are given Incremental, and all others are treated as
                // non-backup and skipped.
                if (levelCode == Api.LevelCode.Unknown)
                {
                    if (dto.IsEndpoint)
                    {
                        levelCode = Api.LevelCode.Incremental;
                    }
                    else
                    {
                        Logger.LogInfo($"Skipping non-backup activity (BackupType is null). ActivityType: {dto.Context.ActivityType}, " +
                        $"Started at: {dto.StartedAtString} " +
                        $"Data: {JsonConvert.SerializeObject(dto, Formatting.Indented)}");
                        continue;
                    }
                }

                // One job is made per archive name. When there are none, a single job is made,
                // named after the policy, which may be empty or null.
                var targetNames = dto.Context?.ArchiveNames;
                var targetList = (targetNames != null && targetNames.Length > 0) ? targetNames : new string[] { policyName };
                // For endpoints this description replaces every archive name as the target. For
                // example, archive names A and B with user "u1" and resource "pc1" both become "u1
                // | pc1". The second one is then added only if AddUniqueJob's key comparison does
                // not match the first.
                var endpointDescription = dto.IsEndpoint ? BuildEndpointDescription(dto.Context) : null;

                foreach (var targetName in targetList)
                {
                    var description = !string.IsNullOrWhiteSpace(endpointDescription) ? endpointDescription : targetName;
                    // Key is a fresh GUID on every job, so it plays no part in deduplication,
                    // which relies on BackupJobKey in AddUniqueJob. An ErrorSet of 0 is stored as
                    // null.
                    var backupJob = new BackupJob()
                    {
                        Key = System.Guid.NewGuid().ToString(),
                        ClientName = clientName,
                        TargetName = description,
                        Description = $"{clientName}:{description}",
                        ErrorSet = errorSet.HasValue && errorSet.Value != 0 ? errorSet : (long?)null,
                        PolicyName = policyName,
                        PolicyType = policyType,
                        GroupName = policyName,
                        ScheduleName = dto.Context?.Comments ?? string.Empty,
                        StartDate = startDateSeconds,
                        GroupDate = startDateSeconds,
                        JobDuration = durationSeconds,
                        GroupDuration = durationSeconds,
                        GroupSession = dto.TaskId.ToString(),
                        ByteCount = bytesSaved,
                        BytesBackedUp = bytesSaved,
                        BytesProtected = bytesProcessed,
                        LevelCode = (int)levelCode,
                        CanonicalLevel = Utility.CanonicalLevel(levelCode),
                        LevelName = Utility.ProprietaryLevel(levelCode),
                        ProprietaryType = AcronisBackupType.Backup.GetStringValue(),
                        CanonicalType = "Backup",
                        Note = dto.Context.IsProcessRoot ? "Parent Job" : "Child Job",
                    };

                    // Events are added only for a job that was actually inserted. A job rejected
                    // as a duplicate is discarded together with its messages.
                    if (AddUniqueJob(backupJobs, backupJob, dto.TaskIdString))
                    {
                        if (status == Api.BackupStatus.Success)
                        {
                            // message holds Result.Code here, so a result code of "ok" produces
                            // the text "Backup completed with status ok".
                            this.AddJobMessage(backupJob, (errorCode.HasValue) ? errorCode.Value.ToString() : null, errorSet, "Backup completed with status " + message);
                        }
                        else if (status == Api.BackupStatus.Error)
                        {
                            // Errors are gathered from every activity in the task group, not just
                            // this dto. Each new Error job therefore carries one BOC_ event per
                            // erroring sibling. A sibling with a null code yields an empty string
                            // from ToString.
                            foreach (var error in GetErrors(task.ToArray()))
                            {
                                this.AddJobMessage(backupJob, "BOC_" + Utility.GetErrorCode(error.errorCode.ToString()), errorSet, error.message);
                            }
                        }

                        // This runs for every new job, whatever its status. GetWarning does not
                        // check IsWarning, so any activity in the group whose first warning has a
                        // context contributes. These events pass errorSet 0, so their ErrorCount
                        // is 0.
                        foreach (var warning in GetWarnings(task.ToArray()))
                        {
                            this.AddJobMessage(backupJob, "BOCW_" + Utility.GetErrorCode(warning.errorCode.ToString()), 0, warning.message);
                        }
                    }
                }
            }

            return backupJobs.Values.ToList();
        }

        /// <summary>
        /// Empty string when there is no policy or no PolicyType, never null.
        /// </summary>
        private string GetPolicyType(ActivityDto activityDto)
        {
            var policy = activityDto?.Policy;
            return policy?.PolicyType ?? string.Empty;
        }

        /// <summary>
        /// The checks run in order: ok, then error, then warning. Each compares Result.Code
        /// case-insensitively. Only success sets code to 0; error and warning take their code from
        /// the context source, which may leave it null.
        /// </summary>
        private Api.BackupStatus GetJobStatus(ActivityDto activityDto, out long? code, out string message)
        {
            Api.BackupStatus status = Api.BackupStatus.Unknown;
            message = string.Empty;
            code = null;
       
            if (activityDto == null || activityDto.Result == null)
            {
                return status;
            }

            if (IsOk(activityDto))
            {
                status = Api.BackupStatus.Success;
                message = activityDto.Result.Code;
                code = 0;
            }
            else if (IsError(activityDto))
            {
                status = Api.BackupStatus.Error;
                message = GetError(activityDto, out code);
            }
            else if (IsWarning(activityDto))
            {
                status = Api.BackupStatus.Warning;
                message = GetWarning(activityDto, out code);
            }

            return status;
        }

        /// <summary>
        /// An ok code alone is not enough when ActivityType is blank: the activity also needs a
        /// non-blank BytesProcessedString and a BytesProcessed value. For example, code "OK" with a
        /// blank ActivityType and an empty byte string returns false here. It matches neither error
        /// nor warning, so it ends up Unknown.
        /// </summary>
        private bool IsOk(ActivityDto activityDto)
        {
            if (string.IsNullOrWhiteSpace(activityDto?.Context?.ActivityType) &&
                (string.IsNullOrWhiteSpace(activityDto?.Context?.RunTime?.BytesProcessedString) ||
                 !(activityDto?.Context?.RunTime?.BytesProcessed).HasValue))
            {
                return false;
            }
            return activityDto != null && activityDto.Result != null && string.Compare(activityDto.Result.Code, "ok", true) == 0;
        }

        private bool IsWarning(ActivityDto activityDto)
        {
            return activityDto != null && activityDto.Result != null && string.Compare(activityDto.Result.Code, "warning", true) == 0;
        }

        /// <summary>
        /// Only the first warning is read. Its message is returned even when Source is null and the
        /// code stays null. When the list is empty or the first entry has no context, the result is
        /// an empty string.
        /// </summary>
        private string GetWarning(ActivityDto activityDto, out long? code)
        {
            code = null;
            if (activityDto?.Result != null && activityDto.Result.Warnings != null &&
                activityDto.Result.Warnings.Count > 0 && activityDto.Result.Warnings[0].Context != null)
            {
                if (activityDto.Result.Warnings[0].Context.Source != null)
                {
                    code = activityDto.Result.Warnings[0].Context.Source.Code;
                }

                return activityDto.Result.Warnings[0].Context.WarningMessage;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// An entry is kept when it has a code or a non-blank message. Activities with no warnings
        /// give an empty string and a null code, so they are left out.
        /// </summary>
        private (long? errorCode, string message)[] GetWarnings(ActivityDto[] activities)
        {
            var warnings = new List<(long? errorCode, string message)>();
            foreach (var activity in activities)
            {
                string message = GetWarning(activity, out var code);
                if (code.HasValue || !string.IsNullOrWhiteSpace(message))
                {
                    warnings.Add((code, message));
                }
            }

            return warnings.ToArray();
        }

        private bool IsError(ActivityDto activityDto)
        {
            return activityDto != null && activityDto.Result != null && string.Compare(activityDto.Result.Code, "error", true) == 0;
        }

        /// <summary>
        /// A blank ErrorMessage falls back to "Domain: Reason". For example, Domain "X" and Reason
        /// "Y" give "X: Y". If both are null, the fallback is just ": ", which is not blank, so
        /// GetErrors still keeps it.
        /// </summary>
        private string GetError(ActivityDto activityDto, out long? code)
        {
            code = null;
            if (IsError(activityDto) && activityDto.Result.Error != null && activityDto.Result.Error.Context != null)
            {
                if (activityDto.Result.Error.Context.Source != null)
                {
                    code = activityDto.Result.Error.Context.Source.Code;
                }

                var message = activityDto.Result.Error.Context.ErrorMessage;
                if (string.IsNullOrWhiteSpace(message))
                {
                    message = activityDto.Result.Error.Domain + ": " + activityDto.Result.Error.Reason;
                }
                return message;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Activities whose result code is not "error" yield an empty message and a null code, so
        /// only erroring activities contribute entries.
        /// </summary>
        private (long? errorCode, string message)[] GetErrors(ActivityDto[] activities)
        {
            var errors = new List<(long? errorCode, string message)>();
            foreach (var activity in activities)
            {
                string message = GetError(activity, out var code);
                if (code.HasValue || !string.IsNullOrWhiteSpace(message))
                {
                    errors.Add((code, message));
                }
            }

            return errors.ToArray();
        }

        /// <summary>
        /// MachineName wins over ResourceName. A machine client is described by the user name, and
        /// a resource client is built as an endpoint. With neither name the result is null, which
        /// leaves the job's client name empty.
        /// </summary>
        private Client GetClientFromBackup(ActivityDto activityDto)
        {
            if (activityDto != null)
            {
                if (activityDto.Context?.MachineName != null)
                {
                    return new Client()
                    {
                        ClientName = activityDto.Context.MachineName,
                        ClientDescription = activityDto.Context.UserName,
                        ClientOs = string.Empty,
                        ClientVersion = string.Empty,
                        CanonicalClientType = "Virtual Machine",
                        ProprietaryClientType = "Machine"
                    };
                }
            }

            if (activityDto != null)
            {
                if (activityDto.Context?.ResourceName != null)
                {
                    // An O365 identifier taken from the display name replaces the resource name as
                    // the client name whenever one can be extracted.
                    var o365Id = TryExtractO365Identifier(activityDto.Context.ArchiveDisplayName);
                    var clientName = string.IsNullOrEmpty(o365Id) ? activityDto.Context.ResourceName : o365Id;
                    return new Client()
                    {
                        ClientName = clientName,
                        ClientDescription = BuildEndpointDescription(activityDto.Context),
                        ClientOs = string.Empty,
                        ClientVersion = string.Empty,
                        CanonicalClientType = "Endpoint",
                        ProprietaryClientType = activityDto.Context.ResourceSubtype
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Returns "username | resource name" if both differ, or whichever is available.
        /// </summary>
        private static string BuildEndpointDescription(ActivityContext context)
        {
            // Both values are trimmed before they are compared case-insensitively. For example, "
            // user1 " and "USER1" give "user1", while "user1" and "pc1" give "user1 | pc1". With
            // neither value set, the result is an empty string.
            var userName = string.IsNullOrWhiteSpace(context.UserName) ? null : context.UserName.Trim();
            var resourceName = string.IsNullOrWhiteSpace(context.ResourceName) ? null : context.ResourceName.Trim();

            if (userName != null && resourceName != null && !string.Equals(userName, resourceName, StringComparison.OrdinalIgnoreCase))
                return $"{userName} | {resourceName}";

            return userName ?? resourceName ?? string.Empty;
        }

        /// <summary>
        /// Extracts a meaningful O365 identifier from the archive_display_name field:
        /// the part before "_O365Mailbox_" when it contains an e-mail address, or the part
        /// before "_SharePoint_" when it is human-readable.
        /// </summary>
        private static string TryExtractO365Identifier(string archiveDisplayName)
        {
            if (string.IsNullOrEmpty(archiveDisplayName))
                return null;

            // O365 Mailbox: use the prefix before "_O365Mailbox_" when it looks like an e-mail address.
            var mailboxId = ExtractPrefixBeforeMarker(archiveDisplayName, "_O365Mailbox_");
            // The '@' has to appear after the first character, so a prefix that starts with '@' or
            // has no '@' at all is rejected.
            if (mailboxId != null && mailboxId.IndexOf('@') > 0)
                return mailboxId;

            // SharePoint / OneDrive: use the prefix before "_SharePoint_" only when it is not a bare id.
            var sharePointPrefix = ExtractPrefixBeforeMarker(archiveDisplayName, "_SharePoint_");
            if (sharePointPrefix != null && IsMeaningfulSharePointPrefix(sharePointPrefix))
                return sharePointPrefix;

            return null;
        }

        private static string ExtractPrefixBeforeMarker(string text, string marker)
        {
            // The search is ordinal and case-sensitive. When the marker is missing or sits at
            // position 0 the result is null, so an empty prefix is never returned.
            var idx = text.IndexOf(marker, StringComparison.Ordinal);
            if (idx <= 0)
                return null;

            return text.Substring(0, idx);
        }

        /// <summary>
        /// Only accept the prefix when it carries real information (an explicit "SharePoint"
        /// label, or anything that is not a bare 32-digit hex id).
        /// </summary>
        private static bool IsMeaningfulSharePointPrefix(string prefix)
        {
            if (prefix.IndexOf("sharepoint", StringComparison.OrdinalIgnoreCase) >= 0)
                return true;

            // A prefix of exactly 32 characters that are all hex digits, in either case, counts as
            // a bare id and is rejected. Any other length or character mix is accepted.
            return !(prefix.Length == 32 && prefix.All(Uri.IsHexDigit));
        }

        private bool IsValidClientName(Client client)
        {
            return client != null && !string.IsNullOrWhiteSpace(client.ClientName);
        }

        /// <summary>
        /// Keys are the lowercased client name, so "PC1" and "pc1" count as one client. The method
        /// returns true only when it inserts, which is what lets the caller link a client to a user
        /// just once.
        /// </summary>
        private bool AddUniqueClient(IDictionary<string, Client> uniqueClient, Client client)
        {
            bool addClient = false;
            if (uniqueClient != null && IsValidClientName(client))
            {
                if (!uniqueClient.ContainsKey(client.ClientName.ToLower()))
                {
                    uniqueClient.Add(client.ClientName.ToLower(), client);
                    addClient = true;
                }
            }

            return addClient;
        }

        /// <summary>
        /// Null unless the status is Success or Warning and RunTime is present. GetByteProcessed
        /// below follows the same rule.
        /// </summary>
        private long? GetByteCount(ActivityDto activityDto, Api.BackupStatus status)
        {
            long? saved = null;
            if (status == Api.BackupStatus.Success || status == Api.BackupStatus.Warning)
            {
                if (activityDto != null && activityDto.Context != null && activityDto.Context.RunTime != null)
                {
                    saved = activityDto.Context.RunTime.BytesSaved;
                }
            }

            return saved;
        }

        private long? GetByteProcessed(ActivityDto activityDto, Api.BackupStatus status)
        {
            long? processed = null;
            if (status == Api.BackupStatus.Success || status == Api.BackupStatus.Warning)
            {
                if (activityDto != null && activityDto.Context != null && activityDto.Context.RunTime != null)
                {
                    processed = activityDto.Context.RunTime.BytesProcessed;
                }
            }

            return processed;
        }

        /// <summary>
        /// Substring checks run in the order Files, Disks, Items, and the first match wins. A blank
        /// string, or one matching none of them, gives Unknown.
        /// </summary>
        private Api.AcronisTargetBackupType GetTargetBackupType(string backupType)
        {
            if (!string.IsNullOrWhiteSpace(backupType))
            {
                if (backupType.Contains(AcronisTargetBackupType.Files.GetStringValue()))
                {
                    return Api.AcronisTargetBackupType.Files;
                }
                else if (backupType.Contains(AcronisTargetBackupType.Disks.GetStringValue()))
                {
                    return Api.AcronisTargetBackupType.Disks;
                }
                else if (backupType.Contains(AcronisTargetBackupType.Items.GetStringValue()))
                {
                    return Api.AcronisTargetBackupType.Items;
                }
            }

            return Api.AcronisTargetBackupType.Unknown;
        }

        /// <summary>
        /// The prefix is compared character by character. For example, "C:\a\x" and "C:\a\y" give
        /// "C:\a\". The result is null if either input is null or empty, and an empty string if the
        /// first characters differ.
        /// </summary>
        private string FindCommonPrefix(string first, string second)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
            {
                return null;
            }

            var commonPrefix = new System.Text.StringBuilder();
            for (int i = 0; i < first.Length && i < second.Length; i++)
            {
                if (first[i] != second[i])
                {
                    break;
                }

                commonPrefix.Append(first[i]);
            }
            return commonPrefix.ToString();
        }

        /// <summary>
        /// The common prefix is folded over every ItemPath, starting from the first. The loop stops
        /// as soon as the running prefix turns blank, and a single source returns its own path.
        /// </summary>
        private string GetVolumeNameFromSources(List<ActivityContextSource> sources)
        {
            if (sources == null || sources.Count < 1)
            {
                return null;
            }

            string volumeName = sources[0].ItemPath;
            for (int i = 1; i < sources.Count; i++)
            {
                volumeName = FindCommonPrefix(volumeName, sources[i].ItemPath);
                if (string.IsNullOrWhiteSpace(volumeName))
                {
                    break;
                }
            }

            return volumeName;
        }

        /// <summary>
        /// LocalID is URL-decoded and only the text after the first '?' is kept. For example,
        /// "dir%3Fname" decodes to "dir?name" and gives "name". Without a '?', the whole decoded
        /// string is returned, and a trailing '?' gives an empty string.
        /// </summary>
        private string GetFileNameFromSource(ActivityContextSource source)
        {
            if (source == null)
            {
                return null;
            }

            string fileName = null;
            if (source.ItemKey != null && !string.IsNullOrWhiteSpace(source.ItemKey.LocalID))
            {
                fileName = System.Web.HttpUtility.UrlDecode(source.ItemKey.LocalID);
                int idx = fileName.IndexOf("?");
                if (idx >= 0)
                {
                    if (fileName.Length > idx)
                    {
                        idx = idx + 1;
                        fileName = fileName.Substring(idx, fileName.Length - idx);
                    }
                }
            }

            return fileName;
        }

        /// <summary>
        /// This reads sources[0], so the list must not be empty; GetTargetName checks that before
        /// calling.
        /// </summary>
        private string GetTargetForSuccessfulJob(List<ActivityContextSource> sources)
        {
            AcronisTargetBackupType backupType = GetTargetBackupType(sources[0].BackupType);
            System.Text.StringBuilder target = new System.Text.StringBuilder();
            switch (backupType)
            {
                case Api.AcronisTargetBackupType.Files:
                    string file;
                    int cnt = 0;
                    foreach (var source in sources)
                    {
                        file = GetFileNameFromSource(source);
                        // File names are joined with ", " and the total is capped at 750
                        // characters. For example, at length 740 with a 12-character file next,
                        // the separator brings it to 742. Since 742 + 12 exceeds 750, only the
                        // first 8 characters are appended, reaching exactly 750, and the loop
                        // stops.
                        if (!string.IsNullOrWhiteSpace(file) && target.Length < 750)
                        {
                            if (target.Length + 2 >= 750)
                            {
                                break;
                            }

                            cnt++;
                            if (cnt > 1)
                            {
                                target.Append(", ");
                            }

                            if (target.Length + file.Length <= 750)
                            {
                                target.Append(file);
                            }
                            else
                            {
                                target.Append(file.Substring(0, 750 - target.Length));
                                break;
                            }
                        }
                    }

                    if (target.Length > 0)
                    {
                        return target.ToString();
                    }
                    else
                    {
                        // When no source yields a file name, the result is the literal "Disks".
                        return "Disks";
                    }
                case Api.AcronisTargetBackupType.Disks:
                    // Disk backups are labelled with the shared path prefix of all sources, or
                    // "Entire machine" when they share none.
                    string volumeName = GetVolumeNameFromSources(sources);
                    if (!string.IsNullOrWhiteSpace(volumeName))
                    {
                        return volumeName;
                    }
                    return "Entire machine";
                case Api.AcronisTargetBackupType.Items:
                    return sources[0].ItemPath;
            }

            return Api.AcronisTargetBackupType.Unknown.GetStringValue();
        }

        private string GetTargetForJobWithError(ActivityDto activityDto)
        {
            return Api.AcronisTargetBackupType.Unknown.GetStringValue();
        }

        private string GetTargetForJobWithWarning(ActivityDto activityDto)
        {
            return Api.AcronisTargetBackupType.Unknown.GetStringValue();
        }

        /// <summary>
        /// Only existing entries are changed; an unknown policy name is never added. An entry is
        /// overwritten when it has no timestamp or when the new timestamp is strictly later. The
        /// return value tells whether anything changed.
        /// </summary>
        private bool UpdatePolicyTarget(IDictionary<string, LatestPolicyTarget> policyTargetMap, string policyName, DateTime? timeStamp, string targetName)
        {
            bool updated = false;
            if (!timeStamp.HasValue)
            {
                return updated;
            }

            if (policyTargetMap != null && !string.IsNullOrWhiteSpace(policyName) && !string.IsNullOrWhiteSpace(targetName))
            {
                if (policyTargetMap.ContainsKey(policyName))
                {
                    if (policyTargetMap[policyName].TimeStamp.HasValue)
                    {
                        if (timeStamp.Value > policyTargetMap[policyName].TimeStamp.Value)
                        {
                            policyTargetMap[policyName].TimeStamp = timeStamp;
                            policyTargetMap[policyName].TargetName = targetName;
                            updated = true;
                        }
                    }
                    else
                    {
                        policyTargetMap[policyName].TimeStamp = timeStamp;
                        policyTargetMap[policyName].TargetName = targetName;
                        updated = true;
                    }
                }
            }

            return updated;
        }

        private string GetPolicyNameForFailedJob(ActivityDto activityDto)
        {
            if (activityDto != null && activityDto.Policy != null)
            {
                return activityDto.Policy.Name;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// targetName is replaced only when the stored entry has a timestamp that is strictly later
        /// than the given one, or when no time is given. targetName has to be non-null on entry for
        /// any lookup to happen.
        /// </summary>
        private bool GetTargetByPolicy(IDictionary<string, LatestPolicyTarget> policyTargetMap,string policyName, DateTime? timeStamp, ref string targetName)
        {
            bool updated = false;
            if (policyTargetMap != null && policyName != null && targetName != null)
            {
                if (policyTargetMap.ContainsKey(policyName))
                {
                    var policyTarget = policyTargetMap[policyName];
                    if (policyTarget != null)
                    {
                        if (policyTarget.TimeStamp.HasValue)
                        {
                            if (!timeStamp.HasValue || policyTarget.TimeStamp.Value > timeStamp.Value)
                            {
                                targetName = policyTarget.TargetName;
                                updated = true;
                            }
                        }
                    }
                }
            }

            return updated;
        }

        /// <summary>
        /// A real target is derived only for Success jobs that have sources. All other paths return
        /// the Unknown string value.
        /// </summary>
        private string GetTargetName(ActivityDto activityDto, Api.BackupStatus backupStatus)
        {
            switch (backupStatus)
            {
                case Api.BackupStatus.Success:
                    if (activityDto != null && activityDto.Context != null && activityDto.Context.Sources != null && activityDto.Context.Sources.Count > 0)
                    {
                        return this.GetTargetForSuccessfulJob(activityDto.Context.Sources);
                    }
                    break;
                case Api.BackupStatus.Error:
                    return this.GetTargetForJobWithError(activityDto);
                case Api.BackupStatus.Warning:
                    return this.GetTargetForJobWithWarning(activityDto);
            }

            return AcronisTargetBackupType.Unknown.GetStringValue();
        }

        /// <summary>
        /// BackupPlanName comes first and Policy.Name second, so the result can be null when both
        /// are missing. It is empty only when Context itself is null.
        /// </summary>
        private string GetPolicyName(ActivityDto activityDto)
        {
            if (activityDto != null && activityDto.Context != null)
            {
                return activityDto?.Context.BackupPlanName ?? activityDto.Policy?.Name;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The key is built from the task id, start time, client, target and group; the comparer
        /// passed to the dictionary decides equality. Returns true only when the job was inserted.
        /// </summary>
        private bool AddUniqueJob(IDictionary<BackupJobKey, BackupJob> jobs, BackupJob backupJobToAdd, string taskId)
        {
            if (jobs == null || backupJobToAdd == null)
            {
                return false;
            }

            BackupJobKey key = new BackupJobKey();
            key.TaskId = taskId;
            key.StartTime = backupJobToAdd.StartDate;
            key.Client = backupJobToAdd.ClientName;
            key.Target = backupJobToAdd.TargetName;
            key.Group = backupJobToAdd.GroupName;
            if (!jobs.ContainsKey(key))
            {
                jobs.Add(key, backupJobToAdd);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The result is never null. A null code, or a code missing from the map, gives the integer
        /// value of BACKUP_NOT_AN_ERROR.
        /// </summary>
        private long? GetErrorSet(long? errorCode)
        {
            ErrorSet errorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
            if (errorCode.HasValue)
            {
                if (!errorCodeToSetMap.TryGetValue(errorCode.Value, out errorSet))
                {
                    errorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                }
            }

            return (int)errorSet;
        }

        /// <summary>
        /// Each event takes the job's start date as its time. ErrorCount is 1 only when errorSet is
        /// non-null and non-zero, so the events for success and warnings always count 0 errors.
        /// </summary>
        private void AddJobMessage(BackupJob backupJob, string errorCode, long? errorSet, string message)
        {
            if (backupJob == null)
            {
                return;
            }

            var events = backupJob.BackupEvent;
            events.Add(new BackupEvent
            {
                MessageText = message,
                EventDate = backupJob.StartDate,
                ErrorCount = errorSet == null || errorSet.Value == 0 ? 0 : 1,
                ProprietaryErrorCode = errorCode,
                ErrorSet = errorSet
            });
        }

        /// <summary>
        /// Copies code, name and canonical name from the supplied level onto the job, replacing
        /// whatever level fields it already held.
        /// </summary>
        private static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }
    }
}
