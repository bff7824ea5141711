namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UploadFmdConfig
    {
        [Newtonsoft.Json.JsonProperty("snapshotIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> SnapshotIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
        
        [Newtonsoft.Json.JsonProperty("snappableId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SnappableId { get; set; }
        
        [Newtonsoft.Json.JsonProperty("uploadPrefix", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string UploadPrefix { get; set; }
        
        [Newtonsoft.Json.JsonProperty("shouldUploadDifferential", Required = Newtonsoft.Json.Required.Always)]
        public bool ShouldUploadDifferential { get; set; }
        
        [Newtonsoft.Json.JsonProperty("filterExtensions", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> FilterExtensions { get; set; }
        
        [Newtonsoft.Json.JsonProperty("objectStorage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ObjectStorageConfig ObjectStorage { get; set; }


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static UploadFmdConfig FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UploadFmdConfig>(data);
        }
    
    }

}
