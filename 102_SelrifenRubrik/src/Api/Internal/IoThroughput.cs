namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class IoThroughput
    {
        [Newtonsoft.Json.JsonProperty("readBytePerSecond", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<TimeStat> ReadBytePerSecond { get; set; } = new System.Collections.ObjectModel.Collection<TimeStat>();

        [Newtonsoft.Json.JsonProperty("writeBytePerSecond", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<TimeStat> WriteBytePerSecond { get; set; } = new System.Collections.ObjectModel.Collection<TimeStat>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static IoThroughput FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<IoThroughput>(data);
        }
    }
}
