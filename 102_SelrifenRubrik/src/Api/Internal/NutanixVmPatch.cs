namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.Net.Http;
    using System.Net.Http.Headers;
    /// <summary>
    /// The fields to patch in the Nutanix virtual machine.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixVmPatch 
    {
        
        /// <summary>
        /// SLA Domain that has been assigned to the virtual machine.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }
        
        /// <summary>
        /// Defines if the VM is paused.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isPaused", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPaused { get; set; }

        /// <summary>
        /// Level of restore consistency assurance for the virtual machine.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("snapshotConsistencyMandate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public NutanixSnapshotConsistencyMandate? SnapshotConsistencyMandate { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixVmPatch FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixVmPatch>(data);
        }
    
    }

}
