using Common;

namespace Entities
{
    /// <summary>
    /// Row of a rule group. Each property is bound to a result column by the name given in its
    /// FieldNameAttribute, so renaming a property is harmless but changing that string breaks the
    /// mapping.
    /// </summary>
    public class RuleGroup
    {
        /// <summary>
        /// Corresponds to Rulegroup.RuleGroupID
        /// </summary>
        [FieldNameAttribute("group_id")]
        public int ID { get; set; }

        /// <summary>
        /// Corresponds to Rulegroup.EvaluationOrder
        /// </summary>
        [FieldNameAttribute("group_evaluationorder")]
        public int EvaluationOrder { get; set; }

        /// <summary>
        /// Corresponds to Rulegroup.Name
        /// </summary>
        [FieldNameAttribute("groupname")]
        public string Name { get; set; }
    }
}
