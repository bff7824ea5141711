namespace Selrifen.Rubrik.Api
{
    using System = global::System;

    /// <summary>
    /// The JSON schema for VM Guest Script Run Configurations.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmGuestScriptRunConfig
    {
        [Newtonsoft.Json.JsonProperty("phase", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Phase Phase { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static VmGuestScriptRunConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VmGuestScriptRunConfig>(data);
        }
    }
}
