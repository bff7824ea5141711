using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>List of aggregated permissions of all effective roles for END_USER scope.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveEndUserRole 
    {
        /// <summary>True if destructive restore permission is available.</summary>
        [Newtonsoft.Json.JsonProperty("destructiveRestore", Required = Newtonsoft.Json.Required.Always)]
        public bool DestructiveRestore { get; set; }
    
        /// <summary>True if restore permission is available.</summary>
        [Newtonsoft.Json.JsonProperty("restore", Required = Newtonsoft.Json.Required.Always)]
        public bool Restore { get; set; }
    
        /// <summary>True if infra provision permission is available.</summary>
        [Newtonsoft.Json.JsonProperty("provisionOnInfra", Required = Newtonsoft.Json.Required.Always)]
        public bool ProvisionOnInfra { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveEndUserRole FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveEndUserRole>(data);
        }
    }
}
