using Newtonsoft.Json;
namespace Selrifen.Rubrik.Api.Internal {
    using Selrifen.Rubrik.Models;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class GlobalSnapshotConfig {
        [Newtonsoft.Json.JsonPropertyAttribute("similarity_threshold", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Similarity_threshold { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("fpCachingInProgressThrottleDelayInMinutes", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? FpCachingInProgressThrottleDelayInMinutes { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static GlobalSnapshotConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<GlobalSnapshotConfig>(data);
        }
    }
}
