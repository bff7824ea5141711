/*
 * Holds one backup-job incident record, each property tagged with a FieldName key, and turns it
 * into closing text for a successful backup. CloseDescription builds a single multi-line string.
 * GetDataForCloseDescription puts the same values into a label-to-value dictionary inside an
 * AlertAssetStateBackupDetail. Both hard-code the status as successful and never read State. Dates
 * go through DateTime.ToString, so their format follows the current culture.
 */
using Common;
using System;
using System.Collections.Generic;

namespace Entities
{
    public class BackupJobIncident
    {
        [FieldName("incident_id")]
        public int IncidentId { get; set; }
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
        [FieldName("client_id")]
        public int ClientId { get; set; }
        [FieldName("target_id")]
        public int TargetId { get; set; }
        [FieldName("Backup_Id")]
        public long BackupId { get; set; }
        [FieldName("BackupInsertionTime")]
        public DateTime BackupInsertionTime { get; set; }
        /// <summary>
        /// Nullable, and the two closing methods treat null differently, as noted on each.
        /// </summary>
        [FieldName("BackupJobDateTime")]
        public DateTime? BackupJobDateTime { get; set; }
        [FieldName("ServerName")]
        public string ServerName { get; set; }
        [FieldName("ClientName")]
        public string ClientName { get; set; }
        [FieldName("TargetName")]
        public string TargetName { get; set; }
        [FieldName("CanonicalLevel")]
        public string CanonicalLevel { get; set; }
        [FieldName("ScheduleName")]
        public string ScheduleName { get; set; }
        [FieldName("PolicyName")]
        public string PolicyName { get; set; }
        [FieldName("JobGroupName")]
        public string JobGroupName { get; set; }
        [FieldName("jobdurationseconds")]
        public int JobDurationSeconds { get; set; }
        [FieldName("JobDescription")]
        public string JobDescription { get; set; }

        /// <summary>
        /// Builds one "Label: value" line per field, each ending in Environment.NewLine, and a null
        /// BackupJobDateTime prints the fixed fallback text instead of a date. The final
        /// conditional covers both the Job Description line and the extra blank line. With an empty
        /// description the text ends right after the Duration line. With a description it ends with
        /// that line followed by one blank line. Null names print as nothing after their label.
        /// </summary>
        public string CloseDescription()
        {
            return "Backup Status: Successful " + Environment.NewLine +
                    "Backup Id in Selrifen: " + BackupId + " " + Environment.NewLine +
                    "Backup Job DateTime: " + (BackupJobDateTime?.ToString() ?? "BackupJob InsertionTime used to autoclose") + " " + Environment.NewLine +
                    "Backup Job InsertionTime: " + BackupInsertionTime.ToString() + " " + Environment.NewLine +
                    "Server: " + ServerName + Environment.NewLine +
                    "Client: " + ClientName + Environment.NewLine +
                    "Target: " + TargetName + Environment.NewLine +
                    "Schedule: " + ScheduleName + Environment.NewLine +
                    "Policy: " + PolicyName + Environment.NewLine +
                    "Level: " + CanonicalLevel + Environment.NewLine +
                    "Job Group: " + JobGroupName + Environment.NewLine +
                    "Duration: " + JobDurationSeconds + Environment.NewLine +
                    (string.IsNullOrEmpty(JobDescription) ? string.Empty : "Job Description: " + JobDescription + Environment.NewLine +
                    Environment.NewLine);
        }

        /// <summary>
        /// Unlike CloseDescription, a null BackupJobDateTime becomes an empty string here, both in
        /// the dictionary and in JobDateTime, because Nullable ToString returns "" when there is no
        /// value.
        /// </summary>
        public AlertAssetStateBackupDetail GetDataForCloseDescription()
        {
            var data = new Dictionary<string, string>
            {
                { "Backup Status", "Successful" },
                { "Backup Id", BackupId.ToString() },
                { "Insertion DateTime", BackupInsertionTime.ToString() },
                { "Backup Job DateTime", BackupJobDateTime.ToString() },
                { "Server", ServerName },
                { "Client", ClientName },
                { "Target", TargetName },
                { "Schedule", ScheduleName },
                { "Policy", PolicyName },
                { "Level", CanonicalLevel },
                { "Job Group", JobGroupName },
                { "Duration", JobDurationSeconds.ToString() },
            };
            // The key is added only for a non-empty description, so readers of BackupData cannot
            // rely on "Job Description" being present.
            if (!string.IsNullOrEmpty(JobDescription))
            {
                data.Add("Job Description", JobDescription);
            }

            return new AlertAssetStateBackupDetail
            {
                BackupId = BackupId,
                ClientName = ClientName,
                TargetName = TargetName,
                JobDateTime = BackupJobDateTime.ToString(),
                BackupData = data
            };
        }
    }
}
