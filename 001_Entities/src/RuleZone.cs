using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Link row pairing one rule with one zone; the attribute strings, not the property names,
    /// select the columns.
    /// </summary>
    public class RuleZone
    {
        /// <summary>
        /// Corresponds to RuleZone.RuleID
        /// </summary>
        [FieldNameAttribute("rule_id")]
        public int RuleID { get; set; }

        /// <summary>
        /// Corresponds to RuleZone.ZoneID
        /// </summary>
        [FieldNameAttribute("zone_id")]
        public int ZoneID { get; set; }
    }
}
