/*
 * Defines data classes for JSON exchanged with the backup service, in two groups. The classes down
 * to CpmRecovery map snake_case keys through JsonProperty attributes and hold records for backups,
 * their snapshots, log entries and recoveries, with status fields typed by enums from the same
 * namespace. The classes after them have no attributes and describe jobs, run statistics, sources,
 * copy tasks and targets, nesting one another: SourceBackupStatus and CopySnapshotTask each hold a
 * BackupSource and their own stats object. None of them has logic; every member is an
 * auto-property filled during deserialization.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Selrifen.CPMAws.Api.Model
{
    /// <summary>
    /// Id, user, account and policy are 64-bit here, and keys missing from the JSON leave their
    /// defaults: 0 for numbers, false for flags, null for strings and nullable values.
    /// </summary>
    public class Backup
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("user")]
        public long User { get; set; }

        [JsonProperty("account")]
        public long Account { get; set; }

        [JsonProperty("policy")]
        public long Policy { get; set; }

        /// <summary>
        /// Both region fields stay single strings; nothing in this class splits them into lists.
        /// </summary>
        [JsonProperty("dr_account_regions")]
        public string DrAccountRegions { get; set; }

        [JsonProperty("dr_regions")]
        public string DrRegions { get; set; }

        /// <summary>
        /// Nullable, so a missing or null dr_status stays null rather than reading as N, the zero
        /// member of DrStatuses.
        /// </summary>
        [JsonProperty("dr_status", ItemConverterType = typeof(StringEnumConverter))]
        public DrStatuses? DrStatus { get; set; }

        /// <summary>
        /// Likewise nullable: without the question mark an absent status would read as I, the zero
        /// member of BackupStatuses.
        /// </summary>
        [JsonProperty("status", ItemConverterType = typeof(StringEnumConverter))]
        public BackupStatuses? Status { get; set; }

        [JsonProperty("s3_copy_status")]
        public S3CopyStatus S3CopyStatus { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// A null end_time reads as null, while StartTime below is not nullable: a JSON null there
        /// makes Json.NET throw, and a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("end_time")]
        public DateTime? EndTime { get; set; }

        [JsonProperty("start_time")]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Boolean specifying if a backup was copied to the vault.
        /// </summary>
        [JsonProperty("is_freezer_item")]
        public bool IsFreezerItem { get; set; }

        [JsonProperty("is_recoverable")]
        public bool IsRecoverable { get; set; }

        [JsonProperty("is_retry")]
        public bool IsRetry { get; set; }

        [JsonProperty("marked_for_deletion")]
        public bool MarkedForDeletion { get; set; }

        [JsonProperty("performed_quiecse")]
        public bool PerformedQuiecse { get; set; }

        [JsonProperty("retry_scheduled")]
        public bool RetryScheduled { get; set; }
    }

    /// <summary>
    /// LogType is not nullable, so a missing log_type reads as N, the zero member of CpmLogStatus.
    /// </summary>
    public class CpmLog
    {
        [JsonProperty("log")]
        public string Log { get; set; }

        [JsonProperty("log_time")]
        public DateTime LogTime { get; set; }

        [JsonProperty("log_type", ItemConverterType = typeof(StringEnumConverter))]
        public CpmLogStatus LogType { get; set; }
    }

    /// <summary>
    /// Policy here is an int, so a policy id above 2,147,483,647 fails to read, unlike the long
    /// Policy on Backup; BackupId is a long, the same type as Backup.Id.
    /// </summary>
    public class BackupSnapshot
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("snapshot_id")]
        public string SnapshotId { get; set; }

        [JsonProperty("backup_id")]
        public long BackupId { get; set; }

        /// <summary>
        /// Not nullable: a missing snapshot_type reads as na, the zero member of CpmSnapshotType.
        /// </summary>
        [JsonProperty("snapshot_type", ItemConverterType = typeof(StringEnumConverter))]
        public CpmSnapshotType SnapshotType { get; set; }

        [JsonProperty("policy_name")]
        public string PolicyName { get; set; }

        [JsonProperty("aws_image_id")]
        public string AwsImageId { get; set; }

        [JsonProperty("account_name")]
        public string AccountName { get; set; }

        [JsonProperty("aws_account_number")]
        public string AwsAccountNumber { get; set; }       

        [JsonProperty("snapshot_account_name")]
        public string SnapshotAccountName { get; set; }

        [JsonProperty("snapshot_aws_account_number")]
        public string SnapshotAwsAccountNumber { get; set; }

        [JsonProperty("username")]
        public string UserName { get; set; } // however, documentation states "user_name".

        /// <summary>
        /// Nullable, so an absent status stays null instead of becoming N.
        /// </summary>
        [JsonProperty("status", ItemConverterType = typeof(StringEnumConverter))]
        public BackupSnapshotStatuses? Status { get; set; }

        [JsonProperty("succeeded")]
        public bool Succeeded { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("backed_up_resource_id")]
        public string BackedUpResourceId { get; set; }

        [JsonProperty("backed_up_resource_name")]
        public string BackedUpResourceName { get; set; }

        [JsonProperty("instance_id")]
        public string InstanceId { get; set; }

        [JsonProperty("instance_name")]
        public string InstanceName { get; set; }

        [JsonProperty("end_time")]
        public DateTime? EndTime { get; set; }

        [JsonProperty("start_time")]
        public DateTime StartTime { get; set; }

        [JsonProperty("expire_time")]
        public DateTime? ExpireTime { get; set; }

        [JsonProperty("deletion_time")]
        public DateTime? DeletionTime { get; set; }

        [JsonProperty("policy")]
        public int Policy { get; set; }

        /// <summary>
        /// BackupTime and RecoveryTime are non-nullable, so a JSON null in either makes
        /// deserialization throw.
        /// </summary>
        [JsonProperty("backup_time")]
        public DateTime BackupTime { get; set; }

        [JsonProperty("recovery_time")]
        public DateTime RecoveryTime { get; set; }
    }

    public class CpmRecovery
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("user")]
        public long User { get; set; }

        [JsonProperty("account")]
        public long Account { get; set; }

        [JsonProperty("policy")]
        public int Policy { get; set; }

        [JsonProperty("backup_record")]
        public int BackupRecord { get; set; }

        [JsonProperty("backup_time")]
        public DateTime BackupTime { get; set; }

        [JsonProperty("recovery_time")]
        public DateTime RecoveryTime { get; set; }

        /// <summary>
        /// Recovered resource ids arrive as one string and are not split here.
        /// </summary>
        [JsonProperty("recovered_resource_ids")]
        public string RecoveredResourceIds { get; set; }

        [JsonProperty("status", ItemConverterType = typeof(StringEnumConverter))]
        public RecoveryStatuses? Status { get; set; }
        
        /// <summary>
        /// Not nullable, so a missing recovery_type reads as I, the zero member of RecoveryTypes.
        /// </summary>
        [JsonProperty("recovery_type", ItemConverterType = typeof(StringEnumConverter))]
        public RecoveryTypes RecoveryType { get; set; }

        [JsonProperty("s3_recover_status")]
        public S3RecoverStatus S3RecoverStatus { get; set; }
    }

    // JSON typings for new REST API.

    public class JobRequestParams
    {
        /// <summary>
        /// The window uses DateTimeOffset, which keeps the offset, unlike the DateTime fields of
        /// the records above.
        /// </summary>
        public DateTimeOffset StartTime { get; set; }

        public DateTimeOffset EndTime { get; set; }
    }

    public class ProtectionJob
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// PolicyId is a string here, whereas the records above hold policy ids as numbers.
        /// </summary>
        public string PolicyId { get; set; }
    }

    public class GroupRunStats
    {
        public long StartTimeUsecs { get; set; }

        public long EndTimeUsecs { get; set; }
    }


    /// <summary>
    /// All figures stay raw longs; nothing here converts the time fields or checks that end follows
    /// start.
    /// </summary>
    public class BackupRunStats
    {
        public long StartTimeUsecs { get; set; }

        public long AdmittedTimeUsecs { get; set; }

        public long EndTimeUsecs { get; set; }

        public long TimeTakenUsecs { get; set; }

        public long TotalSourceSizeBytes { get; set; }

        public long TotalBytesReadFromSource { get; set; }

        public long TotalLogicalBackupSizeBytes { get; set; }

        public long TotalPhysicalBackupSizeBytes { get; set; }

    }

    public class VmWareProtectionSourceId
    {
        public string Uuid { get; set; }
    }

    public class VmWareProtectionSource
    {
        public string Name { get; set; }

        public VmWareProtectionSourceId Id { get; set; }
    }


    public class BackupSource
    {

        public long Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// A nested object that stays null when the JSON has no such key.
        /// </summary>
        public VmWareProtectionSource VmWareProtectionSource { get; set; }

    }

    public class SourceBackupStatus
    {

        public int NumRestarts { get; set; }

        public string Status { get; set; }

        public string Error { get; set; }

        /// <summary>
        /// Null, not empty, when the key is absent, so check before iterating.
        /// </summary>
        public List<string> Warnings { get; set; }

        public BackupSource Source { get; set; }

        public BackupRunStats Stats { get; set; }

    }


    public class CopyRunStats
    {
        public long StartTimeUsecs { get; set; }

        public long EndTimeUsecs { get; set; }

        public long LogicalSizeBytes { get; set; }

        public long LogicalBytesTransferred { get; set; }

        public long PhysicalBytesTransferred { get; set; }

        public bool IsIncremental { get; set; }

    }


    /// <summary>
    /// Parallels SourceBackupStatus for copy work: the same BackupSource type, with CopyRunStats in
    /// place of BackupRunStats.
    /// </summary>
    public class CopySnapshotTask
    {

        public long TaskStartTimeUsecs { get; set; }

        public long TaskEndTimeUsecs { get; set; }

        public string Status { get; set; }

        public string Error { get; set; }

        public BackupSource Source { get; set; }

        public CopyRunStats Stats { get; set; }

    }


    public class ReplicationTarget
    {
        public string ClusterName { get; set; }
    }

  
    public class ArchivalTarget
    {
        public string VaultName { get; set; }

        public string VaultType { get; set; }
    }

    /// <summary>
    /// Type is a plain string; the two nested targets are separate objects, each null when absent.
    /// </summary>
    public class SnapshotTarget
    {
        public string Type { get; set; }

        public ArchivalTarget ArchivalTarget { get; set; }

        public ReplicationTarget ReplicationTarget { get; set; }
    }

    public class ErrorResponse
    {
        public string Message { get; set; }
    }
}
