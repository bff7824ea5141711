/*
 * Row types for size-forecast models of storage units. StorageUnitModelEntity ties a model to a
 * server and a storage unit path. It also carries the model's interval, type, status, file, error
 * and classification metrics, training timestamps and capacity, each bound to a column through
 * FieldName. SizeForecastModelAdditionalParamsEntity holds only a comments string and has no
 * column mapping.
 */
namespace Entities.MachineLearning {
using System;
using Common;

    public class StorageUnitModelEntity
    {
        #region Properties
        [FieldName("model_id")]
        public int ModelId { get; set; }

        [FieldName("server_id")]
        public int ServerId { get; set; }

        [FieldName("storageunit_path")]
        public string StorageUnitPath { get; set; }

        [FieldName("interval_in_hours")]
        public int IntervalInHours { get; set; }

        [FieldName("model_type")]
        public string ModelType { get; set; }

        [FieldName("model_status")]
        public string ModelStatus { get; set; }

        [FieldName("model_file")]
        public string ModelFile { get; set; }

        /// <summary>
        /// The three regression metrics are not nullable and read 0 when unset. Accuracy through
        /// AUC below are nullable and can stay empty.
        /// </summary>
        [FieldName("mae")]
        public float MeanAbsoluteError { get; set; }

        [FieldName("rmse")]
        public double RootMeanSquaredError { get; set; }

        [FieldName("r_sqrt")]
        public double RSquared { get; set; }

        [FieldName("accuracy")]
        public double? Accuracy { get; set; }

        [FieldName("precision")]
        public double? Precision { get; set; }

        [FieldName("recall")]
        public double? Recall { get; set; }

        [FieldName("f1_score")]
        public double? F1Score { get; set; }

        [FieldName("auc_roc")]
        public double? AucRoc { get; set; }

        [FieldName("training_started_at")]
        public DateTime TrainingStartedAt { get; set; }

        [FieldName("training_ended_at")]
        public DateTime TrainingEndedAt { get; set; }

        [FieldName("last_training_check_at")]
        public DateTime LastTrainingCheckAt { get; set; }

        [FieldName("last_training_check_comment")]
        public string LastTrainingCheckComment { get; set; }

        [FieldName("last_training_storageunit_sizedate")]
        public DateTime LastTrainedStorageUnitSizeDate { get; set; }

        [FieldName("capacity")]
        public long Capacity { get; set; }

        /// <summary>
        /// Starts at -1, so an instance whose column was never set reads -1 rather than 0, and 0 is
        /// itself a valid day count.
        /// </summary>
        [FieldName("days_to_exceed_capacity")]
        public int DaysToExceedCapacity { get; set; } = -1;

        #endregion
    }

    public class SizeForecastModelAdditionalParamsEntity
    {
        public string Comments { get; set; }

    }

}
