/*
 * Data model for the copy runs of a job, with replication and archival targets. A CopyRun
 * identifies its task through JobUidInfo and carries its target, expiry, overall status, error and
 * stats. It also lists CopySnapshotTask entries, each with its own source, times, status and
 * stats.
 */
using System.Collections.Generic;

namespace Cohesity
{
    public class CopyRunStats
    {
        public long StartTimeUsecs { get; set; }
        public long EndTimeUsecs { get; set; }
        public long LogicalSizeBytes { get; set; }
        public long LogicalBytesTransferred { get; set; }
        public long PhysicalBytesTransferred { get; set; }
        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool IsIncremental { get; set; }
    }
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
    /// Both target kinds sit side by side; nothing here ties which one is filled to the Type
    /// string.
    /// </summary>
    public class SnapshotTarget
    {
        public string Type { get; set; }
        public ArchivalTarget ArchivalTarget { get; set; }
        public ReplicationTarget ReplicationTarget { get; set; }
    }

    public class CopyRun
    {
        public JobUidInfo TaskUid { get; set; }
        public long RunStartTimeUsecs { get; set; }
        public long ExpiryTimeUsecs { get; set; }
        public SnapshotTarget Target { get; set; }
        public List<CopySnapshotTask> CopySnapshotTasks { get; set; }
        public string Error { get; set; }
        public string Status { get; set; }
        public CopyRunStats Stats { get; set; }
    }
}
