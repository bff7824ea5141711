namespace Selrifen.Rubrik.Api.Internal {
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class FilesetOptions
    {
        [Newtonsoft.Json.JsonProperty("allowBackupNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupNetworkMounts { get; set; }

        [Newtonsoft.Json.JsonProperty("allowBackupHiddenFoldersInNetworkMounts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? AllowBackupHiddenFoldersInNetworkMounts { get; set; }

        [Newtonsoft.Json.JsonProperty("useWindowsVss", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? UseWindowsVss { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetOptions FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetOptions>(data);
        }

    }
}
