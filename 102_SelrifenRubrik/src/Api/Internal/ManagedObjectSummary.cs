#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Summary of a VMware or Hyper-V managed object
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedObjectSummary
    {
        /// <summary>
        /// Gets or sets the managed id for the Object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("managedId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ManagedId { get; set; }

        /// <summary>
        /// Gets or sets the managed object type.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("objectType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ObjectType { get; set; }

        /// <summary>
        /// Gets or sets the name of the Object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the primary cluster id.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        /// <summary>
        /// Required.Always makes deserialization throw if the key is missing or null. The
        /// initializer gives a new instance a non-null value, so writing it never fails on this
        /// member.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("descendantCounts", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedObjectDescendantCounts DescendantCounts { get; set; } = new ManagedObjectDescendantCounts();

        /// <summary>
        /// Must be present and not null in the JSON. The lists inside it can still be absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("locations", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedObjectLocations Locations { get; set; } = new ManagedObjectLocations();

        /// <summary>
        /// Must be present and not null, even though each of its own fields is optional.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("properties", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public ManagedObjectProperties Properties { get; set; } = new ManagedObjectProperties();

        /// <summary>
        /// Determines if a Managed Object is archived.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isArchived", Required = Newtonsoft.Json.Required.Always)]
        public bool IsArchived { get; set; }

        /// <summary>
        /// True if the Managed Object is a relic
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsRelic { get; set; }

        /// <summary>
        /// The ID of the effective SLA Domain to which the Managed Object belongs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaDomainId { get; set; }

        /// <summary>
        /// The name of the effective SLA Domain to which the Managed Object belongs.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaDomainName { get; set; }
    
        /// <summary>
        /// Writes every required member. A required string left null on a new instance makes
        /// serialization throw under Required.Always.
        /// </summary>
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>
        /// Throws a JsonSerializationException if any Always member is missing or null, including
        /// the bool isArchived. isRelic may be absent and then stays null.
        /// </summary>
        public static ManagedObjectSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedObjectSummary>(data);
        }
    }
}
