namespace Selrifen.Rubrik.Api
{
    using System = global::System;

    /// <summary>
    /// CDM Schema for a VMware host update request.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmwareHostUpdate
    {
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static VmwareHostUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VmwareHostUpdate>(data);
        }
    }
}
