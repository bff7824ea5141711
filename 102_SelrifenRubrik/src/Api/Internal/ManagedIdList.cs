namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedIdList 
    {
        /// <summary>Hierarchy object or cluster ids.</summary>
        [Newtonsoft.Json.JsonProperty("managedIds", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> ManagedIds { get; set; } = new System.Collections.ObjectModel.Collection<string>();
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedIdList FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedIdList>(data);
        }
    }
}
