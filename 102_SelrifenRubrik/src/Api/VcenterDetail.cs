using RefreshableObjectConnectionStatus = Selrifen.Rubrik.Api.Internal.RefreshableObjectConnectionStatus;
namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents the vCenter.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class VcenterDetail
{
    [Newtonsoft.Json.JsonProperty("connectionStatus", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public RefreshableObjectConnectionStatus ConnectionStatus { get; set; } = new RefreshableObjectConnectionStatus();
    
    /// <summary>Base64 encoded CA bundle.</summary>
    [Newtonsoft.Json.JsonProperty("caCerts", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string CaCerts { get; set; }
    
    [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string ConfiguredSlaDomainId { get; set; }
    
    [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Id { get; set; }
    
    [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Name { get; set; }
    
    [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string ConfiguredSlaDomainName { get; set; }
    
    /// <summary>The ID of the cluster the vCenter is assigned to.</summary>
    [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string PrimaryClusterId { get; set; }
    
    /// <summary>Rubrik vCenter Hostname.</summary>
    [Newtonsoft.Json.JsonProperty("hostname", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Hostname { get; set; }
    
    /// <summary>Rubrik vCenter User.</summary>
    [Newtonsoft.Json.JsonProperty("username", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Username { get; set; }
    
    /// <summary>Desired conflict resolution behavior.</summary>
    [Newtonsoft.Json.JsonProperty("conflictResolutionAuthz", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public ConflictResolutionAuthz? ConflictResolutionAuthz { get; set; }
    
    [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Status { get; set; }
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static VcenterDetail FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<VcenterDetail>(data);
    }
}
#pragma warning restore 108
}
