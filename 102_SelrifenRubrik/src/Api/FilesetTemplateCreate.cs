namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using System.Linq;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// Payload to create a Fileset Template
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class FilesetTemplateCreate 
	{
        /// <summary>
        /// Whether to allow backup of network mounts.
        /// </summary>
	    [JsonProperty("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? AllowBackupNetworkMounts { get; set; }

        /// <summary>
        /// Whether to allow backup of hidden folders in network mounts.
        /// </summary>
	    [JsonProperty("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }

        /// <summary>
        /// Whether to use Volume Shadow Copy Service when taking snapshots.
        /// </summary>
	    [JsonProperty("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? UseWindowsVss { get; set; }

	    [JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Name { get; set; }

        /// <summary>
        /// A list of string values specifying the directories or file paths to exclude from backups.
        /// </summary>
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

        /// <summary>
        /// Contents of the script.
        /// </summary>
	    [JsonProperty("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string PreBackupScript { get; set; }

        /// <summary>
        /// Contents of the script.
        /// </summary>
	    [JsonProperty("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string PostBackupScript { get; set; }

        /// <summary>
        /// Script execution timeout value.
        /// </summary>
	    [JsonProperty("backupScriptTimeout", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public long? BackupScriptTimeout { get; set; }

	    [JsonProperty("backupScriptErrorHandling", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string BackupScriptErrorHandling { get; set; }

        /// <summary>
        /// A list of string values specifying the directories to explicitly include for backup.
        /// </summary>
	    [JsonProperty("includes", Required = Newtonsoft.Json.Required.Always)]
	    [Required]
	    public System.Collections.Generic.ICollection<string> Includes { get; set; } = new System.Collections.ObjectModel.Collection<string>();


	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static FilesetTemplateCreate FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetTemplateCreate>(data);
	    }
	}
}
