namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineBulkUpdate 
    {
        /// <summary>
        /// An array of global IDs of the vSphere VMs. The VMs can belong to the same or to different vCenter Server instances.
        /// </summary>
        [JsonProperty("vmIds", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> VmIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
        
        /// <summary>
        /// The current property of the virtual machine that must be changed.
        /// </summary>
        [JsonProperty("updateProperty", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public VirtualMachineUpdateWithSecret UpdateProperty { get; set; } = new VirtualMachineUpdateWithSecret();
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineBulkUpdate FromJson(string data) {
            return JsonConvert.DeserializeObject<VirtualMachineBulkUpdate>(data);
        }
    }
}
