using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class SearchResponse 
    {
        [JsonProperty("path", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Path { get; set; }
    
        [JsonProperty("filename", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Filename { get; set; }
    
        [JsonProperty("fileVersions", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<FileVersion> FileVersions { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static SearchResponse FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<SearchResponse>(data);
        }
    }
}
