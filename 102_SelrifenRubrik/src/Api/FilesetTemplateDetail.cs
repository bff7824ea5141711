namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;


	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class FilesetTemplateDetail 
	{
	    [JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Id { get; set; }
	
	    [JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string PrimaryClusterId { get; set; }
	
	    [JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Name { get; set; }
	
	    [JsonProperty("isArchived", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? IsArchived { get; set; }
	
	    [JsonProperty("hostCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? HostCount { get; set; }
	
	    [JsonProperty("shareCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public int? ShareCount { get; set; }
	
	    [JsonProperty("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? AllowBackupNetworkMounts { get; set; }
	
	    [JsonProperty("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }
	
	    [JsonProperty("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? UseWindowsVss { get; set; }
	
	    [JsonProperty("includes", Required = Newtonsoft.Json.Required.Always)]
	    [Required]
	    public System.Collections.Generic.ICollection<string> Includes { get; set; } = new System.Collections.ObjectModel.Collection<string>();
	
	    [JsonProperty("excludes", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Collections.Generic.ICollection<string> Excludes { get; set; }
	
	    [JsonProperty("exceptions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public System.Collections.Generic.ICollection<string> Exceptions { get; set; }
	
	    [JsonProperty("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    [JsonConverter(typeof(StringEnumConverter))]
	    public OperatingSystemType? OperatingSystemType { get; set; }
	
	    [JsonProperty("shareType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    [JsonConverter(typeof(StringEnumConverter))]
	    public ShareType? ShareType { get; set; }
	
	    [JsonProperty("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string PreBackupScript { get; set; }
	
	    [JsonProperty("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string PostBackupScript { get; set; }
	
	    [JsonProperty("backupScriptTimeout", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public long? BackupScriptTimeout { get; set; }
	
	    [JsonProperty("backupScriptErrorHandling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string BackupScriptErrorHandling { get; set; }
	
	
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static FilesetTemplateDetail FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetTemplateDetail>(data);
	    }
	}
}
