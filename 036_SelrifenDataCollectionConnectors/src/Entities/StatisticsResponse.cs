using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Entities;

public class StatisticsResponse
{
    [JsonProperty("stats")]
    public List<Statistic> Stats { get; set; } = [];
}

/// <summary>
/// Value is nullable; it stays null when the payload has none, for example alongside Error.
/// </summary>
public class Statistic
{
    [JsonProperty("devid")]
    public int DeviceId { get; set; }

    [JsonProperty("error")]
    public string Error { get; set; } = string.Empty;

    [JsonProperty("error_code")]
    public string ErrorCode { get; set; } = string.Empty;

    [JsonProperty("key")]
    public string Key { get; set; } = string.Empty;

    [JsonProperty("node")]
    public int Node { get; set; }

    /// <summary>
    /// Int, so a value beyond the int range fails deserialization.
    /// </summary>
    [JsonProperty("time")]
    public int Time { get; set; }

    [JsonProperty("value")]
    public double? Value { get; set; }
}

/// <summary>
/// Not mapped to JSON; filled in code from Statistic entries.
/// </summary>
public class DeviceStatistics
{
    /// <summary>
    /// Node id
    /// </summary>
    public int Devid { get; set; }

    /// <summary>
    /// Capacity
    /// </summary>
    public double Capacity { get; set; }

    /// <summary>
    /// Used capacity
    /// </summary>
    public double NodeIfsBytesUsed { get; set; }

    /// <summary>
    /// Free capacity
    /// </summary>
    public double NodeIfsBytesFree { get; set; }

    /// <summary>
    /// SSD capacity
    /// </summary>
    public double SsdCapacity { get; set; }

    /// <summary>
    /// Used SSD capacity
    /// </summary>
    public double NodeIfsSSDBytesUsed { get; set; }

    /// <summary>
    /// Free SSD capacity
    /// </summary>
    public double NodeIfsSSDBytesFree { get; set; }

    /// <summary>
    /// Health
    /// </summary>
    public string Health { get; set; } = string.Empty;

    /// <summary>
    /// Number of CPUs
    /// </summary>
    public int CPUCount { get; set; }
}
