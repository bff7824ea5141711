/*
 * Holds the target object nested in both copy policies: a cluster id and name plus a vault id,
 * name and type. Ids are longs, and the vault type is a raw string.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;


public class Target
{
    [JsonProperty("clusterId")]
    public long ClusterId { get; set; }

    [JsonProperty("clusterName")]
    public string ClusterName { get; set; }

    [JsonProperty("vaultId")]
    public long VaultId { get; set; }

    [JsonProperty("vaultName")]
    public string VaultName { get; set; }

    [JsonProperty("vaultType")]
    public string VaultType { get; set; }
}
