/*
 * Models the summary record of a Managed Volume: its identity, configured and effective SLA
 * Domains, snapshot counts, sizes, state, main export, host patterns and links. Most keys are
 * required by the serializer, so FromJson throws on input that lacks any of them or carries null
 * there, and ToJson throws until every required string is set. Only effectiveSlaSourceObjectId,
 * effectiveSlaSourceObjectName, mainExport and links are optional, and they are left out of output
 * when null.
 */
#pragma warning disable

namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;

    /// <summary>
    /// Base for Managed Volume responses.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ManagedVolumeSummary
    {
        /// <summary>
        /// Gets or sets the Managed Volume ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the managed volume.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the configured SLA ID for the managed volume.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <summary>
        /// Gets or sets the configured SLA name for the managed volume.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        /// <summary>
        /// Gets or sets the primary cluster ID.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        /// <summary>
        /// StringEnumConverter writes and reads this as the enum member's name rather than its
        /// number. A name that matches no member of SlaAssignment1 makes FromJson throw.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }

        /// <summary>
        /// Both effective SLA Domain fields are required, whereas the source object fields that
        /// follow are optional and may be absent.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        /// <summary>
        /// Required int: a missing key or a null value fails FromJson, and a JSON number outside
        /// the int range also fails rather than wrapping.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("snapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public int SnapshotCount { get; set; }

        [Newtonsoft.Json.JsonProperty("pendingSnapshotCount", Required = Newtonsoft.Json.Required.Always)]
        public int PendingSnapshotCount { get; set; }

        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }

        [Newtonsoft.Json.JsonProperty("numChannels", Required = Newtonsoft.Json.Required.Always)]
        public int NumChannels { get; set; }

        /// <summary>
        /// Kept as long, unlike the counts, so a value above the int range such as 3000000000
        /// parses; usedSize follows the same rule.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("volumeSize", Required = Newtonsoft.Json.Required.Always)]
        public long VolumeSize { get; set; }

        [Newtonsoft.Json.JsonProperty("usedSize", Required = Newtonsoft.Json.Required.Always)]
        public long UsedSize { get; set; }

        /// <summary>
        /// Serialized by name like SlaAssignment, so an unknown name in state fails
        /// deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("state", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ManagedVolumeState State { get; set; }

        /// <summary>
        /// Null when the input has no mainExport. When present, it must meet ManagedVolumeExport's
        /// own required keys: channels, config and isActive.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("mainExport", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ManagedVolumeExport MainExport { get; set; }

        /// <summary>
        /// Required but may be empty; the initializer gives new instances [] so this key does not
        /// block ToJson.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostPatterns", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> HostPatterns { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("isWritable", Required = Newtonsoft.Json.Required.Always)]
        public bool IsWritable { get; set; }

        /// <summary>
        /// Optional list, null when the key is absent and then omitted on output.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("links", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Link> Links { get; set; }
    
        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static ManagedVolumeSummary FromJson(string data)
        {
            // Unknown keys are ignored under the default settings, so extra fields in the input do
            // not fail deserialization; malformed JSON does.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedVolumeSummary>(data);
        }
    }
}
