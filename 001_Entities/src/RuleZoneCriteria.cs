using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Holds the zone criteria of a rule as XML text. ID is filled from the rule_id column, so it
    /// is a rule key, not a row key of its own.
    /// </summary>
    public class RuleZoneCriteria
    {
        /// <summary>
        /// Corresponds to RuleZoneCriteria.RuleID
        /// </summary>
        [FieldNameAttribute("rule_id")]
        public int ID { get; set; }

        /// <summary>
        /// Corresponds to RuleZoneCriteria.ZoneCriteriaXML
        /// </summary>
        [FieldNameAttribute("rulezonecriteria_xml")]
        public string ZoneCriteriaXML { get; set; }
    }
}
