namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineSummary 
    {
        /// <summary>
        /// Rubrik generated unique id.
        /// </summary>
        [JsonProperty("id", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        
        /// <summary>
        /// The name of the VM; e.g. "vm1"
        /// </summary>
        [JsonProperty("name", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        
        /// <summary>
        /// The ID of the directly assigned SLA Domain that protects the VM.
        /// </summary>
        [JsonProperty("configuredSlaDomainId", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
        
        /// <summary>
        /// The name of the directly assigned SLA Domain that protects the VM.
        /// </summary>
        [JsonProperty("configuredSlaDomainName", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
        
        /// <summary>
        /// The ID of the VMware cluster that the VM belongs to.
        /// </summary>
        [JsonProperty("primaryClusterId", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
        
        [JsonProperty("slaAssignment", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public SlaAssignment1 SlaAssignment { get; set; }
        
        /// <summary>
        /// The ID of the SLA Domain that applies to the VM. The effective SLA Domain may be a directly assigned SLA Domain or an SLA Domain assigned to an ancestor object.
        /// </summary>
        [JsonProperty("effectiveSlaDomainId", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }
        
        /// <summary>
        /// The name of the SLA Domain that applies to the VM. The effective SLA Domain may be an SLA Domain assigned directly to the VM or an SLA Domain assigned to an ancestor object.
        /// </summary>
        [JsonProperty("effectiveSlaDomainName", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
        
        /// <summary>
        /// The ID of the object that conferred the effective SLA Domain on the VM. This is the ID of the directly assigned SLA domain or of the closest ancestor object that has a directly assigned SLA Domain. If there is no directly assigned SLA Domain on the VM or on any ancestor object, this value is null.
        /// </summary>
        [JsonProperty("effectiveSlaSourceObjectId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
        
        /// <summary>
        /// The name of the object that conferred the effective SLA Domain on the VM. This is the name of the directly assigned SLA Domain or of the closest ancestor object that has a directly assigned SLA Domain. If there is no directly assigned SLA Domain on the VM or on any ancestor object, this value is null.
        /// </summary>
        [JsonProperty("effectiveSlaSourceObjectName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
        
        /// <summary>
        /// Managed object ID of the VM.
        /// </summary>
        [JsonProperty("moid", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Moid { get; set; }
        
        /// <summary>
        /// The ID of the vCenter Server instance that manages the VM.
        /// </summary>
        [JsonProperty("vcenterId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string VcenterId { get; set; }
        
        /// <summary>
        /// The name of the Host on which the VM is located.
        /// </summary>
        [JsonProperty("hostName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HostName { get; set; }
        
        /// <summary>
        /// The ID of the Host on which the VM is located.
        /// </summary>
        [JsonProperty("hostId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string HostId { get; set; }
        
        /// <summary>
        /// The name of the cluster that the VM belongs to.
        /// </summary>
        [JsonProperty("clusterName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string ClusterName { get; set; }
        
        [JsonProperty("snapshotConsistencyMandate", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public SnapshotConsistencyMandate SnapshotConsistencyMandate { get; set; }
        
        /// <summary>
        /// The power status of the VM.
        /// </summary>
        [JsonProperty("powerStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string PowerStatus { get; set; }
        
        /// <summary>
        /// The date on which the VM was protected.
        /// </summary>
        [JsonProperty("protectionDate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.DateTimeOffset? ProtectionDate { get; set; }
        
        /// <summary>
        /// The IP address of the VM.
        /// </summary>
        [JsonProperty("ipAddress", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string IpAddress { get; set; }
        
        [JsonProperty("agentStatus", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public AgentStatus AgentStatus { get; set; }
        
        /// <summary>
        /// The VMware tools are or are not installed on the VM. This field is applicable only for vSphere VMs.
        /// </summary>
        [JsonProperty("toolsInstalled", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ToolsInstalled { get; set; }
        
        /// <summary>
        /// The VM is or is not eligible for replication.
        /// </summary>
        [JsonProperty("isReplicationEnabled", Required = Required.Always)]
        public bool IsReplicationEnabled { get; set; }
        
        [JsonProperty("vmwareToolsInstalled", Required = Required.Always)]
        public bool VmwareToolsInstalled { get; set; }
        
        /// <summary>
        /// The VM is or is not a relic. In an environment with multi-hierarchy feature enabled, the relic VM indicates that VM existed in a vSphere hierarchy eligible for relic association and is no longer present.
        /// </summary>
        [JsonProperty("isRelic", Required = Required.Always)]
        public bool IsRelic { get; set; }
        
        /// <summary>
        /// The guest OS credential authorization status of the vSphere VM. This field is applicable only for vSphere VMs.
        /// </summary>
        [JsonProperty("guestCredentialAuthorizationStatus", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string GuestCredentialAuthorizationStatus { get; set; }
        
        [JsonProperty("cloudInstantiationSpec", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }
        
        [JsonProperty("parentAppInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ParentAppInfo ParentAppInfo { get; set; }
        
        /// <summary>
        /// The VM folder path from the top folder. The path starts from the vSphere Datacenter.
        /// </summary>
        [JsonProperty("folderPath", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VmPathPoint> FolderPath { get; set; } = new System.Collections.ObjectModel.Collection<VmPathPoint>();
        
        /// <summary>
        /// The path from the top vSphere object. The path can start from the vSphere Datacenter or the vSphere Cluster.
        /// </summary>
        [JsonProperty("infraPath", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VmPathPoint> InfraPath { get; set; } = new System.Collections.ObjectModel.Collection<VmPathPoint>();
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineSummary FromJson(string data) {
            return JsonConvert.DeserializeObject<VirtualMachineSummary>(data);
        }
    }
}
