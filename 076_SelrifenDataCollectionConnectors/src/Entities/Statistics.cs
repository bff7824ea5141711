/*
 * Raw performance counters laid out like Metric: timestamp, status and raw latency, IOPS and
 * throughput groups. IopsRaw and LatencyRaw are declared here, while ThroughputRaw lives in
 * Metric.cs. Each counter is a non-nullable long that reads 0 when absent.
 */
using Newtonsoft.Json;
using System;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Statistics
{
    [JsonProperty("timestamp")]
    public DateTime Timestamp { get; set; }
    [JsonProperty("status")]
    public string Status { get; set; }
    [JsonProperty("latency_raw")]
    public LatencyRaw LatencyRaw { get; set; }
    [JsonProperty("iops_raw")]
    public IopsRaw IopsRaw { get; set; }
    [JsonProperty("throughput_raw")]
    public ThroughputRaw ThroughputRaw { get; set; }
}

public class IopsRaw
{
    [JsonProperty("read")]
    public long Read { get; set; }
    [JsonProperty("write")]
    public long Write { get; set; }
    [JsonProperty("other")]
    public long Other { get; set; }
    [JsonProperty("total")]
    public long Total { get; set; }
}

/// <summary>
/// Keys bind by name, so the property order differing from IopsRaw changes nothing.
/// </summary>
public class LatencyRaw
{
    [JsonProperty("other")]
    public long Other { get; set; }
    [JsonProperty("total")]
    public long Total { get; set; }
    [JsonProperty("read")]
    public long Read { get; set; }
    [JsonProperty("write")]
    public long Write { get; set; }
}
