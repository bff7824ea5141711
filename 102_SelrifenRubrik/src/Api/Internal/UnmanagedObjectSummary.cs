namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class UnmanagedObjectSummary
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        
        [Newtonsoft.Json.JsonProperty("objectType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ObjectType4 ObjectType { get; set; }
        
        [Newtonsoft.Json.JsonProperty("unmanagedStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public UnmanagedStatus UnmanagedStatus { get; set; }
        
        [Newtonsoft.Json.JsonProperty("unmanagedSnapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public long UnmanagedSnapshotCount { get; set; }
        
        [Newtonsoft.Json.JsonProperty("localStorage", Required = Newtonsoft.Json.Required.Always)]
        public long LocalStorage { get; set; }
        
        [Newtonsoft.Json.JsonProperty("archiveStorage", Required = Newtonsoft.Json.Required.Always)]
        public long ArchiveStorage { get; set; }
        
        [Newtonsoft.Json.JsonProperty("physicalLocation", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<LocationPathPoint> PhysicalLocation { get; set; } = new System.Collections.ObjectModel.Collection<LocationPathPoint>();


        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static UnmanagedObjectSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<UnmanagedObjectSummary>(data);
        }
    
    }

}
