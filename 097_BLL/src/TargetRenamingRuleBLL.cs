/*
 * Reads and saves target renaming rules, and writes audit entries for saves. Reading builds a
 * criteria dictionary from optional client ids, from a user SID when zone security applies to the
 * caller, and from the unzoned-clients switch, then runs one DAL query. Saving renumbers
 * precedence and reloads the stored rules for the affected clients before writing, so the old
 * values are still available. It then saves through the DAL and logs one audit entry per rule
 * according to its edit state.
 */
using DAL;
using Entities;
using BLL.Reports;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System;
using Common;
using Common.Enums;

namespace BLL
{
    public class TargetRenamingRuleBLL
    {
        /// <summary>
        /// Gets target renaming rules for the given client Ids
        /// </summary>
        /// <param name="clientIds">The client Ids for which to get targets</param>
        /// <param name="unzonedClientsVisible"> Indicates whether or not to show targets for the unzoned clients </param>
        /// <param name="securityContext">The user security context to use when checking if the zone security is enabled</param>
        /// <returns> list of target rules </returns>
        public static List<TargetRenamingRule> GetTargetRenamingRules(int[] clientIds, bool unzonedClientsVisible, WindowsIdentity securityContext)
        {
            // Each criterion is keyed by name, and a null or empty client id array adds no client
            // filter at all.
            Dictionary<string, QueryCriteriaItem> criteria = new Dictionary<string, QueryCriteriaItem>();
            QueryCriteriaItem criterion;
            if (clientIds != null && clientIds.Length > 0)
            {
                criterion = new QueryCriteriaItem();
                criterion.Values.AddRange(clientIds.Cast<object>());
                criteria.Add("BackupClients", criterion);
            }

            // A null context or the system account skips the zone check entirely, so no user SID
            // filter is added; SetTargetRenamingRules relies on this by passing null.
            if (securityContext != null && !securityContext.IsSystem)
            {
                if (ReportBLL.EnforceZoneSid(securityContext))
                {
                    criterion = new QueryCriteriaItem();
                    criterion.Values.Add(securityContext.User.Value);
                    criteria.Add("UserSid", criterion);
                }
            }

            // This call is unconditional, so the unzoned-clients setting is part of the criteria
            // whatever else was added.
            CriteriaMetadataBLL.AddCriteriaForShowingUnzonedClients(criteria, unzonedClientsVisible);

            return (TargetRenamingRuleDAL.Instance.GetTargetRenamingRules(criteria));
        }

