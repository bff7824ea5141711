using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
#pragma warning disable // Disable all warnings

    using System = global::System;

    /// <summary>
    /// This schema describes all the configuration variables needed in a frontend service
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class GlobalCrystalConfig
    {
        [Newtonsoft.Json.JsonProperty("enableSingleNodeMode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableSingleNodeMode { get; set; }

        [Newtonsoft.Json.JsonProperty("isCommunityEdition", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsCommunityEdition { get; set; }

        [Newtonsoft.Json.JsonProperty("enableDataNetworkConfiguration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableDataNetworkConfiguration { get; set; }

        [Newtonsoft.Json.JsonProperty("enableIpmiConfiguration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableIpmiConfiguration { get; set; }

        [Newtonsoft.Json.JsonProperty("useRemoteReplicationRetentionPanel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseRemoteReplicationRetentionPanel { get; set; }

        [Newtonsoft.Json.JsonProperty("useLocalReplicationRetentionPanel", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseLocalReplicationRetentionPanel { get; set; }

        /// <summary>
        /// feature flag to enable bandwidth controls in ui. When enabled, view requires some changes to enable configuration of bandwidth schedule by the user through ui
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableThrottlingUi", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableThrottlingUi { get; set; }

        /// <summary>
        /// ttl of the API token
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiTokenTimeToLiveMinutes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ApiTokenTimeToLiveMinutes { get; set; }

        /// <summary>
        /// max number of api tokens allowed per user
        /// </summary>
        [Newtonsoft.Json.JsonProperty("apiTokensPerUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ApiTokensPerUser { get; set; }

        [Newtonsoft.Json.JsonProperty("missedSnapshotActivityInterval", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MissedSnapshotActivityInterval { get; set; }

        [Newtonsoft.Json.JsonProperty("enableMissedSnapshotsPage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableMissedSnapshotsPage { get; set; }

        [Newtonsoft.Json.JsonProperty("enableMissedSnapshotsDiagnostic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableMissedSnapshotsDiagnostic { get; set; }

        /// <summary>
        /// pagination limit for unmanaged object
        /// </summary>
        [Newtonsoft.Json.JsonProperty("unmanagedObjectPaginationLimit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? UnmanagedObjectPaginationLimit { get; set; }

        /// <summary>
        /// Delay to wait for global search option in seconds
        /// </summary>
        [Newtonsoft.Json.JsonProperty("globalSearchLoadDelayInSec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? GlobalSearchLoadDelayInSec { get; set; }

        /// <summary>
        /// enables convert to cloud question to user for cloud enablement
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableConvertToCloud", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableConvertToCloud { get; set; }

        /// <summary>
        /// To Enable or Disable native cloud workloads for sofs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableNativeCloudWorkloads", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableNativeCloudWorkloads { get; set; }

        /// <summary>
        /// To Enable or Disable windows volume group for sofs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableWindowsVolumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableWindowsVolumeGroup { get; set; }

        /// <summary>
        /// To Enable or Disable storage array volume group for sofs
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableStorageArrayVolumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableStorageArrayVolumeGroup { get; set; }

        /// <summary>
        /// Tracer name
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tracerName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TracerName { get; set; }

        /// <summary>
        /// Tracer address
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tracerAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string TracerAddress { get; set; }

        /// <summary>
        /// Tracer port
        /// </summary>
        [Newtonsoft.Json.JsonProperty("tracerPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? TracerPort { get; set; }

        /// <summary>
        /// Replace java script zxcvbn library with native java library to check user password strength
        /// </summary>
        [Newtonsoft.Json.JsonProperty("useZxcvbnForUserPasswords", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseZxcvbnForUserPasswords { get; set; }

        /// <summary>
        /// Flag to enable KMIP and key rotation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableKmipAndKeyRotation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableKmipAndKeyRotation { get; set; }

        /// <summary>
        /// Shows/hides the Rubrik HyperV on Azure toggle
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isHyperVAzureLaunchOnCloudEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsHyperVAzureLaunchOnCloudEnabled { get; set; }

        /// <summary>
        /// To Enable or Disable DCA archival location creation.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enableDcaArchivalLocationCreation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableDcaArchivalLocationCreation { get; set; }

        /// <summary>
        /// Max length for exception msg
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxUserVisibleExceptionTruncationChars", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxUserVisibleExceptionTruncationChars { get; set; }

        /// <summary>
        /// Max length for notification message
        /// </summary>
        [Newtonsoft.Json.JsonProperty("maxNotificationMessageTruncationChars", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNotificationMessageTruncationChars { get; set; }

        /// <summary>
        /// To Enable or Disable preserve MOID feature.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("enablePreserveMoidOption", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnablePreserveMoidOption { get; set; }

        /// <summary>
        /// Config to adjust frequency of fetching object counts on cloud instance overview panel
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectCountValueRefreshInterval", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ObjectCountValueRefreshInterval { get; set; }

        /// <summary>
        /// Config to disable downloading files for vmdk and hdv virtual disks in hv/vsphere directory and fsbased backups of cluster in schedule view for sofs archival locations
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isDownloadFileFromSnapshotDisabledOnCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsDownloadFileFromSnapshotDisabledOnCluster { get; set; }

        /// <summary>
        /// Config to enable email notification
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isEmailNotificationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsEmailNotificationEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("enableIsilonIntegration", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableIsilonIntegration { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static GlobalCrystalConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalCrystalConfig>(data);
        }
    }

#pragma warning restore
}
