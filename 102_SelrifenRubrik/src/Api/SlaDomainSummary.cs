using ReplicationSpec = Selrifen.Rubrik.Api.Internal.ReplicationSpec;
using BackupWindow = Selrifen.Rubrik.Api.Internal.BackupWindow;
namespace Selrifen.Rubrik.Api
{
using System = global::System;

/// <summary>Represents a summary of a Rubrik SLA Domain.</summary>
[System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.12.5.0 (Newtonsoft.Json v11.0.0.0)")]
#pragma warning disable 108 // Disable "CS0108 '{derivedDto}.ToJson()' hides inherited member '{dtoBase}.ToJson()'. Use the new keyword if hiding was intended."
public partial class SlaDomainSummary
{
    [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Id { get; set; }
    
    [Newtonsoft.Json.JsonProperty("primaryClusterId", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string PrimaryClusterId { get; set; }
    
    /// <summary>Display name of SLA Domain.</summary>
    [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
    public string Name { get; set; }
    
    /// <summary>The number of local snapshots to retain. This is applicable only for Pinned storage SLA Domains. For other SLA Domains, this value is 0.</summary>
    [Newtonsoft.Json.JsonProperty("localRetentionLimit", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public long? LocalRetentionLimit { get; set; }
    
    /// <summary>The maximum number of local snapshots for Local Retention.</summary>
    [Newtonsoft.Json.JsonProperty("maxLocalRetentionLimit", Required = Newtonsoft.Json.Required.Always)]
    public long MaxLocalRetentionLimit { get; set; }
    
    [Newtonsoft.Json.JsonProperty("archivalSpecs", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<ArchivalSpec> ArchivalSpecs { get; set; }
    
    [Newtonsoft.Json.JsonProperty("replicationSpecs", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public System.Collections.Generic.ICollection<ReplicationSpec> ReplicationSpecs { get; set; }
    
    /// <summary>Total number of protected Databases.</summary>
    [Newtonsoft.Json.JsonProperty("numDbs", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumDbs { get; set; }
    
    /// <summary>Total number of protected Filesets.</summary>
    [Newtonsoft.Json.JsonProperty("numFilesets", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumFilesets { get; set; }
    
    /// <summary>Total number of protected Hyper-V VMs.</summary>
    [Newtonsoft.Json.JsonProperty("numHypervVms", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumHypervVms { get; set; }
    
    /// <summary>Total number of protected Nutanix VMs.</summary>
    [Newtonsoft.Json.JsonProperty("numNutanixVms", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumNutanixVms { get; set; }
    
    /// <summary>Total number of protected Managed Volumes.</summary>
    [Newtonsoft.Json.JsonProperty("numManagedVolumes", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumManagedVolumes { get; set; }
    
    /// <summary>Total number of protected Storage Array Volume Groups.</summary>
    [Newtonsoft.Json.JsonProperty("numStorageArrayVolumeGroups", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumStorageArrayVolumeGroups { get; set; }
    
    /// <summary>Total number of protected Windows Volume Groups.</summary>
    [Newtonsoft.Json.JsonProperty("numWindowsVolumeGroups", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumWindowsVolumeGroups { get; set; }
    
    /// <summary>Total number of protected Linux Hosts.</summary>
    [Newtonsoft.Json.JsonProperty("numLinuxHosts", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumLinuxHosts { get; set; }
    
    /// <summary>Total number of protected Shares.</summary>
    [Newtonsoft.Json.JsonProperty("numShares", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumShares { get; set; }
    
    /// <summary>Total number of protected Windows Hosts.</summary>
    [Newtonsoft.Json.JsonProperty("numWindowsHosts", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumWindowsHosts { get; set; }
    
    /// <summary>Total number of protected VMs.</summary>
    [Newtonsoft.Json.JsonProperty("numVms", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumVms { get; set; }
    
    /// <summary>Total number of protected EC2 Instances.</summary>
    [Newtonsoft.Json.JsonProperty("numEc2Instances", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumEc2Instances { get; set; }
    
    /// <summary>Total number of protected VCD vApps.</summary>
    [Newtonsoft.Json.JsonProperty("numVcdVapps", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public int? NumVcdVapps { get; set; }
    
    [Newtonsoft.Json.JsonProperty("isDefault", Required = Newtonsoft.Json.Required.Always)]
    public bool IsDefault { get; set; }
    
    /// <summary>UiColor of the Sla Domain</summary>
    [Newtonsoft.Json.JsonProperty("uiColor", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
    public string UiColor { get; set; }
    
    /// <summary>Represents the snapshot frequency of on-demand backups.</summary>
    [Newtonsoft.Json.JsonProperty("frequencies", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public System.Collections.Generic.ICollection<SlaFrequency> Frequencies { get; set; } = new System.Collections.ObjectModel.Collection<SlaFrequency>();
    
    /// <summary>The allowed backup windows for on-demand backups of this SLA Domain.</summary>
    [Newtonsoft.Json.JsonProperty("allowedBackupWindows", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public System.Collections.Generic.ICollection<BackupWindow> AllowedBackupWindows { get; set; } = new System.Collections.ObjectModel.Collection<BackupWindow>();
    
    /// <summary>The backup window for the first full backup of an on-demand backup of this SLA Domain. This only needs to be set for MOUNT_EXPORT type SLA Domains.</summary>
    [Newtonsoft.Json.JsonProperty("firstFullAllowedBackupWindows", Required = Newtonsoft.Json.Required.Always)]
    [System.ComponentModel.DataAnnotations.Required]
    public System.Collections.Generic.ICollection<BackupWindow> FirstFullAllowedBackupWindows { get; set; } = new System.Collections.ObjectModel.Collection<BackupWindow>();
    
    
    public string ToJson() 
    {
        return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }
    
    /// <exception cref="Newtonsoft.Json.JsonException">A JSON error occurred.</exception>
    public static SlaDomainSummary FromJson(string data)
    {
        return Newtonsoft.Json.JsonConvert.DeserializeObject<SlaDomainSummary>(data);
    }
}
#pragma warning restore 108
}
