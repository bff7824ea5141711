#pragma warning disable // Disable all warnings

#nullable enable
namespace Selrifen.Rubrik.Api {
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HostSummaryListResponse
    {
        [Newtonsoft.Json.JsonProperty("hasMore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? HasMore { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("data", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<HostSummary>? Data { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("total", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Total { get; set; } = default!;


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static HostSummaryListResponse? FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HostSummaryListResponse>(data);
        }
    }
}

#pragma warning restore // Restore warnings
