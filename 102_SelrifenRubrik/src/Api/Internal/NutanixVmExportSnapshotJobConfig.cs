namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixVmExportSnapshotJobConfig 
    {
        
        [Newtonsoft.Json.JsonPropertyAttribute("removeNetworkDevices", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? RemoveNetworkDevices { get; set; } = false;

        /// <summary>
        /// The Nutanix cluster UUID of the cluster where the export snapshot job puts the exported VM.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("nutanixClusterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixClusterId { get; set; }
        
        /// <summary>
        /// The name of the new exported VM.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vmName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VmName { get; set; }
        
        /// <summary>
        /// Whether the export snapshot job should power on the exported VM after the job has completed successfully.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("powerOn", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? PowerOn { get; set; }

        /// <summary>
        /// Identifier for the Nutanix storage container where the export snapshot job puts the exported VM.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("containerNaturalId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ContainerNaturalId { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixVmExportSnapshotJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixVmExportSnapshotJobConfig>(data);
        }
    
    }

}
