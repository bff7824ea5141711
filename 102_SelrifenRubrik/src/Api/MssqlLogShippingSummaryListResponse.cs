
/*
 * Wraps a collection of log-shipping summaries with an optional more-items flag and an optional
 * total. Every member is optional, and the object is converted to and from JSON by the same
 * ToJson/FromJson pair as the item type.
 */
namespace Selrifen.Rubrik.Api
{
    using global::Newtonsoft.Json;
    using global::System.Collections.Generic;
    using global::System.ComponentModel.DataAnnotations;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class MssqlLogShippingSummaryListResponse
    {
        [JsonProperty("hasMore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        /// <summary>
        /// Stays null when the JSON has no data key, so check it before iterating. Each element is
        /// read under MssqlLogShippingSummary's own required-member rules, so one incomplete item
        /// makes the whole FromJson call throw.
        /// </summary>
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ICollection<MssqlLogShippingSummary> Data { get; set; }

        [JsonProperty("total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return JsonConvert.SerializeObject(this);
        }
        
        public static MssqlLogShippingSummaryListResponse FromJson(string data) 
        {
            return JsonConvert.DeserializeObject<MssqlLogShippingSummaryListResponse>(data);
        }
    }
}
