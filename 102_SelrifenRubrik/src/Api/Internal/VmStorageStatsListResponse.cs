
namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 108 // Member hides inherited member (no 'new' specified)

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VmStorageStatsListResponse 
    {

        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VmStorageStats> Data { get; set; }

        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson()
        {
            return global::Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static VmStorageStatsListResponse FromJson(string data)
        {
            return global::Newtonsoft.Json.JsonConvert.DeserializeObject<VmStorageStatsListResponse>(data);
        }
    
    }

    #pragma warning restore 108
}
