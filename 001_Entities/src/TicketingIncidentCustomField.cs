/*
 * Describes one custom incident field under an alert configuration: its field type, a zone type id
 * and name, the value to populate, and the field label and field name. Each property is tagged
 * with a FieldNameAttribute name.
 */
using Common;

namespace Entities
{
    public class TicketingIncidentCustomField
    {
        [FieldNameAttribute("alertconfig_id")]
        public int AlertConfigId { get; set; }

        [FieldNameAttribute("field_type")]
        public string FieldType { get; set; }

        [FieldNameAttribute("zonetype_id")]
        public int ZonetypeId { get; set; }

        [FieldNameAttribute("zonetype_name")]
        public string ZonetypeName { get; set; }

        [FieldNameAttribute("value_to_populate")]
        public string ValueToPopulate { get; set; }

        [FieldNameAttribute("sn_field_label")]
        public string SnFieldLabel { get; set; }

        [FieldNameAttribute("sn_field_name")]
        public string SnFieldName { get; set; }
    }
}
