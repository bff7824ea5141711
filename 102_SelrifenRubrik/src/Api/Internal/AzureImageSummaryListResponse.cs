/*
 * Carries one page of cloud image summaries from a list call, with an optional continuation flag
 * and an overall count, and round-trips it through JSON with Newtonsoft.Json. No member is
 * required, so an empty JSON object deserialises to an instance whose properties are all null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System.Collections.Generic;

    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Representation of a successful response to a request for a cloud image summary list.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureImageSummaryListResponse
    {

        /// <summary>
        /// Null when the flag is absent from the response, which is distinct from false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// Null rather than empty when the data member is missing, so check for null before
        /// iterating.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<CloudImageSummary> Data { get; set; }
        
        /// <summary>
        /// Kept nullable so that a response without a count is distinct from a total of zero.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AzureImageSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureImageSummaryListResponse>(data);
        }
    }
}
