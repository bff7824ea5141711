namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    /// <summary>Response for get managed hierarchy object summary. </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedHierarchyObjectSummaryListResponse 
    {
        /// <summary>If more objects can be fetched with pagination parameter</summary>
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>Managed hierarchy object summary</summary>
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectSummary> Data { get; set; }
        
        /// <summary>Total number of objects fetched. It is only included when there are objects in the result</summary>
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedHierarchyObjectSummaryListResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedHierarchyObjectSummaryListResponse>(data);
        }
    }
}
