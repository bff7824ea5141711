namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>List Response for Information of a VMware vCloud Director vApp.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdVappSummaryListResponse 
    {
        /// <summary>
        /// Gets whether or not there are more available resources for this query, if userQuery.limit or userQuery.first is specified.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
    
        /// <summary>List of the returned resources.</summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VcdVappSummary> Data { get; set; }
    
        /// <summary>
        /// Gets the total number of results of the query, if userQuery.limit is not specified.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VcdVappSummaryListResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdVappSummaryListResponse>(data);
        }
    
    }
}
