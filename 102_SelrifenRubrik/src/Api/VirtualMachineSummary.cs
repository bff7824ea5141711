
namespace Selrifen.Rubrik.Api
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
    public class VirtualMachineSummary 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }
    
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
    
        [Newtonsoft.Json.JsonProperty("snapshotConsistencyMandate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SnapshotConsistencyMandate SnapshotConsistencyMandate { get; set; }
    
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
    
        [Newtonsoft.Json.JsonProperty("guestCredentialAuthorizationStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string GuestCredentialAuthorizationStatus { get; set; }
    
        [Newtonsoft.Json.JsonProperty("cloudInstantiationSpec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }
    
        [Newtonsoft.Json.JsonProperty("parentAppInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ParentAppInfo ParentAppInfo { get; set; }
    
        public string ToJson() 
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
    
        public static VirtualMachineSummary FromJson(string data) 
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<VirtualMachineSummary>(data);
        }
    }
}
