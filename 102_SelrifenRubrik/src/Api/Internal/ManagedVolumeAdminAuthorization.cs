/*
 * Pairs a principal and its organization with a ManagedVolumeAdminPrivileges object and converts
 * the pair to and from JSON. The serializer requires all three keys, so FromJson fails on input
 * that lacks any of them or carries null there, and ToJson fails until Principal and
 * OrganizationId are set.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeAdminAuthorization
    {
        /// <summary>
        /// Gets or sets the principal of the Authorization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("principal", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Principal { get; set; }

        /// <summary>
        /// Starts as an empty privileges object so a new instance has a value here; with its Basic
        /// list null, that nested object serializes as {}.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("privileges", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedVolumeAdminPrivileges Privileges { get; set; } = new ManagedVolumeAdminPrivileges();

        /// <summary>
        /// Organization ID to which the principal belongs to.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("organizationId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OrganizationId { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeAdminAuthorization FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeAdminAuthorization>(data);
        }
    }
}
