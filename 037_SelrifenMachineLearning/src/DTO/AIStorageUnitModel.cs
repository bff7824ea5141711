/*
 * Binds the JSON record of a storage-unit forecasting model and turns it into a
 * StorageUnitModelEntity. The record is keyed by model, server and storage path. It holds status,
 * training timestamps, capacity, regression errors, classification scores and a days-to-capacity
 * figure. GetModelEntity copies all twenty-two properties one to one, so a property added on one
 * side must be added on the other. The regression errors use the same types as
 * ForecastBySsaMetrics: float for MAE, double for RMSE and R-squared.
 */
using System;
using Common;
using Entities.MachineLearning;
using Newtonsoft.Json;

namespace Selrifen.MachineLearning.DTO
{
    public class AIStorageUnitModel
    {
        [JsonProperty("model_id")] 
        public int ModelId { get; set; }

        [JsonProperty("server_id")]
        public int ServerId { get; set; }

        [JsonProperty("storageunit_path")]
        public string StorageUnitPath { get; set; }

        [JsonProperty("interval_in_hours")]
        public int IntervalInHours { get; set; }

        [JsonProperty("model_type")]
        public string ModelType { get; set; }

        [JsonProperty("model_status")]
        public string ModelStatus { get; set; }

        [JsonProperty("model_file")]
        public string ModelFile { get; set; }

        [JsonProperty("training_started_at")]
        public DateTime TrainingStartedAt { get; set; }

        [JsonProperty("training_ended_at")]
        public DateTime TrainingEndedAt { get; set; }

        [JsonProperty("last_training_check_at")]
        public DateTime LastTrainingCheckAt { get; set; }

        [JsonProperty("last_training_check_comment")]
        public string LastTrainingCheckComment { get; set; }

        /// <summary>
        /// The JSON key last_training_storageunit_sizedate is worded differently from the property
        /// name, so binding depends on this attribute.
        /// </summary>
        [JsonProperty("last_training_storageunit_sizedate")]
        public DateTime LastTrainedStorageUnitSizeDate { get; set; }

        [JsonProperty("capacity")]
        public long Capacity { get; set; }

        /// <summary>
        /// The three error values are non-nullable, so an absent key reads as 0 rather than as
        /// missing.
        /// </summary>
        [JsonProperty("mae")] 
        public float MeanAbsoluteError { get; set; }

        [JsonProperty("rmse")] 
        public double RootMeanSquaredError { get; set; }

        /// <summary>
        /// Bound to the JSON key r_sqrt, not to a key spelled like the property.
        /// </summary>
        [JsonProperty("r_sqrt")]
        public double RSquared { get; set; }

        /// <summary>
        /// Only these five classification scores also carry a FieldName attribute, each with the
        /// same text as its JSON key. They are nullable and pass through as null when absent.
        /// </summary>
        [JsonProperty("accuracy")]
        [FieldName("accuracy")]
        public double? Accuracy { get; set; }

        [JsonProperty("precision")]
        [FieldName("precision")]
        public double? Precision { get; set; }

        [JsonProperty("recall")]
        [FieldName("recall")]
        public double? Recall { get; set; }

        [JsonProperty("f1_score")]
        [FieldName("f1_score")]
        public double? F1Score { get; set; }

        [JsonProperty("auc_roc")]
        [FieldName("auc_roc")]
        public double? AucRoc { get; set; }

        /// <summary>
        /// Starts at -1. If the JSON omits this key the -1 is kept, and GetModelEntity forwards it
        /// unchanged.
        /// </summary>
        [JsonProperty("days_to_exceed_capacity")]
        public int DaysToExceedCapacity { get; set; } = -1;

        /// <summary>
        /// Creates a fresh entity on each call and copies values as they are. Timestamps the JSON
        /// left unset arrive as DateTime.MinValue.
        /// </summary>
        public StorageUnitModelEntity GetModelEntity()
        {
            return new StorageUnitModelEntity
            {
                ModelId = ModelId,
                ModelType = ModelType,
                ServerId = ServerId,
                StorageUnitPath = StorageUnitPath,
                IntervalInHours = IntervalInHours,
                ModelStatus = ModelStatus,
                ModelFile = ModelFile,
                MeanAbsoluteError = MeanAbsoluteError,
                RootMeanSquaredError = RootMeanSquaredError,
                RSquared = RSquared,
                Accuracy = Accuracy,
                Precision = Precision,
                Recall = Recall,
                F1Score = F1Score,
                AucRoc = AucRoc,
                TrainingStartedAt = TrainingStartedAt,
                TrainingEndedAt = TrainingEndedAt,
                LastTrainingCheckAt = LastTrainingCheckAt,
                LastTrainingCheckComment = LastTrainingCheckComment,
                LastTrainedStorageUnitSizeDate = LastTrainedStorageUnitSizeDate,
                Capacity = Capacity,
                DaysToExceedCapacity = DaysToExceedCapacity
            };
        }

    }
}
