namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LocalCallistoConfig
    {
        [Newtonsoft.Json.JsonProperty("establishConnectionTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? EstablishConnectionTimeoutInSeconds { get; set; }

        [Newtonsoft.Json.JsonProperty("socketReadTimeoutInSeconds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SocketReadTimeoutInSeconds { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static LocalCallistoConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalCallistoConfig>(data);
        }
    
    }
}
