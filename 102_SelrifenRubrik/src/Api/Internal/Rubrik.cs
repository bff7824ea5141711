namespace Selrifen.Rubrik.Api.Internal {
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class GlobalBlobstoreConfig
    {
		[JsonProperty("backupMetadataDuringGcReleaseLock", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? BackupMetadataDuringGcReleaseLock { get; set; }

		[JsonProperty("backupMetadataDuringBlobStoreOpen", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? BackupMetadataDuringBlobStoreOpen { get; set; }

		[JsonProperty("backupMetadataDuringBlobStoreClose", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? BackupMetadataDuringBlobStoreClose { get; set; }

		[JsonProperty("backupMetadataDuringBlobStoreCreate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? BackupMetadataDuringBlobStoreCreate { get; set; }

		[JsonProperty("defaultShardSizeForShardedBlobStoreInGB", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DefaultShardSizeForShardedBlobStoreInGB { get; set; }

		[JsonProperty("consolidateJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ConsolidateJobFrequencyInMinutes { get; set; }

		[JsonProperty("crossJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CrossJobFrequencyInMinutes { get; set; }

		[JsonProperty("localConsolidateSpecsCapInGB", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LocalConsolidateSpecsCapInGB { get; set; }

		[JsonProperty("minDataPointsForConsolidationNotification", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MinDataPointsForConsolidationNotification { get; set; }

		[JsonProperty("timePeriodInDaysToCollectConsolidationData", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TimePeriodInDaysToCollectConsolidationData { get; set; }

		[JsonProperty("archivalConsolidateSpecsCapInGB", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ArchivalConsolidateSpecsCapInGB { get; set; }

		[JsonProperty("gcDeletionGroupSize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GcDeletionGroupSize { get; set; }

		[JsonProperty("reverseMinChangeRate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ReverseMinChangeRate { get; set; }

		[JsonProperty("reverseMinNumberOfDisks", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ReverseMinNumberOfDisks { get; set; }

		[JsonProperty("reverseJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ReverseJobFrequencyInMinutes { get; set; }

		[JsonProperty("reverseJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ReverseJobInMemorySemShares { get; set; }

		[JsonProperty("blobStoreMetadataBackupWindowSize", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BlobStoreMetadataBackupWindowSize { get; set; }

		[JsonProperty("enableLocalSdfsBlobStoreMetadataBackup", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableLocalSdfsBlobStoreMetadataBackup { get; set; }

		[JsonProperty("enableBlobStoreHeavyWeightChecks", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableBlobStoreHeavyWeightChecks { get; set; }

		[JsonProperty("similarityThresholdForCross", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? SimilarityThresholdForCross { get; set; }

		[JsonProperty("maxNumCrossRefsSoftCap", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxNumCrossRefsSoftCap { get; set; }

		[JsonProperty("simHashCacheFileRefreshFrequencySeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SimHashCacheFileRefreshFrequencySeconds { get; set; }

		[JsonProperty("simHashCacheStalenessThresholdMillis", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SimHashCacheStalenessThresholdMillis { get; set; }

		[JsonProperty("maxBlobsToGcPerJob", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxBlobsToGcPerJob { get; set; }

		[JsonProperty("transactionUtilNumRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? TransactionUtilNumRetries { get; set; }

		[JsonProperty("metadataBackupNumRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MetadataBackupNumRetries { get; set; }

		[JsonProperty("maxSleepUpperBoundInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxSleepUpperBoundInMs { get; set; }

		[JsonProperty("consolidationWindowForFullUploadInHrs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ConsolidationWindowForFullUploadInHrs { get; set; }

		[JsonProperty("maxArchivalChainLengthWithConsolidationEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxArchivalChainLengthWithConsolidationEnabled { get; set; }

		[JsonProperty("maxReverseJobsPerLocationPerNode", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? MaxReverseJobsPerLocationPerNode { get; set; }

		[JsonProperty("throttleWaitTimeInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ThrottleWaitTimeInSeconds { get; set; }

		[JsonProperty("throttleSleepTimeInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ThrottleSleepTimeInSeconds { get; set; }

		public string ToJson() {
			return JsonConvert.SerializeObject(this);
		}

		public static GlobalBlobstoreConfig FromJson(string data) {
			return JsonConvert.DeserializeObject<GlobalBlobstoreConfig>(data);
		}

    }

}
namespace Selrifen.Rubrik.Api.Internal {
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;

	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
	public class GlobalCallistoConfig
    {
		[JsonProperty("eventsDbConfig", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EventsDbConfig { get; set; }

		[JsonProperty("eventsDbGCFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EventsDbGCFrequencyInMinutes { get; set; }

		[JsonProperty("eventsDbValidationFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EventsDbValidationFrequencyInMinutes { get; set; }

		[JsonProperty("eventsSleepAfterMirrorOnInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EventsSleepAfterMirrorOnInMs { get; set; }

		[JsonProperty("eventsDbMigrationCsvDir", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EventsDbMigrationCsvDir { get; set; }

		[JsonProperty("eventsDbRetentionPeriodInDays", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EventsDbRetentionPeriodInDays { get; set; }

		[JsonProperty("eventsDbReconciliationToleranceInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EventsDbReconciliationToleranceInMinutes { get; set; }

		[JsonProperty("eventsDbValidationPeriodInDays", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EventsDbValidationPeriodInDays { get; set; }

		[JsonProperty("gcExpireTtlJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GcExpireTtlJobFrequencyInMinutes { get; set; }

		public string ToJson() {
			return JsonConvert.SerializeObject(this);
		}

		public static GlobalCallistoConfig FromJson(string data) {
			return JsonConvert.DeserializeObject<GlobalCallistoConfig>(data);
		}
    }

}
