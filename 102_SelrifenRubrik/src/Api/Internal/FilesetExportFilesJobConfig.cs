namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetExportFilesJobConfig
    {
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }

        [Newtonsoft.Json.JsonProperty("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ShareId { get; set; }

        [Newtonsoft.Json.JsonProperty("exportPathPairs", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ICollection<ExportPathPair> ExportPathPairs { get; set; } = new System.Collections.ObjectModel.Collection<ExportPathPair>();

        [Newtonsoft.Json.JsonProperty("ignoreErrors", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IgnoreErrors { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetExportFilesJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetExportFilesJobConfig>(data);
        }

    }
}
