/*
 * Turns rows from a backup server's reporting database into report records. BackupData holds one
 * job. PopulateRegularBackupJob and PopulateBackupAgentJob each read the current row of a
 * DbDataReader and fill it in. Each one sets the error class, byte counts, client and target
 * names, the level from JobTypeToLevel, the timestamps and the media type, which is looked up
 * through the two static tables. ClientData and RestorePointData are plain value holders;
 * RestorePointData raises its ratios to at least 1. Callers must position the reader on a row, and
 * the columns each populate method reads by name must exist.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data.Common;
using System.Data;
using System.Linq;
using Selrifen.ManagedAPI;
using VeeamSPC.Utils;
using System.Net.NetworkInformation;

namespace VeeamSPC
{
    /// <summary>
    /// Value type for one client record; the constructor copies each argument into its property
    /// unchanged.
    /// </summary>
    public struct ClientData
    {
        public string ObjectName { get; set; }
        public string VmKey { get; set; }
        public string CompanyName { get; set; }

        /// <summary>
        /// Client type kept in two forms, the raw proprietary label and a canonical label, like
        /// ProprietaryType and CanonicalType in BackupData.
        /// </summary>
        public string ProprietaryClientType { get; set; }
        public string CanonicalClientType { get; set; }
        public ClientData(string objectName, string vmKey, string companyName, string proprietaryClientType, string canonicalClientType)
        {
            ObjectName = objectName;
            VmKey = vmKey;
            CompanyName = companyName;
            ProprietaryClientType = proprietaryClientType;
            CanonicalClientType = canonicalClientType;
        }
    }

    /// <summary>
    /// Value type for one restore point; all values come in through the constructor.
    /// </summary>
    public struct RestorePointData
    {
        public string Id { get; set; }
        public string ObjectName { get; set; }
        public DateTime StartDate { get; set; }
        public long BytesBackedup { get; set; }
        public int CompressionRatio { get; set; }
        public int DeduplicationRatio { get; set; }
        public string PolicyName { get; set; }
        public string ScheduleName { get; set; }
        public string CompanyName { get; set; }
        public RestorePointData(string id, string objectName, DateTime startDate, long BytesBackeup, int compressionRatio, int deduplicationRatio, string policyName, string scheduleName, string companyName)
        {
            Id = id;
            ObjectName = objectName;
            StartDate = startDate;
            // The constructor parameter BytesBackeup is the value stored in BytesBackedup.
            BytesBackedup = BytesBackeup;
            // Ratios of zero or below are stored as 1, so a stored ratio is never below 1:
            // compressionRatio 0 or -3 gives 1, while 4 stays 4.
            CompressionRatio = compressionRatio > 0 ? compressionRatio : 1;
            DeduplicationRatio = deduplicationRatio > 0 ? deduplicationRatio : 1;
            PolicyName = policyName;
            ScheduleName = scheduleName;
            CompanyName = companyName;
        }
    }

    /// <summary>
    /// Mutable record for one job row. Properties keep their default values until one of the
    /// Populate methods assigns them, and each method assigns a different subset.
    /// </summary>
    public class BackupData
    {
        /// <summary>
        /// A simple structure to hold results from a Job query
        /// The results are then transferred to a DataRow and put into the Table
        /// </summary>

        // value displayed on report when there is no data
        public static string Undefined = "Undefined";
        /// <summary>
        /// Undefined is used when no media type value exists or the value is -1. Unknown is used
        /// when a proprietary label has no entry in CanonicalTypeMappings.
        /// </summary>
        public static string Unknown = "Unknown";
        /// <summary>
        /// Stands in for a blank Error, but only in the regular-job path, for status "2" and
        /// unrecognised statuses.
        /// </summary>
        public static string DefaultError = "Request failed.";
        /// <summary>
        /// Repository type code to label. A code missing from this table is not an error:
        /// GetProprietaryMediaType returns its decimal string instead, e.g. 5 becomes "5".
        /// </summary>
        private static readonly IDictionary<int, string> ProprietaryTypeMappings = new Dictionary<int, string>
        {
            {-1, Undefined },
            {1, "Disk"},
            {2, "Cloud"}
        };

        /// <summary>
        /// Identity map over the four known labels. Any other proprietary string, such as "5", has
        /// no entry and so becomes Unknown.
        /// </summary>
        private static readonly IDictionary<string, string> CanonicalTypeMappings = new Dictionary<string, string>
        {
            {"Disk", "Disk"}
            ,{"Cloud", "Cloud"}
            ,{Undefined, Undefined}
            ,{Unknown, Unknown}
        };

        public String Host
        {
            get; set;
        }
        public String Type
        {
            get; set;
        }

        public String Level
        {
            get; set;
        }

        public String LogMessages
        {
            get; set;
        }

        /// <summary>
        /// Holds a message when a job with status "2" still reported transferred bytes, and an
        /// empty string otherwise; both Populate methods set it.
        /// </summary>
        public string NonZeroByteLogErrorMessage
        {
            get; set;
        }


        public String FileCopyMessage
        {
            get; set;
        }

        /// <summary>
        /// The remote client
        /// </summary>
        public String Client
        {
            get; set;
        }
        /// <summary>
        /// The item being backed up
        /// In the application logs this is listed as "Backing up object"
        /// </summary>
        public String Target
        {
            get; set;
        }
        /// <summary>
        /// The final status of the job
        /// </summary>
        public string Status
        {
            get; set;
        }
        /// <summary>
        /// Progress completed percentage
        /// </summary>
        public int Progress
        {
            get; set;
        }
        /// <summary>
        /// The number of MB backed up.
        /// </summary>
        public string Megabytes
        {
            get; set;
        }
        /// <summary>
        /// The start time of the job
        /// </summary>
        public DateTime StartDateTime
        {
            get; set;
        }
        /// <summary>
        /// The end time of the job
        /// </summary>
        public DateTime EndDateTime
        {
            get; set;
        }
        public string VmUuid
        {
            get; set;
        }

        /// <summary>
        /// Reason job failed
        /// </summary>
        public string Error
        {
            get; set;
        }

        /// <summary>
        /// Description of job
        /// </summary>
        public string Description
        {
            get; set;
        }
        /// <summary>
        /// Set to the job start time
        /// </summary>
        public DateTime GroupDatetime
        {
            get; set;
        }
        /// <summary>
        /// Group end time
        /// </summary>
        public DateTime GroupEndDatetime
        {
            get; set;
        }
        /// <summary>
        /// Job Group Id
        /// </summary>
        public string GroupId
        {
            get; set;
        }
        /// <summary>
        /// Session information
        /// </summary>
        public string ProcessDetails
        {
            get; set;
        }
        /// <summary>
        /// Number of files backed up
        /// </summary>
        public int FileCount
        {
            get; set;
        }
        /// <summary>
        /// Number of bytes backed up
        /// </summary>
        public long ByteCount
        {
            get; set;
        }
        /// <summary>
        /// Raw backed-up size from the row. ByteCount is the reported figure, which is forced to 0
        /// for failed jobs, so the two can differ.
        /// </summary>
        public long BytesBackedup
        {
            get; set;
        }
        public long BytesProtected
        {
            get; set;
        }
        /// <summary>
        /// Only PopulateBackupAgentJob assigns the two ratio properties in this class.
        /// </summary>
        public int CompressionRatio
        {
            get; set;
        }
        public int DeduplicationRatio
        {
            get; set;
        }
        /// <summary>
        /// How long the job ran for
        /// </summary>
        public long JobDuration
        {
            get; set;
        }
        /// <summary>
        /// Job group duration
        /// </summary>
        public long GroupDuration
        {
            get; set;
        }
        /// <summary>
        /// Number of errors that occured during the job
        /// </summary>
        public int ErrorCount
        {
            get; set;
        }
        /// <summary>
        /// Proprietary codes that we'll look for
        /// </summary>
        public string ProprietaryError
        {
            get; set;
        }
        /// <summary>
        /// Canonical error set
        /// </summary>
        public ErrorSet ErrorSet
        {
            get; set;
        }

        /// <summary>
        /// Job Name
        /// </summary>
        public string PolicyName { get; set; }
        /// <summary>
        /// Read from the scheduleName column in both Populate methods.
        /// </summary>
        public string ScheduleName { get; set; }

        public string ProprietaryType
        {
            get; set;
        }
        public string CanonicalType
        {
            get; set;
        }

        /// <summary>
        /// Company name from Veeam SPC
        /// </summary>
        public string CompanyName { get; set; }

        /// <summary>
        /// Used to designate an additional jobgroup created for the replication jobs
        /// </summary>
        public Boolean IsFileCopyJob { get; set; }

        /// <summary>
        /// PK for Veeam
        /// </summary>
        public string SessionId
        {
            get; set;
        }
        /// <summary>
        /// Veeam ID
        /// </summary>
        public string Id
        {
            get; set;
        }

        /// <summary>
        /// Maps a job_type code string to a level label by exact string match, so a null or padded
        /// code falls to the default branch. For the backup-style codes the flags are checked in
        /// order: isFullBackup first, then sessionAlgorithm "10". Examples: ("0","10",false) gives
        /// SyntheticFull, ("0","10",true) gives Full, and ("0","3",false) gives Incremental. It
        /// reads no instance state.
        /// </summary>
        public string JobTypeToLevel(string jobType, string sessionAlgorithm, bool isFullBackup)
        {
            string level;

            switch (jobType)
            {
                case "52":
                case "4020":
                    level = "TransactionLog";
                    break;
                case "24":
                case "54":
                case "4000":
                case "4043":
                case "12000":
                case "13000":
                case "12001":
                case "15001":
                case "12002":
                case "12003":
                case "0":
                    // isFullBackup is checked first, so a full run is never labelled
                    // SyntheticFull, whatever its sessionAlgorithm is.
                    if (isFullBackup)
                    {
                        level = "Full";
                    }
                    else if (sessionAlgorithm == "10")
                    {
                        level = "SyntheticFull";
                    }
                    else
                    {
                        level = "Incremental";
                    }
                    break;
                case "4035":
                    level = "FullDatabase";
                    break;
                case "1":
                    level = "Replication";
                    break;
                case "2":
                    level = "Copy";
                    break;
                case "28":
                case "51":
                case "63":
                case "65":
                case "70":
                case "4045":
                case "4038":
                case "13003":
                    level = "BackupCopy";
                    break;
                case "48":
                case "11":
                case "13":
                case "25":
                case "10":
                case "29":
                case "24001":
                case "24002":
                case "4":
                case "5":
                    level = "Restore";
                    break;
                case "18000":
                    level = "ArchiveBackup";
                    break;
                case "18005":
                    level = "ArchiveFreezing";
                    break;
                // health check jobs
                case "76":
                case "13007":
                    level = "Health Check";
                    break;
                // backup configuration jobs
                case "100":
                    level = "BackupConfigurationJob";
                    break;
                // An unlisted code is logged at debug level and returns "Unknown", so an
                // unexpected code still produces a record.
                default:
                    Logger.LogDebug($"Unknown level found with job_type: {jobType}"); // capture the unknown type for information purposes
                    level = "Unknown";
                    break;
            }

            return level;
        }

        /// <summary>
        /// A null input gives Undefined, and -1 also gives Undefined, through the table. 1 gives
        /// Disk and 2 gives Cloud; any other value is returned as its own digits. The result is
        /// never null.
        /// </summary>
        public static string GetProprietaryMediaType(int? mediaType)
        {
            string mediaTypeString = string.Empty;
            if (mediaType.HasValue)
            {
                if (ProprietaryTypeMappings.ContainsKey(mediaType.Value))
                {
                    mediaTypeString = ProprietaryTypeMappings[mediaType.Value];
                }
                else
                {
                    mediaTypeString = mediaType.Value.ToString();
                }
            }
            else
            {
                mediaTypeString = Undefined;
            }
            return mediaTypeString;
        }

        /// <summary>
        /// A blank or unmapped label gives Unknown, so GetProprietaryMediaType's fallback digits
        /// (e.g. "5") become Unknown, while Undefined is kept as Undefined.
        /// </summary>
        private static string GetCanonicalMediaType(string proprietaryType)
        {
            if (!string.IsNullOrWhiteSpace(proprietaryType) && CanonicalTypeMappings.ContainsKey(proprietaryType)) { return CanonicalTypeMappings[proprietaryType]; }
            return Unknown;
        }

        /// <summary>
        /// Populate backup job data
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="timeZone"></param>
        public void PopulateRegularBackupJob(DbDataReader reader, TimeZoneInfo timeZone, string productVersion, string serverName, List<String> copyJobs)
        {
            // The order of steps matters here. Status and Error must be set before the switch
            // reads them. SessionId must be set before IsAdditionalFileCopyJobMessage looks it up
            // in copyJobs. Client must be settled before the later fallbacks and the ESXi
            // override.
            SessionId = reader[reader.GetOrdinal("session_id")].ToString();
            Id = reader["id"].ToString();
            string jobType = reader["job_type"].ToString();
            string sourceType = reader["SourceType"].ToString();
            LogMessages = reader["job_details"].ToString();
            Status = reader["status"].ToString();
            Error = reader["failure_message"].ToString();
            ProcessDetails = reader["job_details"].ToString();
            BytesBackedup = reader.GetInt64(reader.GetOrdinal("backedup_size"));
            // transferred_size is preferred. When it is 0, ByteCount falls back to backedup_size:
            // transferred 0 and backedup 500 give ByteCount 500, while transferred 300 gives 300.
            long transferredSize = reader.GetColumnSafe("transferred_size", 0L);
            ByteCount = transferredSize == 0 ? BytesBackedup : transferredSize;
            //Get Proprietary Error codes here
            switch (Status)
            {
                // Status drives the error fields. "0" is not an error and "2" counts one error.
                // "1" is a warning that may be promoted, and any other value counts as aborted.
                // Each branch also assigns a ProprietaryError code.
                case "0":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;
                case "2":
                    ErrorCount = 1;
                    // The backup-window check runs before the blank message is replaced, so the
                    // DefaultError text never matches it.
                    if (Error.Contains("backup window"))
                    {
                        ErrorSet = ErrorSet.BACKUP_WINDOW_ERROR;
                    }
                    else
                    {
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    }
                    ProprietaryError = "MBOC004";
                    // A blank message is replaced only after classification, so the report always
                    // shows some text for a failure.
                    if (string.IsNullOrWhiteSpace(Error))
                        Error = DefaultError;
                    break;
                case "1":
                    //Check that this is a valid Warning
                    if (Regex.Match(Error, @"Task failed. Failed to expand object .*\. Details: .*").Success)
                    {
                        // A warning whose message matches the expand-object pattern is counted as
                        // one software error. Other warnings count zero errors.
                        ErrorCount = 1;
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                        ProprietaryError = "MBOC006";
                    }
                    else
                    {
                        ErrorCount = 0;
                        ProprietaryError = "MBOC005";
                    }
                    break;
                default:
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR;
                    ProprietaryError = "MBOC999";
                    //This should not happen!
                    if (string.IsNullOrWhiteSpace(Error))
                        Error = DefaultError;
                    break;
            }

            // failed jobs that transfer some bytes, report as failed
            if (Status == "2" && ByteCount > 0)
            {
                // A failed job keeps its byte total in the message text but reports ByteCount 0.
                // BytesBackedup still holds the raw size.
                Logger.LogDebug("Bytecount greater than zero but job failed");
                NonZeroByteLogErrorMessage = $"Job failed after transferring {ByteCount} bytes";
                ByteCount = 0;
            }
            else
            {
                NonZeroByteLogErrorMessage = string.Empty;
            }

            //Check if this is a File Copy job
            string isFileCopyJob = IsAdditionalFileCopyJobMessage(jobType, sourceType, copyJobs);
            // Only the two file-copy outcomes enter this branch; "vmcopy" and "backupjob" take the
            // else paths below.
            if (isFileCopyJob.Equals("firstfilecopy") || isFileCopyJob.Equals("additionalfilecopy"))
            {
                IsFileCopyJob = true;
                // Target takes whatever Client held before this call, before Client is overwritten
                // from the row.
                Target = Client;
                try
                {
                    // Reading a missing column through the reader's indexer throws. The catch logs
                    // a warning and uses object_name instead.
                    Client = reader["host_name"].ToString(); ;
                }
                catch
                {
                    Logger.LogWarn($"Unable to find host name for job with ID: {Id.ToString()}");
                    Client = reader["object_name"].ToString();
                }

                if (isFileCopyJob.Equals("additionalfilecopy"))
                {
                    // For an additional file copy, the method returns here. Level, timestamps,
                    // durations, group, policy, company and media type keep the values they held
                    // before the call.
                    return;
                }
            }
            else if (jobType == "18000")
            {
                //object name has the form: Media Pool Name for object host_name
                string[] splitN = reader["object_name"].ToString().Split(' ');
                // Job code 18000 takes the last space-separated word of object_name as the client.
                // For example, "Pool A for object srv01" gives "srv01".
                Client = splitN[splitN.Length - 1];
                Target = reader["host_name"].ToString();
            }
            else
            {
                //Job is not a File Copy Job
                Client = reader["object_name"].ToString();
                Target = Client;
            }
            //Can happen if the server being backed up has been deleted from the Veeam config
            if (String.IsNullOrEmpty(Client))
            {
                // An empty object_name falls back to host_name for both Client and Target.
                Client = reader["host_name"].ToString();
                Target = Client;
            }
            if (String.IsNullOrEmpty(Target))
            {
                Target = Client;
            }
            //Parse Job Level
            string isBackupMode = reader["backup_mode"].ToString();
            Boolean isFullBackup = false;
            if (!string.IsNullOrEmpty(isBackupMode))
            {
                // backup_mode is parsed as a 16-bit integer, and only the value 1 marks a full
                // backup. An empty column leaves isFullBackup false.
                isFullBackup = ((short)1) == Int16.Parse(isBackupMode);
            }
            string sessionAlgorithm = reader["session_algorithm"].ToString();
            Level = JobTypeToLevel(jobType, sessionAlgorithm, isFullBackup);

            //Set Timestamps
            StartDateTime = DateTime.Parse(reader["start_time"].ToString());
            // Description takes the short date of the time as read, before conversion to UTC.
            Description = StartDateTime.ToShortDateString();
            try
            {
                // ConvertTimeToUtc throws ArgumentException for a time that cannot exist in
                // timeZone, such as one inside a daylight-saving gap. In that case only the log is
                // written, and StartDateTime keeps the unconverted value.
                StartDateTime = TimeZoneInfo.ConvertTimeToUtc(StartDateTime, timeZone);
            }
            catch (ArgumentException)
            {
                Logger.LogDomError($"Unable to correctly determine time for job on client {Client} with description {Description}.\nJob data will not be saved.");
            }

            //Calculate Duration here
            JobDuration = reader.GetInt32(reader.GetOrdinal("duration"));

            //Best fit for a group is the job name
            GroupId = reader["name"].ToString();
            // A group here is one job run, so the group's start and duration copy the job's own
            // values.
            GroupDatetime = StartDateTime;
            GroupDuration = JobDuration;
            //Check the error for this information - Backing up object "*" 
            Match m = Regex.Match(Error, @"Backing up object ""(.+)"".*");
            // The capture takes the quoted object name from the message. For example, Error
            // `Backing up object "db01" failed` sets Target to "db01".
            if (m.Success)
            {
                Target = m.Groups[1].Value;
            }

            //ESXi hosts have different client name saved sometimes, we want to collect only client name not IP or unexpected client name 
            if (jobType == "25" || jobType == "29")
            {
                // Job codes 25 and 29 ignore the row's names and use the serverName argument as
                // Client.
                Client = serverName;
            }

            PolicyName = reader["policyName"].ToString();
            ScheduleName = reader["scheduleName"].ToString();
            CompanyName = reader["CompanyName"].ToString();

            int localOrCloudRepo;
            // An empty or non-numeric type column passes null, which gives Undefined.
            if (int.TryParse(reader["type"].ToString(), out localOrCloudRepo))
            {
                ProprietaryType = GetProprietaryMediaType(localOrCloudRepo);
            }
            else
            {
                ProprietaryType = GetProprietaryMediaType(null);
            }

            // CanonicalType is derived from the label just set, so the order of these two
            // assignments matters.
            CanonicalType = GetCanonicalMediaType(ProprietaryType);
        }

        /// <summary>
        /// Fills the record from an agent session row. This path differs from
        /// PopulateRegularBackupJob in several ways. The session notes become Error, and no
        /// DefaultError is substituted. Byte counts come from BackupSize and BackedUpSize.
        /// BackupDateUtc is used without time-zone conversion. GroupId is the policy name. Media
        /// type comes from the Local and Cloud flags.
        /// </summary>
        public void PopulateBackupAgentJob(DbDataReader reader, TimeZoneInfo timeZone, string productVersion, string serverName, List<String> copyJobs)
        {
            var sessionLogMsg = string.Empty;
            var sessionNote = reader["SessionNote"].ToString();
            var fullSessionNote = reader.GetColumnSafe<string>("FullSessionNote", null);

            // SessionNote wins when it has text, then FullSessionNote. If both are blank, Error is
            // an empty string rather than null.
            if (!String.IsNullOrWhiteSpace(sessionNote))
            {
                sessionLogMsg = sessionNote;
            }
            else if (!string.IsNullOrWhiteSpace(fullSessionNote))
            {
                sessionLogMsg = fullSessionNote;
            }

            // The row's id serves as SessionId, Description and Id.
            SessionId = reader["id"].ToString();
            Description = reader["id"].ToString();
            Id = Description;
            LogMessages = reader["BackupedItems"].ToString();
            Status = reader["status"].ToString();
            Error = sessionLogMsg;
            // The agent-task query of version 5 has no ratio columns; the later versions select 0 for them.
            this.CompressionRatio = reader.GetColumnSafe("CompressionRatio", 0);
            this.DeduplicationRatio = reader.GetColumnSafe("DeduplicationRatio", 0);

            //Get Proprietary Error codes here
            switch (Status)
            {
                case "0":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;
                case "2":

                    ErrorCount = 1;
                    // Error is never null here, because sessionLogMsg starts as an empty string.
                    if (Error.Contains("backup window"))
                    {
                        ErrorSet = ErrorSet.BACKUP_WINDOW_ERROR;
                    }
                    else
                    {
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    }
                    ProprietaryError = "MBOC004";
                    break;
                case "1":
                    //Check that this is a valid Warning
                    if (Regex.Match(Error, @"Task failed. Failed to expand object .*\. Details: .*").Success)
                    {
                        ErrorCount = 1;
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                        ProprietaryError = "MBOC006";
                    }
                    else
                    {
                        ErrorCount = 0;
                        ProprietaryError = "MBOC005";
                    }
                    break;
                default:
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_ABORTED_ERROR;
                    ProprietaryError = "MBOC999";
                    break;
            }

            long bytesBackedUp = 0;
            // BackedUpSize is read as a long, like BackupSize; the query casts it to BIGINT.
            long backupSize = reader.GetColumnSafe<long>("BackupSize", 0);
            long backedUpSize = reader.GetColumnSafe<long>("BackedUpSize", 0);
            // BackupSize wins when it is positive. Otherwise BackedUpSize is used only for a
            // non-error job. For example, with BackupSize 0 and BackedUpSize 800, status "0" gives
            // 800 and status "2" gives 0.
            if (backupSize > 0)
            {
                bytesBackedUp = backupSize;
            }
            else if (this.ErrorSet == ErrorSet.BACKUP_NOT_AN_ERROR && backedUpSize > 0)
            {
                bytesBackedUp = backedUpSize;
            }

            // BytesBackedup always takes BackedUpSize, whichever value ByteCount was given.
            BytesBackedup = backedUpSize;
            ByteCount = bytesBackedUp;

            // failed jobs that transfer some bytes, report as failed
            if (this.Status == "2" && this.ByteCount > 0)
            {
                // As in the regular path, a failed job with bytes logs the amount and reports
                // ByteCount 0.
                Logger.LogDebug("Bytecount greater than zero but job failed");
                NonZeroByteLogErrorMessage = $"Job failed after transferring {this.ByteCount} bytes";
                this.ByteCount = 0;
            }
            else
            {
                NonZeroByteLogErrorMessage = string.Empty;
            }

            Client = reader["object_name"].ToString();
            Target = Client;

            //Parse Job Level
            string jobType = reader["job_type"].ToString();
            // IsIncremental is negated and passed as the full-backup flag, so a missing column,
            // read as false, counts as full. The fixed sessionAlgorithm "0" means this path never
            // yields SyntheticFull.
            bool isAgentIncrementalBackup = !reader.GetColumnSafe<bool>("IsIncremental", false);

            // Type is assigned only in this method.
            Type = jobType;
            Level = JobTypeToLevel(jobType, "0", isAgentIncrementalBackup);

            //Set Timestamps
            StartDateTime = DateTime.Parse(reader["BackupDateUtc"].ToString());

            //Calculate Duration here
            try
            {
                // The column is read as a long first. If that throws, it is read again as an int.
                JobDuration = reader.GetColumnSafe<long>("Duration", 0);
            }
            catch
            {
                JobDuration = reader.GetColumnSafe<int>("Duration", 0);
            }
            
            GroupDatetime = StartDateTime;
            GroupDuration = JobDuration;

            //Best fit for a group is the job name
            PolicyName = reader["policyName"].ToString();
            ScheduleName = reader["scheduleName"].ToString();
            CompanyName = reader["CompanyName"].ToString();
            GroupId = PolicyName;

            // local or cloud repo determination
            int localOrCloudRepo = -1;
            try
            {
                // Cloud is checked after Local, so a row with both flags set to 1 ends as 2
                // (Cloud). A row with neither flag stays -1 and so gives Undefined. If either read
                // throws, the value set up to that point is kept.
                if (reader.GetColumnSafe<int>("Local", 0) == 1)
                {
                    localOrCloudRepo = 1;
                }

                if (reader.GetColumnSafe<int>("Cloud", 0) == 1)
                {
                    localOrCloudRepo = 2;
                }
            }
            catch
            {
            }

            ProprietaryType = GetProprietaryMediaType(localOrCloudRepo);

            CanonicalType = GetCanonicalMediaType(ProprietaryType);
        }

        /// <summary>
        /// Returns "vmcopy", "additionalfilecopy", "firstfilecopy" or "backupjob". copyJobs is
        /// consulted only for job type "2" with a source type other than "2". SessionId must
        /// already be set, because it is the value searched for. For example, job "2", source "1"
        /// and a SessionId present in copyJobs give "additionalfilecopy".
        /// </summary>
        private string IsAdditionalFileCopyJobMessage(string jobType, string SourceType, List<String> copyJobs)
        {
            string isFileCopyJob = null;
            if (jobType.Equals("2")) //If Veeam Job is backup copy
            {
                if (SourceType.Equals("2"))
                {
                    isFileCopyJob = "vmcopy";
                }
                else if (copyJobs.Contains(this.SessionId))
                {
                    //Session is an additional file copy job
                    isFileCopyJob = "additionalfilecopy";
                }
                else
                {
                    //Session is a file copy job
                    isFileCopyJob = "firstfilecopy";
                }
            }
            else
            {
                isFileCopyJob = "backupjob";
            }
            return isFileCopyJob;
        }

        /// <summary>
        /// Shallow copy. Every property is a string, a value type or ErrorSet, and later property
        /// assignments on either copy do not affect the other.
        /// </summary>
        public BackupData Clone()
        {
            return (BackupData)this.MemberwiseClone();
        }
    }
}
