/*
 * Declares the Newtonsoft.Json shape of a paged list of virtual-machine backups. Rootobject
 * carries a version, paging Metadata, a status Message and an Entity array of backup records. Each
 * Entity refers to its targets, tasks and virtual machine by uuid and name strings, and it nests a
 * Cloudreadinessmap and a Common timestamp pair. Properties marked JsonIgnore are skipped both
 * ways, so on a read they stay null regardless of the JSON.
 */
namespace BRIMEVIK.VMsBackups
{
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        public Entity[] entities { get; set; }
    }

    public class Metadata
    {
        /// <summary>
        /// All paging numbers are int?, so a missing value is null, not 0.
        /// </summary>
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object filterCriteria { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object orderByCriteria { get; set; }
    }

    public class Message
    {
        [Newtonsoft.Json.JsonIgnore]
        public object details { get; set; }
        /// <summary>
        /// detailsParams is read as an empty Detailsparams while details is ignored. This is the
        /// same split as in ApplicationsBackup and unlike BRIMEVIK.VMs.Message.
        /// </summary>
        public Detailsparams detailsParams { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetails { get; set; }
        [Newtonsoft.Json.JsonIgnore]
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
        [Newtonsoft.Json.JsonIgnore]
        public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }
    }

    public class Detailsparams
    {
    }

    public class Extradetailsparams
    {
    }

    /// <summary>
    /// The same "value"/"_params" shape as in BRIMEVIK.Jobs, but "value" is ignored, so only the empty
    /// params object survives the read.
    /// </summary>
    public class Detailsres
    {
        [Newtonsoft.Json.JsonIgnore]
        public object value { get; set; }
        public Params _params { get; set; }
    }

    public class Params
    {
    }

    public class Extradetailsres
    {
        [Newtonsoft.Json.JsonIgnore]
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
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    public class Detailsdescriptionmap
    {
        [Newtonsoft.Json.JsonIgnore]
        public object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object en_US { get; set; }
    }

    public class Extradetailsdescriptionmap
    {
        [Newtonsoft.Json.JsonIgnore]
        public object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object en_US { get; set; }
    }

    /// <summary>
    /// Per-record fields are mostly nullable, so a key missing from one backup record reads as null
    /// rather than 0 or false.
    /// </summary>
    public class Entity
    {
        public string uuid { get; set; }
        public string type { get; set; }
        public bool? reindexed { get; set; }
        public string statusLocalized { get; set; }
        public string hypervisorUuid { get; set; }
        public string compliancyStatusLocalized { get; set; }
        public string complianceReason { get; set; }
        /// <summary>
        /// timeOfLastBackupInSeconds is int? while restorePointInMillis is long?. A millisecond
        /// count such as 1,700,000,000,000 exceeds int.MaxValue (2,147,483,647), whereas the same
        /// amount in seconds, 1,700,000,000, still fits.
        /// </summary>
        public int? timeOfLastBackupInSeconds { get; set; }
        public int? estimatedRecoverTime { get; set; }
        public int? jobDurationTime { get; set; }
        public string backupManagedTaskUuid { get; set; }
        public string restoreManagedTaskUuid { get; set; }
        /// <summary>
        /// The four archive task uuid lists are ignored and stay null, while copyManagedTaskUuid
        /// below is read as a string array.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public object[] archiveDailyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] archiveWeeklyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] archiveMonthlyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] archiveYearlyManagedTaskUuid { get; set; }
        public string[] copyManagedTaskUuid { get; set; }
        public int? backupRto { get; set; }
        public int? backupRpo { get; set; }
        public string primaryTargetUuid { get; set; }
        public string primaryTargetName { get; set; }
        public string secondaryTargetUuid { get; set; }
        public string secondaryTargetName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object archiveTargetUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object archiveTargetName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object lastRestoreActionDuration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object lastRestoreTransferSize { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object lastRestoreType { get; set; }
        /// <summary>
        /// lastRestoreStatus is typed string but is still ignored, so it stays null like the other
        /// lastRestore fields.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string lastRestoreStatus { get; set; }
        public string snapshotType { get; set; }
        public int? numberOfCopies { get; set; }
        public int? numberOfFailedCopies { get; set; }
        public int? numberOfArchives { get; set; }
        public int? numberOfFailedArchives { get; set; }
        /// <summary>
        /// int?[] lets single elements be null: [1, null, 2] reads as three entries with the middle
        /// one null.
        /// </summary>
        public int?[] backupDataInfo_dataInfoVersion { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] archiveDataInfo_dataInfoVersion { get; set; }
        public bool? partialBackup { get; set; }
        /// <summary>
        /// diskNr/diskIncludedNr and vgNr/vgIncludedNr are separate int? counts, and no relation
        /// between them is enforced here.
        /// </summary>
        public int? diskNr { get; set; }
        public int? diskIncludedNr { get; set; }
        public int? vgNr { get; set; }
        public int? vgIncludedNr { get; set; }
        public int? chainId { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] primaryTargetsDeactivatedInBackupChain { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] secondaryTargetsDeactivatedInBackupChain { get; set; }
        /// <summary>
        /// Current target status is read as a string for the primary and secondary targets only;
        /// the archive one is ignored.
        /// </summary>
        public string primaryTargetCurrentStatus { get; set; }
        public string secondaryTargetCurrentStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object archiveTargetCurrentStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object chainComplianceReason { get; set; }
        /// <summary>
        /// copyChainMissing and chainBrokenAllTiersUnavailable are independent bool? flags, each
        /// null when absent.
        /// </summary>
        public bool? copyChainMissing { get; set; }
        public bool? chainBrokenAllTiersUnavailable { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] snapshots { get; set; }
        public bool? appBackup { get; set; }
        public bool? enableRestoreOverRetention { get; set; }
        public bool? enableCloneForBrimevikDr { get; set; }
        /// <summary>
        /// cloudReadinessMap is an object with one bool? per platform key, and a key missing from
        /// the JSON leaves that flag null.
        /// </summary>
        public Cloudreadinessmap cloudReadinessMap { get; set; }
        public bool? credentials { get; set; }
        public long? restorePointInMillis { get; set; }
        /// <summary>
        /// Sizes are long? since a backup can exceed int.MaxValue bytes; a 3 GiB backup is
        /// 3,221,225,472.
        /// </summary>
        public long? backupSizeInBytes { get; set; }
        public long? backupCompressedSizeInBytes { get; set; }
        public string status { get; set; }
        public string compliancy { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object lastRestoreJobID { get; set; }
        /// <summary>
        /// backup_expiration and copy_expiration are long? and read, while snapshot_expiration and
        /// archive_expiration are ignored.
        /// </summary>
        public long? backup_expiration { get; set; }
        public long? copy_expiration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object snapshot_expiration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object archive_expiration { get; set; }
        /// <summary>
        /// backup_expired is a separate flag from backup_expiration, and these classes do not
        /// compare the two.
        /// </summary>
        public bool? backup_expired { get; set; }
        public string vmUuid { get; set; }
        public string vmName { get; set; }
        /// <summary>
        /// common nests created and modified as long?, each null when the JSON omits it.
        /// </summary>
        public Common common { get; set; }
    }

    public class Cloudreadinessmap
    {
        /// <summary>
        /// Each platform flag is null, true or false independently, and no flag implies another.
        /// </summary>
        public bool? AWS { get; set; }
        public bool? VMWARE { get; set; }
        public bool? GCP { get; set; }
        public bool? VSPHERE { get; set; }
        public bool? AHV { get; set; }
        public bool? AZURE { get; set; }
    }

    public class Common
    {
        public long? created { get; set; }
        public long? modified { get; set; }
    }

}
