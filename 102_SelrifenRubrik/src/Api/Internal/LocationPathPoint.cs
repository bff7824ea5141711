namespace Selrifen.Rubrik.Api.Internal {
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class LocationPathPoint 
    {
        /// <summary>Object or cluster ID</summary>
        [Newtonsoft.Json.JsonProperty("managedId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ManagedId { get; set; }
        
        /// <summary>Object name</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Name { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static LocationPathPoint FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<LocationPathPoint>(data);
        }
    }
}
