/*
 * Deserializes a storage domain statistics reply from JSON: a list of domains, each with an id, a
 * name, a block of usage counters, group and schema lists, and an optional quota hard limit.
 * Counters are longs, and absent keys read as 0. Only the quota limit is nullable, so its absence
 * can still be told apart from a zero limit. A separate performance type holds capacity, byte, I/O
 * and latency counters.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class StorageDomainsResponse
{
    /// <summary>
    /// If the statsList key is missing, the list stays null rather than empty, so iterate it behind
    /// a null check.
    /// </summary>
    [JsonProperty("statsList")]
    public List<StorageDomainStatsListItem> StatsList { get; set; }
}

public class StorageDomainStatsListItem
{
    [JsonProperty("id")]
    public long Id { get; set; }
    
    [JsonProperty("name")]
    public string Name { get; set; }
    
    [JsonProperty("stats")]
    public StorageDomainStats Stats { get; set; }
    
    [JsonProperty("groupList")]
    public List<GroupList> GroupList { get; set; }
    
    /// <summary>
    /// This reuses SchemaInfoListContainer from the consumption response, so the same two-level
    /// schemaInfoList nesting applies here.
    /// </summary>
    [JsonProperty("schemaInfoList")]
    public List<SchemaInfoListContainer> SchemaInfoList { get; set; }
    
    /// <summary>
    /// This is the only nullable field in the file. A missing or null key yields null, while 0
    /// means the JSON sent zero: for example, {"quotaHardLimitBytes":0} gives 0, but {} gives null.
    /// </summary>
    [JsonProperty("quotaHardLimitBytes")]
    public long? QuotaHardLimitBytes { get; set; }
}

/// <summary>
/// Mirrors ProtectionJobConsumptionStats field for field and adds the storageConsumedBytesPrev
/// pair, so changes to the shared fields must be made in both classes.
/// </summary>
public class StorageDomainStats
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
    /// This pair exists only in the storage domain stats, not in the protection job stats. Like the
    /// others, its timestamp is a raw long with no date conversion.
    /// </summary>
    [JsonProperty("storageConsumedBytesPrev")]
    public long StorageConsumedBytesPrev { get; set; }
    
    [JsonProperty("storageConsumedBytesPrevTimestampUsec")]
    public long StorageConsumedBytesPrevTimestampUsec { get; set; }
    
    /// <summary>
    /// File and directory counts carry no timestamp, unlike each byte counter above.
    /// </summary>
    [JsonProperty("numFiles")]
    public long NumFiles { get; set; }
    
    [JsonProperty("numDirectories")]
    public long NumDirectories { get; set; }
}

/// <summary>
/// Holds capacity, usage, read and write figures as longs, separately from the per-domain stats
/// above.
/// </summary>
public class UsagePerfStats
{
    [JsonProperty("physicalCapacityBytes")]
    public long PhysicalCapacityBytes { get; set; }
    
    [JsonProperty("systemCapacityBytes")]
    public long SystemCapacityBytes { get; set; }
    
    [JsonProperty("totalPhysicalUsageBytes")]
    public long TotalPhysicalUsageBytes { get; set; }
    
    [JsonProperty("totalPhysicalRawUsageBytes")]
    public long TotalPhysicalRawUsageBytes { get; set; }
    
    [JsonProperty("systemUsageBytes")]
    public long SystemUsageBytes { get; set; }
    
    [JsonProperty("dataInBytes")]
    public long DataInBytes { get; set; }
    
    [JsonProperty("dataInBytesAfterReduction")]
    public long DataInBytesAfterReduction { get; set; }
    
    [JsonProperty("numBytesRead")]
    public long NumBytesRead { get; set; }
    
    [JsonProperty("numBytesWritten")]
    public long NumBytesWritten { get; set; }
    
    [JsonProperty("readIos")]
    public long ReadIos { get; set; }
    
    [JsonProperty("writeIos")]
    public long WriteIos { get; set; }
    
    [JsonProperty("readLatencyMsecs")]
    public long ReadLatencyMsecs { get; set; }
    
    [JsonProperty("writeLatencyMsecs")]
    public long WriteLatencyMsecs { get; set; }
}
