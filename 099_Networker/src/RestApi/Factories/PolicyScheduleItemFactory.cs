/*
 * Expands every policy item into schedule items. A workflow without actions yields one item for
 * the workflow alone, and an action without activities yields one item for the workflow and
 * action. Otherwise each distinct schedule activity of an action yields its own item. Every item
 * is registered on its PolicyItem through AddPolicyScheduleItem as well as returned in the flat
 * list.
 */
using System.Collections.Generic;
using System.Linq;
using Networker.RestApi.Models;
using static Networker.RestApi.Models.ProtectionPolicies;

namespace Networker.RestApi.Factories
{
    internal class PolicyScheduleItemFactory
    {
        public PolicyScheduleItem Factory(PolicyItem policyItem, Workflow workflow)
        {
            var scheduleItem = new PolicyScheduleItem()
            {
                PolicyItem = policyItem,
                ProtectionPolicy = policyItem.ProtectionPolicy,
                Workflow = workflow,
            };
            policyItem.AddPolicyScheduleItem(scheduleItem);
            return scheduleItem;
        }

        /// <summary>
        /// Used once per distinct activity string of an action.
        /// </summary>
        public PolicyScheduleItem Factory(PolicyItem policyItem, Workflow workflow, Models.ProtectionPolicies.Action action, string activity)
        {
            var scheduleItem = new PolicyScheduleItem()
            {
                PolicyItem = policyItem,
                ProtectionPolicy = policyItem.ProtectionPolicy,
                Workflow = workflow,
                Action = action,
                Activity = activity
            };
            policyItem.AddPolicyScheduleItem(scheduleItem);
            return scheduleItem;
        }

        public PolicyScheduleItem Factory(PolicyItem policyItem, Workflow workflow, Models.ProtectionPolicies.Action action)
        {
            var policyScheduleItem = new PolicyScheduleItem()
            {
                PolicyItem = policyItem,
                ProtectionPolicy = policyItem.ProtectionPolicy,
                Workflow = workflow,
                Action = action
            };
            policyItem.AddPolicyScheduleItem(policyScheduleItem);
            return policyScheduleItem;
        }

        public List<PolicyScheduleItem> FactoryAll(PolicyApiContext policyApiContext, PolicyContext policyContext)
        {
            var policyScheduleItems = new List<PolicyScheduleItem>();
            foreach (var policyItem in policyContext.PolicyItems)
            {
                var protectionPolicy = policyItem?.ProtectionPolicy;
                // Policy items that are null, lack a protection policy or have no workflows
                // produce no schedule items.
                if (protectionPolicy?.Workflows == null || protectionPolicy.Workflows.Count == 0)
                {
                    continue;
                }

                foreach (var workflow in protectionPolicy.Workflows)
                {
                    if (workflow.Actions == null || workflow.Actions.Count <= 0)
                    {
                        var policyScheduleItem = Factory(policyItem, workflow);
                        policyScheduleItems.Add(policyScheduleItem);
                        continue;
                    }

                    foreach (var action in workflow.Actions)
                    {
                        // Distinct is evaluated lazily, so Count and the loop each enumerate it,
                        // and activities 'a', 'a', 'b' give two items, not three.
                        var activities = action.ScheduleActivities?.Distinct();

                        if (activities != null && activities.Count() > 0)
                        {
                            foreach (var activity in activities)
                            {
                                var policyScheduleItem = Factory(policyItem, workflow, action, activity);
                                policyScheduleItems.Add(policyScheduleItem);
                            }
                            // Skipping ahead here means an action with activities never also gets
                            // an action-only item.
                            continue;
                        }

                        var policyScheduleItem2 = Factory(policyItem, workflow, action);
                        policyScheduleItems.Add(policyScheduleItem2);
                    }
                }
            }

            return policyScheduleItems;
        }
    }
}
