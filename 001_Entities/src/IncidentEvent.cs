using System;
using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Event recorded against an incident for one backup job.
    /// </summary>
    public class IncidentEvent
    {
        /// <summary>
        /// Corresponds to IncidentEvent.EventId
        /// </summary>
        [FieldNameAttribute("event_id")]
        public long EventId { get; set; }

        /// <summary>
        /// Corresponds to EventType.EventType
        /// </summary>
        [FieldNameAttribute("event_type")]
        public int EventType { get; set; }

        /// <summary>
        /// Corresponds to IncidentEvent.BackupId
        /// </summary>
        [FieldNameAttribute("backup_id")]
        public long BackupId { get; set; }

        /// <summary>
        /// Corresponds to IncidentTicket.Createddate
        /// </summary>
        [FieldNameAttribute("created_date")]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Corresponds to IncidentEvent.IncidentId
        /// </summary>
        [FieldNameAttribute("snow_incident_id")]
        public int IncidentId { get; set; }


        /// <summary>
        /// Corresponds to IncidentEvent.MappedFields
        /// </summary>
        [FieldNameAttribute("mapped_fields")]
        public string MappedFields { get; set; }
    }
}
