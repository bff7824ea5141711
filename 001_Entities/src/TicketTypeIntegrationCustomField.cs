/*
 * Holds one custom field's label and name for a ticketing integration type, keyed by a nullable
 * Typeintegration_id.
 */
using Common;

namespace Entities
{
    public class TicketTypeIntegrationCustomField
    {
        [FieldName("typeintegration_id")]
        public int? Typeintegration_id { get; set; }
        [FieldName("field_label")]
        public string Field_label { get; set; }
        [FieldName("field_name")]
        public string Field_name { get; set; }
    }
}
