using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Indicates if the user is associated with the managed volume admin role for MANGED_VOLUME scope.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveManagedVolumeAdminRole 
    {
        /// <summary>Whether the target user or the target user group is associated with the BASIC_MANAGED_VOLUME_ADMIN authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("basic", Required = Newtonsoft.Json.Required.Always)]
        public bool Basic { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveManagedVolumeAdminRole FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveManagedVolumeAdminRole>(data);
        }
    }
}
