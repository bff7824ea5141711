/*
 * Turns raw backup events and endpoint backups into BackupJob records, and turns users and devices
 * into Client records. GetBackupJobs first reduces endpoint backups to one per device id. It then
 * walks the events, keeping backup-type events inside the FromTime/ToTime window, filling in users
 * or devices the client maps lack, building one job per kept event and tagging it through
 * AddJobMessage. For each data source it remembers the latest successful job, and at the end
 * overwrites that job's start, bytes and duration from the matching endpoint backup. The
 * constructor's JobRequestParams is read only by AddJobMessage.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using ElbeTo.Api;
using ElbeTo.Api.Dto;
using ElbeTo.Api.Model;
using ElbeTo.Helpers;
using ElbeTo.Mappers.Dto;
using System;
using System.Collections.Generic;
using System.Linq;


namespace ElbeTo.Mappers
{
    internal class ElbeToBackupJobMapper
    {
        /// <summary>
        /// Read when each job's message is added, to check HandleZeroByteSuccessfulJobsAsError.
        /// </summary>
        JobRequestParams jobRequestParams;
        public ElbeToBackupJobMapper(JobRequestParams parameters)
        {
            jobRequestParams = parameters;
        }
        /// <summary>
        /// Converts Talrono inSync Job events DTO into List of Backup Jobs
        /// </summary>
        /// <param name="inSyncJobEvent"></param>
        /// <param name="inSyncClient"></param>
        /// <param name="jobRequestParamsKeyValues"></param>
        /// <returns></returns>
        public List<BackupJob> GetBackupJobs(ElbeToJobEventsDto inSyncJobEvent, ElbeToClientsDto inSyncClient, Dictionary<string, string> jobRequestParamsKeyValues)
        {
            Logger.LogInfo("In GetBackupJobs");
            var jobs = new List<BackupJob>();
            // A null DTO or an empty event list returns an empty list before the time window is
            // read, so missing FromTime/ToTime keys only fail when there are events to map.
            if (inSyncJobEvent == null)
            {
                return jobs;
            }

            if (inSyncJobEvent.Events == null || inSyncJobEvent.Events.Count < 1)
            {
                return jobs;
            }
            // When the client maps exist, userDict and deviceDict are the caller's own
            // dictionaries, so users and devices added below stay in inSyncClient after the call.
            // Otherwise fresh empty dictionaries are used and the additions are not kept.
            var userDict = inSyncClient == null || inSyncClient.UserMap == null
                ? new Dictionary<string, UserDto>() : inSyncClient.UserMap;
            var deviceDict = inSyncClient == null || inSyncClient.DeviceMap == null
                ? new Dictionary<string, DeviceDto>() : inSyncClient.DeviceMap;

            string s_from = string.Empty;
            string s_to = string.Empty;
            string key = string.Empty;
            // key records which entry is being read so the log names the missing one. A missing
            // key raises KeyNotFoundException from the indexer, which is logged and rethrown.
            try
            {
                key = "FromTime";
                s_from = jobRequestParamsKeyValues[key];
                key = "ToTime";
                s_to = jobRequestParamsKeyValues[key];
            }
            catch (Exception ex)
            {
                Logger.LogError("Missing key ({0}):{1}", key, ex.Message);
                throw;
            }
            DateTime from;
            // Both bounds are parsed with DateTime.TryParse, which uses the current culture. An
            // unparsable value stops the whole mapping with an ApplicationException rather than
            // being skipped.
            if (!DateTime.TryParse(s_from, out from))
            {
                throw new System.ApplicationException(string.Format("Invalid date range(from date):{0}", s_from));
            }
            DateTime to;
            if (!DateTime.TryParse(s_to, out to))
            {
                throw new System.ApplicationException(string.Format("Invalid date range(to date):{0}", s_to));
            }

            // Keeps one endpoint backup per device id: the first one seen. It is replaced only by
            // a later one whose StartTime is strictly after the kept one's, or by any dated one
            // when the kept one has no StartTime. For example, kept 10:00, then 11:00 replaces it,
            // then 10:30 does not.
            var endpointBackupWithError = new Dictionary<long, EndpointBackupDto>();
            Logger.LogInfo("GetBackupJobs checking inSyncJobEvent.EndpointBackups");
            if (inSyncJobEvent.EndpointBackups != null)
            {
                Logger.LogInfo("GetBackupJobs inSyncJobEvent.EndpointBackups != null");
                foreach (EndpointBackupDto endpointBackup in inSyncJobEvent.EndpointBackups)
                {
                    if (endpointBackup == null)
                    {
                        Logger.LogError("Null backup ...");
                        continue;
                    }
                    // Backups without a device id, or whose id as a string is not a key in
                    // deviceDict, are skipped, so only devices known to the client maps can later
                    // adjust a job.
                    if (endpointBackup.DeviceId == null)
                    {
                        Logger.LogError("Missing device id in backup:{0}", endpointBackup.ToString());
                        continue;
                    }
                    if (!deviceDict.ContainsKey(endpointBackup.DeviceId.Value.ToString()))
                    {
                        Logger.LogWarn("Device id in backup does not match any devices:{0}", endpointBackup.ToString());
                        continue;
                    }
                    if (!endpointBackupWithError.ContainsKey(endpointBackup.DeviceId.Value))
                    {
                        endpointBackupWithError.Add(endpointBackup.DeviceId.Value, endpointBackup);
                        continue;
                    }
                    var lastBackup = endpointBackupWithError[endpointBackup.DeviceId.Value];
                    if (endpointBackup.StartTime == null)
                    {
                        continue;
                    }
                    if (lastBackup.StartTime != null && !(endpointBackup.StartTime > lastBackup.StartTime))
                    {
                        continue;
                    }
                    // Logs the entry being replaced, before the assignment below overwrites it.
                    Logger.LogWarn("Found more than one last successful backup for:{0}", endpointBackupWithError[endpointBackup.DeviceId.Value].ToString());
                    endpointBackupWithError[endpointBackup.DeviceId.Value] = endpointBackup;
                }
            }
            // Maps each data source id to its successful job with the latest StartDate. These are
            // the only jobs the endpoint backups adjust at the end.
            var jobsByDataSource = new Dictionary<long, BackupJob>();
            Logger.LogInfo("GetBackupJobs checking inSyncJobEvent.Events");
            if (inSyncJobEvent.Events != null)
            {
                Logger.LogInfo("GetBackupJobs inSyncJobEvent.Events != null");
                foreach (EventDto evt in inSyncJobEvent.Events)
                {
                    // Non-backup events are dropped first, then events whose Timestamp lies
                    // outside from..to. Both bounds are inclusive.
                    if (!InSyncHelper.IsBackupType(evt))
                    {
                        continue;
                    }
                    // IsDeviceBackup is reset on the event object itself before the time filter,
                    // so events skipped by the window are left with it false.
                    evt.IsDeviceBackup = false;
                    if (evt.Timestamp < from || evt.Timestamp > to)
                    {
                        continue;
                    }
                    // An event counts as a device backup when its data source name is a key in
                    // deviceDict, or when it has a data source name but no user name. In the
                    // second case a placeholder DeviceDto keyed by that name is added, so later
                    // events with the same name take the first branch.
                    if (!string.IsNullOrWhiteSpace(evt.InSyncDataSourceName))
                    {
                        if (deviceDict.ContainsKey(evt.InSyncDataSourceName))
                        {
                            evt.IsDeviceBackup = true;
                        }
                        else if (string.IsNullOrWhiteSpace(evt.InSyncUserName))
                        {
                            evt.IsDeviceBackup = true;
                            // The placeholder's SerialNumber records the event, profile and user
                            // ids and the time. If the same client DTO is later passed to
                            // GetBackupClients, this text becomes the client description.
                            deviceDict.Add(evt.InSyncDataSourceName, new DeviceDto()
                            {
                                DeviceName = evt.InSyncDataSourceName,
                                SerialNumber = string.Format("missing device(id:event,profile,user,time):({0},{1},{2},{3})",
                                evt.EventIdString, evt.ProfileIdString, evt.InSyncUserIdString, evt.Timestamp),
                                DeviceOS = evt.ClientOS,
                                OSVersion = evt.ClientVersion,
                                ClientVersion = evt.ClientVersion,
                                DeviceIdString = evt.InSyncDataSourceIdString,
                                ProfileIdString = evt.ProfileIdString,
                                UserIdString = evt.InSyncUserIdString,
                                PlatformOS = evt.ClientOS
                            });
                        }
                    }
                    // User backups whose user id is not yet in userDict get a UserDto with an
                    // empty email. A ProfileId that is null or above int.MaxValue becomes -1; for
                    // example, 42 stays 42 and 3000000000 becomes -1.
                    if (!evt.IsDeviceBackup && !string.IsNullOrWhiteSpace(evt.InSyncUserIdString) && !userDict.ContainsKey(evt.InSyncUserIdString))
                    {
                        userDict.Add(evt.InSyncUserIdString, new UserDto()
                        {
                            UserName = evt.InSyncUserName,
                            Email = string.Empty,
                            UserIdString = evt.InSyncUserIdString,
                            ProfileId = evt.ProfileId == null ? -1 : (evt.ProfileId.Value > int.MaxValue ? -1 : (int)evt.ProfileId.Value),
                        });
                    }

                    var eventTime = evt.Timestamp;
                    // Bytes come from TotalBytesTransferred when it is positive, otherwise from
                    // TotalBackupSize. With no EventDetail the count stays null. For example, 0
                    // transferred and 5000 total gives 5000.
                    long? bytes = evt.EventDetail == null ? default(long?) : (evt.EventDetail.TotalBytesTransferred > 0 ? evt.EventDetail.TotalBytesTransferred : evt.EventDetail.TotalBackupSize);
                    // Successful events get a fixed duration of Const.UsecsInMsec (1000); every
                    // other status gets -999999 * 1000 = -999999000. Either value may be replaced
                    // later from an endpoint backup.
                    long? duration = ((evt.EventStatus == BackupStatus.Success) ? Const.UsecsInMsec : -999999 * Const.UsecsInMsec);
                    // For device backups the client name is the data source name, so the job's
                    // client and target names match. User backups use the user name.
                    string InSyncUserName = evt.IsDeviceBackup ? evt.InSyncDataSourceName : evt.InSyncUserName;
                    string InSyncDataSourceName = evt.InSyncDataSourceName;
                    // Each job gets a fresh GUID key, so mapping the same events twice gives
                    // different keys. Start and group dates are the event time converted to UTC.
                    BackupJob job = new BackupJob
                    {
                        Key = Guid.NewGuid().ToString(),
                        ClientName = InSyncUserName,
                        TargetName = InSyncDataSourceName,
                        Description = string.Format("{0}:{1}", InSyncUserName, InSyncDataSourceName),
                        ErrorSet = null,
                        PolicyName = evt.ProfileName,
                        GroupName = evt.ProfileName,
                        ScheduleName = string.Empty,
                        StartDate = SelrifenUtils.ToSelrifenDate(eventTime.ToUniversalTime()),
                        GroupDate = SelrifenUtils.ToSelrifenDate(eventTime.ToUniversalTime()),
                        JobDuration = duration,
                        GroupDuration = duration,
                        ByteCount = bytes,
                        LevelCode = 1,
                        CanonicalLevel = InSyncHelper.CanonicalLevel(LevelCode.Job),
                        LevelName = InSyncHelper.ProprietaryLevel(LevelCode.Job),
                        ProprietaryType = InSyncBackupType.Backup.GetStringValue(),
                        CanonicalType = "Backup"
                    };

                    // The status message is added here, before any endpoint backup changes
                    // ByteCount, so the zero-byte check in AddJobMessage sees the event-derived
                    // byte count.
                    AddJobMessage(job, evt.EventStatus.ToString());
                    // Every kept event yields a job in the result. The dictionary below only picks
                    // which of these job objects the endpoint backups modify, and because it holds
                    // the same references, those changes show in the returned list.
                    jobs.Add(job);
                    // running version jobs do not have end time(equal to zero) and cause overlap when there are previously successful job events
                    if (evt.EventStatus == BackupStatus.Success && evt.InSyncDataSourceID != null)
                    {
                        // A job replaces the cached one for its data source only when the cached
                        // StartDate is null or earlier than the new one. With equal dates the
                        // first job stays, and a new job with a null StartDate never replaces a
                        // dated cached one.
                        if (jobsByDataSource.ContainsKey(evt.InSyncDataSourceID.Value))
                        {
                            var cachedJob = jobsByDataSource[evt.InSyncDataSourceID.Value];
                            if (cachedJob.StartDate != null)
                            {
                                if (job.StartDate == null || cachedJob.StartDate >= job.StartDate)
                                {
                                    continue;
                                }
                            }
                            jobsByDataSource[evt.InSyncDataSourceID.Value] = job;
                        }
                        else
                        {
                            jobsByDataSource.Add(evt.InSyncDataSourceID.Value, job);
                        }
                    }
                }
            }
            // Data source ids are looked up among the device ids that key endpointBackupWithError.
            // On a match, the endpoint backup's start time, byte count and duration override the
            // event-derived values.
            foreach (var dataSourceId in jobsByDataSource.Keys)
            {
                if (endpointBackupWithError.ContainsKey(dataSourceId))
                {
                    var endpointBackup = endpointBackupWithError[dataSourceId];
                    var backupJob = jobsByDataSource[dataSourceId];
                    if (endpointBackup != null && backupJob != null)
                    {
                        DateTime? dt1 = endpointBackup.StartTime;
                        DateTime? dt2 = endpointBackup.EndTime;
                        if (dt1 != null)
                        {
                            backupJob.StartDate = SelrifenUtils.ToSelrifenDate(dt1.Value.ToUniversalTime());
                        }
                        // A null BytesTransferred leaves the event-derived count in place.
                        if (endpointBackup.BytesTransferred != null)
                        {
                            backupJob.ByteCount = endpointBackup.BytesTransferred;
                        }
                        // Duration is recomputed in whole milliseconds only when both times exist;
                        // for example, 10:00:00 to 10:05:30 gives 330000. Otherwise the fixed
                        // event-based value remains.
                        if (dt1 != null && dt2 != null)
                        {
                            backupJob.JobDuration = (long)dt2.Value.Subtract(dt1.Value).TotalMilliseconds;
                            backupJob.GroupDuration = (long)dt2.Value.Subtract(dt1.Value).TotalMilliseconds;
                        }
                    }
                }
            }
            return jobs;
        }

        /// <summary>
        /// Accepts a name only when it is non-blank and its lower-cased form is not already a key,
        /// so names that differ only by case count as duplicates.
        /// </summary>
        private bool ValidClient(IDictionary<string, Client> uniqueClient, string clientName)
        {
            if (!string.IsNullOrWhiteSpace(clientName) && !uniqueClient.ContainsKey(clientName.ToLower()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Converts Talrono inSync users and devices into List of Clients
        /// </summary>
        /// <param name="inSyncClient">Users and devices</param>
        /// <returns></returns>
        public List<Client> GetBackupClients(ElbeToClientsDto inSyncClient)
        {
            Logger.LogInfo("In GetBackupClients");
            // Clients are keyed by lower-cased name, and users are added before devices. A device
            // whose name matches a user's is therefore dropped: user "host01" then device "HOST01"
            // leaves one client, the user.
            var clients = new Dictionary<string, Client>();
            if (inSyncClient == null)
            {
                return clients.Values.ToList();
            }
            Logger.LogInfo("GetBackupClients inSyncClient != null");
            try
            {
                if (inSyncClient.UserMap != null)
                {
                    Logger.LogInfo("GetBackupClients inSyncClient.UserMap != null");
                    foreach (UserDto user in inSyncClient.UserMap.Values)
                    {
                        if (ValidClient(clients, user.UserName))
                        {
                            clients.Add(user.UserName.ToLower(), new Client
                            {
                                ClientName = user.UserName,
                                ClientDescription = user.Email,
                                ClientOs = string.Empty,
                                ClientVersion = string.Empty,
                                CanonicalClientType = "Endpoint",
                                ProprietaryClientType = "User"
                            });
                        }
                    }
                }
                if (inSyncClient.DeviceMap != null)
                {
                    // Devices use their serial number as description, plus their OS and OS
                    // version, and get the same client type strings as users.
                    foreach (DeviceDto device in inSyncClient.DeviceMap.Values)
                    {
                        if (ValidClient(clients, device.DeviceName))
                        {
                            clients.Add(device.DeviceName.ToLower(), new Client
                            {
                                ClientName = device.DeviceName,
                                ClientDescription = device.SerialNumber,
                                ClientOs = device.DeviceOS,
                                ClientVersion = device.OSVersion,
                                CanonicalClientType = "Endpoint",
                                ProprietaryClientType = "User"
                            });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null entry in either map, is logged and rethrown, so no
                // partial client list is returned.
                Logger.LogError("Unexpected error: {0}", ex.Message);
                throw;
            }
            return clients.Values.ToList();
        }
        /// <summary>
        /// Scans the whole list for a job with the same Key. The new job is added only when none
        /// matches; a duplicate is logged and dropped.
        /// </summary>
        private void AddToListIfJobKeyIsUnique(List<BackupJob> jobs, BackupJob backupJobToAdd)
        {
            bool uniqueJob = jobs.All(x => x.Key != backupJobToAdd.Key);
            if (uniqueJob == true)
            {
                jobs.Add(backupJobToAdd);
            }
            else
            {
                Logger.LogInfo("InSyncBackupJobMapper: Job with Key: " + backupJobToAdd.Key + ", Description: " + backupJobToAdd.Description + " skipped because job with the same key is already exists." +
                    " JobID from InSync API should be unique.");
            }
        }

        /// <summary>
        /// Returns unchanged for a null job or blank status. A Failed status, or a zero-byte job
        /// when HandleZeroByteSuccessfulJobsAsError is set, adds a message tagged
        /// BACKUP_NOT_AN_ERROR, sets ErrorSet to that value and increments ErrorCount. Any other
        /// status gets a plain completion message.
        /// </summary>
        private void AddJobMessage(BackupJob backupJob, string jobStatus)
        {
            if (backupJob == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(jobStatus))
            {
                return;
            }

            if (jobStatus == BackupStatus.Failed.ToString())
            {
                EventMessageHelper.AddMessage(backupJob, "Backed up with Errors.", backupJob.StartDate, ErrorSet.BACKUP_NOT_AN_ERROR);
                backupJob.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                backupJob.ErrorCount = backupJob.ErrorCount + 1;
            }
            else if (jobRequestParams.HandleZeroByteSuccessfulJobsAsError && backupJob.ByteCount == 0)
            {
                EventMessageHelper.AddMessage(backupJob, "Backed up with no data.", backupJob.StartDate, ErrorSet.BACKUP_NOT_AN_ERROR);
                backupJob.ErrorSet = (long)ErrorSet.BACKUP_NOT_AN_ERROR;
                backupJob.ErrorCount = backupJob.ErrorCount + 1;
            }
            else
            {
                EventMessageHelper.AddMessage(backupJob, "Backed up completed with status " + jobStatus, backupJob.StartDate);
            }
        }

        /// <summary>
        /// Copies the level code, name and canonical name from a Level onto the job.
        /// </summary>
        private static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }

        /// <summary>
        /// UsecsInMsec is the fixed duration given to successful events in GetBackupJobs.
        /// </summary>
        public static class Const
        {
            /// <summary>
            /// Microseconds in 1 millisecond
            /// </summary>
            public const int UsecsInMsec = 1000;

            /// <summary>
            /// Param view for supported job status to handle.
            /// </summary>
            public const string BackupLogStatusParam = "Successful,Successful with errors,Failed";

            public const string BackubJobProprietaryType = "InSync Cloud";
        }
    }
}
