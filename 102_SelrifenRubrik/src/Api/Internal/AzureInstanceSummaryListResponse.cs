/*
 * Works like the image list response but for cloud instance summaries, turning a page of
 * CloudInstanceSummary items plus optional paging values into JSON and back. Every member is
 * optional and nulls are dropped on output, so ToJson on a new instance yields an empty JSON
 * object.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    using System.Collections.Generic;

    using global::System.Collections.ObjectModel;

    using global::System.ComponentModel.DataAnnotations;

    using global::System.Runtime.Serialization;

    /// <summary>
    /// Representation of a successful response to a request for a cloud instance summary list.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class AzureInstanceSummaryListResponse
    {

        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// Null when the data member is absent from the input.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public ICollection<CloudInstanceSummary> Data { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = global::Newtonsoft.Json.Required.Default, NullValueHandling = global::Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        /// <summary>
        /// With Newtonsoft's default settings, JSON members that match no property are skipped
        /// rather than rejected.
        /// </summary>
        public static AzureInstanceSummaryListResponse FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<AzureInstanceSummaryListResponse>(data);
        }
    }
}
