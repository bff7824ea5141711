namespace Selrifen.Rubrik.Api
{
	using System = global::System;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using System.ComponentModel.DataAnnotations;


	[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
	public class HostDetail 
	{
	    [JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Id { get; set; }
	
	    [JsonProperty("hostname", Required = Newtonsoft.Json.Required.Always)]
	    [Required(AllowEmptyStrings = true)]
	    public string Hostname { get; set; }
	
	    [JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string PrimaryClusterId { get; set; }
	
	    [JsonProperty("operatingSystem", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string OperatingSystem { get; set; }
	
	    [JsonProperty("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string OperatingSystemType { get; set; }
	
	    [JsonProperty("status", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string Status { get; set; }
	
	    [JsonProperty("nasBaseConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public NasBaseConfig NasBaseConfig { get; set; }
	
	    [JsonProperty("organizationId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string OrganizationId { get; set; }
	
	    [JsonProperty("organizationName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string OrganizationName { get; set; }
	
	    [JsonProperty("agentId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public string AgentId { get; set; }
	
	    [JsonProperty("compressionEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
	    public bool? CompressionEnabled { get; set; }
	
	    [JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
	    public bool IsRelic { get; set; }
	
	
	    public string ToJson() 
	    {
	        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
	    }
	
	    public static HostDetail FromJson(string data) 
	    {
	        return Newtonsoft.Json.JsonConvert.DeserializeObject<HostDetail>(data);
	    }
	}
}
