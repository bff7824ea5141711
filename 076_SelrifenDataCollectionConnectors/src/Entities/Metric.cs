/*
 * Performance sample attached to cluster, aggregate and volume entities: a timestamp, status and
 * duration as plain strings, and latency, IOPS and throughput each split into read, write, other
 * and total. Every counter is a non-nullable long, so a missing one reads 0. ThroughputRaw is
 * declared here but used by Statistics, which holds the other raw types.
 */
using Newtonsoft.Json;
using System;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class Metric
{
    [JsonProperty("timestamp")]
    public DateTime Timestamp { get; set; }
    [JsonProperty("duration")]
    public string Duration { get; set; }
    [JsonProperty("status")]
    public string Status { get; set; }
    [JsonProperty("latency")]
    public Latency Latency { get; set; }
    [JsonProperty("iops")]
    public Iops Iops { get; set; }
    [JsonProperty("throughput")]
    public Throughput Throughput { get; set; }
}

public class Throughput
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
/// Same shape as Throughput but a separate type; Statistics refers to it from its own file.
/// </summary>
public class ThroughputRaw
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
public class Iops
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
/// JSON keys bind by name, so the different property order here has no effect.
/// </summary>
public class Latency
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
