using Selrifen.ManagedAPI;
using Nutanix.Api.Dto;
using Nutanix.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nutanix.Mappers
{
    /// <summary>
    /// Builds backup job records from snapshot-created events and failure alerts, one record per
    /// client in each protection domain, plus the set of distinct clients seen.
    /// </summary>
    internal class NutanixBackupJobMapper
    {
        /// <summary>
        /// Events are handled before alerts, so when an alert key matches an event key the event's
        /// record is kept. The out list is reassigned at the end and holds clients deduplicated
        /// case-insensitively by name.
        /// </summary>
        public static List<BackupJob> GetBackupJobs(List<EventDto> events, List<AlertDto> alerts, out List<Client> uniqueBackupClients)
        {
            Logger.LogInfo("In GetBackupJobs");

            var latestPolicyandTargets = new Dictionary<string, LatestPolicyTarget>();

            // Unique clients
            IDictionary<string, Client> tmpUniqueBackupClients = new Dictionary<string, Client>();

            // Keys use BackupJobKeyComparer, so two jobs count as the same when their task ids
            // match, or otherwise when start time, client, target and group all match.
            IDictionary<BackupJobKey, BackupJob> backupJobHashTable = new Dictionary<BackupJobKey, BackupJob>(new BackupJobKeyComparer());

            uniqueBackupClients = new List<Client>();

            // These are declared outside both loops, so a value set for one event or alert is
            // still there for the next.
            var protectedDomainName = string.Empty;
            var scheduleInfo = string.Empty;
            long? startTime = null;

            // Iterate thru all Successful completion events
            foreach (var eventDto in events)
            {
                //Process only Successfull Activities
                if (eventDto.Message != @"Snapshot {snapshot_id} created for protection domain {protection_domain_name}.")
                {
                    //don't proceed further if it is not a success message
                    continue;
                }

                //Get clients first. Client is VM name.
                List<Client> clients = GetClientsFromProtectionDomain(eventDto.ProtectionDomainDto).
                           FindAll(x => (!string.IsNullOrEmpty(x.ClientName) && x.ClientName != string.Empty));

                //ProtectionDomain is a policy
                protectedDomainName = eventDto?.ProtectionDomainDto?.Name ?? string.Empty;

                //Start Time
                startTime = eventDto.CreatedTimeStampInUsecs;

                // The end time falls back to the start time when the resolved time is missing or
                // earlier than it, which keeps the duration from going negative.
                var resolvedTimeStampInUsecs = eventDto.ResolvedTimeStampInUsecs >= startTime
                                                && eventDto.ResolvedTimeStampInUsecs != null
                                              ? eventDto.ResolvedTimeStampInUsecs.Value
                                              : startTime;

                //Expiry date
                DateTime? expiryDate = null;

                //snapshot_id is a target in Nutanix
                string snapshot_id = string.Empty;
                // ContextTypes and ContextValues are parallel lists, read by index. If snapshot_id
                // appears more than once, the last value wins.
                for (int i = 0; i < eventDto.ContextTypes.Count; i++)
                {
                    if (eventDto.ContextTypes[i] == "snapshot_id")
                    {
                        snapshot_id = eventDto?.ContextValues[i];
                    }
                }

                // When no snapshot matches, the job still gets recorded, but with size 0, no
                // expiry, and the end time taken from the event alone.
                var snapshotDetails = eventDto.SnapshotDtos.Find(x => x.SnapshotId == snapshot_id);

                if (snapshotDetails != null)
                {
                    //Expiry time
                    if (snapshotDetails.SnapshotExpiryTimeUsecs != null && snapshotDetails.SnapshotExpiryTimeUsecs != 0)
                    {
                        // An expiry of 0 is treated as no expiry.
                        expiryDate = SelrifenUtils.EpochTimeMicroSecondsToUniversalDateTime(snapshotDetails.SnapshotExpiryTimeUsecs.Value);
                    }

                    //End Time
                    //Check if created time is greater than resolved time and then only assign it to end time
                    resolvedTimeStampInUsecs = snapshotDetails.SnapshotCreateTimeUsecs > resolvedTimeStampInUsecs ?
                                                    snapshotDetails.SnapshotCreateTimeUsecs : resolvedTimeStampInUsecs;
                }

                //Job Duration, in milliseconds as Selrifen keeps it
                long? jobDuration = (resolvedTimeStampInUsecs - startTime) / 1000;

                //Since the StartTime and endTime are in EpochTimeMicroSeconds convert it to Selrifen Date
                startTime = SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeMicroSecondsToUniversalDateTime(startTime.Value));

                // This is reset for each event, so a domain with no cron schedules gets an empty
                // schedule and not the previous event's schedule.
                scheduleInfo = string.Empty;

                //Get cron info for each ProtectionDomain
                if (eventDto?.ProtectionDomainDto?.CronSchedules != null)
                {
                    foreach (var cronSchedule in eventDto.ProtectionDomainDto.CronSchedules)
                    {
                        // Example: two schedules, (1, DAILY) and (4, HOURLY), give "Every 1
                        // DAILY|Every 4 HOURLY" once the trailing pipe is trimmed.
                        scheduleInfo += $"Every {cronSchedule.EveryNth} {cronSchedule.Type}|";
                    }

                    // remove last "|"
                    scheduleInfo = scheduleInfo.TrimEnd('|');
                }

                //Iterate thru all clients and return that client records
                foreach (Client singleClient in clients)
                {
                    BackupJob backupEvent = new BackupJob
                    {
                        Key = Guid.NewGuid().ToString(),
                        ClientName = singleClient.ClientName,
                        TargetName = singleClient.ClientName,
                        Description = !string.IsNullOrEmpty(snapshot_id) ? $"Client: {singleClient.ClientName}, target: {snapshot_id}" : string.Empty,
                        PolicyName = protectedDomainName,
                        GroupName = protectedDomainName,
                        ScheduleName = scheduleInfo,

                        //The following information from backup 
                        StartDate = startTime,
                        GroupDate = startTime, // Selrifen requires group date, setting it to start date

                        JobDuration = jobDuration,
                        GroupDuration = jobDuration, // Selrifen requires group duration, setting it to job duration

                        ByteCount = snapshotDetails?.SizeInBytes ?? 0,
                        BytesBackedUp = snapshotDetails?.SizeInBytes ?? 0,
                        BytesProtected = snapshotDetails?.SizeInBytes ?? 0,

                        ProprietaryType = Constants.BackupType,
                        CanonicalType = Constants.BackupType,

                        ExpirationDate = expiryDate != null ? SelrifenUtils.ToSelrifenDate(expiryDate.GetValueOrDefault()) : (long?)null,

                        CanonicalLevel = Constants.Full,
                        LevelCode = Constants.LevelCode,
                        LevelName = Constants.Full,

                        ErrorCount = 0,
                        ErrorSet = 0,
                    };

                    // A success event has error count 0 and error set 0, and its date is the
                    // converted start date.
                    backupEvent.BackupEvent.Add(CreateBackupEvent("Backup is Successful", startTime, 0, null, 0));

                    AddUniqueClient(tmpUniqueBackupClients, singleClient);

                    // The event id combined with the client name is the dedup task id, so each
                    // client's record under one event gets its own id and is kept.
                    AddUniqueJob(backupJobHashTable, backupEvent, eventDto.Id + "_" + singleClient.ClientName);
                }
            }

            //Start of Alert Processing
            foreach (var singleAlert in alerts)
            {
                // Only alerts of this type are turned into failed jobs, and the comparison ignores
                // case.
                if (singleAlert.AlertTypeUuid?.ToUpper() != "A1064")
                {
                    //don't proceed further if it is not an error message
                    continue;
                }

                //Get clients first. Client is VM name.
                List<Client> clients = GetClientsFromProtectionDomain(singleAlert.ProtectionDomainDto).
                            FindAll(x => (!string.IsNullOrEmpty(x.ClientName) && x.ClientName != string.Empty));

                // Unlike the event branch, this has no null check, so an alert without a
                // protection domain throws here.
                protectedDomainName = singleAlert.ProtectionDomainDto.Name;

                // The schedule is computed from this alert's own protection domain.
                scheduleInfo = string.Join("|", singleAlert.ProtectionDomainDto.CronSchedules?.Select(c => $"Every {c.EveryNth} {c.Type}") ?? Enumerable.Empty<string>());

                string jobId = string.Empty;
                string message = string.Empty;
                // If an alert has no timestamp_usecs context, its last occurrence time is used as
                // the start. A value that is present but not numeric makes long.Parse throw.
                string startTimeString = string.Empty;
                //Loop thru to get job_id and last failure reason
                for (int i = 0; i < singleAlert.ContextTypes.Count; i++)
                {
                    if (singleAlert.ContextTypes[i] == "snapshot_id")
                    {
                        jobId = singleAlert.ContextValues[i];
                    }
                    else if (singleAlert.ContextTypes[i] == "timestamp_usecs")
                    {
                        startTimeString = singleAlert.ContextValues[i];
                    }
                    else if (singleAlert.ContextTypes[i] == "reason")
                    {
                        message = singleAlert.ContextValues[i];
                    }
                }

                //Since the startTime and endTime are in EpochTimeMicroSeconds convert it to datetime
                startTime = string.IsNullOrEmpty(startTimeString) ?
                                SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeMicroSecondsToUniversalDateTime(singleAlert.LastOccurenceTimeStampInUsecs))
                                : SelrifenUtils.ToSelrifenDate(SelrifenUtils.EpochTimeMicroSecondsToUniversalDateTime(long.Parse(startTimeString)));

                //Iterate thru all clients and return that client records
                foreach (Client singleClient in clients)
                {
                    // ScheduleName uses the scheduleInfo computed for this alert's protection
                    // domain.
                    BackupJob singleBackupJob = new BackupJob
                    {
                        Key = Guid.NewGuid().ToString(),
                        ClientName = singleClient.ClientName,
                        TargetName = singleClient.ClientName,
                        Description = !string.IsNullOrEmpty(jobId) ? $"Client: {singleClient.ClientName}, target: {jobId}" : string.Empty,
                        PolicyName = protectedDomainName,
                        GroupName = protectedDomainName,
                        ScheduleName = scheduleInfo,

                        //The following information from backup 
                        StartDate = startTime,
                        GroupDate = startTime, // Selrifen requires group date, setting it to start date

                        ProprietaryType = Constants.BackupType,
                        CanonicalType = Constants.BackupType,

                        CanonicalLevel = Constants.Full,
                        LevelCode = Constants.LevelCode,
                        LevelName = Constants.Full,

                        ErrorCount = 1,
                        ErrorSet = 2,
                    };

                    // A failure event has error count 1 and error set 2, and the alert type is
                    // used as the proprietary error code.
                    singleBackupJob.BackupEvent.Add(CreateBackupEvent("Backup failed: " + message, startTime, 1, singleAlert.AlertTypeUuid, 2));

                    AddUniqueClient(tmpUniqueBackupClients, singleClient);

                    // The alert id combined with the client name is the task id, so each client
                    // of an alert is kept unless an earlier key with the same id exists.
                    AddUniqueJob(backupJobHashTable, singleBackupJob, singleAlert.Id + "_" + singleClient.ClientName);
                }
            }

            //Arriving clients
            uniqueBackupClients = tmpUniqueBackupClients.Values.ToList();

            // Jobs come out in the dictionary's enumeration order.
            return backupJobHashTable.Values.ToList();
        }

        /// <summary>
        /// Turns a domain's VMs and volume groups into clients, deduplicated by exact name with the
        /// first one kept, VMs before volume groups. A null domain gives an empty list.
        /// </summary>
        private static List<Client> GetClientsFromProtectionDomain(ProtectionDomainDto protectionDomainDto)
        {
            var clients = new List<Client>();

            if (protectionDomainDto?.Vms?.Count > 0)
            {
                foreach (VmDto vm in protectionDomainDto.Vms)
                {
                    //Create client
                    var client = new Client
                    {
                        Vm_Uuid = vm.VmId,
                        ClientName = vm.VmName,
                        CanonicalClientType = "Other", //From API CanonicalType
                        ProprietaryClientType = "Virtual Machine" //From API ProprietaryType

                    };

                    // This name check is case-sensitive, whereas AddUniqueClient lower-cases
                    // names.
                    if (!clients.Exists(x => x.ClientName == client.ClientName))
                    {
                        clients.Add(client);
                    }
                }
            }

            if (protectionDomainDto?.VolumeGroups?.Count > 0)
            {
                foreach (VolumeGroupDto volumeGroup in protectionDomainDto.VolumeGroups)
                {
                    //Create client
                    var client = new Client
                    {
                        Vm_Uuid = volumeGroup.VolumeGroupUuid,
                        ClientName = volumeGroup.Name,
                        CanonicalClientType = "Other", //From API CanonicalType
                        ProprietaryClientType = "Volume Group" //From API ProprietaryType

                    };

                    if (!clients.Exists(x => x.ClientName == client.ClientName))
                    {
                        clients.Add(client);
                    }
                }
            }

            return clients;
        }

        /// <summary>
        /// Keys are lower-cased names, so clients whose names differ only in case merge and the
        /// first one is kept. A null ClientName throws.
        /// </summary>
        private static void AddUniqueClient(IDictionary<string, Client> uniqueClient, Client client)
        {
            if (uniqueClient != null && !uniqueClient.ContainsKey(client.ClientName.ToLower()))
            {
                uniqueClient.Add(client.ClientName.ToLower(), client);
            }
        }

        /// <summary>
        /// Returns false when either argument is null or an equal key already exists; the existing
        /// job is not replaced.
        /// </summary>
        private static bool AddUniqueJob(
            IDictionary<BackupJobKey, BackupJob> jobs,
            BackupJob backupJobToAdd,
            string taskId)
        {
            if (jobs is null || backupJobToAdd is null)
            {
                return false;
            }

            var key = new BackupJobKey
            {
                TaskId = taskId,
                StartTime = backupJobToAdd.StartDate,
                Client = backupJobToAdd.ClientName,
                Target = backupJobToAdd.TargetName,
                Group = backupJobToAdd.GroupName,
            };

            if (!jobs.ContainsKey(key))
            {
                jobs.Add(key, backupJobToAdd);
                return true;
            }

            return false;
        }

        private static BackupEvent CreateBackupEvent(string message, long? eventDate, long? errorCount, string proprietaryErrorCode, long? errorSet)
        {
            return new BackupEvent
            {
                MessageText = message,
                EventDate = eventDate,
                ErrorCount = errorCount,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = errorSet
            };
        }
    }
}
