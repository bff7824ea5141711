namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents VMware missed recovery snapshot configuration parameters.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class UpdateMountConfig
{
    /// <summary>Whether the missed recovery snapshot should be powered on or off.</summary>
    [Newtonsoft.Json.JsonProperty("powerStatus", Required = Newtonsoft.Json.Required.Always)]
    public bool PowerStatus { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static UpdateMountConfig FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateMountConfig>(data);
    }
}
#pragma warning restore 108
}
