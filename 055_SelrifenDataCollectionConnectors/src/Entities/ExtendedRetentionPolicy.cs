/*
 * Maps one retention entry from JSON: a periodicity string scaled by an integer multiplier, a
 * daysToKeep count, a backup run type string, and an "Id" key.
 */
using Newtonsoft.Json;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Entities;

public class ExtendedRetentionPolicy
{
        [JsonProperty("Id")]
        public string Id { get; set; }

        [JsonProperty("periodicity")]
        public string Periodicity { get; set; }

        [JsonProperty("multiplier")]
        public int Multiplier { get; set; }

        [JsonProperty("daysToKeep")]
        public int DaysToKeep { get; set; }

        [JsonProperty("backupRunType")]
        public string BackupRunType { get; set; }
}
