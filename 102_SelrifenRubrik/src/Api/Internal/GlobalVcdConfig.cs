/*
 * Holds a flat set of optional tuning values (nullable integers, a few nullable booleans and one
 * string) and converts them to and from JSON with Newtonsoft.Json through ToJson and FromJson.
 * Every property has Required.Default and NullValueHandling.Ignore. So any key may be missing when
 * reading, and any null property is left out when writing, which lets a partly filled object carry
 * only the settings that were set. No member checks ranges, units or how values relate to each
 * other; each number is stored and written exactly as given.
 */
#pragma warning disable // Disable all warnings

namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalVcdConfig 
    {
        /// <summary>
        /// The attribute string, not the C# property name, decides the JSON key. Renaming the
        /// property leaves the wire format unchanged, while editing the string changes which key is
        /// read and written.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("deleteVcdJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DeleteVcdJobInMemorySemShares { get; set; }

        /// <summary>
        /// Only null is skipped on output. A value of 0 is still written as 0, so a receiver can
        /// tell "set to zero" apart from "not set".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("exportVappSnapshotJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExportVappSnapshotJobInMemorySemShares { get; set; }

        /// <summary>
        /// Like the other share counts, this is a plain int?. A negative or zero value is accepted
        /// and written back out unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vappSnapshotInstantRecoveryJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappSnapshotInstantRecoveryJobInMemorySemShares { get; set; }

        /// <summary>
        /// Stays independent of the similarly named property above. Setting one never fills in or
        /// copies to the other.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vappSnapshotInstantRecoveryInternalJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappSnapshotInstantRecoveryInternalJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vappSnapshotExportInternalJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappSnapshotExportInternalJobInMemorySemShares { get; set; }

        /// <summary>
        /// A retry count with no lower bound here. For example, -1 round-trips through ToJson and
        /// FromJson as -1.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("refreshVcdNumRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshVcdNumRetries { get; set; }

        /// <summary>
        /// When reading, Newtonsoft matches this key case-insensitively, so
        /// "RefreshVcdJobInMemorySemShares" in incoming JSON still lands here. Output always uses
        /// the exact attribute spelling.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("refreshVcdJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshVcdJobInMemorySemShares { get; set; }

        /// <summary>
        /// Kept as a raw minute count; nothing here converts it to a TimeSpan or checks that it is
        /// positive.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("refreshVcdJobIntervalInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshVcdJobIntervalInMinutes { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vmwareVcdVappSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VmwareVcdVappSnapshotJobRetries { get; set; }

        /// <summary>
        /// A millisecond value held in an int caps at 2147483647, which is about 24.8 days
        /// (2147483647 / 1000 / 86400 ≈ 24.86).
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("newVappImportThrottleWaitTimeInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NewVappImportThrottleWaitTimeInMillis { get; set; }

        /// <summary>
        /// Polling and timeout come as two separate nullable fields. Nothing here requires both to
        /// be set together or the polling value to be smaller than the timeout.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdExportJobSpawnPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdExportJobSpawnPollingDurationInMillis { get; set; }

        /// <summary>
        /// Timeout half of the pair above. If it is null while the polling value is set, only the
        /// polling key appears in the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdExportJobSpawnTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdExportJobSpawnTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// The key string is "vcdInstantRecoveryInteralJobSpawnPollingDurationInMillis" as written.
        /// It is matched only by that spelling (ignoring case), so any change to it changes which
        /// JSON key fills this property.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdInstantRecoveryInteralJobSpawnPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdInstantRecoveryInteralJobSpawnPollingDurationInMillis { get; set; }

        /// <summary>
        /// Same key spelling rule as the property above. The two halves of this pair must keep
        /// identical prefixes in their strings to stay matched with the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdInstantRecoveryInteralJobSpawnTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdInstantRecoveryInteralJobSpawnTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// Live-mount polling value in milliseconds, subject to the same int ceiling of about 24.8
        /// days.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdRecoveryLiveMountPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdRecoveryLiveMountPollingDurationInMillis { get; set; }

        /// <summary>
        /// Paired with the polling value above; the two are read and written independently.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdRecoveryLiveMountTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdRecoveryLiveMountTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// Unmount polling and timeout form a separate pair from the live-mount pair. Editing one
        /// pair has no effect on the other.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdRecoveryUnmountPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdRecoveryUnmountPollingDurationInMillis { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vcdRecoveryUnmountTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdRecoveryUnmountTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// One of several spawn polling/timeout pairs in this type. Each pair is a distinct key, so
        /// a JSON document may set some pairs and omit others.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vappSnapshotJobSpawnPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappSnapshotJobSpawnPollingDurationInMillis { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vappSnapshotJobSpawnTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappSnapshotJobSpawnTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// Another independent polling value; a JSON null here reads back as null, the same as a
        /// missing key.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdVcenterRefreshJobSpawnPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdVcenterRefreshJobSpawnPollingDurationInMillis { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vcdVcenterRefreshJobSpawnTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdVcenterRefreshJobSpawnTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// Three-state flag. Null omits the key, false writes
        /// "shouldTriggerVcenterRefreshOnManualRefresh":false, and true writes true, so a receiver
        /// can tell "unset" from "false".
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("shouldTriggerVcenterRefreshOnManualRefresh", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldTriggerVcenterRefreshOnManualRefresh { get; set; }

        /// <summary>
        /// A seconds count in an int. Unlike the millisecond fields, its ceiling of 2147483647
        /// seconds is about 68 years.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("distributedBarrierTimeoutDurationInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? DistributedBarrierTimeoutDurationInSeconds { get; set; }

        /// <summary>
        /// A per-host count. Zero and negative values are not rejected here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("simultaneousNumberOfLiveMountsPerEsxHostForVcdRecovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SimultaneousNumberOfLiveMountsPerEsxHostForVcdRecovery { get; set; }

        /// <summary>
        /// Sleep length in milliseconds, stored as given. Nothing in this class sleeps or reads the
        /// value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("millisToSleepAfterUnregisteringVmDuringInstantRecovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MillisToSleepAfterUnregisteringVmDuringInstantRecovery { get; set; }

        /// <summary>
        /// Retry count and the sleep below are separate fields. Setting one does not imply a
        /// default for the other.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("numSessionRetriesInInstantRecoveryJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumSessionRetriesInInstantRecoveryJob { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("millisToSleepBetweenRetriesInInstantRecoveryJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MillisToSleepBetweenRetriesInInstantRecoveryJob { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vappDownloadSnapshotJobSpawnPollingDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappDownloadSnapshotJobSpawnPollingDurationInMillis { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vappDownloadSnapshotJobSpawnTimeoutDurationInMillis", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappDownloadSnapshotJobSpawnTimeoutDurationInMillis { get; set; }

        /// <summary>
        /// Default and create-operation lock expiries are separate seconds values with no ordering
        /// enforced between them.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdClusterLockDefaultExpiryDurationInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdClusterLockDefaultExpiryDurationInSeconds { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vcdCreateOperationLockExpiryDurationInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VcdCreateOperationLockExpiryDurationInSeconds { get; set; }

        /// <summary>
        /// The refresh-job retry settings come in count/sleep pairs for metadata persistence and
        /// for sessions. Each of the four is optional on its own.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("millisToSleepBetweenRetriesInPersistMetadataInRefreshJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MillisToSleepBetweenRetriesInPersistMetadataInRefreshJob { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("numPersistMetadataRetriesInRefreshJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumPersistMetadataRetriesInRefreshJob { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("millisToSleepBetweenSessionRetriesInRefreshJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MillisToSleepBetweenSessionRetriesInRefreshJob { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("numSessionRetriesInRefreshJob", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumSessionRetriesInRefreshJob { get; set; }

        /// <summary>
        /// Timeout in milliseconds; a value of 0 is written as 0, not left out.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("millisToTimeoutForVcdSessionCallValidation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MillisToTimeoutForVcdSessionCallValidation { get; set; }

        /// <summary>
        /// Poll sleep and give-up window are both in seconds. Nothing here checks that the window
        /// is a multiple of, or larger than, the sleep.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("secondsToSleepDuringImportTaskPolling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SecondsToSleepDuringImportTaskPolling { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("secondsToRetryBeforeGivingUpOnImportErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SecondsToRetryBeforeGivingUpOnImportErrors { get; set; }

        /// <summary>
        /// The name is phrased negatively: the stored value is written as-is. Null omits the key,
        /// which is different from false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isBestEffortSynchronizationDisabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsBestEffortSynchronizationDisabled { get; set; }

        /// <summary>
        /// A share count and a frequency in minutes for the same job family. Both are optional and
        /// unrelated here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("replicationOrchestrationJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReplicationOrchestrationJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("replicationOrchestrationFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReplicationOrchestrationFrequencyInMinutes { get; set; }

        /// <summary>
        /// The two cluster booleans below are independent. Any combination of null, true and false
        /// can be stored and serialized.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("shouldVerifyHostnameForVcdCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldVerifyHostnameForVcdCluster { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("shouldAllowNonValidatingVcdCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldAllowNonValidatingVcdCluster { get; set; }

        /// <summary>
        /// Free text with no enum check. An empty string is still written
        /// ("tlsProtocolForVcdCluster":""), because only null is skipped.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("tlsProtocolForVcdCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TlsProtocolForVcdCluster { get; set; }

        /// <summary>
        /// Contention counters are plain ints with no range or ordering checks between them.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("numRetriesForAggressiveResourceContention", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumRetriesForAggressiveResourceContention { get; set; }

        /// <summary>
        /// Named as a percentage, but no 0–100 bound is enforced; 150 or -5 round-trip unchanged.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("expectedPercentageOfVappsInAggressiveContentionState", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExpectedPercentageOfVappsInAggressiveContentionState { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("numNonAggressiveContentionAfterSynchronizedSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumNonAggressiveContentionAfterSynchronizedSnapshot { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("numContinuousAggressiveContentions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumContinuousAggressiveContentions { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("numNonSynchronizedSnapshotsBeforeNoContention", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumNonSynchronizedSnapshotsBeforeNoContention { get; set; }

        /// <summary>
        /// Frequency in minutes, kept as a raw int like the other interval fields.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vappUploadJobFrequencyInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VappUploadJobFrequencyInMinutes { get; set; }

        /// <summary>
        /// Three-state flag; null omits the key, while false is written explicitly.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("useThinProvisioningForStorageMotion", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseThinProvisioningForStorageMotion { get; set; }

        /// <summary>
        /// Serializes with default settings and no indentation. For example, an object with only
        /// RefreshVcdNumRetries = 3 yields {"refreshVcdNumRetries":3}, and an all-null object
        /// yields {}.
        /// </summary>
        public string ToJson() 
        {
            // No settings object is passed, so any JsonConvert.DefaultSettings the host assigns
            // also apply here.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <summary>
        /// Keys missing from the input stay null, and keys this type does not declare are skipped.
        /// A number outside the int range makes deserialization throw rather than wrap.
        /// </summary>
        public static GlobalVcdConfig FromJson(string data)
        {
            // The JSON literal null produces a null reference, which is returned without any
            // check.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalVcdConfig>(data);
        }
    
    }
    
}

#pragma warning restore  // Restore warnings
