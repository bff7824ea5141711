/*
 * Row types for backup jobs in the machine-learning code. BackupJobEntity carries a job's client,
 * target, level and policy ids, model type, local time, byte count and duration with their
 * confidence levels, and an error value, each bound to a column through FieldName.
 * BackupJobsFromUserFeedbackEntity extends it with a feedback flag, type and date, so a feedback
 * row also exposes every job field.
 */
namespace Entities.MachineLearning {
using System;
using Common;

    /// <summary>REPRESENT A BACKUP JOB.</summary>
	public class BackupJobEntity
	{
        #region Properties
        [FieldName("backup_id")]
        public long BackupId { get; set; }

        [FieldName("client_id")]
        public int ClientID { get; set; }

        [FieldName("target_id")]
        public int TargetID { get; set; }

        [FieldName("level_id")]
        public int LevelID { get; set; }

        [FieldName("backuppolicy_id")]
        public int BackupPolicyID { get; set; }

        [FieldName("model_type")]
        public string ModelType { get; set; }

        [FieldName("JobDatetimeLocal")]
        public DateTime JobDatetimelocal { get; set; }

        /// <summary>
        /// These are nullable, unlike ErrorSet, so a job can carry no byte count, duration or
        /// confidence value.
        /// </summary>
        [FieldName("bytecount")]
        public double? ByteCount { get; set; }

        [FieldName("bytecount_confidence_level")]
        public double? ByteCountConfidenceLevel { get; set; }

        [FieldName("jobdurationseconds")]
        public int? JobDurationSeconds { get; set; }

        [FieldName("jobduration_confidence_level")]
        public double? JobDurationConfidenceLevel { get; set; }

        [FieldName("errorset")]
        public double ErrorSet { get; set; }
        #endregion
    }

    public class BackupJobsFromUserFeedbackEntity : BackupJobEntity
    {
        [FieldName("confidence_level")]
        public bool ConfidenceLevel { get; set; }

        [FieldName("type")]
        public string Type { get; set; }

        [FieldName("feedback_date")]
        public DateTime FeedbackDate { get; set; }

    }
}
