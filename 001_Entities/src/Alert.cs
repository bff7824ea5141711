/*
 * A plain IAlert record linking an alert id to its configuration and state, with the alert date
 * and a result count; FiredAlert and AlertDataCollection extend it.
 */
using Common;
using System;

namespace Entities
{
    public class Alert : IAlert
    {
        [FieldName("alert_id")]
        public int AlertId { get; set; }

        [FieldName("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldName("alertstate_id")]
        public int AlertStateId { get; set; }

        [FieldName("alertdate")]
        public DateTime AlertDate { get; set; }

        [FieldName("result_count")]
        public int ResultCount { get; set; }        
    }
}
