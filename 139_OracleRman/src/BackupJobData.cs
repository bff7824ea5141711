/*
 * Converts RMAN job rows, gathered in BackupJobData objects with their messages and file lists,
 * into BackupJob records for finished jobs and InProgressBackupJob records for running ones. Both
 * builders read every row in turn and use the same helpers: GetLevel for the backup level,
 * GetCanonicalType for the media type, and ConvertTimeToUtc and ToSelrifenDate for times, which
 * are local to the server time zone. For finished jobs, each message becomes a BackupEvent through
 * CreateJobEventFromMessageData, which calls GetErrorSet. GetErrorSet maps Oracle and RMAN error
 * codes to an ErrorSet using the static dictionaries and range table at the end of the class.
 */
namespace OracleRman
{

    using Selrifen.ManagedAPI.Extensions;
    using System;
    using System.Collections.Generic;
    using Selrifen.ManagedAPI;
    using System.Linq;

    /// <summary>
    /// Used this way due to the later need for other processing
    /// as well as for producing an InProgressBackupJob record
    /// </summary>
    public class BackupJobData
    {
        /// <summary>
        /// Every list starts empty rather than null, so GetFileCount and the message loops can read
        /// them without null checks.
        /// </summary>
        public BackupJobData()
        {
            Messages = new List<MessageData>();
            InputDataFiles = new List<string>();
            ArchiveLogs = new List<string>();
            ControlFiles = new List<string>();
            SPFiles = new List<string>();
        }

        // DBs can be container DBs or pluggable DBs. PDBS can't back up separately so DbName is always the CDB
        public string SchemaName { get; set; }
        public string DbName { get; set; }
        public string PdbName { get; set; }
        public decimal DbId { get; set; }
        public decimal DbKey { get; set; }
        public decimal SessionKey { get; set; }
        public decimal RcRmanStatusJobKey { get; set; }
        /// <summary>
        /// Matched by prefix and ignoring case, for example "FAILED" or "COMPLETED...", both in
        /// GetBackupJobs and in GetInProgressJobStatus.
        /// </summary>
        public string Status { get; set; }
        public string OutputDeviceType { get; set; }
        public string Operation { get; set; }
        public string JobType { get; set; }
        public DateTime StartDateTimeLocal { get; set; }
        public DateTime EndDateTimeLocal { get; set; }
        /// <summary>
        /// Null passes through to a null ExpirationDate on the produced job.
        /// </summary>
        public DateTime? ProtectionTime { get; set; }
        public decimal InputByteCount { get; set; }
        public decimal OutputByteCount { get; set; }
        public long FileCount { get; set; }
        public int ErrorCount { get; set; }
        /// <summary>
        /// Null makes GetLevel choose the level from JobType instead.
        /// </summary>
        public decimal? IncrementalLevel { get; set; }
        public string Client { get; set; }
        public string Target { get; set; }
        public string GroupSession { get; set; }
        public string GroupName { get; set; }
        public DateTime GroupStartDateTimeLocal { get; set; }
        public DateTime GroupEndDateTimeLocal { get; set; }

        public List<string> InputDataFiles { get; set; }
        public List<string> ArchiveLogs { get; set; }
        public List<string> ControlFiles { get; set; }
        public List<string> SPFiles { get; set; }
        public List<MessageData> Messages { get; set; }

    }

    /// <summary>
    /// Holds one job message and cannot be changed after construction; whenever ErrorCode is set,
    /// ErrorMessageSource must be set too, because the event builders read its Value.
    /// </summary>
    public class MessageData
    {
        public MessageData(string text, DateTime time, int? errorCode = null, ErrorMessageSource? errorMessageSource = null)
        {
            Text = text;
            DateTimeLocal = time;
            ErrorCode = errorCode;
            ErrorMessageSource = errorMessageSource;
        }
        public string Text { get; private set; }
        public DateTime DateTimeLocal { get; private set; }
        public int? ErrorCode { get; private set; }
        public ErrorMessageSource? ErrorMessageSource { get; private set; }
    }

    /// <summary>
    /// One row of the RMAN error table: GetErrorSet treats From as inclusive and To as exclusive.
    /// </summary>
    public class ErrorCodeRange
    {
        public ErrorCodeRange(int from, int to, ErrorSet errorSet)
        {
            From = from;
            To = to;
            ErrorSet = errorSet;
        }
        public int From { get; set; }
        public int To { get; set; }
        public ErrorSet ErrorSet { get; set; }
    }

    public static class BackupJobHelper
    {
        private const int MsecInSec = 1000;

