using JetBrains.Annotations;
using Newtonsoft.Json;
using DataDomain.Dto;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents MTrees response
/// </summary>
[PublicAPI]
public class MTreesResponse : IPagingProvider
{
    /// <summary>
    /// Gets or sets models
    /// </summary>
    [JsonProperty("mtree")]
    public required List<Mtree> Mtree { get; set; }

    /// <summary>
    /// Gets or sets paging info
    /// </summary>
    [JsonProperty("paging_info")]
    public required PagingInfo PagingInfo { get; set; }
}

/// <summary>
/// Represents capacity usage detail found on multiple endpoints
/// </summary>
[PublicAPI]
public class CapacityUsageDetail
{
    /// <summary>
    /// Gets or sets Tier
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; }

    /// <summary>
    /// Gets or sets LogicalCapacity
    /// </summary>
    [JsonProperty("logical_capacity")]
    public required LogicalCapacity LogicalCapacity { get; set; }

    /// <summary>
    /// Gets or sets PhysicalCapacity
    /// </summary>
    [JsonProperty("physical_capacity")]
    public required PhysicalCapacity PhysicalCapacity { get; set; }
}

/// <summary>
/// Represents indefinite retention hold
/// </summary>
[PublicAPI]
public class IndefiniteRetentionHold
{
    /// <summary>
    /// Gets or sets the indefinite retention hold status
    /// </summary>
    [JsonProperty("status")]
    public required string Status { get; set; }

    /// <summary>
    /// Gets or sets the indefinite retention hold timestamp
    /// </summary>
    [JsonProperty("since")]
    public required string Since { get; set; }
}

/// <summary>
/// Represents mtree models
/// </summary>
[PublicAPI]
public class Mtree
{
    /// <summary>
    /// Gets or sets id
    /// </summary>
    [JsonProperty("id")]
    public required string Id { get; set; }

    /// <summary>
    /// Gets or sets name
    /// </summary>
    [JsonProperty("name")]
    public required string Name { get; set; }

    /// <summary>
    /// Gets or sets data availability
    /// </summary>
    [JsonProperty("data_availability")]
    public required string DataAvailability { get; set; }

    /// <summary>
    /// Gets or sets deletable
    /// </summary>
    [JsonProperty("deletable")]
    public required string Deletable { get; set; }

    /// <summary>
    /// Gets or sets deletion status
    /// </summary>
    [JsonProperty("del_status")]
    public required string DelStatus { get; set; }

    /// <summary>
    /// Gets or sets read-only status
    /// </summary>
    [JsonProperty("ro_status")]
    public required string RoStatus { get; set; }

    /// <summary>
    /// Gets or sets replication destination
    /// </summary>
    [JsonProperty("repl_destination")]
    public required string ReplDestination { get; set; }

    /// <summary>
    /// Gets or sets retention lock details
    /// </summary>
    [JsonProperty("mtree_rl_detail")]
    public MtreeRlDetail? MtreeRlDetail { get; set; }

    /// <summary>
    /// Gets or sets logical capacity
    /// </summary>
    [JsonProperty("logical_capacity")]
    public required LogicalCapacity? LogicalCapacity { get; set; }

    /// <summary>
    /// Gets or sets capacity usage details
    /// </summary>
    [JsonProperty("capacity_usage_details")]
    public List<CapacityUsageDetail>? CapacityUsageDetails { get; set; }

    /// <summary>
    /// Gets or sets links
    /// </summary>
    [JsonProperty("link")]
    public List<Link>? Link { get; set; }

    /// <summary>
    /// Gets or sets protocol config
    /// </summary>
    [JsonProperty("protocol_config")]
    public List<string>? ProtocolConfig { get; set; }
}

/// <summary>
/// Represents mtree retention lock details
/// </summary>
[PublicAPI]
public class MtreeRlDetail
{
    /// <summary>
    /// Gets or sets ret lock status
    /// </summary>
    [JsonProperty("rl_status")]
    public required string RlStatus { get; set; }

    /// <summary>
    /// Gets or sets ret lock mode
    /// </summary>
    [JsonProperty("rl_mode")]
    public required string RlMode { get; set; }

    /// <summary>
    /// Gets or sets ret lock min period in seconds
    /// </summary>
    [JsonProperty("rl_min_period")]
    public required long? RlMinPeriod { get; set; }

    /// <summary>
    /// Gets or sets ret lock max period in seconds
    /// </summary>
    [JsonProperty("rl_max_period")]
    public required long? RlMaxPeriod { get; set; }

    /// <summary>
    /// Gets or sets auto ret lock period
    /// </summary>
    [JsonProperty("auto_retention_period")]
    public required int AutoRetentionPeriod { get; set; }

