/*
 * Holds one activity record: its id, time, request id, severity level code, message text and
 * message code. Every property carries a FieldName attribute. The time, severity, message and code
 * properties also carry a FieldForDisplay label, which Id and RequestId lack.
 */
using System;
using Common;
using Common.Enums;

namespace Entities
{
    public class Activity
    {
        [FieldName("activity_id")]
        public int Id { get; set; }

        [FieldName("activitydatetime")]
        [FieldForDisplay("Time")]
        public DateTime ActivityDateTime { get; set; }

        [FieldName("request_id")]
        public int RequestId { get; set; }

        [FieldName("levelcode")]
        [FieldForDisplay("Severity")]
        public EActivityMessageType LevelCode { get; set; }

        [FieldName("messagetext")]
        [FieldForDisplay("Message")]
        public string MessageText { get; set; }

        [FieldName("messagecode")]
        [FieldForDisplay("Code")]
        public string MessageCode { get; set; }
    }
}
