using BaseGuestCredential = Selrifen.Rubrik.Api.Internal.BaseGuestCredential;
namespace Selrifen.Rubrik.Api
{
    using System = global::System;

    /// <summary>
    /// CDM JSON schema for virtual machine update with secret.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineUpdateWithSecret
    {
        [Newtonsoft.Json.JsonProperty("maxNestedVsphereSnapshots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNestedVsphereSnapshots { get; set; }

        [Newtonsoft.Json.JsonProperty("isVmPaused", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsVmPaused { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <summary>
        /// This enum is used to represent Snapshot consistency mandate properties.
        /// 
        /// BEST_EFFORT indicates that the snapshot is taken in a best effort mode.
        /// CRASH_CONSISTENT indicates that the snapshot is taken in a crash consistent mode.
        /// FILE_SYSTEM_CONSISTENT indicates that the snapshot is taken in a file system consistent mode.
        /// APPLICATION_CONSISTENT indicates that the snapshot is taken in an application consistent mode.
        /// AUTO indicates that the snapshot is set up automatically based on the supported features.
        /// FROM_HOST indicates that the snapshot is taken depending on the current host setting.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotConsistencyMandate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SnapshotConsistencyMandate? SnapshotConsistencyMandate { get; set; }

        [Newtonsoft.Json.JsonProperty("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PreBackupScript { get; set; }

        [Newtonsoft.Json.JsonProperty("postSnapScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PostSnapScript { get; set; }

        [Newtonsoft.Json.JsonProperty("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PostBackupScript { get; set; }

        [Newtonsoft.Json.JsonProperty("isArrayIntegrationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsArrayIntegrationEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudInstantiationSpec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }

        /// <summary>
        /// Set of thresholds to be checked to adaptively throttle a VMWare vmknbd backups.
        /// VMWare thresholds
        /// - IO Latency
        /// - Datastore IO Latency
        /// - CPU Utilization
        /// </summary>
        [Newtonsoft.Json.JsonProperty("throttlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VmwareAdaptiveThrottlingSettings ThrottlingSettings { get; set; }

        [Newtonsoft.Json.JsonProperty("guestCredential", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BaseGuestCredential GuestCredential { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static VirtualMachineUpdateWithSecret FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualMachineUpdateWithSecret>(data);
        }
    }
}
