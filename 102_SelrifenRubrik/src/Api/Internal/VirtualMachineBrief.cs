namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineBrief 
    {
        /// <summary>
        /// Rubrik generated unique id.
        /// </summary>
        [JsonProperty("id", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        /// <summary>
        /// The name of the VM; e.g. "vm1"
        /// </summary>
        [JsonProperty("name", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Name { get; set; }
        
        /// <summary>
        /// The name of an SLA Domain that is assigned directly to the object. If there is no SLA Domain assigned directly to the object, the value is null.
        /// </summary>
        [JsonProperty("slaDomainName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string SlaDomainName { get; set; }
        
        /// <summary>
        /// The name of the SLA Domain that applies to the object. The effective SLA Domain may be an SLA Domain assigned directly to the object or an SLA Domain assigned to an ancestor object.
        /// </summary>
        [JsonProperty("effectiveSlaDomainName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaDomainName { get; set; }
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineBrief FromJson(string data) {
            return JsonConvert.DeserializeObject<VirtualMachineBrief>(data);
        }
    }
}
