// The model members of OCI.DotNetSDK.Identity, .Core, .Database and .Mysql the collector reads (see OciClient.cs).
// Enum members carry the API's values (EnumMember), as the SDK's do; JSON is the API's camelCase.
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Oci.IdentityService.Models
{
    public class Compartment
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? TimeCreated { get; set; }
        public LifecycleStateEnum? LifecycleState { get; set; }
        public Dictionary<string, string> FreeformTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> DefinedTags { get; set; }

        public enum LifecycleStateEnum
        {
            [EnumMember(Value = "CREATING")] Creating,
            [EnumMember(Value = "ACTIVE")] Active,
            [EnumMember(Value = "INACTIVE")] Inactive,
            [EnumMember(Value = "DELETING")] Deleting,
            [EnumMember(Value = "DELETED")] Deleted
        }
    }
}

namespace Oci.CoreService.Models
{
    public class Tagged
    {
        public Dictionary<string, string> FreeformTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> DefinedTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> SystemTags { get; set; }
    }

    public class VolumeBackup : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string VolumeId { get; set; }
        public LifecycleStateEnum? LifecycleState { get; set; }
        public TypeEnum? Type { get; set; }
        public SourceTypeEnum? SourceType { get; set; }
        public long? SizeInGBs { get; set; }
        public long? SizeInMBs { get; set; }
        public long? UniqueSizeInGBs { get; set; }
        public long? UniqueSizeInMbs { get; set; }
        public DateTime? TimeCreated { get; set; }
        public DateTime? TimeRequestReceived { get; set; }
        public DateTime? ExpirationTime { get; set; }

        public enum LifecycleStateEnum
        {
            [EnumMember(Value = "CREATING")] Creating,
            [EnumMember(Value = "AVAILABLE")] Available,
            [EnumMember(Value = "TERMINATING")] Terminating,
            [EnumMember(Value = "TERMINATED")] Terminated,
            [EnumMember(Value = "FAULTY")] Faulty,
            [EnumMember(Value = "REQUEST_RECEIVED")] RequestReceived
        }

        public enum TypeEnum
        {
            [EnumMember(Value = "FULL")] Full,
            [EnumMember(Value = "INCREMENTAL")] Incremental
        }

