/*
 * Builds one PolicyCopy per schedule item of every policy item. It copies the schedule and copy
 * IDs, copy number, retention and residence, and links each copy back to its schedule.
 */
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using System.Collections.Generic;

namespace Networker.RestApi.Factories
{
    internal class PolicyCopyFactory
    {
        private PolicyCopy Factory(PolicyApiContext policyApiContext, PolicyContext policyContext, PolicyItem policyItem, PolicyScheduleItem policyScheduleItem)
        {
            var copy = new PolicyCopy()
            {
                ScheduleID = policyScheduleItem.ScheduleId(),
                CopyID = policyScheduleItem.CopyId(),
                CopyNo = policyScheduleItem.CopyNo(),
                PolicySchedule = policyScheduleItem.PolicySchedule,
                RetentionPeriod = policyScheduleItem.RetentionPeriod(),
                RetentionUnits = policyScheduleItem.RetentionUnit(),
                Residence = policyScheduleItem.Residence(),
            };
            // The copy is added to the schedule's PolicyCopy list only when both PolicySchedule
            // and that list exist; in either case the copy is still returned.
            policyScheduleItem?.PolicySchedule?.PolicyCopy?.Add(copy);
            return copy;
        }

        /// <summary>
        /// Walks the policy items and their PolicyScheduleItems in nested order, so three items
        /// with two schedule items each give six copies. An item with an empty schedule list adds
        /// none.
        /// </summary>
        internal List<PolicyCopy> FactoryAll(PolicyApiContext policyApiContext, PolicyContext policyContext)
        {
            List<PolicyCopy> result = new List<PolicyCopy>();
            foreach (var policyItem in policyContext.PolicyItems)
            {
                foreach (PolicyScheduleItem policyScheduleItem in policyItem.PolicyScheduleItems)
                {
                    result.Add(Factory(policyApiContext, policyContext, policyItem, policyScheduleItem));
                }
            }
            return result;
        }
    }
}
