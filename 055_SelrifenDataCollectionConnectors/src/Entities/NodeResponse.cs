/*
 * Maps a node record for Json.NET. NodeResponse holds identity, software and removal state,
 * per-tier disk counts and capacities, chassis details and a NodeStatistics block. NodesQuery is
 * typed to return a list of these. As with the cluster types, absent keys leave zero, false or
 * null, so nested objects and lists need null checks before use.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class NodeResponse
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("ip")]
    public string Ip { get; set; }

    [JsonProperty("nodeType")]
    public string NodeType { get; set; }

    [JsonProperty("clusterPartitionId")]
    public long ClusterPartitionId { get; set; }

    [JsonProperty("clusterPartitionName")]
    public string ClusterPartitionName { get; set; }

    [JsonProperty("removalState")]
    public string RemovalState { get; set; }

    [JsonProperty("isMarkedForRemoval")]
    public bool IsMarkedForRemoval { get; set; }

    [JsonProperty("nodeSoftwareVersion")]
    public string NodeSoftwareVersion { get; set; }

    [JsonProperty("nodeIncarnationId")]
    public long NodeIncarnationId { get; set; }

    [JsonProperty("diskCount")]
    public int DiskCount { get; set; }

    /// <summary>
    /// DiskCountByTier and CapacityByTier are separate lists that nothing here aligns by index, so
    /// entries are matched on StorageTier.
    /// </summary>
    [JsonProperty("diskCountByTier")]
    public List<DiskCountByTier> DiskCountByTier { get; set; }

    /// <summary>
    /// Kept in long, as byte capacities pass int's 2,147,483,647 limit. The CapacityByTier values
    /// are not summed into this by any code here.
    /// </summary>
    [JsonProperty("maxPhysicalCapacityBytes")]
    public long MaxPhysicalCapacityBytes { get; set; }

    [JsonProperty("chassisInfo")]
    public ChassisInfo ChassisInfo { get; set; }

    [JsonProperty("capacityByTier")]
    public List<CapacityByTier> CapacityByTier { get; set; }

    [JsonProperty("stats")]
    public NodeStatistics Stats { get; set; }

    [JsonProperty("isAppNode")]
    public bool IsAppNode { get; set; }

    [JsonProperty("productModel")]
    public string ProductModel { get; set; }

    [JsonProperty("hardwareModel")]
    public string HardwareModel { get; set; }

    [JsonProperty("hostName")]
    public string HostName { get; set; }
}

public class CapacityByTier
{
    [JsonProperty("storageTier")]
    public string StorageTier { get; set; }

    [JsonProperty("tierMaxPhysicalCapacityBytes")]
    public long TierMaxPhysicalCapacityBytes { get; set; }
}

public class ChassisInfo
{
    [JsonProperty("chassisSerial")]
    public string ChassisSerial { get; set; }

    [JsonProperty("chassisId")]
    public long ChassisId { get; set; }

    [JsonProperty("location")]
    public string Location { get; set; }
}

/// <summary>
/// Carries only an id and usage stats, unlike ClusterStats, which also has local, logical and data
/// usage blocks.
/// </summary>
public class NodeStatistics
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("usagePerfStats")]
    public UsagePerfStats UsagePerfStats { get; set; }
}
