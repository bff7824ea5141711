/*
 * Json.NET classes for backup records. Entity describes one backup of an application, with target,
 * timing, size, copy and archive counters and a nested Common holding created and modified
 * numbers. The Titleres, Params and description-map classes reproduce the message title layout of
 * the other listings. Its own namespace lets these names repeat the application and policy classes
 * without clashing, and every JsonIgnore property stays null after a read.
 */
using Newtonsoft.Json;

namespace BRIMEVIK.ApplicationsBackup
{
    // Params1: params
    public class Params1
    {
        public Params1() { }
    }

    // Titleparams: titleParams
    public class Titleparams
    {
        public Titleparams() { }
    }

    // Titleres: titleRes
    public class Titleres
    {
        /// <summary>
        /// Value keeps the title text, while _params is a memberless Params2, so nested title
        /// arguments are discarded on read.
        /// </summary>
        public string value { get; set; }
        public Params2 _params { get; set; }
        public Titleres() { }
    }

    // Params2: params
    public class Params2
    {
        public Params2() { }
    }

    // Titledescriptionmap: titleDescriptionMap
    public class Titledescriptionmap
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
        public Titledescriptionmap() { }
    }

    // Detailsdescriptionmap: detailsDescriptionMap
    public class Detailsdescriptionmap
    {
        [JsonIgnore] public object ja_JP { get; set; }
        [JsonIgnore] public object en_US { get; set; }
        public Detailsdescriptionmap() { }
    }

    // Extradetailsdescriptionmap: extraDetailsDescriptionMap
    public class Extradetailsdescriptionmap
    {
        [JsonIgnore] public object ja_JP { get; set; }
        [JsonIgnore] public object en_US { get; set; }
        public Extradetailsdescriptionmap() { }
    }

    // Entity: entities[]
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
        /// timeOfLastBackupInSeconds, estimatedRecoverTime and jobDurationTime are int?, so a
        /// number above 2147483647 makes deserialization fail. The millisecond and byte fields
        /// further down use long? and accept such values.
        /// </summary>
        public int? timeOfLastBackupInSeconds { get; set; }
        public int? estimatedRecoverTime { get; set; }
        public int? jobDurationTime { get; set; }
        public string backupManagedTaskUuid { get; set; }
        public string restoreManagedTaskUuid { get; set; }

        /// <summary>
        /// The four archive task-id lists are ignored, whereas copyManagedTaskUuid below binds as a
        /// string array.
        /// </summary>
        [JsonIgnore] public object[] archiveDailyManagedTaskUuid { get; set; }
        [JsonIgnore] public object[] archiveWeeklyManagedTaskUuid { get; set; }
        [JsonIgnore] public object[] archiveMonthlyManagedTaskUuid { get; set; }
        [JsonIgnore] public object[] archiveYearlyManagedTaskUuid { get; set; }

        public string[] copyManagedTaskUuid { get; set; }
        public int? backupRto { get; set; }
        public int? backupRpo { get; set; }
        public string primaryTargetUuid { get; set; }
        public string primaryTargetName { get; set; }

        /// <summary>
        /// The secondary and archive target fields and the last-restore details are ignored, so
        /// only the primary target's id, name and current status survive a read.
        /// </summary>
        [JsonIgnore] public object secondaryTargetUuid { get; set; }
        [JsonIgnore] public object secondaryTargetName { get; set; }
        [JsonIgnore] public object archiveTargetUuid { get; set; }
        [JsonIgnore] public object archiveTargetName { get; set; }
        [JsonIgnore] public object lastRestoreActionDuration { get; set; }
        [JsonIgnore] public object lastRestoreTransferSize { get; set; }
        [JsonIgnore] public object lastRestoreType { get; set; }

        public string lastRestoreStatus { get; set; }
        public string snapshotType { get; set; }

        /// <summary>
        /// Null here means the count was not sent, not that it was zero.
        /// </summary>
        public int? numberOfCopies { get; set; }
        public int? numberOfFailedCopies { get; set; }
        public int? numberOfArchives { get; set; }
        public int? numberOfFailedArchives { get; set; }

        /// <summary>
        /// int?[] lets single entries be JSON null: [3, null] reads as a two-element array with a
        /// null second entry instead of failing.
        /// </summary>
        public int?[] backupDataInfo_dataInfoVersion { get; set; }
        [JsonIgnore] public object[] archiveDataInfo_dataInfoVersion { get; set; }

        public bool? partialBackup { get; set; }
        public int? diskNr { get; set; }
        public int? diskIncludedNr { get; set; }
        public int? vgNr { get; set; }
        public int? vgIncludedNr { get; set; }
        public int? chainId { get; set; }

        [JsonIgnore] public object[] primaryTargetsDeactivatedInBackupChain { get; set; }
        [JsonIgnore] public object[] secondaryTargetsDeactivatedInBackupChain { get; set; }

        public string primaryTargetCurrentStatus { get; set; }
        [JsonIgnore] public object secondaryTargetCurrentStatus { get; set; }
        [JsonIgnore] public object archiveTargetCurrentStatus { get; set; }

        [JsonIgnore] public object chainComplianceReason { get; set; }

        public bool? copyChainMissing { get; set; }
        public bool? chainBrokenAllTiersUnavailable { get; set; }

        [JsonIgnore] public object applicationType { get; set; }

        public string vmUuid { get; set; }

        [JsonIgnore] public object[] availableApps { get; set; }

        public bool? enableRestoreOverRetention { get; set; }

        [JsonIgnore] public object fastFlrCapable { get; set; }

        /// <summary>
        /// long? holds these values because amounts such as 3 GiB, 3221225472 bytes, exceed
        /// Int32.MaxValue of 2147483647.
        /// </summary>
        public long? restorePointInMillis { get; set; }
        public long? backupSizeInBytes { get; set; }
        public long? backupCompressedSizeInBytes { get; set; }

        public string status { get; set; }
        public string compliancy { get; set; }

        /// <summary>
        /// Declared object and not ignored, so Json.NET stores whatever arrives: a boxed primitive
        /// for a scalar, or a JToken for an object or array. Callers must check its runtime type.
        /// </summary>
        public object lastRestoreJobID { get; set; }
        /// <summary>
        /// Though typed long?, this expiration is JsonIgnore like the three after it, so all four
        /// are null after deserialization.
        /// </summary>
        [JsonIgnore] public long? backup_expiration { get; set; }
        [JsonIgnore] public object copy_expiration { get; set; }
        [JsonIgnore] public object snapshot_expiration { get; set; }
        [JsonIgnore] public object archive_expiration { get; set; }

        public bool? backup_expired { get; set; }
        public string appUuid { get; set; }
        public string appName { get; set; }

        [JsonIgnore] public object[] snapshotUuid { get; set; }

        /// <summary>
        /// Null when the entity has no common key, so guard before reading created or modified.
        /// </summary>
        public Common common { get; set; }

        public Entity() { }
    }

    // Common: entities[].common
    public class Common
    {
        public long? created { get; set; }
        public long? modified { get; set; }
        public Common() { }
    }
}
