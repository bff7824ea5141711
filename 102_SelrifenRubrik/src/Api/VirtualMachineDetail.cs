
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineDetail 
    {
        [Newtonsoft.Json.JsonProperty("maxNestedVsphereSnapshots", Required = Newtonsoft.Json.Required.Always)]
        public int MaxNestedVsphereSnapshots { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isVmPaused", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsVmPaused { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("snapshotConsistencyMandate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SnapshotConsistencyMandate SnapshotConsistencyMandate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("preBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PreBackupScript { get; set; }
    
        [Newtonsoft.Json.JsonProperty("postSnapScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PostSnapScript { get; set; }
    
        [Newtonsoft.Json.JsonProperty("postBackupScript", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VirtualMachineScriptDetail PostBackupScript { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isArrayIntegrationEnabled", Required = Newtonsoft.Json.Required.Always)]
        public bool IsArrayIntegrationEnabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cloudInstantiationSpec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }
    
        [Newtonsoft.Json.JsonProperty("throttlingSettings", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VmwareAdaptiveThrottlingSettings ThrottlingSettings { get; set; }
    
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment SlaAssignment { get; set; }
    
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
    
        [Newtonsoft.Json.JsonProperty("moid", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Moid { get; set; }
    
        [Newtonsoft.Json.JsonProperty("vcenterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string VcenterId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("hostName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("hostId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string HostId { get; set; }
    
        [Newtonsoft.Json.JsonProperty("clusterName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ClusterName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("powerStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string PowerStatus { get; set; }
    
        [Newtonsoft.Json.JsonProperty("protectionDate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? ProtectionDate { get; set; }
    
        [Newtonsoft.Json.JsonProperty("ipAddress", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string IpAddress { get; set; }
    
        [Newtonsoft.Json.JsonProperty("agentStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AgentStatus AgentStatus { get; set; }
    
        [Newtonsoft.Json.JsonProperty("toolsInstalled", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ToolsInstalled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isReplicationEnabled", Required = Newtonsoft.Json.Required.Always)]
        public bool IsReplicationEnabled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("vmwareToolsInstalled", Required = Newtonsoft.Json.Required.Always)]
        public bool VmwareToolsInstalled { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }
    
        [Newtonsoft.Json.JsonProperty("folderPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VmPathPoint> FolderPath { get; set; } = new System.Collections.ObjectModel.Collection<VmPathPoint>();
    
        [Newtonsoft.Json.JsonProperty("infraPath", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<VmPathPoint> InfraPath { get; set; } = new System.Collections.ObjectModel.Collection<VmPathPoint>();
    
        [Newtonsoft.Json.JsonProperty("blackoutWindowStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public BlackoutWindowStatus BlackoutWindowStatus { get; set; } = new BlackoutWindowStatus();
    
        [Newtonsoft.Json.JsonProperty("guestCredentialAuthorizationStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string GuestCredentialAuthorizationStatus { get; set; }
    
        [Newtonsoft.Json.JsonProperty("parentAppInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ParentAppInfo ParentAppInfo { get; set; }
    
        [Newtonsoft.Json.JsonProperty("currentHost", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public VmwareHostSummary CurrentHost { get; set; }
    
        [Newtonsoft.Json.JsonProperty("virtualDiskIds", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> VirtualDiskIds { get; set; }
    
        [Newtonsoft.Json.JsonProperty("snapshots", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<VmSnapshotSummary> Snapshots { get; set; }
    
        [Newtonsoft.Json.JsonProperty("snapshotCount", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? SnapshotCount { get; set; }
    
        [Newtonsoft.Json.JsonProperty("physicalStorage", Required = Newtonsoft.Json.Required.Always)]
        public long PhysicalStorage { get; set; }
    
        [Newtonsoft.Json.JsonProperty("guestOsName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string GuestOsName { get; set; }
    
        [Newtonsoft.Json.JsonProperty("guestOsType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public GuestOsType GuestOsType { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isArrayIntegrationPossible", Required = Newtonsoft.Json.Required.Always)]
        public bool IsArrayIntegrationPossible { get; set; }
    
        [Newtonsoft.Json.JsonProperty("guestCredential", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public BaseGuestCredentialDetail GuestCredential { get; set; }
    
        [Newtonsoft.Json.JsonProperty("isAgentRegistered", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? IsAgentRegistered { get; set; }
    
    
        [Newtonsoft.Json.JsonProperty("effectiveSlaDomain", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public SlaDomainSummary EffectiveSlaDomain { get; set; } = new SlaDomainSummary();

        [Newtonsoft.Json.JsonProperty("blackoutWindows", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public BlackoutWindows BlackoutWindows { get; set; } = new BlackoutWindows();

        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineDetail FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualMachineDetail>(data);
        }
    }
}
