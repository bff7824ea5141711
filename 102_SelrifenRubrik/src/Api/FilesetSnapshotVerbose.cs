namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;


	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class FilesetSnapshotVerbose 
	{
	    [JsonProperty("hasFingerprint", Required = Newtonsoft.Json.Required.Always)]
	    public bool HasFingerprint { get; set; }
	
	    [JsonProperty("partitionPaths", Required = Newtonsoft.Json.Required.Always)]
	    [Required]
	    public System.Collections.Generic.ICollection<string> PartitionPaths { get; set; } = new System.Collections.ObjectModel.Collection<string>();
	
	
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static FilesetSnapshotVerbose FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetSnapshotVerbose>(data);
	    }
	}
}
