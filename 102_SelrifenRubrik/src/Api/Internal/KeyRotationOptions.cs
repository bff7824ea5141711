namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class KeyRotationOptions
    {
        [Newtonsoft.Json.JsonProperty("keyProtection", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public KeyProtection KeyProtection { get; set; }

        [Newtonsoft.Json.JsonProperty("keyRecovery", Required = Newtonsoft.Json.Required.Always)]
        public bool KeyRecovery { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static KeyRotationOptions FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<KeyRotationOptions>(data);
        }
    
    }
}
