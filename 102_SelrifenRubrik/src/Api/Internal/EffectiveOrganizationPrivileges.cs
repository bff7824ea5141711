using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>List of aggregated privileges of all effective roles for ORGANIZATION scope.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveOrganizationPrivileges 
    {
        /// <summary>Columns under manageCluster.</summary>
        [Newtonsoft.Json.JsonProperty("manageCluster", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ManageCluster { get; set; }

        /// <summary>Columns under viewLocalLdapSerice.</summary>
        [Newtonsoft.Json.JsonProperty("viewLocalLdapSerice", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ViewLocalLdapSerice { get; set; }

        /// <summary>Columns under useSla.</summary>
        [Newtonsoft.Json.JsonProperty("useSla", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> UseSla { get; set; }

        /// <summary>Columns under createGlobal.</summary>
        [Newtonsoft.Json.JsonProperty("createGlobal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> CreateGlobal { get; set; }

        /// <summary>Columns under viewOrg.</summary>
        [Newtonsoft.Json.JsonProperty("viewOrg", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ViewOrg { get; set; }

        /// <summary>Columns under manageResource.</summary>
        [Newtonsoft.Json.JsonProperty("manageResource", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ManageResource { get; set; }

        /// <summary>Columns under manageSla.</summary>
        [Newtonsoft.Json.JsonProperty("manageSla", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ManageSla { get; set; }

        /// <summary>Columns under manageSelf.</summary>
        [Newtonsoft.Json.JsonProperty("manageSelf", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ManageSelf { get; set; }

        /// <summary>Columns under view precanned report.</summary>
        [Newtonsoft.Json.JsonProperty("viewPrecannedReport", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ViewPrecannedReport { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveOrganizationPrivileges FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveOrganizationPrivileges>(data);
        }
    }
}
