/*
 * Maps every schedule item in the policy context to a flat PolicySchedule record, one per item and
 * in the same order. Each record copies the policy id, schedule name, id, type, enabled flag,
 * description, policy info and canonical level.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Services;

namespace Networker.RestApi.Factories
{
    internal class PolicyScheduleFactory
    {
        /// <summary>
        /// Every field comes from an accessor on the schedule item, so what a record shows for
        /// items without an action or activity depends on those accessors.
        /// </summary>
        private PolicySchedule Factory(PolicyApiContext policyApiContext, PolicyContext policyContext, PolicyScheduleItem scheduleItem)
        {
            return new PolicySchedule()
            {
                PolicyID = scheduleItem.PolicyId(),
                ScheduleName = scheduleItem.ScheduleName(),
                ScheduleID = scheduleItem.ScheduleId(),
                ScheduleType = scheduleItem.ScheduleType(),
                ScheduleEnabled = scheduleItem.ScheduleEnabled(),
                Description = scheduleItem.Description(),
                PolicyInfo = scheduleItem.PolicyInfo(),
                CanonicalLevel = scheduleItem.CanonicalLevel(),
            };
        }

        internal List<PolicySchedule> FactoryAll(PolicyApiContext apiContext, PolicyContext policyContext)
        {
            var policySchedules = new List<PolicySchedule>();
            foreach (var scheduleItem in policyContext.PolicyScheduleItems)
            {
                var policySchedule = Factory(apiContext, policyContext, scheduleItem);
                policySchedules.Add(policySchedule);
            }
            return policySchedules;
        }
    }
}
