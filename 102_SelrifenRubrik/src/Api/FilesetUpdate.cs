namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// Payload to update the Fileset
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class FilesetUpdate 
	{
        /// <summary>
        /// The SLA Domain ID to set for the Fileset.
        /// </summary>
	    [JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string ConfiguredSlaDomainId { get; set; }


	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static FilesetUpdate FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetUpdate>(data);
	    }
	}
}
