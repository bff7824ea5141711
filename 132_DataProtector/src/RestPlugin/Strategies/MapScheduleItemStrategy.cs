using System.Collections.Generic;
using System.Linq;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Models;

namespace DataProtector.RestPlugin.Strategies
{
    /// <summary>
    /// Pairs each specification's scheduled runs (its time interval schedule) with the specification of that name,
    /// which names the client; a schedule whose specification is not listed keeps none.
    /// </summary>
    internal class MapScheduleItemStrategy
    {
        public List<ScheduleItem> Map(List<TimeIntervalSchedule> timeIntervalSchedules, List<Specification> specifications)
        {
            var result = new List<ScheduleItem>();
            foreach (var timeIntervalSchedule in timeIntervalSchedules ?? new List<TimeIntervalSchedule>())
            {
                if (timeIntervalSchedule?.Schedules == null || timeIntervalSchedule.Schedules.Count == 0)
                    continue;

                result.Add(new ScheduleItem
                {
                    TimeIntervalSchedule = timeIntervalSchedule,
                    Specification = specifications?.FirstOrDefault(s => s.SpecificationName == timeIntervalSchedule.SpecificationName)
                });
            }
            return result;
        }
    }
}