        public enum SourceTypeEnum
        {
            [EnumMember(Value = "MANUAL")] Manual,
            [EnumMember(Value = "SCHEDULED")] Scheduled
        }
    }

    public class BootVolumeBackup : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string BootVolumeId { get; set; }
        public string ImageId { get; set; }
        public LifecycleStateEnum? LifecycleState { get; set; }
        public TypeEnum? Type { get; set; }
        public SourceTypeEnum? SourceType { get; set; }
        public long? SizeInGBs { get; set; }
        public long? UniqueSizeInGBs { get; set; }
        public DateTime? TimeCreated { get; set; }
        public DateTime? TimeRequestReceived { get; set; }
        public DateTime? ExpirationTime { get; set; }

        public enum LifecycleStateEnum
        {
            [EnumMember(Value = "CREATING")] Creating,
            [EnumMember(Value = "AVAILABLE")] Available,
            [EnumMember(Value = "TERMINATING")] Terminating,
            [EnumMember(Value = "TERMINATED")] Terminated,
            [EnumMember(Value = "FAULTY")] Faulty,
            [EnumMember(Value = "REQUEST_RECEIVED")] RequestReceived
        }

        public enum TypeEnum
        {
            [EnumMember(Value = "FULL")] Full,
            [EnumMember(Value = "INCREMENTAL")] Incremental
        }

        public enum SourceTypeEnum
        {
            [EnumMember(Value = "MANUAL")] Manual,
            [EnumMember(Value = "SCHEDULED")] Scheduled
        }
    }

    public class VolumeGroupBackup : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string VolumeGroupId { get; set; }
        public List<string> VolumeBackupIds { get; set; }
        public LifecycleStateEnum? LifecycleState { get; set; }
        public TypeEnum? Type { get; set; }
        public SourceTypeEnum? SourceType { get; set; }
        public long? SizeInGBs { get; set; }
        public long? SizeInMBs { get; set; }
        public long? UniqueSizeInGbs { get; set; }
        public long? UniqueSizeInMbs { get; set; }
        public DateTime? TimeCreated { get; set; }
        public DateTime? TimeRequestReceived { get; set; }
        public DateTime? ExpirationTime { get; set; }

        public enum LifecycleStateEnum
        {
            [EnumMember(Value = "CREATING")] Creating,
            [EnumMember(Value = "COMMITTED")] Committed,
            [EnumMember(Value = "AVAILABLE")] Available,
            [EnumMember(Value = "TERMINATING")] Terminating,
            [EnumMember(Value = "TERMINATED")] Terminated,
            [EnumMember(Value = "FAULTY")] Faulty,
            [EnumMember(Value = "REQUEST_RECEIVED")] RequestReceived
        }

        public enum TypeEnum
        {
            [EnumMember(Value = "FULL")] Full,
            [EnumMember(Value = "INCREMENTAL")] Incremental
        }

        public enum SourceTypeEnum
        {
            [EnumMember(Value = "MANUAL")] Manual,
            [EnumMember(Value = "SCHEDULED")] Scheduled
        }
    }

    public class Volume : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string VolumeGroupId { get; set; }
        public long? SizeInGBs { get; set; }
        public long? SizeInMBs { get; set; }
        public DateTime? TimeCreated { get; set; }
    }

    public class BootVolume : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string VolumeGroupId { get; set; }
        public string ImageId { get; set; }
        public long? SizeInGBs { get; set; }
        public long? SizeInMBs { get; set; }
        public DateTime? TimeCreated { get; set; }
    }

    public class VolumeGroup : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public List<string> VolumeIds { get; set; }
        public long? SizeInGBs { get; set; }
        public long? SizeInMBs { get; set; }
        public DateTime? TimeCreated { get; set; }
    }

    public class VolumeBackupPolicyAssignment
    {
        public string Id { get; set; }
        public string AssetId { get; set; }
        public string PolicyId { get; set; }
        public DateTime? TimeCreated { get; set; }
    }

    public class VolumeBackupPolicy : Tagged
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public List<VolumeBackupSchedule> Schedules { get; set; }
        public DateTime? TimeCreated { get; set; }
    }

    public class VolumeBackupSchedule
    {
        public BackupTypeEnum? BackupType { get; set; }
        public PeriodEnum? Period { get; set; }
        public int? OffsetSeconds { get; set; }
        public OffsetTypeEnum? OffsetType { get; set; }
        public int? HourOfDay { get; set; }
        public DayOfWeekEnum? DayOfWeek { get; set; }
        public int? DayOfMonth { get; set; }
        public MonthEnum? Month { get; set; }
        public int? RetentionSeconds { get; set; }
        public TimeZoneEnum? TimeZone { get; set; }

        public enum BackupTypeEnum
        {
            [EnumMember(Value = "FULL")] Full,
            [EnumMember(Value = "INCREMENTAL")] Incremental
        }

        public enum PeriodEnum
        {
            [EnumMember(Value = "ONE_HOUR")] OneHour,
            [EnumMember(Value = "ONE_DAY")] OneDay,
            [EnumMember(Value = "ONE_WEEK")] OneWeek,
            [EnumMember(Value = "ONE_MONTH")] OneMonth,
            [EnumMember(Value = "ONE_YEAR")] OneYear
        }

        public enum OffsetTypeEnum
        {
            [EnumMember(Value = "STRUCTURED")] Structured,
            [EnumMember(Value = "NUMERIC_SECONDS")] NumericSeconds
        }

        public enum DayOfWeekEnum
        {
            [EnumMember(Value = "MONDAY")] Monday,
            [EnumMember(Value = "TUESDAY")] Tuesday,
            [EnumMember(Value = "WEDNESDAY")] Wednesday,
            [EnumMember(Value = "THURSDAY")] Thursday,
            [EnumMember(Value = "FRIDAY")] Friday,
            [EnumMember(Value = "SATURDAY")] Saturday,
            [EnumMember(Value = "SUNDAY")] Sunday
        }

        public enum MonthEnum
        {
            [EnumMember(Value = "JANUARY")] January,
            [EnumMember(Value = "FEBRUARY")] February,
            [EnumMember(Value = "MARCH")] March,
            [EnumMember(Value = "APRIL")] April,
            [EnumMember(Value = "MAY")] May,
            [EnumMember(Value = "JUNE")] June,
            [EnumMember(Value = "JULY")] July,
            [EnumMember(Value = "AUGUST")] August,
            [EnumMember(Value = "SEPTEMBER")] September,
            [EnumMember(Value = "OCTOBER")] October,
            [EnumMember(Value = "NOVEMBER")] November,
            [EnumMember(Value = "DECEMBER")] December
        }

        public enum TimeZoneEnum
        {
            [EnumMember(Value = "UTC")] Utc,
            [EnumMember(Value = "REGIONAL_DATA_CENTER_TIME")] RegionalDataCenterTime
        }
    }
}

namespace Oci.DatabaseService.Models
{
    public class AutonomousDatabaseBackupSummary
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string AutonomousDatabaseId { get; set; }
        public string DisplayName { get; set; }
        public TypeEnum? Type { get; set; }
        public bool? IsAutomatic { get; set; }
        public DateTime? TimeStarted { get; set; }
        public DateTime? TimeEnded { get; set; }
        public DateTime? TimeAvailableTill { get; set; }
        public int? RetentionPeriodInDays { get; set; }
        public LifecycleStateEnum? LifecycleState { get; set; }
        public float? DatabaseSizeInTBs { get; set; }
        public double? SizeInTBs { get; set; }

