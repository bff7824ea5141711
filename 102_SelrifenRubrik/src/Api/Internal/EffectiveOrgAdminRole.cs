using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.ComponentModel.DataAnnotations;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Indicates if the user is associated with the cluster admin role for READ_ONLY_ADMIN scope.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveOrgAdminRole 
    {
        /// <summary>Whether the target user or the target user group is associated with the MANAGE_ACCESS authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("manageAccess", Required = Newtonsoft.Json.Required.Always)]
        public bool ManageAccess { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the BASIC_ORG authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("basicOrg", Required = Newtonsoft.Json.Required.Always)]
        public bool BasicOrg { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the USE_SLA authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("useSla", Required = Newtonsoft.Json.Required.Always)]
        public bool UseSla { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the UPDATE_SLA authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("updateSla", Required = Newtonsoft.Json.Required.Always)]
        public bool UpdateSla { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the CREATE_USER authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("createUser", Required = Newtonsoft.Json.Required.Always)]
        public bool CreateUser { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the CREATE_GLOBAL authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("createGlobal", Required = Newtonsoft.Json.Required.Always)]
        public bool CreateGlobal { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the CREATE_SLA authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("createSla", Required = Newtonsoft.Json.Required.Always)]
        public bool CreateSla { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the BASIC authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("basic", Required = Newtonsoft.Json.Required.Always)]
        public bool Basic { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the REGISTER_HOST authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("registerHost", Required = Newtonsoft.Json.Required.Always)]
        public bool RegisterHost { get; set; }

        /// <summary>Whether the target user or the target user group is associated with the MANAGE_SLA authorization check.</summary>
        [Newtonsoft.Json.JsonProperty("manageSla", Required = Newtonsoft.Json.Required.Always)]
        public bool ManageSla { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveOrgAdminRole FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveOrgAdminRole>(data);
        }
    }
}
