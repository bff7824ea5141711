namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;


	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class FilesetSummary 
	{
	    [JsonProperty("includes", Required = Newtonsoft.Json.Required.Always)]
	    [Required]
	    public System.Collections.Generic.ICollection<string> Includes { get; set; } = new System.Collections.ObjectModel.Collection<string>();
	
	    [JsonProperty("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? AllowBackupNetworkMounts { get; set; }
	
	    [JsonProperty("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }
	
	    [JsonProperty("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? UseWindowsVss { get; set; }
	
	    [JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Id { get; set; }
	
	    [JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Name { get; set; }
	
	    [JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string ConfiguredSlaDomainId { get; set; }
	
	    [JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string ConfiguredSlaDomainName { get; set; }
	
	    [JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string PrimaryClusterId { get; set; }
	
	    [JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string HostId { get; set; }
	
	    [JsonProperty("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string ShareId { get; set; }
	
	    [JsonProperty("hostName", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string HostName { get; set; }
	
	    [JsonProperty("templateId", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string TemplateId { get; set; }
	
	    [JsonProperty("templateName", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string TemplateName { get; set; }
	
	    [JsonProperty("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string OperatingSystemType { get; set; }
	
	    [JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string EffectiveSlaDomainId { get; set; }
	
	    [JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string EffectiveSlaDomainName { get; set; }
	
	    [JsonProperty("excludes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Collections.Generic.ICollection<string> Excludes { get; set; }
	
	    [JsonProperty("exceptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Collections.Generic.ICollection<string> Exceptions { get; set; }
	
	    [JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
	    public bool IsRelic { get; set; }
	
	
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static FilesetSummary FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetSummary>(data);
	    }
	}
}
