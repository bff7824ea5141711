namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents protected Snappable.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class Snappable
{
    /// <summary>ID of the corresponding object.</summary>
    [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Id { get; set; }
    
    [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Name { get; set; }
    
    /// <summary>ID of the SLA Domain configured on this object.</summary>
    [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string ConfiguredSlaDomainId { get; set; }
    
    /// <summary>Name of the SLA Domain configured on this object.</summary>
    [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string ConfiguredSlaDomainName { get; set; }
    
    /// <summary>ID of the cluster primarily managing this object.</summary>
    [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string PrimaryClusterId { get; set; }
    
    /// <summary>Describes whether the SLA Domain was directly configured on the object or the reason the SLA Domain is inherited from a parent object.</summary>
    [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public SlaAssignment SlaAssignment { get; set; }
    
    [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string EffectiveSlaDomainId { get; set; }
    
    [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string EffectiveSlaDomainName { get; set; }
    
    /// <summary>ID of the object whose SLA assignment is the cause or inheritance for the current SLA Domain assignment.</summary>
    [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string EffectiveSlaSourceObjectId { get; set; }
    
    /// <summary>Name of the object whose SLA assignment is the cause or inheritance for the current SLA Domain assignment.</summary>
    [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string EffectiveSlaSourceObjectName { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static Snappable FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<Snappable>(data);
    }
}
#pragma warning restore 108
}
