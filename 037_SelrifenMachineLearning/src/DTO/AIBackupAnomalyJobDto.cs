/*
 * Holds one backup job's anomaly record as read from or written to JSON: identifiers, status, byte
 * count and duration with optional confidence levels, and an error set. GetValueBasedOnAnomalyType
 * picks which measured value an anomaly type is judged on, turning bytes into megabytes first. A
 * derived type adds feedback fields tagged with FieldName rather than JSON names.
 */
using Common;
using Microsoft.ML.Data;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Selrifen.MachineLearning.DTO
{
    public class AIBackupAnomalyJobDto : BackupJob
    {
        [JsonProperty("backup_id")]
        public long BackupId { get; set; }

        [JsonProperty("jobstatus")]
        public double JobStatus { get; set; }

        [JsonProperty("bytecount")]
        [DefaultValue(0)]
        public double ByteCount { get; set; }

        [JsonIgnore]
        public double ByteCountInMB { get { return (ByteCount / 1024 ) / 1024; } }

        [JsonProperty("bytecount_confidence_level")]
        public double? ByteCountConfidenceLevel { get; set; }

        [JsonProperty("jobdurationseconds")]
        public double JobDurationSeconds { get; set; }

        [JsonProperty("jobduration_confidence_level")]
        public double? JobDurationConfidenceLevel { get; set; }

        [JsonProperty("errorset")]
        public double ErrorSet { get; set; }

        public float GetValueBasedOnAnomalyType(string anomalyType)
        {
            // The match is exact and case-sensitive. Any other string yields 0, and a null string
            // throws because Equals is called on it.
            if (anomalyType.Equals("Anomaly_bytecount")) return (float)ByteCountInMB;
            else if (anomalyType.Equals("Anomaly_jobduration")) return (float)JobDurationSeconds;
            return 0;
        }
    }
    public class AIBackupAnomalyJobFromUserFeedback : AIBackupAnomalyJobDto
    {
        [FieldName("confidence_level")]
        public bool ConfidenceLevel { get; set; }
        [FieldName("type")]
        public string Type { get; set; }
        [FieldName("feedback_date")]
        public DateTime FeedbackDate { get; set; }
    }
}
