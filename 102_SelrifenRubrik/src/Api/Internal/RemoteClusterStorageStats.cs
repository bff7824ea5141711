namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RemoteClusterStorageStats
    {
        [Newtonsoft.Json.JsonPropertyAttribute("remoteClusterUuid", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string RemoteClusterUuid { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("totalStorage", Required=Newtonsoft.Json.Required.Always)]
        public long TotalStorage { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RemoteClusterStorageStats FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RemoteClusterStorageStats>(data);
        }
    }
}
