namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>Virtual disk.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualDiskSummary 
    {
        /// <summary>ID of the virtual disk.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        /// <summary>Filename of the virtual disk.</summary>
        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileName { get; set; }
    
        /// <summary>Name of the VM with the virtual disk attached to it.</summary>
        [Newtonsoft.Json.JsonProperty("vmName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VmName { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VirtualDiskSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualDiskSummary>(data);
        }
    
    }
}
