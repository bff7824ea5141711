namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetRestoreFilesJobConfig
    {
        [Newtonsoft.Json.JsonProperty("ignoreErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IgnoreErrors { get; set; }

        [Newtonsoft.Json.JsonProperty("restoreConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ICollection<RestorePathPair> RestoreConfig { get; set; } = new System.Collections.ObjectModel.Collection<RestorePathPair>();


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetRestoreFilesJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetRestoreFilesJobConfig>(data);
        }

    }
}
