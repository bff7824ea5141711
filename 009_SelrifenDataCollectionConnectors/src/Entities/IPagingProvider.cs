/*
 * Declares an untyped Entries list, bound to the JSON key "entries".
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public interface IPagingProvider
{
    [JsonProperty("entries")]
    public List<object> Entries { get; set; }
}
