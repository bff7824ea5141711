/*
 * Data shapes for a JSON reply that groups schedules under each specification. Newtonsoft.Json
 * fills them by the names in each JsonProperty attribute, so a C# name can differ from its wire
 * name. The nesting runs from the TimeIntervals list, through one TimeIntervalSchedule per entry,
 * to each Schedule and its list of start and end intervals.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace DataProtector.Api.ResponseModels
{
    public class GetAllSchedulesByTimeIntervalResponse
    {
        [JsonProperty("timeIntervals")]
        public List<TimeIntervalSchedule> TimeIntervals { get; set; }
    }

    public class TimeIntervalSchedule
    {
        [JsonProperty("dpSpecName")]
        public string SpecificationName { get; set; }

        [JsonProperty("dpSpecType")]
        public string SpecificationType { get; set; }

        [JsonProperty("dpAppType")]
        public string AppType { get; set; }

        [JsonProperty("schedules")]
        public List<Schedule> Schedules { get; set; }
    }

    public class Schedule
    {
        [JsonProperty("scheduleId")]
        public string ScheduleId { get; set; }

        [JsonProperty("scheduleDesc")]
        public string ScheduleDescription { get; set; }

        [JsonProperty("scheduleType")]
        public string ScheduleType { get; set; }

        [JsonProperty("scheduleTypeCons")]
        public string ScheduleTypeConstants { get; set; }

        [JsonProperty("disabled")]
        public bool Disabled { get; set; }

        [JsonProperty("recurrenceType")]
        public string RecurrenceType { get; set; }

        [JsonProperty("recurrenceInterval")]
        public string RecurrenceInterval { get; set; }

        /// <summary>
        /// This property is singular in C# but holds the whole "scheduleIntervals" list.
        /// </summary>
        [JsonProperty("scheduleIntervals")]
        public List<ScheduleInterval> ScheduleInterval { get; set; }
    }

    public class ScheduleInterval
    {
        /// <summary>
        /// StartDate and EndDate are public fields, not properties; Newtonsoft.Json maps both
        /// kinds, and a missing or null date leaves the field null.
        /// </summary>
        [JsonProperty("startDate")]
        public DateTime? StartDate;

        [JsonProperty("endDate")]
        public DateTime? EndDate;
    }
}
