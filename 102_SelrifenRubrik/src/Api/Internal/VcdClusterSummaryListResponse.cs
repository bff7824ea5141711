/*
 * Wraps one page of VcdClusterSummary records for JSON exchange, together with hasMore and total.
 * All three members are optional and nullable, so an absent member reads as null and ToJson leaves
 * it out again.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdClusterSummaryListResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        /// <summary>
        /// Data stays null, not empty, when the JSON has no data member, so callers need a null
        /// check before iterating.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<VcdClusterSummary> Data { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdClusterSummaryListResponse" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdClusterSummaryListResponse FromJson(string data)
        {
            // Each element of data is read with VcdClusterSummary's rules, so a single item
            // missing a required member fails the whole page.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdClusterSummaryListResponse>(data);
        }
    }
}
