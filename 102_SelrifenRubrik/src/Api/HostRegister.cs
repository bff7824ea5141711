using NasConfig = Selrifen.Rubrik.Api.Internal.NasConfig;
namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.ComponentModel.DataAnnotations;


    /// <summary>
    /// Payload to register host
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HostRegister 
	{
	    [JsonProperty("hostname", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Hostname { get; set; }

        /// <summary>
        /// This flag is used to indicate if a host has Rubrik agent installed.
        /// </summary>
	    [JsonProperty("hasAgent", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? HasAgent { get; set; }

	    [JsonProperty("organizationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string OrganizationId { get; set; }

        /// <summary>
        /// Configuration payload for a network share.
        /// </summary>
	    [JsonProperty("nasConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public NasConfig NasConfig { get; set; }


	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static HostRegister FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<HostRegister>(data);
	    }
	}
}
