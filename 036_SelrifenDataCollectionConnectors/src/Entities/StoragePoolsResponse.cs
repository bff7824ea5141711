/*
 * Maps a storage pool listing from JSON with Newtonsoft.Json. StoragePoolsResponse holds a
 * reported total and the list of StoragePool records. Each pool carries its node and node type id
 * lists, protection policy, health flags and L3 settings, and nests a StoragePoolUsage whose byte
 * counts are split into overall, HDD and SSD figures.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class StoragePoolsResponse
{
    /// <summary>
    /// Comes straight from the payload and is not reconciled with StoragePools.Count.
    /// </summary>
    [JsonProperty("total")]
    public int Total { get; set; }

    [JsonProperty("storagepools")]
    public List<StoragePool> StoragePools { get; set; } = [];
    
}

public class StoragePool
{
    [JsonProperty("can_disable_l3")]
    public bool CanDisableL3 { get; set; }

    [JsonProperty("can_enable_l3")]
    public bool CanEnableL3 { get; set; }

    /// <summary>
    /// List fields start empty, so a missing key gives an empty list rather than null.
    /// </summary>
    [JsonProperty("health_flags")]
    public List<string> HealthFlags { get; set; } = [];

    [JsonProperty("id")]
    public int Id { get; set; }

    [JsonProperty("l3")]
    public bool L3 { get; set; }

    [JsonProperty("l3_status")]
    public string L3Status { get; set; } = string.Empty;

    [JsonProperty("lnns")]
    public List<int> Lnns { get; set; } = [];

    [JsonProperty("manual")]
    public bool Manual { get; set; }

    [JsonProperty("name")]
    public string Name { get; set; } = string.Empty;

    [JsonProperty("node_type_ids")]
    public List<int> NodeTypeIds { get; set; } = [];

    [JsonProperty("protection_policy")]
    public string ProtectionPolicy { get; set; } = string.Empty;

    [JsonProperty("type")]
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// Marked non-null with null! but only assigned by the deserializer, so a pool without a
    /// "usage" key leaves it null.
    /// </summary>
    [JsonProperty("usage")]
    public StoragePoolUsage Usage { get; set; } = null!;
}

/// <summary>
/// Every figure except Balanced is a nullable double, so an unreported figure is null and can be
/// told apart from 0. Nothing here derives one figure from another; totals and the HDD and SSD
/// splits stay exactly as the payload gives them.
/// </summary>
public class StoragePoolUsage
{
    [JsonProperty("avail_bytes")]
    public double? AvailBytes { get; set; }

    [JsonProperty("avail_hdd_bytes")]
    public double? AvailHddBytes { get; set; }

    [JsonProperty("avail_ssd_bytes")]
    public double? AvailSsdBytes { get; set; }

    [JsonProperty("balanced")]
    public bool Balanced { get; set; }

    [JsonProperty("free_bytes")]
    public double? FreeBytes { get; set; }

    [JsonProperty("free_hdd_bytes")]
    public double? FreeHddBytes { get; set; }

    [JsonProperty("free_ssd_bytes")]
    public double? FreeSsdBytes { get; set; }

    /// <summary>
    /// Percentages are stored as given; nothing recomputes them from the used and total byte
    /// counts.
    /// </summary>
    [JsonProperty("pct_used")]
    public double? PctUsed { get; set; }

    [JsonProperty("pct_used_hdd")]
    public double? PctUsedHdd { get; set; }

    [JsonProperty("pct_used_ssd")]
    public double? PctUsedSsd { get; set; }

    [JsonProperty("total_bytes")]
    public double? TotalBytes { get; set; }

    [JsonProperty("total_hdd_bytes")]
    public double? TotalHddBytes { get; set; }

    [JsonProperty("total_ssd_bytes")]
    public double? TotalSsdBytes { get; set; }

    [JsonProperty("usable_bytes")]
    public double? UsableBytes { get; set; }

    [JsonProperty("usable_hdd_bytes")]
    public double? UsableHddBytes { get; set; }

    [JsonProperty("usable_ssd_bytes")]
    public double? UsableSsdBytes { get; set; }

    [JsonProperty("used_bytes")]
    public double? UsedBytes { get; set; }

    [JsonProperty("used_hdd_bytes")]
    public double? UsedHddBytes { get; set; }

    [JsonProperty("used_ssd_bytes")]
    public double? UsedSsdBytes { get; set; }

    /// <summary>
    /// Kept as a separate figure; no other figure in this type subtracts it.
    /// </summary>
    [JsonProperty("virtual_hot_spare_bytes")]
    public double? VirtualHotSpareBytes { get; set; }
}
