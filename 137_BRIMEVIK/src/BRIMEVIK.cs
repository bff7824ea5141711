/*
 * Maps job type names to four-digit error codes, unwraps and deserializes JSON replies into typed
 * objects, attaches extension columns to backup jobs, and builds or tests job status filters.
 * Constants holds the shared strings, regular expressions and status lists these helpers and their
 * callers read. The two later namespaces declare reply shapes for a storage targets list and a
 * share backups list. Their properties marked JsonIgnore are neither filled by Newtonsoft.Json on
 * reading nor written on output, so only the typed members carry data.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net.Http.Headers;
using System.Web;
using Newtonsoft.Json;
using Selrifen.ManagedAPI;
using BRIMEVIK.Jobs;
using BRIMEVIK.JobsDetail;
using BRIMEVIK.SharesBackup;
using BRIMEVIK.Targets;
using BRIMEVIK.Shares;
using BRIMEVIK.Applications;
using System.Net.Http;

namespace BRIMEVIK
{
    /// <summary>
    /// Stateless helpers. Every member is static and reads its lists from Constants.
    /// </summary>
    public class Utility
    {

        /// <summary>
        /// Each code is a prefix plus a suffix sized to keep four digits: HYC_000 + "1" gives
        /// HYC_0001 and HYC_00 + "10" gives HYC_0010, while NOT_MAPPED gets HYC_0000. Keys use the
        /// default case-sensitive comparer. A repeated key in this initializer would make
        /// Dictionary.Add throw while the type initializes, so the whole class would become
        /// unusable.
        /// </summary>
        public static readonly Dictionary<string, string> customErrors = new Dictionary<string, string>
           {
                {Constants.NotMappedCustomError, "HYC_0000"},
                {"ADD_CLUSTER", Constants.HYC_000 + "1"},
                {"REMOVE_CLUSTER", Constants.HYC_000 + "2"},
                {"ADD_SERVER", Constants.HYC_000 + "3"},
                {"REMOVE_SERVER", Constants.HYC_000 + "4"},
                {"ADD_TARGET", Constants.HYC_000 + "5"},
                {"IMPORT_TARGET", Constants.HYC_000 + "6"},
                {"REMOVE_TARGET", Constants.HYC_000 + "7"},
                {"UPDATE_TARGET", Constants.HYC_000 + "8"},
                {"BRIMEVIK_TARGET_BENCHMARK", Constants.HYC_000 + "9"},
                {"RESIZE_ISCSI_TARGET", Constants.HYC_00+"10"},
                {"SNAPSHOT_ONLY_BACKUP",Constants.HYC_00+"11"},
                {"VOLUME_GROUP_SNAPSHOT_ONLY_BACKUP", Constants.HYC_00+"12"},
                {"FULL_BACKUP",Constants.HYC_00+"13"},
                {"VOLUME_GROUP_FULL_BACKUP", Constants.HYC_00+"14"},
                {"INCREMENTAL_BACKUP", Constants.HYC_00+"15"},
                {"VOLUME_GROUP_INCREMENTAL_BACKUP", Constants.HYC_00+"16"},
                {"STANDALONE_VOLUME_GROUP_FULL_BACKUP", Constants.HYC_00+"17"},
                {"STANDALONE_VOLUME_GROUP_SNAPSHOT_ONLY_BACKUP", Constants.HYC_00+"18"},
                {"STANDALONE_VOLUME_GROUP_INCREMENTAL_BACKUP", Constants.HYC_00+"19"},
                {"SHARE_FULL_BACKUP", Constants.HYC_00+"20"},
                {"SHARE_INCREMENTAL_BACKUP", Constants.HYC_00+"21"},
                {"SQL_FULL_BACKUP", Constants.HYC_00+"22"},
                {"SQL_INCREMENTAL_BACKUP", Constants.HYC_00+"23"},
                {"ORACLE_FULL_BACKUP", Constants.HYC_00+"24"},
                {"ORACLE_INCREMENTAL_BACKUP", Constants.HYC_00+"25"},
                {"EXCHANGE_FULL_BACKUP", Constants.HYC_00+"26"},
                {"EXCHANGE_INCREMENTAL_BACKUP", Constants.HYC_00+"27"},
                {"ACTIVEDIRECTORY_FULL_BACKUP", Constants.HYC_00+"28"},
                {"ACTIVEDIRECTORY_INCREMENTAL_BACKUP", Constants.HYC_00+"29"},
                {"BACKUP_COPY", Constants.HYC_00+"30"},
                {"BACKUP_SHARE_COPY", Constants.HYC_00+"31"},
                {"ARCHIVE_BACKUP", Constants.HYC_00+"32"},
                {"ARCHIVE_SHARE_BACKUP", Constants.HYC_00+"33"},
                {"RESTORE", Constants.HYC_00+"34"},
                {"RESTORE_ITEMS", Constants.HYC_00+"35"},
                {"EXPORT_BACKUP", Constants.HYC_00+"36"},
                {"BACKUP_VALIDATION", Constants.HYC_00+"37"},
                {"RESTORE_SHARE_ITEMS", Constants.HYC_00+"38"},
                {"EXPORT_SHARE_BACKUP", Constants.HYC_00+"39"},
                                {"SQL_RESTORE",Constants.HYC_00+"40"},
                {"ORACLE_DATABASE_RESTORE", Constants.HYC_00+"41"},
                {"ORACLE_TABLESPACE_RESTORE", Constants.HYC_00+"42"},
                {"EXCHANGE_DATABASE_RESTORE", Constants.HYC_00+"43"},
                {"EXCHANGE_DATABASE_ITEM_RESTORE", Constants.HYC_00+"44"},
                {"RESTORE_TO_GOOGLE_CLOUD", Constants.HYC_00+"45"},
                {"RESTORE_FROM_GOOGLE_CLOUD", Constants.HYC_00+"46"},
                {"RESTORE_TO_AZURE_CLOUD", Constants.HYC_00+"47"},
                {"RESTORE_TO_AZURE_US_GOV_CLOUD", Constants.HYC_00+"48"},
                {"RESTORE_FROM_AZURE_CLOUD", Constants.HYC_00+"49"},
                {"REMOVE_USER_GROUP", Constants.HYC_00+"50"},
                {"CHANGLE_BACKUPABLE_OWNER", Constants.HYC_00+"51"},
                {"PURGE", Constants.HYC_00+"52"},
                {"FIND_ORPHANED_BACKUPS", Constants.HYC_00+"53"},
                {"BACKUP_CONSISTENCY_CHECK", Constants.HYC_00+"54"},
                {"WORM_MAINTENANCE", Constants.HYC_00+"55"}
           };


        /// <summary>
        /// Accepts either plain JSON or JSON that was itself encoded as a JSON string literal. A
        /// null argument throws at StartsWith before any parsing.
        /// </summary>
        public static T ParseJson<T>(string json) where T : class,new ()
        {
            string result = json;
            // A leading quote marks a double-encoded payload. For example,
            // "\"{\\\"version\\\":\\\"1\\\"}\"" first becomes {"version":"1"} and is then read as
            // T. Without this step, deserializing straight to T would be given a string token
            // instead of an object.
            if (result.StartsWith("\""))
            {
                result = JsonConvert.DeserializeObject<string>(result);
            }
            return JsonConvert.DeserializeObject<T>(result);
        }
        /// <summary>
        /// Adds one name/value row to the job's extension collection, tagged with the job's key.
        /// </summary>
        public static void AddJobExtension(ref BackupJob job, string columnName, string columnValue)
        {
            // Null or empty values add no row, so callers can pass optional columns without
            // checking them first.
            if (!string.IsNullOrEmpty(columnValue))
            {
                BackupJobExtension extension = new BackupJobExtension
                {
                    JobKey = job.Key,
                    ColumnName = columnName,
                    ColumnValue = columnValue
                };
                // The job's BackupJobExtension collection must already exist, because Add on a
                // null collection throws.
                job.BackupJobExtension.Add(extension);
            }
        }
        // format status filter to strings like status==FATAL||OK||EXPIRED
        public static KeyValuePair<string, string> BuildCompletedJobsStatusFilter()
        {
            // With the current list this yields the pair ("filter",
            // "status==FATAL||OK||EXPIRED||ERROR||WARNING||SKIPPED"). The array is a public
            // mutable static, so any runtime change to it changes the filter too.
            var statusFilter = string.Join("||", Constants.CompletedJobsStatusFilter);
            return new KeyValuePair<string, string>("filter", $"status=={statusFilter}");
        }

        // If job status is in progress, ignore
        public static bool IsJobStatusCompleted(JobsDetail.Entity job)
        {
            // The test is negative: only EXECUTING, QUEUED and ABORTING count as unfinished. A
            // null, unknown or differently cased status such as "executing" therefore returns
            // true, even though it is not in CompletedJobsStatusFilter. A null job throws.
            return !Constants.InProgressJobsStatusFilter.Contains(job.status);
        }

    }
    /// <summary>
    /// Every field is public static and not readonly, so any code can reassign one, and the change
    /// is seen by all readers for the rest of the process.
    /// </summary>
    internal class Constants
    {
        public static string UnknownLevel = "Unknown";
        /// <summary>
        /// -1 marks a byte or file count the source did not report, which keeps it apart from a
        /// real 0.
        /// </summary>
        public static long UnavailableBytes = -1;
        public static long UnavailableFileCount = -1;
        public static string Unavailable = "n/a";
        public static string Unknown = "Unknown";
        public static string PhysicalVm = "Physical";
        public static string CanonicalTypeApplication = "Application";
        public static string CanonicalTypeVm = "VM";
        public static string CanonicalTypeShare = "Share";
        public static string CanonicalType = "Unknown";
        public static string CanonicalTypeRestore = "Restore";

        public static string ProprietaryTypeApplication = "Application";
        public static string ProprietaryTypeVm = "VM";
        public static string ProprietaryTypeShare = "Share";
        public static string ProprietaryType = "Unknown";

        public static string BackupTypeVM = "VM";
        public static string BackupTypeShare = "Share";
        public static string BackupTypeUnavailable = "Unavailable";
        public static string diskType = "Disk";
        public static string cloudType = "Cloud";

        public static string JobTypeBackupCopy = "BACKUP_COPY";
        public static string JobTypeArchiveBackup = "ARCHIVE_BACKUP";
        /// <summary>
        /// Captures the VM name between "Copy of VM " and "'s restore point", ignoring case. The
        /// greedy .* runs to the last such suffix when the text holds more than one.
        /// </summary>
        public static Regex copyVM = new Regex(@"Copy of VM (?<vm>.*)'s restore point", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Greedy capture ends at the last " to". In "VM alpha to beta to gamma" the vm group is
        /// "alpha to beta". backupClient below behaves the same way after "backup of ".
        /// </summary>
        public static Regex VM = new Regex(@"VM (?<vm>.*) to", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        public static Regex backupClient = new Regex(@"backup of (?<client>.*) to", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Both groups are greedy, so the split falls at the last backslash. For example, "a\b\c"
        /// gives client "a\b" and target "c", and text without a backslash does not match.
        /// </summary>
        public static Regex backupClientTarget = new Regex(@"(?<client>.*)\\(?<target>.*)", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// The byte count is unnamed group 1 and holds digits only, so a reader still has to
        /// convert it to a number.
        /// </summary>
        public static Regex restoreDataSize = new Regex(@"Restored data size is (\d+) bytes", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// HYC_000 prefixes the one-digit suffixes and HYC_00 the two-digit ones in
        /// Utility.customErrors, and both produce seven-character codes.
        /// </summary>
        public static string HYC_000 = "HYC_000";
        public static string HYC_00 = "HYC_00";
        public static string success = "SUCCESSFUL";
        public static string fail = "Failed";
        public static string stop = "Stopped";
        public static string running = "Running";
        public static string successComplete = "Request completed successfully.";
        public static string DefaultError = "Request failed.";


        public static string NotMappedCustomError = "NOT_MAPPED";
        /// <summary>
        /// These statuses are the ones the completed-jobs filter string lists. IsJobStatusCompleted
        /// does not read them.
        /// </summary>
        public static string[] CompletedJobsStatusFilter = { "FATAL", "OK", "EXPIRED", "ERROR", "WARNING", "SKIPPED" };
        /// <summary>
        /// This is the only list IsJobStatusCompleted consults. A status missing here counts as
        /// completed.
        /// </summary>
        public static string[] InProgressJobsStatusFilter = { "EXECUTING", "QUEUED", "ABORTING" };
    }
}

namespace BRIMEVIK.Targets
{
    /// <summary>
    /// Reply shape for the storage targets list. Type names repeat in BRIMEVIK.SharesBackup, so code
    /// that imports both namespaces must qualify them.
    /// </summary>
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        /// <summary>
        /// Holds the returned targets. Paging figures for this page sit in metadata.
        /// </summary>
        public Entity[] entities { get; set; }
    }

    public class Metadata
    {
        /// <summary>
        /// The counts are nullable, so a missing field reads as null rather than 0.
        /// </summary>
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }
        /// <summary>
        /// The criteria objects are skipped entirely, so they stay null after reading and are left
        /// out when writing.
        /// </summary>
        [JsonIgnore]
        public object filterCriteria { get; set; }
        [JsonIgnore]
        public object orderByCriteria { get; set; }
    }

    public class Message
    {
        [JsonIgnore]
        public object details { get; set; }
        /// <summary>
        /// Only titleRes and titleDescriptionMap carry typed content here. The param holders are
        /// empty classes.
        /// </summary>
        public Detailsparams detailsParams { get; set; }
        [JsonIgnore]
        public object extraDetails { get; set; }
        [JsonIgnore]
        public object debug { get; set; }
        public Extradetailsparams extraDetailsParams { get; set; }
        public Detailsres detailsRes { get; set; }
        public Extradetailsres extraDetailsRes { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public Titleparams titleParams { get; set; }
        public Titleres titleRes { get; set; }
        public string titleDescriptionEn { get; set; }
        public Titledescriptionmap titleDescriptionMap { get; set; }
        [JsonIgnore]
        public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }
        [JsonIgnore]
        public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }
    }

    /// <summary>
    /// Has no members, so any properties in the matching JSON object are dropped when read.
    /// </summary>
    public class Detailsparams
    {
    }

    public class Extradetailsparams
    {
    }

    public class Detailsres
    {
        [JsonIgnore]
        public object value { get; set; }
        public Params _params { get; set; }
    }

    public class Params
    {
    }

    public class Extradetailsres
    {
        [JsonIgnore]
        public object value { get; set; }
        public Params1 _params { get; set; }
    }

    public class Params1
    {
    }

    public class Titleparams
    {
    }

    public class Titleres
    {
        public string value { get; set; }
        public Params2 _params { get; set; }
    }

    public class Params2
    {
    }

    public class Titledescriptionmap
    {
        /// <summary>
        /// Only these two locales are kept. Keys for other locales in the JSON map are dropped.
        /// </summary>
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    public class Detailsdescriptionmap
    {
        [JsonIgnore]
        public object ja_JP { get; set; }
        [JsonIgnore]
        public object en_US { get; set; }
    }

    public class Extradetailsdescriptionmap
    {
        [JsonIgnore]
        public object ja_JP { get; set; }
        [JsonIgnore]
        public object en_US { get; set; }
    }

    public class Entity
    {
        public string name { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Size and count fields are nullable longs, which keeps an unreported value apart from
        /// zero and holds byte totals above the int range.
        /// </summary>
        public long? advertisedCapacityInBytes { get; set; }
        public bool? compression { get; set; }
        public bool? archive { get; set; }
        public bool? metered { get; set; }
        public string mode { get; set; }
        public string uuid { get; set; }
        [JsonIgnore]
        public object hypervisorUuid { get; set; }
        [JsonIgnore]
        public object externalHypervisorId { get; set; }
        [JsonIgnore]
        public object externalHypervisorName { get; set; }
        [JsonIgnore]
        public object externalHypervisorType { get; set; }
        [JsonIgnore]
        public object externalId { get; set; }
        public long? created { get; set; }
        public string targetType { get; set; }
        public string health { get; set; }
        public string healthLocalized { get; set; }
        /// <summary>
        /// NFS and Azure are the only storage detail kinds with a typed shape in this class. Every
        /// other details property is ignored.
        /// </summary>
        public Nfsfilesystemdetails nfsFileSystemDetails { get; set; }
        [JsonIgnore]
        public object smbFileSystemDetails { get; set; }
        [JsonIgnore]
        public object amazonS3CloudStorageDetails { get; set; }
        [JsonIgnore]
        public object cloudStorageDetailsTelemetry { get; set; }
        public Azurecloudstoragedetails azureCloudStorageDetails { get; set; }
        [JsonIgnore]
        public object googleCloudStorageDetails { get; set; }
        [JsonIgnore]
        public object nutanixStorageDetails { get; set; }
        [JsonIgnore]
        public object qstarSmbStorageDetails { get; set; }
        [JsonIgnore]
        public object qstarNfsStorageDetails { get; set; }
        [JsonIgnore]
        public object nutanixObjectsStorageDetails { get; set; }
        /// <summary>
        /// Because it is ignored and not nullable, this stays 0 after every read, whatever the
        /// reply contains.
        /// </summary>
        [JsonIgnore]
        public float controllerUtilizationPct { get; set; }
        /// <summary>
        /// Unlike the counters around it, this float is not nullable, so an absent value reads as
        /// 0.
        /// </summary>
        public float totalUtilizationPct { get; set; }
        public long? capacityInBytes { get; set; }
        public long? totalUsageBytes { get; set; }
        public long? controllerUsageBytes { get; set; }
        public long? controllerCompressedUsageBytes { get; set; }
        public int? avgReadBwInKBps { get; set; }
        public int? avgWriteBwInKBps { get; set; }
        public long? totalSizeInBytes { get; set; }
        public long? freeSizeInBytes { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        public string modeLocalized { get; set; }
        public string testResult { get; set; }
        [JsonIgnore]
        public object testErrorMessage { get; set; }
        /// <summary>
        /// Nullable, like the flags below, so an unreported setting stays null instead of becoming
        /// 0 or false.
        /// </summary>
        public int? allowedBackupStreams { get; set; }
        public bool? encryption { get; set; }
        public bool? dedicatedTargetWarning { get; set; }
        public bool? tape { get; set; }
        [JsonIgnore]
        public object compressionRatioPpm { get; set; }
        [JsonIgnore]
        public object dedupRatioPpm { get; set; }
        public string importStatus { get; set; }
        public bool? worm { get; set; }
        [JsonIgnore]
        public object iScsiStorageDetails { get; set; }
        [JsonIgnore]
        public object common { get; set; }
    }

    public class Nfsfilesystemdetails
    {
        public string address { get; set; }
        public string sharedPath { get; set; }
        [JsonIgnore]
        public object options { get; set; }
    }

    public class Azurecloudstoragedetails
    {
        public string storageAccountName { get; set; }
        public string containerName { get; set; }
        public string azureServiceType { get; set; }
    }

}


namespace BRIMEVIK.SharesBackup
{
    /// <summary>
    /// Mirrors the Targets envelope member for member under the same type names. Code that imports
    /// both namespaces must qualify these names, and a change to one shape is not applied to the
    /// other.
    /// </summary>
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        public Entity[] entities { get; set; }
    }

    /// <summary>
    /// Same nullable paging counts as the Targets metadata. A missing count reads as null.
    /// </summary>
    public class Metadata
    {
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }
        [JsonIgnore]
        public object filterCriteria { get; set; }
        [JsonIgnore]
        public object orderByCriteria { get; set; }
    }

    /// <summary>
    /// Matches the Targets message type member for member, with the same ignored fields.
    /// </summary>
    public class Message
    {
        [JsonIgnore]
        public object details { get; set; }
        public Detailsparams detailsParams { get; set; }
        [JsonIgnore]
        public object extraDetails { get; set; }
        [JsonIgnore]
        public object debug { get; set; }
        public Extradetailsparams extraDetailsParams { get; set; }
        public Detailsres detailsRes { get; set; }
        public Extradetailsres extraDetailsRes { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public Titleparams titleParams { get; set; }
        public Titleres titleRes { get; set; }
        public string titleDescriptionEn { get; set; }
        public Titledescriptionmap titleDescriptionMap { get; set; }
        [JsonIgnore]
        public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }
        [JsonIgnore]
        public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }
    }

    public class Detailsparams
    {
    }

    public class Extradetailsparams
    {
    }

    public class Detailsres
    {
        [JsonIgnore]
        public object value { get; set; }
        public Params _params { get; set; }
    }

    public class Params
    {
    }

    public class Extradetailsres
    {
        [JsonIgnore]
        public object value { get; set; }
        public Params1 _params { get; set; }
    }

    public class Params1
    {
    }

    public class Titleparams
    {
    }

    public class Titleres
    {
        public string value { get; set; }
        public Params2 _params { get; set; }
    }

    public class Params2
    {
    }

    /// <summary>
    /// Keeps only the ja_JP and en_US titles, as in the Targets namespace.
    /// </summary>
    public class Titledescriptionmap
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    public class Detailsdescriptionmap
    {
        [JsonIgnore]
        public object ja_JP { get; set; }
        [JsonIgnore]
        public object en_US { get; set; }
    }

    public class Extradetailsdescriptionmap
    {
        [JsonIgnore]
        public object ja_JP { get; set; }
        [JsonIgnore]
        public object en_US { get; set; }
    }
}
