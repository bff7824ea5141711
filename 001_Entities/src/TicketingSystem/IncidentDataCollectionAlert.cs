/*
 * Maps one row that links an incident to a data collection alert. The row carries the command
 * type, server, product and schedule involved, along with the timestamps and message of that
 * collection.
 */
using System;
using Common;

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
        [FieldName("productName")]
        public string ProductName { get; set; }
        [FieldName("schedule_id")]
        public int ScheduleId { get; set; }
        [FieldName("schedule")]
        public string Schedule { get; set; }
        [FieldName("datacollection_datetime")]
        public DateTime DataCollectionDatetime { get; set; }
        /// <summary>
        /// The four collection timestamps are separate non-nullable DateTime values, so any of them
        /// that is never set stays at DateTime.MinValue.
        /// </summary>
        [FieldName("datacollection_started")]
        public DateTime DataCollectionStarted { get; set; }
        [FieldName("datacollection_finished")]
        public DateTime DataCollectionFinished { get; set; }
        [FieldName("datacollection_queued")]
        public DateTime DataCollectionQueued { get; set; }
        /// <summary>
        /// The property is named ErrorMessage, but it reads the datacollection_message column,
        /// whatever that text holds.
        /// </summary>
        [FieldName("datacollection_message")]
        public string ErrorMessage { get; set; }

    }
}
