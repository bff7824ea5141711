#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Supports the Java serialization format for entities stored in Cassandra and CDM. Java's serialVersionUID assists with serialization versioning when json is deserialized into Java objects.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalCerebroConfig 
    {
        /// <summary>
        /// Used to connect to agentservers. Default value is 1234.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("agentServerPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AgentServerPort { get; set; }

        /// <summary>
        /// Used to connect to agentservers. Default value is 1239.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("agentServerSecurePort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AgentServerSecurePort { get; set; }

        /// <summary>
        /// IP address for agentservers. Set to blank by default. If blank it will locally resovle the IP address.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("agentServerIp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AgentServerIp { get; set; }

        /// <summary>
        /// Private key. Any string that is 64 characters in length is acceptable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("clusterPrivateKey", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterPrivateKey { get; set; }

        /// <summary>
        /// Public key. Any string that is 64 characters in length is acceptable.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("clusterPublicCertificate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterPublicCertificate { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of either SendArchivalLocationStatistics or ReconnectArchiver Java tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalLocationReconnectJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalLocationReconnectJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java Bootstrap job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("auditJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuditJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for calculating Epheremal task.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("calculateEffectiveSlaJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CalculateEffectiveSlaJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for Cassandra Gargabe Collection (GC) tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cleanupDatabaseBackupJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanupDatabaseBackupJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java Event Cleanup job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cleanUpReferencesJobInMemoryShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanUpReferencesJobInMemoryShares { get; set; }

        /// <summary>
        /// Maximum allowed storage runway remaining in days , used by clusters to evaluate whether or not maintenance must be paused, depending on whether the cluster has been provisioned for that period of time. Beyond that threshold, further maintenance may be paused to enable adding more capacity (lower storage runway remaining), will be instantly honored on node startup. Also used by the CLI tools
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxStorageRunwayRemainingInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxStorageRunwayRemainingInDays { get; set; }

        /// <summary>
        /// The frequency at which Java Event Cleanup job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cleanUpReferencesFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CleanUpReferencesFrequencyInMinutes { get; set; }

        /// <summary>
        /// The frequency at which task of torching older snapshots after consolidation job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("consolidateOnCloudJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ConsolidateOnCloudJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// he frequency at which Create Cloud Image Job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("createCloudImageJobFrequencyInMins", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CreateCloudImageJobFrequencyInMins { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for execution of Create Cloud Image Tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("createCloudImageJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CreateCloudImageJobInMemorySemShares { get; set; }

        /// <summary>
        /// The cluster-wide number of concurrent backup jobs we allow under VM-level throttling.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("throttleMaxRefCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottleMaxRefCount { get; set; }

        /// <summary>
        /// The cluster-wide number of concurrent backup jobs we allow under ESX-level throttling. Ignored if value is less than 1.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("throttlePhysicalHostMaxRefCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottlePhysicalHostMaxRefCount { get; set; }

        /// <summary>
        /// The default number of skyframe objects that are fetched in each RPC call to skyframe for paginated APIs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultPageSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DefaultPageSize { get; set; }

        /// <summary>
        /// The default number of ids that are fetched in a batch for multiget APIs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultMultigetSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DefaultMultigetSize { get; set; }

        /// <summary>
        /// The default time (in seconds) to sleep between retries when lacking resources, such as semaphore-shares, for the Java task
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultSleepForSemaphoreInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DefaultSleepForSemaphoreInSeconds { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing DeleteCorruptSnapshotTask tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleteCorruptSnapshotsJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteCorruptSnapshotsJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing DeleteReplicationSourceTask tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleteReplicationSourceJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteReplicationSourceJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing DeleteVcenterJob instances.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("deleteVcenterJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteVcenterJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing restore tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("restoreFileJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RestoreFileJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing fileset restore tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("filesetRestoreFileJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetRestoreFileJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing storage array snapshot-restore tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storageArrayRestoreFileJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StorageArrayRestoreFileJobInMemorySemShares { get; set; }

        /// <summary>
        /// Flag for controlling use of  disk-space semaphore for disk tenancy filtering.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableDiskSpaceSemaphore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableDiskSpaceSemaphore { get; set; }

        /// <summary>
        /// Flag for enabling the feature that allows the most recent on-demand snapshot to be expired earlier than the most recent repeating-SLA snapshot.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("allowExpirationOfMostRecentOnDemandSnapshotWithPolicy", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowExpirationOfMostRecentOnDemandSnapshotWithPolicy { get; set; }

        /// <summary>
        /// The proportion of the totals records that are to be used from the sample as computed by calculateBootstrapSize().
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotIntegritySamplingRatio", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? SnapshotIntegritySamplingRatio { get; set; }

        /// <summary>
        /// The frequency at which expired snapshots are deleted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("expireJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExpireJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing export tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("exportJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExportJobInMemorySemShares { get; set; }

        /// <summary>
        /// The maximum number of attempts for reference operations.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("referenceOpMaxAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReferenceOpMaxAttempts { get; set; }

        /// <summary>
        /// How much initial back off range to use if the Metadata RPC encounters a conflict.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("referenceOpBackOffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReferenceOpBackOffInMs { get; set; }

        /// <summary>
        /// The number of times an archival job connects delegation job will retry updates to skyframe if it encounters with a conflict. This is extra large since there are many retries and this operation is the bottleneck to update all the snapshots for jobs that are scheduled after the archival location was deleted, thus redundant from the user's perspective. However in the backend, there may be more of such jobs than frontend maximum, so we allow more number of tries to not miss any jobs being deleted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalConnectJobUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalConnectJobUpdateRetries { get; set; }

        /// <summary>
        /// The number of times an archival job pause job will retry updates to skyframe if it encounters with a conflict
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalPauseJobUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalPauseJobUpdateRetries { get; set; }

        /// <summary>
        /// The number of times an archival job promote job will retry updates to skyframe if it encounters with a conflict
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalPromoteJobUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalPromoteJobUpdateRetries { get; set; }

        /// <summary>
        /// The number of times an archival job resume job will retry updates to skyframe if it encounters with a conflict
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalResumeJobUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalResumeJobUpdateRetries { get; set; }

        /// <summary>
        /// The number of times an archival job refresh job will retry updates to skyframe if it encounters with a conflict
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalRefreshJobUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalRefreshJobUpdateRetries { get; set; }

        /// <summary>
        /// The number of times an archival job delete job will retry updates to skyframe if it encounters with a conflict. This is extra large since there are many retries and this operation is the bottleneck to update all the snapshots for jobs that are scheduled after the archival location was deleted, thus redundant from the user's perspective. However in the backend, there may be more of such jobs than frontend maximum, so we allow more number of tries to not miss any jobs being deleted.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalDeleteJobUpdateRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalDeleteJobUpdateRetries { get; set; }

        /// <summary>
        /// The number of times an recover archived metadata job will retry updates to skyframe if it encounters with a conflict
        /// </summary>
        [Newtonsoft.Json.JsonProperty("recoverArchivedMetadataJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RecoverArchivedMetadataJobRetries { get; set; }

        /// <summary>
        /// The frequency at which fingerprints are computed/updated in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("fingerprintFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FingerprintFrequencyInMinutes { get; set; }

        /// <summary>
        /// The frequency at which Frequent Stats Updater Job is executed, in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("frequentStatsUpdaterFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FrequentStatsUpdaterFrequencyInMinutes { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Frequent Stats Updater Job Tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("frequentStatsUpdaterJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FrequentStatsUpdaterJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java GC job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gcJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GcJobInMemorySemShares { get; set; }

        /// <summary>
        /// If this flag is set to true, backups that are scheduled to run at the same time within 60 seconds as already running backup jobs would queue up to be run when one of the running backup jobs are completed
        /// </summary>
        [Newtonsoft.Json.JsonProperty("shouldThrottleBackupJobs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldThrottleBackupJobs { get; set; }

        /// <summary>
        /// This is the delta in minute after which the next throttled vm will start.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("backupThrottlingDelayInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BackupThrottlingDelayInMinutes { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for execution of Prune Tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pruneJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PruneJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted to concurrently execute HandleCorruptSnapshotTask tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("handleCorruptSnapshotsJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HandleCorruptSnapshotsJobInMemorySemShares { get; set; }

        /// <summary>
        /// The frequency at which Frequent stats updater taks is executed, in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("infrequentStatsUpdaterFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InfrequentStatsUpdaterFrequencyInMinutes { get; set; }

        /// <summary>
        /// Timeout for infrequent stats updater
        /// </summary>
        [Newtonsoft.Json.JsonProperty("infrequentStatsUpdateTimeoutInMins", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InfrequentStatsUpdateTimeoutInMins { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of either Frequent Stats Updater Tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("infrequentStatsUpdaterJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InfrequentStatsUpdaterJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java JobMaintainer job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobMaintainerJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobMaintainerJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for execution of Lite Refresh job Tasks
        /// </summary>
        [Newtonsoft.Json.JsonProperty("liteRefreshJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LiteRefreshJobInMemorySemShares { get; set; }

        /// <summary>
        /// How often lite refresh job should be kick started on all the nodes to keep mapping in-sync.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("liteRefreshJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LiteRefreshJobIntervalInMinutes { get; set; }

        /// <summary>
        /// Whether log upload job should be enabled or not.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logUploadEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? LogUploadEnabled { get; set; }

        /// <summary>
        /// How often log uploader job should run to update the status of capability check on the cluster.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logUploaderFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogUploaderFrequencyInMinutes { get; set; }

        /// <summary>
        /// Value of flag controlling the number of semaphore shares allocated to Log Uploader Jobs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("logUploaderJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogUploaderJobInMemorySemShares { get; set; }

        /// <summary>
        /// How often metadata maintenance job should run.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("metadataMaintenanceJobFrequency", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MetadataMaintenanceJobFrequency { get; set; }

        /// <summary>
        /// How many semaphore shares to allocate to metadata maintenance job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("metadataMaintenanceJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MetadataMaintenanceJobInMemorySemShares { get; set; }

        /// <summary>
        /// Number of times MSSQL log download should be retried
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mssqlLogDownloadMaxAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlLogDownloadMaxAttempts { get; set; }

        /// <summary>
        /// Buffer to be used for take snapshot size estimation.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mssqlTakeSnapshotSizeEstimationBuffer", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MssqlTakeSnapshotSizeEstimationBuffer { get; set; }

        /// <summary>
        /// Frequency in minutes with which refresh mount shares job should run to keep cache in sync.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshMountSharesJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshMountSharesJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java JobMaintainer job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshMountSharesJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshMountSharesJobInMemorySemShares { get; set; }

        /// <summary>
        /// the frequency at which esx address res jobs should be kicked off.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("esxAddrResolvJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EsxAddrResolvJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// The frequency at which backup query jobs are kicked off.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleBackupQueryFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleBackupQueryFrequencyInMinutes { get; set; }

        /// <summary>
        /// The frequency at which backup cleanup jobs are kicked off.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("oracleBackupCleanupFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleBackupCleanupFrequencyInMinutes { get; set; }

        /// <summary>
        /// The default timeout (in minutes) to wait before giving up and timing out a device/slave.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("periodicUpdateDefaultTimeoutInMins", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PeriodicUpdateDefaultTimeoutInMins { get; set; }

        /// <summary>
        /// The default timeout (in minutes) to timeout periodic update in case it cant find any in-progress backup job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("periodicUpdateAbortTimeoutInMins", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PeriodicUpdateAbortTimeoutInMins { get; set; }

        /// <summary>
        /// Chance (in percentage) we pull replicate the integrity-set of <tt>ReplicationSourceSnappable</tt>.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pullReplicateIntegrityProbability", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicateIntegrityProbability { get; set; }

        /// <summary>
        /// The interval (in minutes) at which pull-replication MSSQL log job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pullMssqlLogReplicateJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullMssqlLogReplicateJobIntervalInMinutes { get; set; }

        /// <summary>
        /// Maximum number of retries we allow to pull closed snapshot in the replication chain.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pullReplicateCloseSnappableNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicateCloseSnappableNumRetries { get; set; }

        /// <summary>
        /// The maximum upper bound of the replication catch-up window. All "OnDemand" instances within this window will be considered for replication to be caught-up to this target if their 'createdAt' timestamp is at least as big as this big.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maximumReplicationCatchupBoundInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaximumReplicationCatchupBoundInDays { get; set; }

        /// <summary>
        /// The minimum upper bound of the replication catch-up window. Any one replication pull target limits the "Recoved-Up-To" mark to be this far. All "OnDemand" instances within this window will be considered for replication.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minimumReplicationLagAllowedInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinimumReplicationLagAllowedInDays { get; set; }

        /// <summary>
        /// Fraction of the lagged time that can be skipped when catching up replication. Must be between 0 and 1. One means all lagged time can be skipped, zero means none of the lagged time would be skipped.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("laggedTimeToSkipFraction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? LaggedTimeToSkipFraction { get; set; }

        /// <summary>
        /// The interval (in minutes) at which mssql log upload job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mssqlLogUploadJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlLogUploadJobIntervalInMinutes { get; set; }

        /// <summary>
        /// The maximum number of logs that can be uploaded in an upload job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mssqlLogUploadJobMaxLogsToUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlLogUploadJobMaxLogsToUpload { get; set; }

        /// <summary>
        /// The frequency at which each cluster pulls closed <tt>ReplicationSourceSnappable</tt> from the cluster designated-as-source.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pullReplicatePollPeriodMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicatePollPeriodMinutes { get; set; }

        /// <summary>
        /// Pull-replication job delay range, will add this much jitter for each job instance.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("pullReplicateJobDelayRangeSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicateJobDelayRangeSeconds { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for execution of DB backup-query tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("queryDatabaseBackupJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? QueryDatabaseBackupJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of recover archived metadata job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("recoverArchivedMetadataJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RecoverArchivedMetadataJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrently executing Java RefreshAuthDomain job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshAuthDomainJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshAuthDomainJobInMemorySemShares { get; set; }

        /// <summary>
        /// The frequency (in minutes) at which Java RefreshAuthDomain job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshAuthDomainJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshAuthDomainJobIntervalInMinutes { get; set; }

        /// <summary>
        /// Number of retries for the Java RefreshAuthDomain job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshAuthDomainJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshAuthDomainJobRetries { get; set; }

        /// <summary>
        /// Max Number of Retries for SCVMM full refresh job 
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshHypervScvmmNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshHypervScvmmNumRetries { get; set; }

        /// <summary>
        /// Max number of retries for host refresh job
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshHostNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshHostNumRetries { get; set; }

        /// <summary>
        /// Number of retries for refresh job on individual source cluster
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshNumRetries { get; set; }

        /// <summary>
        /// Number of JVM-global semaphore-shares that can be granted for concurrently executing refresh Host job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshHostJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshHostJobInMemorySemShares { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of either RefreshCachedObjectsCacheJob job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshJobInMemorySemShares { get; set; }

        /// <summary>
        /// The frequency at which cached objects are refreshed, in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshCachedObjectsFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshCachedObjectsFrequencyInMinutes { get; set; }

        /// <summary>
        /// The frequency at which SCVMM Servers are refreshed, in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshHypervScvmmJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshHypervScvmmJobIntervalInMinutes { get; set; }

        /// <summary>
        /// How much time to wait before refreshing a host.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshHostJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshHostJobIntervalInMinutes { get; set; }

        /// <summary>
        /// How much time to wait before starting a different round of query.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("refreshJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshJobIntervalInMinutes { get; set; }

        /// <summary>
        /// Time between successive alert checks for ESX CBT blacklisting in millis
        /// </summary>
        [Newtonsoft.Json.JsonProperty("esxCbtBlacklistAlertIntervalInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EsxCbtBlacklistAlertIntervalInMs { get; set; }

        /// <summary>
        /// How often to trigger a remote snapshot refresh
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteSnapshotRefreshPeriodMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteSnapshotRefreshPeriodMinutes { get; set; }

        /// <summary>
        /// The max number of retries for a remote snapshot refresh call
        /// </summary>
        [Newtonsoft.Json.JsonProperty("remoteSnapshotRefreshRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteSnapshotRefreshRetryAttempts { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of remove vmware snapshot issues job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("removeVmwareSnapshotIssuesJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoveVmwareSnapshotIssuesJobInMemorySemShares { get; set; }

        /// <summary>
        /// The frequency at which NDO snapshots are tested for integrity.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotIntegrityJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotIntegrityJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java Snapshot Integrity job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotIntegrityJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotIntegrityJobInMemorySemShares { get; set; }

        /// <summary>
        /// A snapshot is considered stale if there is a longer duration than this amount between the time it was last garbage collected and the current time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotIntegrityMinSnapshotPeriodInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotIntegrityMinSnapshotPeriodInMinutes { get; set; }

        /// <summary>
        /// How much initial back off range to use if the vCenter/CDM RPC encounters a conflict.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotInitialRangeForBackOffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotInitialRangeForBackOffInMs { get; set; }

        /// <summary>
        /// The maximum number of attempts for ndo to take snapshots if its switches to turtle mode multiple times.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotMaxRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotMaxRetryAttempts { get; set; }

        /// <summary>
        /// We take snapshot within +/- this much time of the fuzzy start-time.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotEarlyAllowanceInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotEarlyAllowanceInMinutes { get; set; }

        /// <summary>
        /// How much initial back off range to use of the snappable group op encounter a conflict.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappableGroupInitialRangeForBackOffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnappableGroupInitialRangeForBackOffInMs { get; set; }

        /// <summary>
        /// The maximum number of attempts for updates on Zookeeper using vmware snapshot job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappableGroupMaxRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnappableGroupMaxRetryAttempts { get; set; }

        /// <summary>
        /// How often we kick off the Java maintenance job that keeps tabs on a source cluster's snapshot garbage collection vis-a-vis our replica management.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceClusterRefreshJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SourceClusterRefreshJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of either SourceClusterRefreshJob job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceClusterRefreshJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SourceClusterRefreshJobInMemorySemShares { get; set; }

        /// <summary>
        /// How many replication source instances we track at once.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sourceClusterRefreshSnappableBatchSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SourceClusterRefreshSnappableBatchSize { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for the execution of CollectStatTask jobs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("statCollectorJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StatCollectorJobInMemorySemShares { get; set; }

        /// <summary>
        /// Flag that prevents the cluster from imaging if file stores cannot be mounted successfully.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("failOnMountBootupFailure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FailOnMountBootupFailure { get; set; }

        /// <summary>
        /// Flag that prevents the cluster from imaging if file stores cannot be mounted successfully.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("failOnExportBootupFailure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FailOnExportBootupFailure { get; set; }

        /// <summary>
        /// The frequency at which NDO uploads are executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("uploadJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// The frequency at which Snappable Index Upload Jobs are executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("uploadIndexJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadIndexJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// Time window (in minutes) for which we allow the ARCHIVED_INDEXABLE_SNAPSHOT notifications to remain in the cluster, to enable the VOD retain operation to succeed before the archived-indexable-snapshot is expired.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivedIndexableSnapshotExpiryThresholdInMins", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivedIndexableSnapshotExpiryThresholdInMins { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Verify Sla Tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("verifySlaJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VerifySlaJobInMemorySemShares { get; set; }

        /// <summary>
        /// The frequency at which Verify Sla Job is executed.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("verifySlaJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VerifySlaJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// Ratio of total number of days an SLA has to be violated, to the total duration, before Rubrik cluster reports it back.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("acceptableThresholdViolation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? AcceptableThresholdViolation { get; set; }

        /// <summary>
        /// Time (in hours) after backup is started to check for backup violation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("firstSnapshotViolationThresholdInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FirstSnapshotViolationThresholdInHours { get; set; }

        /// <summary>
        /// Threshold window (in minutes) for which we allow the SLA filter to support frequency below 24 hours.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("minimumAcceptableSlaThresholdInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinimumAcceptableSlaThresholdInMinutes { get; set; }

        /// <summary>
        /// Threshold window (in days) for which we allow the SLA filter to support frequency beyond 24 hours.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maximumAcceptableSlaThresholdInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaximumAcceptableSlaThresholdInDays { get; set; }

        /// <summary>
        /// For jobs which require no known disk space, use this value to decide the minimum space to reserve by the semaphore
        /// </summary>
        [Newtonsoft.Json.JsonProperty("diskSpaceSemaphoreMinSizeInGb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DiskSpaceSemaphoreMinSizeInGb { get; set; }

        /// <summary>
        /// chunk GB to aquire or release.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("diskSpaceSemaphoreChunkSizeInGb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DiskSpaceSemaphoreChunkSizeInGb { get; set; }

        /// <summary>
        /// The maximum number of attempts for distributed semaphore updates on Zookeeper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distributedSemaphoreMaxRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistributedSemaphoreMaxRetryAttempts { get; set; }

        /// <summary>
        /// InitialRangeForBackOffInMs Distributed semaphore update on Zookeeper
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distributedSemaphoreInitialRangeForBackOffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistributedSemaphoreInitialRangeForBackOffInMs { get; set; }

        /// <summary>
        /// MaxSleepForRetryInMs for Distributed semaphore updates on Zookeeper.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distributedSemaphoreMaxSleepForRetryInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistributedSemaphoreMaxSleepForRetryInMs { get; set; }

        /// <summary>
        /// Old events will be removed automatically once they are older than this value (in days).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eventsTTLInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EventsTTLInDays { get; set; }

        /// <summary>
        /// Old notifications will be removed automatically once they are older than this value (in days).
        /// </summary>
        [Newtonsoft.Json.JsonProperty("notificationsTTLInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NotificationsTTLInDays { get; set; }

        /// <summary>
        /// The NodeJobMaintainer is a service running on a node which can run Mandatory per node jobs like TriggerCrashReporter, RefreshObjectLimit etc.. This flag allows it to limit the concurrency.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("perNodeJobMaintainerJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PerNodeJobMaintainerJobInMemorySemShares { get; set; }

        /// <summary>
        /// Flag for controlling use of reading/writing-streams semaphore.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableDiskStreamSemaphore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableDiskStreamSemaphore { get; set; }

        /// <summary>
        /// Connecting jobs in json serialized format as understood by Archive Manager JSON layer.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archivalConnectingJobsSerializedList", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ArchivalConnectingJobsSerializedList { get; set; }

        /// <summary>
        /// The (data-size dependent) minimum # of concurrent streams we allow for archive/encrypted store.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("diskStreamSemaphoreMinSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DiskStreamSemaphoreMinSize { get; set; }

        /// <summary>
        /// The (data-size dependent) scaling we apply for # of concurrent streams we allow for archive/encrypted store.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("diskStreamSemaphoreChunkSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DiskStreamSemaphoreChunkSize { get; set; }

        /// <summary>
        /// The number of concurrent disk-streams (per-HDD) we deem reasonable before throughput degrades.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("diskStreamSemaphoreStreamsPerDisk", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? DiskStreamSemaphoreStreamsPerDisk { get; set; }

        /// <summary>
        /// Whichever of 'streams-per-disk' * #-disks-in-both-archive-and-primary-stores and ('diskStreamSemaphoreMinSize' + total size / 'diskStreamSemaphoreChunkSize') comes bigger will be the limit on the number of concurrent disk streams.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("diskStreamSemaphoreScaleFactor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DiskStreamSemaphoreScaleFactor { get; set; }

        /// <summary>
        /// MaxRandomSleepBetweenPointQueries, in ms, to be used while querying large number of objects using point queries
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxRandomSleepBetweenPointQueriesInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxRandomSleepBetweenPointQueriesInMs { get; set; }

        /// <summary>
        /// If this flag is enabled, always force a new full snapshot to be taken.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("alwaysForceFullSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AlwaysForceFullSnapshot { get; set; }

        /// <summary>
        /// If Vmware file extent is greater than this threshold, we force operations. Measured in Gigabyte.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ingestVmToDiskThresholdInGb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IngestVmToDiskThresholdInGb { get; set; }

        /// <summary>
        /// The maximum number of attempts for snapshot operations
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotAtomicOpMaxAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotAtomicOpMaxAttempts { get; set; }

        /// <summary>
        /// The maximum time(in ms) to wait before updating a batch of virtual-machine snappables
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotAtomicOpInitialSleepInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotAtomicOpInitialSleepInMs { get; set; }

        /// <summary>
        /// The maximum time(in ms) to wait before updating a batch of virtual-machine snappables
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxRandomSleepBetweenVirtualMachinePointQueriesMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxRandomSleepBetweenVirtualMachinePointQueriesMs { get; set; }

        /// <summary>
        /// MaxRandomSleepBetweenPagesInMs, in ms, to be used while querying list of objects
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxRandomSleepBetweenPagesInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxRandomSleepBetweenPagesInMs { get; set; }

        /// <summary>
        /// The Blob-store prefix-path in snapshot-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("blobStorePrefixPathInSdSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlobStorePrefixPathInSdSnapshot { get; set; }

        /// <summary>
        /// The Blob-store prefix-path in scratch-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("blobStorePrefixPathInSdScratch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BlobStorePrefixPathInSdScratch { get; set; }

        /// <summary>
        /// The snappable-depot prefixpath in snapshot-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappablePrefixPathInSdSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SnappablePrefixPathInSdSnapshot { get; set; }

        /// <summary>
        /// The snappable-depot prefix-path in scratch-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappablePrefixPathInSdScratch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SnappablePrefixPathInSdScratch { get; set; }

        /// <summary>
        /// The event-artifacts prefix-path in snapshot-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eventArtifactsPrefixPathInSdSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EventArtifactsPrefixPathInSdSnapshot { get; set; }

        /// <summary>
        /// The Blob-store prefix-path in scratch-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("boltPrefixPathInSdScratch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BoltPrefixPathInSdScratch { get; set; }

        /// <summary>
        /// The download-directory prefix-path in scratch-hierarchy SD.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("downloadDirPrefixPathInSdScratch", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DownloadDirPrefixPathInSdScratch { get; set; }

        /// <summary>
        /// The retention (in days) for Event Artifacts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eventArtifactsRetentionInDays", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EventArtifactsRetentionInDays { get; set; }

        /// <summary>
        /// How often we clean-up Event Artifacts.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("eventArtifactsGcFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EventArtifactsGcFrequencyInMinutes { get; set; }

        /// <summary>
        /// If set, this should be a comma-separated list of store-path-prefixes we'd like to strip from the merged spec read from the blobstore.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mergedSpecPrefixStrip", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MergedSpecPrefixStrip { get; set; }

        /// <summary>
        /// After initiating a sendRequest via the socket, the time to wait before timing out an operation. By setting this to -1 we can simulate a request that takes forever to return. This value typically should be around ten minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("defaultThriftSocketRequestTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DefaultThriftSocketRequestTimeoutInMs { get; set; }

        /// <summary>
        /// The maximum number of attempts for Snappable updates
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappableMaxRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnappableMaxRetryAttempts { get; set; }

        /// <summary>
        /// How much initial back off range to use if the Vmware Snappable RPC encounters a conflict.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snappableInitialRangeForBackOffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnappableInitialRangeForBackOffInMs { get; set; }

        /// <summary>
        /// The maximum number of attempts for updates on Zookeeper using vmware snapshot job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vmwareSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VmwareSnapshotJobRetries { get; set; }

        /// <summary>
        /// The maximum number of attempts for updates on Zookeeper using hyperv snapshot job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hypervSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HypervSnapshotJobRetries { get; set; }

        /// <summary>
        /// If this flag is set to true, clone vm job disables network on the newly cloned virtual machines. Be default, this is true.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("disableNetworkOnClonedVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DisableNetworkOnClonedVm { get; set; }

        /// <summary>
        /// The maximum number of attempts for updates on Zookeeper using storage array snapshot job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("storageArraySnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StorageArraySnapshotJobRetries { get; set; }

        /// <summary>
        /// The maximum number of attempts for updates on Zookeeper using fileset snapshot job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("filesetSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetSnapshotJobRetries { get; set; }

        /// <summary>
        /// The maximum number of attempts for updates on Zookeeper using MSSQL snapshot job.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mssqlSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlSnapshotJobRetries { get; set; }

        /// <summary>
        /// The maximum acceptable staleness, in minutes, that some self-refreshing in-memory caches will implicitly tolerate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("selfRefreshingInMemoryCacheMaxAcceptableStalenessInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SelfRefreshingInMemoryCacheMaxAcceptableStalenessInMinutes { get; set; }

        /// <summary>
        /// The maximum log blob chain length for restore (minus 2) including the full blob and the incremental blob.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maximumDbLogBlobChainLength", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaximumDbLogBlobChainLength { get; set; }

        /// <summary>
        /// The retry count for Google pinfile/chunk download retry in case the Google site only server partial range contents.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("chunkDownloadRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChunkDownloadRetryCount { get; set; }

        /// <summary>
        /// The backoff initial range in milliseconds to be applied in Google pin-file downloads in case of retry.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("chunkDownloadBackoffInitialRangeInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChunkDownloadBackoffInitialRangeInMs { get; set; }

        /// <summary>
        /// Thread count for the memoized metadata from blob-store
        /// </summary>
        [Newtonsoft.Json.JsonProperty("memoizedMetadataThreadCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MemoizedMetadataThreadCount { get; set; }

        /// <summary>
        /// Maximum duration to wait for immutable directory creation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxSleepForImmutableDirectoryCreationInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxSleepForImmutableDirectoryCreationInMs { get; set; }

        /// <summary>
        /// The number of JVM-global semaphore-shares that can be granted for concurrent execution of Java Cassandra Repair job tasks.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cassandraRepairJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraRepairJobInMemorySemShares { get; set; }

        /// <summary>
        /// The frequency at which Cassandra repair is kicked off.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cassandraRepairJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraRepairJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// To enable injecting CbtInvalidationLogNotFoundException
        /// </summary>
        [Newtonsoft.Json.JsonProperty("injectCbtCorruptionException", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? InjectCbtCorruptionException { get; set; }

        /// <summary>
        /// Max fraction of job interval to wait for job query backlog to ensure jobs are not queued up back-to-back
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobIntervalToleranceFactor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobIntervalToleranceFactor { get; set; }

        /// <summary>
        /// The frequency at which cassandra backups are kicked off in minutes.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("cassandraBackupJobPeriodMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CassandraBackupJobPeriodMinutes { get; set; }

        /// <summary>
        /// Timeout value for NFC transfer protocol in seconds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("increasedNfcTimeoutSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IncreasedNfcTimeoutSeconds { get; set; }

        /// <summary>
        /// If this flag is set, snapshot is corrupted when the BlobStore integrity check fails.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("corruptBlobstoreChainOnIntegrityFailure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CorruptBlobstoreChainOnIntegrityFailure { get; set; }

        /// <summary>
        /// Num retries for file channel transfers
        /// </summary>
        [Newtonsoft.Json.JsonProperty("numFileChannelTransferRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumFileChannelTransferRetries { get; set; }

        /// <summary>
        /// smb supported options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("smbSupportedOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmbSupportedOptions { get; set; }

        /// <summary>
        /// smb default options.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("smbDefaultOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SmbDefaultOptions { get; set; }

        /// <summary>
        /// Timeout value for SDFS service requests in milliseconds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sdfsServiceSocketTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SdfsServiceSocketTimeoutInMs { get; set; }

        /// <summary>
        /// Timeout value for Agent Server requests in milliseconds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("agentServerSocketTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AgentServerSocketTimeoutInMs { get; set; }

        /// <summary>
        /// if this flag enabled and we can't handle vmdk due tuo size, we do full to mitigate.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableForceFullDuetoBigVmdk", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableForceFullDuetoBigVmdk { get; set; }

        /// <summary>
        /// Adds delay before creating immutable file that is created during SDFS patchfile creation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sdfsPatchFIleCreationDelayInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SdfsPatchFIleCreationDelayInMs { get; set; }

        /// <summary>
        /// Wait before deleting jobs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gracePeriodToDeleteJobInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GracePeriodToDeleteJobInMs { get; set; }

        /// <summary>
        /// ConflictHandlerOpRetries for conflict handling op
        /// </summary>
        [Newtonsoft.Json.JsonProperty("conflictHandlerOpRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ConflictHandlerOpRetries { get; set; }

        /// <summary>
        /// The threshold is used for product to determine when to send notification for storage threshold.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("systemStorageNotificationThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemStorageNotificationThreshold { get; set; }

        /// <summary>
        /// Frequency of sending notification once threshold is met.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("systemStorageNotificationResendThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemStorageNotificationResendThreshold { get; set; }

        /// <summary>
        /// Time period to decide when to send notification if current storage usage is lower than the threshold we sent last time plus threshold window.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("systemStorageNotificationResendTimePeriodInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemStorageNotificationResendTimePeriodInMinutes { get; set; }

        /// <summary>
        /// Frequency of checking and sending notification once threshold is met.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("systemStorageThresholdNotificationReset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemStorageThresholdNotificationReset { get; set; }

        /// <summary>
        /// Enable/Disable sending SystemFreeSpaceBelowThreshold Notification and Event
        /// </summary>
        [Newtonsoft.Json.JsonProperty("systemStorageNotificationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SystemStorageNotificationEnabled { get; set; }

        /// <summary>
        /// How many retries to allow if we are having trouble locating a valid delegation job for a replication-partner.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("replicationDelegationRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReplicationDelegationRetries { get; set; }

        /// <summary>
        /// In case of no valid replication-delegation job discovered, the delay (in ms) we should introduce before retrying discovery.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("replicationDelegationDelayInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReplicationDelegationDelayInMs { get; set; }

        /// <summary>
        /// Flag to indicate whether replication job deletion can still happen under a delegation-failure scenario.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("allowReplicationJobPruneWithoutDelegation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowReplicationJobPruneWithoutDelegation { get; set; }

        /// <summary>
        /// Value of flag controlling the number of semaphore shares allocated to gc vm/instance images on public cloud
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gcPublicCloudImageAndInstanceJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GcPublicCloudImageAndInstanceJobInMemorySemShares { get; set; }

        /// <summary>
        /// How often gc public cloud image and instance job will be scheduled
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gcPublicCloudImageAndInstanceJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GcPublicCloudImageAndInstanceJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// throttle Different Event Delay Seconds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("throttleDifferentEventDelaySeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottleDifferentEventDelaySeconds { get; set; }

        /// <summary>
        /// Maximum amount of time from the starting of the fuzzy start time that a fuzzy snapshot can be taken.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("earlySnapshotAllowancePercentage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EarlySnapshotAllowancePercentage { get; set; }

        /// <summary>
        /// Interval duration(ms) after which the self-refrsehing managed hierarchy cache invalidates itself and refetches the new managed hierarchy map from Compute Service.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("managedHierarchyCacheRefreshInterval", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ManagedHierarchyCacheRefreshInterval { get; set; }

        /// <summary>
        /// Enable job-framework mechanisms to constantly emit information-rich events during every single phase of every single task of every job of every node.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableDetailedJobTaskLogging", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableDetailedJobTaskLogging { get; set; }

        /// <summary>
        /// The duration(ms) between the polling interval.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("distributedBarrierPollingIntervalInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistributedBarrierPollingIntervalInMillis { get; set; }

        /// <summary>
        /// Max Events in a given EventSeries.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxEventsInEventSeries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxEventsInEventSeries { get; set; }

        /// <summary>
        /// JobConfigSaveMaxRetries
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobConfigSaveMaxRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobConfigSaveMaxRetries { get; set; }

        /// <summary>
        /// How many hours after the SLA breaches the RPO, till the point the SLA is considered helpless.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maximumPossibleSlaToleranceInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaximumPossibleSlaToleranceInHours { get; set; }

        /// <summary>
        /// Number of valid paths to compare against a fingerprint
        /// </summary>
        [Newtonsoft.Json.JsonProperty("sampleFingerprintCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SampleFingerprintCount { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GlobalCerebroConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalCerebroConfig>(data);
        }
    }
}
