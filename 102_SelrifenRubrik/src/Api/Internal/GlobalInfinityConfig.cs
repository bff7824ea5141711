using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalInfinityConfig
    {
        [JsonProperty("activeDirectoryJoinRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ActiveDirectoryJoinRetries { get; set; }

        [JsonProperty("esxCbtBuildBlackList", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EsxCbtBuildBlackList { get; set; }

        [JsonProperty("maxNestedVsphereSnapshots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxNestedVsphereSnapshots { get; set; }

        [JsonProperty("minVsphereDatastoreFreeSpaceRatio", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? MinVsphereDatastoreFreeSpaceRatio { get; set; }

        [JsonProperty("vcenterWsClientConnectTimeoutInMilliseconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VcenterWsClientConnectTimeoutInMilliseconds { get; set; }

        [JsonProperty("vcenterWsClientReadTimeoutInMilliseconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VcenterWsClientReadTimeoutInMilliseconds { get; set; }

        [JsonProperty("backupScriptStatusCheckPeriodMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BackupScriptStatusCheckPeriodMs { get; set; }

        [JsonProperty("vsphereSnapshotRemovalTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereSnapshotRemovalTimeoutInSeconds { get; set; }

        [JsonProperty("vsphereSnapshotTaskTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereSnapshotTaskTimeoutInSeconds { get; set; }

        [JsonProperty("vsphereVmManageTaskTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereVmManageTaskTimeoutInSeconds { get; set; }

        [JsonProperty("vsphereRelocateVmTaskTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereRelocateVmTaskTimeoutInSeconds { get; set; }

        [JsonProperty("usePerDatastoreThrottle", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? UsePerDatastoreThrottle { get; set; }

        [JsonProperty("perfMetricTimeAggregationPeriodInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? PerfMetricTimeAggregationPeriodInMinutes { get; set; }

        [JsonProperty("vSphereMetricDatastoreTotalLatencyCounterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VSphereMetricDatastoreTotalLatencyCounterId { get; set; }

        [JsonProperty("vSphereMetricMaxTotalLatencyCounterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VSphereMetricMaxTotalLatencyCounterId { get; set; }

        [JsonProperty("vSphereDatastoreTotalReadLatencyCounterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VSphereDatastoreTotalReadLatencyCounterId { get; set; }

        [JsonProperty("shouldUseRealTimeDatastoreMetrics", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShouldUseRealTimeDatastoreMetrics { get; set; }

        [JsonProperty("vSphereHttpsRequestTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VSphereHttpsRequestTimeoutInSeconds { get; set; }

        [JsonProperty("vcdGenericTaskTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VcdGenericTaskTimeoutInSeconds { get; set; }

        [JsonProperty("nfsExportsOverride", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string NfsExportsOverride { get; set; }

        [JsonProperty("esxSubnets", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EsxSubnets { get; set; }

        [JsonProperty("bootstrapServicePort", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BootstrapServicePort { get; set; }

        [JsonProperty("backupAgentPort", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BackupAgentPort { get; set; }

        [JsonProperty("envoyBootstrapServicePort", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EnvoyBootstrapServicePort { get; set; }

        [JsonProperty("envoyBackupAgentPort", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EnvoyBackupAgentPort { get; set; }

        [JsonProperty("backupAgentInternalPort", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? BackupAgentInternalPort { get; set; }

        [JsonProperty("backupAgentInternalShareMountRoot", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BackupAgentInternalShareMountRoot { get; set; }

        [JsonProperty("backupAgentChroot", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BackupAgentChroot { get; set; }

        [JsonProperty("enableBackupAgentUpgrade", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableBackupAgentUpgrade { get; set; }

        [JsonProperty("generateConnectorJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GenerateConnectorJobFrequencyInMinutes { get; set; }

        [JsonProperty("enablePackageAixBackupAgent", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnablePackageAixBackupAgent { get; set; }

        [JsonProperty("defaultMssqlLogBackupFrequencyInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DefaultMssqlLogBackupFrequencyInSeconds { get; set; }

        [JsonProperty("mssqlRecoverableChainReadBackoffDurationInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlRecoverableChainReadBackoffDurationInMs { get; set; }

        [JsonProperty("mssqlRecoverableChainReadAttempts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlRecoverableChainReadAttempts { get; set; }

        [JsonProperty("mssqlMaximumLogsPerLogChainPage", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlMaximumLogsPerLogChainPage { get; set; }

        [JsonProperty("mssqlRecoverableChainMaximumErrors", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlRecoverableChainMaximumErrors { get; set; }

        [JsonProperty("mssqlExpireRehydratedRangesInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlExpireRehydratedRangesInMemorySemShares { get; set; }

        [JsonProperty("windowsX64AgentDir", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string WindowsX64AgentDir { get; set; }

        [JsonProperty("windowsX64AgentVersionFileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string WindowsX64AgentVersionFileName { get; set; }

        [JsonProperty("windowsX64AgentExeFileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string WindowsX64AgentExeFileName { get; set; }

        [JsonProperty("unixLikeAgentVersionFileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string UnixLikeAgentVersionFileName { get; set; }

        [JsonProperty("agentNumericVersionFileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AgentNumericVersionFileName { get; set; }

        [JsonProperty("envoyAgentVersionFileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnvoyAgentVersionFileName { get; set; }

        [JsonProperty("refreshEnvoyStatusJobInMemorySemShares", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RefreshEnvoyStatusJobInMemorySemShares { get; set; }

        [JsonProperty("refreshEnvoyStatusJobFrequencyInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RefreshEnvoyStatusJobFrequencyInMinutes { get; set; }

        [JsonProperty("windowsClusterUpdateRetryAttempts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? WindowsClusterUpdateRetryAttempts { get; set; }

        [JsonProperty("managedObjectApiCacheTtlSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ManagedObjectApiCacheTtlSecs { get; set; }

        [JsonProperty("filesetMetadataParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FilesetMetadataParallelism { get; set; }

        [JsonProperty("filesetRemoteMetadataScanParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FilesetRemoteMetadataScanParallelism { get; set; }

        [JsonProperty("filesetNasRemoteMetadataScanParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FilesetNasRemoteMetadataScanParallelism { get; set; }

        [JsonProperty("filesetRestoreWriteParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FilesetRestoreWriteParallelism { get; set; }

        [JsonProperty("filesetNasRestoreWriteParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FilesetNasRestoreWriteParallelism { get; set; }

        [JsonProperty("vmwareRestoreWriteParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmwareRestoreWriteParallelism { get; set; }

        [JsonProperty("filesetRestoreReadParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? FilesetRestoreReadParallelism { get; set; }

        [JsonProperty("vmwareRestoreReadParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmwareRestoreReadParallelism { get; set; }

        [JsonProperty("restoreFileTransferTimeoutFactorInMBps", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public double? RestoreFileTransferTimeoutFactorInMBps { get; set; }

        [JsonProperty("minRestoreFileTransferTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MinRestoreFileTransferTimeoutInSeconds { get; set; }

        [JsonProperty("restoreFileCreateDirOrLinkTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RestoreFileCreateDirOrLinkTimeoutInSeconds { get; set; }

        [JsonProperty("enableHostNameOverrideForPushFileToGuest", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? EnableHostNameOverrideForPushFileToGuest { get; set; }

        [JsonProperty("filesetEnableFingerprinting", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? FilesetEnableFingerprinting { get; set; }

        [JsonProperty("filesetEnableVss", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? FilesetEnableVss { get; set; }

        [JsonProperty("vssSnapshotTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VssSnapshotTimeoutInSeconds { get; set; }

        [JsonProperty("guestOperationRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GuestOperationRetries { get; set; }

        [JsonProperty("guestOperationRetryTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? GuestOperationRetryTimeoutInSeconds { get; set; }

        [JsonProperty("mssqlEnableRecoveryCompatibilityCheck", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? MssqlEnableRecoveryCompatibilityCheck { get; set; }

        [JsonProperty("downloadVsphereDiagnosticsLogOnFailure", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? DownloadVsphereDiagnosticsLogOnFailure { get; set; }

        [JsonProperty("maxBytesToDownloadFromVmwareLog", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MaxBytesToDownloadFromVmwareLog { get; set; }

        [JsonProperty("supportedVCenterVersions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SupportedVCenterVersions { get; set; }

        [JsonProperty("collectAclsDuringSnapshotForWindowsVms", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CollectAclsDuringSnapshotForWindowsVms { get; set; }

        [JsonProperty("supportedESXHostVersion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SupportedESXHostVersion { get; set; }

        [JsonProperty("vmwareProxyVmNamePrefix", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VmwareProxyVmNamePrefix { get; set; }

        [JsonProperty("vmwareBackupCleanupArraySnapshotsFromHost", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? VmwareBackupCleanupArraySnapshotsFromHost { get; set; }

        [JsonProperty("shouldDeleteRestoreFileGuestWorkingDir", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ShouldDeleteRestoreFileGuestWorkingDir { get; set; }

        [JsonProperty("removeVmwareSnapshotRetryDurationInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RemoveVmwareSnapshotRetryDurationInSeconds { get; set; }

        [JsonProperty("removeVmwareSnapshotMaxSleepInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? RemoveVmwareSnapshotMaxSleepInSeconds { get; set; }

        [JsonProperty("resolveVmwareSnapshotIssuesDurationInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ResolveVmwareSnapshotIssuesDurationInSeconds { get; set; }

        [JsonProperty("resolveVmwareSnapshotIssuesMaxTries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ResolveVmwareSnapshotIssuesMaxTries { get; set; }

        [JsonProperty("mssqlLogBackupTimeoutInSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlLogBackupTimeoutInSeconds { get; set; }

        [JsonProperty("mssqlDefaultMaxDataStreamsPerDatabase", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? MssqlDefaultMaxDataStreamsPerDatabase { get; set; }

        [JsonProperty("hostPublicCertificateFolder", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HostPublicCertificateFolder { get; set; }

        [JsonProperty("vmPublicCertificateFolder", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VmPublicCertificateFolder { get; set; }

        [JsonProperty("envoyPublicCertificateFolder", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnvoyPublicCertificateFolder { get; set; }

        [JsonProperty("vssThreadTimeOutInMinute", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VssThreadTimeOutInMinute { get; set; }

        [JsonProperty("dataTransferNotificationIntervalInMInute", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? DataTransferNotificationIntervalInMInute { get; set; }

        [JsonProperty("windowsMsiPath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string WindowsMsiPath { get; set; }

        [JsonProperty("scvmmDeployAgentScriptPath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ScvmmDeployAgentScriptPath { get; set; }

        [JsonProperty("scvmmDeploymentReadMePath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ScvmmDeploymentReadMePath { get; set; }

        [JsonProperty("deviceCopyUtilityPath", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string DeviceCopyUtilityPath { get; set; }

        [JsonProperty("certificateFileNameForWindows", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CertificateFileNameForWindows { get; set; }

        [JsonProperty("vmwareFileRestoreUseZip", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? VmwareFileRestoreUseZip { get; set; }

        [JsonProperty("vmwareFileRestoreUseNtfsSecAudit", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? VmwareFileRestoreUseNtfsSecAudit { get; set; }

        [JsonProperty("guestOsWithVssSupport", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuestOsWithVssSupport { get; set; }

        [JsonProperty("sambaShareNameLength", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SambaShareNameLength { get; set; }

        [JsonProperty("vmwareVixDefaultTransportModes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VmwareVixDefaultTransportModes { get; set; }

        [JsonProperty("vmwareVixLibTimeoutSeconds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmwareVixLibTimeoutSeconds { get; set; }

        [JsonProperty("tlsNameVerificationForVmware", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? TlsNameVerificationForVmware { get; set; }

        [JsonProperty("useVddk6", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? UseVddk6 { get; set; }

        [JsonProperty("vmwareVerifyIncrementalsEnabled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? VmwareVerifyIncrementalsEnabled { get; set; }

        [JsonProperty("vmwareVerifyIncrementalsMaxBytes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmwareVerifyIncrementalsMaxBytes { get; set; }

        [JsonProperty("sequenceNumberGenerationRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SequenceNumberGenerationRetries { get; set; }

        [JsonProperty("vmwareMountNfsCommonOptions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VmwareMountNfsCommonOptions { get; set; }

        [JsonProperty("vmwareEnableCbtFailureAlertGracePeriodInHours", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmwareEnableCbtFailureAlertGracePeriodInHours { get; set; }

        [JsonProperty("esxDatastoreAccessibleTimeoutInSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EsxDatastoreAccessibleTimeoutInSecs { get; set; }

        [JsonProperty("vmLookforHostRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmLookforHostRetries { get; set; }

        [JsonProperty("vmLookforHostSleepTimeInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmLookforHostSleepTimeInMs { get; set; }

        [JsonProperty("vSphereSessionEnableSimulation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? VSphereSessionEnableSimulation { get; set; }

        [JsonProperty("vSphereSimulatorUsername", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VSphereSimulatorUsername { get; set; }

        [JsonProperty("vSphereSimulatorDataStoreName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VSphereSimulatorDataStoreName { get; set; }

        [JsonProperty("vSphereMinimunHardwareVersion", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VSphereMinimunHardwareVersion { get; set; }

        [JsonProperty("vmwareAdvancedConfigsToExclude", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VmwareAdvancedConfigsToExclude { get; set; }

        [JsonProperty("autoInstallAgentOnVms", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? AutoInstallAgentOnVms { get; set; }

        [JsonProperty("iscsiDiskIdMappingSleepMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? IscsiDiskIdMappingSleepMs { get; set; }

        [JsonProperty("vsphereDeleteNasDatastoreRetries", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereDeleteNasDatastoreRetries { get; set; }

        [JsonProperty("vsphereDeleteNasDatastoreRetryIntervalSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereDeleteNasDatastoreRetryIntervalSecs { get; set; }

        [JsonProperty("windowsAgentStartupPeriodSecs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? WindowsAgentStartupPeriodSecs { get; set; }

        [JsonProperty("secureAgentServerSocketTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SecureAgentServerSocketTimeoutInMs { get; set; }

        [JsonProperty("agentServerSocketTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AgentServerSocketTimeoutInMs { get; set; }

        [JsonProperty("agentServerVerifyFlatFileTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AgentServerVerifyFlatFileTimeoutInMs { get; set; }

        [JsonProperty("resetCbtOnValidationFailure", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ResetCbtOnValidationFailure { get; set; }

        [JsonProperty("saveVmwareCbtFile", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? SaveVmwareCbtFile { get; set; }

        [JsonProperty("logRetentionDays", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? LogRetentionDays { get; set; }

        [JsonProperty("hostLogsDir", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HostLogsDir { get; set; }

        [JsonProperty("stagingBase", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StagingBase { get; set; }

        [JsonProperty("unmanagedSnapshotCountThreshold", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? UnmanagedSnapshotCountThreshold { get; set; }

        [JsonProperty("vmwareIgnoreRestoreErrors", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? VmwareIgnoreRestoreErrors { get; set; }

        [JsonProperty("useFloatingIpForMounts", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? UseFloatingIpForMounts { get; set; }

        [JsonProperty("envoyHostPublicCertificate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnvoyHostPublicCertificate { get; set; }

        [JsonProperty("storageArrayScriptStatusCheckPeriodMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? StorageArrayScriptStatusCheckPeriodMs { get; set; }

        [JsonProperty("envoyVersionFileName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EnvoyVersionFileName { get; set; }

        [JsonProperty("vsphereConnectionTimeoutInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VsphereConnectionTimeoutInMs { get; set; }

        [JsonProperty("vCenterUUIDCacheExpireTimeInMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VCenterUUIDCacheExpireTimeInMs { get; set; }

        [JsonProperty("envoyVmScriptStatusCheckPeriodMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EnvoyVmScriptStatusCheckPeriodMs { get; set; }

        [JsonProperty("envoyVmScriptTerminateTimeoutMs", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? EnvoyVmScriptTerminateTimeoutMs { get; set; }

        [JsonProperty("alertIfVCeneterFailedToRefreshInMinutes", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? AlertIfVCeneterFailedToRefreshInMinutes { get; set; }

        [JsonProperty("vmwareDatastoreMaxRefCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? VmwareDatastoreMaxRefCount { get; set; }

        [JsonProperty("allowAutoProtectForExportedVm", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? AllowAutoProtectForExportedVm { get; set; }

        [JsonProperty("hostUnreachableResendThreshold", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? HostUnreachableResendThreshold { get; set; }

        [JsonProperty("openVixDiskWithZipFlagWhenFullFetch", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? OpenVixDiskWithZipFlagWhenFullFetch { get; set; }

        [JsonProperty("ignoreVappConfigWhenRestore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IgnoreVappConfigWhenRestore { get; set; }

        [JsonProperty("forceArchiveVsphereObjectsInRefresh", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ForceArchiveVsphereObjectsInRefresh { get; set; }

        [JsonProperty("rescanStorageDuringFullVcenterRefresh", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? RescanStorageDuringFullVcenterRefresh { get; set; }

        [JsonProperty("downloadVmxFileDuringSnapshot", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? DownloadVmxFileDuringSnapshot { get; set; }

        [JsonProperty("createSnapshotDiskMetadataParallelism", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? CreateSnapshotDiskMetadataParallelism { get; set; }

        [JsonProperty("useRouteBasedIpSelectionForHyperv", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? UseRouteBasedIpSelectionForHyperv { get; set; }

        public string ToJson() => JsonConvert.SerializeObject(this);

        public static GlobalInfinityConfig FromJson(string data) => JsonConvert.DeserializeObject<GlobalInfinityConfig>(data);
    }
}
