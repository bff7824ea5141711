namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineBriefListResponse 
    {
        /// <summary>
        /// Returns 'true' if there are more results available for retrieval.
        /// </summary>
        [JsonProperty("hasMore", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? HasMore { get; set; }
        
        /// <summary>
        /// Array of objects in this response. Has a length of 0 if there are no objects.
        /// </summary>
        [JsonProperty("data", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VirtualMachineBrief> Data { get; set; }
        
        /// <summary>
        /// The total count of objects.
        /// </summary>
        [JsonProperty("total", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? Total { get; set; }
        
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineBriefListResponse FromJson(string data) {
            return JsonConvert.DeserializeObject<VirtualMachineBriefListResponse>(data);
        }
    }
}
