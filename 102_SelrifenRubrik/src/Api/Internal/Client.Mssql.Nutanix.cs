namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalMssqlConfig
    {
        [Newtonsoft.Json.JsonProperty("physicalHostLogBackupThrottleMaxRefCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? PhysicalHostLogBackupThrottleMaxRefCount { get; set; }

        [Newtonsoft.Json.JsonProperty("mssqlAtomicUpdateRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlAtomicUpdateRetryAttempts { get; set; }

        [Newtonsoft.Json.JsonProperty("fileTransferParallelism", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileTransferParallelism { get; set; }

        [Newtonsoft.Json.JsonProperty("fileTransferBlockSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileTransferBlockSize { get; set; }

        [Newtonsoft.Json.JsonProperty("fileRestoreParallelism", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileRestoreParallelism { get; set; }

        [Newtonsoft.Json.JsonProperty("fileRestoreReadParallelism", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileRestoreReadParallelism { get; set; }

        [Newtonsoft.Json.JsonProperty("fileRestoreWriteParallelism", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FileRestoreWriteParallelism { get; set; }

        [Newtonsoft.Json.JsonProperty("enableVdi", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableVdi { get; set; }

        [Newtonsoft.Json.JsonProperty("vdiBufferPageSizeInMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VdiBufferPageSizeInMb { get; set; }

        [Newtonsoft.Json.JsonProperty("vdiBufferPageCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VdiBufferPageCount { get; set; }

        [Newtonsoft.Json.JsonProperty("vdiTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VdiTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("availabilityDbStatusWaitSecs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AvailabilityDbStatusWaitSecs { get; set; }

        [Newtonsoft.Json.JsonProperty("availabilityDbCallsPerInstance", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AvailabilityDbCallsPerInstance { get; set; }

        [Newtonsoft.Json.JsonProperty("availabilityDbCallStaggerSecs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? AvailabilityDbCallStaggerSecs { get; set; }

        [Newtonsoft.Json.JsonProperty("logChainMakeupLimit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogChainMakeupLimit { get; set; }

        [Newtonsoft.Json.JsonProperty("verifyIncrementalsPercentage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VerifyIncrementalsPercentage { get; set; }

        [Newtonsoft.Json.JsonProperty("verifyIncrementalsMaxBytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? VerifyIncrementalsMaxBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("restoreDbTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? RestoreDbTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("noBufferFileAlignmentBlockSize", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NoBufferFileAlignmentBlockSize { get; set; }

        [Newtonsoft.Json.JsonProperty("keepMountUponFailure", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? KeepMountUponFailure { get; set; }

        [Newtonsoft.Json.JsonProperty("unmountRetryAttempts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnmountRetryAttempts { get; set; }

        [Newtonsoft.Json.JsonProperty("unmountRetryDelaySecs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnmountRetryDelaySecs { get; set; }

        [Newtonsoft.Json.JsonProperty("mssqlScriptStatusCheckPeriodMs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MssqlScriptStatusCheckPeriodMs { get; set; }

        [Newtonsoft.Json.JsonProperty("supportedMssqlVersions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string SupportedMssqlVersions { get; set; }

        [Newtonsoft.Json.JsonProperty("enableCbtBackup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableCbtBackup { get; set; }

        [Newtonsoft.Json.JsonProperty("cbtTrackingSizeInBytes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CbtTrackingSizeInBytes { get; set; }

        [Newtonsoft.Json.JsonProperty("cbtMaxMemoryUsageInMb", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CbtMaxMemoryUsageInMb { get; set; }

        [Newtonsoft.Json.JsonProperty("logBackupJobRetryTimes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupJobRetryTimes { get; set; }

        [Newtonsoft.Json.JsonProperty("logBackupFailureNotificationFreqInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogBackupFailureNotificationFreqInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("logShippingApplyStaleNotificationFreqInMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LogShippingApplyStaleNotificationFreqInMinutes { get; set; }

        [Newtonsoft.Json.JsonProperty("logApplyFreqProportionToPrimaryLogBackupFreq", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? LogApplyFreqProportionToPrimaryLogBackupFreq { get; set; }

        [Newtonsoft.Json.JsonProperty("enableFilestreamPartitioning", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableFilestreamPartitioning { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalMssqlConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalMssqlConfig>(data);
        }
    }
}
