/*
 * Converts imported backup job rows into BackupJob objects and into a distinct list of clients.
 * The constructor stores the rows and builds Clients at once, while GetBackupJobs maps each row
 * and records the latest start time, so LatestCompletionDate has meaning only after that call.
 * Each row's level text is resolved through the static BackupLevelNameMap, and its proprietary
 * type is reduced by keyword to a canonical type. Each log message gets an error category by
 * searching its text for keywords in MessageMap. A failure on any row is logged and rethrown with
 * that row's line number, ending the whole mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Channels;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Gap.Dto;

namespace Gap.Mappers
{
    internal class BackupJobMapper
    {
        #region BackupJobMapper Constructor and properties
        /// <summary>
        /// The rows given to the constructor, held by reference and walked in order by
        /// GetBackupJobs.
        /// </summary>
        private readonly List<BackupDataGapDto> _backupJobsDto;

        /// <summary>
        /// Lowercase names of the four MessageLogs columns, in property order.
        /// </summary>
        public static List<string> LogMessageHeaders = new List<string>
        {
            "logmessage",
            "logdatetime",
            "logerrorcode",
            "iserror"
        };

        /// <summary>
        /// One Client per distinct combination of client fields, fixed at construction from the
        /// rows present then.
        /// </summary>
        public readonly List<Client> Clients;
        /// <summary>
        /// Holds the greatest StartDatetime seen. It stays default(DateTime) until GetBackupJobs
        /// runs and is not reset between calls, so repeated calls keep the maximum.
        /// </summary>
        public DateTime LatestCompletionDate;

        private static readonly char[] SkipTokens = { ':', ' ', '\t' };

        /// <summary>
        /// Clients is built immediately and materialised with ToList, so later additions to the row
        /// list reach GetBackupJobs but not Clients.
        /// </summary>
        public BackupJobMapper(List<BackupDataGapDto> jobsDto)
        {
            _backupJobsDto = jobsDto;
            Clients = MapClients(jobsDto);
        }
        #endregion

        #region Backup Job Mapper Methods
        /// <summary>
        /// Maps every row in order and updates LatestCompletionDate along the way. A mapping
        /// failure propagates out of the loop, so no list is returned, and LatestCompletionDate
        /// then reflects only the rows before the failing one.
        /// </summary>
        public List<BackupJob> GetBackupJobs()
        {
            Logger.LogDomInfo(Msg.MsgMapping);
            List<BackupJob> BackupJobsMapped = new List<BackupJob>();
            foreach (BackupDataGapDto job in _backupJobsDto)
            {
                BackupJob backupJob = MapJobToBackupJob(job);
                if(backupJob != null) BackupJobsMapped.Add(backupJob);

                // default(DateTime) means no date yet, so the first row always sets it, and later
                // rows replace it only when they start later; start times of 10:00, 09:00 and
                // 11:00 leave 11:00.
                if (LatestCompletionDate.Equals(default(DateTime)) || job.StartDatetime > LatestCompletionDate)
                {
                    LatestCompletionDate = job.StartDatetime;
                }
            }
            return BackupJobsMapped;
        }

        /// <summary>
        /// Builds one Client per row, putting Const.ClientTypeDefault in place of null client
        /// types. It then groups on all ten fields and keeps the first Client of each group, in
        /// first-seen order. Anonymous-type keys compare each field by value, ordinally and
        /// case-sensitively, with nulls equal to each other. So two rows for 'host1' that differ
        /// only in VMName yield two clients, and 'host1' and 'Host1' also stay apart.
        /// </summary>
        List<Client> MapClients(List<BackupDataGapDto> jobsDto)
        {
            // Get Unique Clients
            return jobsDto
                .Select(c => new Client
                {
                    ClientName = c.ClientName,
                    ClientOs = c.ClientOS,
                    ClientVersion = c.ClientVersion,
                    Contact = c.Contact,
                    ProprietaryClientType = c.ProprietaryClientType ?? Const.ClientTypeDefault,
                    CanonicalClientType = c.CanonicalClientType ?? Const.ClientTypeDefault,
                    ClientDescription = c.ClientDescription,
                    Tag = c.ClientTag,
                    Vm_Uuid = c.VmInstanceUuid,
                    Vm_Key = c.VMName,
                })
                .GroupBy(c => new
                {
                    c.ClientName,
                    c.ClientOs,
                    c.ClientVersion,
                    c.Contact,
                    c.ProprietaryClientType,
                    c.CanonicalClientType,
                    c.ClientDescription,
                    c.Tag,
                    c.Vm_Uuid,
                    c.Vm_Key
                })
                .Select(c => c.FirstOrDefault()).ToList();
        }

        /// <summary>
        /// Copies one row into a new BackupJob, using -1 for absent counts and empty text for
        /// absent strings. It derives fallbacks for target, group, expiration, level and type
        /// before attaching events built from the row's messages.
        /// </summary>
        BackupJob MapJobToBackupJob(BackupDataGapDto job)
        {
            try
            {
                // JobDurationSeconds is scaled to milliseconds, so 90 becomes 90000 and null
                // becomes 0. StartDate and QueuedDate both take the start time. JobSession is
                // prefixed with 'id=' in every case, and a null session leaves just 'id='. Key is
                // the row's LineNumber as text.
                BackupJob backupJob = new BackupJob
                {
                    Key = $"{job?.LineNumber}",
                    Description = job?.Description ?? string.Empty,
                    StartDate = SelrifenUtils.ToSelrifenDate(job.StartDatetime),
                    QueuedDate = SelrifenUtils.ToSelrifenDate(job.StartDatetime),
                    JobDuration = job?.JobDurationSeconds * 1000 ?? 0,
                    JobSession = "id=" + job.JobSession,
                    BytesBackedUp = job?.BytesBackedUp ?? -1
                };

                // ByteCount falls back to the BytesBackedUp value just filled in: a null ByteCount
                // with BytesBackedUp 500 gives 500, and both null gives -1.
                backupJob.ByteCount = job?.ByteCount ?? backupJob?.BytesBackedUp ?? -1;
                backupJob.BytesProtected = job?.BytesProtected ?? -1;
                backupJob.BytesCompressed = job?.BytesCompressed ?? -1;
                backupJob.BytesPostDedup = job?.BytesPostDedup ?? -1;

                backupJob.ClientName = job?.ClientName ?? string.Empty;
                backupJob.TargetName = job?.TargetName ?? string.Empty;
                // An empty or null target name is replaced by the client name, so TargetName is
                // empty only when ClientName is too.
                backupJob.TargetName = string.IsNullOrEmpty(backupJob.TargetName) ? backupJob.ClientName : backupJob.TargetName;

                // DateTime.MinValue, the value of a DateTime never set, means no group date, so
                // the converted start date is reused. A null GroupDuration likewise takes
                // JobDuration, which is already in milliseconds, while a supplied GroupDuration is
                // copied as given.
                backupJob.GroupDate = job.GroupDate != DateTime.MinValue ? SelrifenUtils.ToSelrifenDate(job.GroupDate) : backupJob.StartDate;
                backupJob.GroupDuration = job?.GroupDuration ?? backupJob.JobDuration;
                backupJob.GroupName = job.GroupName;
                // The group session prefers the row's GroupSession, then its JobSession, then
                // empty text. Because ?? skips only null, an empty but non-null GroupSession is
                // kept rather than replaced by JobSession. A Legacy row left with an empty session
                // takes its Comment instead.
                backupJob.GroupSession = job.GroupSession ?? job?.JobSession ?? "";
                if (string.IsNullOrEmpty(backupJob.GroupSession) && job.Legacy)
                {
                    backupJob.GroupSession = job?.Comment ?? string.Empty;
                }

                backupJob.PolicyName = job?.PolicyName ?? string.Empty;
                backupJob.ScheduleName = job?.ScheduleName ?? string.Empty;

                // An explicit expiration date wins. Otherwise a positive RetentionDays is added to
                // the start time, so a 30-day retention gives start plus 30 days. Zero or negative
                // retention leaves ExpirationDate unassigned.
                if (job.ExpirationDate != DateTime.MinValue)
                {
                    backupJob.ExpirationDate = SelrifenUtils.ToSelrifenDate(job.ExpirationDate);
                }
                else
                {
                    int retentionDays = job?.RetentionDays ?? -1;
                    if (retentionDays > 0)
                    {
                        backupJob.ExpirationDate = SelrifenUtils.ToSelrifenDate(job.StartDatetime.AddDays(retentionDays));
                    }
                }

                // Null level text is passed as empty so that GetJobLevel returns the 'unknown'
                // entry; the chosen code, name and canonical name are then copied onto the job.
                Level level = GetJobLevel(job?.CanonicalLevel ?? string.Empty);
                PopulateLevelInfo(backupJob, level);

                backupJob.ProprietaryType = job?.ProprietaryType ?? string.Empty;
                // The canonical type comes from the already defaulted ProprietaryType, so a null
                // type ends up as Other.
                backupJob.CanonicalType = GetCanonicalType(backupJob.ProprietaryType);

                backupJob.FileCount = job?.FileCount ?? -1;

                backupJob.Comment = job?.Comment ?? string.Empty;
                backupJob.GroupID = job?.GroupID ?? -1;
                backupJob.VMInstanceUuid = job?.VmInstanceUuid ?? string.Empty;
                backupJob.ErrorSet = job.ErrorSet;

                // JobMessages
                AddJobMessages(backupJob, job);

                return backupJob;
            }
            catch (Exception e)
            {
                // Any exception in the mapping, including one from AddJobMessages, is logged and
                // rethrown as a plain Exception. Its text holds the row's LineNumber and the
                // original message; the original exception object is not passed on.
                var errorMessage = string.Format(Msg.MsgJobMapp, job.LineNumber, e.Message);
                Logger.LogError(errorMessage);
                throw new Exception(errorMessage);
            }
        }

        /// <summary>
        /// Resolves level text to a Level. Empty text returns the 'unknown' entry, code 21. Other
        /// text is lowercased and looked up, so 'FULL' returns the shared Full entry with code 5.
        /// Text is not trimmed, so ' full' misses its key, and so does 'duplication (write)' with a
        /// space. Such text gets code 20 and canonical name Other, with LevelName keeping the text
        /// as given.
        /// </summary>
        Level GetJobLevel(string level)
        {
            if(string.IsNullOrEmpty(level))
            {
                return BackupLevelNameMap[Const.UnknowLevel];
            }

            if (BackupLevelNameMap.ContainsKey(level.ToLowerInvariant()))
            {
                return BackupLevelNameMap[level.ToLowerInvariant()];
            }

            var levelOther = BackupLevelNameMap[Const.OtherLevel];
            // A copy of the shared static "other" entry takes the job's text, so the shared
            // entry keeps its own name for every later lookup.
            var levelUnkn = new Level
            {
                LevelCode = levelOther.LevelCode,
                LevelName = level,
                CanonicalName = levelOther.CanonicalName
            };
            return levelUnkn;
        }

        /// <summary>
        /// Copies the three values rather than keeping the Level, so the shared map entries
        /// returned for known levels are only read here.
        /// </summary>
        void PopulateLevelInfo(BackupJob backupJob, Level level)
        {
            backupJob.LevelCode = level.LevelCode;
            backupJob.LevelName = level.LevelName;
            backupJob.CanonicalLevel = level.CanonicalName;
        }
        
        /// <summary>
        /// Tests in order, ignoring case: blank or whitespace text gives Other, text containing
        /// 'data domain' gives DiskDisk, text containing 'tape' gives DiskTape, and anything else
        /// gives Disk. Order matters, so 'data domain to tape' gives DiskDisk.
        /// </summary>
        string GetCanonicalType(string proprietaryType)
        {
            BackupJob.CanonicalTypes CanonicalType;
            if (string.IsNullOrWhiteSpace(proprietaryType)) CanonicalType = BackupJob.CanonicalTypes.Other;
            else if (proprietaryType.Contains("data domain", StringComparison.InvariantCultureIgnoreCase)) CanonicalType = BackupJob.CanonicalTypes.DiskDisk;
            else if (proprietaryType.Contains("tape", StringComparison.InvariantCultureIgnoreCase)) CanonicalType = BackupJob.CanonicalTypes.DiskTape;
            else CanonicalType = BackupJob.CanonicalTypes.Disk;
            // If the chosen value yields a null string, the string of Other is used instead.
            return CanonicalType.GetStringValue() ?? BackupJob.CanonicalTypes.Other.GetStringValue();
        }

        /// <summary>
        /// Legacy rows get one fixed non-error event dated at the job's start, and their
        /// JobMessages are not read. Other rows get one event per non-blank message, in list order.
        /// </summary>
        void AddJobMessages(BackupJob backupJob, BackupDataGapDto job)
        {
            if (job.Legacy)
            {
                backupJob.BackupEvent.Add(CreateBackupEvent(Msg.MsgJobMsgLegacy, backupJob.StartDate, "", ErrorSet.BACKUP_NOT_AN_ERROR));
            }
            else
            {
                foreach (var logMsg in job.JobMessages)
                {
                    // Null, empty and whitespace-only messages produce no event.
                    if (string.IsNullOrEmpty(logMsg.LogMessage) || string.IsNullOrWhiteSpace(logMsg.LogMessage)) continue;

                    var logDate = logMsg.LogDateTime;
                    // An unset log time, DateTime.MinValue, takes the job's start time.
                    if (logDate == DateTime.MinValue)
                    {
                        logDate = job.StartDatetime;
                    }

                    // The text is lowercased only for keyword matching, since all MessageMap
                    // keywords are lowercase. The event keeps the original text, and a null error
                    // code becomes empty text.
                    backupJob.BackupEvent.Add(CreateBackupEvent(logMsg.LogMessage, SelrifenUtils.ToSelrifenDate(logDate), logMsg.LogErrorCode ?? String.Empty, 
                        GetErrorSetByMessage(logMsg.LogMessage.ToLowerInvariant(), logMsg.IsError)));
                }
            }
        }

        /// <summary>
        /// Stores the ErrorSet as its integer value.
        /// </summary>
        private static BackupEvent CreateBackupEvent(string message, long? eventDate, string proprietaryErrorCode, ErrorSet errorSet)
        {
            return new BackupEvent
            {
                MessageText = message,
                EventDate = eventDate,
                ProprietaryErrorCode = proprietaryErrorCode,
                ErrorSet = (int)errorSet
            };
        }

        #region Private Static Methods

        /// <summary>
        /// Categories are tried in insertion order and the first match wins, so the broad
        /// BackupError keywords such as "cannot" only apply when no earlier category matched. For
        /// example, "cannot connect" maps to BACKUP_MEDIA_UNAVAILABLE_ERROR.
        /// </summary>
        private static readonly Dictionary<ErrorSet, List<string>> MessageMap = new Dictionary<ErrorSet, List<string>>
        {
            {
                ErrorSet.BACKUP_MEDIA_UNAVAILABLE_ERROR, new List<string>
                {
                                "cannot access",
                                "cannot connect",
                                "authentication failed",
                                "connect failed",
                                "password",
                                "failed to connect"
                }

            },
            {
                ErrorSet.BACKUP_FILE_PERMISSION_ERROR, new List<string>
                {
                    
                                "not authorized",
                                "denied"
                }
            },
            {
                ErrorSet.BACKUP_NETWORK_ERROR, new List<string>
                {
                                "network error",
                                "networking issue",
                                "network connectivity",
                                "networking issue",
                                "cannot establish connection"
                }
            },
            {
                ErrorSet.BACKUP_ABORTED_ERROR, new List<string>
                {
                                "job aborted",
                                "cancelled",
                                "canceled"
                }
            },
            {
                ErrorSet.BACKUP_TIMEOUT_ERROR, new List<string>
                {
                                "exceeded time",
                                "time out",
                                "timed out",
                                "timeout"
                }
            },
            {
                ErrorSet.BACKUP_FILE_IO_ERROR, new List<string>
                {
                                "not enough space",
                                "no space",
                                "not enough free space",
                                "insufficient free disk space"
                }
            },
            {
                ErrorSet.BACKUP_SOFTWARE_ERROR, new List<string>
                {
                                "error code",
                                "code error",
                                "not complete successfully",
                                "not completed successfully",
                                "anomaly", "unable to", "unexpected", "finished with error", "error processing", "could not", "there is an error", "skipped backing", "error message", "failed to", "not allowed", "was unsuccessful", "0 successes", "cannot",
                                "error occurred", "error encountered", "error while", "error:",
                                "internal error", "operation failed",
                                "backup failed", "has failed", "was failed", "backup has failed",
                                "inaccessible", "skipped", "has missed", "refused", "unavailable", "has issued",
                                "activity failed", "command failed", "command completed with errors"
                }
            }
        };

        /// <summary>
        /// Returns the category of the first list, in dictionary enumeration order, that holds a
        /// keyword occurring anywhere in the message by ordinal substring search. With no match,
        /// IsError 1 gives BACKUP_SOFTWARE_ERROR and any other value gives BACKUP_NOT_AN_ERROR. For
        /// example, 'backup timed out' gives BACKUP_TIMEOUT_ERROR, 'access denied' gives
        /// BACKUP_FILE_PERMISSION_ERROR, and 'completed' with IsError 0 gives BACKUP_NOT_AN_ERROR.
        /// The message is expected in lowercase to match the keywords.
        /// </summary>
        private static ErrorSet GetErrorSetByMessage(string message, int isError)
        {
            foreach (var mssg in MessageMap)
            {
                if (mssg.Value.Exists(x => message.Contains(x)))
                {
                    return mssg.Key;
                }
            }

            return isError == 1 ? ErrorSet.BACKUP_SOFTWARE_ERROR : ErrorSet.BACKUP_NOT_AN_ERROR;
        }
        #endregion Private Methods

        #endregion Backup Job Mapper Methods

        #region Class Constants

        public static class Const
        {
            /// <summary>
            /// Six comma-separated header names; CantRequiredHeaderField holds this count, so
            /// change both together.
            /// </summary>
            public const string RequiredHeaderField = "clientname,targetname,canonicallevel,startdatetime,groupname,bytecount";

            /// <summary>
            /// Twelve header names, each matching a BackupDataGapDto property of the same name
            /// apart from letter case.
            /// </summary>
            public const string HeaderFieldLegacy = "clientname,targetname,startdatetime,expirationdate,hoursGMToffset,retentiondays,bytecount,canonicallevel,groupname,jobdurationseconds,errorset,comment";

            public const string Useragent =
                "Mozilla/5.0 (Windows NT 6.1; WOW64; rv:25.0) Gecko/20100101 Firefox/25.0";

            public const int CantRequiredHeaderField = 6;

            /// <summary>
            /// Used by MapClients for a null proprietary or canonical client type.
            /// </summary>
            public const string ClientTypeDefault = "Others";

            /// <summary>
            /// Keys into BackupLevelNameMap, so they must stay equal to its lowercase keys;
            /// 'unknown' serves empty level text and 'other' serves unrecognised text.
            /// </summary>
            public const string UnknowLevel = "unknown";

            public const string OtherLevel = "other";
        }
        #endregion Class Constants

        #region Messages
        public static class Msg
        {
            public const string MsgFileNotFound = "File does not exist. {0}";
            public const string MsgHeader = "Error reading header. {0}";

            public const string MsgConvertType = "cannot be converted to type";
            public const string MsgLineNull = "Line {0} ignored because is null or empty.";

            public const string MsgProcessingLine = "Processing line {0}. {1}";
            public const string MsgColumn = "Column {0}: {1}";

            public const string MsgColumnNotFound = "Unrecognized column {0} will be ignored.";
            public const string MsgColumnType = "Error converting value {0}. {1}";

            public const string MsgColumnNameMissing = "Column name must be defined ({0}).";
            public const string MsgColumnNoDefined = "No header defined for value {0}";
            public const string MsgHttpAccesinFile = "Error accesing the http file. Status code {0}";
            public const string MsgDeletingFile = "Error deleting temp file. {0}";
            public const string MsgHttpResponse = "Error in Http response. {0}";

            public const string MsgServPropMissing = "You must provide the {0}.";
            public const string MsgServerProp = "Server properties: {0}";
            public const string MsgNoRowSQL = "No rows found with the SQL query.";

            public const string MsgColumnCropped = "Warning: Line {0}. Field {1} has been trimmed because has more than {2} characters.";

            public const string MsgDateNotComplete = "Warning: Line {0}. Field {1} does not have the time complete.";
            public const string MsgDownloading = "Downloading data from {0}... ";
            public const string MsgExtracting = "Extracting data from {0}... ";
            public const string MsgTestConn = "Testing connection {0}... ";

            public const string MsgErrConn = "{0}: Failed to open connection. {1}";
            public const string MsgErrFileAccess = "{0}: Failed accesing file. {1}";
            public const string MsgErrExtracting = "{0}: Failed extracting data. {1}";
            public const string MsgErrGen = "{0}: {1}";

            public const string MsgJobMsgLegacy = "Error Set loaded from file import";
            /// <summary>
            /// Filled with the row's LineNumber and the exception message in MapJobToBackupJob.
            /// </summary>
            public const string MsgJobMapp = "Error mapping backup job. Line {0}. {1}";

            public const string MsgErrSQLQuery = "An error occurred executing the statement, please check the query syntax. {0}";

            public const string MsgMapping = "Mapping backup jobs";

            public const string MsgPath = "File path: {0}";
            public const string MsgDelimiterIncorrect = "Indicated delimiter not found in file({0}), please check the file and the server properties.";
            public const string MsgErrorScriptFilePath = "Error reading query in file {0}. {1}";
        }
        #endregion Messages

        #region Maps

        /// <summary>
        /// Keys are lowercase because GetJobLevel lowercases its input before the lookup; codes run
        /// from 0 to 21 in entry order. Known levels return these shared instances directly, so
        /// changing a field on one would change it for every later job. Only the 'other' entry is
        /// copied before use.
        /// </summary>
        public static readonly Dictionary<string, Level> BackupLevelNameMap =
            new Dictionary<string, Level>()
            {
                {
                    "archival", new Level
                    {
                        LevelCode = 0,
                        LevelName = "Archival",
                        CanonicalName = "Archival"
                    }
                },
                {
                    "copy", new Level
                    {
                        LevelCode = 1,
                        LevelName = "Copy",
                        CanonicalName = "Copy"
                    }
                },
                {
                    "differential", new Level
                    {
                        LevelCode = 2,
                        LevelName = "Differential",
                        CanonicalName = "Differential"
                    }
                },
                {
                    "duplicate", new Level
                    {
                        LevelCode = 3,
                        LevelName = "Duplicate",
                        CanonicalName = "Duplicate"
                    }
                },
                {
                    "duplication(write)", new Level
                    {
                        LevelCode = 4,
                        LevelName = "Duplication (Write)",
                        CanonicalName = "Duplication (Write)"
                    }
                },
                {
                    "full", new Level
                    {
                        LevelCode = 5,
                        LevelName = "Full",
                        CanonicalName = "Full"
                    }
                },
                {
                    "incremental", new Level
                    {
                        LevelCode = 6,
                        LevelName = "Incremental",
                        CanonicalName = "Incremental"
                    }
                },
                {
                    "manual", new Level
                    {
                        LevelCode = 7,
                        LevelName = "Manual",
                        CanonicalName = "Manual"
                    }
                },
                {
                    "partial", new Level
                    {
                        LevelCode = 8,
                        LevelName = "Partial",
                        CanonicalName = "Partial"
                    }
                },
                {
                    "recovery point", new Level
                    {
                        LevelCode = 9,
                        LevelName = "Recovery Point",
                        CanonicalName = "Recovery Point"
                    }
                },
                {
                    "replication read", new Level
                    {
                        LevelCode = 10,
                        LevelName = "Replication Read",
                        CanonicalName = "Replication Read"
                    }
                },
                {
                    "replication write", new Level
                    {
                        LevelCode = 11,
                        LevelName = "Replication Write",
                        CanonicalName = "Replication Write"
                    }
                },
                {
                    "restore", new Level
                    {
                        LevelCode = 12,
                        LevelName = "Restore",
                        CanonicalName = "Restore"
                    }
                },
                {
                    "severed", new Level
                    {
                        LevelCode = 13,
                        LevelName = "Severed",
                        CanonicalName = "Severed"
                    }
                },
                {
                    "skip", new Level
                    {
                        LevelCode = 14,
                        LevelName = "Skip",
                        CanonicalName = "Skip"
                    }
                },
                {
                    "snapshot", new Level
                    {
                        LevelCode = 15,
                        LevelName = "Snapshot",
                        CanonicalName = "Snapshot"
                    }
                },
                {
                    "synthetic full", new Level
                    {
                        LevelCode = 16,
                        LevelName = "Synthetic Full",
                        CanonicalName = "Synthetic Full"
                    }
                },
                {
                    "transaction log", new Level
                    {
                        LevelCode = 17,
                        LevelName = "Transaction Log",
                        CanonicalName = "Transaction Log"
                    }
                },
                {
                    "verify", new Level
                    {
                        LevelCode = 18,
                        LevelName = "Verify",
                        CanonicalName = "Verify"
                    }
                },
                {
                    "n/a", new Level
                    {
                        LevelCode = 19,
                        LevelName = "N/A",
                        CanonicalName = "N/A"
                    }
                },
                {
                    "other", new Level
                    {
                        LevelCode = 20,
                        LevelName = "Other",
                        CanonicalName = "Other"
                    }
                },
                {
                    "unknown", new Level
                    {
                        LevelCode = 21,
                        LevelName = "Unknown",
                        CanonicalName = "Unknown"
                    }
                }
            };

        #endregion Maps
    }
}
