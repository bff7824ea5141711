/*
 * Holds one SLA profile rule: a nullable id plus five integer settings, two of which are masks,
 * each tagged with a FieldNameAttribute name.
 */
using Common;

namespace Entities
{
    public class SlaProfileRuleEntity
    {
        /// <summary>
        /// Id is nullable, so a rule built without one holds null.
        /// </summary>
        [FieldNameAttribute("slaprofile_rule_id")]
        public int? Id { get; set; }

        [FieldNameAttribute("calc_type")]
        public int CalcType { get; set; }

        [FieldNameAttribute("week_start_day")]
        public int WeekStartDay { get; set; }

        [FieldNameAttribute("days_mask")]
        public int DaysMask { get; set; }

        [FieldNameAttribute("levels_mask")]
        public int LevelsMask { get; set; }

        [FieldNameAttribute("attempt_type")]
        public int AttemptType { get; set; }
    }
}
