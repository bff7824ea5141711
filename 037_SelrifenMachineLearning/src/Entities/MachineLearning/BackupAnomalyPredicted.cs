/*
 * Carries one anomaly prediction, a backup id and a confidence, written to JSON as backup_id and
 * confidence.
 */
namespace Entities.MachineLearning
{
    public class BackupAnomalyPredicted
    {
        [Newtonsoft.Json.JsonProperty("backup_id")]
        public long BackupId { get; set; }
        [Newtonsoft.Json.JsonProperty("confidence")]
        public double confidence { get; set; }
    }
}
