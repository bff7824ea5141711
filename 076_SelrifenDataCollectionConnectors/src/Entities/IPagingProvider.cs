/*
 * Marks a deserialized response that carries a record count from num_records.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities
{
    public interface IPagingProvider
    {
        [JsonProperty("num_records")]
        int NumRecords { get; set; }
    }
}