        public enum TypeEnum
        {
            [EnumMember(Value = "INCREMENTAL")] Incremental,
            [EnumMember(Value = "FULL")] Full,
            [EnumMember(Value = "LONGTERM")] Longterm,
            [EnumMember(Value = "VIRTUAL_FULL")] VirtualFull
        }

        public enum LifecycleStateEnum
        {
            [EnumMember(Value = "CREATING")] Creating,
            [EnumMember(Value = "ACTIVE")] Active,
            [EnumMember(Value = "DELETING")] Deleting,
            [EnumMember(Value = "DELETED")] Deleted,
            [EnumMember(Value = "FAILED")] Failed,
            [EnumMember(Value = "UPDATING")] Updating
        }
    }

    public class AutonomousDatabase
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string DbName { get; set; }
        public int? DataStorageSizeInGBs { get; set; }
        public int? BackupRetentionPeriodInDays { get; set; }
        public DateTime? TimeCreated { get; set; }
        public Dictionary<string, string> FreeformTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> DefinedTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> SystemTags { get; set; }
    }

    public class AutonomousDatabaseSummary : AutonomousDatabase
    {
    }
}

namespace Oci.MysqlService.Models
{
    public class Backup
    {
        public enum LifecycleStateEnum
        {
            [EnumMember(Value = "CREATING")] Creating,
            [EnumMember(Value = "ACTIVE")] Active,
            [EnumMember(Value = "INACTIVE")] Inactive,
            [EnumMember(Value = "UPDATING")] Updating,
            [EnumMember(Value = "DELETING")] Deleting,
            [EnumMember(Value = "DELETED")] Deleted,
            [EnumMember(Value = "FAILED")] Failed
        }

        public enum BackupTypeEnum
        {
            [EnumMember(Value = "FULL")] Full,
            [EnumMember(Value = "INCREMENTAL")] Incremental
        }

        public enum CreationTypeEnum
        {
            [EnumMember(Value = "MANUAL")] Manual,
            [EnumMember(Value = "AUTOMATIC")] Automatic,
            [EnumMember(Value = "OPERATOR")] Operator
        }
    }

    public class BackupSummary
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public string DbSystemId { get; set; }
        public DateTime? TimeCreated { get; set; }
        public Backup.LifecycleStateEnum? LifecycleState { get; set; }
        public Backup.BackupTypeEnum? BackupType { get; set; }
        public Backup.CreationTypeEnum? CreationType { get; set; }
        public long? BackupSizeInGBs { get; set; }
        public int? DataStorageSizeInGBs { get; set; }
        public int? RetentionInDays { get; set; }
        public Dictionary<string, string> FreeformTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> DefinedTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> SystemTags { get; set; }
    }

    public class BackupPolicy
    {
        public bool? IsEnabled { get; set; }
        public string WindowStartTime { get; set; }
        public int? RetentionInDays { get; set; }
    }

    public class DbSystemSummary
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public string DisplayName { get; set; }
        public Dictionary<string, string> FreeformTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> DefinedTags { get; set; }
        public Dictionary<string, Dictionary<string, object>> SystemTags { get; set; }
    }

    public class DbSystem : DbSystemSummary
    {
        public BackupPolicy BackupPolicy { get; set; }
        public int? DataStorageSizeInGBs { get; set; }
    }

    public enum WorkRequestOperationType
    {
        [EnumMember(Value = "MYSQL_BACKUP_CREATE")] MysqlBackupCreate,
        [EnumMember(Value = "MYSQL_BACKUP_UPDATE")] MysqlBackupUpdate,
        [EnumMember(Value = "MYSQL_BACKUP_DELETE")] MysqlBackupDelete
    }

    public enum WorkRequestOperationStatus
    {
        [EnumMember(Value = "ACCEPTED")] Accepted,
        [EnumMember(Value = "IN_PROGRESS")] InProgress,
        [EnumMember(Value = "FAILED")] Failed,
        [EnumMember(Value = "SUCCEEDED")] Succeeded,
        [EnumMember(Value = "CANCELING")] Canceling,
        [EnumMember(Value = "CANCELED")] Canceled
    }

    public class WorkRequestResource
    {
        public string EntityType { get; set; }
        public string ActionType { get; set; }
        public string Identifier { get; set; }
        public string EntityUri { get; set; }
    }

    public class WorkRequestSummary
    {
        public string Id { get; set; }
        public string CompartmentId { get; set; }
        public WorkRequestOperationType? OperationType { get; set; }
        public WorkRequestOperationStatus? Status { get; set; }
        public List<WorkRequestResource> Resources { get; set; }
        public DateTime? TimeAccepted { get; set; }
        public DateTime? TimeStarted { get; set; }
        public DateTime? TimeFinished { get; set; }
    }

    public class WorkRequest : WorkRequestSummary
    {
        public float? PercentComplete { get; set; }
    }
}

namespace Oci.DatabaseService.Models
{
    /// <summary>Encryption key details of a database managed by Oracle (the collector names it to find this assembly).</summary>
    public class OracleManagedKeyDetails
    {
    }
}
