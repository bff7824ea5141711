namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class IpmiUpdate
    {
        [Newtonsoft.Json.JsonProperty("password", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Password { get; set; }

        [Newtonsoft.Json.JsonProperty("access", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public IpmiAccessUpdate Access { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static IpmiUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IpmiUpdate>(data);
        }
    
    }
}
