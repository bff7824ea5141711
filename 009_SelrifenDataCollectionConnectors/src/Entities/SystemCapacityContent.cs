/*
 * Holds system-wide capacity figures from JSON, with sizes as 64-bit integers and savings and
 * efficiency ratios as doubles.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SystemCapacityContent
{
    [JsonProperty("id")]
    public string Id { get; set; }
    [JsonProperty("sizeFree")]
    public long SizeFree { get; set; }
    [JsonProperty("sizeTotal")]
    public long SizeTotal { get; set; }
    [JsonProperty("sizeUsed")]
    public long SizeUsed { get; set; }
    [JsonProperty("sizePreallocated")]
    public long SizePreallocated { get; set; }
    /// <summary>
    /// Read as its own value; nothing here computes it from the sizes above.
    /// </summary>
    [JsonProperty("totalLogicalSize")]
    public long TotalLogicalSize { get; set; }
    /// <summary>
    /// Doubles keep fractional ratios such as 1.5 from the JSON, and whole numbers convert as well.
    /// </summary>
    [JsonProperty("thinSavingsRatio")]
    public double ThinSavingsRatio { get; set; }
    [JsonProperty("snapsSavingsRatio")]
    public double SnapsSavingsRatio { get; set; }
    [JsonProperty("overallEfficiencyRatio")]
    public double OverallEfficiencyRatio { get; set; }
}
