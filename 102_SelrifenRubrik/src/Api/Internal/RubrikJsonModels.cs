namespace Selrifen.Rubrik.Api.Internal {
    /// <summary>
    /// ChartSummary
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ChartSummary {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        [Newtonsoft.Json.JsonProperty("chartType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public ChartType ChartType { get; set; }
        [Newtonsoft.Json.JsonProperty("attribute", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Attribute Attribute { get; set; }
        [Newtonsoft.Json.JsonProperty("measure", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Measure Measure { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ChartSummary FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ChartSummary>(data);
        }
    }

    /// <summary>
    /// CloudExpirationJobConfig
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudExpirationJobConfig {
        [Newtonsoft.Json.JsonProperty("vmId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmId { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudExpirationJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudExpirationJobConfig>(data);
        }
    }

    /// <summary>
    /// CloudImageDetailLinks
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudImageDetailLinks {
        [Newtonsoft.Json.JsonProperty("snappable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Snappable { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Snapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("location", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Location { get; set; }

        [Newtonsoft.Json.JsonProperty("instances", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Link> Instances { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudImageDetailLinks FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudImageDetailLinks>(data);
        }
    }

    /// <summary>
    /// CloudImageSummaryLinks
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudImageSummaryLinks {
        [Newtonsoft.Json.JsonProperty("snappable", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Snappable { get; set; }

        [Newtonsoft.Json.JsonProperty("snapshot", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Snapshot { get; set; }

        [Newtonsoft.Json.JsonProperty("location", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Location { get; set; }

        [Newtonsoft.Json.JsonProperty("instances", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<Link> Instances { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudImageSummaryLinks FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudImageSummaryLinks>(data);
        }
    }

    /// <summary>
    /// CloudInstanceLinks
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudInstanceLinks {
        [Newtonsoft.Json.JsonProperty("image", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Image { get; set; }

        [Newtonsoft.Json.JsonProperty("location", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public Link Location { get; set; }

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudInstanceLinks FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudInstanceLinks>(data);
        }
    }

    /// <summary>
    /// CloudInstanceUpdate
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudInstanceUpdate {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }
        [Newtonsoft.Json.JsonProperty("powerStatus", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public PowerStatus2 PowerStatus { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudInstanceUpdate FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudInstanceUpdate>(data);
        }
    }

    /// <summary>
    /// CloudInstantiationSpec
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudInstantiationSpec {
        [Newtonsoft.Json.JsonProperty("imageRetentionInSeconds", Required = Newtonsoft.Json.Required.Always)]
        public long ImageRetentionInSeconds { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudInstantiationSpec FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudInstantiationSpec>(data);
        }
    }

    /// <summary>
    /// CloudUploaderJobConfig
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CloudUploaderJobConfig {
        [Newtonsoft.Json.JsonProperty("vmId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string VmId { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CloudUploaderJobConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CloudUploaderJobConfig>(data);
        }
    }

    /// <summary>
    /// Cluster Config
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterConfig {
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Name { get; set; }
        [Newtonsoft.Json.JsonProperty("dnsSearchDomains", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string> DnsSearchDomains { get; set; }
        [Newtonsoft.Json.JsonProperty("enableSoftwareEncryptionAtRest", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? EnableSoftwareEncryptionAtRest { get; set; }
        [Newtonsoft.Json.JsonProperty("ntpServers", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> NtpServers { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("dnsNameservers", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.ICollection<string> DnsNameservers { get; set; } = new System.Collections.ObjectModel.Collection<string>();

        [Newtonsoft.Json.JsonProperty("nodeConfigs", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public System.Collections.Generic.IDictionary<string, NodeConfig> NodeConfigs { get; set; } = new System.Collections.Generic.Dictionary<string, NodeConfig>();

        [Newtonsoft.Json.JsonProperty("adminUserInfo", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required]
        public AdminUserConfig AdminUserInfo { get; set; } = new AdminUserConfig();

        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterConfig>(data);
        }
    }

    /// <summary>
    /// Cluster Config Rec
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterConfigRec {
        /// <summary>
        /// Status code of Cluster creation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }
        /// <summary>
        /// Status Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        public long Id { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterConfigRec FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterConfigRec>(data);
        }
    }

    /// <summary>
    /// Cluster Configuration Status
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterConfigStatus {
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }
        [Newtonsoft.Json.JsonProperty("message", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Message { get; set; }
        [Newtonsoft.Json.JsonProperty("ipConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string IpConfig { get; set; }
        [Newtonsoft.Json.JsonProperty("cassandraSetup", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CassandraSetup { get; set; }
        [Newtonsoft.Json.JsonProperty("installSchema", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string InstallSchema { get; set; }
        [Newtonsoft.Json.JsonProperty("startServices", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string StartServices { get; set; }
        [Newtonsoft.Json.JsonProperty("ipmiConfig", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string IpmiConfig { get; set; }
        [Newtonsoft.Json.JsonProperty("configAdminUser", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ConfigAdminUser { get; set; }
        [Newtonsoft.Json.JsonProperty("resetNodes", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string ResetNodes { get; set; }
        [Newtonsoft.Json.JsonProperty("setupDisks", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SetupDisks { get; set; }
        [Newtonsoft.Json.JsonProperty("setupEncryptionAtRest", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SetupEncryptionAtRest { get; set; }
        [Newtonsoft.Json.JsonProperty("setupOsAndMetadataPartitions", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SetupOsAndMetadataPartitions { get; set; }
        [Newtonsoft.Json.JsonProperty("createTopLevelFilesystemDirs", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CreateTopLevelFilesystemDirs { get; set; }
        [Newtonsoft.Json.JsonProperty("setupLoopDevices", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string SetupLoopDevices { get; set; }
        [Newtonsoft.Json.JsonProperty("cockroachDbSetup", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string CockroachDbSetup { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterConfigStatus FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterConfigStatus>(data);
        }
    }

    /// <summary>
    /// Cluster IP Config
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterIpConfig {
        /// <summary>
        /// netmask
        /// </summary>
        [Newtonsoft.Json.JsonProperty("netmask", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Netmask { get; set; }
        /// <summary>
        /// Gateway IP Address
        /// </summary>
        [Newtonsoft.Json.JsonProperty("gateway", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Gateway { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterIpConfig FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterIpConfig>(data);
        }
    }

    /// <summary>
    /// Cluster IP Rec
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterIpRec {
        /// <summary>
        /// Status code of IP reconfiguration
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }
        /// <summary>
        /// Status Id
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        public long Id { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterIpRec FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterIpRec>(data);
        }
    }

    /// <summary>
    /// Cluster UI Preference
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterUiPreference {
        /// <summary>
        /// show VMware VM on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showVmwareVm", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowVmwareVm { get; set; }
        /// <summary>
        /// show Hyper-V VM on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showHypervVm", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowHypervVm { get; set; }
        /// <summary>
        /// show Linux Fileset on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showLinuxFileset", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowLinuxFileset { get; set; }
        /// <summary>
        /// show Windows Fileset on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showWindowsFileset", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowWindowsFileset { get; set; }
        /// <summary>
        /// show Microsoft SQL on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showMssql", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowMssql { get; set; }
        /// <summary>
        /// show Share Fileset on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showShareFileset", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowShareFileset { get; set; }
        /// <summary>
        /// show Nutanix VM on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showNutanixVm", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowNutanixVm { get; set; }
        /// <summary>
        /// show Managed Volume on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showManagedVolume", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowManagedVolume { get; set; }
        /// <summary>
        /// show Cloud Source on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showCloudSource", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowCloudSource { get; set; }
        /// <summary>
        /// show VMware Cloud Director vApp on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showVcdVapp", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowVcdVapp { get; set; }
        /// <summary>
        /// show Storage Array Volume Group on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showStorageArrayVolumeGroup", Required = Newtonsoft.Json.Required.Always)]
        public bool ShowStorageArrayVolumeGroup { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterUiPreference FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterUiPreference>(data);
        }
    }

    /// <summary>
    /// Cluster UI Preference Update
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class ClusterUiPreferenceUpdate {
        /// <summary>
        /// show VMware VM on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showVmwareVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowVmwareVm { get; set; }
        /// <summary>
        /// show Hyper-V VM on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showHypervVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowHypervVm { get; set; }
        /// <summary>
        /// show Linux Fileset on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showLinuxFileset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowLinuxFileset { get; set; }
        /// <summary>
        /// show Windows Fileset on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showWindowsFileset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowWindowsFileset { get; set; }
        /// <summary>
        /// show Microsoft SQL on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showMssql", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowMssql { get; set; }
        /// <summary>
        /// show Share Fileset on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showShareFileset", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowShareFileset { get; set; }
        /// <summary>
        /// show Nutanix VM on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showNutanixVm", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowNutanixVm { get; set; }
        /// <summary>
        /// show Managed Volume on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showManagedVolume", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowManagedVolume { get; set; }
        /// <summary>
        /// show Cloud Source on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showCloudSource", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowCloudSource { get; set; }
        /// <summary>
        /// show VMware Cloud Director vApp on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showVcdVapp", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowVcdVapp { get; set; }
        /// <summary>
        /// show Storage Array Volume Group on dashboard
        /// </summary>
        [Newtonsoft.Json.JsonProperty("showStorageArrayVolumeGroup", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool? ShowStorageArrayVolumeGroup { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static ClusterUiPreferenceUpdate FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ClusterUiPreferenceUpdate>(data);
        }
    }

    /// <summary>
    /// Common Requests/Responses for Metrics
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CommandResult {
        [Newtonsoft.Json.JsonProperty("success", Required = Newtonsoft.Json.Required.Always)]
        public bool Success { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CommandResult FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CommandResult>(data);
        }
    }

    /// <summary>
    /// Community User Credentials
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class CommunityUserCredentials {
        [Newtonsoft.Json.JsonProperty("username", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Username { get; set; }
        [Newtonsoft.Json.JsonProperty("password", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Password { get; set; }
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static CommunityUserCredentials FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<CommunityUserCredentials>(data);
        }
    }
}
