namespace Selrifen.Rubrik.Api.Internal {
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    
    
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public partial class ManagedHierarchyObjectSummary 
    {
        /// <summary>ID of the object</summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Id { get; set; }
        
        /// <summary>Name of the object</summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Name { get; set; }
        
        /// <summary>Configured SLA domain id</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ConfiguredSlaDomainId { get; set; }
        
        /// <summary>Configured SLA domain name</summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string ConfiguredSlaDomainName { get; set; }
        
        /// <summary>The cluster UUID where this object runs. Use GET /cluster/me or GET /cluster to get the cluster UUID.</summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string PrimaryClusterId { get; set; }
        
        ///<summary>The type of assignment of an SLA on an object in a polaris tenant. Possible values: Unassigned, PolarisInherited, Direct, PolarisDirect, DerivedInherited, PolarisDerivedInherited, DerivedDirect, and PolarisDerivedDirect.</summary>
        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }
        
        /// <summary>The id of the SLA Domain that is being applied to the object. It is a combination of derived and configuredSla</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string EffectiveSlaDomainId { get; set; }
        
        /// <summary>The name of the SLA Domain that is being applied to the object. It is a combination of derived and configuredSla</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string EffectiveSlaDomainName { get; set; }
        
        /// <summary>ID of the effective SLA source object</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
        
        /// <summary>Name of the effective SLA source object</summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
        
        /// <summary>Infrastructure hierarchy path</summary>
        [Newtonsoft.Json.JsonProperty("infraPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath { get; set; }
        
        /// <summary>Protection domain hierarchy path</summary>
        [Newtonsoft.Json.JsonProperty("slaPath", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> SlaPath { get; set; }
        
        /// <summary>An object is a relic when it is no longer present in the environment where it runs. For example, a hypervisor virtual machine that has been deleted is considered a relic and might no longer be protected.</summary>
        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static ManagedHierarchyObjectSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ManagedHierarchyObjectSummary>(data);
        }
    }
}
