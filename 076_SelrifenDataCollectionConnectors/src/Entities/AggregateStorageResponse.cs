/*
 * Wraps a page of aggregate records with num_records and _links; Links.Next stays null when the
 * JSON has no next entry.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class AggregateStorageResponse : IPagingProvider
{
    [JsonProperty("records")]
    public List<AggregateStorageRecord> Records { get; set; }
    [JsonProperty("num_records")]
    public int NumRecords { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}
