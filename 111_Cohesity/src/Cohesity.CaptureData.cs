/*
 * Central set of string constants that name capture kinds and data tags, grouped by the comments
 * beside them. All 22 values are distinct, so any one can serve as a lookup key without clashing
 * with another. Being const, each value is compiled into the code that uses it.
 */
namespace Cohesity
{
    public static class CaptureData
    {
        public const string CompletedJobsCapture = "CompletedJobsCapture";
        public const string InProgressJobsCapture = "InProgressJobsCapture";
        public const string MediaInventoryCapture = "MediaInventoryCapture";

        /// <summary>
        /// Constant names and values can differ: ProtectionRunDataTag holds "BackupJobsTag" and
        /// RestoreTaskDataTag holds "RestoreJobsTag", so match on the value, not the name.
        /// </summary>
        public const string ProtectionRunDataTag = "BackupJobsTag";
        public const string RestoreTaskDataTag = "RestoreJobsTag";

        //BackupPolicies
        public const string ProtectionPolicyDataTag = "ProtectionPoliciesTag";

        //BackupSources
        public const string ProtectionJobDataTag = "ProtectionJobsTag";
        public const string ProtectionSourceObjectDataTag = "ProtectionSourceObjectsTag";

        //InProgressJobs
        public const string BackupJobRunDataTag = "BackupJobRunsTag";

        //Debug Logs
        public const string ProtectionRunDebugLogsTag = "ProtectionRunDebugLogsTag";

        //Protection Run Details
        public const string ProtectionRunDetailsTag = "ProtectionRunDetailsTag";

        //Protection Run Progress
        public const string ProtectionRunProgressTag = "ProtectionRunProgressTag";

        //Protection Groups v2
        public const string ProtectionGroupsV2Tag = "ProtectionGroupsV2Tag";

        public const string ClusterInfoTag = "ClusterInfoTag";

        public const string RemoteClustersInfoTag = "RemoteClustersInfoTag";

        public const string ClusterPartitionsDataTag = "ClusterPartitionsTag";

        public const string ViewBoxDataTag = "ViewBoxesTag";

        public const string TenantsTag = "TenantsTag";

        // MediaInventory
        public const string MediaPoolInventoryTag = "MediaPoolInventoryTag";
        public const string MediaVolumeInventoryTag = "MediaVolumeInventoryTag";
        public const string MediaImageInventoryTag = "MediaImageInventoryTag";

        public const string BasicClusterInfoTag = "BasicClusterInfoTag";
    }
}
