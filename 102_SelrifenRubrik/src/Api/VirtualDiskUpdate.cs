namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents a request to update a virtual disk.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class VirtualDiskUpdate
{
    /// <summary>Exclude this virtual disk from snapshots (true) or not (false).</summary>
    [Newtonsoft.Json.JsonProperty("excludeFromSnapshots", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public bool? ExcludeFromSnapshots { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static VirtualDiskUpdate FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualDiskUpdate>(data);
    }
}
#pragma warning restore 108
}
