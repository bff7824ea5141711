
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineUpdate
    {
        [Newtonsoft.Json.JsonProperty("maxNestedVsphereSnapshots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxNestedVsphereSnapshots { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshotConsistencyMandate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SnapshotConsistencyMandate? SnapshotConsistencyMandate { get; set; }

        [Newtonsoft.Json.JsonProperty("isVmPaused", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsVmPaused { get; set; }

        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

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

        [Newtonsoft.Json.JsonProperty("throttlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VmwareAdaptiveThrottlingSettings ThrottlingSettings { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VirtualMachineUpdate FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualMachineUpdate>(data);
        }
    
    }

    #pragma warning restore 108
}
