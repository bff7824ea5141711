/*
 * Enumerations for backup kinds, backup levels, activity types, backup targets and statuses, most
 * members carrying a text label through the StringValue attribute. Unset or unknown states sit at
 * -1 where an enum defines one.
 */
using Selrifen.ManagedAPI;

namespace AcronisCyberCloud.Api
{
    public enum AcronisBackupType
    {
        [StringValue("Undefined")]
        NotSet = -1,
        [StringValue("Backup")]
        Backup = 0,
        [StringValue("Unknown")]
        Unknown = 1,
    }

    /// <summary>
    /// Backed by long rather than int, and no member is 0, so a default LevelCode matches none of
    /// the named levels.
    /// </summary>
    public enum LevelCode : long
    {
        [StringValue("Unknown")]
        Unknown = -1,
        [StringValue("Full")]
        Full = 1,
        [StringValue("Replicate")]
        Replicate = 2,
        [StringValue("Incremental")]
        Incremental = 3,
        [StringValue("Differential")]
        Differential = 4
    }

    /// <summary>
    /// Labels are lower-case words joined by underscores, while the member names are PascalCase.
    /// </summary>
    public enum AcronisContextActivityType
    {
        [StringValue("backup")]
        Backup = 0,
        [StringValue("discovery")]
        Discovery = 1,
        [StringValue("apply_plan")]
        ApplyPlan = 2,
        [StringValue("revoke_plan")]
        RevokePlan = 3,
        [StringValue("update_protection")]
        UpdateProtection = 4
    }

    public enum AcronisTargetBackupType
    {
        [StringValue("Undefined")]
        NotSet = -1,
        [StringValue("files")]
        Files = 0,
        [StringValue("disks")]
        Disks = 1,
        [StringValue("items")]
        Items = 2,
        [StringValue("Unknown")]
        Unknown = 3,
    }

    /// <summary>
    /// This enum and the two below carry no StringValue labels, and each of those two has a single
    /// member at 0.
    /// </summary>
    public enum BackupStatus
    {
        Success = 0,
        Error = 1,
        Warning = 2,
        Unknown = 3
    }

    public enum EventBackupStatus
    {
        Success = 0,
    }

    public enum EndpointBackupStatus
    {
        Completed = 0,
    }

}
