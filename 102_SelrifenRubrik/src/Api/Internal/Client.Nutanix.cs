namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalNutanixConfig
    {
        [Newtonsoft.Json.JsonProperty("nutanixSnapshotJobRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixSnapshotJobRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("removeNutanixSnapshotRetryDurationInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoveNutanixSnapshotRetryDurationInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("removeNutanixSnapshotSleepInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoveNutanixSnapshotSleepInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("removeNutanixObjectsRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoveNutanixObjectsRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("removeNutanixObjectsSleepInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RemoveNutanixObjectsSleepInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixClientPageSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixClientPageSize { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixIscsiQualifiedName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixIscsiQualifiedName { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldAllowNonValidatingNutanixClient", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldAllowNonValidatingNutanixClient { get; set; }

        [Newtonsoft.Json.JsonProperty("tlsProtocolForNutanixClient", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TlsProtocolForNutanixClient { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldVerifyHostnameForNutanixClient", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldVerifyHostnameForNutanixClient { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixValidateClusterTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixValidateClusterTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixClusterStatusTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixClusterStatusTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixApiCallRetries", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixApiCallRetries { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixApiCallRetryTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixApiCallRetryTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixApiServiceUnavailableRetryTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixApiServiceUnavailableRetryTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("enableNutanixChangedRegions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableNutanixChangedRegions { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldUseChangedRegionsForNutanixFulls", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldUseChangedRegionsForNutanixFulls { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixCbtPerNodeScalingFactor", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixCbtPerNodeScalingFactor { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldNutanixAllocateDiskSpace", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldNutanixAllocateDiskSpace { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldThrottleNutanixCbtRequests", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldThrottleNutanixCbtRequests { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldUseNutanixV3NodeMetadata", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldUseNutanixV3NodeMetadata { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixAhvHypervisorTypeString", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixAhvHypervisorTypeString { get; set; }

        [Newtonsoft.Json.JsonProperty("enableNutanixClusterAhvTypeCheck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableNutanixClusterAhvTypeCheck { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixApiVersionRegexCheck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixApiVersionRegexCheck { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixOsVersionRegexCheck", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixOsVersionRegexCheck { get; set; }

        [Newtonsoft.Json.JsonProperty("verifyAllNutanixSnapshottableDisks", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? VerifyAllNutanixSnapshottableDisks { get; set; }

        [Newtonsoft.Json.JsonProperty("enableNutanixApiResponseLogTruncation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableNutanixApiResponseLogTruncation { get; set; }

        [Newtonsoft.Json.JsonProperty("maxNutanixApiResponseCharsAfterTruncation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNutanixApiResponseCharsAfterTruncation { get; set; }

        [Newtonsoft.Json.JsonProperty("iscsiUtilCommandTimeoutSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IscsiUtilCommandTimeoutSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("verboseNutanixStreamLogging", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? VerboseNutanixStreamLogging { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixChangedRegionsQuerySizeInMiB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NutanixChangedRegionsQuerySizeInMiB { get; set; }

        [Newtonsoft.Json.JsonProperty("refreshDurationForNutanixUnreachableNotifInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RefreshDurationForNutanixUnreachableNotifInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("enableNutanixStreamForIncrementals", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableNutanixStreamForIncrementals { get; set; }

        [Newtonsoft.Json.JsonProperty("iscsiUtilLoginSleepMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IscsiUtilLoginSleepMs { get; set; }

        [Newtonsoft.Json.JsonProperty("udevadmTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UdevadmTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("triggerUdevBeforeDiskIdLookup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? TriggerUdevBeforeDiskIdLookup { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldFailBackupIfCleanupFails", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldFailBackupIfCleanupFails { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldUseOnlySmartctlForDiskDiscovery", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldUseOnlySmartctlForDiskDiscovery { get; set; }

        [Newtonsoft.Json.JsonProperty("iscsiadmSessionSleepInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? IscsiadmSessionSleepInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("exportReadSizeInMiB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExportReadSizeInMiB { get; set; }

        [Newtonsoft.Json.JsonProperty("exportBufferSizeMultiplier", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExportBufferSizeMultiplier { get; set; }

        [Newtonsoft.Json.JsonProperty("exportWriteSizeInMiB", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ExportWriteSizeInMiB { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanUpNutanixExportMount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CleanUpNutanixExportMount { get; set; }

        [Newtonsoft.Json.JsonProperty("cleanUpNutanixExportVolumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? CleanUpNutanixExportVolumeGroup { get; set; }

        [Newtonsoft.Json.JsonProperty("shouldVerifyNutanixExportChecksums", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShouldVerifyNutanixExportChecksums { get; set; }

        [Newtonsoft.Json.JsonProperty("nutanixVmResetFullSerializedSet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixVmResetFullSerializedSet { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalNutanixConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalNutanixConfig>(data);
        }
    }
}
