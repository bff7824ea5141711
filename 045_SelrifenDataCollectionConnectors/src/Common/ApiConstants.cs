/*
 * Holds the fixed strings and numbers used to build REST calls to a storage cluster's API. These
 * are relative endpoint paths, the header name, query-string names and values, and the field names
 * sent in the fields selection. The query handlers read them when building requests. Each request
 * gets return_timeout=120, paged requests add return_records, max_records and offset, and the
 * volume query joins QS_Fields entries into one comma-separated list. The endpoints have no
 * leading slash because QueryHandlerBase appends them directly to the request's ApiUrl, so that
 * base must end in '/'.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Infra.Common
{
    public static class ApiConstants
    {
        /// <summary>
        /// Retry limit and a time span in seconds, kept next to the endpoints.
        /// </summary>
        public const int MaxRetry = 5;
        public const int RetryTimeOutSeconds = 30;

        // API URLs
        public const string EndPoint_Cluster = @"api/cluster";
        public const string EndPoint_ClusterStorage = @"api/storage/cluster";
        public const string EndPoint_ClusterNode = @"api/cluster/nodes";
        public const string EndPoint_AggregateStorage = @"api/storage/aggregates";
        /// <summary>
        /// Composite format string with one placeholder for an aggregate identifier. For example,
        /// formatting it with "a1" gives "api/storage/aggregates/a1".
        /// </summary>
        public const string EndPoint_AggregateStorageDetail = @"api/storage/aggregates/{0}";
        public const string EndPoint_SoftwareVersion = @"api/cluster/software";
        public const string EndPoint_VolumeStorage = @"api/storage/volumes";

        // Headers
        public const string Header_Authorization = "Authorization";

        // Query String Parameters
        public const string QS_Paging_TurnedOn = "return_records";
        /// <summary>
        /// Value sent with return_records on every paged request in
        /// QueryHandlerBase.HandlePagingAsync.
        /// </summary>
        public const string QS_Paging_TurnedOn_Value = @"true";

        /// <summary>
        /// Set to the request's ApiPageSize on each page. A page returning fewer records than this
        /// ends the paging loop.
        /// </summary>
        public const string QS_Paging_MaxRecords = "max_records";
        /// <summary>
        /// Starts at 0 and grows by ApiPageSize per page: 0, 100, 200 for a page size of 100.
        /// </summary>
        public const string QS_Paging_Offset = "offset";
        /// <summary>
        /// Parameter name whose value is a comma-separated list built from the QS_Fields class
        /// below. Despite the shared name, this constant is the key "fields", not that class.
        /// </summary>
        public const string QS_Fields = "fields";
        /// <summary>
        /// Paired with the "false" value below, this is a filter parameter on the volume query.
        /// </summary>
        public const string QS_IsObjectStore = "is_object_store";
        public const string QS_IsObjectStore_False = "false";
        public const string QS_State = "state";
        /// <summary>
        /// The volume query sends this as the state filter value, in the form "state=!null".
        /// </summary>
        public const string QS_State_NotNull = "!null";
        public const string QS_OrderBy = "order_by";
        /// <summary>
        /// The volume query orders by name, which keeps records in the same order from one offset
        /// page to the next.
        /// </summary>
        public const string QS_OrderBy_Name = "name";
        /// <summary>
        /// QueryHandlerBase.AddTimeoutQueryString adds this to every request.
        /// </summary>
        public const string QS_ReturnTimeOut = "return_timeout";
        /// <summary>
        /// Converted with ToString, so the query string carries "120".
        /// </summary>
        public const int QS_ReturnTimeOut_Default = 120;

        // SnapLock
        public const string SnapLock_Disabled = "non_snaplock";
    }

    /// <summary>
    /// Field names placed in the fields query value. A dotted name selects a nested property, such
    /// as space.block_storage.size. Not to be confused with ApiConstants.QS_Fields, which is the
    /// parameter name itself.
    /// </summary>
    public static class QS_Fields
    {
        /// <summary>
        /// Same text as ApiConstants.QS_OrderBy_Name, but used as a field selection rather than a
        /// sort key.
        /// </summary>
        public const string Name = "name";
        public const string State = "state";
        public const string Encryption = "encryption";
        public const string Metric = "metric";
        public const string Efficiency = "efficiency";
        public const string BlockStorage = "block_storage";
        /// <summary>
        /// The space.* and block_storage.* entries name single nested values. Entries such as Space
        /// or Efficiency request the whole object instead.
        /// </summary>
        public const string BlockStorageAvailable = "space.block_storage.available";
        public const string BlockStorageSize = "space.block_storage.size";
        public const string CloudStorageUsed = "space.cloud_storage.used";
        public const string EfficiencyLogicalUsed = "space.efficiency.logical_used";
        public const string EfficiencyRatio = "space.efficiency.ratio";
        public const string EfficiencySavings = "space.efficiency.savings";
        public const string BlockStorageUsed = "space.block_storage.used";
        public const string HybridCacheEnabled = "block_storage.hybrid_cache.enabled";
        public const string DiskClass = "block_storage.primary.disk_class";
        public const string IopsTotal = "metric.iops.total";
        public const string LatencyTotal = "metric.latency.total";
        public const string ThroughputTotal = "metric.throughput.total";
        public const string MirrorEnabled = "block_storage.mirror.enabled";
        public const string CloudStoreName = "cloud_storage.stores.cloud_store.name";
        public const string CloudStorageAttachEligible = "cloud_storage.attach_eligible";
        public const string DiskCount = "block_storage.primary.disk_count";
        public const string InactiveUserData = "space.block_storage.inactive_user_data";
        public const string SnaplockType = "snaplock_type";
        public const string InactiveDataReportingEnabled = "inactive_data_reporting.enabled";
        public const string PhysicalUsed = "space.block_storage.physical_used";
        public const string EfficiencyWithoutSnapshotsLogicalUsed = "space.efficiency_without_snapshots.logical_used";
        public const string EfficiencyWithoutSnapshotsRatio = "space.efficiency_without_snapshots.ratio";
        public const string EfficiencyWithoutSnapshotsFlexclonesLogicalUsed = "space.efficiency_without_snapshots_flexclones.logical_used";
        public const string EfficiencyWithoutSnapshotsFlexclonesRatio = "space.efficiency_without_snapshots_flexclones.ratio";
        public const string RaidType = "block_storage.primary.raid_type";
        /// <summary>
        /// Single-word entries from here on request whole top-level objects or values.
        /// VolumeStorageQueryHandler uses several of them.
        /// </summary>
        public const string Node = "node";
        public const string HybridCacheStoragePools = "block_storage.hybrid_cache.storage_pools";
        public const string MirrorState = "block_storage.mirror.state";
        public const string Statistics = "statistics";
        public const string DataEncryption = "data_encryption";
        public const string Root = "root";
        public const string Uuid = "uuid";
        public const string Svm = "svm";
        public const string Nas = "nas";
        public const string Space = "space";
        public const string Type = "type";
        public const string SnapshotPolicy = "snapshot_policy";
        public const string FlexcacheEndpointType = "flexcache_endpoint_type";
        public const string Snapmirror = "snapmirror";
        public const string IsSvmRoot = "is_svm_root";
        public const string Movement = "movement";
        public const string Quota = "quota";
        public const string Clone = "clone";
        public const string Snaplock = "snaplock";
        public const string Style = "style";
        public const string Application = "application";
        public const string Aggregates = "aggregates";
        public const string Guarantee = "guarantee";
        public const string ConsistencyGroup = "consistency_group";
        public const string CreateTime = "create_time";
        public const string AntiRansomwareState = "anti_ransomware.state";
        public const string SnapshotDirectoryAccessEnabled = "snapshot_directory_access_enabled";
        public const string ActivityTrackingState = "activity_tracking.state";
        public const string ActivityTrackingSupported = "activity_tracking.supported";
        public const string AnalyticsState = "analytics.state";
        public const string AnalyticsSupported = "analytics.supported";
        public const string RebalancingMaxConstituentImbalancePercent = "rebalancing.max_constituent_imbalance_percent";
        public const string RebalancingState = "rebalancing.state";
        public const string RebalancingMaxThreshold = "rebalancing.max_threshold";
        public const string RebalancingStopTime = "rebalancing.stop_time";
        public const string RebalancingStartTime = "rebalancing.start_time";
        /// <summary>
        /// The leading '!' marks a field to leave out. The volume query sends these after
        /// requesting the whole space object, so these space sub-fields are excluded from what it
        /// returns.
        /// </summary>
        public const string NotSpaceFootprint = "!space.footprint";
        public const string NotSpaceMetadata = "!space.metadata";
        public const string NotSpacePercentUsed = "!space.percent_used";
        public const string NotSpaceAvailablePercent = "!space.available_percent";
        public const string NotSpaceLocalTierFootprint = "!space.local_tier_footprint";
        public const string NotSpaceTotalFootprint = "!space.total_footprint";
        public const string NotSpaceVolumeGuaranteeFootprint = "!space.volume_guarantee_footprint";
        /// <summary>
        /// SnapshotLockingEnabled, Files, SerialNumber and Model are plain top-level field names,
        /// like the entries above.
        /// </summary>
        public const string SnapshotLockingEnabled = "snapshot_locking_enabled";
        public const string Files = "files";
        public const string SerialNumber = "serial_number";
        public const string Model = "model";
    }
}
