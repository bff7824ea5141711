/*
 * Collapses schedule items into distinct PolicySchedule records, keyed by schedule name together
 * with policy ID, and points every item at its record through scheduleItem.PolicySchedule.
 * FactoryAll does the lookup and calls Factory for the first item of each key. Factory also
 * registers the new record on that item through AddPolicySchedule.
 */
using Selrifen.ManagedAPI;
using DataProtector.RestPlugin.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataProtector.RestPlugin.Factories
{
    internal class PolicyScheduleFactory
    {
        internal List<PolicySchedule> FactoryAll(List<ScheduleItem> scheduleItems)
        {
            List<PolicySchedule> policyList = new List<PolicySchedule>();
            foreach (ScheduleItem scheduleItem in scheduleItems)
            {
                // The same schedule name under a different PolicyId gives a separate record. A
                // null name on either side never matches, so such items always get a record of
                // their own.
                PolicySchedule policySchedule = policyList.FirstOrDefault(t => scheduleItem.ScheduleName() != null && t.ScheduleName != null && t.ScheduleName.CompareTo(scheduleItem.ScheduleName()) == 0 && t.PolicyID == scheduleItem.PolicyId());
                if (policySchedule == null)
                {
                    PolicySchedule policyScheduleNew = Factory(scheduleItem);
                    policyList.Add(policyScheduleNew);
                    scheduleItem.PolicySchedule = policyScheduleNew;
                }
                else
                {
                    scheduleItem.PolicySchedule = policySchedule;
                }
            }
            return policyList;
        }

        private PolicySchedule Factory(ScheduleItem scheduleItem)
        {
            // A null ScheduleEnabled() is stored as disabled. ScheduleID is a fresh GUID each
            // time.
            PolicySchedule policySchedule = new PolicySchedule
            {
                ScheduleID = Guid.NewGuid().ToString(),
                CanonicalLevel = scheduleItem.CanonicalName(),
                Description = scheduleItem.ScheduleDescription(),
                PolicyID = scheduleItem.PolicyId(),
                ScheduleName = scheduleItem.ScheduleName(),
                ScheduleEnabled = scheduleItem.ScheduleEnabled() ?? false,
                PolicyInfo = scheduleItem.PolicyInfo()
            };
            scheduleItem.AddPolicySchedule(policySchedule);
            return policySchedule;
        }
    }
}