        public static List<BackupJob> GetBackupJobs(IEnumerable<BackupJobData> backupJobData, TimeZoneInfo serverTimeZone, string catalogHost,
            BackupJobEventsSelection backupJobEventsSelection)
        {
            // The enum value itself is the number of non-error messages kept per job.
            var numOfMessagesToProcess = (int)backupJobEventsSelection;

            var returnValue = new List<BackupJob>();

            foreach (var bjd in backupJobData)
            {
                var job = new BackupJob();
                // The trailing Guid gives each produced record a new key on every call, even when
                // the same job row is read again.
                job.Key = $"{bjd.DbId}_{bjd.SessionKey}_{bjd.RcRmanStatusJobKey}_{Guid.NewGuid()}";

                int processedMessagesCount = 0;

                foreach (var msg in bjd.Messages)
                {
                    var backupEvent = CreateJobEventFromMessageData(msg, serverTimeZone);
                    // A message counts as an error when its error code maps to a nonzero ErrorSet;
                    // such events skip the limit below and do not use up any of it.
                    if (backupEvent.ErrorSet != 0) // events carrying an error are always kept
                    {
                        job.BackupEvent.Add(backupEvent);
                    }
                    else
                    {
                        // Example with a limit of 2 and five non-error messages: messages 1 and 2
                        // are kept, message 3 is kept with its text replaced by the notice below,
                        // and the count reaches 3, so messages 4 and 5 are dropped.
                        if (processedMessagesCount < numOfMessagesToProcess)
                        {
                            job.BackupEvent.Add(backupEvent);
                            processedMessagesCount++;
                        }
                        else
                        {
                            if (backupJobEventsSelection != BackupJobEventsSelection.ErrorsOnly)
                            {
                                if (processedMessagesCount == numOfMessagesToProcess)
                                {
                                    // Once the limit is reached, one more message is kept to show the user that more messages are available.
                                    // It does not count as an error.
                                    backupEvent.MessageText = "Supressing additional messages..";
                                    job.BackupEvent.Add(backupEvent);
                                    processedMessagesCount++;
                                }
                            }
                        }
                    }
                }
                // The job error count is the sum over the kept events only, and dropped messages
                // never carry errors.
                job.ErrorCount =
                    job.BackupEvent.Sum(
                        be =>
                            be.ErrorCount);

                // A failed status with no mapped error would otherwise look like a clean job, so
                // one synthetic error event dated at the job start is added to make the count 1.
                if (bjd.Status.StartsWith("FAILED", StringComparison.InvariantCultureIgnoreCase) && job.ErrorCount == 0)
                {
                    var backupEvent = new BackupEvent();
                    backupEvent.MessageText = "Unknown error";
                    backupEvent.EventDate = bjd.StartDateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                    backupEvent.ErrorSet = 16384;
                    backupEvent.ErrorCount = 1;
                    backupEvent.ProprietaryErrorCode = string.Empty;

                    job.BackupEvent.Add(backupEvent);
                    job.ErrorCount += backupEvent.ErrorCount;
                }

                // The decimal-to-long cast drops any fraction and throws OverflowException if the
                // value lies outside the long range.
                job.ByteCount = (long)bjd.InputByteCount;
                job.BytesBackedUp = (long)bjd.InputByteCount;
                job.BytesCompressed = (long)bjd.OutputByteCount;
                var level = GetLevel(bjd.IncrementalLevel, bjd.JobType);
                job.LevelCode = level.LevelCode;
                job.LevelName = level.LevelName; // the level, by itself
                job.CanonicalLevel = level.CanonicalName; // the level, by itself
                // The pluggable DB is joined to its container name when present, so DbName "CDB1",
                // PdbName "PDB1" and DbId 123 give "CDB1:PDB1 (123)", and an empty PdbName gives
                // "CDB1 (123)".
                job.ClientName = $"{(string.IsNullOrEmpty(bjd.PdbName) ? bjd.DbName : ($"{bjd.DbName}:{bjd.PdbName}"))} ({bjd.DbId})";
                job.TargetName = GetTargetName(bjd);
                job.Description = $"Job Type: {bjd.Operation} {bjd.JobType}, DB Name: {bjd.DbName}, Session Key: {bjd.SessionKey}";
                if(!string.IsNullOrEmpty(bjd.SchemaName))
                {
                    job.Description = $"Schema Name: {bjd.SchemaName}, {job.Description}";
                }
                job.ExpirationDate = bjd.ProtectionTime?.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                job.FileCount = GetFileCount(bjd);
                job.GroupDate = bjd.GroupStartDateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                // The duration is in milliseconds, with the fraction cut off; an end earlier than
                // the start gives a negative value.
                job.GroupDuration = (long)(bjd.GroupEndDateTimeLocal - bjd.GroupStartDateTimeLocal).TotalMilliseconds;
                job.GroupSession = $"{bjd.DbId}_{bjd.SessionKey}";
                job.GroupName = catalogHost; // The Catalog Server is meant to group jobs for this plug-in
                job.StartDate = bjd.StartDateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                job.JobDuration = (long)(bjd.EndDateTimeLocal - bjd.StartDateTimeLocal).TotalMilliseconds;
                // The queued date is set equal to the start date, so the queue time reported is
                // zero.
                job.QueuedDate = job.StartDate;
                job.ProprietaryType = bjd.OutputDeviceType;
                job.CanonicalType = GetCanonicalType(bjd.OutputDeviceType);

                returnValue.Add(job);
            }

            return returnValue;
        }

