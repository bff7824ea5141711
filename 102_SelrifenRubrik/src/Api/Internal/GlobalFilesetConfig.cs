namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>
    /// The global fileset config data.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalFilesetConfig 
    {
        [Newtonsoft.Json.JsonProperty("rbaBulkReaderCompressionType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkReaderCompressionType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkReaderTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkReaderTimeoutInSec { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkReaderTransferSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkReaderTransferSize { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkReaderBatchFiles", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkReaderBatchFiles { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkReaderVerifyIntegrity", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RbaBulkReaderVerifyIntegrity { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkStatTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkStatTimeoutInSec { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkStatBatchFiles", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkStatBatchFiles { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkStatBatchChildren", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RbaBulkStatBatchChildren { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkStatChildrenBatchSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkStatChildrenBatchSize { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkStatWritebackInodeStack", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RbaBulkStatWritebackInodeStack { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterTimeoutInSec { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterBatchFiles", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterBatchFiles { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterTransferSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterTransferSize { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterBatchDirectories", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterBatchDirectories { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterBatchSymlinks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterBatchSymlinks { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterBatchSetStats", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterBatchSetStats { get; set; }
        
        [Newtonsoft.Json.JsonProperty("rbaBulkWriterMaxLogRestoreErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RbaBulkWriterMaxLogRestoreErrors { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetDownloadMergeTimeoutInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetDownloadMergeTimeoutInSec { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetEnablePatchCache", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetEnablePatchCache { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetIngestUseSingleReplica", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetIngestUseSingleReplica { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetIngestUserFacingIOPriority", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetIngestUserFacingIOPriority { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetByHostInitialRangeForBackOffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetByHostInitialRangeForBackOffInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetByHostMaxRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetByHostMaxRetryAttempts { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetBackupScriptTimeoutSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetBackupScriptTimeoutSec { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetBackupScriptErrorHandling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetBackupScriptErrorHandling { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetTemporaryMountPrefix", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetTemporaryMountPrefix { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMaxParallelStreams", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaxParallelStreams { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMaxVolumeSizeMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaxVolumeSizeMb { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMinVolumeSizeMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMinVolumeSizeMb { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetOptimalNumDisks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetOptimalNumDisks { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetExtraSlackPercent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetExtraSlackPercent { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetExtraSlackPercentFirstSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetExtraSlackPercentFirstSnapshot { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetPartitionMassiveChangeThresholdPct", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetPartitionMassiveChangeThresholdPct { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetEnablePartitioning", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetEnablePartitioning { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetEnableRepartitioning", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetEnableRepartitioning { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMaximumPartitionSizeInMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaximumPartitionSizeInMb { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMinimumPartitionSizeInMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMinimumPartitionSizeInMb { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetTargetPartitionSizeInMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetTargetPartitionSizeInMb { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetPerPartitionFetchDataRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetPerPartitionFetchDataRetries { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetEnableDataFetchThrottling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetEnableDataFetchThrottling { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetThrottleDelay", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetThrottleDelay { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetThrottleMaxCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetThrottleMaxCount { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetThrottleEventsMinIntervalInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetThrottleEventsMinIntervalInSec { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetFetchDataInitialBackoffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetFetchDataInitialBackoffInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetCopyDataRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetCopyDataRetries { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetCopyDataInitialBackoffInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetCopyDataInitialBackoffInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetIgnoreRestoreErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetIgnoreRestoreErrors { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetNumFilesReducedWarningPercentage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetNumFilesReducedWarningPercentage { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetScriptStatusCheckPeriodMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetScriptStatusCheckPeriodMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetScriptTerminateTimeoutMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetScriptTerminateTimeoutMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetPrefixPathInSdMount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetPrefixPathInSdMount { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetCopyDataStatusCheckPeriodInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetCopyDataStatusCheckPeriodInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetPatchConversionsPerNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetPatchConversionsPerNode { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetDataFetchPartitionsPerNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetDataFetchPartitionsPerNode { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMaxDataFetchNodes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaxDataFetchNodes { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMaxRestoreNodes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetMaxRestoreNodes { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetRestorePartitionsPerNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetRestorePartitionsPerNode { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetSdfsServiceSocketTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetSdfsServiceSocketTimeoutInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("useNfsForNasMetadata", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseNfsForNasMetadata { get; set; }
        
        [Newtonsoft.Json.JsonProperty("useSmbForNasMetadata", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseSmbForNasMetadata { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMke2fsOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetMke2fsOptions { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMountExt4Options", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetMountExt4Options { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetSmbMountSupportedVersions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetSmbMountSupportedVersions { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetSmbMountNoShareSock", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetSmbMountNoShareSock { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetRunFsck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetRunFsck { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetFsckOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetFsckOptions { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetMdadmAssembleOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FilesetMdadmAssembleOptions { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetRetryFetchData", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FilesetRetryFetchData { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetFetchDataRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetFetchDataRetries { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetUnmountShareRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetUnmountShareRetries { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetUnmountShareInitialTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetUnmountShareInitialTimeoutInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filesetDeleteDirectoryRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetDeleteDirectoryRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("filesetDeleteDirectoryInitialTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FilesetDeleteDirectoryInitialTimeoutInMs { get; set; }
        
        [Newtonsoft.Json.JsonProperty("isilonApiPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IsilonApiPort { get; set; }
        
        [Newtonsoft.Json.JsonProperty("isilonSnapshotExpiration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IsilonSnapshotExpiration { get; set; }
        
        [Newtonsoft.Json.JsonProperty("netappApiPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NetappApiPort { get; set; }
        
        [Newtonsoft.Json.JsonProperty("mountCmdTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MountCmdTimeoutInSeconds { get; set; }
        
        [Newtonsoft.Json.JsonProperty("serializeSmbSameFileAccess", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SerializeSmbSameFileAccess { get; set; }
        
        [Newtonsoft.Json.JsonProperty("enableSingleNameLookup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableSingleNameLookup { get; set; }
        
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GlobalFilesetConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalFilesetConfig>(data);
        }
    }
}
