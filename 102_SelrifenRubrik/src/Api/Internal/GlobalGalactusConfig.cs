namespace Selrifen.Rubrik.Api.Internal {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.CodeDom.Compiler;

    [GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalGalactusConfig
    {
        [JsonProperty("refreshCloudNativeSourceJobIntervalInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RefreshCloudNativeSourceJobIntervalInMinutes { get; set; }
        
        [JsonProperty("gcCloudNativeResourcesJobIntervalInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GcCloudNativeResourcesJobIntervalInMinutes { get; set; }
        
        [JsonProperty("cloudNativeVmSnapshotJobRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CloudNativeVmSnapshotJobRetries { get; set; }
        
        [JsonProperty("maxAwsCloudNativeCreateSnapshotJobClusterWide", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxAwsCloudNativeCreateSnapshotJobClusterWide { get; set; }
        
        [JsonProperty("maxAwsCloudNativeCreateSnapshotJobPerSource", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxAwsCloudNativeCreateSnapshotJobPerSource { get; set; }
        
        [JsonProperty("nativeSnapshotCreationPollFrequencyInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? NativeSnapshotCreationPollFrequencyInMs { get; set; }
        
        [JsonProperty("snapshotIntegrityFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SnapshotIntegrityFrequencyInMinutes { get; set; }
        
        [JsonProperty("isConnectivityCheckForAddSourceEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForAddSourceEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForRefreshEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForRefreshEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForGCLeakedResourcesEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForGCLeakedResourcesEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForGCGlobalEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForGCGlobalEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForDeleteSourceEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForDeleteSourceEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForInplaceRestoreEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForInplaceRestoreEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForExportVmEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForExportVmEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForCreateVmSnapshotEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForCreateVmSnapshotEnabled { get; set; }
        
        [JsonProperty("isConnectivityCheckForIndexingEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsConnectivityCheckForIndexingEnabled { get; set; }
        
        [JsonProperty("maxWaitTimeForCloudNativeVmImageCreationInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForCloudNativeVmImageCreationInMins { get; set; }
        
        [JsonProperty("nativeDiskStatePollFrequencyInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? NativeDiskStatePollFrequencyInMs { get; set; }
        
        [JsonProperty("maxWaitTimeForCloudNativeDiskAttachmentInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForCloudNativeDiskAttachmentInMins { get; set; }
        
        [JsonProperty("maxWaitTimeForCloudNativeDiskToAvailableInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForCloudNativeDiskToAvailableInMins { get; set; }
        
        [JsonProperty("maxWaitTimeToAcquireDiskAttachmentThrottleInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeToAcquireDiskAttachmentThrottleInMins { get; set; }
        
        [JsonProperty("sleepTimeToAcquireDiskAttachmentThrottleInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SleepTimeToAcquireDiskAttachmentThrottleInMs { get; set; }
        
        [JsonProperty("nativeVmStatePollFrequencyInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? NativeVmStatePollFrequencyInMs { get; set; }
        
        [JsonProperty("maxWaitTimeForCloudNativeVmToStopInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForCloudNativeVmToStopInMins { get; set; }
        
        [JsonProperty("maxWaitTimeForCloudNativeVmToStartInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForCloudNativeVmToStartInMins { get; set; }
        
        [JsonProperty("maxWaitTimeForCloudNativeVmToTerminateInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForCloudNativeVmToTerminateInMins { get; set; }

        [JsonProperty("maxWaitTimeForRemoteIndexJobToTerminateInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForRemoteIndexJobToTerminateInSeconds { get; set; }
        
        [JsonProperty("sleepTimeForCheckingRemoteIndexJobInstanceInMilliSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SleepTimeForCheckingRemoteIndexJobInstanceInMilliSeconds { get; set; }
        
        [JsonProperty("maxWaitTimeForRemoteDownloadJobToTerminateInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForRemoteDownloadJobToTerminateInSeconds { get; set; }
        
        [JsonProperty("sleepTimeForCheckingRemoteJobInstanceInMilliSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SleepTimeForCheckingRemoteJobInstanceInMilliSeconds { get; set; }
        
        [JsonProperty("remoteIndexFileChunkSizeInMB", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RemoteIndexFileChunkSizeInMB { get; set; }
        
        [JsonProperty("remoteDownloadableFileChunkSizeInMB", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RemoteDownloadableFileChunkSizeInMB { get; set; }
        
        [JsonProperty("maxWaitTimeForRemoteJobToCancelInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxWaitTimeForRemoteJobToCancelInSeconds { get; set; }
        
        [JsonProperty("sleepTimeForCheckingRemoteJobInstanceCancelInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SleepTimeForCheckingRemoteJobInstanceCancelInSeconds { get; set; }
        
        [JsonProperty("gracePeriodForRemoteJobLogCollectionInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GracePeriodForRemoteJobLogCollectionInSeconds { get; set; }
        
        [JsonProperty("shouldIndexCloudNativeSnapshots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShouldIndexCloudNativeSnapshots { get; set; }

        [JsonProperty("maxRetryableExceptionCountForCloudNativeSnapshotCompletion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxRetryableExceptionCountForCloudNativeSnapshotCompletion { get; set; }
        
        [JsonProperty("maxGenericExceptionCountForCloudNativeSnapshotCompletion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxGenericExceptionCountForCloudNativeSnapshotCompletion { get; set; }
        
        [JsonProperty("retrySleepInSecondsForCloudNativeSnapshotCompletion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RetrySleepInSecondsForCloudNativeSnapshotCompletion { get; set; }
        
        [JsonProperty("additionalTimeInSecondsForStormInstanceForLeak", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AdditionalTimeInSecondsForStormInstanceForLeak { get; set; }
        
        [JsonProperty("maxDownloadFileJobsPerBolt", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxDownloadFileJobsPerBolt { get; set; }
        
        [JsonProperty("persistAtomicallyRetryAttempts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? PersistAtomicallyRetryAttempts { get; set; }
        
        [JsonProperty("minTimeLapseForCloudNativeVmGcInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MinTimeLapseForCloudNativeVmGcInMins { get; set; }

        [JsonProperty("minTimeLapseForCloudNativeDiskGcInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MinTimeLapseForCloudNativeDiskGcInMins { get; set; }

        [JsonProperty("minTimeLapseForCloudNativeVmSnapshotGcInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MinTimeLapseForCloudNativeVmSnapshotGcInMins { get; set; }
        
        [JsonProperty("minTimeLapseForCloudNativeDiskSnapshotGcInMins", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MinTimeLapseForCloudNativeDiskSnapshotGcInMins { get; set; }
        
        [JsonProperty("stormNotFoundNotificationArbitrationTimeInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? StormNotFoundNotificationArbitrationTimeInMinutes { get; set; }

        [JsonProperty("maxConcurrentChunksDownload", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxConcurrentChunksDownload { get; set; }

        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
        
        public static GlobalGalactusConfig FromJson(string data) {
            return JsonConvert.DeserializeObject<GlobalGalactusConfig>(data);
        }
    }
}
