using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>List of roles directly assigned and from group member ship.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveAuthorizationRoles 
    {
        /// <summary>Principal.</summary>
        [Newtonsoft.Json.JsonProperty("principal", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Principal { get; set; }

        /// <summary>List of roles associated with the END_USER scope.</summary>
        [Newtonsoft.Json.JsonProperty("endUser", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveEndUserRole EndUser { get; set; } = new EffectiveEndUserRole();

        /// <summary>Indicates if the user is associated with the managed volume admin role for MANGED_VOLUME scope.</summary>
        [Newtonsoft.Json.JsonProperty("managedVolumeAdmin", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveManagedVolumeAdminRole ManagedVolumeAdmin { get; set; } = new EffectiveManagedVolumeAdminRole();

        /// <summary>Indicates if the user is associated with the admin role for ADMIN scope.</summary>
        [Newtonsoft.Json.JsonProperty("admin", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveAdminRole Admin { get; set; } = new EffectiveAdminRole();

        /// <summary>Indicates if the user is associated with the cluster admin role for READ_ONLY_ADMIN scope.</summary>
        [Newtonsoft.Json.JsonProperty("orgAdmin", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveOrgAdminRole OrgAdmin { get; set; } = new EffectiveOrgAdminRole();

        /// <summary>Indicates if the user is associated with the managed volume user role for MANGED_VOLUME scope.</summary>
        [Newtonsoft.Json.JsonProperty("managedVolumeUser", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveManagedVolumeUserRole ManagedVolumeUser { get; set; } = new EffectiveManagedVolumeUserRole();

        /// <summary>Indicates if the user is associated with the organization privileges for ORGANIZATION scope.</summary>
        [Newtonsoft.Json.JsonProperty("organization", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveOrganizationRole Organization { get; set; } = new EffectiveOrganizationRole();

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveAuthorizationRoles FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveAuthorizationRoles>(data);
        }
    }
}
