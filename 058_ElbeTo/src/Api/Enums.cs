/*
 * Declares the status, type and level enums used by the API layer. Members of InSyncBackupType and
 * LevelCode carry a display string through the StringValue attribute.
 */
using Selrifen.ManagedAPI;

namespace ElbeTo.Api
{
    public enum BackupStatus
    {
        Success = 0,
        Failed = 1
    }

    public enum EndpointBackupStatus
    {
        Completed = 0
    }

    public enum EventBackupStatus
    {
        Success = 0
    }

    public enum InSyncBackupType
    {
        [StringValue("Undefined")]
        NotSet = -1,

        [StringValue("Endpoint Backup")]
        Backup = 0,

        [StringValue("Unknown")]
        Unknown = 1
    }

    public enum LevelCode : long
    {
        [StringValue("Unknown")]
        Unknown = -1,

        [StringValue("Full")]
        Job = 1
    }
}
