/*
 * Carries a detailed JSON record with SLA settings, snapshot options, an ancestor path, networks
 * and VMs. The three collections infraPath, networks and vms are backed by fields that start as
 * empty collections, so a new instance can be serialized without tripping their Always rules. Its
 * first four members match the ones VcdVappPatch sends, but here configuredSlaDomainId and
 * isPaused are required.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdVappDetail 
    {
        /// <summary>
        /// Backing fields instead of auto-properties let each Always collection begin empty.
        /// Assigning null through a setter makes ToJson throw for that member.
        /// </summary>
        private global::System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> _infraPath = new global::System.Collections.ObjectModel.Collection<ManagedHierarchyObjectAncestor>();
    
        private global::System.Collections.Generic.ICollection<VappNetworkSummary> _networks = new global::System.Collections.ObjectModel.Collection<VappNetworkSummary>();
    
        private global::System.Collections.Generic.ICollection<VappVmDetail> _vms = new global::System.Collections.ObjectModel.Collection<VappVmDetail>();

        /// <summary>
        /// Required in this record, whereas VcdVappPatch lets it be left out.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        /// <summary>
        /// A non-nullable bool with Always: the input must contain isPaused, and output always
        /// includes it, false when unset.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isPaused", Required = Newtonsoft.Json.Required.Always)]
        public bool IsPaused { get; set; }
    
        /// <summary>
        /// Nullable and ignored when null, so an unset value is absent from output rather than
        /// written as false.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isBestEffortSynchronizationEnabled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsBestEffortSynchronizationEnabled { get; set; }
    
        /// <summary>
        /// Stays null, not empty, unless the input has this member. No pre-made collection backs
        /// it, unlike the three required collections below.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdVmMoidsToExcludeFromSnapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<string> VcdVmMoidsToExcludeFromSnapshot { get; set; }
    
        /// <summary>
        /// Each Always string must be present and non-null on input and non-null on output. Empty
        /// strings pass.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        /// <summary>
        /// Serialized as the SlaAssignment1 member name. An unknown name in the input makes
        /// FromJson throw.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        /// <summary>
        /// The two EffectiveSlaSourceObject properties are optional and dropped from output when
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
        /// <summary>
        /// VcdClusterId and VcdClusterName are optional, so a record read without them leaves both
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vcdClusterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcdClusterId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("vcdClusterName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcdClusterName { get; set; }

        /// <summary>
        /// Needs at least a JSON array: a missing or null infraPath throws, while [] is accepted
        /// and gives an empty collection.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("infraPath", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public global::System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath
        {
            get => _infraPath;
            set => _infraPath = value;
        }
    
        [Newtonsoft.Json.JsonPropertyAttribute("networks", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public global::System.Collections.Generic.ICollection<VappNetworkSummary> Networks
        {
            get => _networks;
            set => _networks = value;
        }
    
        /// <summary>
        /// Vms follows the same rule. Every element is read as a VappVmDetail, whose own rules
        /// apply to each item.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("vms", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public global::System.Collections.Generic.ICollection<VappVmDetail> Vms
        {
            get => _vms;
            set => _vms = value;
        }
    
        /// <summary>
        /// Optional here, unlike the required bool isRelic in VcdHierarchyObjectSummary, so a
        /// missing isRelic stays null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsRelic { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdVappDetail" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdVappDetail FromJson(string data)
        {
            // Returns null for the JSON literal null. Members not declared here are skipped under
            // default settings.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdVappDetail>(data);
        }
    }
}
