namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>Update virtual disk.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualDiskUpdate 
    {
        /// <summary>Specifies whether the virtual disk is excluded from the snapshots.</summary>
        [Newtonsoft.Json.JsonProperty("excludeFromSnapshots", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ExcludeFromSnapshots { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VirtualDiskUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualDiskUpdate>(data);
        }
    
    }
}
