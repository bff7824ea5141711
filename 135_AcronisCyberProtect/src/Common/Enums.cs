using Selrifen.ManagedAPI;

namespace AcronisCyberProtect.Common
{
    public static class SourceTypeConstants
    {
        public const string SqlServerDatabase = "mms::mssql::database";
    }

    /// <summary>
    /// Backed by long; Unknown is -1, and values from 1 to 4 are the backup levels.
    /// </summary>
    public enum LevelCode : long
    {
        [StringValue("Unknown")] Unknown = -1L,
        /// <summary>
        /// The member named Job stands for a full backup; its StringValue is "Full".
        /// </summary>
        [StringValue("Full")] Job = 1L,
        [StringValue("Replicate")] Replicate = 2L,
        [StringValue("Incremental")] Incremental = 3L,
        [StringValue("Differential")] Differential = 4L,
    }

    /// <summary>
    /// Enumerates the possible values of a Acronis job type.
    /// </summary>
    public enum AcronisBackupType
    {
        /// <summary>
        /// NotSet, at -1, is separate from Unknown, so an unset value can be told apart from one
        /// that is not recognized.
        /// </summary>
        [StringValue("Undefined")] NotSet = -1,
        [StringValue("Backup")] Backup = 0,
        [StringValue("Backup Replication")] Replicate = 1,
        [StringValue("Unknown")] Unknown = 2,
        // The numbers of incremental and differential backups an activity context carries in BackupType, as LevelCode's.
        [StringValue("Incremental")] Incremental = 3,
        [StringValue("Differential")] Differential = 4,
    }

    /// <summary>
    /// Enumerates the possible values of a Acronis backup target type.
    /// </summary>
    public enum AcronisTargetBackupType
    {
        [StringValue("Undefined")] NotSet = -1,
        /// <summary>
        /// The StringValue texts are lowercase, unlike those of the other enums.
        /// </summary>
        [StringValue("files")] Files = 0,
        [StringValue("disks")] Disks = 1,
        [StringValue("items")] Items = 2,
        [StringValue("Unknown")] Unknown = 3,
    }

    public enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs
    }

    /// <summary>
    /// No explicit values are given, so the numbers follow the order of declaration starting at
    /// Success = 0, and reordering the members changes them.
    /// </summary>
    public enum BackupStatus : int
    {
        Success,
        Error,
        Warning,
        Unknown,
        Running,
        Pending,
        SuccessIP,
        FailedIP
    }
}
