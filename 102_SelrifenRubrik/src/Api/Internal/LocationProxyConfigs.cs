namespace Selrifen.Rubrik.Api.Internal {
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    /// <summary>Configuration for proxies. This defines a single proxy object, where multiple proxies can be specified for each location. The protocol of each of the proxy objects needs to be unique.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LocationProxyConfigs 
    {
        /// <summary>Configs for proxy which can be used for archival sources. Typically this is a HTTPS proxy. There is only expected to be one proxy object on the Cluster with this proxy config.</summary>
        [Newtonsoft.Json.JsonProperty("archivalProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ArchivalProxyConfig { get; set; }
        
        /// <summary>Configs for proxy which can be used for relics and compute. Typically this is a NBD proxy. There should only be one proxy object with this config on the cluster.</summary>
        [Newtonsoft.Json.JsonProperty("computeProxyConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LocationProxyConfig ComputeProxyConfig { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocationProxyConfigs FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocationProxyConfigs>(data);
        }
    }
}
