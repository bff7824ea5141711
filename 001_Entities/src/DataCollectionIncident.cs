/*
 * Holds one data-collection incident record and derives its outcome from StatusCode and Warnings.
 * Status turns that pair into the label used by CloseDescription. DataCollectionSuccess and
 * DataCollectionFailed give the boolean view, and the two are exact complements.
 */
using Common;
using System;

namespace Entities
{
    public class DataCollectionIncident
    {
        [FieldName("incident_id")]
        public int IncidentId { get; set; }
        [FieldName("instance_id")]
        public int InstanceId { get; set; }
        [FieldName("sys_id")]
        public string SysId { get; set; }
        [FieldName("number")]
        public string Number { get; set; }
        [FieldName("state")]
        public string State { get; set; }
        [FieldName("entity_type")]
        public string EntityType { get; set; }
        [FieldName("server_id")]
        public int ServerId { get; set; }
        [FieldName("serverfqname")]
        public string ServerName { get; set; }
        [FieldName("commandtype_id")]
        public int CommandtypeId { get; set; }
        [FieldName("commandName")]
        public string CommandName { get; set; }
        [FieldName("request_id")]
        public int RequestId { get; set; }
        [FieldName("statuscode")]
        public int StatusCode { get; set; }
        /// <summary>
        /// When this is null, CloseDescription prints nothing after "Collection DateTime: " because
        /// Nullable ToString yields an empty string.
        /// </summary>
        [FieldName("executionendtime")]
        public DateTime? ExecutionEndTime { get; set; }
        [FieldName("warnings")]
        public int Warnings { get; set; }

        /// <summary>
        /// Only StatusCode 0 counts as success. Warnings must be at least 1 for the warning label,
        /// so 0 with 2 warnings reads "Successful with Warnings".
        /// </summary>
        private string Status()
        {
            if (StatusCode == 0 && Warnings == 0)
                return "Successful";
            else if (StatusCode == 0 && Warnings > 0)
                return "Successful with Warnings";
            else
                return "Failed";
        }

        /// <summary>
        /// Looks only at StatusCode, in line with Status(), which reads StatusCode 0 with warnings
        /// as a success.
        /// </summary>
        public bool DataCollectionSuccess() => StatusCode == 0;

        /// <summary>
        /// Any non-zero StatusCode counts as failed regardless of Warnings, e.g. StatusCode 2 with
        /// 0 warnings.
        /// </summary>
        public bool DataCollectionFailed() => StatusCode != 0;

        /// <summary>
        /// Each line ends in Environment.NewLine and the text closes with one extra blank line. The
        /// label comes from Status, so StatusCode 0 with 3 warnings reads "Successful with
        /// Warnings" while DataCollectionSuccess still returns true.
        /// </summary>
        public string CloseDescription()
        {
            return "Data Collection Status: " + this.Status() + " " + Environment.NewLine +
                    "Backup Server: " + ServerName + Environment.NewLine +
                    "Collection Type: " + CommandName + Environment.NewLine +
                    "Collection DateTime: " + ExecutionEndTime.ToString() + " " + Environment.NewLine +
                    "Request Id in Selrifen: " + RequestId + " " + Environment.NewLine +
                    Environment.NewLine;
        }

    }
}
