/*
 * Has the same JSON shape as the archival copy policy, down to the "Id" key. The two share no base
 * class, so a field added to one must be added to the other by hand.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class SnapshotReplicationCopyPolicy
{
        [JsonProperty("target")]
        public Target Target { get; set; }

        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("periodicity")]
        public string Periodicity { get; set; }

        [JsonProperty("multiplier")]
        public int Multiplier { get; set; }

        [JsonProperty("copyPartial")]
        public bool CopyPartial { get; set; }

        [JsonProperty("daysToKeep")]
        public int DaysToKeep { get; set; }
}
