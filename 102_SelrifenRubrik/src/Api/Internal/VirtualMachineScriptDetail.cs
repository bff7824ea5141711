namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineScriptDetail 
    {
        /// <summary>
        /// The script path. This script path must be valid on all protected VMs that have their slaAssignment set to Derived. Rubrik runs the script on these VMs regardless of their current SLA Domain.
        /// </summary>
        [JsonProperty("scriptPath", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ScriptPath { get; set; }
        
        /// <summary>
        /// The timeout for the script in seconds.
        /// </summary>
        [JsonProperty("timeoutMs", Required = Required.Always)]
        public long TimeoutMs { get; set; }
        
        [JsonProperty("failureHandling", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public ScriptErrorAction FailureHandling { get; set; }
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineScriptDetail FromJson(string data) {
            return JsonConvert.DeserializeObject<VirtualMachineScriptDetail>(data);
        }
    }
}
