/*
 * Holds a rule criteria id and its criteria XML as a string.
 */
using Common;

namespace Entities
{
    public class RuleCriteria
    {
        [FieldName("rulecriteria_id")]
        public int ID { get; set; }

        [FieldName("rulecriteria_xml")]
        public string CriteriaXML { get; set; }
    }
}
