namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class KmipConfigurationDetail
    {
        [Newtonsoft.Json.JsonProperty("username", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Username { get; set; }

        [Newtonsoft.Json.JsonProperty("serverAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServerAddress { get; set; }

        [Newtonsoft.Json.JsonProperty("serverCertificate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ServerCertificate { get; set; }

        [Newtonsoft.Json.JsonProperty("serverPort", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ServerPort { get; set; }

        [Newtonsoft.Json.JsonProperty("clientCertificate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClientCertificate { get; set; }

        [Newtonsoft.Json.JsonProperty("isPasswordSet", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsPasswordSet { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static KmipConfigurationDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<KmipConfigurationDetail>(data);
        }
    
    }
}
