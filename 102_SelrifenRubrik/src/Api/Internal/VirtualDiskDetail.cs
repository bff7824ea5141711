namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>Virtual disk.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualDiskDetail 
    {
        /// <summary>ID of the virtual disk.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Id { get; set; }
    
        /// <summary>Filename of the virtual disk.</summary>
        [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string FileName { get; set; }
    
        /// <summary>Device key of the virtual disk.</summary>
        [Newtonsoft.Json.JsonProperty("deviceKey", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? DeviceKey { get; set; }
    
        /// <summary>Size of the virtual disk in bytes.</summary>
        [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Size { get; set; }
    
        /// <summary>Specifies whether the virtual disk is excluded from the snapshots.</summary>
        [Newtonsoft.Json.JsonProperty("excludeFromSnapshots", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ExcludeFromSnapshots { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VirtualDiskDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualDiskDetail>(data);
        }
    
    }
}
