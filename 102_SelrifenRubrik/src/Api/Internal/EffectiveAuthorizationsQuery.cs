using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Effective authorization query.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveAuthorizationsQuery 
    {
        /// <summary>Set of URIs of Rubrik resources. The effective authorization is evaluated on each of these resource URIs. Supported resources include fileset template, SLA domain, policy snapshot, relic snapshot, on-demand snapshot, and managed volume.</summary>
        [Newtonsoft.Json.JsonProperty("resources", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> Resources { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        /// <summary>The principal, whose roles you are examining; use only when using a service-account OAuth access token. You can pass a user ID, a user's UPN, or a user ID prefixed with type such as User: This field accepts the following values: <br>
        /// <br>
        /// A user ID e.g. 100123 <br>
        /// A user's UPN <br>
        /// A user ID prefixed with type </summary>
        [Newtonsoft.Json.JsonProperty("principal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Principal { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveAuthorizationsQuery FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveAuthorizationsQuery>(data);
        }
    }
}
