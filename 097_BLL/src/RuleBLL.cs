/*
 * Business-logic layer for rules. It forwards storage calls to the DAL.RuleDAL singleton, keeps
 * each group's EvaluationOrder sequence consistent when rules are moved, and writes audit entries
 * for evaluation-order, group and delete changes. The move methods change EvaluationOrder (and
 * GroupID) on rules held in memory, then save each one through Update with autoRank off, so every
 * move also leaves per-rule audit entries. GenerateSearchClientPattern turns a rule's stored query
 * criteria into a SQL INSERT…SELECT string and saves it as the rule's ClientSQL. It uses a
 * per-call lookup of optional joins whose counters decide which JOIN fragments are emitted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Entities;
using Common.Enums;
using SharedCommon.Constants;

namespace BLL
{
    /// <summary>
    /// Every public member is static and no fields exist, so an instance carries no state and calls
    /// share nothing between them except the database.
    /// </summary>
    public class RuleBLL
    {
        #region Constructor(s)
        public RuleBLL()
        { }
        #endregion Constructor(s)

        #region Public Method(s)
        /// <summary>
        /// A TimeZoneID of -1 is stored as null. The dictionary returned by the DAL is passed back
        /// unchanged.
        /// </summary>
        public static Dictionary<string, object> Add(Entities.Rule rule)
        {
            rule.TimeZoneID = rule.TimeZoneID == -1 ? null : rule.TimeZoneID;
            return DAL.RuleDAL.Instance.Add(rule);
        }

        /// <summary>
        /// Passes straight through to the DAL. The returned int is whatever RuleDAL.AddRule yields.
        /// </summary>
        public static int AddRule(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId)
        {
            return DAL.RuleDAL.Instance.AddRule(tenant, criteriaXML, zoneCriteriaXML, ZoneID, serverId);
        }

        /// <summary>
        /// Updates a rule with in the database.
        /// </summary>
        /// <param name="rule"></param>
        /// <param name="autoRank">This will update the rule's evaluation order for you if it is different than what is current saved in the database.</param>
        /// <returns></returns>
        public static EDBResult Update(Entities.Rule rule, bool autoRank, string user_sid)
        {
            // Same -1 to null mapping as Add, so both insert and update store "no time zone" the
            // same way.
            rule.TimeZoneID = rule.TimeZoneID == -1 ? null : rule.TimeZoneID;

            if (autoRank)
            {
                // Compares the incoming GroupID with the stored one. Only a group change triggers
                // re-ranking. A rule that stays in its group keeps the EvaluationOrder it was
                // given.
                bool isRuleMovedToAnotherGroup = GetRuleById(rule.ID).GroupID != rule.GroupID;
                if (isRuleMovedToAnotherGroup)
                {
                    RuleGroup selRuleGroup = RuleGroupBLL.GetRuleGroupById(rule.GroupID);
                    // Appends the moved rule after the target group's last rule. Example: target
                    // group max is 6, so the rule gets 7. An empty group yields 0 + 1 = 1.
                    int newRuleEvalOrder = GetRuleMaxEvalOrder(selRuleGroup.ID) + 1;
                    rule.EvaluationOrder = newRuleEvalOrder;
                }
            }

            // The stored row must be read before the DAL update. Reading it afterwards would
            // return the new values, and no change would ever be audited.
            Entities.Rule oldRule = DAL.RuleDAL.Instance.GetRuleById(rule.ID);
            EDBResult result = DAL.RuleDAL.Instance.Update(rule);  

            // Only evaluation-order and group changes are audited here. Edits to any other field,
            // such as ClientSQL, produce no audit entry. The DAL result is returned whether or not
            // an entry is written.
            var changes = new List<AuditLogChange>();

            if (rule.EvaluationOrder != oldRule.EvaluationOrder) 
                changes.Add(new AuditLogChange("dbo.zrule.evaluationorder", "Evaluation Order", rule.EvaluationOrder.ToString(), oldRule.EvaluationOrder.ToString()));

            if (rule.GroupID != oldRule.GroupID)
                changes.Add(new AuditLogChange("dbo.zrule.group_id", "Group ID", rule.GroupID.ToString(), oldRule.GroupID.ToString()));

            if (changes.Any())
            {                
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Edit, EAuditLogEntityType.Rule, rule.ID, changes);
            }
            return result;
        }

        public static void Delete(List<int> ruleIds, string user_sid)
        {
            // All ids are deleted in one DAL call first. Each id then gets its own audit entry, so
            // a duplicate id in the list produces duplicate entries.
            DAL.RuleDAL.Instance.Delete(ruleIds);

            // Add an audited action for each Rule that's getting deleted
            foreach (var ruleId in ruleIds)
            {
                // A delete has no before/after value, so the rule id is recorded as both the new
                // and the old value.
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Delete, EAuditLogEntityType.Rule, ruleId,
                    new List<AuditLogChange>()
                    {
                        new AuditLogChange("dbo.zrule.rule_id", "Rule ID", ruleId.ToString(), ruleId.ToString())
                    }
                );
            }
        }

        public static Entities.Rule GetRuleById(int id)
        {
            return DAL.RuleDAL.Instance.GetRuleById(id);
        }

        public static Entities.Rule GetRuleByGroupAndEval(int groupId, int evalOrder)
        {
            return DAL.RuleDAL.Instance.GetRuleByGroupAndEval(groupId, evalOrder);
        }

        public static List<Entities.Rule> GetRulesByIds(List<int> ruleIds)
        {
            return DAL.RuleDAL.Instance.GetRulesByIds(ruleIds);
        }

        public static List<Entities.Rule> GetRulesByGroupId(int groupId)
        {
            return DAL.RuleDAL.Instance.GetRulesByGroupId(groupId);
        }

        public static int GetRuleMaxEvalOrder(int groupId)
        {
            List<Entities.Rule> rules = GetRulesByGroupId(groupId);
            // An empty group gives 0, so callers that add 1 start the group at position 1.
            if (rules.Count == 0)
                return 0;
            return rules.Max(x => x.EvaluationOrder);
        }

        /// <summary>
        /// Swaps the selected block with the rule just above it. Each selected rule moves up by
        /// one, and the skipped rules fill the positions the selection leaves behind. Returns false
        /// when nothing moves. An empty ruleIds list throws from Min. The group is taken from the
        /// first selected rule, so all selected rules are expected to share it.
        /// </summary>
        public static bool MoveUp(List<int> ruleIds, string user_sid)
        {
            List<Entities.Rule> selRuleList = GetRulesByIds(ruleIds);

            int hitIndex = selRuleList.Min(x => x.EvaluationOrder);
            // Position 1 is treated as the top of the group, so a selection that already includes
            // it cannot move up.
            if (hitIndex == 1) return false;

            int groupId = selRuleList.First().GroupID;
            int evalOrder = selRuleList.Max(x => x.EvaluationOrder);

            // The rule directly above the topmost selected rule. If that position is empty the
            // move is refused.
            Entities.Rule switchRule = GetRuleByGroupAndEval(groupId, selRuleList.Min(x => x.EvaluationOrder) - 1);
            if (null == switchRule) return false;

            List<int> selIds = selRuleList.Select(x => x.ID).ToList();
            // Unselected rules between the switch rule and the lowest selected rule. These are the
            // only rules whose positions can change. Example: orders 1–5 with 3 and 5 selected
            // gives switchRule at 2 and outList = rules at 2 and 4.
            List<Entities.Rule> outList = GetRulesByGroupId(groupId).Where(x => !selIds.Contains(x.ID) && x.EvaluationOrder >= switchRule.EvaluationOrder && x.EvaluationOrder < evalOrder).OrderBy(x => x.EvaluationOrder).ToList();
            // Captures every position in the affected range before any change, so the set of slots
            // stays the same and only their owners change.
            List<int> slotOrders = selRuleList.Select(x => x.EvaluationOrder).Concat(outList.Select(x => x.EvaluationOrder)).ToList();

            foreach (Entities.Rule rule in selRuleList)
            {
                rule.EvaluationOrder = rule.EvaluationOrder - 1;
            }

            // Slots not taken by the shifted selection, in ascending order. Continuing the
            // example: slots {3,5,2,4} minus new selected {2,4} gives [3,5]. The rule at 2 moves
            // to 3, and the rule at 4 moves to 5.
            List<int> freeOrders = slotOrders.Except(selRuleList.Select(x => x.EvaluationOrder)).OrderBy(x => x).ToList();
            for (int i = 0; i < outList.Count; i++)
                outList[i].EvaluationOrder = freeOrders[i];
            selRuleList.AddRange(outList);

            // Every rule in the range is saved, including any whose order did not change. Update
            // audits only those whose stored order differs.
            foreach (Entities.Rule rule in selRuleList)
            {
                Update(rule, false, user_sid);
            }

            return true;
        }

        /// <summary>
        /// Mirror of MoveUp. Each selected rule moves down by one, and the skipped unselected rules
        /// move up into the freed positions. Returns false when the selection already holds the
        /// group's largest order or no rule sits directly below it.
        /// </summary>
        public static bool MoveDown(List<int> ruleIds, string user_sid)
        {
            List<Entities.Rule> selRuleList = GetRulesByIds(ruleIds);

            int hitIndex = selRuleList.Max(x => x.EvaluationOrder);
            int groupId = selRuleList.First().GroupID;
            // Compared against the group's current maximum, not a count, so gaps in the numbering
            // do not block the check.
            if (hitIndex == GetRulesByGroupId(groupId).Max(x => x.EvaluationOrder)) return false;

            int evalOrder = selRuleList.Min(x => x.EvaluationOrder);
            Entities.Rule switchRule = GetRuleByGroupAndEval(groupId, 
                                     selRuleList.Max(x => x.EvaluationOrder) + 1);
            if (null == switchRule) return false;

            List<int> selIds = selRuleList.Select(x => x.ID).ToList();
            // Unselected rules after the topmost selected rule up to and including the switch
            // rule. Example: orders 1–5 with 1 and 3 selected gives switchRule at 4, outList =
            // rules at 2 and 4, slots {1,3,2,4}. The selection becomes {2,4}, freeOrders = [1,3],
            // so 2→1 and 4→3.
            List<Entities.Rule> outList = GetRulesByGroupId(groupId).Where(x => !selIds.Contains(x.ID) && x.EvaluationOrder > evalOrder && x.EvaluationOrder <= switchRule.EvaluationOrder).OrderBy(x => x.EvaluationOrder).ToList();
            List<int> slotOrders = selRuleList.Select(x => x.EvaluationOrder).Concat(outList.Select(x => x.EvaluationOrder)).ToList();

            foreach (Entities.Rule rule in selRuleList)
            {
                rule.EvaluationOrder = rule.EvaluationOrder + 1;
            }

            List<int> freeOrders = slotOrders.Except(selRuleList.Select(x => x.EvaluationOrder)).OrderBy(x => x).ToList();
            for (int i = 0; i < outList.Count; i++)
                outList[i].EvaluationOrder = freeOrders[i];
            selRuleList.AddRange(outList);

            foreach (Entities.Rule rule in selRuleList)
            {
                Update(rule, false, user_sid);
            }

            return true;
        }

        /// <summary>
        /// Moves the selected rules, in their current order, into group selGroupId at a place
        /// chosen by positionEnum. Unselected rules in the target group are shifted down by the
        /// selection size to make room. innerSelfRuleId is -1 when no reference rule is given.
        /// Inner and After read its EvaluationOrder, so those positions need a real id.
        /// </summary>
        public static void MoveRuleTo(List<int> ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId, string user_sid)
        {
            // Sorting keeps the selected rules' relative order when they receive consecutive new
            // positions.
            List<Entities.Rule> selRuleList = GetRulesByIds(ruleIds).OrderBy(x => x.EvaluationOrder).ToList();
            int selCount = selRuleList.Count;

            Entities.Rule innerSelfRule =  innerSelfRuleId == -1 ? null : GetRuleById(innerSelfRuleId);
            // Captured before any GroupID is overwritten, so the final re-rank targets the group
            // the first selected rule came from, not selGroupId.
            int ruleGroupId = selRuleList.First().GroupID;
            RuleConstants.Position currPosition = (RuleConstants.Position)positionEnum;

            switch (currPosition)
            {
                // Appends the selection after the target group's current maximum. Example: target
                // max 7 with three selected rules gives 8, 9, 10. No other rule is touched.
                case RuleConstants.Position.Beginning:
                    {
                        //get the max eval order of the target group
                        //append every selected rule after it
                        //update all
                        int offset = GetRuleMaxEvalOrder(selGroupId) + 1;
                        foreach(Entities.Rule rule in selRuleList)
                        {
                            rule.GroupID = selGroupId;
                            rule.EvaluationOrder = offset++;
                            Update(rule, false,user_sid);
                        }
                    }
                    break;
                case RuleConstants.Position.Top:
                    {
                        //place the selected rules first, then push everything else down
                        List<Entities.Rule> outList = GetRulesByGroupId(selGroupId).Except(selRuleList, new RuleEqualityComparer()).OrderBy(x => x.EvaluationOrder).ToList();
                        // The selection takes positions 1…selCount. Every other rule is shifted by
                        // selCount. Example: group 1–4 plus two selected rules gives selected 1,2
                        // and the others 3–6, keeping their relative order.
                        int currEvalOrder = 1;
                        
                        //for every selected rules, use the currEvalOrder
                        foreach (Entities.Rule rule in selRuleList)
                        {
                            rule.GroupID = selGroupId;
                            rule.EvaluationOrder = currEvalOrder++;
                            Update(rule, false, user_sid);
                        }
                        //then for every the other rules, move it down by the selRuleCount
                        foreach (Entities.Rule rule in outList)
                        {
                            rule.EvaluationOrder += selCount;
                            Update(rule, false, user_sid);
                        }
                    } 
                    break;
                case RuleConstants.Position.Inner:
                    {
                        //push all rules from the inner rule on down by the offset
                        //replace all selected rules with EvalRank from innerRule

                        List<Entities.Rule> outList = GetRulesByGroupId(selGroupId).Except(selRuleList, new RuleEqualityComparer()).Where(x=>x.EvaluationOrder >= innerSelfRule.EvaluationOrder).OrderBy(x=>x.EvaluationOrder).ToList();

                        int currEvalOrder = innerSelfRule.EvaluationOrder;

                        foreach (Entities.Rule rule in selRuleList)
                        {
                            rule.GroupID = selGroupId;
                            rule.EvaluationOrder = currEvalOrder++;
                            Update(rule, false, user_sid);
                        }
                        //then for every the other rules, move it down by the selRuleCount
                        foreach (Entities.Rule rule in outList)
                        {
                            rule.EvaluationOrder += selCount;
                            Update(rule, false, user_sid);
                        }
                    }
                    break;
                case RuleConstants.Position.After:
                    {
                        //push all rules that are BELOW inner rule to below +offset
                        //place all selected rules right after innerRule
                        List<Entities.Rule> outList = GetRulesByGroupId(selGroupId).Except(selRuleList, new RuleEqualityComparer()).Where(x => x.EvaluationOrder>innerSelfRule.EvaluationOrder).OrderBy(x=>x.EvaluationOrder).ToList();

                        int currEvalOrder = innerSelfRule.EvaluationOrder + 1;
                        foreach (Entities.Rule rule in selRuleList)
                        {
                            rule.GroupID = selGroupId;
                            rule.EvaluationOrder = currEvalOrder++;
                            Update(rule, false, user_sid);
                        }
                        foreach (Entities.Rule rule in outList)
                        {
                            rule.EvaluationOrder += selCount;
                            Update(rule, false, user_sid);
                        }
                    }
                    break;
            }

            // Runs after every case, including a positionEnum that matches no case, in which case
            // only this re-rank happens.
            RerankRulesInGroup(ruleGroupId);
        }

        public static void RerankRulesInGroup(int groupId)
        {
            DAL.RuleDAL.Instance.RerankRulesInGroup(groupId);
        }

        /// <summary>
        /// Builds a fresh lookup on each call. The Count fields are mutated while a pattern is
        /// generated, so the lookup is not shared between calls. MediaGroups and MediaPools hold
        /// the same join text.
        /// </summary>
        private static IDictionary<string, RuleCriteriaTableJoinSql> GetCriteriaTableJoinLookup()
        {
            IDictionary<string, RuleCriteriaTableJoinSql> criteriaTableJoin = new Dictionary<string, RuleCriteriaTableJoinSql>()
            {
                {
                    "JobGroups"
                    ,
                    new RuleCriteriaTableJoinSql()
                    {
                        Count = 0
                        ,
                        Sql = "LEFT JOIN backuplog bl WITH (NOLOCK) \n   ON c.client_id = bl.client_id \nLEFT JOIN backupgroups bg WITH (NOLOCK) \n   ON bl.backupgroup_id = bg.backupgroup_id \n"
                    }
                }
                ,
                {
                    "MediaLibraries"
                    ,
                    new RuleCriteriaTableJoinSql()
                    {
                        Count = 0
                        ,
                        Sql = "LEFT JOIN medialog ml WITH (NOLOCK) \n   ON ml.client_id = c.client_id \n"
                    }
                }
                ,
                {
                    "MediaServers"
                    ,
                    new RuleCriteriaTableJoinSql()
                    {
                        Count = 0
                        ,
                        Sql = "LEFT JOIN medialog ml WITH (NOLOCK) \n   ON ml.client_id = c.client_id \nLEFT JOIN mediaserver ms WITH (NOLOCK) \n   ON ml.mediaserver_id = ms.mediaserver_id \n"
                    }
                }
                ,
                {
                    "MediaGroups"
                    ,
                    new RuleCriteriaTableJoinSql()
                    {
                        Count = 0
                        ,
                        Sql = "LEFT JOIN groupclientpoolinventory gcpi WITH (NOLOCK) \n   ON gcpi.server_id = c.client_id \n"
                    }
                }
                ,
                {
                    "MediaPools"
                    ,
                    new RuleCriteriaTableJoinSql()
                    {
                        Count = 0
                        ,
                        Sql = "LEFT JOIN groupclientpoolinventory gcpi WITH (NOLOCK) \n   ON gcpi.server_id = c.client_id \n"
                    }
                }
                ,
                {
                    "BackupTargets"
                    ,
                    new RuleCriteriaTableJoinSql()
                    {
                        Count = 0
                        ,
                        Sql = "LEFT JOIN asset a WITH (NOLOCK) \n    ON c.client_id = a.client_id \n"
                    }
                }
            };

            return criteriaTableJoin;
        }

        /// <summary>
        /// Translates a search-scope name into a criteria key through ScopeToCriteriaMap and counts
        /// that key's join. An unmapped, blank or null scope leaves the lookup unchanged.
        /// </summary>
        private static void SetSearchScopeTableJoin(IDictionary<string, RuleCriteriaTableJoinSql> criteriaTableJoin, string searchScope)
        {
            Dictionary<string, string> scopeToCriteriaMap = Common.Constants.RuleSearchPatternConstants.ScopeToCriteriaMap;
            if (criteriaTableJoin != null
                && !string.IsNullOrWhiteSpace(searchScope)
                && scopeToCriteriaMap != null
                && scopeToCriteriaMap.ContainsKey(searchScope)
                )
            {
                string criteriaFieldName = scopeToCriteriaMap[searchScope];
                SetCriteriaTableJoin(criteriaTableJoin, criteriaFieldName);
            }
        }

        /// <summary>
        /// False for a null lookup, a blank name or a key the lookup lacks. This lets
        /// SetCriteriaTableJoin ignore criteria that need no extra join.
        /// </summary>
        private static bool ValidCriteria(IDictionary<string, RuleCriteriaTableJoinSql> criteriaTableJoinSql, string criteriaName)
        {
            bool valid = false;
            if (criteriaTableJoinSql != null
               && !string.IsNullOrWhiteSpace(criteriaName)
               && criteriaTableJoinSql.ContainsKey(criteriaName))
            {
                valid = true;
            }
            return valid;
        }

        private static void SetCriteriaTableJoin(IDictionary<string, RuleCriteriaTableJoinSql> criteriaTableJoinSql, string criteriaName)
        {
            if (ValidCriteria(criteriaTableJoinSql, criteriaName))
            {
                // A counter rather than a flag: any value above zero makes GetCriteriaTableJoinSql
                // emit the join, however many criteria asked for it.
                criteriaTableJoinSql[criteriaName].Count = criteriaTableJoinSql[criteriaName].Count + 1;
            }
        }

        /// <summary>
        /// Emits each needed join once, in a fixed order. Returns an empty string when nothing was
        /// counted or the lookup is null.
        /// </summary>
        private static string GetCriteriaTableJoinSql(IDictionary<string, RuleCriteriaTableJoinSql> criteriaTableJoin)
        {
            StringBuilder joinSql = new StringBuilder();
            if (criteriaTableJoin != null)
            {
                // Pools and groups share the gcpi join. Emitting the MediaPools text for either
                // one keeps the alias from being declared twice.
                if (criteriaTableJoin.ContainsKey("MediaPools")
                   && criteriaTableJoin["MediaPools"].Count > 0
                   || (
                       criteriaTableJoin.ContainsKey("MediaGroups")
                       && criteriaTableJoin["MediaGroups"].Count > 0
                      )
                   )
                {
                    joinSql.Append(criteriaTableJoin["MediaPools"].Sql);
                }
                // The MediaServers fragment already joins medialog as ml. Adding the
                // MediaLibraries fragment as well would declare ml twice, hence the else-if.
                if (criteriaTableJoin.ContainsKey("MediaServers")
                    && criteriaTableJoin["MediaServers"].Count > 0)
                {
                    joinSql.Append(criteriaTableJoin["MediaServers"].Sql);
                }
                //only use media libraries when media servers are not included
                else if (criteriaTableJoin.ContainsKey("MediaLibraries")
                         && criteriaTableJoin["MediaLibraries"].Count > 0)
                {
                    joinSql.Append(criteriaTableJoin["MediaLibraries"].Sql);
                }
                if (criteriaTableJoin.ContainsKey("JobGroups")
                    && criteriaTableJoin["JobGroups"].Count > 0)
                {
                    joinSql.Append(criteriaTableJoin["JobGroups"].Sql); 
                }
                if (criteriaTableJoin.ContainsKey("BackupTargets")
                    && criteriaTableJoin["BackupTargets"].Count > 0)
                {
                    joinSql.Append(criteriaTableJoin["BackupTargets"].Sql);
                }
            }
            return joinSql.ToString();
        }

        /// <summary>
        /// Regenerates and saves the rule's ClientSQL. The criteria loaded for the rule's QcsID
        /// become WHERE conditions and counted joins, and the search scope and search text become a
        /// LIKE clause. The joins are assembled into the FROM part only after every criterion has
        /// been seen. The criteria must contain "searchscope" and "search" keys, or the dictionary
        /// indexers throw.
        /// </summary>
        public static void GenerateSearchClientPattern(int ruleId, string user_sid)
        {
            StringBuilder sb = new StringBuilder();
            // WHERE conditions are collected apart from the FROM text because the optional joins
            // they require are known only after the loop. Those joins must come between the fixed
            // joins and the WHERE.
            StringBuilder andSb = new StringBuilder();
            IDictionary<string, RuleCriteriaTableJoinSql> criteriaTableJoin = 
                GetCriteriaTableJoinLookup();

            Entities.Rule currRule = GetRuleById(ruleId);
            Dictionary<string, QueryCriteriaItem> queryCriteria
           = RuleCriteriaBLL.Get(currRule.QcsID);

            sb.Append("INSERT INTO #selectedclient \n");
            sb.Append("SELECT DISTINCT\n    c.client_id \nFROM #zclientruletoprocess_withbackup zcrp \nJOIN clients c WITH (NOLOCK) \n   ON zcrp.client_id = c.client_id \nJOIN servers s WITH (NOLOCK) \n    ON c.server_id = s.server_id \nJOIN backupproducts bp WITH (NOLOCK) \n    ON c.product_id = bp.product_id \nJOIN pricelist pl WITH (NOLOCK) \n    ON c.pricelist_id = pl.pricelist_id \nJOIN slaprofile sla WITH (NOLOCK) \n    ON c.slaprofile_id = sla.slaprofile_id \nJOIN owners o WITH (NOLOCK) \n    ON c.owner_id = o.owner_id \nLEFT OUTER JOIN backupclientignore bci WITH (NOLOCK) \n    ON c.client_id = bci.client_id \n    AND bci.isdeleted = 0 \n    AND bci.backupstartdatetime < GETUTCDATE() \n    AND bci.backupenddatetime > GETUTCDATE() \nLEFT OUTER JOIN zignorerange ir WITH (NOLOCK) \n    ON bci.ignorerange_id = ir.ignorerange_id \n");
            // Base filter: drops client_id 0 and servers with status 'delete'. It also drops
            // clients that match a non-deleted ignore entry whose window spans the current UTC
            // time, because a match gives a non-null ir.ignorerange_id.
            andSb.Append("WHERE c.client_id <> 0 \n   AND s.serverstatus <> 'delete' \n   AND ir.ignorerange_id IS NULL \n");

            foreach (var criteria in queryCriteria)
            {
                // Only criteria known to CriteriaMap and carrying a non-null value list
                // contribute. Any other entry is skipped silently.
                if (Common.Constants.RuleSearchPatternConstants.CriteriaMap.ContainsKey(criteria.Key)
                   && criteria.Value.Values != null)
                {
                    string criteriaField
                       = Common.Constants.RuleSearchPatternConstants.CriteriaMap[criteria.Key]["field"];
                    
                    //is this a criteria we need to include additional query?
                    SetCriteriaTableJoin(criteriaTableJoin, criteria.Key);

                    andSb.Append(
                        Common.Constants.RuleSearchPatternConstants.CriteriaWhereClauseGenerator(
                        criteria.Key
                        ,
                        criteriaField
                        ,
                        string.Join(",", criteria.Value.Values.Select(v => (Convert.ToString(v) ?? string.Empty).Replace("'", "''")))
                        ,
                        criteria.Value.IsNegated)
                        );
                }
            }

            //generate search clause
            string searchScopeEnum = System.Enum.GetName(typeof(SharedCommon.Constants.RuleConstants.SearchScopes), (int)queryCriteria["searchscope"].Values[0]);
            string ScopeField = Common.Constants.RuleSearchPatternConstants.ScopeMap[searchScopeEnum];
            // Quotes are doubled before splitting, and the split drops empty pieces. An input of
            // "a,,b" therefore gives two terms.
            string scopeSearchTerms = queryCriteria["search"].Values[0].ToString();
            scopeSearchTerms = scopeSearchTerms.Replace("'","''");
            var scopeSearchTermsArray = scopeSearchTerms.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            //make sure we're getting a good search term
            if (scopeSearchTermsArray != null)
            {
                // Several terms become one OR group. Example: "a, b" with scope field F appends
                // AND (F LIKE 'a' OR F LIKE 'b'). Terms are trimmed, and blank ones are skipped.
                if(scopeSearchTermsArray.Count() > 1)
                {
                    andSb.Append("AND (");
                    bool isFirstItem = true;
                    foreach (var scopeSearchTerm in scopeSearchTermsArray)
                    {
                        var curSiteSearchItemTrimmed = scopeSearchTerm.Trim();
                        if (!string.IsNullOrEmpty(curSiteSearchItemTrimmed))
                        {
                            if (isFirstItem)
                            {
                                andSb.Append(string.Format("{0} LIKE '{1}'", ScopeField, curSiteSearchItemTrimmed));
                                isFirstItem = false;
                            }
                            else
                                andSb.Append(string.Format(" OR {0} LIKE '{1}'", ScopeField, curSiteSearchItemTrimmed));
                        }
                    }

                    andSb.Append(")\n");
                }
                else
                {
                    // With no terms, such as an empty search string, the generator gets "%". With
                    // exactly one term it gets that term untrimmed.
                    var siteSearchWholeTerm = "%";
                    if (scopeSearchTermsArray.Count() == 1)
                        siteSearchWholeTerm = scopeSearchTermsArray[0];

                    andSb.Append(Common.Constants.RuleSearchPatternConstants.SearchTermClauseGenerator(ScopeField, siteSearchWholeTerm));
                    andSb.Append(" ");
                }
            }


            //is this a criteria we need to include additional query?
            SetSearchScopeTableJoin(criteriaTableJoin, searchScopeEnum);
            sb.Append(GetCriteriaTableJoinSql(criteriaTableJoin));
            sb.Append(andSb.ToString());

            currRule.ClientSQL = sb.ToString();

            // autoRank is true, but the rule's GroupID is unchanged, so no re-rank takes place.
            // ClientSQL is saved without an audit entry unless order or group differ from what is
            // stored.
            Update(currRule, true, user_sid);
        }

        #endregion Public Method(s)

        #region Inner Class(es)
        /// <summary>
        /// Pairs a JOIN fragment with a usage counter for one optional criteria table.
        /// </summary>
        private class RuleCriteriaTableJoinSql
        {
            /// <summary>
            /// Number of criteria or scope references that need this join. Zero means it is left
            /// out.
            /// </summary>
            public int Count { get; set; }
            public string Sql { get; set; }

            public RuleCriteriaTableJoinSql() { }
        }
        #endregion
        public static void ApplyRules(string action)
        {

            DAL.RuleDAL.Instance.ApplyRules(action);
        }

        public static void ApplyRulesOnClients(string action, List<int> clientIds)
        {
            DAL.RuleDAL.Instance.ApplyRulesOnClients(action, clientIds);
        }

        public static int RunRulesIncrementalSynchronous(string commandtype)
        {
            // Case-insensitive match on the command flag. Any other value, including null, runs
            // the plain incremental DAL call.
            if (string.Compare(commandtype,"-incrAll",true)==0)
                return DAL.RuleDAL.Instance.RunRulesIncrementalAllSynchronous();
            if (string.Compare(commandtype,"-reapply",true)==0)
                  return DAL.RuleDAL.Instance.ReapplyRulesSynchronous();
            if (string.Compare(commandtype,"-reapplyAll",true)==0)
                  return DAL.RuleDAL.Instance.ReapplyRulesAllSynchronous();
            return DAL.RuleDAL.Instance.RunRulesIncrementalSynchronous();
        }


    }
}
