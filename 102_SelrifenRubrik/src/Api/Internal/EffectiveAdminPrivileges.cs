using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Grants administrative privileges directly assigned and through group membership. These privileges are aggregated from different roles for ADMIN scope.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveAdminPrivileges 
    {
        /// <summary>The list of administrative privileges that can be granted to the user.</summary>
        [Newtonsoft.Json.JsonProperty("fullAdmin", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> FullAdmin { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveAdminPrivileges FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveAdminPrivileges>(data);
        }
    }
}
