using Selrifen.ManagedAPI;

namespace Networker
{
    /// <summary>
    /// Which NetWorker sources a collection reads (server property "data sources"); the deprecated default is
    /// read as Default.
    /// </summary>
    public enum NsrDataSource
    {
        [StringValue("Default")]
        Default,
        [StringValue("Backups only")]
        BackupsOnly,
        [StringValue("MMInfo only")]
        MMInfoOnly,
        [StringValue("Default (deprecated)")]
        [DeprecatedEnumConvertTo(Default)]
        deprecated_Default
    }

    /// <summary>
    /// How the save group log is read from the server.
    /// </summary>
    public enum LogAccessMethod
    {
        Local,
        SMB,
        SSH
    }

    /// <summary>
    /// How many hours before the window's start the activity is read; Default reads 2 hours, any other member's
    /// value is its number of hours.
    /// </summary>
    public enum ActivityLookBackHours
    {
        Default = -1,
        Hours0 = 0,
        Hours2 = 2
    }

    /// <summary>
    /// Which jobs of pseudo save sets (targets such as "?") are reported.
    /// </summary>
    public enum PseudoSavesetTargetsValues
    {
        ReportAll,
        ReportFailuresOnly
    }

    /// <summary>
    /// The collection being run; its string value names capture folders.
    /// </summary>
    public enum PluginCollectionTypes
    {
        [StringValue("Unknown")]
        Unknown,
        [StringValue("CollectBackupLog")]
        CollectBackupLog,
        [StringValue("CollectInProgressJobs")]
        CollectInProgressJobs,
        [StringValue("CollectPolicies")]
        CollectPolicies,
        [StringValue("CollectMediaInventory")]
        CollectMediaInventory
    }

    /// <summary>
    /// How long captures are kept, in days; Forever keeps them.
    /// </summary>
    public enum NsrSnapshotRetention
    {
        Forever = -1,
        Days3 = 3,
        Days4 = 4
    }

    /// <summary>
    /// What a playback reads: nothing, the captured command output files, or a captured work database (.db3).
    /// </summary>
    public enum PlaybackCaptureTypes
    {
        None,
        OutputFiles,
        WorkDatabase
    }

    /// <summary>
    /// The operating system of the NetWorker server (from nsradmin's "server OS type").
    /// </summary>
    public enum OSTypes
    {
        unknown,
        unix,
        windows
    }
}
