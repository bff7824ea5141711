namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetDownloadFilesJobConfig
    {
        [Newtonsoft.Json.JsonProperty("sourceDirs", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ICollection<string> SourceDirs { get; set; } = new System.Collections.ObjectModel.Collection<string>();


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetDownloadFilesJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetDownloadFilesJobConfig>(data);
        }

    }
}
