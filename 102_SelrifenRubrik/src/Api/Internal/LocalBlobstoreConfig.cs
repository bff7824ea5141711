namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LocalBlobstoreConfig
    {
        [Newtonsoft.Json.JsonProperty("consolidateJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ConsolidateJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("crossJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? CrossJobInMemorySemShares { get; set; }

        [Newtonsoft.Json.JsonProperty("reverseJobInMemorySemShares", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? ReverseJobInMemorySemShares { get; set; }


        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static LocalBlobstoreConfig FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocalBlobstoreConfig>(data);
        }
    
    }
}
