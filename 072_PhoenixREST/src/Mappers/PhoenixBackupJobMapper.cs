/*
 * Turns the job snapshots held in PhoenixJobEventsDto into BackupJob records with counts,
 * durations, levels, groups, extension columns and event messages, and derives in-progress records
 * from jobs already mapped. GetBackupJobs walks each job list in a fixed order, calls the
 * MapSnapshotIntoBackupJob overload for that snapshot type, and keeps only the first job for each
 * key. Each overload looks up its backup set in the clients DTO and picks a level from
 * BackupLevelNameMap. Each one ends with AddJobMessages, which may still raise ByteCount.
 * GetInProgressBackupJobsList works only on the output of GetBackupJobs.
 * UpdateClientContactsWithOrganization fills empty client contacts with organization names taken
 * from the same job lists.
 */
using Selrifen.ManagedAPI;
using DateTime = System.DateTime;
using PhoenixREST.Api.Dto;
using PhoenixREST.Factories;
using PhoenixREST.Helpers;
using PhoenixREST.Mappers.Dto;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PhoenixREST.Mappers
{
    /// <summary>
    /// Holds the two DTO sets for one mapping pass. The mapping methods read _jobsDto and
    /// _clientsDto but never replace them, and UpdateClientContactsWithOrganization writes only to
    /// the clients DTO passed to it.
    /// </summary>
    internal class PhoenixBackupJobMapper
    {
        /// <summary>
        /// Source of every job list that GetBackupJobs iterates and that
        /// UpdateClientContactsWithOrganization scans for client-to-organization pairs.
        /// </summary>
        private readonly PhoenixJobEventsDto _jobsDto;
        /// <summary>
        /// Backup-set lists that the mappers search with FirstOrDefault. A miss yields null, so
        /// group names and the Backup Set column fall back to an empty string, and the Oracle store
        /// mappers drop the job altogether.
        /// </summary>
        private readonly PhoenixBackupClientsDto _clientsDto;
        /// <summary>
        /// Only PutBackupTypeInJobGroup is read from it. When it equals Yes, each mapper puts the
        /// workload type name into GroupName instead of a backup-set, vCenter or policy name.
        /// </summary>
        private readonly TalronoBasePlugin _talronoBasePlugin;
        /// <summary>
        /// Never null after construction. UpdateClientContactsWithOrganization checks only whether
        /// it has entries, and returns at once when it is empty.
        /// </summary>
        private readonly Dictionary<string, string> _organizationMap;

        /// <summary>
        /// String constants shared by the mappers. The four status strings used by AddJobMessages
        /// are compared with ==, so a status that differs in case or spacing is treated as a normal
        /// completion.
        /// </summary>
        public static class Const
        {
            /// <summary>
            /// Divisor for the elapsed value in MapBackupJobIntoInProgressBackupJob: a difference
            /// of 5,000,000 becomes 5,000.
            /// </summary>
            public const int UsecsInMsec = 1000;

            /// <summary>
            /// Prefix of File Server job keys and suffix of their level-map keys. Its value must
            /// match the map entries, such as "backup_FileServer", or every lookup falls back.
            /// </summary>
            public const string FileServerTypeName = "FileServer";
            /// <summary>
            /// CanonicalType for both File Server and NAS jobs. It differs from the key prefix by
            /// its space.
            /// </summary>
            public const string FileServer = "File Server";
            public const string NasTypeName = "NAS";
            public const string VmWareTypeName = "VMware";
            /// <summary>
            /// CanonicalType for both VMware and Hyper-V jobs.
            /// </summary>
            public const string VmCanonicalType = "VM";
            /// <summary>
            /// CanonicalType for SQL Server jobs and for both kinds of Oracle job.
            /// </summary>
            public const string DatabaseCanonicalType = "Database";
            public const string SqlServerTypeName = "SQLServer";
            /// <summary>
            /// Key prefix and level-map suffix shared by Oracle cloud backups and restores, so a
            /// backup and a restore with the same jobID get the same key and only the first one
            /// added survives.
            /// </summary>
            public const string OracleCloudTypeName = "OracleDirectToCloud";
            public const string OracleCloudProprietaryName = "Oracle Direct To Cloud";
            /// <summary>
            /// Key prefix shared by Oracle store backups and restores. The same collision rule as
            /// for OracleCloudTypeName applies.
            /// </summary>
            public const string OracleBackupStoreTypeName = "OraclePhoenixBackupStore";
            public const string OracleBackupStoreProprietaryName = "Oracle Phoenix Backup Store";

            public const string BackupLogStatusParam = "Successful,Successful with errors,Failed,Skipped,Cancelled";
            public const string InProgressJobsStatusParam = "Queued,Running";
            public const string BackubJobProprietaryType = "Phoenix Cloud";
            /// <summary>
            /// Start of every completion message. AddJobMessages appends a space, the status and a
            /// period.
            /// </summary>
            public const string JobOperationCompletedMsg = "The job operation completed with status";

            /// <summary>
            /// One of the four statuses that make AddJobMessages attach an error message and an
            /// error set. Any other value, null included, gets only the completion message.
            /// </summary>
            public const string PhoenixJobFailedStatus = "Failed";
            /// <summary>
            /// Besides selecting the error path, this status makes AddJobMessages raise a ByteCount
            /// below 1 up to 1.
            /// </summary>
            public const string PhoenixJobPartialSuccessStatus = "Successful with errors";
            public const string PhoenixSkippedStatus = "Skipped";
            public const string PhoenixCancelledStatus = "Cancelled";
            public const string PhoenixBackupJobType = "backup";
            public const string PhoenixIBackupJobSubType = "incremental backup";
            public const string PhoenixLogBackupJobSubType = "log backup";
            public const string PhoenixSQLWorkloadBackupType = "Log";
            /// <summary>
            /// Compared against jobType ignoring case. A match selects restore-side fields, such as
            /// restored bytes, restored items and source and destination names, instead of transfer
            /// and estimation counts.
            /// </summary>
            public const string PhoenixRestoreJobType = "restore";
            public const string PhoenixDefreezeJobType = "defreeze";
            /// <summary>
            /// Stripped by GetFileCountFromRestoredItemsMsg before parsing. The leading space is
            /// part of the match, so "12 File(s)" becomes "12", while "12File(s)" stays as it is,
            /// fails to parse and counts as 0.
            /// </summary>
            public const string PhoenixRestoredItemsMsgJunk = " File(s)";

            /// <summary>
            /// Placed in ScheduleName when no rule name or rule type is known, and in PolicyName
            /// for Oracle cloud restores and for store restores without a storage name.
            /// </summary>
            public const string SelrifenNotAvailableStr = "n/a";
            public const string PhoenixLogJobType = "log request";
            public const string PhoenixBackupJobSubType = "Incremental backup";
            /// <summary>
            /// Used as the key prefix, level-map suffix, fallback LevelName, group name and Backup
            /// Type value for Hyper-V jobs.
            /// </summary>
            public const string HyperVTypeName = "HyperV";
        }

        /// <summary>
        /// Keys are "jobType_TypeName" in lowercased-job-type form, plus subtype variants for SQL
        /// Server and Oracle. LevelCode 0 marks backups and -1 marks restores and other jobs.
        /// Lookups ignore case.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap = new Dictionary<string, Level>(StringComparer.OrdinalIgnoreCase)
        {
            { "backup_FileServer", new Level() { LevelCode = 0, LevelName = "Backup from File Server", CanonicalName = "Full" } },
            { "restore_FileServer", new Level() { LevelCode = -1, LevelName = "Restore from File Server", CanonicalName = "Restore" } },
            { "log request_FileServer", new Level() { LevelCode = -1, LevelName = "Log Request from File Server", CanonicalName = "Other" } },
            { "defreeze_FileServer", new Level() { LevelCode = -1, LevelName = "Defreeze from File Server", CanonicalName = "Other" } },
            { "backup_NAS", new Level() { LevelCode = 0, LevelName = "Backup from NAS", CanonicalName = "Full" } },
            { "restore_NAS", new Level() { LevelCode = -1, LevelName = "Restore from NAS", CanonicalName = "Restore" } },
            { "log request_NAS", new Level() { LevelCode = -1, LevelName = "Log Request from NAS", CanonicalName = "Other" } },
            { "defreeze_NAS", new Level() { LevelCode = -1, LevelName = "Defreeze from NAS", CanonicalName = "Other" } },
            { "backup_VMware", new Level() { LevelCode = 0, LevelName = "Backup from VMware", CanonicalName = "Full" } },
            { "restore_VMware", new Level() { LevelCode = -1, LevelName = "Restore from VMware", CanonicalName = "Restore" } },
            { "log request_VMware", new Level() { LevelCode = -1, LevelName = "Log Request from VMware", CanonicalName = "Other" } },
            { "defreeze_VMware", new Level() { LevelCode = -1, LevelName = "Defreeze from VMware", CanonicalName = "Other" } },
            { "backup_SQLServer", new Level() { LevelCode = 0, LevelName = "Backup from SQLServer", CanonicalName = "Full" } },
            { "backup_Log_SQLServer", new Level() { LevelCode = 0, LevelName = "Log Backup from SQLServer", CanonicalName = "Transaction Log" } },
            { "restore_SQLServer", new Level() { LevelCode = -1, LevelName = "Restore from SQLServer", CanonicalName = "Restore" } },
            { "log request_SQLServer", new Level() { LevelCode = -1, LevelName = "Log Request from SQLServer", CanonicalName = "Other" } },
            { "defreeze_SQLServer", new Level() { LevelCode = -1, LevelName = "Defreeze from SQLServer", CanonicalName = "Other" } },

            { "backup_OracleDirectToCloud", new Level() { LevelCode = 0, LevelName = "Backup from Oracle", CanonicalName = "Full" } },
            { "backup_Incremental backup_OracleDirectToCloud", new Level() { LevelCode = 0, LevelName = "Incremental Backup from Oracle", CanonicalName = "Incremental" } },
            { "backup_log backup_OracleDirectToCloud", new Level() { LevelCode = 0, LevelName = "Log Backup from Oracle", CanonicalName = "Transaction Log" } },
            { "restore_OracleDirectToCloud", new Level() { LevelCode = -1, LevelName = "Restore from Oracle", CanonicalName = "Restore" } },

            { "backup_OraclePhoenixBackupStore", new Level() { LevelCode = 0, LevelName = "Backup from Oracle Store", CanonicalName = "Full" } },
            { "Incremental backup_OraclePhoenixBackupStore", new Level() { LevelCode = 0, LevelName = "Incremental Backup from Oracle Store", CanonicalName = "Incremental" } },
            { "log backup_OraclePhoenixBackupStore", new Level() { LevelCode = 0, LevelName = "Log Backup from Oracle Store", CanonicalName = "Transaction Log" } },
            { "restore_OraclePhoenixBackupStore", new Level() { LevelCode = -1, LevelName = "Restore from Oracle Store", CanonicalName = "Restore" } },

            { "restore_HyperV", new Level() { LevelCode = -1, LevelName = "Restore from HyperV", CanonicalName = "Restore" } },
        };

        /// <summary>
        /// organizationMap is optional: a null argument becomes an empty dictionary, so the field
        /// is never null. The DTOs and the plugin are stored as given without null checks, so
        /// GetBackupJobs and the mappers need them non-null.
        /// </summary>
        public PhoenixBackupJobMapper(PhoenixJobEventsDto jobsDto, PhoenixBackupClientsDto clientsDto, TalronoBasePlugin talronoBasePlugin, Dictionary<string, string> organizationMap = null)
        {
            _jobsDto = jobsDto;
            _clientsDto = clientsDto;
            _talronoBasePlugin = talronoBasePlugin;
            _organizationMap = organizationMap ?? new Dictionary<string, string>();
        }

        #region MapSnapshotIntoBackupJob methods

        /// <summary>
        /// Fills Contact on backup clients that have none, using the organization name found in the
        /// jobs DTO for a client of the same name. It does nothing unless the organization map has
        /// entries. It logs a warning and returns when the clients list or the jobs DTO is missing.
        /// </summary>
        public void UpdateClientContactsWithOrganization(PhoenixBackupClientsDto clientsDto)
        {
            if (_organizationMap == null || !_organizationMap.Any())
            {
                return;
            }

            if (clientsDto?.SelrifenBackupClients == null)
            {
                Logger.LogWarn("UpdateClientContactsWithOrganization: clientsDto or SelrifenBackupClients is null.");
                return;
            }

            if (_jobsDto == null)
            {
                Logger.LogWarn("UpdateClientContactsWithOrganization: _jobsDto is null.");
                return;
            }

            // Maps client name to organization name. Keys use the default case-sensitive
            // comparison, so a client named "SRV01" is not matched by a job naming "srv01".
            var clientOrgMap = new Dictionary<string, string>();

            // The lists are scanned in turn, and a later job for the same client overwrites the
            // earlier organization. For example, a client named in both FileServerJobs and
            // SqlServerJobs takes the organization from its SQL Server job.
            if (_jobsDto?.FileServerJobs?.Any() == true)
                foreach (var job in _jobsDto.FileServerJobs)
                {
                    // AddClientToOrgMap skips pairs with an empty client name or organization, so
                    // a null job here only passes nulls and adds nothing.
                    AddClientToOrgMap(clientOrgMap, job?.serverName, job?.organizationName);
                }

            if (_jobsDto?.NasJobs?.Any() == true)
                foreach (var job in _jobsDto.NasJobs)
                {
                    AddClientToOrgMap(clientOrgMap, job?.hostName, job?.organizationName);
                }

            if (_jobsDto?.VmWareJobs?.Any() == true)
                foreach (var job in _jobsDto.VmWareJobs)
                {
                    AddClientToOrgMap(clientOrgMap, job?.vmName, job?.organizationName);
                }

            if (_jobsDto?.HyperVJobs?.Any() == true)
                foreach (var job in _jobsDto.HyperVJobs)
                {
                    AddClientToOrgMap(clientOrgMap, job?.vmName, job?.organizationName);
                }

            if (_jobsDto?.SqlServerJobs?.Any() == true)
                foreach (var job in _jobsDto.SqlServerJobs)
                {
                    AddClientToOrgMap(clientOrgMap, job?.resourceName, job?.organizationName);
                }

            if (_jobsDto?.OracleCloudBackupJobs?.Any() == true)
                foreach (var job in _jobsDto.OracleCloudBackupJobs)
                {
                    AddClientToOrgMap(clientOrgMap, job?.dbName, job?.organizationName);
                }

            // Oracle store clients are named "server\mount", the same form that
            // MapSnapshotIntoBackupJob(OracleStoreBackupDto) builds for ClientName. With
            // serverName "db1" and backupMountName "mnt" the key is "db1\mnt".
            if (_jobsDto?.OracleStoreBackupJobs?.Any() == true)
                foreach (var job in _jobsDto.OracleStoreBackupJobs)
                {
                    if (job != null && !string.IsNullOrEmpty(job.serverName)
                        && !string.IsNullOrEmpty(job.organizationName))
                    {
                        string clientName = $"{job.serverName}\\{job.backupMountName}";
                        AddClientToOrgMap(clientOrgMap, clientName, job.organizationName);
                    }
                }

            // Only clients whose Contact is null or empty are changed. An existing contact is
            // never overwritten, and a client with no entry in the map keeps an empty contact.
            foreach (var client in clientsDto.SelrifenBackupClients)
            {
                if (client != null && !string.IsNullOrEmpty(client.ClientName)
                    && string.IsNullOrEmpty(client.Contact)
                    && clientOrgMap.ContainsKey(client.ClientName))
                {
                    client.Contact = clientOrgMap[client.ClientName];
                }
            }
        }

        /// <summary>
        /// Maps every snapshot list in a fixed order and keeps the first job for each key. Order
        /// matters where key prefixes are shared: Oracle cloud backups come before Oracle cloud
        /// restores, and Oracle store backups before store restores. A restore that shares a jobID
        /// with a backup is therefore dropped and logged. Each list must be non-null, since foreach
        /// on a null list throws.
        /// </summary>
        public List<BackupJob> GetBackupJobs()
        {
            var backupJobs = new List<BackupJob>();

            // File Server jobs
            foreach(var snapshot in _jobsDto.FileServerJobs)
            {
                // The overload is picked by the snapshot's static type. The resulting key is the
                // type prefix plus jobID, such as "FileServer_7".
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // Nas jobs
            foreach (var snapshot in _jobsDto.NasJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // Vmware jobs
            foreach (var snapshot in _jobsDto.VmWareJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // SQLServer jobs
            foreach (var snapshot in _jobsDto.SqlServerJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // Oracle Cloud jobs
            foreach (var snapshot in _jobsDto.OracleCloudBackupJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // Oracle Cloud restore jobs
            foreach (var snapshot in _jobsDto.OracleCloudRestoreJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // Oracle Store backup jobs
            foreach (var snapshot in _jobsDto.OracleStoreBackupJobs)
            {
                // The Oracle store mappers return null when no backup set matches, and
                // AddToListIfJobKeyIsUnique discards null jobs.
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // Oracle Store restore jobs
            foreach (var snapshot in _jobsDto.OracleStoreRestoreJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            // HyperV jobs
            foreach (var snapshot in _jobsDto.HyperVJobs)
            {
                var job = MapSnapshotIntoBackupJob(snapshot);
                AddToListIfJobKeyIsUnique(backupJobs, job);
            }

            return backupJobs;
        }

        /// <summary>
        /// Projects already-mapped jobs into in-progress records one by one and drops any whose
        /// QueuedDateTime is null. Each mapper sets QueuedDate from StartDate, so a job mapped from
        /// a snapshot with no executionDetails is skipped and logged here.
        /// </summary>
        public List<InProgressBackupJob> GetInProgressBackupJobsList(IList<BackupJob> backupJobs)
        {
            var inProgressJobs = new List<InProgressBackupJob>();
            foreach (var backupJob in backupJobs)
            {
                var inProgressSnapshot = MapBackupJobIntoInProgressBackupJob(backupJob);

                if (inProgressSnapshot.QueuedDateTime != null)
                {
                    inProgressJobs.Add(inProgressSnapshot);
                }
                else
                {
                    Logger.LogInfo("InProgress Job with Key: " + inProgressSnapshot.Key + ", Description: "
                        + inProgressSnapshot.Description + " skipped because QueuedDateTime is NULL.");
                }
            }

            return inProgressJobs;
        }

        /// <summary>
        /// Maps a Hyper-V snapshot. Unlike the other mappers, it reports missing counts as -1
        /// instead of 0. A restore with no restoredItems gets FileCount -1, and a backup with
        /// neither transfer figure gets ByteCount -1.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(HyperVAllJobsDto snapshot)
        {
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.HyperVTypeName, snapshot.jobID),
                ScheduleName = Const.SelrifenNotAvailableStr,
                CanonicalType = Const.VmCanonicalType,
                ProprietaryType = Const.BackubJobProprietaryType,
                PolicyName = snapshot.backupPolicyName,
            };

            // jobType must be non-null: Equals is called on it here, and ToLower is called on it
            // later to build the level key.
            if (snapshot.jobType.Equals(Const.PhoenixRestoreJobType, StringComparison.InvariantCultureIgnoreCase))
            {
                backupJob.ClientName = snapshot.sourceVMName;
                backupJob.TargetName = snapshot.destinationVMName;
                backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? -1;
                // A null restoredItems gives -1, but a message that is present and cannot be
                // parsed still gives 0 from GetFileCountFromRestoredItemsMsg.
                backupJob.FileCount = snapshot.executionDetails?.restoredItems == null ? -1 : GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            }
            else
            {
                backupJob.ClientName = snapshot.vmName;
                backupJob.TargetName = snapshot.vmName;

                // The result is -1 only when both transfer figures are absent. If only one is
                // present the other counts as 0, so 300 cloud bytes with no cache figure give 300.
                backupJob.ByteCount = snapshot.dataTransfer?.dataTransferCacheInBytes == null
                    && snapshot.dataTransfer?.dataTransferCloudInBytes == null
                    ? -1
                    : (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);

                // For VM backups, FileCount counts disks: disksAdded 2 and disksModified 3 give 5,
                // and both absent gives -1.
                backupJob.FileCount = snapshot.estimationDetails?.disksAdded == null
                    && snapshot.estimationDetails?.disksModified == null
                    ? -1
                    : (snapshot.estimationDetails?.disksAdded ?? 0) + (snapshot.estimationDetails?.disksModified ?? 0);
            }

            // Comment and Description differ here. Description is only the jobID, while Comment
            // joins organization, type, client and jobID, such as "Org_HyperV_vm1_42".
            backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.HyperVTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.Description = snapshot.jobID.ToString();
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            // When executionDetails is null the whole chain yields null, so StartDate, QueuedDate,
            // GroupDate, JobDuration and GroupDuration all stay null.
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            // JobDuration is set only when the converted end time is non-null. The nullable
            // subtraction also gives null when StartDate is null.
            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // Lookup keys are the lowercased job type plus the platform name, as in
            // "restore_HyperV". Only restores have a Hyper-V entry in the map; other jobs fall back
            // to a full-level record named after the type.
            if (!BackupLevelNameMap.TryGetValue(string.Concat(snapshot.jobType.ToLower(), "_", Const.HyperVTypeName), out Level level))
            {
                level = new Level() { LevelCode = 0, LevelName = Const.HyperVTypeName, CanonicalName = "Full" };
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            // With the Yes setting the group is the type name. Otherwise it is the backup policy
            // name, since Hyper-V jobs do not look up a backup set.
            backupJob.GroupName = _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.HyperVTypeName
                : backupJob.PolicyName;


            // Hyper-V jobs get only the Backup Type column, added through the shared helper. They
            // get no Backup Set column and no RemediationUrl.
            CommonPluginHelper.AddJobExtension(ref backupJob, "Backup Type", Const.HyperVTypeName);
            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps a File Server snapshot; missing counts become 0, not -1. The backup set is matched
        /// on serverName and supplies the group name, the Backup Set column and the argument passed
        /// to LinkFactory.Factory.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(FileServerAllJobsDto snapshot)
        {
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.FileServerTypeName, snapshot.jobID),
            };

            backupJob.ClientName = snapshot.serverName;
            // Description and Comment get the same text. With organization "Org", server "fs1" and
            // jobID 7 this is "Org_FileServer_fs1_7".
            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.FileServerTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.TargetName = snapshot.serverName;
            // The backup rule name becomes the schedule name. The not-available string is used
            // when the rule name is null or empty.
            backupJob.ScheduleName = string.IsNullOrEmpty(snapshot.backupContent?.ruleName) ? Const.SelrifenNotAvailableStr : snapshot.backupContent?.ruleName;
            backupJob.CanonicalType = Const.FileServer;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = snapshot.backupPolicyName;

            if (snapshot.jobType.Equals(Const.PhoenixRestoreJobType, StringComparison.InvariantCultureIgnoreCase))
            {
                backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? 0;
                // Restores count files from the restored-items message, so "25 File(s)" gives 25
                // and a missing message gives 0.
                backupJob.FileCount = GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            }
            else
            {
                // Backups sum cloud and cache transfer bytes and add added and changed files. For
                // example, 100 cloud bytes and 20 cache bytes give ByteCount 120.
                backupJob.ByteCount = (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);
                backupJob.FileCount = (snapshot.estimationDetails?.filesAdded ?? 0) + (snapshot.estimationDetails?.filesChanged ?? 0);

            }
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // The key is the lowercased jobType plus "_FileServer", so "Restore" finds
            // "restore_FileServer" with level -1 (Restore). A type with no entry finds nothing and
            // takes the backup entry, level 0 (Full).
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.FileServerTypeName, out Level level))
            {
                level = BackupLevelNameMap["backup_FileServer"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;

            // Takes the first backup set whose serverName equals the job's, compared
            // case-sensitively, or null when there is none.
            var backupset = _clientsDto.FileServerClients.FirstOrDefault(x => x.serverName == snapshot.serverName);
            backupJob.GroupName = _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.FileServerTypeName
                : backupset?.backupsetName ?? string.Empty;

            // The matched backup set is passed on even when it is null.
            backupJob.RemediationUrl = LinkFactory.Factory(backupset);

            // The Backup Set column shows the matched set's name, or an empty string when no set
            // matched. Each extension row carries the job key.
            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = backupset?.backupsetName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.FileServerTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps a NAS snapshot the same way as the File Server mapper, with three differences. It
        /// matches the backup set on hostName, takes TargetName from the share name, and takes
        /// ScheduleName from the backup set's ruleType.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(NasAllJobsDto snapshot)
        {
            // The lookup runs before the job is built because ScheduleName depends on it.
            var nasBackupSet = _clientsDto.NasClients.FirstOrDefault(x => x.hostName == snapshot.hostName);
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.NasTypeName, snapshot.jobID),
            };

            backupJob.ClientName = snapshot.hostName;
            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.NasTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.TargetName = snapshot.shareName;
            backupJob.ScheduleName = string.IsNullOrEmpty(nasBackupSet?.ruleType) ? Const.SelrifenNotAvailableStr : nasBackupSet?.ruleType;
            backupJob.CanonicalType = Const.FileServer;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = snapshot.backupPolicyName;

            if (snapshot.jobType.Equals(Const.PhoenixRestoreJobType, StringComparison.InvariantCultureIgnoreCase))
            {
                backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? 0;
                backupJob.FileCount = GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            }
            else
            {
                backupJob.ByteCount = (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);
                backupJob.FileCount = (snapshot.estimationDetails?.filesAdded ?? 0) + (snapshot.estimationDetails?.filesChanged ?? 0);
            }
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // Job types with no NAS entry fall back to "backup_NAS", level 0 (Full).
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.NasTypeName, out Level level))
            {
                level = BackupLevelNameMap["backup_NAS"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName =
                _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.NasTypeName
                : nasBackupSet?.backupsetName ?? string.Empty;

            backupJob.RemediationUrl = LinkFactory.Factory(nasBackupSet);

            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = nasBackupSet?.backupsetName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.NasTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps a VMware snapshot. Restores name the source and destination VMs as client and
        /// target and get no RemediationUrl. Other jobs use vmName for both and link to the matched
        /// VM backup set.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(VmWareAllJobsDto snapshot)
        {
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.VmWareTypeName, snapshot.jobID),
            };

            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.VmWareTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.ScheduleName = Const.SelrifenNotAvailableStr;
            backupJob.CanonicalType = Const.VmCanonicalType;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = snapshot.backupPolicyName;

            // The VM backup set is matched by its name against vmName, even for restores. Its
            // vCenter becomes the group name when PutBackupTypeInJobGroup is not Yes.
            var vmWareBackupSet = _clientsDto.VmWareClients.FirstOrDefault(x => x.name == snapshot.vmName);

            if (snapshot.jobType.Equals(Const.PhoenixRestoreJobType, StringComparison.InvariantCultureIgnoreCase))
            {
                backupJob.ClientName = snapshot.sourceVMName;
                backupJob.TargetName = snapshot.destinationVMName;

                backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? 0;
                backupJob.FileCount = GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            }
            else
            {
                backupJob.ClientName = snapshot.vmName;
                backupJob.TargetName = snapshot.vmName;

                backupJob.ByteCount = (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);
                // Disk counts stand in for file counts: two added disks and one modified disk give
                // FileCount 3.
                backupJob.FileCount = (snapshot.estimationDetails?.disksAdded ?? 0) + (snapshot.estimationDetails?.disksModified ?? 0);

                backupJob.RemediationUrl = LinkFactory.Factory(vmWareBackupSet);
            }
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }
            // A jobType with no VMware entry falls back to "backup_VMware", level 0 (Full).
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.VmWareTypeName, out Level level))
            {
                level = BackupLevelNameMap["backup_VMware"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            backupJob.GroupName = _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.VmWareTypeName
                : vmWareBackupSet?.vCenter ?? string.Empty;

            // For VMware, the Backup Set column holds the matched VM's name rather than a
            // backup-set name.
            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = vmWareBackupSet?.name ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.VmWareTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps a SQL Server snapshot using two lookups. An availability group, matched on
        /// organization, resource type and resource ID, changes the client name and, with the Yes
        /// grouping setting, the group name. The backup set, matched on organization name and
        /// backupsetID, supplies the Backup Set column, the link and the group name otherwise.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(SqlServerAllJobsDto snapshot)
        {
            // agID is compared with the snapshot's resourceID, so only a job whose resource is an
            // availability group finds a match here.
            var groupSqlServerBackupSet = _clientsDto.SqlServerAvailabilityGroups.FirstOrDefault(x => x.organizationName == snapshot.organizationName
                && x.resourceType == snapshot.resourceType && x.agID == snapshot.resourceID);

            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.SqlServerTypeName, snapshot.jobID),
            };

            // With a group whose resourceName is "AG1" and whose first serverName is "node1",
            // ClientName becomes "AG1_node1". Without a group, or without a first server name, it
            // is the snapshot's resourceName. TargetName then copies ClientName.
            backupJob.ClientName = groupSqlServerBackupSet?.resourceName != null && groupSqlServerBackupSet.serverName?.FirstOrDefault() != null 
                ? groupSqlServerBackupSet.resourceName + "_" + groupSqlServerBackupSet.serverName.First()
                : snapshot.resourceName;
            backupJob.Description
                = backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.SqlServerTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.TargetName = backupJob.ClientName;
            backupJob.ScheduleName = Const.SelrifenNotAvailableStr;
            backupJob.CanonicalType = Const.DatabaseCanonicalType;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = snapshot.backupPolicyName;

            if (snapshot.jobType.Equals(Const.PhoenixRestoreJobType, StringComparison.InvariantCultureIgnoreCase))
            {
                backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? 0;
                backupJob.FileCount = GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            }
            else
            {
                backupJob.ByteCount = (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);
                // dbsAdded plus dbsChanged count databases, so 3 added and 1 changed give
                // FileCount 4.
                backupJob.FileCount = (snapshot.estimationDetails?.dbsAdded ?? 0) + (snapshot.estimationDetails?.dbsChanged ?? 0);
            }
            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // First tries a key that includes the backup type, so a "Log" backup maps to
            // "backup_log_SQLServer", which matches the "backup_Log_SQLServer" entry because
            // lookups ignore case. Otherwise it falls back to job type plus type name, then to
            // full backup.
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + snapshot.estimationDetails?.backupType?.ToLower()
                + "_" + Const.SqlServerTypeName, out Level level)
                && !BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.SqlServerTypeName, out level))
            {
                // With estimationDetails null the first key becomes "backup__SQLServer" and
                // misses, and the second lookup then finds "backup_SQLServer". This fallback only
                // serves job types with no entry of their own.
                level = BackupLevelNameMap["backup_SQLServer"];
            }

            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;
            // A miss leaves the group name, the Backup Set column and the link argument without a
            // backup set.
            var sqlServerBackupSet = _clientsDto.SqlServerClients.FirstOrDefault(x => x.organizationName == snapshot.organizationName
                && x.backupsetID == snapshot.backupsetID);
            // With the Yes setting, the availability group's resourceType is used when a group
            // matched; otherwise "SQLServer" is used.
            backupJob.GroupName =
                _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? groupSqlServerBackupSet?.resourceType ?? Const.SqlServerTypeName
                : sqlServerBackupSet?.backupName ?? string.Empty;

            backupJob.RemediationUrl = LinkFactory.Factory(sqlServerBackupSet);

            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = sqlServerBackupSet?.backupName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.SqlServerTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps an Oracle cloud backup with the server as client, the database as target and
        /// transfer bytes as ByteCount. FileCount is not set here, and the level depends on
        /// jobSubType as well as on jobType.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(OracleBackupJobDto snapshot)
        {
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.OracleCloudTypeName, snapshot.jobID),
                ClientName = snapshot.serverName,
                TargetName = snapshot.dbName,
            };

            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.OracleCloudTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.ScheduleName = Const.SelrifenNotAvailableStr;
            backupJob.CanonicalType = Const.DatabaseCanonicalType;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = snapshot.backupPolicyName;
            backupJob.ByteCount = (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);

            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // The key is built from lowercased type and subtype, as in "backup_incremental
            // backup_OracleDirectToCloud". Map lookups ignore case, so an entry holding
            // capital letters, such as "Incremental backup", still matches a lowercased key.
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + snapshot.jobSubType.ToLower()
                + "_" + Const.OracleCloudTypeName, out Level level))
            {
                // jobSubType must be non-null, since ToLower is called on it. Any type and subtype
                // pair without an entry takes the full backup level.
                level = BackupLevelNameMap["backup_OracleDirectToCloud"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;

            // Matched on organizationID and backupsetID, whereas the SQL Server lookup uses the
            // organization name.
            var oracleBackupSet = _clientsDto.OracleClients.FirstOrDefault(x => x.organizationID == snapshot.organizationID 
                && x.backupsetID == snapshot.backupsetID);

            backupJob.GroupName =
                _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.OracleCloudTypeName
                : oracleBackupSet?.backupsetName ?? string.Empty;

            // The link is built from the snapshot itself, not from the backup set.
            backupJob.RemediationUrl = LinkFactory.Factory(snapshot);

            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = oracleBackupSet?.backupsetName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.OracleCloudTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps an Oracle cloud restore. It shares the key prefix with Oracle cloud backups, so
        /// GetBackupJobs keeps the backup when both have the same jobID. Only BytesProtected is
        /// set, not BytesBackedUp, and there is no RemediationUrl.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(OracleRestoreJobDto snapshot)
        {
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.OracleCloudTypeName, snapshot.jobID),
                ClientName = snapshot.sourceServerName,
                TargetName = snapshot.dbName,
            };

            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.OracleCloudTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.ScheduleName = Const.SelrifenNotAvailableStr;
            backupJob.CanonicalType = Const.DatabaseCanonicalType;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            // Restores carry no policy name, so PolicyName holds the not-available string.
            backupJob.PolicyName = Const.SelrifenNotAvailableStr;
            backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? 0;
            backupJob.FileCount = GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // Any jobType without an entry, including one other than "restore", takes the restore
            // level, -1.
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.OracleCloudTypeName, out Level level))
            {
                level = BackupLevelNameMap["restore_OracleDirectToCloud"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;

            var oracleBackupSet = _clientsDto.OracleClients.FirstOrDefault(x => x.organizationID == snapshot.organizationID 
                && x.backupsetID == snapshot.backupsetID);

            backupJob.GroupName =
                _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.OracleCloudTypeName
                : oracleBackupSet?.backupsetName ?? string.Empty;

            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = oracleBackupSet?.backupsetName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.OracleCloudTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps an Oracle store backup and returns null when no backup set has the snapshot's
        /// backupsetID, in which case GetBackupJobs leaves the job out. The matched set gives the
        /// client as "server\mount", the target as the mount and the policy as its storage name.
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(OracleStoreBackupDto snapshot)
        {
            var oracleStoreBackupset = _clientsDto.OracleStoreClients.FirstOrDefault(x => x.backupsetID == snapshot.backupsetID);
            if(oracleStoreBackupset == null)
            {
                return null;
            }
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.OracleBackupStoreTypeName, snapshot.jobID),
            };

            // ClientName is built from the set's server and mount names, not the snapshot's. This
            // is the same "server\mount" form that UpdateClientContactsWithOrganization builds
            // from store jobs.
            backupJob.ClientName = oracleStoreBackupset.serverName + "\\" + oracleStoreBackupset.backupMountName;
            backupJob.TargetName = oracleStoreBackupset.backupMountName;
            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.OracleBackupStoreTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.ScheduleName = Const.SelrifenNotAvailableStr;
            backupJob.CanonicalType = Const.DatabaseCanonicalType;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = oracleStoreBackupset.storageName;
            backupJob.ByteCount = (snapshot.dataTransfer?.dataTransferCloudInBytes ?? 0) + (snapshot.dataTransfer?.dataTransferCacheInBytes ?? 0);

            backupJob.BytesBackedUp = backupJob.ByteCount;
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // The subtype's entry first (incremental or log backup), then the job type's.
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobSubType + "_" + Const.OracleBackupStoreTypeName, out Level level)
                && !BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.OracleBackupStoreTypeName, out level))
            {
                // If jobSubType is null, the first key becomes "_OraclePhoenixBackupStore", which
                // has no entry, and the jobType lookup decides. This full backup level applies
                // only when that lookup misses too.
                level = BackupLevelNameMap["backup_OraclePhoenixBackupStore"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;

            // oracleStoreBackupset is non-null past the early return, so the empty-string fallback
            // applies only when backupsetName itself is null.
            backupJob.GroupName =
                _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.OracleBackupStoreTypeName
                : oracleStoreBackupset?.backupsetName ?? string.Empty;

            backupJob.RemediationUrl = LinkFactory.Factory(snapshot);

            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = oracleStoreBackupset?.backupsetName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.OracleBackupStoreTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Maps an Oracle store restore and also returns null when no backup set matches. Client
        /// and target both end in the set's mount name, joined to the source and destination server
        /// names, such as "src\mnt" and "dst\mnt".
        /// </summary>
        public BackupJob MapSnapshotIntoBackupJob(OracleStoreRestoreDto snapshot)
        {
            var oracleStoreBackupset = _clientsDto.OracleStoreClients.FirstOrDefault(x => x.backupsetID == snapshot.backupsetID);
            if(oracleStoreBackupset == null)
            {
                return null;
            }
            var backupJob = new BackupJob
            {
                Key = string.Format("{0}_{1}", Const.OracleBackupStoreTypeName, snapshot.jobID),
            };

            backupJob.ClientName = snapshot.sourceServerName + "\\" + oracleStoreBackupset.backupMountName;
            backupJob.TargetName = snapshot.destServerName + "\\" + oracleStoreBackupset.backupMountName;
            backupJob.Description =
                backupJob.Comment = string.Format("{0}_{1}_{2}_{3}", snapshot.organizationName, Const.OracleBackupStoreTypeName, backupJob.ClientName, snapshot.jobID);
            backupJob.ScheduleName = Const.SelrifenNotAvailableStr;
            backupJob.CanonicalType = Const.DatabaseCanonicalType;
            backupJob.ProprietaryType = Const.BackubJobProprietaryType;
            backupJob.PolicyName = oracleStoreBackupset?.storageName ?? Const.SelrifenNotAvailableStr;
            backupJob.ByteCount = snapshot.executionDetails?.restoredDataInBytes ?? 0;
            backupJob.FileCount = GetFileCountFromRestoredItemsMsg(snapshot.executionDetails?.restoredItems);
            backupJob.BytesProtected = backupJob.ByteCount;
            backupJob.StartDate = snapshot.executionDetails?.startTime.ToSelrifenDate();
            backupJob.QueuedDate = backupJob.StartDate;

            var endTime = snapshot.executionDetails?.endTime.ToDotNetDate();
            if (endTime != null)
            {
                backupJob.JobDuration = (endTime.ToSelrifenDate()) - (backupJob.StartDate);
            }

            // A jobType without an entry takes the store restore level, -1.
            if (!BackupLevelNameMap.TryGetValue(snapshot.jobType.ToLower() + "_" + Const.OracleBackupStoreTypeName, out Level level))
            {
                level = BackupLevelNameMap["restore_OraclePhoenixBackupStore"];
            }
            PopulateLevelInfo(backupJob, level);

            backupJob.GroupDate = backupJob.StartDate;
            backupJob.GroupDuration = backupJob.JobDuration;

            backupJob.GroupName =
                _talronoBasePlugin.PutBackupTypeInJobGroup == PhoenixREST.PhoenixCommon.Constants.YesNo.Yes
                ? Const.OracleBackupStoreTypeName
                : oracleStoreBackupset?.backupsetName ?? string.Empty;

            var backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Set",
                ColumnValue = oracleStoreBackupset?.backupsetName ?? string.Empty,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            backupJobExtension = new BackupJobExtension
            {
                ColumnName = "Backup Type",
                ColumnValue = Const.OracleBackupStoreTypeName,
                JobKey = backupJob.Key,
            };
            backupJob.BackupJobExtension.Add(backupJobExtension);

            AddJobMessages(backupJob
                , snapshot.executionDetails?.status
                , snapshot.executionDetails?.errorCode
                , snapshot.executionDetails?.errorMessage
            );

            return backupJob;
        }

        /// <summary>
        /// Copies the reporting fields of a mapped job into an in-progress record without any new
        /// lookups. The elapsed value is the current local time, converted by
        /// SelrifenUtils.ToSelrifenDate, minus StartDate, divided by 1000. It is null when
        /// StartDate is null.
        /// </summary>
        public InProgressBackupJob MapBackupJobIntoInProgressBackupJob(BackupJob bj)
        {
            var inProgressJob = new InProgressBackupJob
            {
                Key = bj.Key,
                ClientName = bj.ClientName,
                Description = bj.Description,
                PolicyName = bj.PolicyName,
                ExpirationDate = bj.ExpirationDate,
                TargetName = bj.TargetName,
                ScheduleName = bj.ScheduleName,
                CanonicalType = bj.CanonicalType,
                ProprietaryType = bj.ProprietaryType,
                ByteCount = bj.ByteCount,
                FileCount = bj.FileCount,
                StartDateTime = bj.StartDate,
                QueuedDateTime = bj.QueuedDate,

                BackupDurationSeconds = (Selrifen.ManagedAPI.SelrifenUtils.ToSelrifenDate(DateTime.Now) - bj.StartDate) / Const.UsecsInMsec,
                LevelCode = bj.LevelCode,
                CanonicalLevel = bj.CanonicalLevel,
                ProprietaryLevel = bj.LevelName,
                GroupDuration = bj.GroupDuration,
            };

            return inProgressJob;
        }

        /// <summary>
        /// Adds or overwrites one pair, so the last non-empty organization seen for a client wins.
        /// A null or empty client name or organization leaves the map unchanged.
        /// </summary>
        private void AddClientToOrgMap(Dictionary<string, string> clientOrgMap, string clientName, string organizationName)
        {
            if (!string.IsNullOrEmpty(clientName) && !string.IsNullOrEmpty(organizationName))
            {
                clientOrgMap[clientName] = organizationName;
            }
        }

        /// <summary>
        /// Returns 0 for a null or empty message. It also returns 0 when parsing fails, since
        /// int.TryParse sets its output to 0 on failure. A failure is logged with the text left
        /// after stripping.
        /// </summary>
        private int GetFileCountFromRestoredItemsMsg(string restoredItemsMsg)
        {
            if (string.IsNullOrEmpty(restoredItemsMsg))
            {
                return 0;
            }

            // For example, "1,234 File(s)" becomes "1,234". int.TryParse with default settings
            // rejects the separator, so the count is 0.
            restoredItemsMsg = restoredItemsMsg.Replace(Const.PhoenixRestoredItemsMsgJunk, "");

            if (!int.TryParse(restoredItemsMsg, out int intValue))
            {
                Logger.LogInfo($"{nameof(PhoenixBackupJobMapper)}.{nameof(GetFileCountFromRestoredItemsMsg)}: Failed to convert '{restoredItemsMsg}' to int value," +
                    " so FileCount returned as 0.");
            }

            return intValue;
        }

        /// <summary>
        /// Phoenix could report duplicate jobs.
        /// This method skips adding a backup job to the list when its job key
        /// already exists in the list.
        /// </summary>
        private void AddToListIfJobKeyIsUnique(List<BackupJob> jobs, BackupJob backupJobToAdd)
        {
            // Null jobs, which the Oracle store mappers return for unmatched backup sets, are
            // dropped here without logging.
            if (backupJobToAdd == null)
            {
                return;
            }

            // Each add scans the whole list, so the earliest job with a given key stays and later
            // ones are logged and skipped.
            if (jobs.All(x => x.Key != backupJobToAdd.Key))
            {
                jobs.Add(backupJobToAdd);
            }
            else
            {
                Logger.LogInfo("PhoenixBackupJobMapper: Job with Key: " + backupJobToAdd.Key + ", Description: "
                        + backupJobToAdd.Description + " skipped because job with the same key is already exists." +
                        " JobID from Phoenix API should be unique.");
            }
        }

        /// <summary>
        /// Adds a start message at StartDate. It then adds either an error message and a completion
        /// message, or a completion message alone, timed at StartDate plus JobDuration. Call it
        /// after ByteCount is set, since it may raise that value.
        /// </summary>
        private void AddJobMessages(BackupJob backupJob, string jobStatus, string proprietaryErrorCode, string proprietaryErrorMessage)
        {
            EventMessageHelper.AddMessage(backupJob, "Job " + backupJob.Key + " started.", backupJob.StartDate);

            // A missing duration counts as 0, so the end events share the start time. A null
            // StartDate makes the timestamp null.
            long? eventTimestamp = backupJob.StartDate + (backupJob.JobDuration ?? 0);

            if (jobStatus == Const.PhoenixJobFailedStatus || jobStatus == Const.PhoenixJobPartialSuccessStatus
                || jobStatus == Const.PhoenixSkippedStatus || jobStatus == Const.PhoenixCancelledStatus)
            {
                // The error code selects extra error details. When none come back,
                // BACKUP_SOFTWARE_ERROR is the error set for both messages.
                var errorMessageContent = PhoenixToSelrifenErrorsMapper.GetPhoenixAdditionalErrorInfo(proprietaryErrorCode);
                EventMessageHelper.AddMessage(backupJob, errorMessageContent.GetErrorMessageWithSolution(proprietaryErrorMessage)
                    , eventTimestamp, errorMessageContent?.SelrifenErrorSet ?? ErrorSet.BACKUP_SOFTWARE_ERROR, proprietaryErrorCode);

                // Status "Failed" yields the text "The job operation completed with status
                // Failed.".
                EventMessageHelper.AddMessage(backupJob
                    , Const.JobOperationCompletedMsg + " " + jobStatus + "."
                    , eventTimestamp, errorMessageContent?.SelrifenErrorSet ?? ErrorSet.BACKUP_SOFTWARE_ERROR, proprietaryErrorCode);
            }
            else
                EventMessageHelper.AddMessage(backupJob, Const.JobOperationCompletedMsg + " " + jobStatus + "."
                    , backupJob.StartDate + (backupJob.JobDuration ?? 0));

            // A partially successful job with ByteCount 0 or -1 is given ByteCount 1.
            // BytesBackedUp and BytesProtected were copied from ByteCount before this call and
            // keep the earlier value.
            if (jobStatus == Const.PhoenixJobPartialSuccessStatus && backupJob.ByteCount < 1)
            {
                backupJob.ByteCount = 1;
            }
        }

        /// <summary>
        /// Copies the level's code, name and canonical name onto the job.
        /// MapBackupJobIntoInProgressBackupJob later reads them as LevelCode, ProprietaryLevel and
        /// CanonicalLevel.
        /// </summary>
        private static void PopulateLevelInfo(BackupJob backupJob, Selrifen.ManagedAPI.Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }
        #endregion
    }
}
