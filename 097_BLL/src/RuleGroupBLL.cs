/*
 * Business logic for rule groups, built as static wrappers over the DAL.RuleGroupDAL singleton.
 * Add, Update and Delete also write audit log entries through AuditLogBLL once the data layer
 * write is done. Groups are ordered by EvaluationOrder. MoveUp, MoveDown and MoveTo change that
 * field on the affected groups in memory and then save each group through Update with checkName
 * false, so a reorder also writes audit entries for every group whose order changed. Delete and
 * MoveTo end by calling RerankRuleGroups so the data layer can repair the order sequence after the
 * moves.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common.Enums;
using SharedCommon.Constants;
using Entities;


namespace BLL
{
    public class RuleGroupBLL
    {
        /// <summary>
        /// Retrieves all rule groups from the DB
        /// </summary>
        /// <returns>List<RuleGroup></returns>
        public static List<RuleGroup> GetRuleGroups()
        {
            return DAL.RuleGroupDAL.Instance.GetRuleGroups();
        }

        /// <summary>
        /// Adds a new rule group into the DB
        /// </summary>
        /// <param name="ruleGroup"></param>
        /// <returns>EDBResult</returns>
        public static EDBResult Add(RuleGroup ruleGroup, string user_sid)
        {
            // The DAL returns a dictionary: "EDBResult" holds the outcome and "ruleGroupID" holds
            // the new id, which is read only on eOK.
            Dictionary<string, object> results = DAL.RuleGroupDAL.Instance.Add(ruleGroup);
            if((EDBResult)results["EDBResult"] == EDBResult.eOK)
            {
                // Reloads the group by its new id so the audit records the stored values rather
                // than the input object; old values are null because this is a creation.
                RuleGroup rule = GetRuleGroupById((int)results["ruleGroupID"]);
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.eCreate, EAuditLogEntityType.eRuleGroup, rule.ID,
                    new List<AuditLogChange> {
                        new AuditLogChange("dbo.zrulegroup.group_id", "Rule Group ID", rule.ID.ToString(), null),
                        new AuditLogChange("dbo.zrulegroup.groupname", "Rule Group Name", rule.Name.ToString(), null),
                        new AuditLogChange("dbo.zrulegroup.group_evaluationorder", "Evaluation Order", rule.EvaluationOrder.ToString(), null)
                    });
            }

            return (EDBResult)results["EDBResult"];
        }

        /// <summary>
        /// Updates a rule group in the DB
        /// </summary>
        /// <param name="ruleGroup"></param>
        /// <param name="checkName"></param>
        /// <returns>EDBResult</returns>
        public static EDBResult Update(RuleGroup ruleGroup, bool checkName, string user_sid)
        {
            // The previous state must be read before the DAL update, otherwise the comparison
            // below would see the new values.
            RuleGroup oldData = GetRuleGroupById(ruleGroup.ID);
            EDBResult answer = DAL.RuleGroupDAL.Instance.Update(ruleGroup, checkName);

            if(answer == EDBResult.eOK)
            {
                List<AuditLogChange> changes = new List<AuditLogChange>();

                // Only the name and the evaluation order are compared, so changes to other fields
                // are not recorded.
                if (ruleGroup.Name != oldData.Name)
                    changes.Add(new AuditLogChange("dbo.zrulegroup.groupname", "Rule Group Name", ruleGroup.Name, oldData.Name));

                if (ruleGroup.EvaluationOrder != oldData.EvaluationOrder)
                    changes.Add(new AuditLogChange("dbo.zrulegroup.group_evaluationorder", "Evaluation Order",
                        ruleGroup.EvaluationOrder.ToString(), oldData.EvaluationOrder.ToString()));

                // No entry is written when nothing compared differs, for example when a move saves
                // a group whose order is unchanged.
                if (changes.Any())
                    AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.eUpdate, EAuditLogEntityType.eRuleGroup, ruleGroup.ID, changes);
            }

            return answer;
        }

        /// <summary>
        /// Deletes rule groups from the DB given their ids
        /// </summary>
        /// <param name="groupIds"></param>
        public static void Delete(List<int> groupIds, string user_sid)
        {
            // Sorting makes the error below name the first group, by evaluation order, that still
            // has rules.
            List<RuleGroup> lstGroups = GetRuleGroupsByIds(groupIds).OrderBy(x => x.EvaluationOrder).ToList();

            foreach (RuleGroup rg in lstGroups)
            {
                // Every group is checked before anything is deleted, so one non-empty group aborts
                // the whole call with ArgumentException and no group is removed.
                if (!(RuleBLL.GetRulesByGroupId(rg.ID).Count() <= 0))
                {
                    throw new ArgumentException(rg.Name + " still contains rules. Please move all associated rules to another group.");
                }
            }

            DAL.RuleGroupDAL.Instance.Delete(groupIds);

            foreach (int gid in groupIds)
            {
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.eDelete, EAuditLogEntityType.eRuleGroup, gid,
                    new List<AuditLogChange> {
                            new AuditLogChange("dbo.zrulegroup.group_id", "Rule Group ID", gid.ToString(), gid.ToString()) });
            }

            RerankRuleGroups(); // Fix all rule group evaluation orders
        }

        /// <summary>
        /// Gets a rule group from the DB given an id
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns>RuleGroup?</returns>
        public static RuleGroup GetRuleGroupById(int groupId)
        {
            return DAL.RuleGroupDAL.Instance.GetRuleGroupById(groupId);
        }

        /// <summary>
        /// Makes one lookup per id and keeps the input order; whatever GetRuleGroupById returns is
        /// added without filtering.
        /// </summary>
        public static List<RuleGroup> GetRuleGroupsByIds(List<int> groupIds)
        {
            List<RuleGroup> list = new List<RuleGroup>();
            foreach (int id in groupIds)
            {
                list.Add(GetRuleGroupById(id));
            }
            return list;
        }

        public static RuleGroup GetRuleGroupByEval(int evalOrder)
        {
            return DAL.RuleGroupDAL.Instance.GetRuleGroupByEval(evalOrder);
        }

        /// <summary>
        /// Moves rule groups up in evaluation order
        /// </summary>
        /// <param name="groupIds"></param>
        public static void MoveUp(List<int> groupIds, string user_sid)
        {
            List<RuleGroup> ruleGroups = GetRuleGroupsByIds(groupIds);

            int maxEval = ruleGroups.Max(x => x.EvaluationOrder);
            int minEval = ruleGroups.Min(x => x.EvaluationOrder);

            // The neighbour above the selection is the group one below the smallest selected
            // order; if none exists, the selection is already at the top.
            RuleGroup groupToMoveDown = GetRuleGroupByEval(ruleGroups.Min(x => x.EvaluationOrder) - 1);

            if (groupToMoveDown == null)
                return;

            // Selected groups shift up one slot and the neighbour takes the highest selected slot:
            // selected orders 3 and 4 become 2 and 3, and the group at 2 moves to 4.
            foreach (RuleGroup rg in ruleGroups)
                rg.EvaluationOrder--;
            groupToMoveDown.EvaluationOrder = maxEval;
            ruleGroups.Add(groupToMoveDown);

            foreach (RuleGroup rg in ruleGroups)
                Update(rg, false, user_sid);
        }

        /// <summary>
        /// Moves rule groups down in evaluation order
        /// </summary>
        /// <param name="groupIds"></param>
        public static void MoveDown(List<int> groupIds, string user_sid)
        {
            List<RuleGroup> ruleGroups = GetRuleGroupsByIds(groupIds);
            int maxEval = ruleGroups.Max(x => x.EvaluationOrder);

            // If we are already all the way down, exit the method
            if (maxEval == GetRuleGroups().Max(x => x.EvaluationOrder))
                return;

            int minEval = ruleGroups.Min(x => x.EvaluationOrder);

            RuleGroup groupToMoveUp = GetRuleGroupByEval(ruleGroups.Max(x => x.EvaluationOrder) + 1);

            // This mirrors MoveUp: selected orders 2 and 3 become 3 and 4, and the group at 4,
            // found one past the largest selected order, moves to 2.
            foreach (RuleGroup rg in ruleGroups)
                rg.EvaluationOrder++;
            groupToMoveUp.EvaluationOrder = minEval;
            ruleGroups.Add(groupToMoveUp);

            foreach (RuleGroup rg in ruleGroups)
                Update(rg, false, user_sid);
        }

        /// <summary>
        /// positionEnum is cast to RuleConstants.Position and posRefRuleId is looked up as a rule
        /// group id; a position with no matching case changes nothing before the final rerank.
        /// </summary>
        public static void MoveTo(int groupToMoveId, int positionEnum, int posRefRuleId, string user_sid)
        {
            RuleGroup groupToMove = GetRuleGroupById(groupToMoveId);
            RuleGroup groupAsPosRef = null;

            switch ((RuleConstants.Position)positionEnum)
            {
                case RuleConstants.Position.eEnd:
                    // Puts the group past the current maximum; with a maximum of 5 it gets 6, even
                    // if the group itself held 5.
                    groupToMove.EvaluationOrder = GetMaxRuleGroupEval() + 1;
                    Update(groupToMove, false, user_sid);
                    break;
                case RuleConstants.Position.eBeginning:
                    List<RuleGroup> otherGroups = GetRuleGroups();
                    otherGroups.Remove(groupToMove);

                    // Every other group shifts one slot later to free slot 1: orders 1, 2, 3
                    // become 2, 3, 4 before the moved group takes 1.
                    foreach (RuleGroup rg in otherGroups)
                    {
                        rg.EvaluationOrder++;
                        Update(rg, false, user_sid);
                    }

                    groupToMove.EvaluationOrder = 1;
                    Update(groupToMove, false, user_sid);

                    break;
                case RuleConstants.Position.eBefore:
                    groupAsPosRef = GetRuleGroupById(posRefRuleId);
                    List<RuleGroup> groupsBefore = GetRuleGroups().Where(x => x.ID != groupToMove.ID && !(x.EvaluationOrder < groupAsPosRef.EvaluationOrder))
                        .OrderBy(x => x.EvaluationOrder).ToList();

                    groupToMove.EvaluationOrder = groupAsPosRef.EvaluationOrder;
                    Update(groupToMove, false, user_sid);

                    // Renumbering starts right after the moved group. With the reference at 3, the
                    // moved group at 5 and others at 3, 4, 6, the moved group gets 3 and the
                    // others become 4, 5, 6.
                    int i = groupAsPosRef.EvaluationOrder + 1;
                    foreach (RuleGroup r in groupsBefore)
                    {
                        r.EvaluationOrder = i++;
                        Update(r, false, user_sid);
                    }

                    break;
                case RuleConstants.Position.eAfter:
                    groupAsPosRef = GetRuleGroupById(posRefRuleId);
                    List<RuleGroup> groupsAfter = GetRuleGroups().Where(x => x.ID != groupToMove.ID && x.EvaluationOrder > groupAsPosRef.EvaluationOrder)
                        .OrderBy(x => x.EvaluationOrder).ToList();

                    // Only groups after the reference are renumbered. With the reference at 3, the
                    // moved group at 1 and others at 4 and 5, the moved group gets 4 and the
                    // others 5 and 6, which leaves slot 1 empty.
                    int count = groupAsPosRef.EvaluationOrder + 1;
                    groupToMove.EvaluationOrder = count++;
                    Update(groupToMove, false, user_sid);

                    foreach (RuleGroup r in groupsAfter)
                    {
                        r.EvaluationOrder = count++;
                        Update(r, false, user_sid);
                    }

                    break;
            }

            // Runs for every position, since each case can leave gaps or orders above the group
            // count.
            RerankRuleGroups();
        }

        public static void RerankRuleGroups()
        {
            DAL.RuleGroupDAL.Instance.RerankRuleGroups();
        }

        /// <summary>
        /// Gets the maximum evaluation order from the DB
        /// </summary>
        /// <returns>int</returns>
        private static int GetMaxRuleGroupEval()
        {
            return BLL.RuleGroupBLL.GetRuleGroups().Max(x => x.EvaluationOrder);
        }
    }
}