        /// <summary>
        /// Saves the specified target rename rules to the database
        /// </summary>
        /// <param name="rules">The rules to save</param>
        /// <param name="requestorName">The name of the user that requested these changes</param>
        public static void SetTargetRenamingRules(List<TargetRenamingRule> rules, string requestorName, string userSid)
        {
            // Deleted rules are left out of the count, so only indices 0 to ruleCount-1 get a
            // precedence. For five rules with one deleted, the first four positions get 0 to 3.
            int ruleCount = rules.Where(item => item.EditState != EEditState.Deleted).Count();

            // update the precedence
            for (int i = 0; i < ruleCount; i++)
            {
                // Precedence follows list position, so the order in which the caller passes the
                // rules is the order that gets saved.
                rules[i].Precedence = i;
            }

            // Get existing rules from database so we know what's changed
            List<TargetRenamingRule> existingRules = GetTargetRenamingRules(rules.Select(r => r.ClientId ?? 0).Distinct().ToArray(), true, null).ToList();

            // now save
            TargetRenamingRuleDAL.SetTargetRenamingRules(rules, requestorName);

            // sort rules to minimize changes written to audit log
            rules = rules.OrderBy(item => item.EditState).ToList();

            // write audit log
            List<AuditLogChange> changes = new List<AuditLogChange>();
            // One change list is cleared and refilled for each rule before it goes to that rule's
            // audit entry.
            foreach (var rule in rules)
            {
                changes.Clear();
                TargetRenamingRule existing;
                switch (rule.EditState)
                {
                    // New rules log every field with no old value, under entity id 0 rather than
                    // the rule's Id, and the update flag is always logged as N.
                    case EEditState.New:
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.server_id", "Server ID", Utils.GetAuditNullableValue(rule.ServerId), null));
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.client_id", "Client ID", Utils.GetAuditNullableValue(rule.ClientId), null));
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.matchingtarget", "Match Target", rule.MatchingTarget, null));
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.replacementtarget", "Display Name", rule.ReplacementTarget, null));
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.groupdesc", "Description", rule.GroupDesc, null));
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.precedence", "Precedence", rule.Precedence.ToString(), null));
                        changes.Add(new AuditLogChange("dbo.ztargetgroups.updatedbyesnoflag", "Update Flag", "N", null));

                        AuditLogBLL.AddAuditLogEntry(
                            userSid,
                            EAuditLogActionType.Create,
                            EAuditLogEntityType.TargetRenamingRule,
                            0,
                            changes);
                        break;
                    case EEditState.Edited:
                        if (rule.ClientId == null)
                        {
                            // Server-level rules are not currently editable, so we don't log anything
                            break;
                        }
                        // A rule that is not among the rules loaded before the save gets no audit
                        // entry, since there is nothing to compare it with.
                        if (!existingRules.Select(it => it.Id).Contains(rule.Id))
                        {
                            break;
                        }

                        existing = existingRules.FirstOrDefault(it => it.Id == rule.Id);
                        if (existing == null)
                        {
                            break;
                        }

                        // Only fields that differ from the stored rule are logged, and an entry is
                        // still written when none differ, with an empty change list.
                        if (rule.ServerId != existing.ServerId) changes.Add(new AuditLogChange("dbo.ztargetgroups.server_id", "Server ID", Utils.GetAuditNullableValue(rule.ServerId), Utils.GetAuditNullableValue(existing.ServerId)));
                        if (rule.ClientId != existing.ClientId) changes.Add(new AuditLogChange("dbo.ztargetgroups.client_id", "Client ID", Utils.GetAuditNullableValue(rule.ClientId), Utils.GetAuditNullableValue(existing.ClientId)));
                        // Percent signs are removed from the new matching target before the
                        // comparison, but the logged value keeps them.
                        if (rule.MatchingTarget.Replace("%", "") != existing.MatchingTarget) changes.Add(new AuditLogChange("dbo.ztargetgroups.matchingtarget", "Match Target", rule.MatchingTarget, existing.MatchingTarget));
                        if (rule.ReplacementTarget != existing.ReplacementTarget) changes.Add(new AuditLogChange("dbo.ztargetgroups.replacementtarget", "Display Name", rule.ReplacementTarget, existing.ReplacementTarget));
                        // A stored null description counts as empty, so null versus an empty
                        // string is not logged as a change.
                        if (rule.GroupDesc != (existing.GroupDesc ?? "")) changes.Add(new AuditLogChange("dbo.ztargetgroups.groupdesc", "Description", rule.GroupDesc, existing.GroupDesc));
                        // The new precedence is compared with the stored value less one and is
                        // logged plus one. For a rule now at 2 and stored as 3, no change is
                        // logged; if it were stored as 5, the entry would show 3 as new and 5 as
                        // old.
                        if (rule.Precedence != existing.Precedence - 1) changes.Add(new AuditLogChange("dbo.ztargetgroups.precedence", "Precedence", (rule.Precedence + 1).ToString(), existing.Precedence.ToString()));

                        AuditLogBLL.AddAuditLogEntry(
                            userSid,
                            EAuditLogActionType.Update,
                            EAuditLogEntityType.TargetRenamingRule,
                            rule.Id,
                            changes);
                        break;
                    // A deletion logs only the rule id, given as both the new and the old value.
                    case EEditState.Deleted:

                        AuditLogBLL.AddAuditLogEntry(
                            userSid,
                            EAuditLogActionType.Delete,
                            EAuditLogEntityType.TargetRenamingRule,
                            rule.Id,
                            new List<AuditLogChange> { new AuditLogChange("dbo.ztargetgroups.targetgroup_id", "Target Group ID", rule.Id.ToString(), rule.Id.ToString()) });
                        break;
                }
            }
        }
    }
}
