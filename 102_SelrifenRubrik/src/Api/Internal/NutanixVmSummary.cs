namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;
    
    using System.ComponentModel.DataAnnotations;
    using System.Net.Http;
    using System.Net.Http.Headers;
    /// <summary>
    /// Nutanix virtual machine summary.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class NutanixVmSummary 
    {
        /// <summary>
        /// The id of the resource.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// The name of the resource.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }

        /// <summary>
        /// SLA Domain Id that has been assigned to the virtual machine.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainId { get; set; }

        /// <summary>
        /// Name of the SLA Domain that has been assigned to the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("configuredSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfiguredSlaDomainName { get; set; }
        
        /// <summary>
        /// The id of the primary cluster containing the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string PrimaryClusterId { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("slaAssignment", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public SlaAssignment1 SlaAssignment { get; set; }
        
        /// <summary>
        /// The id of SLA Domain that has been assigned to the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainId { get; set; }

        /// <summary>
        /// Name of the SLA Domain that has been assigned to the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaDomainName", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string EffectiveSlaDomainName { get; set; }
        
        /// <summary>
        /// The id of SLA Source Object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectId { get; set; }
        
        /// <summary>
        /// The name of SLA Source Object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("effectiveSlaSourceObjectName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EffectiveSlaSourceObjectName { get; set; }
        
        /// <summary>
        /// Id of the Nutanix Cluster that the VM is a member of.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("nutanixClusterId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixClusterId { get; set; }
        
        /// <summary>
        /// Name of the Nutanix Cluster that the VM is a member of.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("nutanixClusterName", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string NutanixClusterName { get; set; }
        
        /// <summary>
        /// Defines if the object is marked as relic.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("isRelic", Required = Newtonsoft.Json.Required.Always)]
        public bool IsRelic { get; set; }

        /// <summary>
        /// Level of restore consistency assurance for the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("snapshotConsistencyMandate", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public NutanixSnapshotConsistencyMandate SnapshotConsistencyMandate { get; set; }
        
        /// <summary>
        /// Status of the agent registered with an object. A value of &lt;code&gt;null&lt;/code&gt; indicates that no agent was found on the object.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("agentStatus", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public AgentStatus AgentStatus { get; set; }
        
        /// <summary>
        /// Operating system of the managed object. A value of &lt;code&gt;null&lt;/code&gt; indicates that the protection platform was unable to detect the operating system.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("operatingSystemType", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public OperatingSystemType? OperatingSystemType { get; set; }


        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static NutanixVmSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<NutanixVmSummary>(data);
        }
    
    }

}
