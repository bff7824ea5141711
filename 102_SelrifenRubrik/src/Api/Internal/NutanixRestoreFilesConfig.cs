namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixRestoreFilesConfig 
    {


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixRestoreFilesConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixRestoreFilesConfig>(data);
        }
        
        [Newtonsoft.Json.JsonPropertyAttribute("restoreConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<NutanixRestoreFileConfig> RestoreConfig { get; set; } = new System.Collections.ObjectModel.Collection<NutanixRestoreFileConfig>();
    }

}