        /// <summary>
        /// Builds one InProgressBackupJob per row, with the same fields as GetBackupJobs but
        /// durations in whole seconds, no events or file count, and a client name built from DbName
        /// alone.
        /// </summary>
        public static List<InProgressBackupJob> GetInProgressBackupJobs(IEnumerable<BackupJobData> backupJobData, TimeZoneInfo serverTimeZone)
        {
            var returnValue = new List<InProgressBackupJob>();

            foreach (var bjd in backupJobData)
            {
                var job = new InProgressBackupJob();
                job.Key = $"{bjd.DbId}_{bjd.SessionKey}_{bjd.RcRmanStatusJobKey}_{Guid.NewGuid()}";
                foreach (var msg in bjd.Messages)
                {
                    CreateJobEventFromMessageData(msg, serverTimeZone);
                }
                var level = GetLevel(bjd.IncrementalLevel, bjd.JobType);
                job.LevelCode = level.LevelCode;
                job.ProprietaryLevel = level.LevelName; // the level, by itself
                job.CanonicalLevel = level.CanonicalName; // the level, by itself
                job.ByteCount = (long)bjd.InputByteCount;
                job.ClientName = $"{bjd.DbName} ({bjd.DbId})";
                job.Description = $"Job Type: {bjd.Operation} {bjd.JobType}, DB Name: {bjd.DbName}, Session Key: {bjd.SessionKey}";
                if (!string.IsNullOrEmpty(bjd.SchemaName))
                {
                    job.Description = $"Schema Name: {bjd.SchemaName}, {job.Description}";
                }

                job.StartDateTime = bjd.StartDateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                // TotalSeconds is truncated, so 90.7 seconds gives 90.
                job.BackupDurationSeconds = (long)(bjd.EndDateTimeLocal - bjd.StartDateTimeLocal).TotalSeconds;
                job.QueuedDateTime = job.StartDateTime;
                job.QueuedDurationSeconds = 0;
                job.ExpirationDate = bjd.ProtectionTime?.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                job.Status = GetInProgressJobStatus(bjd.Status);
                job.GroupDateTime = bjd.GroupStartDateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
                job.GroupDuration = (long)(bjd.GroupEndDateTimeLocal - bjd.GroupStartDateTimeLocal).TotalSeconds;
                job.ProprietaryType = bjd.OutputDeviceType;
                job.CanonicalType = GetCanonicalType(bjd.OutputDeviceType);

                returnValue.Add(job);
            }

            return returnValue;
        }

        /// <summary>
        /// Maps the catalog status text to an in-progress status after upper-casing it;
        /// sourceStatus must not be null. "COMPLETED" and "RUNNING" match as prefixes, but only the
        /// exact text "FAILED" gives FailedIP. A longer status starting with FAILED is logged and
        /// returns "UNKNOWN".
        /// </summary>
        private static string GetInProgressJobStatus(string sourceStatus)
        {
            const string StatusSuccessIP = "SuccessIP";
            const string StatusFailedIP = "FailedIP";
            const string StatusRunning = "Running";

            sourceStatus = sourceStatus.ToUpper();
            if (sourceStatus.StartsWith("COMPLETED"))
            {
                return StatusSuccessIP;
            }
            else if (sourceStatus == "FAILED")
            {
                return StatusFailedIP;
            }
            else if (sourceStatus.StartsWith("RUNNING"))
            {
                return StatusRunning;
            }
            else
            {
                // not expected since Status comes from db query
                Logger.LogError("Unexpected job status: {0}", sourceStatus);
                return "UNKNOWN";
            }
        }

