namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    /// <summary>
    /// Recommended type for the instance
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RecommendedInstanceType
    {
        [Newtonsoft.Json.JsonPropertyAttribute("recommendedInstanceType", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public string RecommendedInstanceType1 { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("numCPUs", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? NumCPUs { get; set; }
        
        /// <summary>
        /// Memory of the instance in GiB
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("memory", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? Memory { get; set; }
        
        /// <summary>
        /// Size of the Local SSD on the instance in GiB
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("localSSD", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? LocalSSD { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("maxDataDisks", Required=Newtonsoft.Json.Required.Default, NullValueHandling=Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? MaxDataDisks { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RecommendedInstanceType FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RecommendedInstanceType>(data);
        }
    }
}
