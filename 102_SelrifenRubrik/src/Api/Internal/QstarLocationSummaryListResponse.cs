namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class QstarLocationSummaryListResponse
    {
        /// <summary>
        /// true if there are more records to fetch.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// List of Qstar Locations.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("data", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<QstarLocationSummary> Data { get; set; }
        
        /// <summary>
        /// Total number of records available.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static QstarLocationSummaryListResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<QstarLocationSummaryListResponse>(data);
        }
    }
}
