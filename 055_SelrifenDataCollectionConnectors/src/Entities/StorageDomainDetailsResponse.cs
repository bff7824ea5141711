/*
 * Deserializes one storage domain's settings from JSON: identity and partition fields, a nested
 * storage policy, three quota blocks and a removal state. The policy and quota blocks are
 * reference types, so an absent key leaves them null, and callers must check before reading their
 * fields. Absent numeric or boolean keys fall back to 0 or false, which cannot be told apart from
 * values the JSON actually sent.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class StorageDomainDetailsResponse
{
    [JsonProperty("id")]
    public long Id { get; set; }
    
    [JsonProperty("name")]
    public string Name { get; set; }
    
    [JsonProperty("clusterPartitionId")]
    public long ClusterPartitionId { get; set; }
    
    [JsonProperty("storagePolicy")]
    public StoragePolicy StoragePolicy { get; set; }
    
    /// <summary>
    /// The physical, default view and default user quotas all reuse QuotaPolicy, so a change to
    /// that type changes all three mappings.
    /// </summary>
    [JsonProperty("physicalQuota")]
    public QuotaPolicy PhysicalQuota { get; set; }
    
    [JsonProperty("defaultViewQuotaPolicy")]
    public QuotaPolicy DefaultViewQuotaPolicy { get; set; }
    
    [JsonProperty("defaultUserQuotaPolicy")]
    public QuotaPolicy DefaultUserQuotaPolicy { get; set; }
    
    [JsonProperty("s3BucketsAllowed")]
    public bool S3BucketsAllowed { get; set; }
    
    [JsonProperty("clusterPartitionName")]
    public string ClusterPartitionName { get; set; }
    
    [JsonProperty("removalState")]
    public string RemovalState { get; set; }
}

public class QuotaPolicy
{
    [JsonProperty("alertLimitBytes")]
    public long AlertLimitBytes { get; set; }
    
    [JsonProperty("alertThresholdPercentage")]
    public long AlertThresholdPercentage { get; set; }
    
    [JsonProperty("hardLimitBytes")]
    public long HardLimitBytes { get; set; }
}

/// <summary>
/// Compression, encryption and AES mode stay raw strings, not enums, so whatever text the JSON
/// sends is accepted as is.
/// </summary>
public class StoragePolicy
{
    [JsonProperty("deduplicationEnabled")]
    public bool DeduplicationEnabled { get; set; }
    
    [JsonProperty("inlineDeduplicate")]
    public bool InlineDeduplicate { get; set; }
    
    [JsonProperty("compressionPolicy")]
    public string CompressionPolicy { get; set; }
    
    [JsonProperty("inlineCompress")]
    public bool InlineCompress { get; set; }
    
    [JsonProperty("deduplicateCompressDelaySecs")]
    public int DeduplicateCompressDelaySecs { get; set; }
    
    [JsonProperty("encryptionPolicy")]
    public string EncryptionPolicy { get; set; }
    
    [JsonProperty("aesEncryptionMode")]
    public string AESEncryptionMode { get; set; }
    
    [JsonProperty("numFailuresTolerated")]
    public int NumFailuresTolerated { get; set; }
    
    [JsonProperty("numNodeFailuresTolerated")]
    public int NumNodeFailuresTolerated { get; set; }
}
