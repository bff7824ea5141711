/*
 * BackupUpdateType picks between backup logs and in-progress jobs in JobRequestParams. Both
 * backup-type enums start at NotSet = -1, so the members that follow count on from 0, for example
 * Backup = 0, Replicate = 1, Unknown = 2.
 */
using Selrifen.ManagedAPI;

namespace Datto.Common
{
    public enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs
    }

    public enum DattoBackupType
    {
        [StringValue("Undefined")]
        NotSet = -1,
        [StringValue("Backup")]
        Backup,
        [StringValue("Backup Replication")]
        Replicate,
        [StringValue("Unknown")]
        Unknown,
    }

    public enum DattoTargetBackupType
    {
        [StringValue("Undefined")]
        NotSet = -1,
        [StringValue("files")]
        Files,
        [StringValue("disks")]
        Disks,
        [StringValue("items")]
        Items,
        [StringValue("Unknown")]
        Unknown,
    }
}
