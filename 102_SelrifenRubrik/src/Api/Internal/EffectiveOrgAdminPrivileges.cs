using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>The list of organization admin privileges granted to the user.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveOrgAdminPrivileges 
    {
        /// <summary>Columns under manage access.</summary>
        [Newtonsoft.Json.JsonProperty("manageAccess", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ManageAccess { get; set; }

        /// <summary>Columns under basic org.</summary>
        [Newtonsoft.Json.JsonProperty("basicOrg", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> BasicOrg { get; set; }

        /// <summary>Columns under useSla.</summary>
        [Newtonsoft.Json.JsonProperty("useSla", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> UseSla { get; set; }

        /// <summary>Columns under update SLA.</summary>
        [Newtonsoft.Json.JsonProperty("updateSla", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> UpdateSla { get; set; }

        /// <summary>Columns under create user.</summary>
        [Newtonsoft.Json.JsonProperty("createUser", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> CreateUser { get; set; }

        /// <summary>Columns under create global.</summary>
        [Newtonsoft.Json.JsonProperty("createGlobal", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> CreateGlobal { get; set; }

        /// <summary>Columns under create SLA.</summary>
        [Newtonsoft.Json.JsonProperty("createSla", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> CreateSla { get; set; }

        /// <summary>Columns under basic.</summary>
        [Newtonsoft.Json.JsonProperty("basic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> Basic { get; set; }

        /// <summary>Columns under register host.</summary>
        [Newtonsoft.Json.JsonProperty("registerHost", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> RegisterHost { get; set; }

        /// <summary>Columns under manage SLA.</summary>
        [Newtonsoft.Json.JsonProperty("manageSla", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> ManageSla { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveOrgAdminPrivileges FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveOrgAdminPrivileges>(data);
        }
    }
}
