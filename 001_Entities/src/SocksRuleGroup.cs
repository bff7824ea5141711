/*
 * Holds a SOCKS rule group's id, name and description, sharing the rule_group_id key with
 * SocksRule.RuleGroupId.
 */
using Common;

namespace Entities
{
    public class SocksRuleGroup
    {
        [FieldName("rule_group_id")]
        public int Id { get; set; }
        [FieldName("groupname")]
        public string Name { get; set; }
        [FieldName("groupdesc")]
        public string Desc { get; set; }
    }
}
