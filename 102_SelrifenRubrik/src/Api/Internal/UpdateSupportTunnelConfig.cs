namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UpdateSupportTunnelConfig
    {
        [Newtonsoft.Json.JsonProperty("isTunnelEnabled", Required = Newtonsoft.Json.Required.Always)]
        public bool IsTunnelEnabled { get; set; }
        
        [Newtonsoft.Json.JsonProperty("inactivityTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public long? InactivityTimeoutInSeconds { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static UpdateSupportTunnelConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UpdateSupportTunnelConfig>(data);
        }
    
    }

}
