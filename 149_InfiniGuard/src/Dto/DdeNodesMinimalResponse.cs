using Newtonsoft.Json;

namespace InfiniGuard.Dto
{
    /// <summary>
    /// For GET /api/rest/integrations/infiniguard/dde_nodes
    /// </summary>
    public sealed class DdeNodesMinimalResponse : ApiListEnvelope<DdeNodeItem>
    {
    }

    /// <summary>
    /// Item for DDE nodes (minimal). Unknown members are ignored.
    /// </summary>
    public sealed class DdeNodeItem
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        [JsonProperty("label")]
        public string Label { get; set; }

        [JsonProperty("state")]
        public DdeNodeState State { get; set; }
    }

    /// <summary>
    /// Subset of the state object you currently use.
    /// </summary>
    public sealed class DdeNodeState
    {
        [JsonProperty("health")]
        public string Health { get; set; }
    }
}
