/*
 * Turns one row of a backup-session query into a normalized job record: client and target names, a
 * level such as Full or Restore, status mapped to an error count and code, byte and file counts,
 * UTC times, retention expiry and a readable schedule name. A caller creates an instance,
 * optionally passing collection settings, then calls the Populate method that matches its query's
 * columns. The Populate methods fill properties in an order that later steps rely on. For example,
 * FileCount and SessionID come before the file-copy check, Level before the copy suffix and
 * synthetic-full fix, and start and creation dates before the retention search. Retention steps
 * share ExpirationDate, RetainDays and LongTermRetentionPolicy, and the synthetic-full checks read
 * static state on BackupDataCollector.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using GalveDex;
using Veeam;
using static Veeam.MessageHandler.VeeamJobMessage;
using System.Xml;
using Veeam.MessageHandler;
using System.Globalization;

namespace Veeam.VeeamFetch
{
    /// <summary>
    /// Plain mutable record. Properties that the chosen Populate path does not touch keep their
    /// defaults (null strings, zero numbers, DateTime.MinValue, Guid.Empty), so consumers see
    /// different sets of filled fields depending on which path built the instance.
    /// </summary>
    public class VeeamBackupData
    {
        public string Host { get; set; }
        public string Type { get; set; }
        public string Level { get; set; }
        /// <summary>
        /// Raw session log text. It must be filled before IsAdditionalFileCopyJobMessage runs,
        /// because that check searches it for the VM-list marker.
        /// </summary>
        public string LogMessages { get; set; }
        /// <summary>
        /// Holds "Job failed after transferring N bytes" when a failed session reported a positive
        /// size that was then cleared from ByteCount, and an empty string otherwise.
        /// PopulateInProgressBackupJob and PopulateSureBackupSessionJob leave it unset.
        /// </summary>
        public string NonZeroByteLogErrorMessage { get; set; }
        public string FileCopyMessage { get; set; }
        public string Client { get; set; }
        public string Target { get; set; }
        /// <summary>
        /// Raw status code text from the row. The Populate switches map it to ErrorCount, ErrorSet
        /// and ProprietaryError, and the health-check rule can overwrite it with "0" before the
        /// switch runs.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Set only by PopulateInProgressBackupJob, via int.Parse of the progress column, which
        /// throws on empty or non-numeric text.
        /// </summary>
        public int Progress { get; set; }
        public string Megabytes { get; set; }
        /// <summary>
        /// Parsed from creation_time and, on most paths, converted from the given time zone to UTC.
        /// Retention math anchors on this value, so it has to be final before PopulateExpiration
        /// runs.
        /// </summary>
        public DateTime StartDatetime { get; set; }
        public DateTime EndDatetime { get; set; }
        public string Vmuuid { get; set; }
        /// <summary>
        /// Reason text from the session. The regular path also scans it for a quoted object name
        /// that replaces Target, and several status branches test it for fixed phrases.
        /// </summary>
        public string Error { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Copied from the job's own start, end and duration on every path that sets them, so a
        /// single row forms a group spanning exactly its own session.
        /// </summary>
        public DateTime GroupDatetime { get; set; }
        public DateTime GroupEndDatetime { get; set; }

        /// <summary>
        /// Each suffix ends in a comma and a space so parts can be concatenated into a list. The
        /// builders then drop the final two characters, turning "4 weekly, 12 monthly, " into "4
        /// weekly, 12 monthly".
        /// </summary>
        private const string DailySuffix = " daily, ";
        private const string WeeklySuffix = " weekly, ";
        private const string MonthlySuffix = " monthly, ";
        private const string QuarterlySuffix = " quarterly, ";
        private const string YearlySuffix = " yearly, ";

        /// <summary>
        /// Null until one of the retention steps finds a rule. A value is an absolute expiry
        /// computed from StartDatetime, either by a fixed period or by a matching projected
        /// schedule day.
        /// </summary>
        public DateTime? ExpirationDate;
        /// <summary>
        /// Job creation date from the optional creationDate column, or null when the column is
        /// absent, empty or unparsable. The tape and GFS steps need it as the anchor from which
        /// scheduled backup days are projected, and they are skipped while it is null.
        /// </summary>
        public DateTime? CreationDate;
        /// <summary>
        /// Public field rather than property so it can be passed as an out argument to
        /// int.TryParse; a failed TryParse writes zero back into it. Zero acts as the "nothing
        /// found yet" marker that lets the later retention fallbacks run.
        /// </summary>
        public int RetainDays;
        /// <summary>
        /// Readable long-term rule such as "4 weekly, 1 yearly" or "14 days". The GFS, tape and
        /// short-term builders overwrite it, and the tape helper may set it even when no expiry is
        /// found.
        /// </summary>
        public string LongTermRetentionPolicy;

        /// <summary>
        /// Taken from group_name or job_name by SetGroupId, or from job_name by
        /// PopulateSureBackupSessionJob. GetJobGroup derives a shorter label from it without
        /// changing it.
        /// </summary>
        public string GroupId {
            get;
            set;
        }

        // normalize group id when it looks like 'client - job' and remove trailing IP patterns (e.g. ' - 1.2.3.4' -> '')
        public string GetJobGroup() {
            // The client name must appear inside GroupId, compared ignoring case. Otherwise, or
            // when either value is blank, GroupId is returned untouched.
            if (!string.IsNullOrWhiteSpace(GroupId) && !string.IsNullOrWhiteSpace(Client) && GroupId.Contains(Client, StringComparison.InvariantCultureIgnoreCase)) {
                // Removes every " - " followed by a dotted token, such as an address or a fully
                // qualified host, wherever it appears. For example, "Nightly - srv01.corp.lan"
                // with client "srv01" becomes "Nightly".
                var job = System.Text.RegularExpressions.Regex.Replace(GroupId, @"\s*-\s*[A-Za-z0-9-]+(?:\.[A-Za-z0-9-]+)+", "").Trim();
                if (!string.IsNullOrWhiteSpace(job) && job.Contains(Client, StringComparison.InvariantCultureIgnoreCase)) {
                    // This replacement is case-sensitive, unlike the Contains tests above. The
                    // trailing-dash pattern then trims what separated job from client: "Nightly -
                    // srv01" with client "srv01" becomes "Nightly -" and then "Nightly".
                    job = job.Replace(Client, "").Trim();
                    job = System.Text.RegularExpressions.Regex.Replace(job, @"\s*-\s*$", "");
                }
                // If stripping left nothing, as when GroupId held only the client name, the full
                // GroupId is returned so the label is never blank.
                if (string.IsNullOrWhiteSpace(job)) {
                    return GroupId;
                }
                return job;
            }
            return GroupId;
        }

        /// <summary>
        /// Restore details document read from processdetails_xml. Only a Restore level makes the
        /// regular path parse it into ByteCount and FileCount; other levels just keep the text.
        /// </summary>
        public string ProcessDetailsXml {
            get;
            set;
        }
        /// <summary>
        /// Raw XML from the optional sql_transaction_logs_databases_xml column, or an empty string
        /// when the query did not select that column.
        /// </summary>
        public string SqlTransactionLogsDatabasesXml {
            get;
            set;
        }

        /// <summary>
        /// True only when job_level_log_messages reads exactly "1". A missing column or any other
        /// value gives false.
        /// </summary>
        public bool IsJobLevelLogMessages {
            get;
            set;
        }

        /// <summary>
        /// Count from total_objects. For job type "2", a value below 1 is what marks the row as a
        /// file copy in IsAdditionalFileCopyJobMessage, so it has to be assigned before that check.
        /// </summary>
        public int FileCount {
            get;
            set;
        }

        /// <summary>
        /// Size credited to the job. On the regular path -1 means the size column was empty, not
        /// that nothing was written. A failed session with a positive value is reset to 0 and the
        /// figure moved into NonZeroByteLogErrorMessage. Restore details, approx_byte_count and the
        /// vmcopy rule can replace it.
        /// </summary>
        public long ByteCount {
            get;
            set;
        }

        /// <summary>
        /// From read_size, or -1 when empty on the regular path. For vmcopy rows on versions from
        /// 9.5 on, it is copied into ByteCount.
        /// </summary>
        public long BytesBackedup {
            get;
            set;
        }

        /// <summary>
        /// From total_size on the regular path or backup_total_size on the no-task path. It is -1
        /// when the column is empty on the regular path.
        /// </summary>
        public long BytesProtected {
            get;
            set;
        }

        /// <summary>
        /// Difference of the SelrifenUtils.ToSelrifenDate values for end and start, or 0 when the
        /// end is not later than the start.
        /// </summary>
        public long JobDuration {
            get;
            set;
        }

        public long GroupDuration {
            get;
            set;
        }

        /// <summary>
        /// 0 or 1 on most branches. For warnings the value comes from GenericMessageHandler
        /// according to the warning-handling setting passed to the Populate method.
        /// </summary>
        public int ErrorCount {
            get;
            set;
        }

        /// <summary>
        /// Code string chosen by the status switches. A few branches set only this and ErrorCount,
        /// leaving ErrorSet as it was.
        /// </summary>
        public string ProprietaryError {
            get;
            set;
        }

        /// <summary>
        /// Category chosen alongside ProprietaryError. The "Nothing to process" warning branch and
        /// the non-matching status "3" branch of the finished-job paths do not assign it, so it
        /// keeps its previous value.
        /// </summary>
        public ErrorSet ErrorSet {
            get;
            set;
        }

        public string PolicyName {
            get;
            set;
        }

        public string ScheduleName {
            get;
            set;
        }

        /// <summary>
        /// Repository description looked up from the integer mediaType column, or "Undefined" when
        /// that value is not an integer. For job type "100" on the no-task path it is replaced by
        /// the level text.
        /// </summary>
        public string ProprietaryType {
            get;
            set;
        }

        /// <summary>
        /// Usually a copy of ProprietaryType. The no-task path sets it to "Maintenance" for job
        /// type "100".
        /// </summary>
        public string CanonicalType {
            get;
            set;
        }

        /// <summary>
        /// Set when IsAdditionalFileCopyJobMessage reports a first or additional file copy. The
        /// vmcopy result leaves it false.
        /// </summary>
        public bool IsFileCopyJob {
            get;
            set;
        }

        /// <summary>
        /// Raw session_algorithm value. JobTypeToLevel treats "10" as synthetic full for
        /// backup-type jobs that are not flagged full.
        /// </summary>
        public string SessionAlgorithm {
            get;
            set;
        }

        /// <summary>
        /// Levels that get the "_Copy" suffix on Target. It is a shared mutable static array, so
        /// any change affects every instance.
        /// </summary>
        public static string[] CopyBackupLevels = { "BackupCopy" };

        /// <summary>
        /// Guid.Empty when session_id is empty, and filled from job_id on the no-task path.
        /// IsAdditionalFileCopyJobMessage looks it up in the copy-job list, so it must be set
        /// before that call.
        /// </summary>
        public Guid SessionID {
            get;
            set;
        }

        /// <summary>
        /// Guid.Empty when root_job_id is empty. On the no-task path it is equal to SessionID.
        /// </summary>
        public Guid RootJobId {
            get;
            set;
        }
        /// <summary>
        /// Parsed from the same id column as Description, so a non-Guid id makes the Guid
        /// constructor throw FormatException.
        /// </summary>
        public Guid ID {
            get;
            set;
        }

        public string BackupJobType {
            get;
            set;
        }

        /// <summary>
        /// Raw job_type text, stored only by the two finished-job paths. ResolveFullJobLevel
        /// returns null while it is empty, as after PopulateInProgressBackupJob or
        /// PopulateSureBackupSessionJob.
        /// </summary>
        public string ProprietaryJobType {
            get;
            set;
        }

        /// <summary>
        /// Description of job_target_type through the same lookup used for BackupJobType. It is
        /// empty when that column is empty.
        /// </summary>
        public string JobTargetType {
            get;
            set;
        }

        public string ProprietaryClientType {
            get;
            set;
        }

        /// <summary>
        /// Set only when proprietary_client_type parses as an integer. Unlike
        /// ProprietaryClientType, it is not reset by SetClientProperties.
        /// </summary>
        public string CanonicalClientType {
            get;
            set;
        }

        /// <summary>
        /// Empty string when the vm_key column is missing. Any non-empty value makes the regular
        /// path request session logs.
        /// </summary>
        public string Vm_Key {
            get;
            set;
        }

        /// <summary>
        /// Left null when the vendor_client column is absent from the query.
        /// </summary>
        public string VendorClientNameRaw {
            get;
            set;
        }

        public string VendorTargetNameRaw {
            get;
            set;
        }

        /// <summary>
        /// Restore-session fields from optional columns, filled by PopulateRestoreSessionInfo.
        /// RestoreOIBCreation is cut down to a yyyy-MM-dd string.
        /// </summary>
        public string RestoreReason {
            get;
            set;
        }

        public string InitiatedBy {
            get;
            set;
        }

        public string RestoreOIBCreation {
            get;
            set;
        }

        public string SessionLogs {
            get;
            set;
        }

        /// <summary>
        /// Turned on for health-check jobs and for rows with a vm_key. Nothing in this class turns
        /// it back off.
        /// </summary>
        public bool CollectSessionLogs
        {
            get;
            set;
        }
        /// <summary>
        /// Readable summary built by GetTransactionalSQLOptions. It is empty when no recognized
        /// log-processing value is set.
        /// </summary>
        public string TransactionLogsOption {
            get;
            set;
        }
        /// <summary>
        /// "Yes", "No" or null. "No" comes from "false" in any case or from "0", null comes from an
        /// empty column, and any other text counts as "Yes".
        /// </summary>
        public string ImmutableBackup {
            get;
            set;
        }
        public string EncryptedBackup {
            get;
            set;
        }
        /// <summary>
        /// Raw schedule_enabled text. "0" or "false" makes the schedule name "None" whatever the
        /// schedule XML says.
        /// </summary>
        public string ScheduleEnabled {
            get;
            set;
        }
        public string BackupPolicyTag {
            get;
            set;
        }
        /// <summary>
        /// Raw schedule XML. BuildScheduleNameFromDefinition reads it, so it has to be stored
        /// before that call.
        /// </summary>
        public string ScheduleXml {
            get;
            set;
        }
        public string OptionsXml {
            get;
            set;
        }

        public bool CollectBackupRetentionJobs
        {
            get;
            set;
        }

        public bool CollectBackupCheckpointRemovalJobs
        {
            get;
            set;
        }

        /// <summary>
        /// When set, "This server" and missing host names become this machine's name instead of the
        /// server name handed to the Populate call.
        /// </summary>
        public bool TranslateThisServerToDataCollectionAgentMachineName
        {
            get;
            set;
        }

        public YesNoSelection CollectingLocalhostJobs
        {
            get;
            set;
        }

        /// <summary>
        /// True when the host value read was "This server" in any case, or null. The client name
        /// then comes from the translation rule.
        /// </summary>
        public bool IsThisServer
        {
            get;
            set;
        }
        public VeeamBackupData(bool collectBackupRetentionJobs, bool collectBackupCheckpointRemovalJobs, bool translateThisServerToDataCollectionAgentMachineName, YesNoSelection collectingLocalhostJobs)
        {
            // Need the collection settings before we know the job type so we can drop unwanted jobs without parsing them
            CollectBackupRetentionJobs = collectBackupRetentionJobs;
            CollectBackupCheckpointRemovalJobs = collectBackupCheckpointRemovalJobs;
            TranslateThisServerToDataCollectionAgentMachineName = translateThisServerToDataCollectionAgentMachineName;
            CollectingLocalhostJobs = collectingLocalhostJobs;
        }
        /// <summary>
        /// Leaves every collection setting at its default, so host translation falls back to the
        /// server name supplied by the caller.
        /// </summary>
        public VeeamBackupData()
        {
        }

        /// <summary>
        /// Debug trace of the main fields. The differences between end and start are printed as
        /// TimeSpan values in their default format.
        /// </summary>
        public void Dump() {
            Logger.LogDebug("-------------------------------------------------------------");
            Logger.LogDebug("Level:  {0}", Level);
            Logger.LogDebug("Client: {0}\tDescription: {1}", Client, Description);
            Logger.LogDebug("VmUUID: {0}", Vmuuid);
            Logger.LogDebug("Group:  {0} UTC -- {1} UTC -- {2}s -- {3}",
                            GroupDatetime, GroupEndDatetime,
                            GroupEndDatetime - GroupDatetime, GroupId);
            Logger.LogDebug("Job:    {0} UTC -- {1} UTC -- {2}s -- {3}",
                            StartDatetime, EndDatetime,
                            EndDatetime - StartDatetime, Description);
            Logger.LogDebug("Bytes:  {0}", ByteCount);
            Logger.LogDebug("Target: {0}", Target);
            Logger.LogDebug("Session Type:  {0}", Type);
            Logger.LogDebug("Session Progress:  {0}", Progress);
            Logger.LogDebug("Session Algorithm:  {0}", SessionAlgorithm);
            Logger.LogDebug("Status: {0} -- {1}", Status, Error);
        }

        /// <summary>
        /// Only "4000" counts. SetGroupId uses this to prefer the parent job name for such rows.
        /// </summary>
        private bool IsCloudJob(string jobType) {
            string[] cloudProviderLevels = { "4000" };
            return cloudProviderLevels.Contains(jobType);
        }

        /// <summary>
        /// Maps the raw job_type text to a level name by exact string match, so variants such as "
        /// 1" or "01" fall through to "Unknown". Named cases are checked first. Then the listed
        /// backup types resolve to Full, SyntheticFull or Incremental, then "4035" and the two
        /// transaction-log types. Anything else is logged and returned as "Unknown". For example
        /// ("0", "10", false) gives "SyntheticFull", ("0", "10", true) gives "Full", and ("52",
        /// any, any) gives "TransactionLog".
        /// </summary>
        public string JobTypeToLevel(string jobType, string sessionAlgorithm, bool isFullBackup)
        {
            switch (jobType)
            {
                case "1":
                    return "Replication";
                case "2":
                    return "Copy";
                case "28":
                case "51":
                case "63":
                case "65":
                case "70":
                case "4045":
                case "4038":
                case "13003":
                    return "BackupCopy";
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
                    return "Restore";
                case "18000":
                    return "ArchiveBackup";
                case "18005":
                    return "ArchiveFreezing";
                case "76":
                case "13007":
                    return "Health Check";
                case "100":
                    return "BackupConfigurationJob";
                default:
                    string[] backupLevels = { "24", "54", "4000", "4043", "12000", "13000",
                                                "12001", "15001", "12002", "12003", "0" };
                    // The full flag is checked before the algorithm, so a session that is both
                    // full and algorithm "10" is reported as Full.
                    if (backupLevels.Contains(jobType)) {

                        if (isFullBackup) {
                            return "Full";
                        }

                        if (sessionAlgorithm == "10") {
                            return "SyntheticFull";
                        }

                        return "Incremental";
                    } else {
                        if (jobType == "4035") {
                            return "FullDatabase";
                        } else if (new string[] { "52", "4020" }.Contains(jobType)) {
                            return "TransactionLog";
                        } else {
                            Logger.LogDebug(string.Format("Unknown level found with job_type: {0}", jobType));
                            return "Unknown";
                        }
                    }
            }
        }

        // Resolves the level for the stored job type as if the run were a full backup.
        public string ResolveFullJobLevel()
        {
            // Passes "0" and true, so every backup-type job resolves to "Full" while other types
            // keep their fixed names. The result is null when no job type was stored.
            return string.IsNullOrEmpty(ProprietaryJobType) ? null : JobTypeToLevel(ProprietaryJobType, "0", true);
        }

        /// <summary>
        /// Sums every ProcessedSize and every TotalFiles element directly under the
        /// RestoreFilesProcessWritter root, skipping values that do not parse; sizes 1000 and 2500
        /// give 3500. ByteCount and FileCount are overwritten only when a total is positive, so
        /// empty or zero details keep the reader values. Malformed XML throws from LoadXml, and the
        /// regular path does not catch it before leaving PopulateRegularBackupJob.
        /// </summary>
        private void AnnotateWithRestoreProcessDetails()
        {
            if (string.IsNullOrWhiteSpace(ProcessDetailsXml))
            {
                return;
            }

            var xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(ProcessDetailsXml);

            var processedSizes = xmlDoc.SelectNodes("/RestoreFilesProcessWritter/ProcessedSize");
            long totalProcessedSize = 0;
            foreach (XmlNode node in processedSizes)
            {
                long value;
                if (long.TryParse(node.InnerText, out value))
                {
                    totalProcessedSize += value;
                }
            }
            if (totalProcessedSize > 0)
            {
                ByteCount = totalProcessedSize;
            }

            var totalFiles = xmlDoc.SelectNodes("/RestoreFilesProcessWritter/TotalFiles");
            int totalFilesValue = 0;
            foreach (XmlNode node in totalFiles)
            {
                int value;
                if (int.TryParse(node.InnerText, out value))
                {
                    totalFilesValue += value;
                }
            }
            if (totalFilesValue > 0)
            {
                FileCount = totalFilesValue;
            }
        }

        // options_xml has the expiration degree for the current job session
        private void PopulateExpiration(string options, string schedule, string fullBackupTapeOptions, string incrementalBackupTapeOptions, string sqlTransactionLog, string jobType) {
            // Tries retention sources in a fixed order: tape media rules, GFS generation rules,
            // the RetainDaysToKeep option, a daily or monthly schedule with RetainCycles,
            // ShortTermRetention, and last the SQL log retention. The first two return as soon as
            // they match. The rest run in sequence and are guarded by RetainDays still being zero,
            // so a later step can overwrite an expiry that left RetainDays at zero. Without
            // options nothing is set and ExpirationDate stays null.
            if (string.IsNullOrEmpty(options)) {
                return;
            }

            bool isRetaindDaysEmpty = true;
            string retainCycles = string.Empty;
            XmlDocument options_xml = new XmlDocument();
            // LoadXml throws on malformed options. That exception leaves this method and is caught
            // by the Populate caller, so no retention is recorded at all.
            options_xml.LoadXml(options);

            // Tape rules need both a creation date to project from and at least one tape options
            // document.
            bool canUseTapeRetention = CreationDate != null && (!string.IsNullOrEmpty(fullBackupTapeOptions) || !string.IsNullOrEmpty(incrementalBackupTapeOptions));

            try
            {
                // A tape match ends the search. An exception inside, for example from a tier
                // lacking its RetentionPeriod child, is logged and the GFS step is tried next.
                if (canUseTapeRetention && ParseTapeJobRententionDate(fullBackupTapeOptions, incrementalBackupTapeOptions))
                {
                    return;
                }
            }
            catch
            {
                Logger.LogDebug("There are no options or schedule availble for tape job.");
            }

            try
            {
                // Same pattern for GFS generation rules: a match returns, while a miss or an
                // exception falls through to the plain option values.
                if (CreationDate != null && ParseGFSJobRetentionDate(options_xml))
                {
                    return;
                }
            }
            catch
            {
                Logger.LogDebug("There are no options or schedule availble for GFS policy job.");
            }

            // if either user selected one or more freqeuncy/days of retention OR
            // backup type for "entire backup chain"  then show no retention period
            XmlNode gfs_policy_node = options_xml.SelectSingleNode("/JobOptionsRoot/GfsPolicy");

            // The GfsPolicy element supplies only the LongTermRetentionPolicy text, not an expiry.
            // It is skipped whenever tape options are present, which keeps any text the tape step
            // wrote.
            if (gfs_policy_node != null && !canUseTapeRetention) {
                ParseGfsPolicy(gfs_policy_node);
            }

            // The document has a single root, so this loop runs at most once. RetainCycles is kept
            // for the schedule step below. A parsable RetainDaysToKeep sets the expiry directly,
            // so 14 days after a start on the 1st expires on the 15th.
            foreach (XmlNode node in options_xml.SelectNodes("/JobOptionsRoot"))
            {
                retainCycles = node["RetainCycles"] != null ? node["RetainCycles"].InnerText : string.Empty;
                
                if (int.TryParse(node["RetainDaysToKeep"] != null ? node["RetainDaysToKeep"].InnerText : string.Empty, out RetainDays))
                {
                    isRetaindDaysEmpty = false;
                    ExpirationDate = StartDatetime.AddDays(RetainDays);
                }
            }

            // Reached only when RetainDaysToKeep gave nothing and the schedule text mentions a
            // daily section.
            if (isRetaindDaysEmpty && schedule.Contains("OptionsDaily"))
            {
                XmlDocument schedule_xml = new XmlDocument();
                schedule_xml.LoadXml(schedule);

                foreach (XmlNode node in schedule_xml.SelectNodes("/ScheduleOptions/OptionsDaily"))
                {
                    // An enabled daily schedule takes RetainCycles as RetainDays without setting
                    // ExpirationDate. When that count is positive, the monthly, short-term and SQL
                    // steps below are all skipped.
                    if (node["Enabled"].InnerText == "true" && !string.IsNullOrEmpty(retainCycles) &&
                        int.TryParse(retainCycles, out RetainDays))
                    {
                        break;
                    }
                }

                // For an enabled monthly schedule, RetainCycles counts months, so "6" gives an
                // expiry six calendar months after the start. RetainDays stays zero here, so the
                // short-term step below can still replace this expiry.
                if (RetainDays <= 0)
                {
                    foreach (XmlNode node in schedule_xml.SelectNodes("/ScheduleOptions/OptionsMonthly"))
                    {
                        if (node["Enabled"].InnerText == "true" && !string.IsNullOrEmpty(retainCycles))
                        {
                            int monthlyRetentionInMonths = 0;
                            if (int.TryParse(retainCycles, out monthlyRetentionInMonths))
                            {
                                ExpirationDate = StartDatetime.AddMonths(monthlyRetentionInMonths);
                                break;
                            }
                        }
                    }
                }
            }

            // If no retention has been found, try to look to the long term
            // if backup has no retention but long term has it than long
            // term retention is used instead
            if (RetainDays == 0)
            {
                try
                {
                    var doc = XElement.Parse(options);
                    // Elements are looked up as direct children of the root. The explicit int?
                    // conversion gives null for a missing element and throws FormatException for
                    // non-numeric text, which the catch below logs. Unit values other than 2 and 3
                    // leave RetainDays at zero.
                    var shortTermRetentionNullable = (int?)doc.Element("ShortTermRetention");
                    var shortTermRetentionUnitNullable = (int?)doc.Element("ShortTermRetentionUnit");

                    // to handle nullable ints
                    if (shortTermRetentionNullable.HasValue && shortTermRetentionUnitNullable.HasValue)
                    {
                        int shortTermRetention = shortTermRetentionNullable.Value;
                        int shortTermRetentionUnit = shortTermRetentionUnitNullable.Value;

                        switch (shortTermRetentionUnit)
                        {
                            case 2: // days
                                RetainDays = shortTermRetention;
                                ExpirationDate = StartDatetime.AddDays(RetainDays);
                                break;
                            case 3: // months
                                ExpirationDate = StartDatetime.AddMonths(shortTermRetention);
                                // Month-based retention is converted back to a day count using
                                // real calendar lengths, so 3 months gives between 89 and 92 days
                                // depending on the start.
                                RetainDays = ExpirationDate.HasValue ? (ExpirationDate.Value - StartDatetime).Days : 0;
                                break;
                        }

                        // For job type "13003", a short-term text such as "30 days" is written
                        // only when no long-term text exists yet.
                        if (jobType == "13003")
                        {
                            if (String.IsNullOrEmpty(LongTermRetentionPolicy))
                            {
                                SetLongTermRetentionPolicy(shortTermRetention, shortTermRetentionUnit);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogDebug(string.Format("Error collecting retention. {0}", ex));
                }
            }
            // if sql transaction log backup job is enabled then the job is part of the backup group throw this job will collect its retention period.
            if (RetainDays == 0 && IsTransactionLogJob(jobType) && !string.IsNullOrEmpty(sqlTransactionLog))
            {
                try
                {
                    var doc = XDocument.Parse(sqlTransactionLog);
                    var sqlOption = doc.Element("GuestProcessingOptions")?.Element("SqlBackupOptions")?.Element("Retention");
                    // Int32.Parse throws for non-numeric retention, which the catch logs. Without
                    // a Retention element, RetainDays becomes 0 and the expiry equals the start
                    // time.
                    RetainDays = sqlOption != null ? Int32.Parse(sqlOption.Value) : 0;
                    ExpirationDate = StartDatetime.AddDays(RetainDays);
                } catch (Exception ex)
                {
                    Logger.LogDebug(string.Format("Error parsing retention for sql transaction logs. {0}", ex));
                }
            }
        }

        /// <summary>
        /// Produces "1 day", "14 days" or "6 months" for units 2 and 3, and an empty string for any
        /// other unit. The plural s is added only for counts above 1.
        /// </summary>
        private void SetLongTermRetentionPolicy(int shortTermRetention, int shortTermRetentionUnit)
        {
            string metric = string.Empty;
            switch (shortTermRetentionUnit)
            {
                case 2: // days
                    metric = "day";
                    break;
                case 3: // months
                    metric = "month";
                    break;
            }

            if (string.IsNullOrEmpty(metric) == false)
            {
                metric = shortTermRetention + " "
                    + metric;

                if (shortTermRetention > 1)
                {
                    metric = metric + "s";
                }
            }

            LongTermRetentionPolicy = metric;
        }

        /// <summary>
        /// Collects weekly, monthly and yearly parts, in that order, from the nodes addressed by
        /// the LongTermRetentionPolicyTypes constants, each part ending with its suffix. Weekly 4
        /// and yearly 1 enabled give "4 weekly, 1 yearly". When no part is enabled the property
        /// becomes null. Quarterly entries are not read here, and any earlier text is replaced.
        /// </summary>
        private void ParseGfsPolicy(XmlNode node)
        {
            XmlNode gfsPolicyTypeNode = node.SelectSingleNode(GalveDex.LongTermRetentionPolicyTypes.Weekly);

            LongTermRetentionPolicy = GetValueForGfsPolicy(gfsPolicyTypeNode, GalveDex.KeepBackupsForNumberOf.Weeks, WeeklySuffix);

            gfsPolicyTypeNode = node.SelectSingleNode(GalveDex.LongTermRetentionPolicyTypes.Monthly);
            LongTermRetentionPolicy += GetValueForGfsPolicy(gfsPolicyTypeNode, GalveDex.KeepBackupsForNumberOf.Months, MonthlySuffix);

            gfsPolicyTypeNode = node.SelectSingleNode(GalveDex.LongTermRetentionPolicyTypes.Yearly);
            LongTermRetentionPolicy += GetValueForGfsPolicy(gfsPolicyTypeNode, GalveDex.KeepBackupsForNumberOf.Years, YearlySuffix);

            LongTermRetentionPolicy = LongTermRetentionPolicy !=string.Empty? LongTermRetentionPolicy.Substring(0, LongTermRetentionPolicy.Length - 2) : null;
        }

        /// <summary>
        /// A part counts only when the node exists, its IsEnabled attribute is exactly "True"
        /// (case-sensitive), and the count attribute named by fieldName is present. The count text
        /// is used as is, without parsing.
        /// </summary>
        private string GetValueForGfsPolicy(XmlNode node, string fieldName, string suffix)
        {
            if (node != null
                && node.Attributes["IsEnabled"] != null
                && node.Attributes["IsEnabled"].InnerText == "True"
                && node.Attributes[fieldName] != null)
            {
                return node.Attributes[fieldName].InnerText + suffix;
            }

            return string.Empty;
        }

        /// <summary>
        /// Applies only when GenerationPolicy declares RetentionPolicyType "GFS". Missing count
        /// elements parse to zero and their tiers are skipped. At least one of the monthly,
        /// quarterly or yearly creation-time elements must carry a Kind, even for a weekly-only
        /// policy. Tiers are tried from yearly down to weekly, and the first whose projected
        /// schedule falls on the session's start day sets ExpirationDate. CreationDate must be
        /// non-null, which the caller checks.
        /// </summary>
        private bool ParseGFSJobRetentionDate(XmlDocument xmlDoc)
        {
            var node = xmlDoc.SelectSingleNode("/JobOptionsRoot/GenerationPolicy");
            if (node == null || (node != null && node["RetentionPolicyType"]?.InnerText != "GFS"))
            {
                return false;
            }

            int gfsWeekly, gfsMonthly, gfsQuarterly, gfsYearly;
            int[] monthlyBackupCreationTimeValue = new int[2];
            int[] quarterlyBackupCreationTimeValue = new int[2];
            int[] yearlyBackupCreationTimeValue = new int[2];
            string monthlyBackupCreationTimeKind = string.Empty;
            string quarterlyBackupCreationTimeKind = string.Empty;
            string yearlyBackupCreationTimeKind = string.Empty;
            string weeklyBackupDayOfWeek = string.Empty;

            int.TryParse(node["GFSWeeklyBackups"]?.InnerText, out gfsWeekly);
            int.TryParse(node["GFSMonthlyBackups"]?.InnerText, out gfsMonthly);
            int.TryParse(node["GFSQuarterlyBackups"]?.InnerText, out gfsQuarterly);
            int.TryParse(node["GFSYearlyBackups"]?.InnerText, out gfsYearly);

            weeklyBackupDayOfWeek = node["WeeklyBackupDayOfWeek"]?.InnerText;

            bool canParseBackupCreationTime = false;
            var monthlyNode = node["MonthlyBackupCreationTime"];
            var quarterlyNode = node["QuarterlyBackupCreationTime"];
            var yearlyNode = node["YearlyBackupCreationTime"];

            // Local function that writes into the enclosing variables. For kind DayOfWeek the pair
            // is {weekday number with Sunday as 0, week number in the period}. For DayOfMonth or
            // DayOfQuarter it is {day, month}, with the month coming only from a DayMonth child. A
            // DayOfWeek node lacking its DayWeek child throws, which the caller's try catches.
            void assignBackupCreationTime(XmlNode backupCreationTimeNode) {
                if (backupCreationTimeNode != null) {
                    var kind = backupCreationTimeNode["Kind"]?.InnerText;
                    int[] backupCreationTimeValue = new int[2];

                    if (!string.IsNullOrEmpty(kind)) {
                        if (kind == "DayOfWeek") {
                            Enum.TryParse(backupCreationTimeNode["DayWeek"]["DayOfWeek"].InnerText, out DayOfWeek dayOfWeek);
                            backupCreationTimeValue[0] = (int)dayOfWeek;
                            int.TryParse(backupCreationTimeNode["DayWeek"]["DayOfWeekNumber"].InnerText, out backupCreationTimeValue[1]);
                        }

                        if ((kind == "DayOfMonth" || kind == "DayOfQuarter")) {
                            if (backupCreationTimeNode["DayOfMonth"] != null) {
                                int.TryParse(backupCreationTimeNode["DayOfMonth"].InnerText, out backupCreationTimeValue[0]);
                            }

                            if (backupCreationTimeNode["DayMonth"] != null) {
                                int.TryParse(backupCreationTimeNode["DayMonth"]["DayNumber"].InnerText, out backupCreationTimeValue[0]);
                                int.TryParse(backupCreationTimeNode["DayMonth"]["MonthNumber"].InnerText, out backupCreationTimeValue[1]);
                            }
                        }

                        // The element name, not the kind, decides which tier receives the parsed
                        // pair.
                        switch (backupCreationTimeNode.Name) {
                            case "MonthlyBackupCreationTime":
                                monthlyBackupCreationTimeKind = kind;
                                monthlyBackupCreationTimeValue = backupCreationTimeValue;
                                canParseBackupCreationTime = true;
                                break;
                            case "QuarterlyBackupCreationTime":
                                quarterlyBackupCreationTimeKind = kind;
                                quarterlyBackupCreationTimeValue = backupCreationTimeValue;
                                canParseBackupCreationTime = true;
                                break;
                            case "YearlyBackupCreationTime":
                                yearlyBackupCreationTimeKind = kind;
                                yearlyBackupCreationTimeValue = backupCreationTimeValue;
                                canParseBackupCreationTime = true;
                                break;
                        }
                    }
                }
            }

            assignBackupCreationTime(monthlyNode);
            assignBackupCreationTime(quarterlyNode);
            assignBackupCreationTime(yearlyNode);

            if (!canParseBackupCreationTime) {
                Logger.LogDebug("There are no schedule available for GFS policy job.");
                return false;
            }

            DateTime gfsNextDate = DateTime.MaxValue;

            // The comparison uses the calendar day only. A yearly count of 2 that matches the
            // start day expires two years after the start; quarterly 3 gives nine months, monthly
            // 6 gives six months, and weekly 4 gives 28 days.
            if (gfsYearly > 0) {
                gfsNextDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsYearly, yearlyBackupCreationTimeKind, yearlyBackupCreationTimeValue, IntervalType.yearly);
                if (gfsNextDate.Date == StartDatetime.Date) {
                    ExpirationDate = StartDatetime.AddYears(gfsYearly);
                    return true;
                }
            }
            if (gfsQuarterly > 0) {
                gfsNextDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsQuarterly, quarterlyBackupCreationTimeKind, quarterlyBackupCreationTimeValue, IntervalType.quarterly);
                if (gfsNextDate.Date == StartDatetime.Date) {
                    ExpirationDate = StartDatetime.AddMonths(3 * gfsQuarterly);
                    return true;
                }
            }
            if (gfsMonthly > 0) {
                gfsNextDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsMonthly, monthlyBackupCreationTimeKind, monthlyBackupCreationTimeValue, IntervalType.monthly);
                if (gfsNextDate.Date == StartDatetime.Date) {
                    ExpirationDate = StartDatetime.AddMonths(gfsMonthly);
                    return true;
                }
            }
            if (gfsWeekly > 0) {
                gfsNextDate = GetNextWeeklyScheduledBackupDate(CreationDate.Value, StartDatetime, gfsWeekly, weeklyBackupDayOfWeek);
                if (gfsNextDate.Date == StartDatetime.Date) {
                    ExpirationDate = StartDatetime.AddDays(7 * gfsWeekly);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Steps from the creation date in strides of gfsDaily days until reaching or passing the
        /// start day. With creation on day 0, stride 7 and start on day 21, the candidates are 0,
        /// 7, 14 and 21, which matches. Non-positive counts return DateTime.MaxValue, which callers
        /// treat as no match.
        /// </summary>
        private DateTime GetNextDailyScheduledBackupDate(DateTime creationdate, DateTime startDate, int gfsDaily) {
            if (gfsDaily <= 0) {
                return DateTime.MaxValue;
            }

            DateTime result = creationdate;
            while (result.Date < startDate.Date) {
                result = result.AddDays(gfsDaily);
            }
            return result;
        }

        /// <summary>
        /// Moves first to the wanted weekday on or after the creation date, then steps by 7 ×
        /// gfsWeekly days, so the retention count also acts as the stride. Creation on a Friday (5)
        /// with target Monday (1) gives −4, so 3 days are added. An unparsable day name leaves the
        /// enum at Sunday.
        /// </summary>
        private DateTime GetNextWeeklyScheduledBackupDate(DateTime creationdate, DateTime startDate, int gfsWeekly, string weeklyBackupDayOfWeek) {
            if (gfsWeekly <= 0) {
                return DateTime.MaxValue;
            }

            Enum.TryParse(weeklyBackupDayOfWeek, out DayOfWeek weeklyBackupDayOfWeekEnum);
            int daysToAdd = (int)weeklyBackupDayOfWeekEnum - (int)creationdate.DayOfWeek;
            DateTime result = daysToAdd >= 0 ? creationdate.AddDays(daysToAdd) : creationdate.AddDays(daysToAdd + 7);

            while (result.Date < startDate.Date) {
                result = result.AddDays(7 * gfsWeekly);
            }
            return result;
        }

        /// <summary>
        /// Repeatedly applies the helper from the creation date until the candidate reaches the
        /// start day. The creation date itself counts only if it is already on or after the start
        /// day.
        /// </summary>
        private DateTime GetNextScheduledBackupDateByInterval(DateTime creationdate, DateTime startDate, int gfs, string creationTimeKind, int[] backupCreationTimeValue, IntervalType intervalType) {
            if (gfs <= 0) {
                return DateTime.MaxValue;
            }

            DateTime result = creationdate;
            while (result.Date < startDate.Date) {
                result = GetNextScheduledBackupDateByIntervalHelper(result, gfs, creationTimeKind, backupCreationTimeValue, intervalType);
            }
            return result;
        }

        /// <summary>
        /// Adds the step (months, 3 × quarters or years) and then pins the day. DayOfMonth clamps
        /// to the month's length, so day 31 lands on the 30th in a 30-day month. For quarters the
        /// month is (quarter − 1) × 3 + month-in-quarter, so month 5 (quarter 2) with value 3
        /// yields month 6. The month-in-quarter must be 1 to 3 and the yearly month 1 to 12.
        /// Unknown kinds return the shifted date unchanged.
        /// </summary>
        private DateTime GetNextScheduledBackupDateByIntervalHelper(DateTime startDate, int gfsNum, string creationTimeKind, int[] creationTimeValue, IntervalType intervalType) {
            DateTime result = DateTime.MaxValue;
            switch (intervalType) {
                case IntervalType.monthly:
                    result = startDate.AddMonths(gfsNum);
                    if (creationTimeKind == "DayOfMonth") {
                        int datesOfResult = DateTime.DaysInMonth(result.Year, result.Month);
                        return new DateTime(result.Year, result.Month, creationTimeValue[0] <= datesOfResult ? creationTimeValue[0] : datesOfResult);
                    } else if (creationTimeKind == "DayOfWeek") {
                        return GetDateTimeAccordingToIntervalWeek(result, IntervalType.monthly, creationTimeValue[0], creationTimeValue[1]);
                    }
                    break;
                case IntervalType.quarterly:
                    result = startDate.AddMonths(gfsNum * 3);
                    int quarteryOfResult = (result.Month + 2) / 3;
                    if (creationTimeKind == "DayOfQuarter") {
                        int monthOfResult = (quarteryOfResult - 1) * 3 + creationTimeValue[1];
                        int datesOfResult = DateTime.DaysInMonth(result.Year, monthOfResult);
                        return new DateTime(result.Year, monthOfResult, creationTimeValue[0] <= datesOfResult ? creationTimeValue[0] : datesOfResult);
                    } else if (creationTimeKind == "DayOfWeek") {
                        return GetDateTimeAccordingToIntervalWeek(result, IntervalType.quarterly, creationTimeValue[0], creationTimeValue[1]);
                    }
                    break;
                case IntervalType.yearly:
                    result = startDate.AddYears(gfsNum);
                    if (creationTimeKind == "DayOfMonth") {
                        int datesOfResult = DateTime.DaysInMonth(result.Year, creationTimeValue[1]);
                        return new DateTime(result.Year, creationTimeValue[1], creationTimeValue[0] <= datesOfResult ? creationTimeValue[0] : datesOfResult);
                    } else if (creationTimeKind == "DayOfWeek") {
                        return GetDateTimeAccordingToIntervalWeek(result, IntervalType.yearly, creationTimeValue[0], creationTimeValue[1]);
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Week numbers 1 to 4 pick the nth chosen weekday counted from the first day of the month,
        /// quarter or year; 5 or more picks the last one. Example: in a month starting on Thursday,
        /// week 2 Tuesday starts from the 8th (a Thursday). The shift 2 − 4 = −2 becomes +5, giving
        /// the 13th, the second Tuesday.
        /// </summary>
        private DateTime GetDateTimeAccordingToIntervalWeek(DateTime date, IntervalType intervalType, int weekDay, int weekNum) {
            DateTime result = date;
            if (weekNum < 5) {
                DateTime firstDateOfTheInterval = date;
                switch (intervalType) {
                    case IntervalType.monthly:
                        firstDateOfTheInterval = new DateTime(date.Year, date.Month, 1);
                        break;
                    case IntervalType.quarterly:
                        int quarter = (date.Month + 2) / 3;
                        int startMonthOfResult = quarter * 3 - 2;
                        firstDateOfTheInterval = new DateTime(date.Year, startMonthOfResult, 1);
                        break;
                    case IntervalType.yearly:
                        firstDateOfTheInterval = new DateTime(date.Year, 1, 1);
                        break;
                }

                result = firstDateOfTheInterval.AddDays((weekNum - 1) * 7);
                int weekShift = weekDay - (int)result.DayOfWeek;
                result = weekShift >= 0 ? result.AddDays(weekShift) : result.AddDays(weekShift + 7);
            } else {
                // Example for the last-weekday branch: a month ending on Wednesday (3) with Friday
                // (5) wanted gives shift 2, so the result lands five days before the month's end.
                DateTime lastDateOfTheInterval = date;
                switch (intervalType) {
                    case IntervalType.monthly:
                        lastDateOfTheInterval = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                        break;
                    case IntervalType.quarterly:
                        int quarter = (date.Month + 2) / 3;
                        int endMonthOfResult = quarter * 3;
                        lastDateOfTheInterval = new DateTime(date.Year, endMonthOfResult, DateTime.DaysInMonth(date.Year, endMonthOfResult));
                        break;
                    case IntervalType.yearly:
                        lastDateOfTheInterval = new DateTime(date.Year, 12, 31);
                        break;
                }

                int weekShift = weekDay - (int)lastDateOfTheInterval.DayOfWeek;
                // Moves back from the last day to the last chosen weekday in the period; a positive
                // shift goes back 7 days minus the shift, so the result stays in the period.
                result = weekShift <= 0 ? lastDateOfTheInterval.AddDays(weekShift) : lastDateOfTheInterval.AddDays(weekShift - 7);
            }
            return result;
        }

        /// <summary>
        /// Computes candidate expiries from the full and incremental tape options and keeps the
        /// later one, ignoring DateTime.MaxValue, which means no match. Full at start plus 28 days
        /// and incremental at start plus 7 gives the 28-day value. A result counts only when it
        /// falls after the start day. Both helpers write LongTermRetentionPolicy; the incremental
        /// one runs second, so its text wins when its options define a None or Period rule.
        /// </summary>
        private bool ParseTapeJobRententionDate(string full_backup_tape_options, string incremental_backup_tape_options) {
            DateTime fullBackupTapeRetention = ParseTapeJobRetentionDateHelpter(full_backup_tape_options);
            DateTime incrementalBackupTapeRetention = ParseTapeJobRetentionDateHelpter(incremental_backup_tape_options);

            DateTime retention = fullBackupTapeRetention;
            if (incrementalBackupTapeRetention < DateTime.MaxValue && (retention == DateTime.MaxValue || incrementalBackupTapeRetention > retention)) {
                retention = incrementalBackupTapeRetention;
            }

            if (retention < DateTime.MaxValue && retention.Date > StartDatetime.Date) {
                ExpirationDate = retention;
                return true;
            }
            return false;
        }

        /// <summary>
        /// With OverwriteRetention "None", the GFS tiers run from yearly to daily. Each tier
        /// projects its next backup from the creation date's own day, month or weekday and adds a
        /// text part. The first tier landing on the start day returns its expiry. Child elements
        /// are dereferenced without checks, so a tier missing RetentionPeriod or Value throws to
        /// the caller. With "Period", one overwrite period of months, weeks or days is used.
        /// Anything else returns DateTime.MaxValue.
        /// </summary>
        private DateTime ParseTapeJobRetentionDateHelpter(string tapeOptions) {
            // yearly -> quarterly -> monthly -> weekly -> daily -> never overwrite
            // thru days period
            if (string.IsNullOrEmpty(tapeOptions)) {
                return DateTime.MaxValue;
            }

            XmlDocument options_doc = new XmlDocument();
            options_doc.LoadXml(tapeOptions);

            var mediaNode = options_doc.SelectSingleNode("/MediaPoolOptions");
            if (mediaNode == null) {
                return DateTime.MaxValue;
            }

            List<string> policyParts = new List<string>();
            if (mediaNode["OverwriteRetention"]?.InnerText == "None") {
                if (mediaNode["GfsYearlyOptions"] != null) {
                    int gfsYearly = 0;
                    int.TryParse(mediaNode["GfsYearlyOptions"]["RetentionPeriod"]["Value"].InnerText, out gfsYearly);
                    // The yearly tier anchors on the creation day and month, so it matches only on
                    // that same day of the year, every gfsYearly years.
                    DateTime gfsNextYearlyBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsYearly, "DayOfMonth", new int[] { CreationDate.Value.Day, CreationDate.Value.Month }, IntervalType.yearly);
                    policyParts.Add(gfsYearly.ToString() + YearlySuffix);
                    if (gfsNextYearlyBackupDate.Date == StartDatetime.Date) {
                        SetLongTermRetentionPolicyForTapeJob(policyParts);
                        return StartDatetime.AddYears(gfsYearly);
                    }
                }

                if (mediaNode["GfsQuarterlyOptions"] != null) {
                    int gfsQuarterly = 0;
                    int.TryParse(mediaNode["GfsQuarterlyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsQuarterly);
                    // Position of the creation month inside its quarter: month 8 lies in quarter
                    // 3, so the month-in-quarter is 8 − 6 = 2.
                    int quarteryOfCreationDate = (CreationDate.Value.Month + 2) / 3;
                    int monthOfquarteryOfCreationDate = CreationDate.Value.Month - (quarteryOfCreationDate - 1) * 3;
                    DateTime gfsNextQuarterlyBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsQuarterly, "DayOfQuarter", new int[] { CreationDate.Value.Day, monthOfquarteryOfCreationDate }, IntervalType.quarterly);
                    policyParts.Add(gfsQuarterly.ToString() + QuarterlySuffix);
                    if (gfsNextQuarterlyBackupDate.Date == StartDatetime.Date) {
                        SetLongTermRetentionPolicyForTapeJob(policyParts);
                        return StartDatetime.AddMonths(3 * gfsQuarterly);
                    }
                }

                if (mediaNode["GfsMonthlyOptions"] != null) {
                    int gfsMonthly = 0;
                    int.TryParse(mediaNode["GfsMonthlyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsMonthly);
                    DateTime gfsNextMonthlyBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, gfsMonthly, "DayOfMonth", new int[] { CreationDate.Value.Day, 0 }, IntervalType.monthly);
                    policyParts.Add(gfsMonthly.ToString() + MonthlySuffix);
                    if (gfsNextMonthlyBackupDate.Date == StartDatetime.Date) {
                        SetLongTermRetentionPolicyForTapeJob(policyParts);
                        return StartDatetime.AddMonths(gfsMonthly);
                    }
                }

                if (mediaNode["GfsWeeklyOptions"] != null) {
                    int gfsWeekly = 0;
                    int.TryParse(mediaNode["GfsWeeklyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsWeekly);
                    // Passing the creation weekday makes the first candidate the creation date
                    // itself, so the weekly grid is aligned to it.
                    DateTime gfsNextWeeklyBackupDate = GetNextWeeklyScheduledBackupDate(CreationDate.Value, StartDatetime, gfsWeekly, CreationDate.Value.DayOfWeek.ToString());
                    policyParts.Add(gfsWeekly.ToString() + WeeklySuffix);
                    if (gfsNextWeeklyBackupDate.Date == StartDatetime.Date) {
                        SetLongTermRetentionPolicyForTapeJob(policyParts);
                        return StartDatetime.AddDays(7 * gfsWeekly);
                    }
                }

                if (mediaNode["GfsDailyOptions"] != null) {
                    int gfsDaily = 0;
                    int.TryParse(mediaNode["GfsDailyOptions"]["RetentionPeriod"]["Value"]?.InnerText, out gfsDaily);
                    DateTime gfsNextDailyBackupDate = GetNextDailyScheduledBackupDate(CreationDate.Value, StartDatetime, gfsDaily);
                    policyParts.Add(gfsDaily.ToString() + DailySuffix);
                    if (gfsNextDailyBackupDate.Date == StartDatetime.Date) {
                        SetLongTermRetentionPolicyForTapeJob(policyParts);
                        return StartDatetime.AddDays(gfsDaily);
                    }
                }

                // No tier matched. The text lists every tier read, and the method reports no
                // expiry.
                SetLongTermRetentionPolicyForTapeJob(policyParts);
            } else if (mediaNode["OverwriteRetention"]?.InnerText == "Period") {
                int overwritePeriod = 0;
                int.TryParse(mediaNode["OverwritePeriod"]["Value"]?.InnerText, out overwritePeriod);
                DateTime nextBackupDate;
                switch (mediaNode["OverwritePeriod"]["Type"]?.InnerText) {
                    case "Months":
                        nextBackupDate = GetNextScheduledBackupDateByInterval(CreationDate.Value, StartDatetime, overwritePeriod, "DayOfMonth", new int[] { CreationDate.Value.Day, 0 }, IntervalType.monthly);
                        LongTermRetentionPolicy = overwritePeriod.ToString() + " months";
                        if (nextBackupDate.Date == StartDatetime.Date) {
                            return StartDatetime.AddMonths(overwritePeriod);
                        }
                        break;
                    case "Weeks":
                        nextBackupDate = GetNextWeeklyScheduledBackupDate(CreationDate.Value, StartDatetime, overwritePeriod, CreationDate.Value.DayOfWeek.ToString());
                        LongTermRetentionPolicy = overwritePeriod.ToString() + " weeks";
                        if (nextBackupDate.Date == StartDatetime.Date) {
                            return StartDatetime.AddDays(7 * overwritePeriod);
                        }
                        break;
                    case "Days":
                        nextBackupDate = GetNextDailyScheduledBackupDate(CreationDate.Value, StartDatetime, overwritePeriod);
                        LongTermRetentionPolicy = overwritePeriod.ToString() + " days";
                        if (nextBackupDate.Date == StartDatetime.Date) {
                            return StartDatetime.AddDays(overwritePeriod);
                        }
                        break;
                }
            }
            return DateTime.MaxValue;
        }

        /// <summary>
        /// Parts are collected largest tier first, so they are reversed before joining. ["1 yearly,
        /// ", "4 quarterly, "] becomes "4 quarterly, 1 yearly" once the last two characters are
        /// cut. An empty list gives an empty string rather than null.
        /// </summary>
        private void SetLongTermRetentionPolicyForTapeJob(List<string> policyParts) {
            if (policyParts.Count == 0) {
                LongTermRetentionPolicy = string.Empty;
            } else {
                LongTermRetentionPolicy = string.Join("", policyParts.Reverse<string>());
                LongTermRetentionPolicy = LongTermRetentionPolicy.Substring(0, LongTermRetentionPolicy.Length - 2);
            }
        }

        /// <summary>
        /// Immutability comes straight from the immutability_enabled column. Encryption is read
        /// from the options XML, and parse errors there are logged as warnings and leave
        /// EncryptedBackup unchanged.
        /// </summary>
        private void PopulateImmutableAndEncryptedBackup(DbDataReader reader) {
            var immutabilityEnabled = DataReaderHelper.GetColumn(reader, "immutability_enabled");
            ImmutableBackup = string.IsNullOrEmpty(immutabilityEnabled) ? null : (immutabilityEnabled.ToLower() == "false" || immutabilityEnabled == "0") ? "No" : "Yes";

            string options_xml_string = DataReaderHelper.GetColumn(reader, "options");
            if (!string.IsNullOrEmpty(options_xml_string)) {
                try {
                    var doc = XDocument.Parse(options_xml_string);
                    // Descendants searches the whole tree, so the element may sit at any depth.
                    // Only the first occurrence is used, and a missing or empty element gives
                    // null.
                    var encryptedBackup = doc.Descendants("StorageEncryptionEnabled").FirstOrDefault()?.Value;

                    EncryptedBackup = string.IsNullOrEmpty(encryptedBackup) ? null : (encryptedBackup.ToLower() == "false" || encryptedBackup == "0") ? "No" : "Yes";
                } catch (Exception ex) {
                    Logger.LogWarn("Error getting Encrypted Backup option. " + ex.Message);
                }
            }
        }

        /// <summary>
        /// ScheduleEnabled and ScheduleXml are stored first because BuildScheduleNameFromDefinition
        /// reads them. The scheduleName column is normalized and used only as the fallback.
        /// </summary>
        private void PopulateScheduleMetadata(DbDataReader reader) {
            ScheduleEnabled = DataReaderHelper.GetColumn(reader, "schedule_enabled");
            ScheduleXml = DataReaderHelper.GetColumn(reader, "schedule");
            var scheduleName = DataReaderHelper.GetColumn(reader, "scheduleName");
            ScheduleName = BuildScheduleNameFromDefinition(NormalizeScheduleName(scheduleName));
        }

        /// <summary>
        /// A disabled flag gives "None". Otherwise the enabled sections are tried in order: daily,
        /// monthly, periodic, continuous. If none applies, or the XML fails to parse, the
        /// normalized column value is used, or "None" when that is blank. Example: daily enabled
        /// with Kind "WeekDays" and Time "22:00:00" gives "Weekdays at 10:00 PM".
        /// </summary>
        private string BuildScheduleNameFromDefinition(string fallbackScheduleName) {
            if (IsFalseValue(ScheduleEnabled)) {
                return "None";
            }

            if (string.IsNullOrWhiteSpace(ScheduleXml)) {
                return DefaultScheduleName(fallbackScheduleName);
            }

            try {
                var scheduleOptions = XDocument.Parse(ScheduleXml).Root;
                if (scheduleOptions == null) {
                    return DefaultScheduleName(fallbackScheduleName);
                }

                var dailySchedule = BuildDailyScheduleName(scheduleOptions.Element("OptionsDaily"));
                if (!string.IsNullOrEmpty(dailySchedule)) {
                    return dailySchedule;
                }

                var monthlySchedule = BuildSimpleScheduleName(scheduleOptions.Element("OptionsMonthly"), "Monthly");
                if (!string.IsNullOrEmpty(monthlySchedule)) {
                    return monthlySchedule;
                }

                if (IsScheduleElementEnabled(scheduleOptions.Element("OptionsPeriodically"))) {
                    return "Periodically";
                }

                if (IsScheduleElementEnabled(scheduleOptions.Element("OptionsContinuous"))) {
                    return "Continuous";
                }
            } catch (Exception ex) {
                Logger.LogDebug("Unable to derive schedule name from Veeam schedule XML: " + ex.Message);
            }

            return DefaultScheduleName(fallbackScheduleName);
        }

        /// <summary>
        /// A missing Kind is treated as "Everyday", which normalizes to "Every day".
        /// </summary>
        private static string BuildDailyScheduleName(XElement optionsDaily) {
            if (!IsScheduleElementEnabled(optionsDaily)) {
                return string.Empty;
            }

            var kind = optionsDaily.Element("Kind")?.Value;
            if (string.IsNullOrWhiteSpace(kind)) {
                kind = "Everyday";
            }

            return AppendScheduleTime(NormalizeScheduleName(kind), optionsDaily);
        }

        private static string BuildSimpleScheduleName(XElement scheduleElement, string scheduleName) {
            if (!IsScheduleElementEnabled(scheduleElement)) {
                return string.Empty;
            }

            return AppendScheduleTime(scheduleName, scheduleElement);
        }

        /// <summary>
        /// Time is preferred, and TimeLocal is read only when the Time element is absent. An empty
        /// or unparsable time leaves the name without " at ".
        /// </summary>
        private static string AppendScheduleTime(string scheduleName, XElement scheduleElement) {
            var time = scheduleElement.Element("Time")?.Value ?? scheduleElement.Element("TimeLocal")?.Value;
            var formattedTime = FormatScheduleTime(time);
            if (!string.IsNullOrEmpty(formattedTime)) {
                return scheduleName + " at " + formattedTime;
            }

            return scheduleName;
        }

        /// <summary>
        /// The fallback is returned exactly as given; it was already normalized by the caller.
        /// </summary>
        private static string DefaultScheduleName(string fallbackScheduleName) {
            if (!string.IsNullOrWhiteSpace(fallbackScheduleName)) {
                return fallbackScheduleName;
            }

            return "None";
        }

        /// <summary>
        /// Blank input becomes "None" before normalization, so null, "" and "none" all report as
        /// "None".
        /// </summary>
        internal static string NormalizeScheduleNameForReport(string value) {
            return NormalizeScheduleName(DefaultScheduleName(value));
        }

        /// <summary>
        /// Prefix tests ignore case and keep the remainder, so "selecteddays at 5:00 PM" becomes
        /// "Selected days at 5:00 PM", and "Week Days" and "WeekDays" both become "Weekdays". Blank
        /// input returns an empty string, not "None".
        /// </summary>
        private static string NormalizeScheduleName(string value) {
            if (string.IsNullOrWhiteSpace(value)) {
                return string.Empty;
            }

            var normalized = value.Trim();
            if (string.Equals(normalized, "none", StringComparison.OrdinalIgnoreCase)) {
                return "None";
            }
            if (normalized.StartsWith("Everyday", StringComparison.OrdinalIgnoreCase)) {
                return "Every day" + normalized.Substring("Everyday".Length);
            }
            if (normalized.StartsWith("WeekDays", StringComparison.OrdinalIgnoreCase)) {
                return "Weekdays" + normalized.Substring("WeekDays".Length);
            }
            if (normalized.StartsWith("Week Days", StringComparison.OrdinalIgnoreCase)) {
                return "Weekdays" + normalized.Substring("Week Days".Length);
            }
            if (normalized.StartsWith("SelectedDays", StringComparison.OrdinalIgnoreCase)) {
                return "Selected days" + normalized.Substring("SelectedDays".Length);
            }
            if (normalized.StartsWith("Selected Days", StringComparison.OrdinalIgnoreCase)) {
                return "Selected days" + normalized.Substring("Selected Days".Length);
            }

            return normalized;
        }

        /// <summary>
        /// Tries the invariant culture and then the current culture. The output always uses the
        /// invariant "h:mm tt" format, so "22:00:00" gives "10:00 PM". Text that neither culture
        /// accepts gives an empty string.
        /// </summary>
        private static string FormatScheduleTime(string value) {
            if (string.IsNullOrWhiteSpace(value)) {
                return string.Empty;
            }

            DateTime parsedTime;
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out parsedTime) ||
                DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsedTime)) {
                return parsedTime.ToString("h:mm tt", CultureInfo.InvariantCulture);
            }

            return string.Empty;
        }

        /// <summary>
        /// An element counts as enabled only when it has an Enabled child reading "1" or "true" in
        /// any case.
        /// </summary>
        private static bool IsScheduleElementEnabled(XElement element) {
            return element != null && IsTrueValue(element.Element("Enabled")?.Value);
        }

        /// <summary>
        /// Values other than "1"/"true" here and "0"/"false" below, including null and "yes", are
        /// neither true nor false. They neither enable a section nor force the schedule to "None".
        /// </summary>
        private static bool IsTrueValue(string value) {
            return string.Equals(value, "1", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(value, "true", StringComparison.OrdinalIgnoreCase);
        }

        private static bool IsFalseValue(string value) {
            return string.Equals(value, "0", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(value, "false", StringComparison.OrdinalIgnoreCase);
        }
        // This is the normal job type.  The level and target parsing are handled differently
        // All columns are available in this type of job
        // If there is not column for bytes_backedups then the field is set to -1.  This means
        // they could not be collected, not that 0 GB were backedup.
        public void PopulateRegularBackupJob(DbDataReader reader, TimeZoneInfo timeZone, string productVersion, string serverName, List<Guid> copyJobs, GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths, GalveDex.WarningMessagesHandling warningMessagesHandling = GalveDex.WarningMessagesHandling.DefaultOff)
        {
            // Description and ID come from the same id column. The Guid constructor below throws
            // if that value is not a Guid.
            Description = reader[reader.GetOrdinal("id")].ToString();
            Logger.LogDebug("Job description is: " + Description);
            string session_id_string = DataReaderHelper.GetColumn(reader, "session_id");
            // A non-empty session_id that is not a Guid throws FormatException out of this method.
            SessionID = !string.IsNullOrEmpty(session_id_string) ? new Guid(reader[reader.GetOrdinal("session_id")].ToString()) : Guid.Empty;

            string root_job_id_string = DataReaderHelper.GetColumn(reader, "root_job_id");
            RootJobId = !string.IsNullOrEmpty(root_job_id_string) ? new Guid(root_job_id_string) : Guid.Empty;

            ID = new Guid(reader[reader.GetOrdinal("id")].ToString());
            string files = DataReaderHelper.GetColumn(reader, "total_objects");
            // total_objects is parsed as long and narrowed to int, with 0 when empty. FileCount,
            // LogMessages and SessionID all have to be set before the file-copy check further
            // down.
            FileCount = !string.IsNullOrEmpty(files) ? (int)long.Parse(files) : 0;

            string jobType = DataReaderHelper.GetColumn(reader, "job_type");
            ProprietaryJobType = jobType;
            LogMessages = reader[reader.GetOrdinal("log_messages")].ToString();
            Status = reader[reader.GetOrdinal("status")].ToString();
            Error = reader[reader.GetOrdinal("reason")].ToString();

            if (IsHealthCheckJob(jobType)) {
                // Collect the logs for all the Health Check job, this is needed since we cannot know which guests failed checks
                CollectSessionLogs = true;
                // The exact verifying message turns the status into "0", so the switch below
                // records the health check as successful.
                if (Error.CompareTo(VeeamErrorCodes.HealthCheckVerifyingMessage) == 0) {
                    Status = "0";
                }
            }
            // Get bytes backed up -- 8.0 need to run a different query since
            // there is no backup_statistics table
            if (VeeamCollectionUtility.ProductVersionPriorTo95(productVersion))
            {
                string backedupbytes = reader[reader.GetOrdinal("processed_size")].ToString();
                // Versions before 9.5 read processed_size instead, and long.Parse throws if it is
                // empty.
                ByteCount = long.Parse(backedupbytes);
            }
            else
            {
                string stored_size = DataReaderHelper.GetColumn(reader, "stored_size");
                ByteCount = !string.IsNullOrEmpty(stored_size) ? long.Parse(stored_size) : -1;

                string total_size = DataReaderHelper.GetColumn(reader, "total_size");
                BytesProtected = !string.IsNullOrEmpty(total_size) ? long.Parse(total_size) : -1;

                string read_size = DataReaderHelper.GetColumn(reader, "read_size");
                BytesBackedup = !string.IsNullOrEmpty(read_size) ? long.Parse(read_size) : -1;

                // Unknown what exactly is being reported, est size of job, approx
                // byte_count is used instead
                if (UsesApproxByteCount(jobType))
                {
                    try
                    {
                        string approxbytes = reader[reader.GetOrdinal("approx_byte_count")].ToString();
                        ByteCount = long.Parse(approxbytes);
                    }
                    catch
                    {
                        Logger.LogWarn(string.Format("Unable to find approx_byte_count job with ID: {0}", ID.ToString()));
                    }
                }
            }

            // The status switch sets ErrorCount, ErrorSet and the code together. The failed-size
            // check below tests Status itself, not the chosen code.
            switch (Status)
            {
                // Completed successfully
                case "0":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;

                // Completed with warnings
                case "1":
                    // 'Nothing to process' implies we should not alert on this as it is just a container job
                    // mapped to a stand alone error code so we can filter out of policy definitions
                    if (Error.StartsWith("Nothing to process: all objects were excluded from the task list"))
                    {
                        ErrorCount = 0;
                        ProprietaryError = "MBOCW005";
                    }
                    else
                    {
                        ErrorCount = GenericMessageHandler.GetWarningErrorCount(warningMessagesHandling);
                        ErrorSet = GenericMessageHandler.GetWarningErrorSet(warningMessagesHandling);
                        ProprietaryError = "MBOCW005";
                    }
                    break;

                // Failed
                case "2":
                    ErrorCount = 1;
                    // The "backup window" test is a case-sensitive substring search in the reason
                    // text.
                    if (Error.Contains("backup window"))
                    {
                        ErrorSet = ErrorSet.BACKUP_WINDOW_ERROR;
                        ProprietaryError = "MBOCE904";
                    }
                    else
                    {
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                        ProprietaryError = "MBOCE004";
                    }
                    break;

                // Failed but Expand object error
                case "3":
                    // Regex.Match searches the whole reason text rather than anchoring at its
                    // start. A status "3" without this message counts as no error.
                    if (System.Text.RegularExpressions.Regex.Match(Error, @"Task failed. Failed to expand object .*\. Details: .*").Success)
                    {
                        ErrorCount = 1;
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                        ProprietaryError = "MBOCW006";
                    }
                    else {
                        ErrorCount = 0;
                        ProprietaryError = "MBOC000";
                    }
                    break;
                default:
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR;
                    ProprietaryError = "MBOCE999";
                    break;
            }

            // A failed job may still report a non-complete backup size, which would throw off the GB reports.
            // Keep the size in the job details message and zero out bytecount
            if (Status == "2" && ByteCount > 0) {
                Logger.LogDebug("Bytecount greater than zero but job failed");
                NonZeroByteLogErrorMessage = string.Format("Job failed after transferring {0} bytes", ByteCount);
                ByteCount = 0;
            } else
            {
                NonZeroByteLogErrorMessage = String.Empty;
            }

            // False only for archival jobs, whose Target is the host name and must not be replaced
            // by the file-share reformatting below.
            bool populateTarget = true;

            //Determine if job is an additional file copy job, copy if its FileCopy then it is an additional file copy job else it the first one and other just copy
            //but need to know so client can be set to "Copy", otherwise the target field will be an empty string

            // watch for vm copy jobs -- these include an additional log message telling us more detail
            string fileCopyJobCheck = IsAdditionalFileCopyJobMessage(jobType, reader, copyJobs);

            // The possible results are "vmcopy", "firstfilecopy", "additionalfilecopy" and
            // "backupjob". File copies and host-name job types take the host as both client and
            // target.
            if (fileCopyJobCheck.Equals("firstfilecopy") ||
                fileCopyJobCheck.Equals("additionalfilecopy") ||
                UsesHostNameAsClient(jobType))
            {

                HostNameAsClient hostInfo = GetHostNameAsClient(serverName, reader);
                Client = hostInfo.Client;
                IsThisServer = hostInfo.IsThisServer;

                Target = Client;

                if (fileCopyJobCheck.Equals("firstfilecopy") ||
                    fileCopyJobCheck.Equals("additionalfilecopy"))
                {
                    IsFileCopyJob = true;
                }

                if (fileCopyJobCheck.Equals("additionalfilecopy"))
                {
                    // stop processing, file copy jobs are not in the "to do" list & have already been processed
                    // need these fields in the caller in CloneCopyJob()
                    Error = reader[reader.GetOrdinal("reason")].ToString();
                    Status = reader[reader.GetOrdinal("status")].ToString();
                    return;
                }
            }
            else if (IsArchivalJob(jobType))
            {
                // Fallback chain for archival clients: objinfo_object_name, then
                // parent_object_name, then the split object_name, then the last word of host_name.
                Client = DataReaderHelper.GetColumn(reader, "objinfo_object_name");
                if (string.IsNullOrEmpty(Client))
                {
                    Client = DataReaderHelper.GetColumn(reader, "parent_object_name");
                }
                if (string.IsNullOrEmpty(Client)) {
                    Client = GetSplittedClientName(reader);
                }
                if (string.IsNullOrEmpty(Client))
                {
                    Client = GetSplittedClientNameUsingHostName(DataReaderHelper.GetColumn(reader, "host_name"));
                }
                // Archival jobs can refer to the same hostname
                Target = DataReaderHelper.GetColumn(reader, "host_name");

                populateTarget = false; // for these job types Target comes from a field above
            }
            else if(IsHealthCheckJob(jobType))
            {
                // Veeam lists the virtual machine as the object name for VMware/Hyper-V, agent job for Veeam Health Check
                Client = DataReaderHelper.GetColumn(reader, "objinfo_object_name");
                // Health checks fall back from objinfo_object_name to object_name.
                if (string.IsNullOrEmpty(Client))
                {
                    Client = reader[reader.GetOrdinal("object_name")].ToString();
                }
                Target = Client;
            }
            else
            {
                // Veeam lists the virtual machine as the object name for VMware/Hyper-V
                Client = reader[reader.GetOrdinal("object_name")].ToString();
                Target = Client;
            }

            // Apply Nas Object Location rule
            if (VeeamCollectionUtility.IsNASJob(jobType))
            {
                // NAS jobs always go through FixClientTargetForNAS, which receives the retain-UNC
                // setting itself.
                string nasLocation = DataReaderHelper.GetColumn(reader, "nas_obj_location");
                string client, target;
                VeeamCollectionUtility.FixClientTargetForNAS(
                    Client, Target, nasLocation, out client, out target, retainFullNasUNCPaths);
                Target = target;
                Client = client;
            }
            else {
                // Other jobs are reformatted only while full UNC paths are not retained and the
                // helper recognizes a file-share form. Archival targets stay as set.
                if (retainFullNasUNCPaths == RetainFullNasUNCPaths.DefaultOff &&
                    VeeamCollectionUtility.FixClientTargetInFileShareFormat(Client, out var fixedClient, out var fixedTarget)) {
                    Client = fixedClient;
                    if (populateTarget) {
                        Target = fixedTarget;
                    }
                }
            }

            if (fileCopyJobCheck.Equals("vmcopy"))
            {
                if (!VeeamCollectionUtility.ProductVersionPriorTo95(productVersion))
                {
                    // Parsing between 8 and 9 is ok but 9.5 replication jobs overstate the ByteCount if we don't
                    // fix it here. read_size field is correct
                    ByteCount = BytesBackedup;
                }
            }

            // Get the client type
            SetClientProperties(reader);

            // Any VM key makes the session logs worth collecting.
            if (!string.IsNullOrEmpty(Vm_Key))
            {
                CollectSessionLogs = true;
            }

            Logger.LogInfo("Job client is: " + Client);
            Logger.LogDebug("Job bytecount is: {0}", ByteCount);
            Logger.LogDebug("Job errorcount is: " + ErrorCount.ToString());
            Logger.LogDebug("Job errorset is: " + ErrorSet.ToString());

            Logger.LogInfo("Parsing a regular backup job...");

            // A forced-full marker counts the same as is_startfull, so either one makes a
            // backup-type job "Full".
            bool isFullBackupJob = IsFullBackup(reader);
            bool isForcedFullBackup = IsForcedFullBackup(reader);
            string sessionAlgorithm = reader[reader.GetOrdinal("session_algorithm")].ToString();
            SessionAlgorithm = sessionAlgorithm;
            Level = JobTypeToLevel(jobType, sessionAlgorithm, isFullBackupJob || isForcedFullBackup);

            // These are local server times. They are converted further down, after CreationDate is
            // read.
            StartDatetime = DateTime.Parse(reader[reader.GetOrdinal("creation_time")].ToString());
            EndDatetime = DateTime.Parse(reader[reader.GetOrdinal("end_time")].ToString());

            int creationDateColumnIndex;
            try {
                // GetOrdinal throws for a column the query did not select, which is then treated
                // like an absent creation date.
                creationDateColumnIndex = reader.GetOrdinal("creationDate");
            }
            catch (Exception) {
                // The column creationDate is not included in the query
                creationDateColumnIndex = -1;
            }
            var creationDateValue = creationDateColumnIndex >= 0 ? reader[creationDateColumnIndex]?.ToString() : string.Empty;

            try {
                CreationDate = !string.IsNullOrEmpty(creationDateValue) ? DateTime.Parse(creationDateValue) : (DateTime?)null;
            }
            catch (Exception) {
                CreationDate = null;
                Logger.LogDomError("Unable to parse the job creation date: " + creationDateValue);
            }

            // For versions starting with "5." the times stay as read. On ArgumentException, for
            // example a time inside a skipped daylight-saving hour, an error is logged and the
            // unconverted values are kept.
            if (productVersion.StartsWith("5.") == false)
            {
                try
                {
                    StartDatetime = TimeZoneInfo.ConvertTimeToUtc(StartDatetime, timeZone);
                    EndDatetime = TimeZoneInfo.ConvertTimeToUtc(EndDatetime, timeZone);
                }
                catch (ArgumentException)
                {
                    Logger.LogDomError(
                        string.Format(
                            "Unable to correctly determine time for job on client {0} " +
                            "with description {1}.\nJob data will not be saved.",
                        Client, Description));
                }
            }

            // Set expiration all job types if options column is not null
            try
            {
                // Runs after StartDatetime and CreationDate are final, because every expiry is
                // derived from them. Any exception, including a missing options, schedule or tape
                // column, is swallowed and leaves retention unset.
                string options = reader[reader.GetOrdinal("options")].ToString();
                string schedule = reader[reader.GetOrdinal("schedule")].ToString();
                string wrg_backup_tape_options = reader[reader.GetOrdinal("full_backup_tape_options")].ToString();
                string incremental_backup_tape_options = reader[reader.GetOrdinal("incremental_backup_tape_options")].ToString();
                string transacaction_log_includingguest = DataReaderHelper.GetColumn(reader, "transaclog_options");
                PopulateExpiration(options, schedule, wrg_backup_tape_options, incremental_backup_tape_options, transacaction_log_includingguest, jobType);
            }
            catch
            {
                Logger.LogDebug("There are no options or schedule availble.");
            }

            BackupPolicyTag = DataReaderHelper.GetColumn(reader, "backup_policy_tag");
            PopulateScheduleMetadata(reader);
            // Duration and group times are taken from the converted times.
            JobDuration = (EndDatetime > StartDatetime) ? (SelrifenUtils.ToSelrifenDate(EndDatetime) - SelrifenUtils.ToSelrifenDate(StartDatetime)) : 0;

            GroupDatetime = StartDatetime;
            GroupEndDatetime = EndDatetime;
            GroupDuration = JobDuration;

            SetGroupId(reader, jobType);
            // A reason such as 'Backing up object "vm01" ...' replaces Target with vm01. This
            // happens before the copy suffix is applied, so a BackupCopy level yields "vm01_Copy".
            var match = Regex.Match(Error, @"Backing up object ""(.+)"".*");
            if (match.Success)
            {
                Target = match.Groups[1].Value;
            }

            Target = FixTargetNameForCopyBackup(Level, Target);
            Logger.LogDebug("Job target is: " + Target);

            // Runs after all client derivation, so for job types "25" and "29" the server name
            // overrides any host, NAS or object name found above.
            if (jobType == "25" || jobType == "29")
            {
                // For these job types the client is the server the collection reports from
                Client = serverName;
            }

            // Get process details xml for restore job.
            ProcessDetailsXml = reader[reader.GetOrdinal("processdetails_xml")].ToString();
            Logger.LogDebug("Process XML: " + ProcessDetailsXml);
            // Only restore levels parse the details; the XML is still stored for every level.
            if ("Restore" == Level) 
            {
                AnnotateWithRestoreProcessDetails();
            }

            PolicyName = reader[reader.GetOrdinal("policyName")].ToString();
            int mediaTypeVal;

            if (int.TryParse(reader[reader.GetOrdinal("mediaType")].ToString(), out mediaTypeVal)) {
                ProprietaryType = VeeamCanonicalInfo.GetRepositoryTypeDescription(mediaTypeVal);
            } else {
                ProprietaryType = "Undefined";
            }
            CanonicalType = ProprietaryType;

            // Both helpers return defaults instead of throwing when their column is missing.
            SqlTransactionLogsDatabasesXml = TryGetSqlTransactionLogsDatabasesXml(reader);
            IsJobLevelLogMessages = TryGetIsJobLevelLogMessages(reader);

            // A non-numeric job type is looked up as 0.
            int jobTypeVal;
            int.TryParse(jobType, out jobTypeVal);
            BackupJobType = VeeamCanonicalInfo.GetJobTypeDescription(jobTypeVal);
            JobTargetType = PopulateJobTargetType(reader);
            PopulateRestoreSessionInfo(reader);

            SessionLogs = DataReaderHelper.GetColumn(reader, "SessionLogs");

            // The synthetic-full fix must come after Level is set, because it acts only on
            // "Incremental".
            TransactionLogsOption = GetTransactionalSQLOptions(reader);
            PopulateImmutableAndEncryptedBackup(reader);
            FixFinishedSyntheticFullJobLevel(reader);

            // Read vendor-specific client and target if available
            ReadVendorNames(reader);            
        }

        // This type of job has no task session.  Much of the data is in the job_session table
        // but level and target have to be parsed from the process_details column
        public void PopulateRegularBackupJobNoTaskSession(DbDataReader reader, TimeZoneInfo timeZone, string serverName, WarningMessagesHandling warningMessagesHandling = WarningMessagesHandling.DefaultOff)
        {
            // This path has no task session, so the job_id column supplies both SessionID and
            // RootJobId.
            SessionID = new Guid(reader[reader.GetOrdinal("job_id")].ToString());
            RootJobId = SessionID;

            Description = reader[reader.GetOrdinal("id")].ToString();
            Logger.LogDebug("Job description is: " + Description);

            ID = new Guid(Description);
            String files = reader[reader.GetOrdinal("total_objects")].ToString();
            // Parsed without an empty check, so empty text throws FormatException out of this
            // method.
            FileCount = (int)long.Parse(files);

            string jobType = DataReaderHelper.GetColumn(reader, "job_type");
            ProprietaryJobType = jobType;
            // Status is read from the result column here, not from status.
            Status = reader[reader.GetOrdinal("result")].ToString();
            Error = reader[reader.GetOrdinal("reason")].ToString();

            // Get bytes backed up -- The stored_size column can be empty, but we always want the data from
            // this job regardless, so if stored column is empty, we'll use the bytes backed up amount
            // reported.
            string stored_size = reader[reader.GetOrdinal("stored_size")].ToString();
            ByteCount = long.Parse(stored_size);

            string total_size = reader[reader.GetOrdinal("backup_total_size")].ToString();
            BytesProtected = long.Parse(total_size);

            string read_size = reader[reader.GetOrdinal("read_size")].ToString();
            BytesBackedup = long.Parse(read_size);


            // A zero stored size falls back to processed_size, so stored 0 and processed 5000 give
            // a ByteCount of 5000.
            if (ByteCount == 0)
            {
                string backedupbytes = reader[reader.GetOrdinal("processed_size")].ToString();
                ByteCount = long.Parse(backedupbytes);
            }

            int creationDateColumnIndex;
            try {
                creationDateColumnIndex = reader.GetOrdinal("creationDate");
            }
            catch (Exception) {
                // The column creationDate is not included in the query
                creationDateColumnIndex = -1;
            }
            var creationDateValue = creationDateColumnIndex >= 0 ? reader[creationDateColumnIndex]?.ToString() : "";

            var creation_date = reader[reader.GetOrdinal("creation_time")]?.ToString();
            try {
                if (!string.IsNullOrEmpty(creation_date))
                    StartDatetime = DateTime.Parse(creation_date);
                // A parse failure clears CreationDate, which later disables the tape and GFS
                // retention steps.
                CreationDate = !string.IsNullOrEmpty(creationDateValue) ? DateTime.Parse(creationDateValue) : (DateTime?)null;
            }
            catch (Exception) {
                CreationDate = null;
                Logger.LogDomError("Unable to parse the job creation date: " + creationDateValue);
            }

            // Compared with the regular path, status "2" is not split on "backup window". A status
            // "3" reason without the expand message gets the warning code rather than the success
            // code.
            switch (Status)
            {
                // Completed successfully
                case "0":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;

                // Completed with warnings
                case "1":
                    if (Error.StartsWith("Nothing to process: all objects were excluded from the task list"))
                    {
                        ErrorCount = 0;
                        ProprietaryError = "MBOCW005";
                    }
                    else
                    {
                        ErrorCount = GenericMessageHandler.GetWarningErrorCount(warningMessagesHandling);
                        ErrorSet = GenericMessageHandler.GetWarningErrorSet(warningMessagesHandling);
                        ProprietaryError = "MBOCW005";
                    }
                    break;

                // Failed
                case "2":
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    ProprietaryError = "MBOCE004";
                    break;

                // Failed but Expand object error
                case "3":
                    if (System.Text.RegularExpressions.Regex.Match(Error, @"Task failed. Failed to expand object .*\. Details: .*").Success)
                    {
                        ErrorCount = 1;
                        ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                        ProprietaryError = "MBOCW006";
                    }
                    else
                    {
                        ErrorCount = 0;
                        ProprietaryError = "MBOCW005";
                    }
                    break;

                default:
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR;
                    ProprietaryError = "MBOCE999";
                    break;
            }

            // A failed job may still report a non-complete backup size, which would throw off the GB reports.
            // Keep the size in the job details message and zero out bytecount
            if (Status == "2" && ByteCount > 0)
            {
                Logger.LogDebug("Bytecount greater than zero but job failed");
                NonZeroByteLogErrorMessage = string.Format("Job failed after transferring {0} bytes", ByteCount);
                ByteCount = 0;
            }
            else
            {
                NonZeroByteLogErrorMessage = String.Empty;
            }

            Logger.LogDebug("Job bytecount is: {0}", ByteCount);
            Logger.LogDebug("Job errorcount is: " + ErrorCount.ToString());
            Logger.LogDebug("Job errorset is: " + ErrorSet.ToString());
            Logger.LogInfo("Parsing a regular backup job...");

            // No forced-full check is made on this path.
            bool isFullBackupJob = IsFullBackup(reader);
            string sessionAlgorithm = reader[reader.GetOrdinal("session_algorithm")].ToString();

            Level = JobTypeToLevel(jobType, sessionAlgorithm, isFullBackupJob);

            StartDatetime = DateTime.Parse(reader[reader.GetOrdinal("creation_time")].ToString());
            EndDatetime = DateTime.Parse(reader[reader.GetOrdinal("end_time")].ToString());

            Logger.LogInfo("Converting job startdatetime and enddatetime to UTC...");
            // Conversion errors here are not caught and leave the method.
            StartDatetime = TimeZoneInfo.ConvertTimeToUtc(StartDatetime, timeZone);
            EndDatetime = TimeZoneInfo.ConvertTimeToUtc(EndDatetime, timeZone);

            try {
                string options = reader[reader.GetOrdinal("options")].ToString();
                string schedule = reader[reader.GetOrdinal("schedule")].ToString();
                string wrg_backup_tape_options = reader[reader.GetOrdinal("full_backup_tape_options")].ToString();
                string incremental_backup_tape_options = reader[reader.GetOrdinal("incremental_backup_tape_options")].ToString();
                string transacaction_log_includingguest = DataReaderHelper.GetColumn(reader, "transaclog_options");
                PopulateExpiration(options, schedule, wrg_backup_tape_options, incremental_backup_tape_options, transacaction_log_includingguest, jobType);
            }
            catch {
                Logger.LogDebug("There are no options or schedule availble.");
            }


            BackupPolicyTag = DataReaderHelper.GetColumn(reader, "backup_policy_tag");
            PopulateScheduleMetadata(reader);

            JobDuration = (EndDatetime > StartDatetime) ? (SelrifenUtils.ToSelrifenDate(EndDatetime) - SelrifenUtils.ToSelrifenDate(StartDatetime)) : 0;

            GroupDatetime = StartDatetime;
            GroupEndDatetime = EndDatetime;
            GroupDuration = JobDuration;

            SetGroupId(reader, jobType);

            PolicyName = reader[reader.GetOrdinal("policyName")].ToString();
            int mediaTypeVal;
            if (int.TryParse(reader[reader.GetOrdinal("mediaType")].ToString(), out mediaTypeVal)) {
                ProprietaryType = VeeamCanonicalInfo.GetRepositoryTypeDescription(mediaTypeVal);
            } else {
                ProprietaryType = "Undefined";
            }
            CanonicalType = ProprietaryType;

            // For job type "100" (level BackupConfigurationJob), the level text becomes
            // ProprietaryType and the canonical type is fixed to "Maintenance".
            if (jobType == "100") {
                ProprietaryType = Level;
                CanonicalType = "Maintenance";
            }

            int jobTypeVal;
            int.TryParse(jobType, out jobTypeVal);
            BackupJobType = VeeamCanonicalInfo.GetJobTypeDescription(jobTypeVal);

            PopulateImmutableAndEncryptedBackup(reader);

            ReadVendorNames(reader);
        }

        /// <summary>
        /// group_name wins over job_name, and when neither column exists GroupId keeps its previous
        /// value. For the cloud job type, a non-empty parent_job_name replaces both.
        /// </summary>
        private void SetGroupId(DbDataReader reader, string jobType) {
            if (VeeamCollectionUtility.HasColumn(reader, "group_name"))
            {
                GroupId = reader[reader.GetOrdinal("group_name")].ToString();
            }
            else if (VeeamCollectionUtility.HasColumn(reader, "job_name"))
            {
                GroupId = reader[reader.GetOrdinal("job_name")].ToString();
            }

            if (IsCloudJob(jobType))
            {                
                if (VeeamCollectionUtility.HasColumn(reader, "parent_job_name"))
                {
                    var parentJobName = reader[reader.GetOrdinal("parent_job_name")].ToString();
                    if (!string.IsNullOrEmpty(parentJobName))
                    {
                        GroupId = parentJobName;
                    }
                }
            }
        }

        /// <summary>
        /// ProprietaryClientType and Vm_Key are cleared on each call, so missing columns leave
        /// empty strings. CanonicalClientType is written only when the client type parses as an
        /// integer.
        /// </summary>
        private void SetClientProperties(DbDataReader reader) {

            ProprietaryClientType = "";
            Vm_Key = "";

            if (VeeamCollectionUtility.HasColumn(reader, "proprietary_client_type"))
            {
                var index = reader.GetOrdinal("proprietary_client_type");
                var proprietaryClientTypeVal = reader[index]?.ToString();

                int val;
                if (!string.IsNullOrEmpty(proprietaryClientTypeVal) && int.TryParse(proprietaryClientTypeVal, out val))
                {
                    ProprietaryClientType = VeeamCanonicalInfo.GetProprietaryClientType(val);
                    CanonicalClientType = VeeamCanonicalInfo.GetCanonicalClientType(val);
                }
            }

            if (VeeamCollectionUtility.HasColumn(reader, "vm_key"))
            {
                Vm_Key = reader[reader.GetOrdinal("vm_key")].ToString();
            }
        }

        /// <summary>
        /// Each vendor name is read only when its column exists, so absent columns leave the
        /// properties null.
        /// </summary>
        private void ReadVendorNames(DbDataReader reader)
        {
            if (VeeamCollectionUtility.HasColumn(reader, "vendor_client"))
            {
                VendorClientNameRaw = DataReaderHelper.GetColumn(reader, "vendor_client");
            } 
            if (VeeamCollectionUtility.HasColumn(reader, "vendor_target"))
            {
                VendorTargetNameRaw = DataReaderHelper.GetColumn(reader, "vendor_target");
            }
        }

        /// <summary>
        /// Upgrades Incremental to SyntheticFull for a session that finished at 100 percent with
        /// status "0" or "3", session_result "2" and will_be_retried "1", and whose original
        /// session began on a TransformToSyntethicDays weekday. When
        /// BackupDataCollector.CheckSuccessfulRetriesToFixSyntheticFullJobs is on, the original
        /// session also needs a recorded successful retry with algorithm "10". Only the first
        /// matching weekday is considered. Any exception, such as a missing column, leaves Level
        /// unchanged.
        /// </summary>
        public void FixFinishedSyntheticFullJobLevel(DbDataReader reader) {
            // synthetic full and first incremental are linked as the same job.
            // We need fix synthetic full job from not being treated as an incremental
            try {
                if (this.Level == "Incremental") {
                                
                    string status = reader[reader.GetOrdinal("status")].ToString();
                    string sessionProgressString = reader[reader.GetOrdinal("session_progress")].ToString();
                    string sessionResult = reader[reader.GetOrdinal("session_result")].ToString();
                    string origSessionId = reader[reader.GetOrdinal("orig_session_id")].ToString();
                    string willBeRetried = reader[reader.GetOrdinal("will_be_retried")].ToString();

                    int sessionProgressValue;

                    if (int.TryParse(sessionProgressString, out sessionProgressValue) && sessionProgressValue == 100) {
                        // WillBeRetried == true
                        if ((status == "0" || status == "3") 
                            && sessionResult == "2" 
                            && willBeRetried == "1") {

                            string options = TryGetJobOptionsXml(reader);
                            if (!string.IsNullOrEmpty(options)) {
                                // The original session's start decides the weekday. If the options
                                // list Saturday and that session began on a Saturday, the
                                // condition holds.
                                DateTime origCreationTime = DateTime.Parse(reader[reader.GetOrdinal("orig_session_creation_time")].ToString());
                                XmlDocument XMLDoc = new XmlDocument();
                                XMLDoc.LoadXml(options);
                                XmlNodeList transformToSyntheticDays = XMLDoc.SelectNodes("/JobOptionsRoot/TransformToSyntethicDays/DayOfWeek");
                                if (transformToSyntheticDays != null && transformToSyntheticDays.Count > 0) {
                                    foreach (XmlNode node in transformToSyntheticDays) {
                                        if (Enum.TryParse(node.InnerText, out DayOfWeek dayOfWeek) && origCreationTime.DayOfWeek == dayOfWeek) {
                                            if (BackupDataCollector.CheckSuccessfulRetriesToFixSyntheticFullJobs) {
                                                if (BackupDataCollector.SuccessfulRetrySessionsAlgorithm.ContainsKey(origSessionId) 
                                                    && BackupDataCollector.SuccessfulRetrySessionsAlgorithm[origSessionId] == "10") {
                                                    Level = "SyntheticFull";
                                                    Logger.LogDebug("Changing Level of job {0} from Incremental to SyntheticFull", ID);
                                                }
                                            } else {
                                                Level = "SyntheticFull";
                                                Logger.LogDebug("Changing Level of job {0} from Incremental to SyntheticFull", ID);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }             
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Used when the retry check is enabled. Returns true for the same finished, retried,
        /// transform-day Incremental session when no successful retry was recorded for
        /// orig_session_id. It returns false when the check is off, when any condition fails, and
        /// on any exception, so a recorded retry of any algorithm makes it false.
        /// </summary>
        public bool IsFailedSyntheticFullSessionThatWasNotSuccessfullyRetried(DbDataReader reader) {
            if (!BackupDataCollector.CheckSuccessfulRetriesToFixSyntheticFullJobs) {
                return false;
            }

            // synthetic full and first incremental are linked as the same job.
            try {
                if (this.Level == "Incremental") {
                                
                    string status = reader[reader.GetOrdinal("status")].ToString();
                    string sessionProgressString = reader[reader.GetOrdinal("session_progress")].ToString();
                    string sessionResult = reader[reader.GetOrdinal("session_result")].ToString();
                    string willBeRetried = reader[reader.GetOrdinal("will_be_retried")].ToString();
                    string origSessionId = reader[reader.GetOrdinal("orig_session_id")].ToString();

                    int sessionProgressValue;

                    if (int.TryParse(sessionProgressString, out sessionProgressValue) && sessionProgressValue == 100) {
                        // WillBeRetried == true
                        if ((status == "0" || status == "3") 
                            && sessionResult == "2" 
                            && willBeRetried == "1") {

                            string options = TryGetJobOptionsXml(reader);
                            if (!string.IsNullOrEmpty(options)) {
                                try {
                                    DateTime origCreationTime = DateTime.Parse(reader[reader.GetOrdinal("orig_session_creation_time")].ToString());
                                    XmlDocument XMLDoc = new XmlDocument();
                                    XMLDoc.LoadXml(options);
                                    XmlNodeList transformToSyntheticDays = XMLDoc.SelectNodes("/JobOptionsRoot/TransformToSyntethicDays/DayOfWeek");
                                    if (transformToSyntheticDays != null && transformToSyntheticDays.Count > 0) {
                                        foreach (XmlNode node in transformToSyntheticDays) {
                                            if (Enum.TryParse(node.InnerText, out DayOfWeek dayOfWeek) && origCreationTime.DayOfWeek == dayOfWeek) {
                                                // no successful retry session was recorded for the original session
                                                if (!BackupDataCollector.SuccessfulRetrySessionsAlgorithm.ContainsKey(origSessionId)) {
                                                    return true;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                } catch(Exception) {                                    
                                    return false;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// True for an Incremental session whose progress is not 100 (including unparsable progress
        /// text) and whose original session started on a transform weekday. A missing progress or
        /// original-time column, or bad XML, gives false.
        /// </summary>
        public bool IsUnfinishedSyntheticFullJob(DbDataReader reader) {
            try {
                if (this.Level == "Incremental") {

                    try {
                        string sessionProgressString = reader[reader.GetOrdinal("session_progress")].ToString();
                        int sessionProgressValue;
                        // If the session is finished, this cannot be an unfinished synthetic full job
                        // Either way, we want to record it
                        if (int.TryParse(sessionProgressString, out sessionProgressValue) && sessionProgressValue == 100) {
                            return false;
                        }
                    } catch(Exception) {
                        return false;
                    }
                              
                    string options = TryGetJobOptionsXml(reader);
                    if (!string.IsNullOrEmpty(options)) {
                        try {
                            DateTime origCreationTime = DateTime.Parse(reader[reader.GetOrdinal("orig_session_creation_time")].ToString());
                            XmlDocument XMLDoc = new XmlDocument();
                            XMLDoc.LoadXml(options);
                            XmlNodeList transformToSyntheticDays = XMLDoc.SelectNodes("/JobOptionsRoot/TransformToSyntethicDays/DayOfWeek");
                            if (transformToSyntheticDays != null && transformToSyntheticDays.Count > 0) {
                                foreach (XmlNode node in transformToSyntheticDays) {
                                    if (Enum.TryParse(node.InnerText, out DayOfWeek dayOfWeek) && origCreationTime.DayOfWeek == dayOfWeek) {
                                        return true;
                                    }
                                }
                            }
                        } catch (Exception) {
                            return false;
                        }
                    }
                }
                return false;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Any failure, including a missing column, gives an empty string.
        /// </summary>
        public static string TryGetSqlTransactionLogsDatabasesXml(DbDataReader reader)
        {
            try
            {
                return reader[reader.GetOrdinal("sql_transaction_logs_databases_xml")].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// "0" and "1" are mapped to Boolean text first, and other values go straight to
        /// Boolean.Parse, which accepts "true" and "false" in any case. Empty text, DBNull or a
        /// missing column throws; the catch logs it and answers false.
        /// </summary>
        public static bool IsFullBackup(DbDataReader reader)
        {
            string columnValue;

            try
            {
                columnValue = reader[reader.GetOrdinal("is_startfull")].ToString();
                columnValue = columnValue == "0" ? "False" :
                    columnValue == "1" ? "True" : columnValue;
                return Boolean.Parse(columnValue);
            }
            catch
            {
                Logger.LogError("Unable to determine backup is full, assuming it is not.");
                return false;
            }
        }

        /// <summary>
        /// Only null-ness is tested: any non-null is_forced_full value counts as a forced full,
        /// whatever its content. A missing column gives false.
        /// </summary>
        public static bool IsForcedFullBackup(DbDataReader reader) {
            if (!VeeamCollectionUtility.HasColumn(reader, "is_forced_full")) {
                return false;
            }

            try {
                return reader.IsDBNull(reader.GetOrdinal("is_forced_full")) ? false : true;
            }
            catch {
                Logger.LogError("Unable to determine if backup is forced full, assuming it is not.");
                return false;
            }
        }


        public static bool TryGetIsJobLevelLogMessages(DbDataReader reader)
        {
            try
            {
                return reader[reader.GetOrdinal("job_level_log_messages")].ToString() == "1";
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Any failure, including a missing column, gives an empty string, which the synthetic-full
        /// checks treat as having no transform days.
        /// </summary>
        public static string TryGetJobOptionsXml(DbDataReader reader)
        {
            try
            {
                return reader[reader.GetOrdinal("options")].ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Gathers client names from the log text with several patterns, in this order: unavailable
        /// VMs, skipped hosts, "Processing" titles, then the colon and "failed" title forms. The
        /// list may contain duplicates. Only argument exceptions are caught and logged. When
        /// nothing matched and the caller says a client-name field exists, job type 68 takes the
        /// text inside the first parentheses of job_name ("Restore (vm01)" gives "vm01"), and other
        /// types read clientName.
        /// </summary>
        public static List<string> ParseClientsFromLogMessage(DbDataReader reader, bool hasClientNameField)
        {
            List<string> clientList = new List<string>();
            string logMessage = reader[reader.GetOrdinal("log_messages")].ToString();

            try
            {
                Regex vmRemovedFromVcRegex = new Regex(
                    @"Virtual Machine (?<client>[^\s]*) is unavailable",
                    RegexOptions.IgnoreCase
                    );

                foreach (Match vmRemovedFromVcMatch in vmRemovedFromVcRegex.Matches(logMessage))
                {
                    clientList.Add(vmRemovedFromVcMatch.Groups["client"].Value);
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is ArgumentNullException || ex is ArgumentOutOfRangeException)
            {
                Logger.LogWarn("Parse client from log failed: " + ex);
            }

            try
            {
                Regex vmNodeRegex = new Regex(
                    @"Skipping (?<client>[^\s]*): host",
                    RegexOptions.IgnoreCase
                    );

                foreach (Match vmMatch in vmNodeRegex.Matches(logMessage))
                {
                    clientList.Add(vmMatch.Groups["client"].Value);
                }
            }
            catch (Exception ex) when (ex is ArgumentException || ex is ArgumentNullException || ex is ArgumentOutOfRangeException)
            {
                Logger.LogWarn("Parse client from log failed: " + ex);
            }

            // VMWare with trailing punctuation
            // others without .</Title> or trailing punctuation
            foreach (string closingTitle in new string[] { @"\.</Title>", "</Title>" })
            {
                try
                {

                    Regex vmNodeRegexTitleV2 = new Regex(
                        @"<Title>Processing (?<client>[^\s]*)" + closingTitle,
                        RegexOptions.IgnoreCase
                        );

                    var matches = vmNodeRegexTitleV2.Matches(logMessage);

                    foreach (Match vmMatch in matches)
                    {
                        clientList.Add(vmMatch.Groups["client"].Value);
                    }

                    // The dotted closing form runs first, so "<Title>Processing vm01.</Title>"
                    // yields "vm01" rather than "vm01.". Once a form matches, the other is
                    // skipped.
                    if (matches.Count > 0)
                    {
                        break;
                    }
                }
                catch (Exception ex) when (ex is ArgumentException || ex is ArgumentNullException || ex is ArgumentOutOfRangeException)
                {
                    Logger.LogWarn("Parse client from log messages title failed: " + ex);
                }
            }

            // Hyper-V job
            foreach (string closingTitle in new string[] { ":", @" failed" })
            {
                try
                {

                    Regex hyperVNodeRegexTitleV2 = new Regex(
                        @"<Title>Processing (?<client>[^\s]*)" + closingTitle,
                        RegexOptions.IgnoreCase
                        );

                    // Both closing forms always run here; unlike the title loop above, there is no
                    // early stop.
                    foreach (Match vmMatch in hyperVNodeRegexTitleV2.Matches(logMessage))
                    {
                        clientList.Add(vmMatch.Groups["client"].Value);
                    }
                }
                catch (Exception ex) when (ex is ArgumentException || ex is ArgumentNullException || ex is ArgumentOutOfRangeException)
                {
                    Logger.LogWarn("Parse client from log failed: " + ex);
                }
            }

            // The fallback applies only when every pattern above came up empty.
            if (clientList.Count == 0 & hasClientNameField)
            {
                // Fallback in case the job failed even before starting.
                try
                {
                    //Restore VM job type will return message here and set it to null client name
                    int integerValue = int.TryParse(DataReaderHelper.GetColumn(reader, "job_type"), out integerValue) ? integerValue : 0;
                    string clientName = string.Empty;
                    if (integerValue == 68)
                    {
                        var getBracktedTextInName = System.Text.RegularExpressions.Regex.Match(DataReaderHelper.GetColumn(reader, "job_name"), @"\(([^)]*)\)");
                        if(getBracktedTextInName.Success)
                        {
                            clientName = getBracktedTextInName.Groups[1].Value;
                        }
                    }
                    else
                    {
                        clientName = reader[reader.GetOrdinal("clientName")].ToString();
                    }

                    if(!string.IsNullOrWhiteSpace(clientName))
                    {
                        clientList.Add(clientName);
                    }
                }
                catch (Exception ex) when (ex is ArgumentException || ex is IndexOutOfRangeException)
                {
                    Logger.LogWarn("Parse client from log failed: " + ex);
                }
            }

            return clientList;
        }

        // Can't tell from job_session table.
        // File copy jobs not picked up by this check have a job_session that only tells us about 1 additional file copy job,
        // all subsequent instances are picked up via parsing the log messages
        // if the FileCount is not greater than 0, we know this job is a file copy job, we need to know if it is the first one or following ones
        // FileCount is populated by a different data source
        private string IsAdditionalFileCopyJobMessage(string job_type, DbDataReader reader, List<Guid> copyJobs)
        {
            // Only job type "2" with no objects counted is examined, and a log mentioning
            // "Building VMs list" makes it a VM copy. Otherwise a SessionID already in copyJobs
            // marks a later instance, and its absence marks the first. This method only reads
            // copyJobs. Any other row returns "backupjob".
            if (job_type.Equals("2") && FileCount < 1)
            {
                if (LogMessages.Contains("Building VMs list"))
                {
                    return "vmcopy";
                }

                Logger.LogInfo("File Copy Job found");

                if (copyJobs.Contains(SessionID))
                {
                    Logger.LogInfo("File Copy instance already added, will not parse this message");
                    return "additionalfilecopy";
                }
                else
                {
                    return "firstfilecopy";
                }
            }

            return "backupjob";
        }

        /// <summary>
        /// Fills a record for a session still running. It reads progress and processed_size,
        /// converts only the start time, and leaves EndDatetime, ProprietaryJobType and retention
        /// unset. Status codes "5" and "6" count as no error, and "3" as one error. Level is
        /// computed near the end, after which the copy suffix is added to Target.
        /// </summary>
        public void PopulateInProgressBackupJob(DbDataReader reader, TimeZoneInfo timeZone,
                                                 String productVersion, String serverName, List<Guid> copyJobs, GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths)
        {
            Logger.LogInfo("Parsing an in progress backup job...");

            SessionID = new Guid(reader[reader.GetOrdinal("session_id")].ToString());

            Description = reader[reader.GetOrdinal("id")].ToString();
            Logger.LogDebug("Job description is: " + Description);

            ID = new Guid(Description);
            String files = reader[reader.GetOrdinal("total_objects")].ToString();
            FileCount = (int)long.Parse(files);

            string jobType = DataReaderHelper.GetColumn(reader, "job_type");
            LogMessages = reader[reader.GetOrdinal("log_messages")].ToString();
            bool populateTarget = true;

            //Determine if job is an additional file copy job, copy if its FileCopy then it is an additional file copy job else it the first one and other just copy
            //but need to know so client can be set to "Copy", otherwise the target field will be an empty string

            // watch for vm copy jobs -- these include an additional log message telling us more detail
            string fileCopyJobCheck = IsAdditionalFileCopyJobMessage(jobType, reader, copyJobs);

            if (fileCopyJobCheck.Equals("firstfilecopy") ||
                fileCopyJobCheck.Equals("additionalfilecopy") || 
                UsesHostNameAsClient(jobType)) {

                HostNameAsClient hostInfo = GetHostNameAsClient(serverName, reader);
                Client = hostInfo.Client;
                IsThisServer = hostInfo.IsThisServer;
                                                        
                Target = Client;

                if (fileCopyJobCheck.Equals("firstfilecopy") ||
                    fileCopyJobCheck.Equals("additionalfilecopy")) {
                    IsFileCopyJob = true;
                }

                if (fileCopyJobCheck.Equals("additionalfilecopy")) {
                    // stop processing, file copy jobs are not in the "to do" list & have already been processed
                    // need these fields in the caller in CloneCopyJob()
                    Error = reader[reader.GetOrdinal("reason")].ToString();
                    Status = reader[reader.GetOrdinal("status")].ToString();
                    return;
                }
            }
            else if (IsArchivalJob(jobType))
            {
                // Unlike the finished-job path, parent_object_name is not consulted here.
                Client = DataReaderHelper.GetColumn(reader, "objinfo_object_name");
                if (string.IsNullOrEmpty(Client))
                {
                    Client = GetSplittedClientName(reader);
                }
                if (string.IsNullOrEmpty(Client))
                {
                    Client = GetSplittedClientNameUsingHostName(DataReaderHelper.GetColumn(reader, "host_name"));
                }
                Target = DataReaderHelper.GetColumn(reader, "host_name");

                populateTarget = false; // for these job types Target comes from a field above
            }
            else
            {
                // Health-check jobs get no special client on this path and use object_name like
                // other types.
                Client = reader[reader.GetOrdinal("object_name")].ToString();
                Target = Client;
            }

            // Apply Nas Object Location rule
            if (VeeamCollectionUtility.IsNASJob(jobType))
            {
                string nasLocation = DataReaderHelper.GetColumn(reader, "nas_obj_location");
                string client, target;
                VeeamCollectionUtility.FixClientTargetForNAS(
                    Client, Target, nasLocation, out client, out target, retainFullNasUNCPaths);
                Target = target;
                Client = client;
            }
            else {
                if (retainFullNasUNCPaths == RetainFullNasUNCPaths.DefaultOff &&
                    VeeamCollectionUtility.FixClientTargetInFileShareFormat(Client, out var fixedClient, out var fixedTarget)) {
                    Client = fixedClient;
                    if (populateTarget) {
                        Target = fixedTarget;
                    }
                }
            }

            Logger.LogInfo("Job client is: " + Client);

            StartDatetime = DateTime.Parse(reader[reader.GetOrdinal("creation_time")].ToString());

            Logger.LogInfo("Converting job startdatetime to UTC...");
            try
            {
                // SpecifyKind makes the parsed value Unspecified, so it is read as wall time in
                // timeZone. Otherwise a Local kind, as produced from text carrying an offset,
                // would make ConvertTimeToUtc throw for a non-local zone.
                StartDatetime = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(StartDatetime, DateTimeKind.Unspecified), timeZone);
            }
            catch (ArgumentException)
            {
                Logger.LogDomError(
                    string.Format(
                        "Unable to correctly determine time for job on client {0} " +
                        "with description {1}.\nJob data will not be saved.",
                    Client, Description));
            }

            GroupDatetime = StartDatetime;

            SetGroupId(reader, jobType);

            Status = reader[reader.GetOrdinal("status")].ToString();
            string progressString = reader[reader.GetOrdinal("progress")].ToString();
            // Progress must be an integer; int.Parse throws on empty text.
            Progress = int.Parse(progressString);
            Error = reader[reader.GetOrdinal("reason")].ToString();

            bool isFullBackupJob = IsFullBackup(reader);
            bool isForcedFullBackup = IsForcedFullBackup(reader);
            string sessionAlgorithm = reader[reader.GetOrdinal("session_algorithm")].ToString();

            Logger.LogDebug("Job target is: " + Target);

            string bytecount = reader[reader.GetOrdinal("processed_size")].ToString();
            // Running sessions report processed_size, which is parsed without an empty check.
            ByteCount = long.Parse(bytecount);
            Logger.LogDebug("Job bytecount is: {0}", ByteCount);

            switch (Status)
            {
                // Completed successfully
                case "0":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;

                // Failed
                case "2":
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    ProprietaryError = "MBOCE002";
                    break;

                // "Summary: Busy, waiting for resources to free up. Source", 
                // "Summary: Source VM is locked by other process and cannot be processed","Summary: XYZ objects are skipped(already processed by previous session)
                case "3":
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_SOFTWARE_ERROR;
                    ProprietaryError = "MBOCW003";
                    break;

                // Pausing at the moment, means job is working
                case "5":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;

                // Finishing
                case "6":
                    ErrorCount = 0;
                    ErrorSet = ErrorSet.BACKUP_NOT_AN_ERROR;
                    ProprietaryError = "MBOC000";
                    break;

                default:
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR;
                    ProprietaryError = "MBOCE999";
                    break;
            }

            Logger.LogDebug("Job errorcount is: " + ErrorCount.ToString());
            Logger.LogDebug("Job errorset is: " + ErrorSet.ToString());

            // Get process details xml for restore job.
            ProcessDetailsXml = reader[reader.GetOrdinal("processdetails_xml")].ToString();
            Logger.LogDebug("Process XML: " + ProcessDetailsXml);

            PolicyName = reader[reader.GetOrdinal("policyName")].ToString();
            PopulateScheduleMetadata(reader);
            // Level must be set before FixTargetNameForCopyBackup, which keys on it.
            Level = JobTypeToLevel(jobType, sessionAlgorithm, isFullBackupJob || isForcedFullBackup);
            Target = FixTargetNameForCopyBackup(Level, Target);

            int mediaTypeVal;

            if (int.TryParse(reader[reader.GetOrdinal("mediaType")].ToString(), out mediaTypeVal)) {
                ProprietaryType = VeeamCanonicalInfo.GetRepositoryTypeDescription(mediaTypeVal);
            } else {
                ProprietaryType = "Undefined";
            }
            CanonicalType = ProprietaryType;

            SetClientProperties(reader);
        }

        /// <summary>
        /// Builds a record from a session row in which client and group are the job name, Target is
        /// "Unknown", and counts are zero. Only result values "1" and "2" are accepted; any other
        /// value throws to the caller. Level is computed with the full flag set, so backup-type job
        /// types report "Full".
        /// </summary>
        public void PopulateSureBackupSessionJob(DbDataReader reader, TimeZoneInfo timeZone)
        {
            Logger.LogInfo("Parsing a SureBackup job...");

            StartDatetime = DateTime.Parse(reader[reader.GetOrdinal("creation_time")].ToString());
            EndDatetime = DateTime.Parse(reader[reader.GetOrdinal("end_time")].ToString());

            JobDuration = (EndDatetime > StartDatetime) ? (SelrifenUtils.ToSelrifenDate(EndDatetime) - SelrifenUtils.ToSelrifenDate(StartDatetime)) : 0;

            GroupDatetime = StartDatetime;
            GroupEndDatetime = EndDatetime;
            GroupDuration = JobDuration;

            Description = reader[reader.GetOrdinal("id")].ToString();
            Logger.LogInfo("SureBackup job descreption is: " + Description);

            String jobName = reader[reader.GetOrdinal("job_name")].ToString();

            Client = jobName;
            Logger.LogInfo("SureBackup job client is: " + Client);

            GroupId = jobName;

            Status = reader[reader.GetOrdinal("result")].ToString();
            Error = reader[reader.GetOrdinal("log")].ToString();

            Target = "Unknown";

            switch (Status)
            {
                case "1":
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR;
                    ProprietaryError = "MBOCE999";
                    break;

                case "2":
                    ErrorCount = 1;
                    ErrorSet = ErrorSet.BACKUP_UNKNOWN_ERROR;
                    ProprietaryError = "MBOCW003";
                    break;

                default:
                    throw new Exception("Veeam: Internal error, unexpected status value: " + Status);
            }
   
            Logger.LogDebug("SureBackup job errorcount is: " + ErrorCount.ToString());
            Logger.LogDebug("SureBackup job errorset is: " + ErrorSet.ToString());

            FileCount = 0;
            ByteCount = 0;

            var jobType = DataReaderHelper.GetColumn(reader, "job_type");
            Level = JobTypeToLevel(jobType, "0", true);
            Logger.LogDebug("SureBackup job level is: " + Level);

            Target = FixTargetNameForCopyBackup(Level, Target);

            PolicyName = reader[reader.GetOrdinal("policyName")].ToString();
            PopulateScheduleMetadata(reader);

            int mediaTypeVal;
            if (int.TryParse(reader[reader.GetOrdinal("mediaType")].ToString(), out mediaTypeVal)) {
                ProprietaryType = VeeamCanonicalInfo.GetRepositoryTypeDescription(mediaTypeVal);
            } else {
                ProprietaryType = "Undefined";
            }
            CanonicalType = ProprietaryType;

            int replicationJobVal;
            int.TryParse(jobType, out replicationJobVal);
            BackupJobType = VeeamCanonicalInfo.GetJobTypeDescription(replicationJobVal);
        }

        /// <summary>
        /// MemberwiseClone copies fields one by one, so reference-typed members are shared between
        /// the copies while value members become independent.
        /// </summary>
        public VeeamBackupData Clone()
        {
            return (VeeamBackupData)this.MemberwiseClone();
        }


        /// <summary>
        /// Appends "_Copy" when the level equals a CopyBackupLevels entry by case-sensitive
        /// comparison, so "vm01" at level BackupCopy becomes "vm01_Copy". Calling it again on the
        /// result appends a second suffix.
        /// </summary>
        public string FixTargetNameForCopyBackup(string proprietaryLevel, string targetName)
        {
            foreach (string type in CopyBackupLevels)
            {
                if (String.Compare(proprietaryLevel, type) == 0)
                {
                    return targetName + "_Copy";
                }
            }

            return targetName;
        }

        // retrieve after removing the last part since that is the host name
        private string GetSplittedClientName(DbDataReader reader)
        {
            // Returns the last space-separated word when the first word contains it, and the whole
            // name otherwise. "srv01.corp srv01" gives "srv01", "Job A on srv02" gives the full
            // text, and a one-word name returns that word.
            string object_name = DataReaderHelper.GetColumn(reader, "object_name");

            string[] splittedStr = object_name.Split(' ');
            string firstPart = splittedStr[0];
            string secondPart = splittedStr[splittedStr.Length - 1];

            if (string.IsNullOrEmpty(secondPart) || !firstPart.Contains(secondPart))
            {
                secondPart = object_name;
            }
            return secondPart;
        }

        // retrieve after removing the last part since that is the host name
        private string GetSplittedClientNameUsingHostName(string host_name)
        {
            // Returns the last space-separated word, so "Host srv03" gives "srv03", and a name
            // without spaces is returned whole.
            string[] splittedStr = host_name.Split(' ');
       
            return splittedStr[splittedStr.Length - 1];
        }

        /// <summary>
        /// These membership tests are exact, case-sensitive string matches against shared lists on
        /// GalveDex.GalveDex.
        /// </summary>
        private bool UsesApproxByteCount(string jobType)
        {
            return GalveDex.GalveDex.JobTypeUsesApproxByteCount.Exists(x => x.Equals(jobType));
        }

        private bool IsArchivalJob(string jobType)
        {
            return GalveDex.GalveDex.ArchivalJobTypes.Exists(x => x.Equals(jobType));
        }

        private bool UsesHostNameAsClient(string jobType)
        {
            return GalveDex.GalveDex.JobTypeUsesHostName.Exists(x => x.Equals(jobType));
        }

        /// <summary>
        /// Reads the host from host_name, then "Host Name", then "Host", and last from object_name,
        /// whose absence throws to the caller. An address with a known DNS name is swapped for that
        /// name. "This server" in any case, or a null name, is replaced by this machine's name or
        /// by servername depending on the translation setting, and is flagged as this server.
        /// </summary>
        private HostNameAsClient GetHostNameAsClient(string servername, DbDataReader reader)
        {
            // some jobs use host name for client
            string name = null;
            try
            {
                name = reader[reader.GetOrdinal("host_name")].ToString();
            }
            catch
            {
                try
                {
                    name = reader[reader.GetOrdinal("Host Name")].ToString();
                }
                catch
                {
                    try
                    {
                        name = reader[reader.GetOrdinal("Host")].ToString();
                    }
                    catch
                    {
                        Logger.LogWarn(string.Format("Unable to find host name for job with ID: {0}", ID.ToString()));
                        name = reader[reader.GetOrdinal("object_name")].ToString();
                    }
                }
            }
            name = ResolveHostNameFromDns(name, DataReaderHelper.GetColumn(reader, "host_dns_name"));
            if (name == null)
            {
                // invalid server name
                if (TranslateThisServerToDataCollectionAgentMachineName)
                {
                    name = Environment.MachineName;
                }
                else
                {
                    name = servername;
                }
                return new HostNameAsClient() { Client = name, IsThisServer = true };
            }

            var isThisServer = string.Equals(name, "This server", StringComparison.OrdinalIgnoreCase);

            // if source host name points to "This Server" replace it with the source host name
            // that the collection is reporting from
            if (isThisServer)
            {
                isThisServer = true;
                // translate the "" to name that collection agent reports as
                if (TranslateThisServerToDataCollectionAgentMachineName)
                {
                    name = Environment.MachineName;
                }
                else
                {
                    name = servername;
                }
            }

            return new HostNameAsClient() { Client = name, IsThisServer = isThisServer };
        }

        private static string ResolveHostNameFromDns(string hostName, string dnsName)
        {
            if (string.IsNullOrWhiteSpace(hostName) || string.IsNullOrWhiteSpace(dnsName)) {
                return hostName;
            }

            if (System.Net.IPAddress.TryParse(hostName.Trim(), out _)) {
                return dnsName.Trim();
            }

            return hostName;
        }

        /// <summary>
        /// job_target_type is described with the same job-type table. Unparsable text is looked up
        /// as 0, and an empty column gives an empty string.
        /// </summary>
        private string PopulateJobTargetType(DbDataReader reader)
        {
            string jobTargetType = string.Empty;

            string jobTargetTypeString = DataReaderHelper.GetColumn(reader, "job_target_type");

            if (!string.IsNullOrEmpty(jobTargetTypeString))
            {
                int jobTargetTypeVal;
                int.TryParse(jobTargetTypeString, out jobTargetTypeVal);
                jobTargetType = VeeamCanonicalInfo.GetJobTypeDescription(jobTargetTypeVal);
            }

            return jobTargetType;
        }

        /// <summary>
        /// RestoreOIBCreation is reparsed with DateTime.Parse to drop any time part; unparsable
        /// text throws out to the Populate caller.
        /// </summary>
        private void PopulateRestoreSessionInfo(DbDataReader reader)
        {
            RestoreReason = DataReaderHelper.GetColumn(reader, "restore_reason");
            InitiatedBy = DataReaderHelper.GetColumn(reader, "initiated_by");
            RestoreOIBCreation = DataReaderHelper.GetColumn(reader, "restore_oib_creation");
            if (!string.IsNullOrEmpty(RestoreOIBCreation)) {
                // parsing necessary to remove possible time, keeping only the date
                DateTime date = DateTime.Parse(RestoreOIBCreation);
                RestoreOIBCreation = date.ToString("yyyy-MM-dd");
            }

        }

        /// <summary>
        /// Maps TransactionLogsProcessing "1" and "2" to fixed phrases and builds a sentence for
        /// "3". For example, frequency 15, UseDbBackupRetention "False", Retention 7 and
        /// FailJobOnDbAbsenceOrBackupImpossibility "True" give "Backup logs every 15 minutes. Keep
        /// only last 7 days of log backups. Job marked as failed when transaction logs cannot be
        /// backed up". Other values give an empty string, and parse errors are logged with the
        /// record ID.
        /// </summary>
        private string GetTransactionalSQLOptions(DbDataReader reader)
        {
            var result = string.Empty;
            var option = DataReaderHelper.GetColumn(reader, "transaclog_options");
            if (!string.IsNullOrEmpty(option))
            {
                try
                {
                    var root = XDocument.Parse(option)?.Root;
                    var sqlBackupOptions  = root?.Element("SqlBackupOptions");
                    if(sqlBackupOptions != null)
                    {
                        switch(sqlBackupOptions.Element("TransactionLogsProcessing")?.Value)
                        {
                            case "1":
                                result = "Truncate logs";
                                break;
                            case "2":
                                result = "Not truncate logs";
                                break;
                            case "3":
                                var backupLogsFrequencyValue = sqlBackupOptions.Element("BackupLogsFrequency")?.Value;
                                var retentionValue = sqlBackupOptions.Element("Retention")?.Value;
                                var useDbRetention = sqlBackupOptions.Element("UseDbBackupRetention")?.Value;
                                var failJobValue = sqlBackupOptions.Element("FailJobOnDbAbsenceOrBackupImpossibility")?.Value;
                                // A missing frequency prints as 0 minutes. The retention sentence
                                // needs both retention values, and only an exact "True" keeps logs
                                // until the image-level backup is deleted.
                                result = string.Format("Backup logs every {0} minutes. ", backupLogsFrequencyValue??"0");
                                if(!string.IsNullOrEmpty(useDbRetention) && !string.IsNullOrEmpty(retentionValue))
                                {
                                    result += (useDbRetention == "True") ?
                                              "Retain log until the image-level backup is deleted. " :
                                              string.Format("Keep only last {0} days of log backups. ", retentionValue);
                                }
                                if(!string.IsNullOrEmpty(failJobValue) && failJobValue == "True")
                                {
                                    result += "Job marked as failed when transaction logs cannot be backed up";
                                }
                                break;
                        }
                    }
                }
                catch(Exception exception)
                {
                    Logger.LogWarn(string.Format("Unable to get SQL Transaction Log options for id: {0}. Error: {1}", ID.ToString(), exception.Message));
                }
            }
            return result;
        }

        private bool IsTransactionLogJob(string jobType)
        {
            return GalveDex.GalveDex.TransactionLogJobTypes.Exists(x => x.Equals(jobType));
        }

        /// <summary>
        /// Exact string match against the shared health-check list. The regular path uses it both
        /// to force session-log collection and to choose the client columns.
        /// </summary>
        public bool IsHealthCheckJob(string jobType) {
            return GalveDex.GalveDex.HealthCheckJobTypes.Exists(x => x.Equals(jobType));
        }

        /// <summary>
        /// Only the three calendar intervals handled by the shared interval helpers; weekly and
        /// daily schedules use their own methods.
        /// </summary>
        private enum IntervalType {
            monthly, quarterly, yearly,
        }
    }
}
