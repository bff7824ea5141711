namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents a patch request for a vCenter.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class VcenterPatch
{
    /// <summary>Base64 encoded CA bundle.</summary>
    [Newtonsoft.Json.JsonProperty("caCerts", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string CaCerts { get; set; }
    
    [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string ConfiguredSlaDomainId { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static VcenterPatch FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<VcenterPatch>(data);
    }
}
#pragma warning restore 108
}
