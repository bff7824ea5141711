/*
 * Enum members carry DSM type strings (StringValue) and display texts (Description).
 * SynoBackupType resolves task data types and labels jobs, and SynoLUNMediaType supplies the
 * canonical type for LUN jobs.
 */
using Selrifen.ManagedAPI;

using System.ComponentModel;

namespace SynoHyperBackup.Helpers
{
    public enum BackupUpdateType
    {
        BackupLog,
        InProgressJobs
    }

    public enum SynoBackupType
    {
        [StringValue("data"), Description("Folders and Packages")] Data,
        [StringValue("lun"), Description("LUNs")] LUN,
        [StringValue("entire_dsm"), Description("Entire System")] Entired_DMS,

        [StringValue("unknown" ), Description("Unknown")] Unknown
    }

    public enum SynoLUNMediaType
    {
        [StringValue("Undefined")] NotSet = -1,
        [StringValue("Remote NAS Device")] RemoteNas,
        [StringValue("Local Share Folder or USB")] LocalLUN
    }
}
