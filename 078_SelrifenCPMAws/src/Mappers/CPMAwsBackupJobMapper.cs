/*
 * Converts CPM backup and recovery events for AWS, with their snapshots, logs, policies, accounts
 * and per-region AWS data, into BackupJob and InProgressBackupJob records. The constructor indexes
 * accounts by Id and builds a VMachine list from the policies' instance targets. GetBackupJobs
 * keeps snapshots whose status counts as completed, and GetInProgressBackupJobs keeps the rest;
 * both also emit one record per recovery event. Shared helpers fill each record: FillGroupData
 * sets group timing, GetBackupLevel and PopulateLevelInfo set levels, GetBytesCount sets sizes,
 * and PopulateLogs classifies error log lines against an ordered regex table. Both job methods
 * register clients through AddClient as a side effect, so GetClients is filled only after at least
 * one of them has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Selrifen.CPMAws.Api.Model;
using Selrifen.CPMAws.Aws.Model;
using Selrifen.CPMAws.Mappers.Model;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using CpmBackupEvent = Selrifen.CPMAws.Mappers.Model.CpmBackupEvent;

namespace Selrifen.CPMAws.Mappers
{
    /// <summary>
    /// The input collections are only read after construction; _clients is the one collection that
    /// grows, and it persists across calls to the job-building methods.
    /// </summary>
    internal class CPMAwsBackupJobMapper
    {
        #region Fields and Properties

        /// <summary>
        /// Bytes in one GiB (1024 × 1024 × 1024), used to turn GiB sizes from policy targets and
        /// AWS data into byte counts; for example a target Storage of 8 gives 8 × 1073741824 =
        /// 8589934592 bytes.
        /// </summary>
        private const long GIBSize = 1073741824L;
        /// <summary>
        /// Divisor applied only to the in-progress BackupDurationSeconds values: the difference of
        /// two ToSelrifenDate results is divided by 1000, so a difference of 5000000 becomes 5000.
        /// </summary>
        public const int UsecsInMsec = 1000;

        private const string RecoveryStatus = "Recovery";
        private const string ReplicationStatus = "Replication";
        private const string ArchiveStatus = "Archive";
        private const string ArchiveLevel = "Archive";
        private const string ArchiveFreezerLevel = "Archive (Freezer)";
        private const string ArchiveRecoverableLevel = "Archive (Recoverable)";
        private const string RestoreLevel = "Restore";
        private const string ReplicationLevel = "Replication";
        private const string RemoteLevel = "Replication";
        private const string UnknownLevel = "Unknown";
        /// <summary>
        /// Used as the ByteCount sentinel -1 meaning no size is known yet; later steps compare
        /// ByteCount with it to decide whether to fall back to a lookup in the region data, and it
        /// is also what GetBytesCount returns when nothing is found.
        /// </summary>
        private const long UnknownProtectionJobId = -1L;
        private const string UnknownProtectionJobName = "Unknown";
        private const string UnknownProtectionPolicyId = "Unknown";

        /// <summary>
        /// Written as CanonicalType on every job and used as the fallback ProprietaryType when a
        /// snapshot or recovery type has no specific label.
        /// </summary>
        private string canonicalType = "AWS Cloud";
        /// <summary>
        /// Equals default(DateTime), that is DateTime.MinValue; GetBackupJobs compares snapshot
        /// StartTime with it to detect an unset start and fall back to the backup's own start.
        /// </summary>
        private readonly DateTime MinDateTime = new DateTime();
        /// <summary>
        /// Account lookup keyed by account Id, built from the constructor's list; GetAccount
        /// returns null for ids not present here.
        /// </summary>
        private readonly IDictionary<long, CpmAccount> _accounts;
        private readonly Dictionary<long, CpmPolicyData> _policies;
        private readonly List<CpmBackupEvent> _backups;
        private readonly List<CpmRecoveryEvent> _recoveries;
        /// <summary>
        /// Per-region AWS data keyed by region string; GetBytesCount and GetAmiId look sizes and
        /// instance images up here.
        /// </summary>
        private readonly Dictionary<string, AwsRegionData> _awsRegionsInfo;

        /// <summary>
        /// Phrases matched case-insensitively as substrings of each log line in GetSnapshotLogs; a
        /// line containing any of them is attached to every snapshot's job in a multi-snapshot
        /// backup, whatever ids it mentions.
        /// </summary>
        private List<string> CommonLogMessagesKeyWords = new List<string>
        {
            "Starting.",
            "Backup is",
            "Local Pre snapshot",
            "Post snapshot",
            "Finished",
            "CPM Server identified this backup"
        };

        /// <summary>
        /// Filled only by AddClient while jobs are built, with at most one entry per distinct id or
        /// name.
        /// </summary>
        private readonly List<Client> _clients = new List<Client>();
        /// <summary>
        /// Built once in the constructor and returned as the same list instance by GetVMachines.
        /// </summary>
        private readonly List<VMachine> _vMachines = new List<VMachine>();

        /// <summary>
        /// Ordered lookup table for error log lines: each entry holds an optional proprietary error
        /// code, a pattern that FindErrorByText applies as a case-insensitive regular expression,
        /// and the ErrorSet to assign. Because the search stops at the first match, an entry placed
        /// earlier wins over any later entry that would also match the same text.
        /// </summary>
        static EventMessage[] ProprietaryEventMessages = new EventMessage[]
        {
            new EventMessage(null, @"(.+)Reason: Could not open a connection(.+)", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, @"(.+)com.vmware.vim25.DuplicateName(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("3014", "Insufficient permissions in the host operating system", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Unable to access file since it is locked", ErrorSet.BACKUP_CONFIGURATION_ERROR),
            new EventMessage(null, "Connection failure during the call GetAgentInfo", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "The operation is not allowed in the current state.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "No previous full backup snapshot found", ErrorSet.BACKUP_SOFTWARE_ERROR),

            new EventMessage(null, @"(.+)Timeout(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Cannot complete login due to an incorrect user name or password", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("13", @"You do not have access rights to this file", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Unable to communicate with the remote host, since it is disconnected", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "Failed to initialize the task state", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Unable to quiesce VM for app-consistent job", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "The session is not authenticated", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Cannot read bytes, stream not found", ErrorSet.BACKUP_FILE_IO_ERROR),
            new EventMessage(null, "An error occurred while saving the snapshot: Failed to quiesce the virtual machine", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Connection refused(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "Virtual machine is configured to use a device that prevents the snapshot operation", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "An error occurred while quiescing the virtual machine. See the virtual machine's event log for details.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "RPC call FetchVolumeSnapshotInfo timed out", ErrorSet.BACKUP_TIMEOUT_ERROR),
            new EventMessage(null, "No attribute information available from call to volume-get-iter", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "The VM needs to be powered on", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "VM not found", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)No route to host(.+)connect failed in tcp_connect\(\)", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "Timeout while communicating with the server", ErrorSet.BACKUP_TIMEOUT_ERROR),
            new EventMessage(null, "Wait Task timed out due to inactivity", ErrorSet.BACKUP_TIMEOUT_ERROR),
            new EventMessage(null, "Could not get metadata for writer SqlServerWriter", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Backup up of VMs with physical RDM disks is not supported", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Detected an invalid snapshot configuration.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Unable to quiesce VM using VMware tools for an app-consistent job", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "RPC call GetAgentInfo timed out", ErrorSet.BACKUP_TIMEOUT_ERROR),
            new EventMessage(null, "Database not found on local system: {instance=", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Error in listing agent processes for cohesity_windows_agent in VM(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("21036749815809", "NBD_ERR_DISKLIB", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage("3444563771394", "Inconsistency detected in previous backup, please trigger full backup", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "NBD_ERR_INSUFFICIENT_RESOURCES", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Permission to perform this operation was denied(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Name or service not known(.+)getaddrinfo failed in tcp_connect\(\)", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "Writer MSMQ Writer (MSMQ) returned failure code, state = (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Clone dir failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Writing to vm-config.xml failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "The operation is not allowed in the current state of the host.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Connection failure to (.+) during the call GetAgentInfo", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Failed to find LVM version installed on system.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"(.+)Service Unavailable \(Failed to connect to endpoint:(.+)", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "Unsupported virtual disk (.+) with type: (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "A general system error occurred(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Error while reading data - (.+): RPC call ReadVolume timed out", ErrorSet.BACKUP_FILE_IO_ERROR),
            new EventMessage(null, @"Error while reading data -(.+)File::Initialize\(\) failed in CreateFile : (.+) : The system cannot find the file specified", ErrorSet.BACKUP_FILE_IO_ERROR),
            new EventMessage(null, @"Error in listing agent processes for cohesity_windows_agent in VM(.+)The operation is not allowed in the current state(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Deletion of stale VM snapshot failed with error: A general system error occurred: (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Unknown error", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "No databases found for SQL backup", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "NBD_ERR_NETWORK_CONNECT", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "Cannot connect to the host", ErrorSet.BACKUP_NETWORK_ERROR),
            new EventMessage(null, "An error occurred while saving the snapshot: Exceeded the maximum number of permitted snapshots", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "(.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Writer (.+) returned failure code, state = (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "RPC call QuerySQLBackupsetTable timed out", ErrorSet.BACKUP_TIMEOUT_ERROR),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Cannot find any eligible backup source for this run", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, @"Cannot delete the agent dir (.+) on VM \[item: (.+), type: VirtualMachine\](.+)A general system error occurred: vix error codes = (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Another task is already in progress", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "(.+) creation failed", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Unable to access file snapshot", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "The session is not authenticated", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "VM (.+) \\(\\[item: (.+), type: (.+)\\]\\) is using version (.+) which is not supported.", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Database not found on local system: {instance=(.+), db_id=(.+), create_date=(.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "An entity being protected was not found in the global entity hierarchy", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Insufficient free space for taking VM snapshot on the following datastores:", ErrorSet.BACKUP_SOFTWARE_ERROR),
            new EventMessage(null, "Connection failure to (.+) during the call: (.+)", ErrorSet.BACKUP_SOFTWARE_ERROR),

            new EventMessage("4", "VM with name (.+) already exist under the parent:", ErrorSet.BACKUP_SOFTWARE_ERROR),
        };
        #endregion

        /// <summary>
        /// Stores the inputs as given, except the account list, which is turned into a dictionary;
        /// no events are processed until one of the job-building methods is called.
        /// </summary>
        public CPMAwsBackupJobMapper(List<CpmAccount> accounts,
            Dictionary<long, CpmPolicyData> policies,
            List<CpmBackupEvent> backups,
            List<CpmRecoveryEvent> recoveries,
            Dictionary<string, AwsRegionData> awsRegionsInfo)
        {
            // ToDictionary throws ArgumentException if two accounts share the same Id, so account
            // ids must be unique.
            _accounts = accounts.ToDictionary(a => a.Id);
            _policies = policies;
            _backups = backups;
            _recoveries = recoveries;
            _awsRegionsInfo = awsRegionsInfo;

            _clients = new List<Client>();

            // Every policy target whose ResourceType is "instance" becomes a VMachine, so an
            // instance covered by several policies yields several entries. Because ?? binds more
            // loosely than +, VMKey is the AwsResourceId alone when present, otherwise Id and Name
            // joined: Id 42 with Name "web" gives "42web", while UUID in that case is just "42".
            _vMachines = _policies
                .SelectMany(p => p.Value.Targets)
                .Where(t => t.ResourceType == "instance")
                .Select(m => new VMachine
                {
                    UUID = m.AwsResourceId ?? m.Id.ToString(),
                    VMName = m.Name,
                    VMKey = m.AwsResourceId ?? m.Id.ToString() + m.Name,
                }).ToList();
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by a caller are visible to later
        /// calls.
        /// </summary>
        public List<VMachine> GetVMachines()
        {
            return _vMachines;
        }

        /// <summary>
        /// Only holds clients added by GetBackupJobs or GetInProgressBackupJobs; called before
        /// either of them, it returns an empty list.
        /// </summary>
        public List<Client> GetClients()
        {
            return _clients;
        }
        
        /// <summary>
        /// Builds in-progress records: one per snapshot of each backup event whose status
        /// IsJobCompleted rejects, one per backup event that has no snapshots at all, and one per
        /// recovery event. Durations here are divided by UsecsInMsec, unlike the JobDuration values
        /// in GetBackupJobs.
        /// </summary>
        public List<InProgressBackupJob> GetInProgressBackupJobs()
        {
            var result = new List<InProgressBackupJob>();
            foreach (CpmBackupEvent backupEvent in _backups)
            {
                // Read from the event's logs once and shared by every snapshot record of this
                // event.
                var sched = GetScheduleName(backupEvent);
                var pol = GetPolicy(backupEvent.BackupObject.Policy);
                // The latest log time serves as a fallback end time when a snapshot or backup has
                // none; null when the event has no logs.
                DateTime? logMaxTime = backupEvent.Logs.Count > 0 ? (DateTime?)backupEvent.Logs.Select(l => l.LogTime).Max() : null;

                if (backupEvent.BackupSnapshot.Count > 0)
                {
                    // Prevents two records with the same snapshot id within one event; ids
                    // repeated across different events are not checked here.
                    var added = new HashSet<string>();
                    foreach (BackupSnapshot snapshot in backupEvent.BackupSnapshot)
                    {
                        // Only snapshots not yet finished belong here; finished ones are handled
                        // by GetBackupJobs, and both methods use the same IsJobCompleted test, so
                        // each snapshot ends up in exactly one of the two lists.
                        if (!IsJobCompleted(snapshot.Status))
                        {
                            var id = GetSnapshotId(snapshot);
                            if (!added.Contains(id))
                            {
                                var backupJob = new InProgressBackupJob
                                {
                                    Key = id,
                                    Comment = backupEvent.BackupObject.Description,
                                    Description = backupEvent.BackupObject.Description,
                                };
                                FillGroupData(backupEvent, backupJob, logMaxTime);

                                // Prefers the instance name, then the backed-up resource name,
                                // then the resource id, then the instance id; the same value
                                // becomes the client name.
                                backupJob.TargetName = snapshot.InstanceName ?? snapshot.BackedUpResourceName ?? snapshot.BackedUpResourceId ?? snapshot.InstanceId;
                                backupJob.ClientName = backupJob.TargetName;
                                // The client id is the instance id, or the resource id for
                                // non-instance snapshots; AddClient falls back to the name when
                                // both are blank.
                                AddClient(backupJob.ClientName, snapshot.InstanceId ?? snapshot.BackedUpResourceId);

                                backupJob.ScheduleName = sched;
                                backupJob.PolicyName = snapshot.PolicyName;
                                backupJob.CanonicalType = canonicalType;
                                backupJob.ProprietaryType = GetSnapshotProprietaryType(snapshot.SnapshotType);
                                backupJob.ByteCount = UnknownProtectionJobId;

                                // A policy target matches only on the instance id here; Storage is
                                // preferred over Capacity, both in GiB, so a target with Storage 0
                                // and Capacity 20 gives 20 × GIBSize bytes.
                                if (pol != null && pol.Targets.Any(t => t.AwsResourceId == snapshot.InstanceId))
                                {
                                    var matchingTarget = pol.Targets.First(t => t.AwsResourceId == snapshot.InstanceId);
                                    if (matchingTarget.Storage > 0)
                                    {
                                        backupJob.ByteCount = matchingTarget.Storage * GIBSize;
                                    }
                                    else if (matchingTarget.Capacity > 0)
                                    {
                                        backupJob.ByteCount = matchingTarget.Capacity * GIBSize;
                                    }
                                }

                                // Still the sentinel means no policy target supplied a size, so
                                // the size is looked up in the region data, which may itself
                                // return the sentinel.
                                if (backupJob.ByteCount == UnknownProtectionJobId)
                                {
                                    backupJob.ByteCount = GetBytesCount(snapshot);
                                }

                                backupJob.FileCount = 1;
                                backupJob.StartDateTime = snapshot.StartTime.ToSelrifenDate();
                                // End time falls back from the snapshot end to the latest log time
                                // to the backup's end; without any of them no duration is set.
                                DateTime? endTime = snapshot.EndTime ?? logMaxTime ?? backupEvent.BackupObject.EndTime;
                                if (endTime.HasValue)
                                {
                                    backupJob.BackupDurationSeconds = (endTime.ToSelrifenDate()
                                        - backupJob.StartDateTime) / UsecsInMsec;
                                }

                                // Expiry time takes precedence; deletion time is used only when no
                                // expiry time is present, and the expiration date stays unset when
                                // both are missing.
                                if (snapshot.ExpireTime.HasValue)
                                {
                                    backupJob.ExpirationDate = snapshot.ExpireTime.Value.ToSelrifenDate();
                                }
                                else if (snapshot.DeletionTime.HasValue)
                                {
                                    backupJob.ExpirationDate = snapshot.DeletionTime.Value.ToSelrifenDate();
                                }

                                // The level comes from the backup object, so every snapshot record
                                // of one event shares the same level.
                                Level backupLevel = GetBackupLevel(backupEvent.BackupObject);
                                PopulateLevelInfo(backupJob, backupLevel);

                                result.Add(backupJob);

                                added.Add(backupJob.Key);
                            }
                        }
                    }
                }
                else
                {
                    // creating a job even without snapshots
                    var backupJob = new InProgressBackupJob
                    {
                        Key = backupEvent.BackupObject.Id.ToString(),
                        Comment = backupEvent.BackupObject.Description,
                        Description = backupEvent.BackupObject.Description,
                    };
                    FillGroupData(backupEvent, backupJob, logMaxTime);

                    // Without a snapshot there is no snapshot type to map, so the proprietary type
                    // falls back to the canonical type.
                    backupJob.CanonicalType = canonicalType;
                    backupJob.ProprietaryType = canonicalType;

                    backupJob.TargetName = backupEvent.BackupObject.Name;
                    backupJob.ClientName = backupJob.TargetName;
                    // The backup name serves as both client name and client id.
                    AddClient(backupJob.ClientName, backupJob.ClientName);
                    backupJob.ScheduleName = sched;
                    // "n/a" when the policy is unknown or has no Policy object.
                    backupJob.PolicyName = pol?.Policy?.Name ?? "n/a";
                    backupJob.ByteCount = UnknownProtectionJobId;
                    backupJob.FileCount = 1;
                    backupJob.StartDateTime = backupEvent.BackupObject.StartTime.ToSelrifenDate();

                    // With no snapshot end time, the latest log time is preferred over the
                    // backup's own end time.
                    DateTime? endTime = logMaxTime ?? backupEvent.BackupObject.EndTime;
                    if (endTime.HasValue)
                    {
                        backupJob.BackupDurationSeconds = (endTime.ToSelrifenDate()
                            - backupJob.StartDateTime) / UsecsInMsec;
                    }

                    Level backupLevel = GetBackupLevel(backupEvent.BackupObject);
                    PopulateLevelInfo(backupJob, backupLevel);

                    result.Add(backupJob);
                }
            }

            // Every recovery event becomes an in-progress record regardless of its state, with the
            // fixed restore level.
            foreach (CpmRecoveryEvent recoveryEvent in _recoveries)
            {
                var backupJob = new InProgressBackupJob
                {
                    Key = recoveryEvent.RecoveryObject.Id.ToString(),
                    Description = recoveryEvent.RecoveryObject.Name,
                };
                // Latest log time, or null when the recovery has no logs; it is the only end time
                // used for this record's durations.
                DateTime? logMaxTime = recoveryEvent.Logs.Count > 0 ? (DateTime?)recoveryEvent.Logs.Select(l => l.LogTime).Max() : null;

                var pol = GetPolicy(recoveryEvent.RecoveryObject.Policy);

                FillGroupData(recoveryEvent, backupJob, logMaxTime);

                backupJob.CanonicalType = canonicalType;
                backupJob.ProprietaryType = GetRecoveryProprietaryType(recoveryEvent.RecoveryObject.RecoveryType);

                // The raw RecoveredResourceIds string is used unchanged, so a recovery of several
                // resources gets that whole list as its target and client name.
                backupJob.TargetName = recoveryEvent.RecoveryObject.RecoveredResourceIds;
                backupJob.ClientName = backupJob.TargetName;
                AddClient(recoveryEvent.RecoveryObject.RecoveredResourceIds, recoveryEvent.RecoveryObject.RecoveredResourceIds);

                backupJob.PolicyName = pol?.Policy?.Name;
                // The policy name doubles as the schedule name for recoveries; both are null when
                // the policy is not found.
                backupJob.ScheduleName = backupJob.PolicyName;
                backupJob.ByteCount = UnknownProtectionJobId;
                backupJob.FileCount = 1;

                // Recoveries always get level code 100 with the restore label, bypassing
                // GetBackupLevel.
                var newLevel = new Level
                {
                    LevelCode = 100,
                    CanonicalName = RestoreLevel,
                    LevelName = RestoreLevel
                };
                backupJob.CanonicalLevel = newLevel.CanonicalName;
                backupJob.LevelCode = newLevel.LevelCode;
                backupJob.ProprietaryLevel = newLevel.LevelName;

                // Start comes from the recovery's BackupTime, while FillGroupData uses
                // RecoveryTime for the group start; a duration is set only when logs exist.
                backupJob.StartDateTime = recoveryEvent.RecoveryObject.BackupTime.ToSelrifenDate();
                if (logMaxTime.HasValue)
                {
                    backupJob.BackupDurationSeconds = (logMaxTime.ToSelrifenDate()
                        - backupJob.StartDateTime) / UsecsInMsec;
                }

                result.Add(backupJob);
            }

            return result;
        }

        /// <summary>
        /// Builds finished records: one per completed snapshot (deduplicated per event by snapshot
        /// id), one per backup event without snapshots, and one per recovery event, each carrying
        /// its classified log lines as BackupEvent entries. Keys duplicated across the whole result
        /// are renamed at the end.
        /// </summary>
        public List<BackupJob> GetBackupJobs()
        {
            var result = new List<BackupJob>();
            // Maps from instance id to instance name and from resource id to resource name,
            // gathered over all snapshots of all events, so a snapshot lacking a name can borrow
            // one seen on another snapshot.
            Dictionary<string, string> InstancesDict = new Dictionary<string, string>();
            Dictionary<string, string> BackupResourcesDict = new Dictionary<string, string>();

            var snapshots = _backups.SelectMany(b => b.BackupSnapshot)
                .ToList();

            // Only entries with both id and name are kept; when the same id appears with different
            // names, the last snapshot processed wins.
            snapshots.Where(bs => !string.IsNullOrEmpty(bs.InstanceId) && !string.IsNullOrEmpty(bs.InstanceName)).ForEach(bs => { InstancesDict[bs.InstanceId] = bs.InstanceName; });
            snapshots.Where(bs => !string.IsNullOrEmpty(bs.BackedUpResourceId) && !string.IsNullOrEmpty(bs.BackedUpResourceName)).ForEach(bs => { BackupResourcesDict[bs.BackedUpResourceId] = bs.BackedUpResourceName; });

            foreach (CpmBackupEvent backupEvent in _backups)
            {
                var sched = GetScheduleName(backupEvent);
                var pol = GetPolicy(backupEvent.BackupObject.Policy);
                // Latest log time of the event, or null when it has no logs.
                DateTime? logMaxTime = backupEvent.Logs.Any()
                    ? (DateTime?)backupEvent.Logs.Select(l => l.LogTime).Max()
                    : null;
                if (backupEvent.BackupSnapshot.Any())
                {
                    var added = new HashSet<string>();
                    foreach (BackupSnapshot snapshot in backupEvent.BackupSnapshot)
                    {
                        // The opposite filter of GetInProgressBackupJobs, so a snapshot with a
                        // null or pending status is skipped here.
                        if (IsJobCompleted(snapshot.Status))
                        {
                            var id = GetSnapshotId(snapshot);
                            if (!added.Contains(id))
                            {
                                var backupJob = new BackupJob
                                {
                                    Key = id,
                                    Comment = backupEvent.BackupObject.Description,
                                    Description = backupEvent.BackupObject.Description
                                };
                                // The group name is the snapshot's own account name when set,
                                // otherwise the account name recorded on the snapshot.
                                FillGroupData(backupEvent, backupJob, logMaxTime, snapshot.SnapshotAccountName ?? snapshot.AccountName);

                                // Unlike the in-progress chain, the instance id is tried before
                                // the resource name. If the chosen value is an id known in either
                                // dictionary it is replaced by the matching name: a snapshot with
                                // InstanceName null and InstanceId "i-1", where another snapshot
                                // maps "i-1" to "web", gets "web".
                                var tgtName = snapshot.InstanceName ?? snapshot.InstanceId ?? snapshot.BackedUpResourceName ?? snapshot.BackedUpResourceId;
                                if (InstancesDict.ContainsKey(tgtName))
                                    tgtName = InstancesDict[tgtName];
                                else if (BackupResourcesDict.ContainsKey(tgtName))
                                    tgtName = BackupResourcesDict[tgtName];
                                backupJob.ClientName = tgtName;
                                backupJob.TargetName = tgtName;

                                AddClient(backupJob.ClientName, snapshot.InstanceId ?? snapshot.BackedUpResourceId);
                                backupJob.ScheduleName = sched;
                                backupJob.PolicyName = snapshot.PolicyName;
                                backupJob.CanonicalType = canonicalType;
                                backupJob.ProprietaryType = GetSnapshotProprietaryType(snapshot.SnapshotType);
                                backupJob.ByteCount = UnknownProtectionJobId;

                                // Matches a policy target on either the instance id or the
                                // backed-up resource id; BytesProtected is set only when the size
                                // comes from a policy target, not from the region-data fallback
                                // below.
                                if (pol != null && pol.Targets.Any(t => t.AwsResourceId == snapshot.InstanceId || t.AwsResourceId == snapshot.BackedUpResourceId))
                                {
                                    var matchingTarget = pol.Targets.First(t => t.AwsResourceId == snapshot.InstanceId || t.AwsResourceId == snapshot.BackedUpResourceId);
                                    if (matchingTarget.Storage > 0)
                                    {
                                        backupJob.ByteCount = matchingTarget.Storage * GIBSize;
                                        backupJob.BytesProtected = backupJob.ByteCount;
                                    }
                                    else if (matchingTarget.Capacity > 0)
                                    {
                                        backupJob.ByteCount = matchingTarget.Capacity * GIBSize;
                                        backupJob.BytesProtected = backupJob.ByteCount;
                                    }
                                }

                                if (backupJob.ByteCount == UnknownProtectionJobId)
                                {
                                    backupJob.ByteCount = GetBytesCount(snapshot);
                                }

                                backupJob.FileCount = 1;
                                // An unset snapshot start (equal to MinDateTime) falls back to the
                                // backup's start.
                                var startTime = snapshot.StartTime == MinDateTime ? backupEvent.BackupObject.StartTime : snapshot.StartTime;
                                var endTime = snapshot.EndTime ?? logMaxTime ?? backupEvent.BackupObject.EndTime;

                                // A missing or earlier end is clamped to the start so the duration
                                // is never negative: start 10:00 with end 09:58 gives a duration
                                // of 0.
                                if (!endTime.HasValue || endTime < startTime)
                                {
                                    endTime = startTime;
                                }

                                backupJob.StartDate = startTime.ToSelrifenDate();
                                // JobDuration is the plain difference of the converted dates, with
                                // no division by UsecsInMsec.
                                backupJob.JobDuration = endTime.ToSelrifenDate() - backupJob.StartDate;

                                if (snapshot.ExpireTime.HasValue)
                                {
                                    backupJob.ExpirationDate = snapshot.ExpireTime.Value.ToSelrifenDate();
                                }
                                else if (snapshot.DeletionTime.HasValue)
                                {
                                    backupJob.ExpirationDate = snapshot.DeletionTime.Value.ToSelrifenDate();
                                }

                                Level backupLevel = GetBackupLevel(backupEvent.BackupObject);
                                PopulateLevelInfo(backupJob, backupLevel);

                                // With a single snapshot the whole event log belongs to that job;
                                // with several, each job gets only the lines that fall in its time
                                // window and mention its ids or a common keyword.
                                if (backupEvent.BackupSnapshot.Count == 1)
                                {
                                    //errors from all snapshots can be added to same job
                                    backupJob.BackupEvent.AddRange(PopulateLogs(backupEvent.Logs));
                                }
                                else
                                {
                                    // One minute is added to the end so log lines written just
                                    // after the snapshot's end still fall inside its window; after
                                    // the clamp above endTime always has a value here.
                                    var endDateTime = endTime?.AddMinutes(1);
                                    backupJob.BackupEvent.AddRange(
                                        PopulateLogs(GetSnapshotLogs(backupEvent.Logs, snapshot, startTime, endDateTime)));
                                }

                                result.Add(backupJob);

                                added.Add(backupJob.Key);
                            }
                        }
                    }
                }
                else
                {
                    // creating a job even without snapshots
                    var accountName = GetAccount(backupEvent.BackupObject.Account)?.Name;

                    var backupJob = new BackupJob
                    {
                        Key = backupEvent.BackupObject.Id.ToString(),
                        Comment = backupEvent.BackupObject.Description,
                        Description = backupEvent.BackupObject.Description
                    };
                    // No snapshot carries an account name here, so it comes from the backup's
                    // account via GetAccount, and is null when the account is unknown.
                    FillGroupData(backupEvent, backupJob, logMaxTime, accountName);

                    backupJob.CanonicalType = canonicalType;
                    backupJob.ProprietaryType = canonicalType;

                    backupJob.TargetName = backupEvent.BackupObject.Name;
                    backupJob.ClientName = backupJob.TargetName;
                    // The backup name serves as both client name and client id.
                    AddClient(backupJob.ClientName, backupJob.ClientName);
                    backupJob.ScheduleName = sched;
                    backupJob.PolicyName = pol?.Policy?.Name;
                    backupJob.ByteCount = UnknownProtectionJobId;
                    backupJob.FileCount = 1;
                    backupJob.StartDate = backupEvent.BackupObject.StartTime.ToSelrifenDate();
                    // The duration is left unset when neither logs nor the backup supply an end
                    // time.
                    DateTime? endTime = logMaxTime ?? backupEvent.BackupObject.EndTime;
                    if (endTime.HasValue)
                    {
                        backupJob.JobDuration = endTime.ToSelrifenDate() - backupJob.StartDate;
                    }

                    Level backupLevel = GetBackupLevel(backupEvent.BackupObject);
                    PopulateLevelInfo(backupJob, backupLevel);
                    // All logs of the event go to this single record.
                    backupJob.BackupEvent.AddRange(PopulateLogs(backupEvent.Logs));

                    result.Add(backupJob);
                }
            }

            // Every recovery event becomes a finished record with the fixed restore level, its
            // size looked up by the first recovered resource id.
            foreach (CpmRecoveryEvent recoveryEvent in _recoveries)
            {
                var backupJob = new BackupJob
                {
                    Key = recoveryEvent.RecoveryObject.Id.ToString(),
                    Description = recoveryEvent.RecoveryObject.Name,
                };
                DateTime? logMaxTime = recoveryEvent.Logs.Count > 0 ? (DateTime?)recoveryEvent.Logs.Select(l => l.LogTime).Max() : null;

                var accountName = GetAccount(recoveryEvent.RecoveryObject.Account)?.Name;
                var pol = GetPolicy(recoveryEvent.RecoveryObject.Policy);

                // Takes the first comma-separated entry and then its first space-separated word:
                // "i-123 web,i-456" gives "i-123". It stays empty when RecoveredResourceIds is
                // blank, and an empty id then matches no policy target that has an id.
                var resourceId = "";
                if (!string.IsNullOrWhiteSpace(recoveryEvent.RecoveryObject.RecoveredResourceIds))
                {
                    var ids = recoveryEvent.RecoveryObject.RecoveredResourceIds.Split(',');
                    if (ids.Length > 0)
                    {
                        resourceId = ids[0].Split(' ').First();
                    }
                }

                FillGroupData(recoveryEvent, backupJob, logMaxTime, accountName);

                backupJob.CanonicalType = canonicalType;
                backupJob.ProprietaryType = GetRecoveryProprietaryType(recoveryEvent.RecoveryObject.RecoveryType);

                backupJob.TargetName = recoveryEvent.RecoveryObject.RecoveredResourceIds;
                backupJob.ClientName = backupJob.TargetName;
                AddClient(recoveryEvent.RecoveryObject.RecoveredResourceIds, recoveryEvent.RecoveryObject.RecoveredResourceIds);

                backupJob.PolicyName = pol?.Policy?.Name;
                backupJob.ScheduleName = backupJob.PolicyName;
                backupJob.FileCount = 1;
                backupJob.ByteCount = UnknownProtectionJobId;

                // Same Storage-then-Capacity rule as for snapshots, matched on the parsed first
                // resource id.
                if (pol != null && pol.Targets.Any(t => t.AwsResourceId == resourceId))
                {
                    var matchingTarget = pol.Targets.First(t => t.AwsResourceId == resourceId);
                    if (matchingTarget.Storage > 0)
                    {
                        backupJob.ByteCount = matchingTarget.Storage * GIBSize;
                        backupJob.BytesProtected = backupJob.ByteCount;
                    }
                    else if (matchingTarget.Capacity > 0)
                    {
                        backupJob.ByteCount = matchingTarget.Capacity * GIBSize;
                        backupJob.BytesProtected = backupJob.ByteCount;
                    }
                }

                // The recovery has no region, so the fallback searches every region for the
                // resource id according to the recovery type.
                if (backupJob.ByteCount == UnknownProtectionJobId)
                {
                    backupJob.ByteCount = GetBytesCount(resourceId, recoveryEvent.RecoveryObject.RecoveryType);
                }

                var newLevel = new Level
                {
                    LevelCode = 100,
                    CanonicalName = RestoreLevel,
                    LevelName = RestoreLevel
                };
                backupJob.CanonicalLevel = newLevel.CanonicalName;
                backupJob.LevelCode = newLevel.LevelCode;
                backupJob.LevelName = newLevel.LevelName;

                // Start comes from BackupTime; without logs the end falls back to the same
                // BackupTime, giving a duration of 0.
                backupJob.StartDate = recoveryEvent.RecoveryObject.BackupTime.ToSelrifenDate();
                DateTime? endTime = logMaxTime ?? recoveryEvent.RecoveryObject.BackupTime;
                backupJob.JobDuration = endTime.ToSelrifenDate() - backupJob.StartDate;
                backupJob.BackupEvent.AddRange(PopulateLogs(recoveryEvent.Logs));

                result.Add(backupJob);
            }

            // Runs after all records exist so collisions between snapshot ids, backup ids and
            // recovery ids across events are all caught.
            UpdateDuplicateJobKeys(result);
            return result;
        }
        /// <summary>
        /// Appends a 1-based suffix to every record whose key occurs more than once, in list order:
        /// two records keyed "snap-1" become "snap-1_1" and "snap-1_2". Unique keys are left
        /// unchanged, and the renamed keys are not checked again against existing keys.
        /// </summary>
        private static void UpdateDuplicateJobKeys(List<BackupJob> result)
        {
            Dictionary<string, List<BackupJob>> badJobs = result
                .GroupBy(j => j.Key)
                .Where(j => j.Count() > 1)
                .ToDictionary(j => j.Key, j => j.ToList());
            if (badJobs.Count > 0)
            {
                // Logs only the number of distinct duplicated keys, not the number of records
                // renamed.
                Logger.LogDomWarn($"Found job duplicates: {badJobs.Count}");
                foreach (KeyValuePair<string, List<BackupJob>> job in badJobs)
                {
                    for (int i = 0; i < job.Value.Count; i++)
                    {
                        job.Value[i].Key = $"{job.Value[i].Key}_{i + 1}";
                    }
                }
            }
        }

        /// <summary>
        /// Registers a client once: a blank id is replaced by the name, and the client is skipped
        /// if any existing client already has the same id or the same name. After AddClient("web",
        /// "i-1"), a later AddClient("web", "i-2") adds nothing.
        /// </summary>
        private void AddClient(string name, string id)
        {
            if (string.IsNullOrWhiteSpace(id))
            {
                id = name;
            }
            if (!_clients.Any(c => c.Vm_Uuid == id || c.ClientName == name))
            {
                _clients.Add(new Client
                {
                    ClientName = name,
                    Vm_Uuid = id
                });
            }
        }

        /// <summary>
        /// Maps each listed recovery type to a fixed display label; any other value falls back to
        /// the canonical type.
        /// </summary>
        private string GetRecoveryProprietaryType(RecoveryTypes recType)
        {
            switch (recType)
            {
                case RecoveryTypes.I:
                    return "Instance";
                case RecoveryTypes.V:
                    return "Volume";
                case RecoveryTypes.R:
                    return "RDS Database";
                case RecoveryTypes.A:
                    return "RDS Cluster";
                case RecoveryTypes.C:
                    return "Redshift Cluster";
                case RecoveryTypes.D:
                    return "DynamoDB Table";
                case RecoveryTypes.E:
                    return "EFS";
                default:
                    return canonicalType;
            }
        }

        /// <summary>
        /// Maps each snapshot type, including its copy variant, to a fixed display label; na and
        /// any unlisted value fall back to the canonical type.
        /// </summary>
        private string GetSnapshotProprietaryType(CpmSnapshotType snapshotType)
        {
            switch (snapshotType)
            {
                case CpmSnapshotType.ebs:
                    return "EBS";
                case CpmSnapshotType.ebs_copy:
                    return "EBS Copy";
                case CpmSnapshotType.rds:
                    return "RDS Database";
                case CpmSnapshotType.rds_copy:
                    return "RDS Database Copy";
                case CpmSnapshotType.redshift:
                    return "Redshift Cluster";
                case CpmSnapshotType.redshift_copy:
                    return "Redshift Cluster Copy";
                case CpmSnapshotType.efs:
                    return "EFS";
                case CpmSnapshotType.efs_copy:
                    return "EFS Copy";
                case CpmSnapshotType.dynamodb:
                    return "DynamoDB Table";
                case CpmSnapshotType.dynamodb_copy:
                    return "DynamoDB Table Copy";
                case CpmSnapshotType.ec2:
                    return "EC2";
                case CpmSnapshotType.ec2_copy:
                    return "EC2 Copy";
                case CpmSnapshotType.single_ami:
                    return "Single AMI";
                case CpmSnapshotType.single_ami_copy:
                    return "Single AMI Copy";
                case CpmSnapshotType.only_ami:
                    return "Only AMI";
                case CpmSnapshotType.only_ami_copy:
                    return "Only AMI Copy";
                case CpmSnapshotType.s3_backup:
                    return "S3 Backup";
                case CpmSnapshotType.s3_backup_copy:
                    return "S3 Backup Copy";
                case CpmSnapshotType.na:
                default:
                    return canonicalType;
            }
        }

        /// <summary>
        /// Looks up the image id of the snapshot's instance in its region's instance data; returns
        /// an empty string when the instance id is blank or the region or instance is not found.
        /// </summary>
        private string GetAmiId(BackupSnapshot snapshot)
        {
            if (!string.IsNullOrWhiteSpace(snapshot.InstanceId)
                && _awsRegionsInfo.ContainsKey(snapshot.Region))
            {
                var regionData = _awsRegionsInfo[snapshot.Region];
                if (regionData.Instances.ContainsKey(snapshot.InstanceId))
                {
                    return regionData.Instances[snapshot.InstanceId].ImageId;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Finds the size of a snapshot's data in the region data of the snapshot's region,
        /// choosing the table by snapshot type; returns the -1 sentinel when the region or entry is
        /// missing.
        /// </summary>
        private long GetBytesCount(BackupSnapshot snapshot)
        {
            var resourceId = GetSnapshotId(snapshot);
            if (_awsRegionsInfo.ContainsKey(snapshot.Region))
            {
                var regionData = _awsRegionsInfo[snapshot.Region];
                switch (snapshot.SnapshotType)
                {
                    case CpmSnapshotType.efs:
                    case CpmSnapshotType.efs_copy:
                        // EFS sizes are keyed by the backed-up file system id rather than the
                        // snapshot id, and a null FileSystemSize also yields the sentinel.
                        if (regionData.EfsDescriptions.ContainsKey(snapshot.BackedUpResourceId))
                        {
                            return regionData.EfsDescriptions[snapshot.BackedUpResourceId].FileSystemSize ?? UnknownProtectionJobId;
                        }
                        break;
                    case CpmSnapshotType.rds:
                    case CpmSnapshotType.rds_copy:
                        if (regionData.RdsSnapshots.ContainsKey(resourceId))
                        {
                            // RDS storage is given in GiB, so it is scaled to bytes; DynamoDB
                            // backup sizes below are already in bytes and used as they are.
                            return regionData.RdsSnapshots[resourceId].AllocatedStorage * GIBSize;
                        }
                        break;
                    // Only dynamodb is listed, so a dynamodb_copy snapshot is looked up in the
                    // general snapshot table by the default branch.
                    case CpmSnapshotType.dynamodb:
                        if (regionData.DynamoDbBackups.ContainsKey(resourceId))
                        {
                            return regionData.DynamoDbBackups[resourceId].BackupSizeBytes;
                        }
                        break;
                    default:
                        // Covers EBS, EC2, AMI, S3 and the other types: the snapshot id is looked
                        // up in the region's snapshot table and its VolumeSize, in GiB, is scaled
                        // to bytes.
                        if (regionData.Snapshots.ContainsKey(resourceId ?? snapshot.BackedUpResourceId ?? ""))
                        {
                            return regionData.Snapshots[resourceId ?? snapshot.BackedUpResourceId ?? ""].VolumeSize * GIBSize;
                        }
                        break;
                }
            }

            return UnknownProtectionJobId;
        }

        /// <summary>
        /// Looks up a recovered resource's size by recovery type across all regions; returns the -1
        /// sentinel when no region holds the id.
        /// </summary>
        private long GetBytesCount(string resourceId, RecoveryTypes rectype)
        {
            // The first region that contains the id returns at once, so with the same id in
            // several regions the result follows the dictionary's enumeration order.
            foreach (var regionData in _awsRegionsInfo)
            {
                var AwsRegion = regionData.Value;
                switch (rectype)
                {
                    case RecoveryTypes.E:
                        if (AwsRegion.EfsDescriptions.ContainsKey(resourceId))
                        {
                            return AwsRegion.EfsDescriptions[resourceId].FileSystemSize ?? UnknownProtectionJobId;
                        }
                        break;
                    case RecoveryTypes.R:
                    // Both RDS recovery types look in the RDS snapshot table.
                    case RecoveryTypes.A:
                        if (AwsRegion.RdsSnapshots.ContainsKey(resourceId))
                        {
                            return AwsRegion.RdsSnapshots[resourceId].AllocatedStorage * GIBSize;
                        }
                        break;
                    case RecoveryTypes.D:
                        if (AwsRegion.DynamoDbBackups.ContainsKey(resourceId))
                        {
                            return AwsRegion.DynamoDbBackups[resourceId].BackupSizeBytes;
                        }
                        break;
                    default:
                        if (AwsRegion.Snapshots.ContainsKey(resourceId))
                        {
                            return AwsRegion.Snapshots[resourceId].VolumeSize * GIBSize;
                        }
                        break;
                }
            }

            return UnknownProtectionJobId;
        }

        /// <summary>
        /// Uses the CPM snapshot id unless it is blank or "NO ID" in any letter case, in which case
        /// the snapshot record's numeric Id is used as text; the result keys job records and size
        /// lookups.
        /// </summary>
        private string GetSnapshotId(BackupSnapshot snapshot)
        {
            if (string.IsNullOrWhiteSpace(snapshot.SnapshotId)
                || string.Equals(snapshot.SnapshotId, "NO ID", StringComparison.OrdinalIgnoreCase))
            {
                return snapshot.Id.ToString();
            }

            return snapshot.SnapshotId;
        }

        /// <summary>
        /// Selects log lines whose time lies within [operationStartTime, operationEndTime] and
        /// whose text contains the snapshot's image id, resource id, snapshot id or instance AMI,
        /// or one of the common keywords. A null operationEndTime makes the upper comparison false,
        /// so no line would match.
        /// </summary>
        private List<CpmLog> GetSnapshotLogs(List<CpmLog> backupEventlogs, BackupSnapshot snapshot, DateTime operationStartTime, DateTime? operationEndTime)
        {
            var ami = GetAmiId(snapshot);
            var snapshotId = GetSnapshotId(snapshot);

            // The id matches use ordinary case-sensitive Contains, while keyword matching
            // lower-cases both sides.
            return backupEventlogs.Where(x => x.LogTime >= operationStartTime && x.LogTime <= operationEndTime
                                             && ((!string.IsNullOrEmpty(snapshot.AwsImageId) && x.Log.Contains(snapshot.AwsImageId))
                                                 || (!string.IsNullOrEmpty(snapshot.BackedUpResourceId) && x.Log.Contains(snapshot.BackedUpResourceId))
                                                 || (!string.IsNullOrEmpty(snapshotId) && x.Log.Contains(snapshotId))
                                                 || (!string.IsNullOrEmpty(ami) && x.Log.Contains(ami))
                                                 || CommonLogMessagesKeyWords.Any(y => x.Log.ToLower().Contains(y.ToLower())))).ToList();
        }

        /// <summary>
        /// Turns each log line into a BackupEvent, in input order, with its text and converted
        /// time; only lines of type E or F get an error classification.
        /// </summary>
        private List<BackupEvent> PopulateLogs(List<CpmLog> logs)
        {
            var result = new List<BackupEvent>();
            foreach (CpmLog log in logs)
            {
                var evt = new BackupEvent
                {
                    MessageText = log.Log,
                    EventDate = log.LogTime.ToSelrifenDate(),
                    ErrorSet = 0
                };
                // Lines of any other type keep ErrorSet 0 and ErrorCount 0.
                if (log.LogType == CpmLogStatus.E || log.LogType == CpmLogStatus.F)
                {
                    var err = FindErrorByText(evt.MessageText);
                    // An E or F line that matches no table pattern still counts as an error and
                    // gets BACKUP_SOFTWARE_ERROR.
                    if (err == null)
                    {
                        switch (log.LogType)
                        {
                            case CpmLogStatus.E:
                                evt.ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR;
                                break;
                            case CpmLogStatus.F:
                                evt.ErrorSet = (long)ErrorSet.BACKUP_SOFTWARE_ERROR;
                                break;
                        }
                    }
                    else
                    {
                        // The proprietary code is wrapped in brackets when the matched entry has
                        // one, so code "13" becomes "[13]".
                        if (!string.IsNullOrEmpty(err.ErrorCode)) evt.ProprietaryErrorCode = "[" + err.ErrorCode + "]";
                        evt.ErrorSet = (long)err.ErrorSet;
                    }
                }
                // Marks each classified line as a single error, so that summing ErrorCount over a
                // job counts its error lines.
                if (evt.ErrorSet != 0) evt.ErrorCount = 1;

                result.Add(evt);
            }

            return result;
        }

        /// <summary>
        /// Copies a level into a finished job, where the level name goes to LevelName.
        /// </summary>
        private static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }
        /// <summary>
        /// Same as above for an in-progress job, where the level name goes to ProprietaryLevel
        /// instead.
        /// </summary>
        private static void PopulateLevelInfo(InProgressBackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.ProprietaryLevel = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// Checks in a fixed order and returns at the first hit: status M first, then
        /// IsRecoverable, then IsFreezerItem, otherwise the default level. A backup that is both
        /// recoverable and a freezer item therefore gets the recoverable level, and every case uses
        /// the Full canonical level.
        /// </summary>
        private static Level GetBackupLevel(Backup backup)
        {
            if (backup.Status == BackupStatuses.M)
            {
                return new Level
                {
                    LevelCode = (long)LogicalLevel.Copy,
                    CanonicalName = Managed.Level.Full,
                    LevelName = ArchiveLevel
                };
            }

            if (backup.IsRecoverable)
            {
                return new Level
                {
                    LevelCode = (long)LogicalLevel.WriteProc,
                    CanonicalName = Managed.Level.Full,
                    LevelName = ArchiveRecoverableLevel
                };
            }

            if (backup.IsFreezerItem)
            {
                return new Level
                {
                    LevelCode = (long)LogicalLevel.Synthetic,
                    CanonicalName = Managed.Level.Full,
                    LevelName = ArchiveFreezerLevel
                };
            }

            return new Level
            {
                LevelCode = (long)LogicalLevel.Default,
                CanonicalName = Managed.Level.Full,
                LevelName = Managed.Level.Full
            };
        }

        /// <summary>
        /// Returns the text after the prefix in the first log line that starts with it, for example
        /// "Starting. Fired by schedule: Daily" gives "Daily"; "n/a" when no line starts with the
        /// prefix or there is no backup object.
        /// </summary>
        private string GetScheduleName(CpmBackupEvent backupEvent)
        {
            const string prefix = "Starting. Fired by schedule: ";

            if (backupEvent.BackupObject != null)
                foreach (CpmLog log in backupEvent.Logs)
                    if (log.Log.StartsWith(prefix))
                        return log.Log.Substring(prefix.Length);

            return "n/a";
        }

        private bool IsJobCompleted(BackupStatuses status)
        {
            switch (status)
            {
                case BackupStatuses.I:
                    return false;

                case BackupStatuses.A:
                    return true;
                case BackupStatuses.S:
                    return true;
                case BackupStatuses.F:
                case BackupStatuses.D:
                    return true;
                case BackupStatuses.M:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Decides completion from a snapshot status: N and P count as not completed, the eight
        /// listed statuses count as completed, and null or any unlisted value counts as not
        /// completed, which sends such snapshots to the in-progress list.
        /// </summary>
        private bool IsJobCompleted(BackupSnapshotStatuses? status)
        {
            switch (status)
            {
                case BackupSnapshotStatuses.N:
                case BackupSnapshotStatuses.P:
                    return false;

                case BackupSnapshotStatuses.B:
                case BackupSnapshotStatuses.A:
                case BackupSnapshotStatuses.S:
                case BackupSnapshotStatuses.D:
                case BackupSnapshotStatuses.F:
                case BackupSnapshotStatuses.M:
                case BackupSnapshotStatuses.C:
                case BackupSnapshotStatuses.U:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the account with this Id, or null when it is not in the dictionary.
        /// </summary>
        private CpmAccount GetAccount(long accountId)
        {
            if (_accounts.ContainsKey(accountId))
                return _accounts[accountId];

            return null;
        }

        /// <summary>
        /// Returns the policy data for this id, or null when the policy is not in the dictionary.
        /// </summary>
        private CpmPolicyData GetPolicy(long policyId)
        {
            if (_policies.ContainsKey(policyId))
                return _policies[policyId];

            return null;
        }

        /// <summary>
        /// Uses the backup's description when it is not blank, otherwise builds one from name and
        /// id, for example "Backup: Nightly (17)".
        /// </summary>
        private static string GetBackupJobDescription(Backup backup)
        {
            if (!string.IsNullOrWhiteSpace(backup.Description))
                return backup.Description;

            return "Backup: " + backup.Name + " (" + backup.Id + ")";
        }

        /// <summary>
        /// Sets the group start from the backup's start and the group duration as end minus start,
        /// the end being the latest log time or else the backup's end time. The duration stays
        /// unset when neither exists. The group name is the account name passed in.
        /// </summary>
        private static void FillGroupData(CpmBackupEvent backupEvent, BackupJob backupJob, DateTime? logMaxTime, string accountName)
        {
            DateTime? endTime = logMaxTime ?? backupEvent.BackupObject.EndTime;

            backupJob.GroupDate = backupEvent.BackupObject.StartTime.ToSelrifenDate();
            if (endTime != null)
                backupJob.GroupDuration = ((DateTime)endTime).ToSelrifenDate() - (long)backupJob.GroupDate;
            backupJob.GroupName = accountName;
        }

        /// <summary>
        /// For recoveries, both the group start and the fallback end come from RecoveryTime, so
        /// without logs the group duration is 0.
        /// </summary>
        private void FillGroupData(CpmRecoveryEvent recoveryEvent, BackupJob backupJob, DateTime? logMaxTime, string accountName)
        {
            DateTime? endTime = logMaxTime ?? recoveryEvent.RecoveryObject.RecoveryTime;

            backupJob.GroupDate = recoveryEvent.RecoveryObject.RecoveryTime.ToSelrifenDate();
            if (endTime != null)
                backupJob.GroupDuration = ((DateTime)endTime).ToSelrifenDate() - (long)backupJob.GroupDate;
            backupJob.GroupName = accountName;
        }

        /// <summary>
        /// Only the latest log time counts as the end here, so without logs no group duration is
        /// set; no group name is assigned for in-progress recoveries.
        /// </summary>
        private void FillGroupData(CpmRecoveryEvent recoveryEvent, InProgressBackupJob backupJob, DateTime? logMaxTime)
        {
            DateTime? endTime = logMaxTime;

            backupJob.GroupDateTime = recoveryEvent.RecoveryObject.RecoveryTime.ToSelrifenDate();
            if (endTime != null)
                backupJob.GroupDuration = ((DateTime)endTime).ToSelrifenDate() - (long)backupJob.GroupDateTime;
        }

        /// <summary>
        /// Same timing rules as the finished-job version for backups, but no group name is assigned
        /// to in-progress jobs.
        /// </summary>
        private static void FillGroupData(CpmBackupEvent backupEvent, InProgressBackupJob inProgressBackupJob, DateTime? logMaxTime)
        {
            DateTime? endTime = logMaxTime ?? backupEvent.BackupObject.EndTime;

            inProgressBackupJob.GroupDateTime = backupEvent.BackupObject.StartTime.ToSelrifenDate();
            if (endTime != null)
                inProgressBackupJob.GroupDuration = ((DateTime)endTime).ToSelrifenDate() - (long)inProgressBackupJob.GroupDateTime;
        }

        /// <summary>
        /// Returns the first table entry whose error code equals the given code ignoring case, or
        /// null when none does.
        /// </summary>
        private static EventMessage FindErrorByCode(string code)
        {
            return ProprietaryEventMessages.FirstOrDefault(pem => code.Equals(pem.ErrorCode, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Returns the first table entry whose pattern matches anywhere in the text, or null for
        /// blank text or no match; entries without a pattern are skipped.
        /// </summary>
        private static EventMessage FindErrorByText(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;

            // Scanning stops at the first match, so the position of an entry in
            // ProprietaryEventMessages decides which ErrorSet a line receives when several
            // patterns fit.
            foreach (EventMessage pem in ProprietaryEventMessages) //search by text sequentially in order of proprietary message collection
            {
                if (pem.ErrorSearchText != null)
                {
                    // The pattern is compiled on every call, and matching is unanchored and
                    // case-insensitive, so characters such as '.', '(' and '+' in a plain-looking
                    // phrase keep their regex meaning.
                    if (new Regex(pem.ErrorSearchText, RegexOptions.IgnoreCase).IsMatch(text))
                        return pem;
                }
            }
            return null;
        }
    }
}
