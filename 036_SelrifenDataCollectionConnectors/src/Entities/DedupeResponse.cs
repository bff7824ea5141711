/*
 * Holds the deduplication summary read from JSON with Newtonsoft.Json. DedupeResponse wraps one
 * optional Summary, whose fields are a block size and several block counts, all stored as doubles.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class DedupeResponse
{
    /// <summary>
    /// Nullable, so it stays null when the payload has no "summary" key; check it before reading
    /// any block count.
    /// </summary>
    [JsonProperty("summary")]
    public Summary? Summary { get; set; }
}

public class Summary
{
    [JsonProperty("block_size")]
    public double BlockSize { get; set; }

    [JsonProperty("estimated_physical_blocks")]
    public double EstimatedPhysicalBlocks { get; set; }

    [JsonProperty("estimated_saved_blocks")]
    public double EstimatedSavedBlocks { get; set; }

    [JsonProperty("logical_blocks")]
    public double LogicalBlocks { get; set; }

    [JsonProperty("saved_logical_blocks")]
    public double SavedLogicalBlocks { get; set; }

    [JsonProperty("total_blocks")]
    public double TotalBlocks { get; set; }

    [JsonProperty("used_blocks")]
    public double UsedBlocks { get; set; }
}
