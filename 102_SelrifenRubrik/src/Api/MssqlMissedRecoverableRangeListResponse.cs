
/*
 * The same three-member list envelope as the other list responses, here carrying missed
 * recoverable ranges. None of hasMore, data or total is required, so an empty JSON object
 * deserializes to an instance with all three null.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlMissedRecoverableRangeListResponse
    {
        [JsonProperty("hasMore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<MssqlMissedRecoverableRange> Data { get; set; }

        /// <summary>
        /// Nullable so that an absent count can be told apart from zero. Nothing here checks it
        /// against the number of items in Data.
        /// </summary>
        [JsonProperty("total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlMissedRecoverableRangeListResponse FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlMissedRecoverableRangeListResponse>(data);
        }
    }
}
