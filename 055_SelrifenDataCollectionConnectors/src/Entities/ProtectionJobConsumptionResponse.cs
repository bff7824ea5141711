/*
 * Deserializes a protection job consumption reply from JSON into a list of per-job items and a
 * cookie string. Each item carries an id and name, a flat block of usage statistics, group entries
 * and a doubly nested schema list. Every statistic is a plain long, and each byte counter has a
 * TimestampUsec partner read as-is from the JSON. A missing key therefore reads as 0 for both,
 * which looks the same as a real zero.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class ProtectionJobConsumptionResponse
{
    [JsonProperty("statsList")]
    public List<ProtectionJobConsumptionStatsItem> StatsList { get; set; }
    
    /// <summary>
    /// The cookie is kept as an unparsed string, and this type does nothing with it beyond holding
    /// it.
    /// </summary>
    [JsonProperty("cookie")]
    public string Cookie { get; set; }
}

public class ProtectionJobConsumptionStatsItem
{
    [JsonProperty("id")]
    public long Id { get; set; }
    
    [JsonProperty("name")]
    public string Name { get; set; }
    
    [JsonProperty("stats")]
    public ProtectionJobConsumptionStats Stats { get; set; }
    
    [JsonProperty("groupList")]
    public List<GroupList> GroupList { get; set; }
    
    /// <summary>
    /// The key schemaInfoList appears at two levels: this list holds container objects, and each
    /// container holds its own schemaInfoList array of entries. Reaching a metric name takes two
    /// loops, as in item.SchemaInfoList[i].SchemaInfoList[j].MetricName.
    /// </summary>
    [JsonProperty("schemaInfoList")]
    public List<SchemaInfoListContainer> SchemaInfoList { get; set; }
}

/// <summary>
/// Has the same fields as StorageDomainStats except the storageConsumedBytesPrev pair. The two
/// classes share no base, so a field added to one is not picked up by the other.
/// </summary>
public class ProtectionJobConsumptionStats
{
    [JsonProperty("totalLogicalUsageBytes")]
    public long TotalLogicalUsageBytes { get; set; }
    
    [JsonProperty("totalLogicalUsageBytesTimestampUsec")]
    public long TotalLogicalUsageBytesTimestampUsec { get; set; }
    
    [JsonProperty("outdatedLogicalUsageBytes")]
    public long OutdatedLogicalUsageBytes { get; set; }
    
    [JsonProperty("outdatedLogicalUsageBytesTimestampUsec")]
    public long OutdatedLogicalUsageBytesTimestampUsec { get; set; }
    
    [JsonProperty("dataInBytes")]
    public long DataInBytes { get; set; }
    
    [JsonProperty("dataInBytesTimestampUsec")]
    public long DataInBytesTimestampUsec { get; set; }
    
    [JsonProperty("dataInBytesAfterDedup")]
    public long DataInBytesAfterDedup { get; set; }
    
    [JsonProperty("dataInBytesAfterDedupTimestampUsec")]
    public long DataInBytesAfterDedupTimestampUsec { get; set; }
    
    [JsonProperty("dataWrittenBytes")]
    public long DataWrittenBytes { get; set; }
    
    [JsonProperty("dataWrittenBytesTimestampUsec")]
    public long DataWrittenBytesTimestampUsec { get; set; }
    
    [JsonProperty("localDataWrittenBytes")]
    public long LocalDataWrittenBytes { get; set; }
    
    [JsonProperty("localDataWrittenBytesTimestampUsec")]
    public long LocalDataWrittenBytesTimestampUsec { get; set; }
    
    [JsonProperty("cloudDataWrittenBytes")]
    public long CloudDataWrittenBytes { get; set; }
    
    [JsonProperty("cloudDataWrittenBytesTimestampUsec")]
    public long CloudDataWrittenBytesTimestampUsec { get; set; }
    
    [JsonProperty("storageConsumedBytes")]
    public long StorageConsumedBytes { get; set; }
    
    [JsonProperty("storageConsumedBytesTimestampUsec")]
    public long StorageConsumedBytesTimestampUsec { get; set; }
    
    [JsonProperty("localTierResiliencyImpactBytes")]
    public long LocalTierResiliencyImpactBytes { get; set; }
    
    [JsonProperty("localTierResiliencyImpactBytesTimestampUsec")]
    public long LocalTierResiliencyImpactBytesTimestampUsec { get; set; }
    
    [JsonProperty("localTotalPhysicalUsageBytes")]
    public long LocalTotalPhysicalUsageBytes { get; set; }
    
    [JsonProperty("localTotalPhysicalUsageBytesTimestampUsec")]
    public long LocalTotalPhysicalUsageBytesTimestampUsec { get; set; }
    
    [JsonProperty("cloudTotalPhysicalUsageBytes")]
    public long CloudTotalPhysicalUsageBytes { get; set; }
    
    [JsonProperty("cloudTotalPhysicalUsageBytesTimestampUsec")]
    public long CloudTotalPhysicalUsageBytesTimestampUsec { get; set; }
    
    [JsonProperty("uniquePhysicalDataBytes")]
    public long UniquePhysicalDataBytes { get; set; }
    
    [JsonProperty("uniquePhysicalDataBytesTimestampUsec")]
    public long UniquePhysicalDataBytesTimestampUsec { get; set; }
    
    /// <summary>
    /// File and directory counts have no timestamp partner, unlike the byte counters above.
    /// </summary>
    [JsonProperty("numFiles")]
    public long NumFiles { get; set; }
    
    [JsonProperty("numDirectories")]
    public long NumDirectories { get; set; }
}

public class SchemaInfoListContainer
{
    [JsonProperty("schemaInfoList")]
    public List<SchemaInfoList> SchemaInfoList { get; set; }
}

/// <summary>
/// All four fields are strings, including entityId, whereas the item ids above are longs.
/// </summary>
public class SchemaInfoList
{
    [JsonProperty("key")]
    public string Key { get; set; }
    
    [JsonProperty("entityId")]
    public string EntityId { get; set; }
    
    [JsonProperty("metricName")]
    public string MetricName { get; set; }
    
    [JsonProperty("schemaName")]
    public string SchemaName { get; set; }
}
