namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.Collections.Generic;
    using System.Net.Http;
    using System.Net.Http.Headers;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixVmSnapshotSummaryListResponse 
    {
        
        [Newtonsoft.Json.JsonPropertyAttribute("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<NutanixVmSnapshotSummary> Data { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixVmSnapshotSummaryListResponse FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixVmSnapshotSummaryListResponse>(data);
        }
    
    }

}
