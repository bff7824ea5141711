namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class Iops
    {
        [Newtonsoft.Json.JsonProperty("readsPerSecond", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<TimeStat> ReadsPerSecond { get; set; } = new System.Collections.ObjectModel.Collection<TimeStat>();

        [Newtonsoft.Json.JsonProperty("writesPerSecond", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<TimeStat> WritesPerSecond { get; set; } = new System.Collections.ObjectModel.Collection<TimeStat>();

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static Iops FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<Iops>(data);
        }
    }
}
