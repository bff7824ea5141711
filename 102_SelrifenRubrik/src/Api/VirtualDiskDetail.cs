namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents a summary of the virtual disk.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class VirtualDiskDetail
{
    [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string Id { get; set; }
    
    /// <summary>Name of the disk.</summary>
    [Newtonsoft.Json.JsonProperty("fileName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string FileName { get; set; }
    
    /// <summary>Device Key.</summary>
    [Newtonsoft.Json.JsonProperty("deviceKey", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? DeviceKey { get; set; }
    
    /// <summary>Size.</summary>
    [Newtonsoft.Json.JsonProperty("size", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? Size { get; set; }
    
    /// <summary>Exclude this virtual disk from snapshots (true) or not (false).</summary>
    [Newtonsoft.Json.JsonProperty("excludeFromSnapshots", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? ExcludeFromSnapshots { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static VirtualDiskDetail FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualDiskDetail>(data);
    }
}
#pragma warning restore 108
}
