/*
 * A page of volume records with num_records and _links; Records stays null rather than empty when
 * the key is absent.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class VolumeStorageResponse : IPagingProvider
{
    [JsonProperty("records")]
    public List<VolumeStorageRecord> Records { get; set; }
    [JsonProperty("num_records")]
    public int NumRecords { get; set; }
    [JsonProperty("_links")]
    public Links Links { get; set; }
}
