namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    /// <summary>Information of a VMware vCloud Director vApp.</summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VcdVappSummary 
    {
        /// <summary>ID of the object.</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        /// <summary>Name of the object.</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        /// <summary>ID of the directly assigned SLA Domain. Specifies empty string if there is no directly assigned SLA Domain.</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        /// <summary>Name of the directly assigned SLA Domain.</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        /// <summary>ID of the cluster with which the object is associated.</summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        /// <summary>Specifies how the SLA Domain is configured on the object.</summary>
        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }
    
        /// <summary>ID of the SLA Domain assigned to the object after taking into account SLA inheritence.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
    
        /// <summary>Name of the SLA Domain assigned to the object after taking into account SLA inheritence.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
    
        /// <summary>ID of the object from which the object inherited the SLA Domain. Specifies empty string if there is no inherited SLA Domain.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
    
        /// <summary>Name of the object from which the object inherited the SLA Domain.</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
    
        /// <summary>VMware vCloud Director cluster ID.</summary>
        [Newtonsoft.Json.JsonProperty("vcdClusterId", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcdClusterId { get; set; }
    
        /// <summary>VMware vCloud Director cluster name.</summary>
        [Newtonsoft.Json.JsonProperty("vcdClusterName", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcdClusterName { get; set; }
    
        /// <summary>Whether the object is a relic.</summary>
        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsRelic { get; set; }
    
        /// <summary>Hierarchy containing the path from the object to the top-level object in the Rubrik cluster.</summary>
        [Newtonsoft.Json.JsonProperty("infraPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath { get; set; } = new System.Collections.ObjectModel.Collection<ManagedHierarchyObjectAncestor>();
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VcdVappSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VcdVappSummary>(data);
        }
    
    }
}
