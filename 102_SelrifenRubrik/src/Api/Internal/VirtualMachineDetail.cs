namespace Selrifen.Rubrik.Api.Internal
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System = global::System;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineDetail 
    {
        /// <summary>
        /// A non-zero positive integer that defines the maximum number of nested vSphere snapshots. Depth 0 means no nested snapshots. Maximum 32.
        /// </summary>
        [JsonProperty("maxNestedVsphereSnapshots", Required = Required.Always)]
        public int MaxNestedVsphereSnapshots { get; set; }
        
        [JsonProperty("snapshotConsistencyMandate", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public SnapshotConsistencyMandate SnapshotConsistencyMandate { get; set; }
        
        /// <summary>
        /// The VM is or is not currently paused. This field is applicable only for vSphere VMs.
        /// </summary>
        [JsonProperty("isVmPaused", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsVmPaused { get; set; }
        
        /// <summary>
        /// The ID of the directly assigned SLA Domain that protects the VM.
        /// </summary>
        [JsonProperty("configuredSlaDomainId", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
        
        [JsonProperty("preBackupScript", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PreBackupScript { get; set; }
        
        [JsonProperty("postSnapScript", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PostSnapScript { get; set; }
        
        [JsonProperty("postBackupScript", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PostBackupScript { get; set; }
        
        /// <summary>
        /// Array integration enables the ability to create instant read and write access snapshot mount of a vSphere Virtual Machine (VM) backup on a storage array. To perform the array integration, Rubrik snapshots the array and then exports the array snapshot as a Network File System (NFS) datastore.
        /// </summary>
        [JsonProperty("isArrayIntegrationEnabled", Required = Required.Always)]
        public bool IsArrayIntegrationEnabled { get; set; }
        
        [JsonProperty("cloudInstantiationSpec", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }
        
        [JsonProperty("throttlingSettings", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VmwareAdaptiveThrottlingSettings ThrottlingSettings { get; set; }
        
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
        
        [JsonProperty("parentAppInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ParentAppInfo ParentAppInfo { get; set; }
        
        [JsonProperty("currentHost", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public VmwareHostSummary CurrentHost { get; set; }
        
        /// <summary>
        /// List of virtual disk IDs.
        /// </summary>
        [JsonProperty("virtualDiskIds", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> VirtualDiskIds { get; set; }
        
        /// <summary>
        /// A list of VM snapshot summaries.
        /// </summary>
        [JsonProperty("snapshots", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VmSnapshotSummary> Snapshots { get; set; }
        
        /// <summary>
        /// The number of snapshots for this VM in the Rubrik cluster.
        /// </summary>
        [JsonProperty("snapshotCount", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? SnapshotCount { get; set; }
        
        /// <summary>
        /// The physical storage for this VM in the Rubrik cluster.
        /// </summary>
        [JsonProperty("physicalStorage", Required = Required.Always)]
        public long PhysicalStorage { get; set; }
        
        [JsonProperty("guestOsName", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string GuestOsName { get; set; }
        
        [JsonProperty("guestOsType", Required = Required.Always)]
        [JsonConverter(typeof(StringEnumConverter))]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public GuestOsType1 GuestOsType { get; set; }
        
        [JsonProperty("isArrayIntegrationPossible", Required = Required.Always)]
        public bool IsArrayIntegrationPossible { get; set; }
        
        [JsonProperty("guestCredential", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public BaseGuestCredentialDetail GuestCredential { get; set; }
        
        /// <summary>
        /// The virtual machine is registered with the Backup Service
        /// </summary>
        [JsonProperty("isAgentRegistered", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsAgentRegistered { get; set; }
        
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
        
        /// <summary>
        /// Contains IDs of blackout windows that are applicable to the VM.
        /// </summary>
        [JsonProperty("blackoutWindowStatus", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public BlackoutWindowStatus BlackoutWindowStatus { get; set; } = new BlackoutWindowStatus();
        
        [JsonProperty("blackoutWindows", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public BlackoutWindows BlackoutWindows { get; set; } = new BlackoutWindows();
        
        [JsonProperty("effectiveSlaDomain", Required = Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public SlaDomainSummary EffectiveSlaDomain { get; set; } = new SlaDomainSummary();
        public string ToJson() {
            return JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineDetail FromJson(string data) {
            return JsonConvert.DeserializeObject<VirtualMachineDetail>(data);
        }
    }
}
