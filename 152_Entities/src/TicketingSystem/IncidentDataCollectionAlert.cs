/*
 * Links an incident to one data collection alert, with the request, command type, server, product,
 * schedule, four collection times and a message, each tied by FieldName to a field.
 */
using Common;
using System;

namespace Entities.TicketingSystem
{
    public class IncidentDataCollectionAlert
    {
        [FieldName("incident_id")]
        public int IncidentId { get; set; }

        [FieldName("alerts_data_collection_id")]    
        public int AlertsDataCollectionId { get; set; }

        [FieldName("request_id")]
        public int RequestId { get; set; }

        [FieldName("alert_datetime")]
        public DateTime AlertDatetime { get; set; }

        [FieldName("commandtype_id")]
        public int CommandTypeId { get; set; }

        [FieldName("commandtype")]
        public string CommandType { get; set; }

        [FieldName("server_id")]
        public int ServerId { get; set; }

        [FieldName("servername")]
        public string ServerName { get; set; }

        /// <summary>
        /// productName is the only camel-case field name in this type.
        /// </summary>
        [FieldName("productName")]
        public string ProductName { get; set; }

        [FieldName("schedule_id")]
        public int ScheduleId { get; set; }

        [FieldName("schedule")]
        public string Schedule { get; set; }

        /// <summary>
        /// All five DateTime properties are non-nullable, so an unset time defaults to
        /// DateTime.MinValue.
        /// </summary>
        [FieldName("datacollection_datetime")]
        public DateTime DataCollectionDatetime { get; set; }

        [FieldName("datacollection_started")]
        public DateTime DataCollectionStarted { get; set; }

        [FieldName("datacollection_finished")]
        public DateTime DataCollectionFinished { get; set; }

        [FieldName("datacollection_queued")]
        public DateTime DataCollectionQueued { get; set; }

        /// <summary>
        /// Named ErrorMessage, but it reads the datacollection_message field.
        /// </summary>
        [FieldName("datacollection_message")]
        public string ErrorMessage { get; set; }
    }
}
