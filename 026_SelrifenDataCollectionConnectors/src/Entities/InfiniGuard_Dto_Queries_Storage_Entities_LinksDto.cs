/*
 * Maps the links list reply through ApiListEnvelope into LinkItem entries, each an id and a state
 * string.
 */
using InfiniGuard.Dto;
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;

/// <summary>
/// Links state.
/// </summary>
public sealed class LinksResponse : ApiListEnvelope<LinkItem>;

public sealed class LinkItem
{
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("state")]
    public string State { get; set; }
}
