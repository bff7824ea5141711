/*
 * Defines the class that Newtonsoft.Json fills for one backup record of a share. The record holds
 * identifiers, status strings, copy and archive counts, sizes, times and a nested Common object.
 * No envelope class sits in this namespace, so Entity is the top-level type here. Most target,
 * snapshot, chain-status and expiration slots are JsonIgnore'd and stay null. Some members with
 * concrete types, such as lastRestoreStatus, keepSecondaryCopy and backup_expired, are skipped in
 * the same way. Every member that is read and holds a value type is nullable, so a missing key
 * never reads as 0 or false.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;



namespace BRIMEVIK.SharesBackup
{
    /// <summary>
    /// A single backup record. Its fields are read straight from matching JSON keys, and nothing
    /// here computes or validates a value.
    /// </summary>
    public class Entity
    {
        public string uuid { get; set; }
        public string type { get; set; }
        public bool? reindexed { get; set; }
        public string statusLocalized { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object hypervisorUuid { get; set; }
        public string compliancyStatusLocalized { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object complianceReason { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object timeOfLastBackupInSeconds { get; set; }
        public int? estimatedRecoverTime { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object jobDurationTime { get; set; }
        /// <summary>
        /// Single task ids are plain strings, each null when absent.
        /// </summary>
        public string backupManagedTaskUuid { get; set; }
        public string restoreManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] archiveDailyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] archiveWeeklyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] archiveMonthlyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] archiveYearlyManagedTaskUuid { get; set; }
        /// <summary>
        /// The only task-id array that is read. The daily, weekly, monthly and yearly archive
        /// arrays above are ignored.
        /// </summary>
        public string[] copyManagedTaskUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object backupRto { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object backupRpo { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object primaryTargetUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object primaryTargetName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object secondaryTargetUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object secondaryTargetName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object archiveTargetUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object archiveTargetName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object lastRestoreActionDuration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object lastRestoreTransferSize { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object lastRestoreType { get; set; }
        /// <summary>
        /// Ignored despite being typed string, so it stays null even when the response fills it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string lastRestoreStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object snapshotType { get; set; }
        /// <summary>
        /// Totals and failure counts arrive as separate fields, and each may be null on its own.
        /// Check both before combining them.
        /// </summary>
        public int? numberOfCopies { get; set; }
        public int? numberOfFailedCopies { get; set; }
        public int? numberOfArchives { get; set; }
        public int? numberOfFailedArchives { get; set; }
        /// <summary>
        /// An array of nullable ints, so individual elements may be null as well as the array
        /// itself.
        /// </summary>
        public int?[] backupDataInfo_dataInfoVersion { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] archiveDataInfo_dataInfoVersion { get; set; }
        public bool? partialBackup { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object diskNr { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object diskIncludedNr { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object vgNr { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object vgIncludedNr { get; set; }
        public int? chainId { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] primaryTargetsDeactivatedInBackupChain { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] secondaryTargetsDeactivatedInBackupChain { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object primaryTargetCurrentStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object secondaryTargetCurrentStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object archiveTargetCurrentStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object chainComplianceReason { get; set; }
        /// <summary>
        /// Nullable flags: null means missing or null in the JSON, not false.
        /// </summary>
        public bool? copyChainMissing { get; set; }
        public bool? chainBrokenAllTiersUnavailable { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object[] snapshots { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object primaryTargetStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object primaryTargetEncryptionKey { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object secondaryTargetStatus { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object secondaryTargetEncryptionKey { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object backupCopySpecificDestinationDataFolder { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object adiDto { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object dataFolder { get; set; }
        /// <summary>
        /// Ignored despite its concrete bool? type, so it stays null after deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool? keepSecondaryCopy { get; set; }
        public bool? enableRestoreOverRetention { get; set; }
        /// <summary>
        /// The top-level created is separate from common.created below. Both are nullable longs
        /// that may differ or be null independently.
        /// </summary>
        public long? created { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object excludeList { get; set; }
        public int? orderSequenceNumber { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object ancestorUuid { get; set; }
        public int? backupCopyRetentionInMinutes { get; set; }
        /// <summary>
        /// These are Nullable&lt;long&gt;, the same type as long?. A 64-bit value holds byte counts
        /// above 2,147,483,647, which an int could not.
        /// </summary>
        public Nullable<long> restorePointInMillis { get; set; }
        public Nullable<long> backupSizeInBytes { get; set; }
        public Nullable<long> backupCompressedSizeInBytes { get; set; }
        public string status { get; set; }
        public string compliancy { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object lastRestoreJobID { get; set; }
        /// <summary>
        /// Only backup_expiration is read. The copy, snapshot and archive expirations, and
        /// backup_expired, are ignored.
        /// </summary>
        public Nullable<long> backup_expiration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object copy_expiration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object snapshot_expiration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object archive_expiration { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool? backup_expired { get; set; }
        /// <summary>
        /// Plain strings. These types do not link them to, or check them against, any share record.
        /// </summary>
        public string shareUuid { get; set; }
        public string shareName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object numberOfBackedUpFiles { get; set; }
        public Nullable<long> startTime { get; set; }
        public Nullable<long> endTime { get; set; }
        /// <summary>
        /// common is null when its key is absent, so check it before reading created or modified.
        /// </summary>
        public Common common {get; set; }
    }

    /// <summary>
    /// A nested object with its own created and modified values, each null when absent.
    /// </summary>
    public class Common
    {
        public Nullable<long> created { get; set; }
        public Nullable<long> modified { get; set; }
    }
}
