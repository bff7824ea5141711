/*
 * Compile-time constants for REST API calls (page size, retry count, parallelism and two timeouts)
 * and the string names and tags that key captured data. Because each value is const, it is copied
 * into any calling code when that code is built, so changing one means rebuilding every assembly
 * that uses it.
 */
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;

namespace NetApp
{
    public class RestApiConstants
    {
        public const int ApiPageSize = 10;
        public const int ApiMaxRetry = 5;
        public const int ApiMaxParallelism = 4;
        public const int RetryTimeOutSeconds = 10;
        public const int RequestTimeOutInMinutes = 5;
    }


    public class CaptureTags
    {
        public const string ClusterSoftware = "ClusterSoftwareTag";
        public const string Cluster = "ClusterTag";
        public const string SnapmirrorRelationships = "SnapmirrorRelationshipsTag";
        public const string SnapmirrorRelationshipTransfers = "SnapmirrorRelationshipTransfersTag";
        public const string SnapmirrorPolicies = "SnapmirrorPoliciesTag";
        public const string StorageVolumes = "StorageVolumesTag";
        public const string StorageSnapshotPolicies = "StorageSnapshotPoliciesTag";
        public const string StorageSnapshots = "StorageSnapshotsTag";
        public const string StoragePoliciesSchedules = "StoragePoliciesSchedulesTag";
        public const string StorageDisks = "StorageDisksTag";
        public const string StorageAggregates = "StorageAggregatesTag";
        public const string ClusterNodes = "ClusterNodesTag";
    }


    /// <summary>
    /// MediaInventoryCapture has the same value as NetAppConstants.MEDIA_INVENTORY_CAPTURE, so the
    /// two must be kept in step if either changes.
    /// </summary>
    public class CaptureNames
    {
        public const string CompletedJobsCapture = "CompletedJobsCapture";
        public const string MediaInventoryCapture = "MediaInventoryCapture";
        public const string None = "";
    }
}