    /// <summary>
    /// Gets or sets auto ret lock retention delay
    /// </summary>
    [JsonProperty("auto_lock_delay")]
    public required int AutoLockDelay { get; set; }

    /// <summary>
    /// Gets or sets ret lock UUID
    /// </summary>
    [JsonProperty("rl_uuid")]
    public required string RlUuid { get; set; }

    /// <summary>
    /// Gets or sets indefinite retention hold
    /// </summary>
    [JsonProperty("indefinite_retention_hold")]
    public IndefiniteRetentionHold? IndefiniteRetentionHold { get; set; }
}

/// <summary>
/// Represents a page link
/// </summary>
[PublicAPI]
public class PageLink
{
    /// <summary>
    /// Gets or sets rel
    /// </summary>
    [JsonProperty("rel")]
    public required string Rel { get; set; }

    /// <summary>
    /// Gets or sets href
    /// </summary>
    [JsonProperty("href")]
    public required string Href { get; set; }
}

/// <summary>
/// Represents paging info
/// </summary>
[PublicAPI]
public class PagingInfo
{
    /// <summary>
    /// Gets or sets current page
    /// </summary>
    [JsonProperty("current_page")]
    public required int CurrentPage { get; set; }

    /// <summary>
    /// Gets or sets page entities
    /// </summary>
    [JsonProperty("page_entries")]
    public required int PageEntries { get; set; }

    /// <summary>
    /// Gets or sets total entities
    /// </summary>
    [JsonProperty("total_entries")]
    public required int TotalEntries { get; set; }

    /// <summary>
    /// Gets or sets page size
    /// </summary>
    [JsonProperty("page_size")]
    public required int PageSize { get; set; }

    /// <summary>
    /// Gets or sets page links
    /// </summary>
    [JsonProperty("page_links")]
    public List<PageLink>? PageLinks { get; set; }
}

/// <summary>
/// Represents physical capacity found on multiple endpoints
/// </summary>
[PublicAPI]
public class PhysicalCapacity
{
    /// <summary>
    /// Gets or sets Total
    /// </summary>
    [JsonProperty("total")]
    public required double Total { get; set; }

    /// <summary>
    /// Gets or sets Used
    /// </summary>
    [JsonProperty("used")]
    public required double Used { get; set; }

    /// <summary>
    /// Gets or sets Available
    /// </summary>
    [JsonProperty("available")]
    public required double Available { get; set; }
}

/// <summary>
/// Represents stats capacity
/// </summary>
[PublicAPI]
public class StatsCapacity
{
    /// <summary>
    /// Gets or sets collection epoch
    /// </summary>
    [JsonProperty("collection_epoch")]
    public required int CollectionEpoch { get; set; }

    /// <summary>
    /// Gets or sets tier capacity usage
    /// </summary>
    [JsonProperty("tier_capacity_usage")]
    public required List<TierCapacityUsage> TierCapacityUsage { get; set; }

    /// <summary>
    /// Gets or sets tier data written
    /// </summary>
    [JsonProperty("tier_data_written")]
    public required List<TierDataWritten> TierDataWritten { get; set; }
}

/// <summary>
/// Represents tier capacity usage
/// </summary>
[PublicAPI]
public class TierCapacityUsage
{
    /// <summary>
    /// Gets or sets Tier
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; }

    /// <summary>
    /// Gets or sets PhysicalCapacity
    /// </summary>
    [JsonProperty("physical_capacity")]
    public required PhysicalCapacity PhysicalCapacity { get; set; }

    /// <summary>
    /// Gets or sets LogicalCapacity
    /// </summary>
    [JsonProperty("logical_capacity")]
    public required LogicalCapacity LogicalCapacity { get; set; }

    /// <summary>
    /// Gets or sets compression factor
    /// </summary>
    [JsonProperty("compression_factor")]
    public required double CompressionFactor { get; set; }
}

/// <summary>
/// Represents tier data written
/// </summary>
[PublicAPI]
public class TierDataWritten
{
    /// <summary>
    /// Gets or sets tier
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; }

    /// <summary>
    /// Gets or sets pre comp written
    /// </summary>
    [JsonProperty("pre_comp_written")]
    public required double? PreCompWritten { get; set; }

    /// <summary>
    /// Gets or sets post comp written
    /// </summary>
    [JsonProperty("post_comp_written")]
    public required double? PostCompWritten { get; set; }

    /// <summary>
    /// Gets or sets compression factor
    /// </summary>
    [JsonProperty("compression_factor")]
    public required double? CompressionFactor { get; set; }
}
