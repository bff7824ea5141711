/*
 * Expands policy items into one ScheduleItem per time-interval schedule entry. For each policy
 * item it finds the TimeIntervalSchedule with the same specification name and skips policies that
 * have none or whose schedules are empty. For each schedule it builds an item carrying the
 * policy's specification data, the schedule, the first job that lists the schedule's ID, and a
 * link back to the policy item. Output order follows policyItems, then each policy's schedules in
 * stored order.
 */
using System.Collections.Generic;
using System.Linq;
using DataProtector.Api.ResponseModels;
using DataProtector.Api.Services;
using DataProtector.RestPlugin.Models;

namespace DataProtector.RestPlugin.Factories
{
    internal class ScheduleItemFactory
    {
        private readonly DataProtectorService _dataProtectorService;

        public ScheduleItemFactory(DataProtectorService dataProtectorService)
        {
            _dataProtectorService = dataProtectorService;
        }

        internal List<ScheduleItem> Factory(PolicyApiContext apiContext, List<PolicyItem> policyItems)
        {
            List<ScheduleItem> result = new List<ScheduleItem>();

            List<TimeIntervalSchedule> allTimes = apiContext.AllTimes;

            // Iterate the PolicyItems (Which represent a
            // Specification + ScheduleOverview + ScheduleSpecification + Application)
            // And create a Schedule object for each Schedule element in the ScheduleOverview
            foreach (PolicyItem policyItem in policyItems)
            {
                // Retrieve the TimeIntervalSchedule for the PolicyItem
                TimeIntervalSchedule timeIntervalSchedule = allTimes.FirstOrDefault(t => t.SpecificationName.CompareTo(policyItem.SpecificationName()) == 0);

                // Only the first TimeIntervalSchedule per specification name is used. A policy
                // without schedules contributes no ScheduleItem at all.
                if (timeIntervalSchedule == null || timeIntervalSchedule.Schedules == null || timeIntervalSchedule.Schedules?.Count == 0)
                {
                    continue;
                }

                // Create a ScheduleItem for each Schedule element.
                foreach (Schedule s in timeIntervalSchedule.Schedules)
                {
                    // Job stays null when no job lists this schedule ID. A null ID is looked up as
                    // an empty string.
                    result.Add(
                        new ScheduleItem
                        {
                            Specification = policyItem.Specification,
                            ScheduleSpecification = policyItem.ScheduleSpecification,
                            TimeIntervalSchedule = timeIntervalSchedule,
                            Schedule = s,
                            Job = apiContext.Jobs.FirstOrDefault(t => t?.ScheduleIds?.Contains(s?.ScheduleId ?? "") ?? false),
                            PolicyItem = policyItem
                        }
                    );
                }
            }

            return result;
        }
    }
}
