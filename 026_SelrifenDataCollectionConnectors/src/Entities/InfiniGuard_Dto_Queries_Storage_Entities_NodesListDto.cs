/*
 * Maps the nodes list reply: the envelope payload is a list of NodeItem. Each node has a nullable
 * id and a list of ServiceItem giving name, role and state.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;

/// <summary>
/// Envelope for the nodes list; each node carries its services.
/// </summary>
public sealed class NodesListResponse : ApiEnvelope<List<NodeItem>>;

public sealed class NodeItem
{
    [JsonProperty("id")]
    public long? Id { get; set; }

    /// <summary>
    /// The list is null when the "services" key is absent.
    /// </summary>
    [JsonProperty("services")]
    public List<ServiceItem> Services { get; set; }
}

public sealed class ServiceItem
{
    [JsonProperty("name")]
    public string Name { get; set; }

    [JsonProperty("role")]
    public string Role { get; set; }

    [JsonProperty("state")]
    public string State { get; set; }
}
