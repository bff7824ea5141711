using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>Configuration for node in cluster</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NodeConfig
    {
        [Newtonsoft.Json.JsonPropertyAttribute("managementIpConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public IpConfig ManagementIpConfig { get; set; } = new IpConfig();

        [Newtonsoft.Json.JsonPropertyAttribute("ipmiIpConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IpConfig IpmiIpConfig { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dataIpConfig", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public IpConfig DataIpConfig { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("vlanIpConfigs", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VlanIp> VlanIpConfigs { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static NodeConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NodeConfig>(data);
        }
    }
}
