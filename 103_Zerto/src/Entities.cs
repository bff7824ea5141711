using Newtonsoft.Json;
using System;

namespace Zerto
{
    /// <summary>
    /// Virtual machine record as returned by the JSON API; each property maps to the field named in
    /// its JsonProperty attribute.
    /// </summary>
    public class Vm
    {
        /// <summary>
        /// The API field is "VmIdentifier"; the property is exposed as Id, so renaming the
        /// attribute, not the property, changes what is read.
        /// </summary>
        [JsonProperty("VmIdentifier")]
        public string Id { get; set; }

        [JsonProperty("VmName")]
        public string VmName { get; set; }

        [JsonProperty("VpgIdentifier")]
        public string VpgIdentifier { get; set; }

        [JsonProperty("VpgName")]
        public string VpgName { get; set; }

        [JsonProperty("HardwareVersion")]
        public string HardwareVersion { get; set; }

        [JsonProperty("SourceSite")]
        public string SourceSite { get; set; }

        [JsonProperty("TargetSite")]
        public string TargetSite { get; set; }

        /// <summary>
        /// Held as long so large storage totals in MB do not overflow, unlike the int storage
        /// fields on Vpg.
        /// </summary>
        [JsonProperty("UsedStorageInMB")]
        public long UsedStorageInMB { get; set; }

        /// <summary>
        /// Status and SubStatus are kept as the raw integers from the API; no mapping to names is
        /// done here.
        /// </summary>
        [JsonProperty("Status")]
        public int Status { get; set; }

        [JsonProperty("SubStatus")]
        public int SubStatus { get; set; }

        /// <summary>
        /// Nested object deserialized into Entity; a missing field leaves it null.
        /// </summary>
        [JsonProperty("Entities")]
        public Entity Entities { get; set; }
    }

    /// <summary>
    /// Zerto site. JSON API.
    /// </summary>
    public class Site
    {
        /// <summary>
        /// The site identifier.
        /// </summary>
        [JsonProperty("SiteIdentifier")]
        public string SiteIdentifier { get; set; }

        /// <summary>
        /// Site name.
        /// </summary>
        [JsonProperty("SiteName")]
        public string SiteName { get; set; }

        /// <summary>
        /// Site version.
        /// </summary>
        [JsonProperty("Version")]
        public string Version { get; set; }
    }

    /// <summary>
    /// Zerto protected group. JSON API.
    /// </summary>
    public class Vpg
    {
        /// <summary>
        /// The VPG identifier.
        /// </summary>
        [JsonProperty("VpgIdentifier")]
        public string VpgIdentifier { get; set; }

        /// <summary>
        /// The name of the VPG.
        /// </summary>
        [JsonProperty("VpgName")]
        public string VpgName { get; set; }

        /// <summary>
        /// The source site name.
        /// </summary>
        [JsonProperty("SourceSite")]
        public string SourceSite { get; set; }

        /// <summary>
        /// The target site name.
        /// </summary>
        [JsonProperty("TargetSite")]
        public string TargetSite { get; set; }

        /// <summary>
        /// VPG status.
        /// </summary>
        [JsonProperty("Status")]
        public int Status { get; set; }

        /// <summary>
        /// The VMs count.
        /// </summary>
        [JsonProperty("VmsCount")]
        public int VmsCount { get; set; }

        /// <summary>
        /// The progress percentage.
        /// </summary>
        [JsonProperty("ProgressPercentage")]
        public double ProgressPercentage { get; set; }

        /// <summary>
        /// The organization name.
        /// </summary>
        [JsonProperty("OrganizationName")]
        public string OrganizationName { get; set; }

        /// <summary>
        /// VPG priority.
        /// </summary>
        [JsonProperty("Priority")]
        public int Priority { get; set; }

        /// <summary>
        /// VPG Provisioned storage in MB.
        /// </summary>
        [JsonProperty("ProvisionedStorageInMB")]
        public int ProvisionedStorageInMB { get; set; }
 
        /// <summary>
        /// VPG Used storage in MB.
        /// </summary>
        [JsonProperty("UsedStorageInMB")]
        public int UsedStorageInMB { get; set; }

        /// <summary>
        /// The VPG write I/O per second.
        /// </summary>
        [JsonProperty("IOPs")]
        public int IOPs { get; set; }

        /// <summary>
        /// VPG write IO in MB per second.
        /// </summary>
        [JsonProperty("ThroughputInMB")]
        public double ThroughputInMB { get; set; }
 
        /// <summary>
        /// Current RPO.
        /// </summary>
        [JsonProperty("ActualRPO")]
        public int ActualRPO { get; set; }

        /// <summary>
        /// Configured RPO.
        /// </summary>
        [JsonProperty("ConfiguredRpoSeconds")]
        public int ConfiguredRpoSeconds { get; set; }

        /// <summary>
        /// Last test date.
        /// </summary>
        [JsonProperty("LastTest")]
        public string LastTest { get; set; }
 
        /// <summary>
        /// Description of the VPG.
        /// </summary>
        [JsonProperty("VpgDescription")]
        public string VpgDescription { get; set; }

        /// <summary>
        /// VPG substatus.
        /// </summary>
        [JsonProperty("SubStatus")]
        public int SubStatus { get; set; }
 
        /// <summary>
        /// Backup enabled.
        /// </summary>
        [JsonProperty("BackupEnabled")]
        public bool BackupEnabled { get; set; }

        /// <summary>
        /// Service profile name.
        /// </summary>
        [JsonProperty("ServiceProfileName")]
        public string ServiceProfileName { get; set; }

        /// <summary>
        /// Service profile identifier.
        /// </summary>
        [JsonProperty("ServiceProfileIdentifier")]
        public string ServiceProfileIdentifier { get; set; }
    }

    /// <summary>
    /// Zerto protected group checkpoint. JSON API.
    /// </summary>
    public class Checkpoint
    {
        /// <summary>
        /// The checkpoint identifier.
        /// </summary>
        [JsonProperty("CheckpointIdentifier")]
        public string CheckpointIdentifier { get; set; }

        /// <summary>
        /// The checkpoint timestamp (UTC).
        /// </summary>
        [JsonProperty("TimeStamp")]
        public DateTime TimeStamp { get; set; }
    }

    /// <summary>
    /// String tags shared across the plug-in; they are static fields, not const, so they can be
    /// reassigned at run time.
    /// </summary>
    class Constants
    {
        public static string diskType = "Disk";
        public static string cloudType = "Cloud";
    }
}