        /// <summary>
        /// Copies the text and the UTC time, then classifies the error code. With no code, the
        /// event has zero errors and an empty proprietary code. With a code, ErrorCount is set to 1
        /// only when GetErrorSet gives a nonzero set. The prefix depends on the source, so Oracle
        /// code 1013 becomes "ORA-1013" with BACKUP_ABORTED_ERROR.
        /// </summary>
        public static BackupEvent CreateJobEventFromMessageData(MessageData message, TimeZoneInfo serverTimeZone)
        {
            var jobEvent = new BackupEvent();

            jobEvent.MessageText = message.Text;
            jobEvent.EventDate = message.DateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
            if (message.ErrorCode == null)
            {
                jobEvent.ErrorCount = 0;
                jobEvent.ProprietaryErrorCode = "";
                jobEvent.ErrorSet = 0;
            }
            else
            {
                // ErrorMessageSource.Value throws InvalidOperationException if the message has a
                // code but no source.
                jobEvent.ErrorSet = (long)GetErrorSet(message.ErrorCode.Value, message.ErrorMessageSource.Value);
                if (jobEvent.ErrorSet != 0)
                {
                    jobEvent.ErrorCount = 1;
                }
                jobEvent.ProprietaryErrorCode = message.ErrorMessageSource == ErrorMessageSource.Oracle ? $"ORA-{message.ErrorCode}" : $"RMAN-{message.ErrorCode}";
            }

            return jobEvent;
        }

        /// <summary>
        /// Applies the same classification as CreateJobEventFromMessageData but fills a ServerEvent
        /// instead of a BackupEvent.
        /// </summary>
        public static ServerEvent CreateServerEventFromMessageData(MessageData message, TimeZoneInfo serverTimeZone)
        {
            var serverEvent = new ServerEvent();

            serverEvent.MessageText = message.Text;
            serverEvent.EventDate = message.DateTimeLocal.ConvertTimeToUtc(serverTimeZone).ToSelrifenDate();
            if (message.ErrorCode == null)
            {
                serverEvent.ErrorCount = 0;
                serverEvent.ProprietaryErrorCode = "";
                serverEvent.ErrorSet = 0;
            }
            else
            {
                serverEvent.ErrorSet = (long)GetErrorSet(message.ErrorCode.Value, message.ErrorMessageSource.Value);
                if (serverEvent.ErrorSet != 0)
                {
                    serverEvent.ErrorCount = 1;
                }
                serverEvent.ProprietaryErrorCode = message.ErrorMessageSource == ErrorMessageSource.Oracle ? $"ORA-{message.ErrorCode}" : $"RMAN-{message.ErrorCode}";
            }

            return serverEvent;
        }

        /// <summary>
        /// Oracle codes are looked up in OracleErrorCodeDict only. Any other source is treated as
        /// RMAN: the exact-code dictionary is checked first, then the range table, and the first
        /// range that contains the code wins. Examples: 566 gives BACKUP_MEDIA_UNAVAILABLE_ERROR
        /// from the dictionary, 600 gives BACKUP_SOFTWARE_ERROR from the range 550 to 999, and 999
        /// or codes below 550 match no range and give BACKUP_UNKNOWN_ERROR.
        /// </summary>
        private static ErrorSet GetErrorSet(int code, ErrorMessageSource errorMessageSource)
        {
            if (errorMessageSource == ErrorMessageSource.Oracle)
            {
                if (OracleErrorCodeDict.ContainsKey(code))
                {
                    return OracleErrorCodeDict[code];
                }
                else
                {
                    return ErrorSet.BACKUP_UNKNOWN_ERROR;
                }
            }
            else if (RmanErrorCodeDict.ContainsKey(code))
            {
                return RmanErrorCodeDict[code];
            }
            else
            {
                // To is exclusive here, so each range's last listed number, such as 1999 or 12999,
                // falls outside it.
                var errorRange = RmanErrorRanges.FirstOrDefault(errRange => code >= errRange.From && code < errRange.To);
                if (errorRange != null)
                {
                    return errorRange.ErrorSet;
                }
                else
                {
                    return ErrorSet.BACKUP_UNKNOWN_ERROR;
                }
            }
        }

        /// <summary>
        /// Counts all four file kinds together; a list set to null by a caller would throw here.
        /// </summary>
        private static int GetFileCount(BackupJobData bjd)
        {
            return bjd.InputDataFiles.Count + bjd.ControlFiles.Count + bjd.ArchiveLogs.Count + bjd.SPFiles.Count;
        }

        private static class CanonicalLevel
        {
            public const string Full = "Full";
            public const string Incremental = "Incremental";
            public const string Archival = "Archival";
            public const string Other = "Other";
        }

