namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class InternalGarbageCollectStatusResult
    {
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        public bool Status { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static InternalGarbageCollectStatusResult FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InternalGarbageCollectStatusResult>(data);
        }
    }
}
