/*
 * Maps one aggregate entry from JSON by its snake_case property names, nesting node, space,
 * encryption, metric and statistics objects. Any absent object stays null, so readers must check
 * before walking into Space or Metric.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class AggregateStorageRecord
{
    [JsonProperty("uuid")]
    public string Uuid { get; set; }
    [JsonProperty("name")]
    public string Name { get; set; }
    [JsonProperty("node")]
    public Node Node { get; set; }
    [JsonProperty("space")]
    public AggregateSpace Space { get; set; }
    [JsonProperty("state")]
    public string State { get; set; }
    [JsonProperty("snaplock_type")]
    public string SnaplockType { get; set; }
    [JsonProperty("data_encryption")]
    public DataEncryption DataEncryption { get; set; }
    /// <summary>
    /// The top-level block_storage key is read separately from Space.BlockStorage, and nothing here
    /// links the two values.
    /// </summary>
    [JsonProperty("block_storage")]
    public BlockStorage BlockStorage { get; set; }
    [JsonProperty("cloud_storage")]
    public CloudStorage CloudStorage { get; set; }
    [JsonProperty("inactive_data_reporting")]
    public InactiveDataReporting InactiveDataReporting { get; set; }
    [JsonProperty("metric")]
    public Metric Metric { get; set; }
    [JsonProperty("statistics")]
    public Statistics Statistics { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
    [JsonProperty("root")]
    public bool? Root { get; set; }
}
