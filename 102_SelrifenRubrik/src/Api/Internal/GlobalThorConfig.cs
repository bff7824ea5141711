namespace Selrifen.Rubrik.Api.Internal
{

    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalThorConfig
    {
        [Newtonsoft.Json.JsonProperty("archivalLockManagerCacheTimeoutInMilis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalLockManagerCacheTimeoutInMilis { get; set; }

        [Newtonsoft.Json.JsonProperty("azureUploadStreamSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureUploadStreamSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("azureStreamWriteSizeForBlockBlobsInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureStreamWriteSizeForBlockBlobsInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("azureStreamWriteSizeForPageBlobsInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureStreamWriteSizeForPageBlobsInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("azureChunkSizeForUploadingPageBlobsInBytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureChunkSizeForUploadingPageBlobsInBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("azureProviderTag", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureProviderTag { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadZerosWhileUploadingPageBlob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UploadZerosWhileUploadingPageBlob { get; set; }

        [Newtonsoft.Json.JsonProperty("googleUploadStreamSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GoogleUploadStreamSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("googleStreamWriteChunkSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GoogleStreamWriteChunkSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("useNfsUploadInBlocks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseNfsUploadInBlocks { get; set; }

        [Newtonsoft.Json.JsonProperty("useNfsUploadInBlocksWithFileChannel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseNfsUploadInBlocksWithFileChannel { get; set; }

        [Newtonsoft.Json.JsonProperty("defaultChunkSizeForEncryptedFileChannelTransferInMiB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DefaultChunkSizeForEncryptedFileChannelTransferInMiB { get; set; }

        [Newtonsoft.Json.JsonProperty("nfsUploadStreamSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NfsUploadStreamSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadChunkSizeForFileReconstructionInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadChunkSizeForFileReconstructionInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("ignoreEncryptionPasswordAndCreateUnencryptedNfsLocation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IgnoreEncryptionPasswordAndCreateUnencryptedNfsLocation { get; set; }

        [Newtonsoft.Json.JsonProperty("useQstarUploadInBlocks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseQstarUploadInBlocks { get; set; }

        [Newtonsoft.Json.JsonProperty("qstarUploadStreamSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? QstarUploadStreamSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("s3UploadStreamSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? S3UploadStreamSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("qstarSupportIncrementalSnapshots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? QstarSupportIncrementalSnapshots { get; set; }

        [Newtonsoft.Json.JsonProperty("useQstarWebServicesForStatusChecks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseQstarWebServicesForStatusChecks { get; set; }

        [Newtonsoft.Json.JsonProperty("qstarSmbProtocolVersion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QstarSmbProtocolVersion { get; set; }

        [Newtonsoft.Json.JsonProperty("thresholdForOutOfSpaceNotificationInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThresholdForOutOfSpaceNotificationInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("refreshDurationForOutOfSpaceNotificationInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshDurationForOutOfSpaceNotificationInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("chunkSizeForEncryptionAuthenticationInKB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChunkSizeForEncryptionAuthenticationInKB { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalUploadMaxRetriesForFatalException", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalUploadMaxRetriesForFatalException { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalUploadMaxRetriesForRetryableException", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalUploadMaxRetriesForRetryableException { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalUploadRetrySleepInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalUploadRetrySleepInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("thresholdForUploadingFullInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThresholdForUploadingFullInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalThresholdMultiplierForFullUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalThresholdMultiplierForFullUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("minTimeForUploadingFullInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinTimeForUploadingFullInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("percentChangeRateForUploadingFull", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PercentChangeRateForUploadingFull { get; set; }

        [Newtonsoft.Json.JsonProperty("maxFullUploadRefsCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxFullUploadRefsCount { get; set; }

        [Newtonsoft.Json.JsonProperty("minFullUploadRefsCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinFullUploadRefsCount { get; set; }

        [Newtonsoft.Json.JsonProperty("maxArchiveJobsThatCanRunOnCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxArchiveJobsThatCanRunOnCluster { get; set; }

        [Newtonsoft.Json.JsonProperty("maxAwsVmImportExportTasksThatCanRunOnCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxAwsVmImportExportTasksThatCanRunOnCluster { get; set; }

        [Newtonsoft.Json.JsonProperty("pctOfFullUploadJobsPerNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PctOfFullUploadJobsPerNode { get; set; }

        [Newtonsoft.Json.JsonProperty("forceFullUploadToArchivalStore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ForceFullUploadToArchivalStore { get; set; }

        [Newtonsoft.Json.JsonProperty("chunkDownloadRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChunkDownloadRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("chunkDownloadBackoffInitialRangeInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ChunkDownloadBackoffInitialRangeInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("dropCountInArchivalBandwidthQuery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DropCountInArchivalBandwidthQuery { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadSnapshotFromCloudJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadSnapshotFromCloudJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("maxS3FileSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxS3FileSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("maxDiskSizeForCloudUploadInGB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDiskSizeForCloudUploadInGB { get; set; }

        [Newtonsoft.Json.JsonProperty("partSizeForCloudUploadInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PartSizeForCloudUploadInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierUploadDefaultPartSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierUploadDefaultPartSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("maxPartSizeForCloudUploadInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxPartSizeForCloudUploadInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("maxNumPartsForCloudUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNumPartsForCloudUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierUploadMaxNumParts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierUploadMaxNumParts { get; set; }

        [Newtonsoft.Json.JsonProperty("awsMaxConnectionsToS3", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsMaxConnectionsToS3 { get; set; }

        [Newtonsoft.Json.JsonProperty("awsSocketTimeoutInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsSocketTimeoutInMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("awsTcpKeepAlive", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AwsTcpKeepAlive { get; set; }

        [Newtonsoft.Json.JsonProperty("awsConnectionTimeoutInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsConnectionTimeoutInMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("awsConnectionMaxIdleMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsConnectionMaxIdleMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("awsMaxRetriesForRetryableErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsMaxRetriesForRetryableErrors { get; set; }

        [Newtonsoft.Json.JsonProperty("partUploadRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PartUploadRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("partUploadInitialSleepInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PartUploadInitialSleepInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("ttlForAJenkinsTestBucketInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TtlForAJenkinsTestBucketInHours { get; set; }

        [Newtonsoft.Json.JsonProperty("maxDownloadSnapshotRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDownloadSnapshotRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalKeyDownloadBatchSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalKeyDownloadBatchSize { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierKeyDownloadBatchSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierKeyDownloadBatchSize { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierKeyBatchDownloadRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierKeyBatchDownloadRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierKeyDownloadInitiateRequestRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierKeyDownloadInitiateRequestRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("trustObjectStoreTlsCertificateOnFirstUse", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? TrustObjectStoreTlsCertificateOnFirstUse { get; set; }

        [Newtonsoft.Json.JsonProperty("multiPartUploadDirectory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string MultiPartUploadDirectory { get; set; }

        [Newtonsoft.Json.JsonProperty("minFingerprintsToValidateAfterUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinFingerprintsToValidateAfterUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("maxFingerprintsToValidateAfterUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxFingerprintsToValidateAfterUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("numFingerprintsToValidateAfterUploadPerGB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumFingerprintsToValidateAfterUploadPerGB { get; set; }

        [Newtonsoft.Json.JsonProperty("cacheBlockSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CacheBlockSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalServiceHelperThriftTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalServiceHelperThriftTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("nonCacheableKeyTtlInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NonCacheableKeyTtlInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("archivedFileMetadataCacheTTLInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivedFileMetadataCacheTTLInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("archivedFileMetadataCacheMaxEntries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivedFileMetadataCacheMaxEntries { get; set; }

        [Newtonsoft.Json.JsonProperty("retryForUploadingSubObjectInArchiveJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryForUploadingSubObjectInArchiveJob { get; set; }

        [Newtonsoft.Json.JsonProperty("retryForValidatingPatchFilesAfterArchive", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryForValidatingPatchFilesAfterArchive { get; set; }

        [Newtonsoft.Json.JsonProperty("probabilityInPercentToClearNonCacheableKeys", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ProbabilityInPercentToClearNonCacheableKeys { get; set; }

        [Newtonsoft.Json.JsonProperty("subObjectsToUploadInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SubObjectsToUploadInParallel { get; set; }

        [Newtonsoft.Json.JsonProperty("subObjectsToDownloadInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SubObjectsToDownloadInParallel { get; set; }

        [Newtonsoft.Json.JsonProperty("validateFingerprintsAfterDownload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ValidateFingerprintsAfterDownload { get; set; }

        [Newtonsoft.Json.JsonProperty("s3ResumableMultipartUploadEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? S3ResumableMultipartUploadEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("azureResumableMultipartUploadEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AzureResumableMultipartUploadEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("nfsResumableMultipartUploadEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? NfsResumableMultipartUploadEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("qstarResumableMultipartUploadEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? QstarResumableMultipartUploadEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("googleResumableMultipartUploadEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? GoogleResumableMultipartUploadEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("exitArchivalRecoveryJobCleanly", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ExitArchivalRecoveryJobCleanly { get; set; }

        [Newtonsoft.Json.JsonProperty("failOnIncosistentSnapshotDuringRecovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FailOnIncosistentSnapshotDuringRecovery { get; set; }

        [Newtonsoft.Json.JsonProperty("failOnPopulateMetadataFailureDuringRecovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? FailOnPopulateMetadataFailureDuringRecovery { get; set; }

        [Newtonsoft.Json.JsonProperty("rubrikBoltEc2InstanceType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RubrikBoltEc2InstanceType { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudOnBoltVolumeSizeInGB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudOnBoltVolumeSizeInGB { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudOnBoltVolumeType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string CloudOnBoltVolumeType { get; set; }

        [Newtonsoft.Json.JsonProperty("retryCountToRetrieveCertsFromBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryCountToRetrieveCertsFromBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("sleepTimeToRetrieveCertsFromBoltInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepTimeToRetrieveCertsFromBoltInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("recoverySkipPathVerification", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RecoverySkipPathVerification { get; set; }

        [Newtonsoft.Json.JsonProperty("throttleWaitTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottleWaitTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("throttleSleepTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThrottleSleepTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("upgradeRequiredForArchivalStore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UpgradeRequiredForArchivalStore { get; set; }

        [Newtonsoft.Json.JsonProperty("moveFingerPrintsForLastUploadedSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? MoveFingerPrintsForLastUploadedSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("moveFingerPrintsForLastUploadedSnapshotFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MoveFingerPrintsForLastUploadedSnapshotFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudInstantiationJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudInstantiationJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudImageConversionJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudImageConversionJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("azureBoltImagesContainerName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureBoltImagesContainerName { get; set; }

        [Newtonsoft.Json.JsonProperty("azureSingleDiskVmDeploymentTemplate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureSingleDiskVmDeploymentTemplate { get; set; }

        [Newtonsoft.Json.JsonProperty("azureMultiDiskVmDeploymentTemplate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureMultiDiskVmDeploymentTemplate { get; set; }

        [Newtonsoft.Json.JsonProperty("azureGeneralizedVmDeploymentTemplate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureGeneralizedVmDeploymentTemplate { get; set; }

        [Newtonsoft.Json.JsonProperty("azureBoltVmSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureBoltVmSize { get; set; }

        [Newtonsoft.Json.JsonProperty("azureBoltNumDataDisks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureBoltNumDataDisks { get; set; }

        [Newtonsoft.Json.JsonProperty("azureBoltDataDiskSizeInGb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AzureBoltDataDiskSizeInGb { get; set; }

        [Newtonsoft.Json.JsonProperty("azureBoltUsername", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureBoltUsername { get; set; }

        [Newtonsoft.Json.JsonProperty("azureBoltPasswordSuffix", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureBoltPasswordSuffix { get; set; }

        [Newtonsoft.Json.JsonProperty("maxNumConvertDiskFormatJobsOnBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNumConvertDiskFormatJobsOnBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("maxNumUploadFileJobsOnBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNumUploadFileJobsOnBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("useArchivalLockManagerCache", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseArchivalLockManagerCache { get; set; }

        [Newtonsoft.Json.JsonProperty("putArchivalReaderMetadataRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PutArchivalReaderMetadataRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("putArchivalReaderMetadataInitialSleepInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PutArchivalReaderMetadataInitialSleepInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("promoteOperationRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PromoteOperationRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("promoteOperationInitialSleepInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PromoteOperationInitialSleepInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadPercentDiskSpaceNeeded", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? UploadPercentDiskSpaceNeeded { get; set; }

        [Newtonsoft.Json.JsonProperty("spaceReservedOnArchiveInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SpaceReservedOnArchiveInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("isPrivateObjectStoreOutOfSpace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPrivateObjectStoreOutOfSpace { get; set; }

        [Newtonsoft.Json.JsonProperty("acceptableArchivalThresholdViolationInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AcceptableArchivalThresholdViolationInHours { get; set; }

        [Newtonsoft.Json.JsonProperty("awsS3ApnUserAgentString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AwsS3ApnUserAgentString { get; set; }

        [Newtonsoft.Json.JsonProperty("gpnUserAgentString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GpnUserAgentString { get; set; }

        [Newtonsoft.Json.JsonProperty("azureApnUserAgentString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string AzureApnUserAgentString { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalLocationConnectivityCheckFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalLocationConnectivityCheckFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("sleepTimeForConnectivityCheckInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepTimeForConnectivityCheckInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("importImageWaitTimeInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ImportImageWaitTimeInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("importImageSleepTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ImportImageSleepTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudTransientImageGcTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudTransientImageGcTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("boltGcCoolOffPeriodInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BoltGcCoolOffPeriodInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldGcImagesOnAzure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldGcImagesOnAzure { get; set; }

        [Newtonsoft.Json.JsonProperty("waitTimeForAwsImportServiceThrottleInSecs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? WaitTimeForAwsImportServiceThrottleInSecs { get; set; }

        [Newtonsoft.Json.JsonProperty("genericComputeWaitTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenericComputeWaitTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("genericComputeSleepTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenericComputeSleepTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadJobNoWorkDelayInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadJobNoWorkDelayInMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("logUploadJobNoWorkDelayInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogUploadJobNoWorkDelayInMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudInstantiateDelayInMillisIfNoArchivedSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudInstantiateDelayInMillisIfNoArchivedSnapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudInstantiateDefaultImageConversionFrequencyInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudInstantiateDefaultImageConversionFrequencyInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudInstantiateDefaultImageRetentionInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudInstantiateDefaultImageRetentionInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("onDemandInstantiateSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? OnDemandInstantiateSnapshotJobRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("instantiateImageJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? InstantiateImageJobRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("retryForUploadingInInstantiateJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryForUploadingInInstantiateJob { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldRunCloudConsolidationOnLocal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldRunCloudConsolidationOnLocal { get; set; }

        [Newtonsoft.Json.JsonProperty("requirenviNexageInBoltForConsolidationJobInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RequirenviNexageInBoltForConsolidationJobInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldConsolidateSnapshotsOnArchive", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldConsolidateSnapshotsOnArchive { get; set; }

        [Newtonsoft.Json.JsonProperty("percentOfArchivalConsolidationJobsPerNode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? PercentOfArchivalConsolidationJobsPerNode { get; set; }

        [Newtonsoft.Json.JsonProperty("maxArchivalConsolidationRefsCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxArchivalConsolidationRefsCount { get; set; }

        [Newtonsoft.Json.JsonProperty("consolidationBandwidthQueriesInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ConsolidationBandwidthQueriesInParallel { get; set; }

        [Newtonsoft.Json.JsonProperty("minArchivalConsolidationDownloadBandwidthInBytesPerSecond", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinArchivalConsolidationDownloadBandwidthInBytesPerSecond { get; set; }

        [Newtonsoft.Json.JsonProperty("minArchivalConsolidationUploadBandwidthInBytesPerSecond", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinArchivalConsolidationUploadBandwidthInBytesPerSecond { get; set; }

        [Newtonsoft.Json.JsonProperty("minExpiredChainLengthForPrivateCloudConsolidation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinExpiredChainLengthForPrivateCloudConsolidation { get; set; }

        [Newtonsoft.Json.JsonProperty("maxExpiredChainLengthForPrivateCloudConsolidation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxExpiredChainLengthForPrivateCloudConsolidation { get; set; }

        [Newtonsoft.Json.JsonProperty("minPercentOfExpiredSizeForPrivateCloudConsolidation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinPercentOfExpiredSizeForPrivateCloudConsolidation { get; set; }

        [Newtonsoft.Json.JsonProperty("minPercentOfPatchSizeToSplitChain", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MinPercentOfPatchSizeToSplitChain { get; set; }

        [Newtonsoft.Json.JsonProperty("multiplicationFactorToSplitConsolidationSpec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MultiplicationFactorToSplitConsolidationSpec { get; set; }

        [Newtonsoft.Json.JsonProperty("retryForConvertingDiskFormat", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryForConvertingDiskFormat { get; set; }

        [Newtonsoft.Json.JsonProperty("subObjectsToConvertForInstantiationInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SubObjectsToConvertForInstantiationInParallel { get; set; }

        [Newtonsoft.Json.JsonProperty("collectLogsFromBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CollectLogsFromBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("skipRubrikBoltShutDownInCloudInstantation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? SkipRubrikBoltShutDownInCloudInstantation { get; set; }

        [Newtonsoft.Json.JsonProperty("usePublicIpForBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UsePublicIpForBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudStorageServiceSocketTimeoutInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudStorageServiceSocketTimeoutInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudStorageServiceSelectorThreadCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudStorageServiceSelectorThreadCount { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudStorageServiceWorkerThreadCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CloudStorageServiceWorkerThreadCount { get; set; }

        [Newtonsoft.Json.JsonProperty("defaultChunkSizeToEncryptForArchivalInKiB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DefaultChunkSizeToEncryptForArchivalInKiB { get; set; }

        [Newtonsoft.Json.JsonProperty("boltInstancesCertificatesDirectory", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BoltInstancesCertificatesDirectory { get; set; }

        [Newtonsoft.Json.JsonProperty("retryCountForRubrikBoltInstance", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryCountForRubrikBoltInstance { get; set; }

        [Newtonsoft.Json.JsonProperty("maxVmDiskSizeForAzureInstantiationInGB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxVmDiskSizeForAzureInstantiationInGB { get; set; }

        [Newtonsoft.Json.JsonProperty("maxJobsPerBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxJobsPerBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("maxCloudInstantiateJobsPerBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxCloudInstantiateJobsPerBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("maxCloudConsolidationJobsPerBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxCloudConsolidationJobsPerBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("maxIndexingJobsPerBolt", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxIndexingJobsPerBolt { get; set; }

        [Newtonsoft.Json.JsonProperty("deleteCloudImageAndInstanceJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteCloudImageAndInstanceJobRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("useBoltForInstantiation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseBoltForInstantiation { get; set; }

        [Newtonsoft.Json.JsonProperty("boltCloudInitScriptFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BoltCloudInitScriptFilePath { get; set; }

        [Newtonsoft.Json.JsonProperty("bootstrapBoltCloudInitScriptFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BootstrapBoltCloudInitScriptFilePath { get; set; }

        [Newtonsoft.Json.JsonProperty("qstarDownloadFingerprintSamplingRatio", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? QstarDownloadFingerprintSamplingRatio { get; set; }

        [Newtonsoft.Json.JsonProperty("asyncDownloadFingerprintSamplingRatio", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? AsyncDownloadFingerprintSamplingRatio { get; set; }

        [Newtonsoft.Json.JsonProperty("completeAsyncDownloadSleepTimeInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CompleteAsyncDownloadSleepTimeInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("asyncDownloadJobProgressPollingSubTaskWeight", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? AsyncDownloadJobProgressPollingSubTaskWeight { get; set; }

        [Newtonsoft.Json.JsonProperty("genericRetryCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenericRetryCount { get; set; }

        [Newtonsoft.Json.JsonProperty("genericSleepTimeForPollingInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GenericSleepTimeForPollingInMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("timeToWaitForRemoteJobInstanceToTerminateInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TimeToWaitForRemoteJobInstanceToTerminateInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("sleepTimeForCheckingThriftJobInstanceInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepTimeForCheckingThriftJobInstanceInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("timeToWaitForThriftJobCancelInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TimeToWaitForThriftJobCancelInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("sleepTimeForCheckingThriftJobCancelInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepTimeForCheckingThriftJobCancelInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("retryCountForFetchingLogsFromBoltInstance", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryCountForFetchingLogsFromBoltInstance { get; set; }

        [Newtonsoft.Json.JsonProperty("boltLogDir", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string BoltLogDir { get; set; }

        [Newtonsoft.Json.JsonProperty("boltLogMinFreeSpaceFraction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? BoltLogMinFreeSpaceFraction { get; set; }

        [Newtonsoft.Json.JsonProperty("boltLogMaxSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BoltLogMaxSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("boltLogChunkSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BoltLogChunkSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("boltLogDirMaxSizeFraction", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? BoltLogDirMaxSizeFraction { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierVaultLockIdValidDurationInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierVaultLockIdValidDurationInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("allowedAgeAsyncDownloadJobIdInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AllowedAgeAsyncDownloadJobIdInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("thriftSocketConnectionTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThriftSocketConnectionTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("thriftSocketSendTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThriftSocketSendTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("thriftSocketReceiveTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ThriftSocketReceiveTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierArchiveExpeditedRetrievalPollDelayInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierArchiveExpeditedRetrievalPollDelayInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierArchiveStandardRetrievalPollDelayInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierArchiveStandardRetrievalPollDelayInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierArchiveBulkRetrievalPollDelayInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierArchiveBulkRetrievalPollDelayInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierArchiveRetrievalTimeoutInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierArchiveRetrievalTimeoutInHours { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierDownloadJobProgressUpdateThresholdInBytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierDownloadJobProgressUpdateThresholdInBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("glacierInventoryRequestItemLimit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlacierInventoryRequestItemLimit { get; set; }

        [Newtonsoft.Json.JsonProperty("hdsEnableMultiPartUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HdsEnableMultiPartUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("useProxyForAzure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseProxyForAzure { get; set; }

        [Newtonsoft.Json.JsonProperty("nfsSupportedOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NfsSupportedOptions { get; set; }

        [Newtonsoft.Json.JsonProperty("nfsDefaultOptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NfsDefaultOptions { get; set; }

        [Newtonsoft.Json.JsonProperty("awsSessionCredentialsMinRefreshThresholdInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsSessionCredentialsMinRefreshThresholdInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("awsSessionCredentialsMaxRefreshThresholdInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsSessionCredentialsMaxRefreshThresholdInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("awsSessionCredentialsRetryDelayMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsSessionCredentialsRetryDelayMillis { get; set; }

        [Newtonsoft.Json.JsonProperty("awsSessionCredentialsDefaultTokenDurationInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AwsSessionCredentialsDefaultTokenDurationInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("dcaCapServerProtocol", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DcaCapServerProtocol { get; set; }

        [Newtonsoft.Json.JsonProperty("dcaCapServerPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DcaCapServerPort { get; set; }

        [Newtonsoft.Json.JsonProperty("dcaCapServerFilePath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DcaCapServerFilePath { get; set; }

        [Newtonsoft.Json.JsonProperty("dcaCapServerTlsProtocol", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string DcaCapServerTlsProtocol { get; set; }

        [Newtonsoft.Json.JsonProperty("dcaCapServerShouldVerifyHostname", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DcaCapServerShouldVerifyHostname { get; set; }

        [Newtonsoft.Json.JsonProperty("dcaCapServerShouldUseTofu", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DcaCapServerShouldUseTofu { get; set; }

        [Newtonsoft.Json.JsonProperty("maxBoltsAllowed", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxBoltsAllowed { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldStormRequestManagementJobRun", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldStormRequestManagementJobRun { get; set; }

        [Newtonsoft.Json.JsonProperty("stormRequestManagementJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StormRequestManagementJobFrequencyInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("waitTimeForStormLaunchRequestInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? WaitTimeForStormLaunchRequestInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("retryForStormLaunchRequest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RetryForStormLaunchRequest { get; set; }

        [Newtonsoft.Json.JsonProperty("encryptedServiceCacheSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EncryptedServiceCacheSize { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldIncludeCaCertsInTofu", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldIncludeCaCertsInTofu { get; set; }

        [Newtonsoft.Json.JsonProperty("mountCmdTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MountCmdTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("staleCmdTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? StaleCmdTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("bandwidthStatsNumBucketsToKeep", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BandwidthStatsNumBucketsToKeep { get; set; }

        [Newtonsoft.Json.JsonProperty("bandwidthStatsNumBucketsToExpire", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BandwidthStatsNumBucketsToExpire { get; set; }

        [Newtonsoft.Json.JsonProperty("bandwidthStatsNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BandwidthStatsNumRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("bandwidthStatsInitRangeInMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BandwidthStatsInitRangeInMs { get; set; }

        [Newtonsoft.Json.JsonProperty("sleepAfterUploadUndoCleanupInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SleepAfterUploadUndoCleanupInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("relicInstancesAndImagesRetentionPeriodInHours", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RelicInstancesAndImagesRetentionPeriodInHours { get; set; }

        [Newtonsoft.Json.JsonProperty("maxSubObjectBlobsToDownloadInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxSubObjectBlobsToDownloadInParallel { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldDownloadBlobChainForRecovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldDownloadBlobChainForRecovery { get; set; }

        [Newtonsoft.Json.JsonProperty("archivalFileDownloadRetrySleepInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ArchivalFileDownloadRetrySleepInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadRangeReadChunkSizeInMB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadRangeReadChunkSizeInMB { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadRangeReadChunkDownloadInitialSleepInMilliseconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadRangeReadChunkDownloadInitialSleepInMilliseconds { get; set; }

        [Newtonsoft.Json.JsonProperty("downloadRangeReadChunkDownloadRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DownloadRangeReadChunkDownloadRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldUseOsDiskInfoForVmwareInstantiation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldUseOsDiskInfoForVmwareInstantiation { get; set; }

        [Newtonsoft.Json.JsonProperty("numQueriesToGetForBandwidthInParallel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumQueriesToGetForBandwidthInParallel { get; set; }

        [Newtonsoft.Json.JsonProperty("timeOutForBandwidthQueriesInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TimeOutForBandwidthQueriesInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("bandwidthStatsSizeForFlush", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BandwidthStatsSizeForFlush { get; set; }

        [Newtonsoft.Json.JsonProperty("bandwidthStatsPeriodForFlushInSecs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? BandwidthStatsPeriodForFlushInSecs { get; set; }

        [Newtonsoft.Json.JsonProperty("s3EnableCaseInsensitiveHeaders", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? S3EnableCaseInsensitiveHeaders { get; set; }

        [Newtonsoft.Json.JsonProperty("usePipeliningForUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UsePipeliningForUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("patchFileCreateParallelismInUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PatchFileCreateParallelismInUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("patchFileCreateQueueDepthInUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PatchFileCreateQueueDepthInUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("patchFileUploadParallelismInUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PatchFileUploadParallelismInUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("patchFileUploadQueueDepthInUpload", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PatchFileUploadQueueDepthInUpload { get; set; }

        [Newtonsoft.Json.JsonProperty("uploadPipelineTimeoutInSecs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UploadPipelineTimeoutInSecs { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldEnableAzureCloudOnForLinuxVms", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldEnableAzureCloudOnForLinuxVms { get; set; }

        [Newtonsoft.Json.JsonProperty("refreshDurationForDisconnectedLocationNotificationInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshDurationForDisconnectedLocationNotificationInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("minBandwidthForUploadInMbps", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? MinBandwidthForUploadInMbps { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldUseDefaultParamTemplateForAzureCloudOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldUseDefaultParamTemplateForAzureCloudOn { get; set; }

        [Newtonsoft.Json.JsonProperty("s3CompatibleForceV4Signing", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? S3CompatibleForceV4Signing { get; set; }

        [Newtonsoft.Json.JsonProperty("s3UsePathStyleAccess", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? S3UsePathStyleAccess { get; set; }

        [Newtonsoft.Json.JsonProperty("connectivityCheckDownloadRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ConnectivityCheckDownloadRetries { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalThorConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalThorConfig>(data);
        }

    }
}
