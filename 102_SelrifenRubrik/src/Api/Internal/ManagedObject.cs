namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedObject 
    {
        /// <summary>The ID of an object in the Rubrik cluster. Also known as the &quot;managed ID&quot;.</summary>
        [Newtonsoft.Json.JsonProperty("managedId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ManagedId { get; set; }
        
        /// <summary>The ID of the object relative to its object type.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Id { get; set; }
        
        /// <summary>The type of the object. E.g. &apos;VmwareVm&apos;.</summary>
        [Newtonsoft.Json.JsonProperty("objectType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ObjectType { get; set; }
        
        /// <summary>An array of ancestor objects starting from the object&apos;s parent and working up the cluster hierarchy to the root.</summary>
        [Newtonsoft.Json.JsonProperty("ancestors", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedObjectAncestor> Ancestors { get; set; } = new System.Collections.ObjectModel.Collection<ManagedObjectAncestor>();
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedObject FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedObject>(data);
        }
    }
}
