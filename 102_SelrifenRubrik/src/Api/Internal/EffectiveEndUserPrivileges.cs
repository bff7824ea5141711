using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>List of aggregated privileges of all effective roles for END_USER scope.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveEndUserPrivileges 
    {
        /// <summary>Columns under destructive restore privileges.</summary>
        [Newtonsoft.Json.JsonProperty("destructiveRestore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> DestructiveRestore { get; set; }

        /// <summary>Columns under basic restore privileges.</summary>
        [Newtonsoft.Json.JsonProperty("restore", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Restore { get; set; }

        /// <summary>Columns under infra provision privileges.</summary>
        [Newtonsoft.Json.JsonProperty("provisionOnInfra", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ProvisionOnInfra { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveEndUserPrivileges FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveEndUserPrivileges>(data);
        }
    }
}
