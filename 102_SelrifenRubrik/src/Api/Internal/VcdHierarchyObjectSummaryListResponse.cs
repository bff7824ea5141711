/*
 * Wraps a page of VcdHierarchyObjectSummary records with optional hasMore and total members for
 * JSON exchange. Each member is nullable and omitted from ToJson output when null.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdHierarchyObjectSummaryListResponse 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        /// <summary>
        /// Null, not empty, when the input has no data member. Each element is read with
        /// VcdHierarchyObjectSummary's required-member rules, so one bad element fails the whole
        /// response.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<VcdHierarchyObjectSummary> Data { get; set; }
    
        /// <summary>
        /// Total is an int?, so a missing total stays null rather than 0.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdHierarchyObjectSummaryListResponse" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdHierarchyObjectSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdHierarchyObjectSummaryListResponse>(data);
        }
    }
}
