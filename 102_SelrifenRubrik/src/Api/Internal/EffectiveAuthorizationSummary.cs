using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Selrifen.Rubrik.Api.Internal
{
    #pragma warning disable // Disable all warnings

    /// <summary>Effective authorization summary.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class EffectiveAuthorizationSummary 
    {
        /// <summary>The ID or FID of the principal, whose roles you are examining; use only when using a service-account OAuth access token.</summary>
        [Newtonsoft.Json.JsonProperty("principal", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Principal { get; set; }

        /// <summary>List of aggregated privileges of all effective roles for END_USER scope.</summary>
        [Newtonsoft.Json.JsonProperty("endUser", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveEndUserPrivileges EndUser { get; set; } = new EffectiveEndUserPrivileges();

        /// <summary>The list of managed volume admin privileges that can be granted to the user.</summary>
        [Newtonsoft.Json.JsonProperty("managedVolumeAdmin", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveManagedVolumeAdminPrivileges ManagedVolumeAdmin { get; set; } = new EffectiveManagedVolumeAdminPrivileges();

        /// <summary>Grants administrative privileges directly assigned and through group membership. These privileges are aggregated from different roles for ADMIN scope.</summary>
        [Newtonsoft.Json.JsonProperty("admin", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveAdminPrivileges Admin { get; set; } = new EffectiveAdminPrivileges();

        /// <summary>The list of organization admin privileges granted to the user.</summary>
        [Newtonsoft.Json.JsonProperty("orgAdmin", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveOrgAdminPrivileges OrgAdmin { get; set; } = new EffectiveOrgAdminPrivileges();

        /// <summary>The list of managed volume user privileges that can be granted to the user.</summary>
        [Newtonsoft.Json.JsonProperty("managedVolumeUser", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveManagedVolumeUserPrivileges ManagedVolumeUser { get; set; } = new EffectiveManagedVolumeUserPrivileges();

        /// <summary>List of aggregated privileges of all effective roles for ORGANIZATION scope.</summary>
        [Newtonsoft.Json.JsonProperty("organization", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public EffectiveOrganizationPrivileges Organization { get; set; } = new EffectiveOrganizationPrivileges();

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static EffectiveAuthorizationSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<EffectiveAuthorizationSummary>(data);
        }
    }
}
