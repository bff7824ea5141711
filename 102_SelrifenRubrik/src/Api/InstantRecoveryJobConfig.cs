#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class InstantRecoveryJobConfig
    {
        [Newtonsoft.Json.JsonProperty("vmName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? VmName { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("disableNetwork", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? DisableNetwork { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("removeNetworkDevices", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RemoveNetworkDevices { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("powerOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PowerOn { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("keepMacAddresses", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? KeepMacAddresses { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("preserveMoid", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PreserveMoid { get; set; } = false;
    
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? HostId { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("vlan", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Vlan { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static InstantRecoveryJobConfig? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InstantRecoveryJobConfig>(data);
        }

    }
}

#pragma warning restore // Restore warnings
