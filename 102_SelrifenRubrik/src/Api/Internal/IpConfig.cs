namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class IpConfig
    {
        /// <summary>
        /// IP address in CIDR format
        /// Note: IPv6 addresses are not supported with an IPv6 gateway
        /// 
        /// example:
        /// 203.0.113.6/19
        /// </summary>
        [Newtonsoft.Json.JsonProperty("address", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Address { get; set; }

        /// <summary>
        /// Subnet mask address
        /// 
        /// example:
        /// 255.255.240.0
        /// </summary>
        [Newtonsoft.Json.JsonProperty("netmask", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Netmask { get; set; }

        /// <summary>
        /// Gateway address
        /// 
        /// example:
        /// 203.0.113.1
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gateway", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Gateway { get; set; }

        /// <summary>
        /// VLAN ID
        /// 
        /// example:
        /// 64
        /// </summary>
        [Newtonsoft.Json.JsonProperty("vlan", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Vlan { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static IpConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IpConfig>(data);
        }
    }
}
