/*
 * Holds one page of cloud instance summaries from a list call and converts it to and from JSON
 * with Newtonsoft.Json. All three members are optional: a missing JSON member leaves its property
 * null, and a null property is left out of the output.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System.Collections.Generic;

    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Representation of a successful response to a request for a cloud instance summary list.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AwsInstanceSummaryListResponse
    {

        /// <summary>
        /// Null when the response omitted the flag, so check HasValue rather than treating null as
        /// false.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        [global::Newtonsoft.Json.JsonPropertyAttribute("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<CloudInstanceSummary> Data { get; set; }
        
        /// <summary>
        /// Nullable so that an absent count stays distinct from a real total of zero.
        /// </summary>
        [global::Newtonsoft.Json.JsonPropertyAttribute("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static AwsInstanceSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AwsInstanceSummaryListResponse>(data);
        }
    
    }
}
