/*
 * Describes one object in JSON with its identity and SLA fields, an ObjectType kind, a relic flag,
 * a required descendantCount, optional ancestor paths, a connection status and address fields.
 * SlaAssignment and ObjectType travel as enum names through StringEnumConverter. The nested
 * VcdHierarchyObjectDescendantCount and VcdConnectionStatus bring their own rules into reading and
 * writing. Pages of these records are carried by VcdHierarchyObjectSummaryListResponse, and a
 * missing required member at any nesting level makes FromJson fail for the whole object.
 */
namespace Selrifen.Rubrik.Api.Internal
{
    [global::System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdHierarchyObjectSummary 
    {
        /// <summary>
        /// Each Always string here must be present and non-null when read and non-null when
        /// written. Empty strings pass the DataAnnotations check.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        /// <summary>
        /// Written as the SlaAssignment1 member name. An unrecognized name in the input makes
        /// deserialization throw.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }
    
        /// <summary>
        /// EffectiveSlaDomainId and EffectiveSlaDomainName are required. The two
        /// EffectiveSlaSourceObject properties below are optional and disappear from output when
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        /// <summary>
        /// Initialized so that a new summary serializes descendantCount as {} instead of throwing
        /// for a null Always member. A missing or explicitly null descendantCount in the input is
        /// rejected.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("descendantCount", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute()]
        public VcdHierarchyObjectDescendantCount DescendantCount { get; set; } = new VcdHierarchyObjectDescendantCount();

        /// <summary>
        /// InfraPath and SlaPath stay null unless the input has them. VcdVappDetail, by contrast,
        /// requires infraPath and pre-fills it.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("infraPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("slaPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public global::System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> SlaPath { get; set; }
    
        /// <summary>
        /// A plain bool with Always: input without isRelic throws, and output always contains it,
        /// false when unset.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }
    
        /// <summary>
        /// The VcdObjectType name is read and written as a string. An unset value serializes as the
        /// enum's default member.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("objectType", Required = Newtonsoft.Json.Required.Always)]
        [global::System.ComponentModel.DataAnnotations.RequiredAttribute(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public VcdObjectType ObjectType { get; set; }
    
        /// <summary>
        /// Optional nested status. When present, it must carry its own status member.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("connectionStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VcdConnectionStatus ConnectionStatus { get; set; }
    
        /// <summary>
        /// IpAddress and VcenterId are optional and omitted from output when null.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("ipAddress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string IpAddress { get; set; }
    
        [Newtonsoft.Json.JsonPropertyAttribute("vcenterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcenterId { get; set; }

        /// <returns>A JSON representation of this instance.</returns>
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        /// <summary>Creates an instance of <see cref="VcdHierarchyObjectSummary" /> from JSON.</summary>
        /// <param name="data">The JSON data.</param>
        public static VcdHierarchyObjectSummary FromJson(string data)
        {
            // Returns null for the JSON literal null. Members not declared here are ignored under
            // default settings.
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdHierarchyObjectSummary>(data);
        }
    }
}
