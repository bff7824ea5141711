using JetBrains.Annotations;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.DataDomain.Domain.Entities;

/// <summary>
/// Represents MTree compression stats response
/// </summary>
[PublicAPI]
public class MTreeCompressionStatsResponse
{
    /// <summary>
    /// Gets a list of MTreeCompressionInfo
    /// </summary>
    [JsonProperty("mtree_compression_info_3_0")]
    public required List<MtreeCompressionInfo30> MtreeCompressionInfo { get; set; }
}

/// <summary>
/// Represents a single MTreeCompressinInfo
/// </summary>
[PublicAPI]
public class MtreeCompressionInfo30
{
    /// <summary>
    /// Gets the tier type
    /// </summary>
    [JsonProperty("tier")]
    public required string Tier { get; set; }
    
    /// <summary>
    /// Gets the start epoch - an epoch is a Unix timestamp
    /// </summary>
    [JsonProperty("start_epoch")]
    public required double StartEpoch { get; set; }
    
    /// <summary>
    /// Gets the end epoch - an epoch is a Unix timestamp
    /// </summary>
    [JsonProperty("end_epoch")]
    public required double EndEpoch { get; set; }
    
    /// <summary>
    /// Gets a value indicating the pre-compression size in bytes
    /// </summary>
    /// <remarks>
    /// Null for cloud tier 
    /// </remarks>
    [JsonProperty("pre_compression_in_bytes")]
    public required double? PreCompressionInBytes { get; set; }
    
    /// <summary>
    /// Gets a value indicating the post-compression size in bytes
    /// </summary>
    [JsonProperty("post_compression_in_bytes")]
    public required double? PostCompressionInBytes { get; set; }
    
    /// <summary>
    /// Gets the local compression factor
    /// </summary>
    [JsonProperty("local_compression_factor")]
    public required double LocalCompressionFactor { get; set; }

    /// <summary>
    /// Gets the global compression factor
    /// </summary>
    [JsonProperty("global_compression_factor")]
    public required double GlobalCompressionFactor { get; set; }

    /// <summary>
    /// Gets the total compression factor
    /// </summary>
    [JsonProperty("total_compression_factor")]
    public required double TotalCompressionFactor { get; set; }

    /// <summary>
    /// Gets the reduction in percentage
    /// </summary>
    [JsonProperty("reduction_in_percentage")]
    public required double ReductionInPercentage { get; set; }
}
