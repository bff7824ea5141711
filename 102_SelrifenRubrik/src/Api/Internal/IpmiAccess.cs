namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class IpmiAccess
    {
        /// <summary>
        /// Flag for enabling HTTPS access
        /// </summary>
        [Newtonsoft.Json.JsonProperty("https", Required = Newtonsoft.Json.Required.Always)]
        public bool Https { get; set; }

        /// <summary>
        /// Flag for enabling iKVM access
        /// </summary>
        [Newtonsoft.Json.JsonProperty("iKvm", Required = Newtonsoft.Json.Required.Always)]
        public bool IKvm { get; set; }

        /// <summary>
        /// Flag for enabling virtual media access
        /// </summary>
        [Newtonsoft.Json.JsonProperty("virtualMedia", Required = Newtonsoft.Json.Required.Always)]
        public bool VirtualMedia { get; set; }

        /// <summary>
        /// Flag for enabling ssh access
        /// </summary>
        [Newtonsoft.Json.JsonProperty("ssh", Required = Newtonsoft.Json.Required.Always)]
        public bool Ssh { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static IpmiAccess FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IpmiAccess>(data);
        }
    }
}
