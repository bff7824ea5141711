/*
 * Describes a backup policy's settings, sub-policies and schedule, and renders a schedule as short
 * display text. GetSchedule picks a formatter by schedulePolicyType. The simple formatters join
 * scheduleRunFrequency with GetFrecuencyTime's hours, interval or day list. The V2 formatter reads
 * the dailySchedule run times, and the long-term and log formatters describe minute or week
 * frequencies. Unknown types fall back to the raw frequency or "n/a".
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;
using System.Linq;


namespace AzureREST.Api.Dto
{
    public class PolicySettings
    {
        public string timeZone { get; set; }
        public bool issqlcompression { get; set; }
        public bool isCompression { get; set; }
    }

    public class Subprotectionpolicy
    {
        public string policyType { get; set; }
        public Schedulepolicy schedulePolicy { get; set; }
        public Retentionpolicy retentionPolicy { get; set; }
    }


    public class Schedulepolicy
    {
        public string schedulePolicyType { get; set; }
        public string scheduleRunFrequency { get; set; }
        public List<DateTime> scheduleRunTimes { get; set; }
        public HourlySchedule hourlySchedule { get; set; }
        public string[] scheduleRunDays { get; set; }
        public DailySchedule dailySchedule { get; set; }
        public int? scheduleWeeklyFrequency { get; set; }
        public int? scheduleFrequencyInMins { get; set; }


        /// <summary>
        /// Type names are matched exactly and case-sensitively; a null or unlisted type reaches the
        /// fallback below the switch.
        /// </summary>
        public string GetSchedule()
        {
            switch (this.schedulePolicyType)
            {
                case "SimpleSchedulePolicy":
                    return GetSimpleSchedule();
                case "SimpleSchedulePolicyV2":
                    return GetSimpleScheduleV2();
                case "LongTermSchedulePolicy":
                    return GetLongTermScheduleSchedule();
                case "LogSchedulePolicy":
                    return GetLogSchedule();
            }

            // if not included return frequency or N/A
            return this.scheduleRunFrequency ?? "n/a";
        }

        private string GetSimpleSchedule()
        {
            // Example: frequency "Daily" with run times 2:00 and 14:30 gives "Daily at 2 ,14:30".
            // Any other frequency leaves a trailing space after it.
            return $"{this.scheduleRunFrequency ?? string.Empty}{" "}{GetFrecuencyTime()}";
        }

        private string GetSimpleScheduleV2()
        {
            if (this.dailySchedule != null)
            {
                var frequencyRunTimes = string.Empty;

                // Each run-time string is parsed; a null result is replaced by the current UTC
                // time. Each pass overwrites frequencyRunTimes, so only the last entry is kept:
                // runs at 8:00 then 14:30 give "At 14:30". An empty list leaves the text empty, so
                // no "At " is added.
                foreach (var runTime in this.dailySchedule.scheduleRunTimes) 
                {
                    var hour = SelrifenUtils.ToDotNetDate(runTime) ?? DateTime.UtcNow;
                    // The minutes appear only when non-zero: 8:00 renders as "8" and 14:30 as
                    // "14:30".
                    var formatedHour = hour.Hour.ToString() + (hour.Minute > 0 ? ":" + hour.Minute.ToString() : string.Empty);
                    frequencyRunTimes = formatedHour;
                }

                if (!string.IsNullOrEmpty(frequencyRunTimes))
                {
                    frequencyRunTimes = "At " + frequencyRunTimes;
                }

                return $"{this.scheduleRunFrequency ?? string.Empty}{" "}{frequencyRunTimes}";
            }

            return $"{this.scheduleRunFrequency ?? string.Empty}{" "}{GetFrecuencyTime()}"; ;
        }

        /// <summary>
        /// The weekly frequency is checked after the minutes, so when both are set the week text
        /// wins. With neither set the result is "LTR".
        /// </summary>
        private string GetLongTermScheduleSchedule()
        {
            var schedulePolicyType = "LTR";
            if (scheduleFrequencyInMins != null)
            {
                schedulePolicyType = $"Every {scheduleFrequencyInMins} minutes";
            }
            if (scheduleWeeklyFrequency != null)
            {
                schedulePolicyType = $"Every {scheduleWeeklyFrequency} weeks";
            }
            return schedulePolicyType;
        }

        /// <summary>
        /// Unlike the long-term formatter, here minutes take precedence over weeks. With neither
        /// set the type name itself is returned.
        /// </summary>
        private string GetLogSchedule()
        {
            var schedulePolicyType = "LogSchedulePolicy";
            if (scheduleFrequencyInMins != null)
            {
                schedulePolicyType = $"Every {scheduleFrequencyInMins} minutes";
            }
            else if (scheduleWeeklyFrequency != null)
            {
                schedulePolicyType = $"Every {scheduleWeeklyFrequency} weeks";
            }
            return schedulePolicyType;
        }

        /// <summary>
        /// Handles three frequencies. "Hourly" with interval 4 gives "Every 4 hours", and "Weekly"
        /// joins the run days with spaces. Any other or null frequency, or missing detail data,
        /// gives an empty string.
        /// </summary>
        public string GetFrecuencyTime()
        {
            switch (scheduleRunFrequency)
            {
                case "Hourly":
                    if (hourlySchedule == null)
                    {
                        return string.Empty;
                    }

                    return $"Every {hourlySchedule.interval} hours";

                case "Daily":
                    if (scheduleRunTimes == null)
                    {
                        return string.Empty;
                    }

                    // Uses the DateTime list directly, with no parsing; an empty list yields just
                    // "at ".
                    return "at " + string.Join(" ,"
                     , scheduleRunTimes.Select(hour => hour.Hour.ToString() + (hour.Minute > 0 ? ":" + hour.Minute.ToString() : string.Empty)));

                case "Weekly":
                    if (scheduleRunDays == null)
                    {
                        return string.Empty;
                    }

                    return string.Join(" ", scheduleRunDays);

                default:
                    return string.Empty;
            }

        }
    }

    /// <summary>
    /// Run times here are strings, unlike the DateTime list on Schedulepolicy, and
    /// GetSimpleScheduleV2 parses them.
    /// </summary>
    public class DailySchedule
    {
        public string[] scheduleRunTimes { get; set; }
    }

    public class HourlySchedule
    {
        public int interval { get; set; }
    }
}