        /// <summary>
        /// The Level objects are shared between calls, so any change to a returned Level affects
        /// every later job that gets the same entry.
        /// </summary>
        public static Dictionary<string, Level> LevelDict = new Dictionary<string, Level>()
        {
            {"full", new Level() {LevelCode = 0, CanonicalName = CanonicalLevel.Full, LevelName = "full"}},
            {"incr0", new Level() {LevelCode = 1, CanonicalName = CanonicalLevel.Full, LevelName = "incr0"}},
            {"incr1", new Level() {LevelCode = 2, CanonicalName = CanonicalLevel.Incremental, LevelName = "incr1"}},
            {"archivelog", new Level() {LevelCode = 3, CanonicalName = CanonicalLevel.Archival, LevelName = "archivelog"}},
            {"other", new Level() {LevelCode = 100, CanonicalName = CanonicalLevel.Other, LevelName = "other"}}
        };

        /// <summary>
        /// Explicit level 0 maps to incr0 (canonical Full, code 1) and level 1 maps to incr1. With
        /// no level, JobType decides, ignoring case: "ARCHIVELOG", "DB INCR" or "DB FULL". Any
        /// other JobType gets a new Level with code 100 and the lower-cased JobType as its name, so
        /// "BACKUPSET" gives "backupset". Any other explicit level, such as 2, returns the shared
        /// "other" entry.
        /// </summary>
        private static Level GetLevel(decimal? incrementalLevel, string jobType)
        {
            const int Incremental = 1;
            if (incrementalLevel == 0)
                return LevelDict["incr0"];
            if (incrementalLevel == Incremental)
                return LevelDict["incr1"];
            if (incrementalLevel == null)
            {
                if ("ARCHIVELOG".Equals(jobType, StringComparison.InvariantCultureIgnoreCase))
                    return LevelDict["archivelog"];
                else if ("DB INCR".Equals(jobType, StringComparison.InvariantCultureIgnoreCase))
                    return LevelDict["incr1"];
                else if ("DB FULL".Equals(jobType, StringComparison.InvariantCultureIgnoreCase))
                    return LevelDict["full"];
                else
                {
                    var otherLevel = LevelDict["other"];
                    // A new object is built so that the custom name does not overwrite the shared
                    // "other" entry; JobType must not be null on this path.
                    var returnValue = new Level() {LevelCode = otherLevel.LevelCode, CanonicalName = otherLevel.CanonicalName, LevelName = jobType.ToLowerInvariant()};
                    return returnValue;
                }
            }
            return LevelDict["other"];
        }

        private static string GetTargetName(BackupJobData bjd)
        {
            // The target is simply the upper-cased JobType, for example "DB FULL".
            return bjd.JobType.ToUpper();
        }

        private static string GetCanonicalType(string proprietaryMediaType)
        {
            // Matching ignores case; "*" and any unknown device type both map to Undefined.
            switch (proprietaryMediaType.ToUpper())
            {
                case "DISK":
                    return BackupJob.CanonicalTypes.Disk.GetStringValue();
                case "SBT_TAPE":
                    return BackupJob.CanonicalTypes.Tape.GetStringValue();
                case "*":
                default:
                    return BackupJob.CanonicalTypes.Undefined.GetStringValue();
            }

        }

        /// <summary>
        /// Ranges do not overlap and are searched in order; each To bound is exclusive when
        /// GetErrorSet tests a code.
        /// </summary>
        private static readonly ErrorCodeRange[] RmanErrorRanges = new ErrorCodeRange[]
        {
            new ErrorCodeRange(550, 999, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(1000, 1999, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(2000, 2999, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(3000, 3999, ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorCodeRange(4000, 4999, ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorCodeRange(5000, 5499, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(5500, 5999, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(6000, 6999, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(7000, 7999, ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorCodeRange(8000, 8999, ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorCodeRange(9000, 9999, ErrorSet.BACKUP_SOFTWARE_ERROR),
            new ErrorCodeRange(10000, 10999, ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorCodeRange(11000, 11999, ErrorSet.BACKUP_NOT_AN_ERROR),
            new ErrorCodeRange(12000, 12999, ErrorSet.BACKUP_NOT_AN_ERROR)
        };

        private static Dictionary<int, ErrorSet> RmanErrorCodeDict = new Dictionary<int, ErrorSet>() // If used will OVERRIDE any value derived by the range<From,To>
        {
            {566, ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR}, { 568, ErrorSet.BACKUP_ABORTED_ERROR }
        };

        private static Dictionary<int, ErrorSet> OracleErrorCodeDict = new Dictionary<int, ErrorSet>()
        {
            {1013, ErrorSet.BACKUP_ABORTED_ERROR }
        };
        public static HashSet<int> ErrorCodesToIgnore = new HashSet<int>() { 569, 571 };
    }

}
