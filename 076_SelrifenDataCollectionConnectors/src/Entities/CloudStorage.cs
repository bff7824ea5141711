/*
 * Cloud tier usage; both fields are nullable, so an absent key stays null rather than zero.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Entities;

public class CloudStorage
{
    [JsonProperty("used")]
    public long? Used { get; set; }
    [JsonProperty("attach_eligible")]
    public bool? AttachEligible { get; set; }
}
