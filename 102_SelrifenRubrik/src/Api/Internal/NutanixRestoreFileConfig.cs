namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Net.Http;
    using System.Net.Http.Headers;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixRestoreFileConfig 
    {
        /// <summary>
        /// Gets or sets the source directory or file in the &lt;code&gt;NutanixFileset&lt;/code&gt; snapshot that should be restored.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("path", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the target directory or folder in the local current time volume to which the snapshot should be recovered.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("restorePath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string RestorePath { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixRestoreFileConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixRestoreFileConfig>(data);
        }
    
    }

}
