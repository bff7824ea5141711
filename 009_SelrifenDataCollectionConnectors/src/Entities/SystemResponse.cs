/*
 * Wraps a single SystemContent object found under the JSON key "content".
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Entities;

public class SystemResponse
{
    [JsonProperty("content")]
    public SystemContent Content { get; set; }
}
