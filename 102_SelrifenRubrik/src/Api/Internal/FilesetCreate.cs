namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable 1591

    using System = global::System;
    using System.Net.Http;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class FilesetCreate 
    {
        [Newtonsoft.Json.JsonPropertyAttribute("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HostId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("shareId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ShareId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("templateId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string TemplateId { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static FilesetCreate FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<FilesetCreate>(data);
        }
    
    }

    #pragma warning restore 1591
}
