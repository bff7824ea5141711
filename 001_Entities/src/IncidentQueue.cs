/*
 * Holds one incident queue entry: its alert state and alert config ids, entity name, insertion and
 * generation times, and whether an incident number was generated for it.
 */
using Common;
using System;

namespace Entities
{
    public class IncidentQueue
    {
        [FieldName("incidentqueue_id")]
        public int IncidentQueue_Id { get; set; }
        [FieldName("alertstate_id")]
        public int AlertState_Id { get; set; }
        [FieldName("entity_name")]
        public string EntityName { get; set; }
        [FieldName("alertconfig_Id")]
        public int AlertConfig_Id { get; set; }

        [FieldName("insertiontime")]
        public DateTime InsertionTime { get; set; }
        [FieldName("incident_generated")]
        public bool IncidentGenerated { get; set; }

        [FieldName("active")]
        public bool Active { get; set; }

        /// <summary>
        /// Not nullable, so an entry whose generation time is never set holds DateTime.MinValue.
        /// </summary>
        [FieldName("generationtime")]
        public DateTime GenerationTime { get; set; }

        [FieldName("incident_number")]
        public string IncidentNumber { get; set; }

    }
}
