using Common;
using Common.Enums;
using System;

namespace Entities
{
    /// <summary>
    /// Link between an incident and one backup job, with the job's times and its server, client and
    /// target.
    /// </summary>
    public class TicketingIncidentBackup
    {
        /// <summary>
        /// Corresponds to TicketingIncidentBackup.IncidentId
        /// </summary>
        [FieldNameAttribute("snow_incident_id")]
        public int IncidentId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.BackupId
        /// </summary>
        [FieldNameAttribute("backup_id")]
        public long BackupId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.JobCompleteTime
        /// </summary>
        [FieldNameAttribute("jobdatetime")]
        public DateTime JobDateTime { get; set; }

        /// <summary>
        /// Local-time copy of the job time, held next to JobDateTime in its own column.
        /// </summary>
        [FieldNameAttribute("jobdatetimelocal")]
        public DateTime JobDateTimeLocal { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.JobInsertionTime
        /// </summary>
        [FieldNameAttribute("jobInsertiontime")]
        public DateTime JobInsertionTime { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.ClientId
        /// </summary>
        [FieldNameAttribute("client_id")]
        public int ClientId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.TargetName
        /// </summary>
        [FieldNameAttribute("target_id")]
        public int TargetId { get; set; }
    }
	
	/// <summary>
	/// Summary of an incident with counts of successful and failed jobs for one server, client and
	/// target.
	/// </summary>
	public class JobsByIncident
    {
        public JobsByIncident()
        {
            // Everything starts at zero or empty, so rows missing these columns still yield usable
            // defaults.
            IncidentId = 0;
            EntityType = "";
            State = "";
            SysId = "";
            Number = "";
            ServerId = 0;
            ClientId = 0;
            TargetId = 0;
            // Both counts start at zero until filled from totalJob_success and totalJob_failure.
            TotalJobSuccess = 0;
            TotalJobFailure = 0;
        }

        /// <summary>
        /// Corresponds to TicketingIncident.IncidentId
        /// </summary>
        [FieldNameAttribute("incident_id")]
        public int IncidentId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncident.SysId
        /// </summary>
        [FieldNameAttribute("sys_id")]
        public string SysId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncident.Number
        /// </summary>
        [FieldNameAttribute("number")]
        public string Number { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncident.State
        /// </summary>
        [FieldNameAttribute("state")]
        public string State { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncident.TableName
        /// </summary>
        [FieldNameAttribute("entity_type")]
        public string EntityType { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int ServerId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.ClientId
        /// </summary>
        [FieldNameAttribute("client_id")]
        public int ClientId { get; set; }

        /// <summary>
        /// Corresponds to TicketingIncidentBackup.TargetName
        /// </summary>
        [FieldNameAttribute("target_id")]
        public int TargetId { get; set; }

        /// <summary>
        /// Corresponds to total job success
        /// </summary>
        [FieldNameAttribute("totalJob_success")]
        public int TotalJobSuccess { get; set; }

        /// <summary>
        /// Corresponds to total job failure
        /// </summary>
        [FieldNameAttribute("totalJob_failure")]
        public int TotalJobFailure { get; set; }
    }
}
