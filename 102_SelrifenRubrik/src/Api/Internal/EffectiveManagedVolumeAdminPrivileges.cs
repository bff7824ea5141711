using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>The list of managed volume admin privileges that can be granted to the user.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveManagedVolumeAdminPrivileges 
    {
        /// <summary>Columns under basic managed volume administrative privileges</summary>
        [Newtonsoft.Json.JsonProperty("basic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Basic { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveManagedVolumeAdminPrivileges FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveManagedVolumeAdminPrivileges>(data);
        }
    }
}
