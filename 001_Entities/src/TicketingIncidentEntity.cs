/*
 * Holds the entity linked to an incident: server, client, target, level and backup job date, all
 * nullable.
 */
using Common;
using System;

namespace Entities
{
    public class TicketingIncidentEntity
    {
        [FieldName("snow_incident_entity_id")]
        public int? Id { get; set; }
        [FieldName("incident_id")]
        public int? IncidentId { get; set; }
        [FieldName("entity_type")]
        public string EntityType { get; set; }
        [FieldName("server_id")]
        public int? ServerId { get; set; }
        [FieldName("client_id")]
        public int? ClientId { get; set; }
        [FieldName("target_id")]
        public int? TargetId { get; set; }
        [FieldName("level_id")]
        public int? LevelId { get; set; }
        [FieldName("BackupJobDateTime")]
        public DateTime? BackupJobDateTime { get; set; }

        public TicketingIncidentEntity()
        {
        }

        /// <summary>
        /// Fills every property except Id, which stays null. The non-nullable arguments mean an
        /// instance built this way always has server, client, target, level and date values, even
        /// if they are zero.
        /// </summary>
        public TicketingIncidentEntity(int incidentId, string entityType, int serverId, int clientId, int targetId, int level_id, DateTime backupJobDatetime)
        {
            IncidentId = incidentId;
            EntityType = entityType;
            ServerId = serverId;
            ClientId = clientId;
            TargetId = targetId;
            LevelId = level_id;
            BackupJobDateTime = backupJobDatetime;
        }

    }
}
