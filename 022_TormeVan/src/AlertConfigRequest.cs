using System.Collections.Generic;
using System.Linq;

namespace TormeVan
{
    /// <summary>
    /// An alert configuration as the alert editor sends and reads it through the GetAlertConfigById and
    /// SaveAlert web methods: the AlertConfig fields, the ticket template with its user strings, and the
    /// ticketing fields assigned statically or by zone.
    /// </summary>
    public class AlertConfigRequest
    {
        public int? AlertConfigId { get; set; }
        public int AlertConfigTypeId { get; set; }
        public string AlertName { get; set; }
        public string AlertEmails { get; set; }
        public string AlertEmailMessage { get; set; }
        public int SavedReportId { get; set; }
        public int? SignalIfLessThanCount { get; set; }
        public int? SignalIfMoreThanCount { get; set; }
        public string FileTypes { get; set; }
        public bool Enabled { get; set; }
        public string CalculationType { get; set; }
        public string AbsoluteURI { get; set; }
        public bool OnlyAlertNoData { get; set; }
        public int? SnowInstanceId { get; set; }
        public int? OutcomeTypeId { get; set; }
        public int? DefaultImpact { get; set; }
        public int? DefaultUrgency { get; set; }
        public string DetailsForWorknotes { get; set; }
        public bool EmailWhenOpenTicketFails { get; set; }
        public string AlertPropertiesXml { get; set; }

        public string TicketTemplate { get; set; }

        /// <summary>The template's user strings, by name.</summary>
        public Dictionary<string, string> TicketTemplateFields { get; set; }

        public FieldAssignmentRequest[] StaticFieldAssignments { get; set; }
        public FieldAssignmentRequest[] ZoneBasedAssignments { get; set; }

        public void SetTicketTemplateFields(KeyValuePair<string, string>[] fields)
        {
            TicketTemplateFields = fields == null ? null : fields.ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        public KeyValuePair<string, string>[] GetTicketTemplateFields()
        {
            return TicketTemplateFields == null ? new KeyValuePair<string, string>[0] : TicketTemplateFields.ToArray();
        }
    }

    /// <summary>
    /// One ticketing field of an alert: a static value, or the zone type whose zone fills it.
    /// </summary>
    public class FieldAssignmentRequest
    {
        public string FieldLabel { get; set; }
        public string FieldName { get; set; }
        public string Value { get; set; }
        public int? ZoneTypeId { get; set; }
        public string ZoneTypeName { get; set; }
    }
}
