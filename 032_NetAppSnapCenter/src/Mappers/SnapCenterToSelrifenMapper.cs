/*
 * Converts SnapCenter API DTOs into Selrifen ManagedAPI objects: protection objects become
 * clients; backup details, single-backup reports, restore reports and clone reports become
 * BackupJob records; and finished BackupJobs can be re-projected as InProgressBackupJob records.
 * Every job mapper follows the same path. It builds a key and names, converts start and end times
 * into Selrifen dates, and sets -1 placeholders for byte and file counts. It then resolves a Level
 * from the static BackupLevelNameMap and finally calls AddJobMessages to append start, optional
 * error and finish events. The list methods drop any DTO that maps to null, such as a null entry
 * or one with no usable start date. The level map is shared across all calls, but
 * PopulateLevelInfo copies its values onto each job rather than modifying the map entries.
 */
using Selrifen.ManagedAPI;
using NetAppSnapCenter.Api.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace NetAppSnapCenter.Mappers
{
    /// <summary>
    /// Keeps no per-call state; every mapping method builds fresh output objects from its
    /// arguments.
    /// </summary>
    internal class SnapCenterToSelrifenMapper
    {
        private string BackupServerName { get; set; }
        private string RecoveryServicesVaultName { get; set; }

        /// <summary>
        /// The status constants are lower-case because AddJobMessages lower-cases the incoming
        /// status before comparing it against them.
        /// </summary>
        public static class Const
        {
            public const string NotAvailableString = "n/a";                        
            public const string UnknownLevelName = "Unknown";
            /// <summary>
            /// MapBackupJobToInProgressBackupJob divides a Selrifen date difference by this value
            /// to fill BackupDurationSeconds.
            /// </summary>
            public const int UsecsInMsec = 1000;
            
            public const string SnapCenterCompletedJobStatus = "completed";
            public const string SnapCenterFailedJobStatus = "failed";
            public const string SnapCenterWarningJobStatus = "warning";
            public const string SnapCenterCanceledJobStatus = "canceled";
        }

        /// <summary>
        /// Keys are matched case-sensitively with the default string comparer. Every entry has
        /// LevelCode 0 except "Other", which has -1. Different SnapCenter spellings of a full
        /// backup ("Full", "Full Backup", "SCC_BACKUP", "Backup") all share the canonical name
        /// "Full".
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>
        {
            { "Full", new Level(){ LevelCode = 0, LevelName = "Full", CanonicalName = "Full" } },
            { "Full Backup", new Level(){ LevelCode = 0, LevelName = "Full Backup", CanonicalName = "Full" } },
            { "SCC_BACKUP", new Level(){ LevelCode = 0, LevelName = "SCC Full Backup", CanonicalName = "Full" } },
            { "Log Backup", new Level(){ LevelCode = 0, LevelName = "Log Backup", CanonicalName = "Transaction Log" } },
            { "Backup", new Level(){ LevelCode = 0, LevelName = "Backup", CanonicalName = "Full" } },
            { "Restore", new Level(){ LevelCode = 0, LevelName = "Restore", CanonicalName = "Restore" } },
            { "Clone", new Level(){ LevelCode = 0, LevelName = "Clone", CanonicalName = "Duplication (Write)" } },
            { "Other", new Level(){ LevelCode = -1, LevelName = "Other", CanonicalName = "Other" } }
        };

        /// <summary>
        /// A null input list yields an empty list rather than an exception; null entries are
        /// skipped because the single-item mapper returns null for them.
        /// </summary>
        public IList<Client> MapProtectionObjectsToClients(IList<ObjectForProtectionDto> inputCollection)
        {
            IList<Client> clients = new List<Client>();
            if (inputCollection == null)
            {
                return clients;
            }

            foreach (ObjectForProtectionDto dto in inputCollection)
            {
                Client client = this.MapProtectionObjectToClient(dto);

                if (client != null)
                {
                    clients.Add(client);
                }
            }

            return clients;
        }

        /// <summary>
        /// No null guard on the list here, so callers must pass a list. Entries are dropped when
        /// null or when their start time converts to null or 0.
        /// </summary>
        public IList<BackupJob> MapSnapCenterJobsToSelrifenJobs(IList<BackupDetailsDto> inputCollection)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();

            foreach (BackupDetailsDto dto in inputCollection)
            {
                BackupJob newBackupJob = MapSnapCenterJobToSelrifenJob(dto);
                
                if (newBackupJob != null)
                {
                    backupJobs.Add(newBackupJob);
                }
            }

            return backupJobs;
        }
        /// <summary>
        /// Restore-report overload with the same filtering rules; every resulting job gets the
        /// "Restore" level.
        /// </summary>
        public IList<BackupJob> MapSnapCenterJobsToSelrifenJobs(IList<ReportRestoreDto> inputCollection)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();

            foreach (ReportRestoreDto dto in inputCollection)
            {
                BackupJob newBackupJob = MapSnapCenterJobToSelrifenJob(dto);

                if (newBackupJob != null)
                {
                    backupJobs.Add(newBackupJob);
                }
            }

            return backupJobs;
        }

        /// <summary>
        /// Clone-report overload with the same filtering rules; every resulting job gets the
        /// "Clone" level.
        /// </summary>
        public IList<BackupJob> MapSnapCenterJobsToSelrifenJobs(IList<ReportCloneDto> inputCollection)
        {
            IList<BackupJob> backupJobs = new List<BackupJob>();

            foreach (ReportCloneDto dto in inputCollection)
            {
                BackupJob newBackupJob = MapSnapCenterJobToSelrifenJob(dto);
                
                if (newBackupJob != null)
                {
                    backupJobs.Add(newBackupJob);
                }
            }

            return backupJobs;
        }

        /// <summary>
        /// Works on jobs that were already mapped, so in-progress records inherit the keys, names
        /// and levels chosen by the job mappers.
        /// </summary>
        public IList<InProgressBackupJob> MapBackupJobsToInProgressJobs(IList<BackupJob> backupJobs)
        {
            List<InProgressBackupJob> inProgressBackupJobs = new List<InProgressBackupJob>();

            foreach (BackupJob backupJob in backupJobs)
            {
                InProgressBackupJob newInProgressBackupJob = MapBackupJobToInProgressBackupJob(backupJob);

                // The job mappers set QueuedDate equal to a non-null StartDate, so jobs from them
                // pass this check; only jobs built elsewhere with no queued time are logged and
                // dropped.
                if (newInProgressBackupJob.QueuedDateTime != null)
                {
                    inProgressBackupJobs.Add(newInProgressBackupJob);
                }
                else
                {
                    Logger.LogInfo($"InProgress Job with Key: {newInProgressBackupJob.Key}, Description: {newInProgressBackupJob.Description} skipped because QueuedDateTime is NULL.");
                }
            }

            return inProgressBackupJobs;
        }

        /// <summary>
        /// Used when we call API for signal job details.
        /// </summary>
        public BackupJob MapSnapCenterJobToSelrifenJob(ReportBackupDto dto, string backupClientName)
        {
            // A null report yields null, which the list methods filter out.
            if (dto == null)
            {
                return null;
            }

            // Key joins backup name and SnapCenter backup id, e.g. BackupName "db1_full" and
            // SmBackupId 42 give "db1_full_42".
            BackupJob backupJob = new BackupJob
            {
                Key = $"{dto.BackupName}_{dto.SmBackupId}",
            };

            backupJob.Description = backupJob.Comment = $"{dto.BackupType}_{backupJob.ClientName}_{backupJob.Key}";

            backupJob.ClientName = backupClientName;
            // When the job ran on a different host than the client, the target path carries all
            // three parts, e.g. plugin "SQL", host "hostA", client "inst1" give SQL\hostA\inst1;
            // otherwise it is just SQL\hostA.
            if (dto.JobHost != backupClientName)
            {
                backupJob.TargetName = dto.PluginName + "\\" + dto.JobHost + "\\" + backupClientName;
            }
            else
            {
                backupJob.TargetName = dto.PluginName + "\\" + dto.JobHost;
            }

            backupJob.CanonicalType = "Disk";
            backupJob.ProprietaryType = "Disk";
            backupJob.ScheduleName = Const.NotAvailableString;
            backupJob.PolicyName = dto.PolicyName;

            backupJob.StartDate = dto.StartDateTime.ToSelrifenDate();

            // A missing or zero start time makes the record unusable, since queued date, group
            // date and event dates are all derived from it.
            if (backupJob.StartDate is null || backupJob.StartDate == 0)
                return null;

            backupJob.QueuedDate = backupJob.StartDate; //SnapCenter doesn't provide this.

            // we get the end date of the full backups only, not for other backup types and since log backups event maps it is fine to put 0 duration here.
            var endDate = dto.EndDateTime.ToDotNetDate();
            if (endDate != null)
            {
                // Duration is in Selrifen date units; InProgress mapping divides the same units by
                // UsecsInMsec to get seconds.
                backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(endDate) - backupJob.StartDate;
            }

            // -1 marks byte and file counts as unknown. Only ByteCount is later set to 0 for
            // failed jobs; BytesProtected and BytesBackedUp keep the copied -1.
            backupJob.ByteCount = -1;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.FileCount = -1;

            // Unlisted backup types fall back to the "Backup" entry but keep their own name, e.g.
            // "Snapshot" gives LevelCode 0, LevelName "Snapshot", CanonicalName "Full". BackupType
            // must be non-null, because a Dictionary lookup with a null key throws.
            if (!BackupLevelNameMap.TryGetValue(dto.BackupType, out Level level))
            {
                Level backupLevel = BackupLevelNameMap["Backup"];
                level = new Level() { LevelCode = backupLevel.LevelCode, LevelName = dto.BackupType, CanonicalName = backupLevel.CanonicalName };
            }

            this.PopulateLevelInfo(backupJob, level);

            // Each job forms its own group: group date and duration mirror the job, and session
            // equals the group name, which is the plugin name or "Backup".
            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName = dto.PluginName ?? "Backup";
            backupJob.GroupSession = backupJob.GroupName;

            // Must run after StartDate and JobDuration are set, because event times are computed
            // from them.
            this.AddJobMessages(backupJob, dto.Status, dto.SmJobError);

            return backupJob;
        }

        /// <summary>
        /// Copies identity, naming and size fields unchanged, and maps StartDate and QueuedDate to
        /// their date-time counterparts.
        /// </summary>
        private InProgressBackupJob MapBackupJobToInProgressBackupJob(BackupJob backupJob)
        {

            InProgressBackupJob inProgressBackupJob = new InProgressBackupJob
            {
                Key = backupJob.Key,
                ClientName = backupJob.ClientName,
                Description = backupJob.Description,
                PolicyName = backupJob.PolicyName,
                ExpirationDate = backupJob.ExpirationDate,
                TargetName = backupJob.TargetName,
                ScheduleName = backupJob.ScheduleName,
                CanonicalType = backupJob.CanonicalType,
                ProprietaryType = backupJob.ProprietaryType,
                ByteCount = backupJob.ByteCount,
                FileCount = backupJob.FileCount,
                StartDateTime = backupJob.StartDate,
                QueuedDateTime = backupJob.QueuedDate,                
            };

            // calculate typical runtime.
            inProgressBackupJob.BackupDurationSeconds = (SelrifenUtils.ToSelrifenDate(DateTime.Now) - inProgressBackupJob.StartDateTime) / Const.UsecsInMsec;
                                    
            // Level fields come from what PopulateLevelInfo stored on the job, so unknown backup
            // types keep their raw SnapCenter name here too.
            inProgressBackupJob.LevelCode = backupJob.LevelCode;
            inProgressBackupJob.CanonicalLevel = backupJob.CanonicalLevel;
            // ProprietaryLevel takes the job's LevelName.
            inProgressBackupJob.ProprietaryLevel = backupJob.LevelName;
            inProgressBackupJob.GroupDuration = backupJob.GroupDuration;

            return inProgressBackupJob;
        }

        

        /// <summary>
        /// Used when we call API for backup details.
        /// </summary>
        private BackupJob MapSnapCenterJobToSelrifenJob(BackupDetailsDto dto)
        {
            // A null details record yields null, which the list method filters out.
            if (dto == null)
            {
                return null;
            }

            // Key joins backup name and BackupId, e.g. "nightly" and 7 give "nightly_7".
            BackupJob backupJob = new BackupJob
            {
                Key = $"{dto.BackupName}_{dto.BackupId}",                
            };

            backupJob.Description = backupJob.Comment = $"{dto.BackupType}_{backupJob.ClientName}_{backupJob.Key}";
            // Client and target come from the first backup component only; with no components, or
            // a component with no object, both stay null.
            backupJob.ClientName = dto.BackupComponents?.FirstOrDefault()?.ComponentObject?.Name;            
            backupJob.TargetName = dto.BackupComponents?.FirstOrDefault()?.ComponentObject?.Id;
            backupJob.CanonicalType = "Disk";
            backupJob.ProprietaryType = "Disk";
            backupJob.ScheduleName = Const.NotAvailableString;
            backupJob.PolicyName = dto.PolicyName;            

            backupJob.StartDate = dto.Startime.ToSelrifenDate();

            // Same rule as the report mapper: jobs with no usable start date are discarded.
            if (backupJob.StartDate is null || backupJob.StartDate == 0)
                return null;

            backupJob.QueuedDate = backupJob.StartDate; //SnapCenter doesn't provide this.

            // NOTE: in pagination, we are having json structure difference for details backup end date from other API call manager etc.
            var endDate = dto.Endtime.ToDotNetDate();
            if (endDate != null)
            {
                backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(endDate) - backupJob.StartDate;
            }

            backupJob.ByteCount = -1;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.FileCount = -1;

            // Same fallback as the report mapper: unknown types take the "Backup" level code and
            // canonical name with their own LevelName.
            if (!BackupLevelNameMap.TryGetValue(dto.BackupType, out Level level))
            {
                Level backupLevel = BackupLevelNameMap["Backup"];
                level = new Level() { LevelCode = backupLevel.LevelCode, LevelName = dto.BackupType, CanonicalName = backupLevel.CanonicalName };
            }

            this.PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            // Group name is the first component's plugin name, or "Backup" if any link in that
            // chain is null.
            backupJob.GroupName = dto.BackupComponents?.FirstOrDefault()?.ComponentObject?.PluginName ?? "Backup";
            backupJob.GroupSession = backupJob.GroupName;

            // Failed, warning and canceled statuses add an error event between the start and
            // finish events.
            this.AddJobMessages(backupJob, dto.Status, dto.SmJobError);

            return backupJob;
        }

        /// <summary>
        /// Restore reports have no policy, so PolicyName is set to the "n/a" constant rather than
        /// read from the DTO.
        /// </summary>
        private BackupJob MapSnapCenterJobToSelrifenJob(ReportRestoreDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Key joins job name and SnapCenter job id; Description and Comment reuse the key
            // unchanged.
            BackupJob backupJob = new BackupJob
            {
                Key = $"{dto.JobName}_{dto.SmJobId}",
            };

            backupJob.Description = backupJob.Comment = backupJob.Key;
            // Client name and target id both come from the single restored resource, and both are
            // null when Resource is null.
            backupJob.ClientName = dto.Resource?.Name;
            backupJob.TargetName = dto.Resource?.Id;
            backupJob.CanonicalType = "Disk";
            backupJob.ProprietaryType = "Disk";
            backupJob.ScheduleName = Const.NotAvailableString;
            backupJob.PolicyName = Const.NotAvailableString;

            backupJob.StartDate = dto.StartDateTime.ToSelrifenDate();

            if (backupJob.StartDate is null || backupJob.StartDate == 0)
                return null;

            backupJob.QueuedDate = backupJob.StartDate; //SnapCenter doesn't provide this.
            var endDate = dto.EndDateTime.ToDotNetDate();
            if (endDate != null)
            {
                backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(endDate) - backupJob.StartDate;
            }

            backupJob.ByteCount = -1;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.FileCount = -1;

            // Restore level is fixed regardless of the report contents: LevelCode 0, canonical
            // "Restore".
            Level level = BackupLevelNameMap["Restore"];

            this.PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            // Falls back to "Restore" as the group name when the plugin name is null.
            backupJob.GroupName = dto?.PluginName ?? "Restore";
            backupJob.GroupSession = backupJob.GroupName;

            this.AddJobMessages(backupJob, dto.Status, dto.SmJobError);

            return backupJob;
        }

        /// <summary>
        /// A null clone report yields null, which the list method filters out.
        /// </summary>
        private BackupJob MapSnapCenterJobToSelrifenJob(ReportCloneDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            BackupJob backupJob = new BackupJob
            {
                Key = $"{dto.CloneName}_{dto.SmJobId}",
                
            };

            backupJob.Description = backupJob.Comment = backupJob.Key;
            // Client is the first source resource and target the first cloned resource, so a
            // multi-resource clone is reported under one pair.
            backupJob.ClientName = dto.SourceResources?.FirstOrDefault()?.Name;            
            backupJob.TargetName = dto.ClonedResources?.FirstOrDefault()?.Id;
            backupJob.CanonicalType = "Disk";
            backupJob.ProprietaryType = "Disk";
            backupJob.ScheduleName = Const.NotAvailableString;
            backupJob.PolicyName = dto.PolicyName;

            backupJob.StartDate = dto.StartDateTime.ToSelrifenDate();

            if (backupJob.StartDate is null || backupJob.StartDate == 0)
                return null;

            backupJob.QueuedDate = backupJob.StartDate; //SnapCenter doesn't provide this.

            var endDate = dto.EndDateTime.ToDotNetDate();
            if (endDate != null)
            {
                backupJob.JobDuration = SelrifenUtils.ToSelrifenDate(endDate) - backupJob.StartDate;
            }

            backupJob.ByteCount = -1;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.FileCount = -1;

            // Clone jobs always get the "Clone" level, whose canonical name is "Duplication
            // (Write)".
            Level level = BackupLevelNameMap["Clone"];

            this.PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName = dto?.PluginName ?? "Clone";
            backupJob.GroupSession = backupJob.GroupName;

            this.AddJobMessages(backupJob, dto.Status, dto.SmJobError);

            return backupJob;
        }

        /// <summary>
        /// Only the protection object's name is carried over; a null DTO yields null, which
        /// MapProtectionObjectsToClients skips.
        /// </summary>
        private Client MapProtectionObjectToClient(ObjectForProtectionDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            Client client = new Client
            {
                ClientName = dto.Name                
            };

            return client;
        }

        /// <summary>
        /// Copies values rather than the Level reference, so later edits to a job never touch the
        /// shared map entries.
        /// </summary>
        private void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// Reads the number before the first space and scales it by 1048576, e.g. "512 MB" gives
        /// 512 * 1048576 = 536870912; null or empty input gives -1.
        /// </summary>
        private int GetBytesCountFromBackupSizeString(string backupSize)
        {
            if (string.IsNullOrEmpty(backupSize))
            {
                return -1;
            }

            int backupSizeInBytes = -1;
            // With no space, separatorIndex is -1, the substring is empty, parsing fails and the
            // result is 0.
            int separatorIndex = backupSize.IndexOf(" ");
            
            // The substring keeps the trailing space, which int.TryParse accepts under its default
            // integer style.
            int.TryParse(backupSize.Substring(0, separatorIndex + 1), out backupSizeInBytes);
            backupSizeInBytes = backupSizeInBytes * 1048576;

            return backupSizeInBytes;
        }

        /// <summary>
        /// Appends events in a fixed order: "started" at StartDate, an error event for failed,
        /// warning or canceled jobs, then the "finished" event. The status must be non-null because
        /// it is lower-cased.
        /// </summary>
        private void AddJobMessages(BackupJob backupJob, string snapCenterJobStatus, string snapCenterErrorMessage)
        {
            // A null error text becomes empty so GetErrorSet can lower-case it.
            if (snapCenterErrorMessage == null)
            {
                snapCenterErrorMessage = string.Empty;
            }

            // End-event time is start plus duration; when no end date was parsed, JobDuration
            // is null, so finish and error events share the start time.
            var eventDate = backupJob.StartDate + (backupJob.JobDuration ?? 0);

            this.AddJobMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);

            // Only failed, warning and canceled add an error event; "completed" and any other
            // status fall through with just start and finish events.
            switch (snapCenterJobStatus.ToLower())
            {
                case Const.SnapCenterFailedJobStatus:
                    // A failed job is reported as having transferred zero bytes instead of the
                    // unknown -1.
                    backupJob.ByteCount = 0;
                    this.AddJobErrorMessage(backupJob, snapCenterErrorMessage, eventDate);
                    break;
                case Const.SnapCenterWarningJobStatus:
                case Const.SnapCenterCanceledJobStatus:
                    this.AddJobErrorMessage(backupJob, snapCenterErrorMessage, eventDate);
                    break;
            }

            // The raw status text, not the lower-cased one, goes into the message.
            this.AddJobMessage(backupJob, "The job operation finished with status " + snapCenterJobStatus + ".", eventDate);
        }

        /// <summary>
        /// Informational events carry ErrorCount 0 and BACKUP_NOT_AN_ERROR; a null date becomes 0.
        /// </summary>
        private void AddJobMessage(BackupJob backupJob, string message, long? eventDate)
        {
            // add to job
            backupJob.BackupEvent.Add(this.CreateBackupEvent(message, eventDate.GetValueOrDefault(), 0, "", Selrifen.ManagedAPI.ErrorSet.BACKUP_NOT_AN_ERROR));
        }

        /// <summary>
        /// Error events carry ErrorCount 1, with an error set chosen from the message text.
        /// </summary>
        private void AddJobErrorMessage(BackupJob backupJob, string message, long? eventDate)
        {
            var errorSet = GetErrorSet(backupJob, message);

            // add to job                
            backupJob.BackupEvent.Add(this.CreateBackupEvent(message, eventDate.GetValueOrDefault(), 1, "", errorSet));            
        }

        /// <summary>
        /// Matching is a case-insensitive substring test in array order, so the first proprietary
        /// message contained in the text wins; with no match the result is BACKUP_SOFTWARE_ERROR.
        /// </summary>
        private static ErrorSet GetErrorSet(BackupJob backupJob, string message)
        {
            ErrorSet errorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;

            // classify the event message into one of the error types
            string eventMessage = message.ToLower();
            for (int i = 0; i < EventMessageHelper.NetbackupProprietaryMessages.Length; i++)
            {
                var proprietaryMessage = EventMessageHelper.NetbackupProprietaryMessages[i];
                // Entries without a ShouldContainMessage are skipped rather than matched.
                if (proprietaryMessage.ShouldContainMessage != null && eventMessage.Contains(proprietaryMessage.ShouldContainMessage.ToLower()))
                {
                    return proprietaryMessage.ErrorSet;
                }
            }

            return errorSet;            
        }

        /// <summary>
        /// Stores the ErrorSet enum as its numeric value, since the event's ErrorSet field is a
        /// long.
        /// </summary>
        private BackupEvent CreateBackupEvent(string message, long eventDate, long? errorCount, string proprietaryErrorCode, ErrorSet errorSet)
        {
            BackupEvent backupEvent = new BackupEvent
            {                
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (long)errorSet
            };

            return backupEvent;
        }
    }
}
