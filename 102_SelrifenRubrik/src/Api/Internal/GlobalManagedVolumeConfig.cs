namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    
    /// <summary>
    /// This object is used to manage the global Managed Volume configuration
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalManagedVolumeConfig
    {
        /// <summary>
        /// The NFS readOnly export options.
        /// </summary>
        [JsonProperty("NFSReadOnlyExportOptions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string NFSReadOnlyExportOptions { get; set; }
    
        /// <summary>
        /// The NFS readWrite export options.
        /// </summary>
        [JsonProperty("NFSReadWriteExportOptions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string NFSReadWriteExportOptions { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupReadLockWaitMs is the interval in Milliseconds which
        ///             defines how long to wait while trying to obtain a read lock before emitting
        ///             one log.
        /// </summary>
        [JsonProperty("managedVolumeCleanupReadLockWaitMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupReadLockWaitMs { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupReadLockSleepMs is the interval in Milliseconds
        ///             which defines how long to sleep before retrying to obtain a read lock.
        /// </summary>
        [JsonProperty("managedVolumeCleanupReadLockSleepMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupReadLockSleepMs { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupWriteLockWaitMs is the interval in Milliseconds
        ///             which defines how long to wait while trying to obtain a write lock before
        ///             emitting one log.
        /// </summary>
        [JsonProperty("managedVolumeCleanupWriteLockWaitMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupWriteLockWaitMs { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupFrequencyInMinutes flag that is used to configure the
        ///             frequency of managed volume cleanup jobs.
        /// </summary>
        [JsonProperty("managedVolumeCleanupFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupJobInMemorySemShares flag that is used to configure
        ///             the weight of the on-demand - in memory based semaphores used for ensuring
        ///             that no more than X number of managed volume cleanup jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeCleanupJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupWriteLockSleepMs is the interval in Milliseconds
        ///             which defines how long to sleep before retrying to obtain a write lock.
        /// </summary>
        [JsonProperty("managedVolumeCleanupWriteLockSleepMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupWriteLockSleepMs { get; set; }
    
        /// <summary>
        /// The managedVolumeCleanupDiscoverTimeoutInMs defines how long to wait for a
        ///             managed volume cleanup job discovery call. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeCleanupDiscoverTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeCleanupDiscoverTimeoutInMs { get; set; }
    
        /// <summary>
        /// The number of threads used of destroying managed volumes.
        /// </summary>
        [JsonProperty("managedVolumeDestroyNumThreads", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeDestroyNumThreads { get; set; }
    
        /// <summary>
        /// The managedVolumeSnapshotJobRetries is the number of times a managed volume
        ///             snapshot job is retried. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeSnapshotJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotJobRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeSnapshotFrequencyInMinutes flag that is used to configure
        ///             the frequency of managed volume snapshot jobs. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeSnapshotFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotFrequencyInMinutes { get; set; }
    
        /// <summary>
        /// The managedVolumeExportJobInMemorySemShares flag is used to configure
        ///             the weight of  managed volume export jobs used for ensuring
        ///             that no more than X number of managed volume export jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeExportJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeExportJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeUnexportJobInMemorySemShares flag is used to configure
        ///             the weight of  managed volume unexport jobs used for ensuring
        ///             that no more than X number of managed volume unexport jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeUnexportJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeUnexportJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeRebaseJobInMemorySemShares flag is used to configure
        ///             the weight of  managed volume rebase jobs used for ensuring
        ///             that no more than X number of managed volume rebase jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeRebaseJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeRebaseJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeResizeJobInMemorySemShares flag is used to configure
        ///             the weight of  managed volume resize jobs used for ensuring
        ///             that no more than X number of managed volume resize jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeResizeJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeResizeJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeConcurrentPatchConversionsPerNode is the number of patch
        ///             conversions which can be in-progress at any given time on each
        ///             node in the cluster. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeConcurrentPatchConversionsPerNode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeConcurrentPatchConversionsPerNode { get; set; }
    
        /// <summary>
        /// The managedVolumePatchFileCompressionType is the patch file compression type.
        ///             lz4 or none are supported.
        /// </summary>
        [JsonProperty("managedVolumePatchFileCompressionType", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ManagedVolumePatchFileCompressionType { get; set; }
    
        /// <summary>
        /// The managedVolumePatchCreationStatusCheckPeriodMs is how frequently we poll
        ///             for status of an ongoing patch creation task.
        /// </summary>
        [JsonProperty("managedVolumePatchCreationStatusCheckPeriodMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumePatchCreationStatusCheckPeriodMs { get; set; }
    
        /// <summary>
        /// The managedVolumeMaxDiskSizeMb is the maximum size in MB for a managed volume
        ///             disk backing a managed volume channel. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMaxDiskSizeMb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaxDiskSizeMb { get; set; }
    
        /// <summary>
        /// The managedVolumeMinDiskSizeMb is the minimum size in MB for a managed volume
        ///             disk backing a managed volume channel. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMinDiskSizeMb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMinDiskSizeMb { get; set; }
    
        /// <summary>
        /// The managedVolumeMaxChannels is the maximum disks per managed volume channel.
        ///             Note that the disk size property for a managed volume channel determines how
        ///             the data is sharded across the channel's disks. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMaxChannels", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaxChannels { get; set; }
    
        /// <summary>
        /// The managedVolumeSdfsMountPath is the mount point for SDFS on the primary node
        ///             Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeSdfsMountPath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ManagedVolumeSdfsMountPath { get; set; }
    
        /// <summary>
        /// The managedVolumeMountPath is the base path where managed volumes are used
        ///             Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMountPath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ManagedVolumeMountPath { get; set; }
    
        /// <summary>
        /// The managedVolumeSnapshotAcquireTimeoutInSeconds is the time in seconds to
        ///             wait for snapshot acquire to Jarvis. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeSnapshotAcquireTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotAcquireTimeoutInSeconds { get; set; }
    
        /// <summary>
        /// The managedVolumeMaintainJobInMemorySemShares flag that is used to configure
        ///             the weight of the in memory background job emaphores used for ensuring
        ///             that no more than X number of managed volume maintain jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeMaintainJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaintainJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeMaintainJobIntervalInMinutes flag that controls
        ///             how often each node wakes up and starts health checks and reconciliations
        ///             for each managed volume.
        /// </summary>
        [JsonProperty("managedVolumeMaintainJobIntervalInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaintainJobIntervalInMinutes { get; set; }
    
        /// <summary>
        /// The managedVolumeResetJobInMemorySemShares flag is used to configure
        ///             the weight of  managed volume reset jobs used for ensuring
        ///             that no more than X number of managed volume reset jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeResetJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeResetJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeMaintainJobRetries is the number of times a managed volume
        ///             maintain job is retried. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMaintainJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaintainJobRetries { get; set; }
    
        /// <summary>
        /// Managed Volume Export job retry.
        /// </summary>
        [JsonProperty("managedVolumeExportJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeExportJobRetries { get; set; }
    
        /// <summary>
        /// Managed Volume Unexport job retry.
        /// </summary>
        [JsonProperty("managedVolumeUnexportJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeUnexportJobRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeResetJobRetries is the number of times a managed volume
        ///             reset job is retried. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeResetJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeResetJobRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeResizeJobRetries is the number of times a managed volume
        ///             resize job is retried. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeResizeJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeResizeJobRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeEndSnapshotMaxAttempts is the number of times an
        ///             end snapshot task is attempted. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeEndSnapshotMaxAttempts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeEndSnapshotMaxAttempts { get; set; }
    
        /// <summary>
        /// The managedVolumeStatePersistRetries is the number of times a managed volume
        ///             state persist is retried. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeStatePersistRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeStatePersistRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeConfigPersistRetries is the number of times a managed volume
        ///             config persist is retried account for race conditions. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeConfigPersistRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeConfigPersistRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeReportJobInMemorySemShares flag that is used to configure
        ///             the weight of the in memory background job used for ensuring
        ///             that no more than X number of managed volume report jobs can run
        ///             concurrently across the cluster.
        /// </summary>
        [JsonProperty("managedVolumeReportJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeReportJobInMemorySemShares { get; set; }
    
        /// <summary>
        /// The managedVolumeReportJobRetries is the number of times a managed volume
        ///             report job is retried. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeReportJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeReportJobRetries { get; set; }
    
        /// <summary>
        /// The managedVolumeReportJobIntervalInMinutes flag that controls
        ///             how often each node wakes up to start report jobs
        ///             for each managed volume - to wait for churn to die down.
        /// </summary>
        [JsonProperty("managedVolumeReportJobIntervalInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeReportJobIntervalInMinutes { get; set; }
    
        /// <summary>
        /// The managedVolumeMaxChannelsPerNode is the maximum managed volume channels
        ///             per node which can be open at any given time which includes primary and
        ///             secondary channels in each node. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMaxChannelsPerNode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaxChannelsPerNode { get; set; }
    
        /// <summary>
        /// The managedVolumeMaxChannelsPerManagedVolume is the maximum Managed Volume
        ///             channels per managed volume which can be open at any given time which
        ///             includes primary and secondary channels. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMaxChannelsPerManagedVolume", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaxChannelsPerManagedVolume { get; set; }
    
        /// <summary>
        /// The managedVolumeMaxSizePerChannelInGb is the maximum size in GB for any
        ///             managed volume channel. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeMaxSizePerChannelInGb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaxSizePerChannelInGb { get; set; }
    
        /// <summary>
        /// The MaxSizePerChannelInGb is the channel max size put into Sdfs mkchannel.
        /// </summary>
        [JsonProperty("MaxSizePerChannelInGb", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxSizePerChannelInGb { get; set; }
    
        /// <summary>
        /// The managedVolumeEnablePatchCache enable managed volume patch cache for file
        ///             comparison. Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeEnablePatchCache", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ManagedVolumeEnablePatchCache { get; set; }
    
        /// <summary>
        /// The managedVolumeIngestUseReedSolomon flag that is used to configure
        ///             the ingest for managed volume.
        /// </summary>
        [JsonProperty("managedVolumeIngestUseReedSolomon", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ManagedVolumeIngestUseReedSolomon { get; set; }
    
        /// <summary>
        /// The managedVolume ingest user facing io priority flag.
        /// </summary>
        [JsonProperty("managedVolumeIngestUserFacingIOPriority", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ManagedVolumeIngestUserFacingIOPriority { get; set; }
    
        /// <summary>
        /// The useFloatingIpForManagedVolume flag dictates if floating IP will be used
        ///             for managed volume.
        /// </summary>
        [JsonProperty("useFloatingIpForManagedVolume", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? UseFloatingIpForManagedVolume { get; set; }
    
        /// <summary>
        /// The enableFloatingIpFailover flag that is used to configure Managed Volume
        ///             Floating IP Failover on the cluster.
        /// </summary>
        [JsonProperty("enableFloatingIpFailover", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableFloatingIpFailover { get; set; }
    
        /// <summary>
        /// The sdfsServiceSocketTimeoutInMs defines how long to wait for SDFS service
        ///             response. Defaults are set in DB.
        /// </summary>
        [JsonProperty("sdfsServiceSocketTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SdfsServiceSocketTimeoutInMs { get; set; }
    
        /// <summary>
        /// The checkProcessUptimeTimeoutInSecs is the timeout for checking process uptimeseconds.
        /// </summary>
        [JsonProperty("checkProcessUptimeTimeoutInSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CheckProcessUptimeTimeoutInSecs { get; set; }
    
        /// <summary>
        /// The validateChannelsSocketTimeoutInMs is the timeout for validating channels.
        /// </summary>
        [JsonProperty("validateChannelsSocketTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ValidateChannelsSocketTimeoutInMs { get; set; }
    
        /// <summary>
        /// The validateChannelsTimeoutInSecs is the timeout for validating channels.
        /// </summary>
        [JsonProperty("validateChannelsTimeoutInSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ValidateChannelsTimeoutInSecs { get; set; }
    
        /// <summary>
        /// The managedVolumeNameLengthMax is the maximum length of managed volume
        ///             name.
        /// </summary>
        [JsonProperty("managedVolumeNameLengthMax", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeNameLengthMax { get; set; }
    
        /// <summary>
        /// The validateChannelsMaxAttempts is the max retries for validation.
        /// </summary>
        [JsonProperty("validateChannelsMaxAttempts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ValidateChannelsMaxAttempts { get; set; }
    
        /// <summary>
        /// The validateChannelsInitialBackOffInSecs is the initial backoff before
        ///             validation retries.
        /// </summary>
        [JsonProperty("validateChannelsInitialBackOffInSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ValidateChannelsInitialBackOffInSecs { get; set; }
    
        /// <summary>
        /// The managedVolumeWarnCapacityPercent represents the threshold in
        ///             percentage of percent capacity at which a management job's status will change from suceeded
        ///             to success_with_warning.
        /// </summary>
        [JsonProperty("managedVolumeWarnCapacityPercent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeWarnCapacityPercent { get; set; }
    
        /// <summary>
        /// The managedVolumeEnableWarnCapacityPercent flag that is used to configure
        ///             the enabling and disabling of success_with_warning states in managed volume
        ///             management jobs.
        /// </summary>
        [JsonProperty("managedVolumeEnableWarnCapacityPercent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeEnableWarnCapacityPercent { get; set; }
    
        /// <summary>
        /// Configures wait time for floating IP acquisition/ownership in create channel.
        /// </summary>
        [JsonProperty("managedVolumeFloatingIpAcquireTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeFloatingIpAcquireTimeoutInSeconds { get; set; }
    
        /// <summary>
        /// Configures the retry count to update the channel spec in mongo for an export job.
        /// </summary>
        [JsonProperty("managedVolumeExportChannelSpecPersistRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeExportChannelSpecPersistRetries { get; set; }
    
        /// <summary>
        /// Configures the number of retry per route while commiting an exported snapshot.
        /// </summary>
        [JsonProperty("managedVolumeSnapshotExportJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotExportJobRetries { get; set; }
    
        /// <summary>
        /// Configures the timeout in milliseconds for an export job and is multiplied by
        ///             managedVolumeSnapshotExportJobRetries to calculate total time to return failure.
        /// </summary>
        [JsonProperty("managedVolumeSnapshotExportInitialTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotExportInitialTimeoutInMs { get; set; }
    
        /// <summary>
        /// Configures the number of pending changed files in a snapshot session till
        ///             we auto rebase the Managed Volume.
        /// </summary>
        [JsonProperty("managedVolumeSnapshotRebaseThreshold", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotRebaseThreshold { get; set; }
    
        /// <summary>
        /// Configures the max queued snapshots allowed on a Managed Volume.
        /// </summary>
        [JsonProperty("managedVolumeMaxQueuedSnapshots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedVolumeMaxQueuedSnapshots { get; set; }
    
        /// <summary>
        /// Flag to signify if dedup is enabled.
        /// </summary>
        [JsonProperty("managedVolumeDedupEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ManagedVolumeDedupEnabled { get; set; }
    
        /// <summary>
        /// If any of the disks are BufferedIO and cannot be committed due to Snapshot
        ///             Export then set this flag to true to skip this.
        /// </summary>
        [JsonProperty("skipBufferedDisksForSnapshotExport", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? SkipBufferedDisksForSnapshotExport { get; set; }
    
        /// <summary>
        /// managedVolumeReadOnlyExt4Options defines the ext4 read-only mount options for managed volumes 
        ///             Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeReadOnlyExt4Options", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ManagedVolumeReadOnlyExt4Options { get; set; }
    
        /// <summary>
        /// managedVolumeReadWriteExt4Options defines the ext4 read-write mount options for managed volumes 
        ///             Defaults are set in DB.
        /// </summary>
        [JsonProperty("managedVolumeReadWriteExt4Options", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ManagedVolumeReadWriteExt4Options { get; set; }
    
    
        /// <returns>A json string representation of the object.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <returns>An instance of GlobalManagedVolumeConfig.</returns>
        public static GlobalManagedVolumeConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalManagedVolumeConfig>(data);
        }
    }
}
