namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// Configuration parameters for cerebro service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalCerebroConfig
    {
        [Newtonsoft.Json.JsonProperty("createVmwareSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CreateVmwareSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("maxConcurrentIngestsPerVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxConcurrentIngestsPerVm { get; set; }

        [Newtonsoft.Json.JsonProperty("maxConcurrentIngestsPerDb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxConcurrentIngestsPerDb { get; set; }

        [Newtonsoft.Json.JsonProperty("expireJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExpireJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("mountJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MountJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("unmountJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnmountJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("pullMssqlLogReplicateJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullMssqlLogReplicateJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("pullReplicateJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicateJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("pullReplicateRequestsPerNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PullReplicateRequestsPerNode { get; set; }

        [Newtonsoft.Json.JsonProperty("refreshRemoteSnapshotsInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshRemoteSnapshotsInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("managedVolumeSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ManagedVolumeSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadIndexJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadIndexJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("snappableIndexJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnappableIndexJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("analyzeSnappableJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AnalyzeSnappableJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("unlinkSnappableJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnlinkSnappableJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("filesetSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("mssqlSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("volumeGroupSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VolumeGroupSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("vcdVappSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdVappSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("storageArraySnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StorageArraySnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("hypervSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HypervSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("hypervScvmmRefreshJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HypervScvmmRefreshJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("hypervScvmmDeleteJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HypervScvmmDeleteJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("hypervServerRefreshJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? HypervServerRefreshJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("oracleDbSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleDbSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("oracleDbRestoreJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OracleDbRestoreJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("deleteHostJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteHostJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("remoteClusterServiceMinWorkerThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteClusterServiceMinWorkerThreads { get; set; }

        [Newtonsoft.Json.JsonProperty("filesetMaxParallelCopyStreamsPerSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaxParallelCopyStreamsPerSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("filesetMaxParallelFetchConnectionsPerSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaxParallelFetchConnectionsPerSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("filesetNasMaxParallelFetchConnectionsPerSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetNasMaxParallelFetchConnectionsPerSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("storageArrayDeleteJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StorageArrayDeleteJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("networkThrottleReplicationInterface", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NetworkThrottleReplicationInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("networkThrottleArchivalInterface", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NetworkThrottleArchivalInterface { get; set; }

        [Newtonsoft.Json.JsonProperty("metadataExportMaxParallelism", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MetadataExportMaxParallelism { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalCerebroConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalCerebroConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for envision service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalEnvisionConfig
    {
        [Newtonsoft.Json.JsonProperty("sqliteCacheSizePerNodeInKiB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SqliteCacheSizePerNodeInKiB { get; set; }

        [Newtonsoft.Json.JsonProperty("generateCustomReportJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenerateCustomReportJobInMemorySemShares { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalEnvisionConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalEnvisionConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for forge service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalForgeConfig
    {
        [Newtonsoft.Json.JsonProperty("nodeMonitorTaskThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NodeMonitorTaskThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("bootupOtherNodesCheckerNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BootupOtherNodesCheckerNumThreads { get; set; }

        [Newtonsoft.Json.JsonProperty("ntpMinPollIntervalLog2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NtpMinPollIntervalLog2 { get; set; }

        [Newtonsoft.Json.JsonProperty("ntpMaxPollIntervalLog2", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NtpMaxPollIntervalLog2 { get; set; }

        [Newtonsoft.Json.JsonProperty("ntpConfigurationMode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NtpConfigurationMode { get; set; }

        [Newtonsoft.Json.JsonProperty("edgeScalingCutOffCpuCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EdgeScalingCutOffCpuCount { get; set; }

        [Newtonsoft.Json.JsonProperty("edgeScalingCutOffRamSizeMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EdgeScalingCutOffRamSizeMb { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalForgeConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalForgeConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for Galactus service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalGalactusConfig
    {
        [Newtonsoft.Json.JsonProperty("cloudNativeSourceAddJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudNativeSourceAddJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudNativeSourceRefreshJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudNativeSourceRefreshJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudNativeSourceDeleteJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudNativeSourceDeleteJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudNativeSourceGcJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudNativeSourceGcJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudNativeVmSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudNativeVmSnapshotJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("inplaceRestoreJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InplaceRestoreJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("remoteCloudNativeIndexJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteCloudNativeIndexJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("remoteCloudNativeCreateDownloadableJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoteCloudNativeCreateDownloadableJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadCloudNativeFileJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadCloudNativeFileJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshotIntegrityJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotIntegrityJobInMemorySemShares { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalGalactusConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalGalactusConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for infinity service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalInfinityConfig
    {
        [Newtonsoft.Json.JsonProperty("maxConcurrentIngestsPerNutanixVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxConcurrentIngestsPerNutanixVm { get; set; }

        [Newtonsoft.Json.JsonProperty("maxConcurrentExportsPerNutanixVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxConcurrentExportsPerNutanixVm { get; set; }

        [Newtonsoft.Json.JsonProperty("maxConcurrentExportsPerStorageArrayVolumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxConcurrentExportsPerStorageArrayVolumeGroup { get; set; }

        [Newtonsoft.Json.JsonProperty("allowFloatingIpForMountOnRemoteNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowFloatingIpForMountOnRemoteNode { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalInfinityConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalInfinityConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for lambda service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalLambdaConfig
    {
        [Newtonsoft.Json.JsonProperty("detectRansomwareJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DetectRansomwareJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadFmdJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadFmdJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("analyzeContentJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AnalyzeContentJobInMemorySemShares { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalLambdaConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalLambdaConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for mssql service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalMssqlConfig
    {
        [Newtonsoft.Json.JsonProperty("logBackupJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("logApplyJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogApplyJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("deleteSecondaryJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteSecondaryJobInMemorySemShares { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalMssqlConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalMssqlConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for quicksilver service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalQuicksilverConfig
    {
        [Newtonsoft.Json.JsonProperty("jobCategories", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string JobCategories { get; set; }

        [Newtonsoft.Json.JsonProperty("jflServerMinWorkerThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JflServerMinWorkerThreads { get; set; }

        [Newtonsoft.Json.JsonProperty("jflServerMaxWorkerThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JflServerMaxWorkerThreads { get; set; }

        [Newtonsoft.Json.JsonProperty("jobFetcherConsecutiveErrorsThreshold", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? JobFetcherConsecutiveErrorsThreshold { get; set; }

        [Newtonsoft.Json.JsonProperty("SystemCriticalThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SystemCriticalThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("TimeSensitiveThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TimeSensitiveThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("BackupThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BackupThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("ReplicationThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReplicationThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("ArchiveThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchiveThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("IndexThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IndexThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("BackgroundHighThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BackgroundHighThreadPoolSize { get; set; }

        [Newtonsoft.Json.JsonProperty("BackgroundLowThreadPoolSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BackgroundLowThreadPoolSize { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalQuicksilverConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalQuicksilverConfig>(data);
        }
    }


    /// <summary>
    /// Configuration parameters for shield service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class LocalShieldConfig
    {
        /// <summary>
        /// Num threads to create for every shield AuthDomainUtil instance
        /// </summary>
        [Newtonsoft.Json.JsonProperty("authDomainUtilNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AuthDomainUtilNumThreads { get; set; }

        /// <summary>
        /// Num threads to create for shield's `LoginNameToUserIdCache` instances
        /// </summary>
        [Newtonsoft.Json.JsonProperty("loginNameToUserIdCacheNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LoginNameToUserIdCacheNumThreads { get; set; }

        /// <summary>
        /// Num threads to create for shields ManagedIdHierarchyCache
        /// </summary>
        [Newtonsoft.Json.JsonProperty("managedHierarchyCacheNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ManagedHierarchyCacheNumThreads { get; set; }

        /// <summary>
        /// Num threads to create for shields PrincipalCache instances
        /// </summary>
        [Newtonsoft.Json.JsonProperty("principalCacheNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PrincipalCacheNumThreads { get; set; }

        /// <summary>
        /// Num threads to create for shields GraphQl instance
        /// </summary>
        [Newtonsoft.Json.JsonProperty("graphQlNumThreads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GraphQlNumThreads { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocalShieldConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalShieldConfig>(data);
        }
    }

}
