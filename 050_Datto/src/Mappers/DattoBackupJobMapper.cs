/*
 * Converts the backup service's job lists into BackupJob and Client records. GetBackupJobs makes
 * two passes, one over agent snapshot jobs and one over SaaS backup histories. Each pass registers
 * a Client under a lowercased composite key the first time it appears, builds a BackupJob whose
 * Key and Description are an MD5-derived GUID of its fields, attaches an error event to
 * non-successful runs, and hands the job to AddUniqueJob. The private helpers read activity
 * results into a status, message, code, byte counts and error set, and add jobs, in-progress jobs
 * and clients to keyed dictionaries.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Datto.Api.Models;
using Datto.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Datto.Mappers
{
    internal class DattoBackupJobMapper
    {
        /// <summary>
        /// GetErrorSet uses this lookup to turn a numeric error code into an ErrorSet, and any code
        /// not listed here falls back to BACKUP_SOFTWARE_ERROR there. Keys are long, so codes above
        /// int range, such as the 2147943860L entry, fit.
        /// </summary>
        private static IDictionary<long, ErrorSet> errorCodeToSetMap = new Dictionary<long, ErrorSet>()
        {
            { 20250646, ErrorSet.BACKUP_WINDOW_ERROR }, // AnotherJobOnDevice - Any job (Backup/Retention) on agent is running, so starting this would be duplicate
            { 20250685, ErrorSet.BACKUP_NETWORK_ERROR }, // WouldMissLastIncremental - Agent coordination overlap detected, a job ran recently
            { 20250694, ErrorSet.BACKUP_ABORTED_ERROR }, // PolicyDisabledAtDevice - Customer must enable policy at agent
            { 2147943860L, ErrorSet.BACKUP_MEDIA_IO_ERROR }, // NotInVssWriter - A VM was over 30 days old, likely ransomware related
            { 2147943065L, ErrorSet.BACKUP_FILE_PERMISSION_ERROR }, // Access Denied
            { 20262166L, ErrorSet.BACKUP_TIMEOUT_ERROR }, // ProcessNotStartedByWmi
            { 9765393L, ErrorSet.BACKUP_TIMEOUT_ERROR }, // WMI DCOM 10 minute timeout
            { 196610L, ErrorSet.BACKUP_SOFTWARE_ERROR }, // MSG_VSMGMTOBJECT_VOLUME_FAILED_CREATION_OR_SNAPSHOT
            { 22937641L, ErrorSet.BACKUP_MEDIA_IO_ERROR } // ERROR_MESSAGE_ID_40228 - Disk error
        };

        private readonly Datto.Api.Models.JobRequestParams JobRequestParams;
        public DattoBackupJobMapper(Api.Models.JobRequestParams parameters)
        {
            this.JobRequestParams = parameters;
        }
        /// <summary>
        /// Both BcdrBackupJobs and saasBackupHistories must be non-null, since ToList is called on
        /// each. Both loops write into the same uniqueClient and uniqueBackupJobs dictionaries, so
        /// agent and SaaS results come back together in one list.
        /// </summary>
        public List<BackupJob> GetBackupJobs(Api.Dto.DattoJobsDto DattoJobs, out List<Client> clients)
        {
            Logger.LogInfo("In GetBackupJobs");

            // Holds the jobs that AddUniqueJob accepts, keyed by a BackupJobKey built from start
            // date, client name and target name.
            IDictionary<BackupJobKey, BackupJob> uniqueBackupJobs = new Dictionary<BackupJobKey, BackupJob>();
            // Maps a lowercased composite client key to the Client first built for it, so later
            // jobs of the same client reuse that Client's ClientName with its original casing.
            IDictionary<string, Client> uniqueClient = new Dictionary<string, Client>();

            long? startTime;
            DateTime timeConvert;

            foreach (var backupJob in DattoJobs.BcdrBackupJobs.ToList())
            {
                // TimeStamp is parsed with the current culture and converted to UTC before
                // becoming a Selrifen date. A null or unparseable stamp leaves startTime null,
                // which becomes an empty field in the hash input and a null StartDate and
                // GroupDate.
                if (DateTime.TryParse(backupJob.TimeStamp, out timeConvert))
                    startTime = SelrifenUtils.ToSelrifenDate(timeConvert.ToUniversalTime());
                else
                    startTime = null;

                // The client key joins the lowercased client and device names, e.g. client "Srv1"
                // on device "DevA" gives "srv1_deva", so the same client name on two devices
                // yields two Client records.
                string cKeyClient = backupJob.Client.Name.ToLower() + "_" + backupJob.Client.Device.Name.ToLower();
                if (!uniqueClient.ContainsKey(cKeyClient))
                {
                    // A present Device makes this "Virtual Machine", which GetCanonicalClientType
                    // then keeps as "Virtual Machine" through its "virtual machine" check.
                    string ProprietaryClientType = GetProprietaryClientType(backupJob);
                    string canClientType = GetCanonicalClientType(ProprietaryClientType);

                    uniqueClient.Add(cKeyClient, new Client
                    {
                        ClientName = backupJob.Client.Name,
                        ClientOs = backupJob.Client.Os,
                        ClientVersion = backupJob.Client.AgentVersion,
                        ProprietaryClientType = ProprietaryClientType,
                        CanonicalClientType = canClientType,
                        Contact = backupJob.Client.Device?.ClientCompanyName,

                    });
                }
                // Recomputes the same expression as cKeyClient, so the lookup always finds the
                // entry checked or added just above.
                string cKeyJob = backupJob.Client.Name.ToLower() + "_" + backupJob.Client.Device.Name.ToLower();

                var clientName = uniqueClient[cKeyJob].ClientName;
                var targetName = backupJob.Client.Device.Name;
                // Only the exact, case-sensitive status "success" leaves errorSet null; any other
                // value, including null, gives 2. The same value goes into the hash, so a failed
                // run and a successful run with otherwise equal fields get different keys.
                long? errorSet = backupJob.BackupStatus.Status == "success"
                    ? (long?)null
                    : 2;
                // TargetName and GroupName are the device name, which the hash receives too, so
                // jobs of same-named clients on different devices stay apart.
                var jobKey = GenerateHashUuid(startTime, clientName, targetName, errorSet, "Snapshot", "Backup", -1);
                // Agent jobs carry no size or file data here, so all byte and file counts are -1,
                // matching the byteCount passed to the hash; GroupName repeats the device name.
                var bkup = new BackupJob
                {
                    Key = jobKey,
                    ClientName = clientName,
                    TargetName = targetName,
                    ErrorSet = errorSet,
                    StartDate = startTime,
                    GroupDate = startTime,
                    LevelName = "Snapshot",
                    CanonicalLevel = "Full",
                    CanonicalType = "Backup",
                    ByteCount = -1,
                    BytesBackedUp = -1,
                    BytesCompressed = -1,
                    BytesPostDedup = -1,
                    BytesProtected = -1,
                    FileCount = -1,
                    Description = jobKey,
                    GroupName = targetName,
                };
                // Uses the same status test as errorSet, so every job with errorSet 2 gets exactly
                // one event with ErrorCount 1 and ErrorSet 2, dated at the job's start.
                if (backupJob.BackupStatus.Status != "success")
                {
                    var bkupEvent = new BackupEvent
                    {
                        ErrorCount = 1,
                        ErrorSet = 2,
                        EventDate = startTime,
                        MessageText =
                            "Unknown error, job status: " + (backupJob.BackupStatus.Status ?? "Unknown")
                    };
                    bkup.BackupEvent.Add(bkupEvent);
                }

                // "Agent Backup" is stored as the job's "Backup Type" extension only if
                // AddUniqueJob accepts the job.
                this.AddUniqueJob(uniqueBackupJobs, "Agent Backup", bkup);
            }



            foreach (var saasBackupHistory in DattoJobs.saasBackupHistories.ToList())
            {
                // SaaS StartTime is in epoch milliseconds and is converted here to a UTC DateTime.
                var startDateTime = SelrifenUtils.EpochTimeMilliSecondsToUniversalDateTime(saasBackupHistory.StartTime);
                // The start is cut to midnight of its UTC date, so all SaaS runs of one client on
                // the same day share a start time and only the first one survives AddUniqueJob.
                var startTimeDate = new DateTime(startDateTime.Year, startDateTime.Month, startDateTime.Day, 0, 0, 0, DateTimeKind.Utc);
                // startTimeDate already has DateTimeKind.Utc, so ToUniversalTime returns it
                // unchanged; e.g. a run at 14:30 UTC becomes 00:00 UTC of the same day.
                var startTimeDateFull = startTimeDate.ToUniversalTime();

                long? cStartTime = SelrifenUtils.ToSelrifenDate(startTimeDateFull);

                // A missing app type name or customer name leaves its part of the key empty.
                string cKeyClient = saasBackupHistory.AppType.AppTypeName?.ToLower() + "_" + saasBackupHistory.AppType.Suite.Application.CustomerName?.ToLower();
                if (!uniqueClient.ContainsKey(cKeyClient))
                {
                    // The proprietary type is the app type name when it has non-whitespace text,
                    // and the suite type otherwise. GetCanonicalClientType then classifies it,
                    // e.g. an app type "Exchange" gives "Endpoint".
                    string ProprietaryClientType = !string.IsNullOrWhiteSpace(saasBackupHistory.AppType?.AppTypeName) ? saasBackupHistory.AppType.AppTypeName : saasBackupHistory.AppType?.Suite?.SuiteType;
                    string canClientType = GetCanonicalClientType(ProprietaryClientType);
                    uniqueClient.Add(cKeyClient, new Client
                    {
                        ClientName = saasBackupHistory.AppType.AppTypeName + "_" + saasBackupHistory.AppType.Suite.Application.CustomerName,
                        ClientVersion = saasBackupHistory.AppType.Suite.SuiteType,
                        Contact = saasBackupHistory.AppType.Suite.Application.CustomerName ?? "",
                        ProprietaryClientType = ProprietaryClientType,
                        CanonicalClientType = canClientType
                    });
                }

                string cKey = saasBackupHistory.AppType.AppTypeName?.ToLower() + "_" + saasBackupHistory.AppType.Suite.Application.CustomerName?.ToLower();

                var cClientName = uniqueClient[cKey].ClientName;                
                // Only the exact, case-sensitive status "Perfect" counts as success; anything
                // else, including null, gives error set 2.
                long? errorSet = saasBackupHistory.Status == "Perfect" ? (long?)null : 2;
                // UsedBytes feeds the hash as well as ByteCount and BytesCompressed, so runs that
                // differ only in used bytes get different Keys.
                long byteCount = saasBackupHistory.AppType.UsedBytes;

                // groupName is null here, so the hash input has an empty third field even though
                // TargetName is set to the client name.
                var jobKey = GenerateHashUuid(cStartTime, cClientName, null, errorSet, "Unknown", "Backup", byteCount);
                var bkup = new BackupJob
                {
                    Key = jobKey,
                    ClientName = cClientName,
                    TargetName = cClientName,
                    ErrorSet = errorSet,
                    StartDate = cStartTime,
                    LevelName = "Unknown",
                    CanonicalLevel = "Unknown",
                    GroupDate = cStartTime,
                    CanonicalType = "Backup",
                    ByteCount = byteCount,
                    BytesBackedUp = -1,
                    BytesCompressed = byteCount,
                    BytesPostDedup = -1,
                    BytesProtected = -1,
                    FileCount = -1,
                    Description = jobKey,
                };
                // Unlike the agent event, this event also records JobKey, tying it to the job's
                // hashed Key.
                if (saasBackupHistory.Status != "Perfect")
                {
                    var bkupEvent = new BackupEvent
                    {
                        ErrorCount = 1,
                        ErrorSet = 2,
                        EventDate = cStartTime,
                        MessageText =
                            "Unknown error, job status: " + (saasBackupHistory.Status ?? "Unknown"),
                        JobKey = jobKey
                    };
                    bkup.BackupEvent.Add(bkupEvent);
                }

                // This label becomes the "Backup Type" extension for every accepted SaaS job,
                // whatever its app type.
                this.AddUniqueJob(uniqueBackupJobs, "Office 365 Backup", bkup);
            }

            // Clients from both loops are returned, including those whose jobs AddUniqueJob did
            // not accept, because each client is registered before its job is offered.
            clients = uniqueClient.Values.ToList();
            return uniqueBackupJobs.Values.ToList();
        }
        /// <summary>
        /// generate md5 hash of job properties to create a unique id
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="clientName"></param>
        /// <param name="groupName"></param>
        /// <param name="errorSet"></param>
        /// <param name="levelName"></param>
        /// <param name="canonicalType"></param>
        /// <param name="byteCount"></param>
        /// <returns></returns>
        public static string GenerateHashUuid(long? startDate, string clientName, string groupName, long? errorSet, string levelName, string canonicalType, long byteCount)
        {
            // Null values render as empty fields, e.g. startDate null, clientName "a", groupName
            // null, errorSet null, "Snapshot", "Backup", -1 gives "|a|||Snapshot|Backup|-1". As a
            // result, a null and an empty string produce the same key.
            string concatenatedString = $"{startDate}|{clientName}|{groupName}|{errorSet}|{levelName}|{canonicalType}|{byteCount}";

            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var hashBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(concatenatedString));
                // MD5 yields exactly 16 bytes, which is the length this Guid constructor requires.
                var guid = new Guid(hashBytes);
                return guid.ToString();
            }
        }
        /// <summary>
        /// Builds a key from start date, client name and target name only, with no TaskId or Group.
        /// The job is added, tagged with a "Backup Type" extension, only when the dictionary
        /// reports no such key. Returns true when added and false on null arguments or an existing
        /// key.
        /// </summary>
        private bool AddUniqueJob(IDictionary<BackupJobKey, BackupJob> jobs, string backupType, BackupJob backupJobToAdd)
        {
            if (jobs == null || backupJobToAdd == null)
                return false;

            BackupJobKey jobKey = new BackupJobKey()
            {
                StartTime = backupJobToAdd.StartDate,
                Client = backupJobToAdd.ClientName,
                Target = backupJobToAdd.TargetName
            };

            if (!jobs.ContainsKey(jobKey))
            {
                CommonPluginHelper.AddJobExtension(ref backupJobToAdd, "Backup Type", backupType);
                jobs.Add(jobKey, backupJobToAdd);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns "Virtual Machine" whenever the job, its client and its device are all present,
        /// and "Unknown" otherwise; no other field of the job is read.
        /// </summary>
        private string GetProprietaryClientType(Datto.Api.Dto.DattobBackupJob backupJob)
        {
            // First check if device is null
            if (backupJob?.Client?.Device != null)
            {
                return "Virtual Machine";
            }

            return "Unknown";
        }

        /// <summary>
        /// Classifies free text by lowercase substring tests in a fixed order, and the first match
        /// wins: virtual machine, then database, then endpoint, else "Machine". Null or whitespace
        /// gives "Unknown".
        /// </summary>
        private string GetCanonicalClientType(string proprietaryClientType)
        {
            if (string.IsNullOrWhiteSpace(proprietaryClientType))
                return "Unknown";

            string lowerType = proprietaryClientType.ToLower();

            // "vm" is a bare substring test, so any type containing those two letters becomes
            // Virtual Machine even if it also mentions mail or sql.
            if(lowerType.Contains("vm") || lowerType.Contains("virtual machine"))
                return "Virtual Machine";

            // "db" matches anywhere in the text, e.g. "MyDbServer" lowercased gives "Database".
            if (lowerType.Contains("sql") || lowerType.Contains("oracle") || lowerType.Contains("db"))
                return "Database";

            // Mail, office and cloud-drive names end up as "Endpoint", e.g. "OneDrive" lowercased
            // matches "onedrive".
            if (lowerType.Contains("exchange") || lowerType.Contains("mail") || lowerType.Contains("o365") ||
                lowerType.Contains("office") || lowerType.Contains("onedrive") || lowerType.Contains("gdrive") || 
                lowerType.Contains("gmail") || lowerType.Contains("google"))
                return "Endpoint";

            return "Machine";
        }
        public List<InProgressBackupJob> GetInProgressBackupJobs(Api.Dto.DattoJobsDto DattoJob, out List<Client> uniqueBackupClients)
        {
            Logger.LogInfo("In GetInProgressBackupJobs");

            IDictionary<string, Client> uniqueClient = new Dictionary<string, Client>();
            IDictionary<BackupJobKey, InProgressBackupJob> uniqueInProgressBackupJobs =
            new Dictionary<BackupJobKey, InProgressBackupJob>(new BackupJobKeyComparer());

            uniqueBackupClients = new List<Client>();


            return uniqueInProgressBackupJobs.Values.ToList();
        }
        /// <summary>
        /// Checks the result code in a fixed order. A case-insensitive "ok" gives Success with code
        /// 0 and the raw code as message, then the error codes are tested, then "warning". Anything
        /// else, including a null activity or result, stays Unknown with an empty message and a
        /// null code.
        /// </summary>
        private Common.BackupStatus GetJobStatus(Api.Dto.ActivityDto activityDto, out long? code, out string message)
        {
            Common.BackupStatus status = Common.BackupStatus.Unknown;
            message = string.Empty;
            code = null;

            // Activity is executed without any error
            if (activityDto?.Result?.Code?.ToLower() == "ok")
            {
                status = Common.BackupStatus.Success;
                message = activityDto.Result.Code;
                code = 00;
                return status;
            }

            // For errors and warnings the message and code come from the error context or the
            // first warning context; a missing context leaves the message empty and the code null.
            if (this.IsError(activityDto))
            {
                status = Common.BackupStatus.Error;
                message = this.GetError(activityDto, out code);
                return status;
            }

            if (this.IsWarning(activityDto))
            {
                status = Common.BackupStatus.Warning;
                message = this.GetWarning(activityDto, out code);
                return status;
            }

            return status;
        }
        /// <summary>
        /// Starts from Running. A "paused" state gives Pending, an "ok" result then overrides that
        /// with SuccessIP, and error or warning results are examined only while the status is still
        /// Running, both giving FailedIP. A null activity stays Running.
        /// </summary>
        private Common.BackupStatus GetInProgressJobStatus(Api.Dto.ActivityDto activityDto, out long? code, out string message)
        {
            Common.BackupStatus status = Common.BackupStatus.Running;
            message = string.Empty;
            code = null;

            if (activityDto != null)
            {
                // If device is paused
                if (activityDto.State != null && activityDto.State.ToLower() == "paused")
                {
                    // A paused activity is not checked for errors, because the later error branch
                    // runs only while the status is Running; e.g. state "Paused" with result
                    // "error" returns Pending.
                    status = Common.BackupStatus.Pending;
                }

                // Activity is executed without any error
                if (activityDto.Result?.Code != null && activityDto.Result.Code.ToLower() == "ok")
                {
                    status = Common.BackupStatus.SuccessIP;
                    message = activityDto.Result.Code;
                    code = 00;
                }

                if (status == Common.BackupStatus.Running)
                {
                    if (this.IsError(activityDto))
                    {
                        status = Common.BackupStatus.FailedIP;
                        message = this.GetError(activityDto, out code);
                    }
                    else if (this.IsWarning(activityDto))
                    {
                        // Warnings map to FailedIP just like errors; the two cases differ only in
                        // where the message and code come from.
                        status = Common.BackupStatus.FailedIP;
                        message = this.GetWarning(activityDto, out code);
                    }
                }
            }
            return status;
        }

        private bool IsWarning(Api.Dto.ActivityDto activityDto)
        {
            // Only a result code equal to "warning", ignoring case, counts; a null at any level
            // gives false.
            return activityDto?.Result?.Code?.ToLower() == "warning";
        }
        /// <summary>
        /// Reads only the first warning: its context supplies the message and, when a source
        /// exists, the code. With no warnings or no context the result is an empty string with a
        /// null code, and a null WarningMessage is returned as null.
        /// </summary>
        private string GetWarning(Api.Dto.ActivityDto activityDto, out long? code)
        {
            code = null;

            if (this.IsWarning(activityDto))
            {
                if (activityDto?.Result?.Warnings != null && activityDto.Result.Warnings.Count > 0 && activityDto.Result.Warnings[0].Context != null)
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
        private bool IsError(Api.Dto.ActivityDto activityDto)
        {
            // Five codes count as errors regardless of case: error, abandoned, timedout, outofsync
            // and cancelled.
            return activityDto?.Result?.Code?.ToLower() == "error" ||
                (activityDto?.Result?.Code?.ToLower() == "abandoned") ||
                (activityDto?.Result?.Code?.ToLower() == "timedout") ||
                (activityDto?.Result?.Code?.ToLower() == "outofsync") ||
                (activityDto?.Result?.Code?.ToLower() == "cancelled");
        }
        /// <summary>
        /// Returns the error context's message, and the code comes from the context source when
        /// present. A result with no error context returns an empty string and a null code even
        /// when IsError is true.
        /// </summary>
        private string GetError(Api.Dto.ActivityDto activityDto, out long? code)
        {
            code = null;

            if (this.IsError(activityDto))
            {
                if (activityDto?.Result?.Error?.Context != null)
                {
                    if (activityDto.Result.Error.Context.Source != null)
                    {
                        code = activityDto.Result.Error.Context.Source.Code;
                    }
                    else if (activityDto?.Result?.Code?.ToLower() == "timedout")
                    {
                        // A timed-out result with a context but no source gets code 20262166,
                        // which GetErrorSet maps to BACKUP_TIMEOUT_ERROR through
                        // errorCodeToSetMap.
                        code = 20262166;
                    }

                    return activityDto.Result.Error.Context.ErrorMessage;
                }
            }

            return string.Empty;
        }

        private bool IsValidClientName(Client client)
        {
            return client != null &&
                !string.IsNullOrWhiteSpace(client.ClientName);
        }
        /// <summary>
        /// Clients are keyed by lowercased ClientName, so "Srv1" and "SRV1" count as one client and
        /// the second is rejected. Null clients and blank names are refused, and the return value
        /// tells whether the client was added.
        /// </summary>
        private bool AddUniqueClient(IDictionary<string, Client> uniqueClient, Client client)
        {
            if (uniqueClient != null &&
                this.IsValidClientName(client) &&
                !uniqueClient.ContainsKey(client.ClientName.ToLower()))
            {
                uniqueClient.Add(
                    client.ClientName.ToLower(),
                    client);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns BytesSaved from the run time for every status except Error, and null when the
        /// context or run time is missing.
        /// </summary>
        private long? GetByteCount(Api.Dto.ActivityDto activityDto, Common.BackupStatus status)
        {
            long? value = null;

            // Byteprocessed for failed job contains next job details
            if (status != Common.BackupStatus.Error)
            {
                if (activityDto?.Context?.RunTime != null)
                {
                    value = activityDto.Context.RunTime.BytesSaved;
                }
            }

            return value;
        }
        private long? GetByteProcessed(
            Api.Dto.ActivityDto activityDto,
            Common.BackupStatus status)
        {
            long? value = null;

            // Only Success, Warning and Unknown take BytesProcessed; every other status, such as
            // Error, Running or Pending, returns null.
            switch (status)
            {
                case Common.BackupStatus.Success:
                case Common.BackupStatus.Warning:
                case Common.BackupStatus.Unknown:
                    if (activityDto?.Context?.RunTime != null)
                    {
                        value = activityDto.Context.RunTime.BytesProcessed;
                    }

                    break;
            }

            return value;
        }

        /// <summary>
        /// Matches by case-sensitive substring against each member's string value in the order
        /// Files, Disks, Items, so text containing two of them returns the earlier one. Null, blank
        /// or unmatched text gives Unknown.
        /// </summary>
        private DattoTargetBackupType GetTargetBackupType(string backupType)
        {
            if (!string.IsNullOrWhiteSpace(backupType))
            {
                if (backupType.Contains(DattoTargetBackupType.Files.GetStringValue()))
                    return DattoTargetBackupType.Files;

                if (backupType.Contains(DattoTargetBackupType.Disks.GetStringValue()))
                    return DattoTargetBackupType.Disks;

                if (backupType.Contains(DattoTargetBackupType.Items.GetStringValue()))
                    return DattoTargetBackupType.Items;
            }

            return DattoTargetBackupType.Unknown;
        }
        /// <summary>
        /// Returns the leading characters the two strings share, e.g. "abcX" and "abcY" give "abc".
        /// Strings that differ at the first character give an empty string, while a null or empty
        /// input gives null.
        /// </summary>
        private string FindCommonPrefix(string first, string second)
        {
            if (string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second))
                return null;

            var prefix = new StringBuilder();
            for (int i = 0; i < first.Length && i < second.Length; i++)
            {
                if (first[i] != second[i])
                    break;
                prefix.Append(first[i]);
            }

            return prefix.ToString();
        }
        /// <summary>
        /// Unlike the overload above, this key carries TaskId and GroupName and the job gets no
        /// extension. Matching depends on the comparer of the dictionary passed in; with
        /// BackupJobKeyComparer, a non-null TaskId alone decides a match.
        /// </summary>
        private bool AddUniqueJob(IDictionary<BackupJobKey, BackupJob> jobs, BackupJob backupJobToAdd, string taskId)
        {
            if (jobs == null || backupJobToAdd == null)
                return false;

            BackupJobKey jobKey = new BackupJobKey()
            {
                TaskId = taskId,
                StartTime = backupJobToAdd.StartDate,
                Client = backupJobToAdd.ClientName,
                Target = backupJobToAdd.TargetName,
                Group = backupJobToAdd.GroupName
            };

            if (!jobs.ContainsKey(jobKey))
            {
                jobs.Add(
                    jobKey,
                    backupJobToAdd);

                return true;
            }

            return false;
        }
        /// <summary>
        /// Follows the same scheme as AddUniqueJob with a taskId, using StartDateTime as the start
        /// time and PolicyName as the group part of the key.
        /// </summary>
        private bool AddUniqueInProgressJob(IDictionary<BackupJobKey, InProgressBackupJob> jobs, InProgressBackupJob inProgressBackupJobToAdd, string taskId)
        {
            if (jobs == null || inProgressBackupJobToAdd == null)
                return false;

            BackupJobKey jobKey = new BackupJobKey()
            {
                TaskId = taskId,
                StartTime = inProgressBackupJobToAdd.StartDateTime,
                Client = inProgressBackupJobToAdd.ClientName,
                Target = inProgressBackupJobToAdd.TargetName,
                Group = inProgressBackupJobToAdd.PolicyName
            };

            if (!jobs.ContainsKey(jobKey))
            {
                jobs.Add(
                    jobKey,
                    inProgressBackupJobToAdd);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Null or zero codes give 0. Listed codes map through errorCodeToSetMap and any other code
        /// gives BACKUP_SOFTWARE_ERROR, e.g. 9765393 gives BACKUP_TIMEOUT_ERROR and an unlisted 5
        /// gives BACKUP_SOFTWARE_ERROR.
        /// </summary>
        private long? GetErrorSet(long? errorCode)
        {
            if (errorCode == null || errorCode == 00)
                return 00;
            if (!errorCodeToSetMap.TryGetValue(errorCode.Value, out ErrorSet errorSet))
                errorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
            return (long?)errorSet;
        }

        private void AddJobMessage(
            BackupJob backupJob,
            string errorCode,
            long? errorSet,
            string jobMessage)
        {
            if (backupJob == null)
                return;

            // The event is dated at the job's StartDate and counts as an error only when errorSet
            // is neither null nor 0, so GetErrorSet's 0 for a clean result yields an event with
            // ErrorCount 0.
            EventMessageHelper.AddMessage(
                backupJob,
                "Backup completed with status " + jobMessage,
                backupJob.StartDate,
                errorCode,
                errorSet,
                ((errorSet == null) || (errorSet == 0)) ? false : true);
        }

        /// <summary>
        /// Copies the level code, name and canonical name from level onto the job, so level must
        /// not be null.
        /// </summary>
        private static void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }
    }
}
