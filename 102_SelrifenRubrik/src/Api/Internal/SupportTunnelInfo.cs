
namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SupportTunnelInfo
    {
        [Newtonsoft.Json.JsonProperty("isTunnelEnabled", Required = Newtonsoft.Json.Required.Always)]
        public bool IsTunnelEnabled { get; set; }

        [Newtonsoft.Json.JsonProperty("port", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? Port { get; set; }

        [Newtonsoft.Json.JsonProperty("enabledTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? EnabledTime { get; set; }

        [Newtonsoft.Json.JsonProperty("lastActivityTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? LastActivityTime { get; set; }

        [Newtonsoft.Json.JsonProperty("inactivityTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? InactivityTimeoutInSeconds { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static SupportTunnelInfo FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SupportTunnelInfo>(data);
        }
    }
}
