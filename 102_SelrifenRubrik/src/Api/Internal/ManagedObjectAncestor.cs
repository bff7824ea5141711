namespace Selrifen.Rubrik.Api.Internal {
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedObjectAncestor 
    {
        /// <summary>The ID of an object in the Rubrik cluster. Also known as the &quot;managed ID&quot;.</summary>
        [Newtonsoft.Json.JsonProperty("managedId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ManagedId { get; set; }
        
        /// <summary>The name of the object.</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Name { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedObjectAncestor FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedObjectAncestor>(data);
        }
    }
}
