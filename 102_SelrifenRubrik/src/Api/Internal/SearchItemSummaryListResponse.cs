using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SearchItemSummaryListResponse 
    {
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SearchItemSummary> Data { get; set; }
    
        [JsonProperty("total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        [JsonProperty("hasMore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static SearchItemSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SearchItemSummaryListResponse>(data);
        }
    }
}
