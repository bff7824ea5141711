/*
 * Per-volume efficiency settings and last-operation details. Most fields are kept as raw strings,
 * including the last_op_begin and last_op_end times, so no date parsing happens while
 * deserializing. HasSavings and LoggingEnabled read false when absent. Policy, SpaceSavings and
 * Scanner are nested objects left null when the JSON omits them.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class VolumeEfficiency
{
    [JsonProperty("compression")]
    public string Compression { get; set; }
    [JsonProperty("dedupe")]
    public string Dedupe { get; set; }
    [JsonProperty("cross_volume_dedupe")]
    public string CrossVolumeDedupe { get; set; }
    [JsonProperty("compaction")]
    public string Compaction { get; set; }
    [JsonProperty("schedule")]
    public string Schedule { get; set; }
    [JsonProperty("volume_path")]
    public string VolumePath { get; set; }
    [JsonProperty("state")]
    public string State { get; set; }
    [JsonProperty("op_state")]
    public string OpState { get; set; }
    [JsonProperty("type")]
    public string Type { get; set; }
    [JsonProperty("progress")]
    public string Progress { get; set; }
    [JsonProperty("last_op_begin")]
    public string LastOpBegin { get; set; }
    [JsonProperty("last_op_end")]
    public string LastOpEnd { get; set; }
    /// <summary>
    /// Nullable, so a missing size stays distinct from a size of zero.
    /// </summary>
    [JsonProperty("last_op_size")]
    public long? LastOpSize { get; set; }
    [JsonProperty("last_op_state")]
    public string LastOpState { get; set; }
    [JsonProperty("has_savings")]
    public bool HasSavings { get; set; }
    [JsonProperty("logging_enabled")]
    public bool LoggingEnabled { get; set; }
    [JsonProperty("policy")]
    public VolumeStoragePolicy Policy { get; set; }
    [JsonProperty("space_savings")]
    public SpaceSavings SpaceSavings { get; set; }
    [JsonProperty("scanner")]
    public Scanner Scanner { get; set; }
}
