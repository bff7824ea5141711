/*
 * Extends PredictionOutput with the details of one missed-backup prediction. It holds the model
 * type, the missed date, the client, target, level and backup policy ids, and a confidence. Each
 * field is written to JSON under the snake_case key in its JsonProperty attribute.
 */
using Selrifen.MachineLearning.DTO;
using Microsoft.ML.Data;
using System;

namespace Entities.MachineLearning
{
    public class MissedBackupPredicted : PredictionOutput
    {
        [Newtonsoft.Json.JsonProperty("model_type")]
        public string ModelType { get; set; }
        [Newtonsoft.Json.JsonProperty("missed_date")]
        public DateTime MissedDate { get; set; }
        [Newtonsoft.Json.JsonProperty("client_id")]
        public int ClientId { get; set; }
        [Newtonsoft.Json.JsonProperty("target_id")]
        public int TargetId { get; set; }
        [Newtonsoft.Json.JsonProperty("level_id")]
        public int LevelId { get; set; }
        [Newtonsoft.Json.JsonProperty("backuppolicy_id")]
        public int BackupPolicyId { get; set; }
        [Newtonsoft.Json.JsonProperty("confidence")]
        public double confidence { get; set; }
    }
}
