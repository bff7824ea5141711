namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HypervVirtualMachineSummary
    {
        /// <summary>
        /// Unique identifier for the VM
        /// 
        /// example:
        /// 2d9fd5ef-6ecc-5052-9e2c-fad6cf6eafeb
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// Name of the VM
        /// 
        /// example:
        /// My-Vm-01
        /// </summary>
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// UUID of the vm's configured SLA domain - this may be a TENANT SLA domain for a tenant vm,
        /// but this id will be the tenant's GLOBAL SLA domain for itself, not the tenant's GLOBAL SLA domain
        /// for any other tenant.
        /// 
        /// example:
        /// ecadd95a-3ba8-4d84-a150-5101a97cf2fe
        /// </summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <summary>
        /// Name of the vm's configured SLA domain - this may be a TENANT SLA domain for a tenant vm,
        /// but this will be the name a tenant's GLOBAL SLA domain for itself, not the name a tenant's GLOBAL SLA domain
        /// for any other tenant.
        /// 
        /// example:
        /// My Domain 01
        /// </summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }

        /// <summary>
        /// ID of the cluster where this VM is stored primarily
        /// 
        /// example:
        /// 488d326d-1cd5-414b-ba9a-3c9a9d12eaf2
        /// </summary>
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }

        /// <summary>
        /// Source of the assigned SLA domain
        /// 
        /// example:
        /// Derived
        /// </summary>
        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }

        /// <summary>
        /// UUID of the vm's effective SLA domain - this may be a TENANT SLA domain for a tenant vm,
        /// but this id will be the tenant's GLOBAL SLA domain for itself, not the tenant's GLOBAL SLA domain
        /// for any other tenant.
        /// 
        /// example:
        /// ecadd95a-3ba8-4d84-a150-5101a97cf2fe
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        /// <summary>
        /// Name of the vm's effective SLA domain - this may be a TENANT SLA domain for a tenant vm,
        /// but this will be the name a tenant's GLOBAL SLA domain for itself, not the name a tenant's GLOBAL SLA domain
        /// for any other tenant.
        /// 
        /// example:
        /// My Domain 02
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }

        /// <summary>
        /// UUID of the hierarchy object that vm is inheriting its effective SLA from.
        /// If the vm has direct assignment, this will be the same as configured SLA domain id
        /// 
        /// example:
        /// ecadd95a-3ba8-4d84-a150-5101a97cf2fe
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }

        /// <summary>
        /// Name of the hierarchy object that vm is inheriting its effective SLA from.
        /// If the vm has direct assignment, this will be the same as configured SLA domain name
        /// 
        /// example:
        /// My Storage Server
        /// </summary>
        [Newtonsoft.Json.JsonProperty("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }

        /// <summary>
        /// Unique identifier of the host of the VM
        /// </summary>
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string HostId { get; set; }

        /// <summary>
        /// Flag to indicate whether this VM is Relic or not
        /// 
        /// example:
        /// false
        /// </summary>
        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }

        [Newtonsoft.Json.JsonProperty("infraPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required()]
        public System.Collections.Generic.ICollection<ManagedHierarchyObjectAncestor> InfraPath { get; set; } = new System.Collections.ObjectModel.Collection<ManagedHierarchyObjectAncestor>();

        [Newtonsoft.Json.JsonProperty("cloudInstantiationSpec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static HypervVirtualMachineSummary FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervVirtualMachineSummary>(data);
        }
    }
}
