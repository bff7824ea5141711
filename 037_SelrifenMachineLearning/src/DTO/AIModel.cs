/*
 * Binds a trained model's JSON record and converts it into a ModelEntity. The record holds client,
 * target, level and optional backup policy ids, plus status, file, classification scores and
 * training timestamps. GetModelEntity copies all seventeen properties one to one, so the DTO and
 * the entity must change together. A property added here but not copied there is lost on
 * conversion.
 */
using System;
using Entities.MachineLearning;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class AIModel
    {
        [JsonProperty("model_id")]
        public int ModelId { get; set; }

        [JsonProperty("client_id")]
        public int ClientId { get; set; }

        [JsonProperty("target_id")]
        public int TargetId { get; set; }

        [JsonProperty("level_id")]
        public int LevelId { get; set; }

        /// <summary>
        /// Nullable, so a record without a policy reads as null rather than 0. BackupJob binds the
        /// same key as a plain int.
        /// </summary>
        [JsonProperty("backuppolicy_id")]
        public int? BackupPolicyId { get; set; }

        [JsonProperty("model_type")]
        public string ModelType { get; set; }

        [JsonProperty("model_status")]
        public string ModelStatus { get; set; }

        [JsonProperty("model_file")]
        public string ModelFile { get; set; }

        /// <summary>
        /// These five scores stay null when the JSON omits them or sends null, and the nulls pass
        /// into the entity unchanged.
        /// </summary>
        [JsonProperty("accuracy")]
        public double? Accuracy { get; set; }

        [JsonProperty("precision")]
        public double? Precision { get; set; }

        [JsonProperty("recall")]
        public double? Recall { get; set; }

        [JsonProperty("f1_score")]
        public double? F1Score { get; set; }

        [JsonProperty("auc_roc")]
        public double? AucRoc { get; set; }

        /// <summary>
        /// The timestamps are non-nullable, so a key missing from the JSON leaves
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        [JsonProperty("training_started_at")]
        public DateTime TrainingStartedAt { get; set; }

        [JsonProperty("training_ended_at")]
        public DateTime TrainingEndedAt { get; set; }

        [JsonProperty("last_training_check_at")]
        public DateTime LastTrainingCheckAt { get; set; }

        [JsonProperty("last_training_check_comment")]
        public string LastTrainingCheckComment{ get; set; }

        /// <summary>
        /// Builds a new entity on each call, assigning values as they are, with no validation or
        /// conversion.
        /// </summary>
        public ModelEntity GetModelEntity()
        {
            return new ModelEntity()
            {
                ModelId = ModelId,
                ClientId = ClientId,
                TargetId = TargetId,
                LevelId = LevelId,
                BackupPolicyId = BackupPolicyId,
                ModelType = ModelType,
                ModelStatus = ModelStatus,
                ModelFile = ModelFile,
                Accuracy = Accuracy,
                Precision = Precision,
                Recall = Recall,
                F1Score = F1Score,
                AucRoc = AucRoc,
                TrainingStartedAt = TrainingStartedAt,
                TrainingEndedAt = TrainingEndedAt,
                LastTrainingCheckAt = LastTrainingCheckAt,
                LastTrainingCheckComment = LastTrainingCheckComment
            };
        }
    }
}
