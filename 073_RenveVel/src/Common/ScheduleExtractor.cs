/*
 * Turns an AdvanceSchedule into a flat list of ScheduleEntry rows for display. ExtractSchedules
 * walks the per-day backup, merge and throttle items, then the optional Day, Week, Month and
 * Annual period schedules, building a text key for each item. Items that yield the same key share
 * one ScheduleEntry, whose private day bitmask gathers every weekday the item appears on, and the
 * first item seen for a key fixes that entry's type, description, times and backup type. Small
 * helpers turn numeric job types, 1-based weekdays and 24-hour times into enums and text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenveVel.Dto;

namespace RenveVel.Common
{
    /// <summary>
    /// One display row; ExtractSchedules sets its properties, and its weekdays live only in a
    /// private seven-bit mask that SetDay fills and IsDaySelected and GetSelectedDays read.
    /// </summary>
    public class ScheduleEntry
    {
        public Constants.ScheduleEntryType EntryType { get; set; }      // Category Type: Backup, Merge..
        public ScheduleExtractor.BackupType BackupType { get; set; }    // Enum: Full, Incr, Verify
        public bool IsReplication { get; set; }                         // Replication-based schedule
        public string Type { get; set; }                                // Human-readable type (e.g. "Full Job")
        public string Description { get; set; }
        public string Time { get; set; }                                // e.g. "08:00 PM - 10:00 PM"
        public StartTime StartTime { get; set; }
        public EndTime EndTime { get; set; }
        /// <summary>
        /// Bit 0 is Sunday through bit 6 Saturday, and the eighth bit is never set; e.g.
        /// SetDay("Mo") then SetDay("We") gives binary 0001010, which is 10.
        /// </summary>
        private byte _daysBitmask = 0;

        /// <summary>
        /// Strings other than the seven two-letter codes, including "", "Monthly" and "Yearly",
        /// give -1 and leave the mask unchanged; setting a day twice changes nothing.
        /// </summary>
        public void SetDay(string day)
        {
            int index = GetDayIndex(day);
            if (index != -1) _daysBitmask |= (byte)(1 << index);
        }
        public bool IsDaySelected(string day)
        {
            int index = GetDayIndex(day);
            return index != -1 && ((_daysBitmask & (1 << index)) != 0);
        }

        /// <summary>
        /// Lists days in Sunday-to-Saturday order whatever order SetDay was called in, e.g. mask 10
        /// gives "Mo, We"; with no bits set it returns an empty string.
        /// </summary>
        public string GetSelectedDays()
        {
            string[] dayOrder = { "Su", "Mo", "Tu", "We", "Th", "Fr", "Sa" };
            return string.Join(", ", dayOrder.Where(IsDaySelected));
        }

        /// <summary>
        /// The match is case-sensitive and exact, so "mo" or "Monday" return -1.
        /// </summary>
        private int GetDayIndex(string day)
        {
            switch (day)
            {
                case "Su":
                    return 0;
                case "Mo":
                    return 1;
                case "Tu":
                    return 2;
                case "We":
                    return 3;
                case "Th":
                    return 4;
                case "Fr":
                    return 5;
                case "Sa":
                    return 6;
                default:
                    return -1;
            }
        }
    }

    public static class ScheduleExtractor
    {
        // Extracts a list of ScheduleEntry objects from the given AdvanceSchedule
        public static List<ScheduleEntry> ExtractSchedules(AdvanceSchedule schedule)
        {
            var entries = new List<ScheduleEntry>();
            // Use a dictionary to group by schedule key (time range and type)
            var grouped = new Dictionary<string, ScheduleEntry>();

            // Determine if this is a replication schedule
            bool isReplication = schedule is ReplicationAdvanceSchedule;

            // A null schedule makes the is test above false and then throws NullReferenceException
            // here; a null DailyScheduleDetailItems just skips to the period schedules.
            if (schedule.DailyScheduleDetailItems != null)
            {
                foreach (var day in schedule.DailyScheduleDetailItems)
                {
                    // DayofWeek is 1-based (1 = Sunday); any value outside 1–7 yields "", which
                    // SetDay ignores, so the item still creates an entry but adds no day.
                    var dayAbbr = GetDayAbbreviation(day.DayofWeek);

                    // Process backup schedule items
                    if (day.ScheduleDetailItems != null)
                    {
                        foreach (var item in day.ScheduleDetailItems)
                        {
                            // Every replication item gets the type "Replication Job" whatever its
                            // JobType, so replication items with equal times collapse into one
                            // entry whose BackupType comes from the first of them.
                            var type = isReplication ? "Replication Job" : $"{MapBackupType(item.JobType)} Job";
                            // Repeat text only applies to non-replication items with
                            // RepeatEnabled; an Interval of 1 or less, 0 included, prints "Every 1
                            // Hour".
                            var repeat = !isReplication && item.RepeatEnabled
                                ? (item.Interval > 1 ? $"Every {item.Interval} Hours" : "Every 1 Hour")
                                : "";
                            // Trim drops the trailing space left when repeat is empty. E.g.
                            // JobType 1, Interval 3, 20:00 to 22:00 gives "Incremental Job Every 3
                            // Hours - 20:0-22:0"; minutes are not padded in the key, unlike the
                            // displayed Time.
                            var key = $"{type} {repeat}".Trim() +
                                      $" - {item.StartTime.Hour}:{item.StartTime.Minute}-{item.EndTime.Hour}:{item.EndTime.Minute}";

                            // Only the first item for a key builds the entry, so later items with
                            // the same key contribute just their day below.
                            if (!grouped.ContainsKey(key))
                            {
                                // Non-replication descriptions get a "Custom" prefix, e.g. "Custom
                                // Incremental Job Every 3 Hours", while replication ones repeat
                                // the type alone.
                                grouped[key] = new ScheduleEntry
                                {
                                    Type = type,
                                    Description = isReplication ? $"{type}" : $"Custom {type} {repeat}".Trim(),
                                    Time = FormatTime(item.StartTime, item.EndTime),
                                    StartTime = item.StartTime,
                                    EndTime = item.EndTime,
                                    IsReplication = isReplication,
                                    BackupType = GetBackupType(item.JobType),
                                    EntryType = Constants.ScheduleEntryType.Backup
                                };
                            }
                            // Runs for new and existing entries alike, so the same slot on Monday
                            // and Wednesday becomes one entry with both days set.
                            grouped[key].SetDay(dayAbbr);
                        }
                    }

                    // Process merge schedule items
                    if (day.MergeDetailItems != null)
                    {
                        // MergeDetailItems is a single object per day, not a list, and its key
                        // carries no repeat part.
                        var type = isReplication ? "Replication Merge" : "Merge";
                        var key = $"{type} - {day.MergeDetailItems.StartTime.Hour}:{day.MergeDetailItems.StartTime.Minute}-" +
                                  $"{day.MergeDetailItems.EndTime.Hour}:{day.MergeDetailItems.EndTime.Minute}";

                        if (!grouped.ContainsKey(key))
                        {
                            // BackupType is not set here, so merge entries, like throttle entries,
                            // keep the enum default 0, which is BackupType.Full.
                            grouped[key] = new ScheduleEntry
                            {
                                Type = type,
                                Description = $"{type} on Schedule",
                                Time = FormatTime(day.MergeDetailItems.StartTime, day.MergeDetailItems.EndTime),
                                StartTime = day.MergeDetailItems.StartTime,
                                EndTime = day.MergeDetailItems.EndTime,
                                IsReplication = isReplication,
                                EntryType = Constants.ScheduleEntryType.Merge
                            };
                        }
                        grouped[key].SetDay(dayAbbr);
                    }

                    // Process throttle schedule items
                    if (day.ThrottleItems != null)
                    {
                        var type = isReplication ? "Replication Throttle" : "Throttle";
                        // ThrottleValue is not part of the key, so two days with the same window
                        // but different limits share one entry that shows the first day's value.
                        var key = $"{type} - {day.ThrottleItems.StartTime.Hour}:{day.ThrottleItems.StartTime.Minute}-" +
                                  $"{day.ThrottleItems.EndTime.Hour}:{day.ThrottleItems.EndTime.Minute}";

                        if (!grouped.ContainsKey(key))
                        {
                            grouped[key] = new ScheduleEntry
                            {
                                Type = type,
                                Description = $"{type} on {day.ThrottleItems.ThrottleValue} MB/min",
                                Time = FormatTime(day.ThrottleItems.StartTime, day.ThrottleItems.EndTime),
                                StartTime = day.ThrottleItems.StartTime,
                                EndTime = day.ThrottleItems.EndTime,
                                IsReplication = isReplication,
                                EntryType = Constants.ScheduleEntryType.Throttle
                            };
                        }
                        grouped[key].SetDay(dayAbbr);
                    }
                }
            }

            // Process period schedule items
            if (schedule.PeriodSchedule != null)
            {
                // For Day Schedule
                if (schedule.PeriodSchedule.DaySchedule != null && schedule.PeriodSchedule.DaySchedule.Enabled)
                {
                    var daySchedule = schedule.PeriodSchedule.DaySchedule;
                    var type = isReplication ? "Replication Day Schedule" : "Day Schedule";
                    var timeStr = FormatTimeForPeriodSchedule(daySchedule.DayTime.Hour, daySchedule.DayTime.Minute);
                    // Period keys have their own type prefix and a single AM/PM time, so they
                    // never match a key built from the daily items.
                    var key = $"{type} - {timeStr}";

                    if (!grouped.ContainsKey(key))
                    {
                        // Period entries set only StartTime; EndTime stays null.
                        grouped[key] = new ScheduleEntry
                        {
                            Type = type,
                            Description = isReplication ? $"{type}" : $"Day-Specific Backup",
                            Time = timeStr,
                            StartTime = new StartTime() { Hour = daySchedule.DayTime.Hour, Minute = daySchedule.DayTime.Minute },
                            IsReplication = isReplication,
                            EntryType = Constants.ScheduleEntryType.Backup,
                            BackupType = GetBackupType(daySchedule.BkpType)
                        };
                    }

                    // Add days based on the DayEnabled list: 0=Sunday,1=Monday,...,6=Saturday.
                    var days = new[] { "Su", "Mo", "Tu", "We", "Th", "Fr", "Sa" };
                    // DayEnabled is read 0-based (0 = Sunday), unlike the 1-based DayofWeek used
                    // for the daily items; the list has to hold at most seven flags, since an
                    // eighth would index past the days array and throw.
                    for (int i = 0; i < daySchedule.DayEnabled.Count; i++)
                    {
                        if (daySchedule.DayEnabled[i])
                        {
                            grouped[key].SetDay(days[i]);
                        }
                    }
                }

                // For Week Schedule
                if (schedule.PeriodSchedule.WeekSchedule != null && schedule.PeriodSchedule.WeekSchedule.Enabled)
                {
                    var weekSchedule = schedule.PeriodSchedule.WeekSchedule;
                    var type = isReplication ? "Replication Week Schedule" : "Week Schedule";
                    var timeStr = FormatTimeForPeriodSchedule(weekSchedule.DayTime.Hour, weekSchedule.DayTime.Minute);
                    var key = $"{type} - {timeStr}";

                    if (!grouped.ContainsKey(key))
                    {
                        grouped[key] = new ScheduleEntry
                        {
                            Type = type,
                            Description = isReplication ? $"{type}" : $"Weekly Backup",
                            Time = timeStr,
                            StartTime = new StartTime() { Hour = weekSchedule.DayTime.Hour, Minute = weekSchedule.DayTime.Minute },
                            IsReplication = isReplication,
                            EntryType = Constants.ScheduleEntryType.Backup,
                            BackupType = GetBackupType(weekSchedule.BkpType)
                        };
                    }
                    // WeekSchedule.DayOfWeek goes through the same 1-based mapping as the daily
                    // items, so it sets exactly one bit or none.
                    grouped[key].SetDay(GetDayAbbreviation(weekSchedule.DayOfWeek));
                }

                // For Month Schedule
                if (schedule.PeriodSchedule.MonthSchedule != null && schedule.PeriodSchedule.MonthSchedule.Enabled)
                {
                    var monthSchedule = schedule.PeriodSchedule.MonthSchedule;
                    var type = isReplication ? "Replication Month Schedule" : "Month Schedule";
                    var timeStr = FormatTimeForPeriodSchedule(monthSchedule.DayTime.Hour, monthSchedule.DayTime.Minute);
                    var key = $"{type} - {timeStr}";

                    if (!grouped.ContainsKey(key))
                    {
                        grouped[key] = new ScheduleEntry
                        {
                            Type = type,
                            Description = isReplication ? $"{type}" : $"Monthly Backup",
                            Time = timeStr,
                            StartTime = new StartTime() { Hour = monthSchedule.DayTime.Hour, Minute = monthSchedule.DayTime.Minute },
                            IsReplication = isReplication,
                            EntryType = Constants.ScheduleEntryType.Backup,
                            BackupType = GetBackupType(monthSchedule.BkpType)
                        };
                    }
                    // "Monthly" is not one of the seven day codes, so SetDay leaves the mask empty
                    // and GetSelectedDays returns "" for this entry.
                    grouped[key].SetDay("Monthly");
                }

                // For Annual Schedule
                if (schedule.PeriodSchedule.AnnualSchedule != null && schedule.PeriodSchedule.AnnualSchedule.Enabled)
                {
                    var annualSchedule = schedule.PeriodSchedule.AnnualSchedule;
                    var type = isReplication ? "Replication Annual Schedule" : "Annual Schedule";
                    var timeStr = FormatTimeForPeriodSchedule(annualSchedule.DayTime.Hour, annualSchedule.DayTime.Minute);
                    var key = $"{type} - {timeStr}";

                    if (!grouped.ContainsKey(key))
                    {
                        grouped[key] = new ScheduleEntry
                        {
                            Type = type,
                            Description = isReplication ? $"{type}" : $"Annual Backup",
                            Time = timeStr,
                            StartTime = new StartTime() { Hour = annualSchedule.DayTime.Hour, Minute = annualSchedule.DayTime.Minute },
                            IsReplication = isReplication,
                            EntryType = Constants.ScheduleEntryType.Backup,
                            BackupType = GetBackupType(annualSchedule.BkpType)
                        };
                    }
                    // As with the monthly entry, "Yearly" sets no day bit.
                    grouped[key].SetDay("Yearly");
                }
            }

            // List order follows the enumeration of grouped.Values, which the Dictionary contract
            // leaves undefined.
            entries.AddRange(grouped.Values);
            return entries;
        }

        // Backup types
        public enum BackupType
        {
            /// <summary>
            /// Values equal the integers that MapBackupType and GetBackupType accept, so a defined
            /// int casts straight to its member.
            /// </summary>
            Full = 0,
            Incremental = 1,
            Verify = 2,
            Unknown = -1
        }

        // Maps backup type integer to a human-readable string.
        private static string MapBackupType(int typeValue)
        {
            // Text counterpart of GetBackupType: 0, 1 and 2 name a type, and every other int, -1
            // included, gives "Unknown".
            switch (typeValue)
            {
                case 0:
                    return "Full";
                case 1:
                    return "Incremental";
                case 2:
                    return "Verify";
                default:
                    return "Unknown";
            }
        }

        // Maps integer to BackupType enum.
        public static BackupType GetBackupType(int typeValue)
        {
            // Enum.IsDefined tests membership, so -1 passes and casts to Unknown, while e.g. 3 or
            // 5 fail and return Unknown directly.
            if (!Enum.IsDefined(typeof(BackupType), typeValue))
                return BackupType.Unknown;

            return (BackupType)typeValue;
        }

        // Converts numeric day (1=Sunday, 2=Monday, ..., 7=Saturday) to two-letter abbreviation.
        private static string GetDayAbbreviation(int dayOfWeek)
        {
            switch (dayOfWeek)
            {
                case 1:
                    return "Su";
                case 2:
                    return "Mo";
                case 3:
                    return "Tu";
                case 4:
                    return "We";
                case 5:
                    return "Th";
                case 6:
                    return "Fr";
                case 7:
                    return "Sa";
                default:
                    return "";
            }
        }

        // Format time using the StartTime and EndTime objects
        private static string FormatTime(StartTime start, EndTime end)
        {
            // Each end is formatted alone, so a window crossing midnight such as 22:00 to 02:00
            // shows "10:00 PM - 2:00 AM" with no day change.
            return ConvertToAMPM(start.Hour, start.Minute) + " - " + ConvertToAMPM(end.Hour, end.Minute);
        }

        // Format time for period schedules (simple time format without end time)
        private static string FormatTimeForPeriodSchedule(int hour, int minute)
        {
            return ConvertToAMPM(hour, minute);
        }

        // Convert hour and minute to "hh:mm AM/PM" format
        private static string ConvertToAMPM(int hour, int minute)
        {
            // Expects hour in 0–23 and does no range check; 0 gives 12 AM, 12 gives 12 PM and 13
            // gives 1 PM. Minutes are padded to two digits but hours are not, e.g. (20, 5) gives
            // "8:05 PM".
            string suffix = hour >= 12 ? "PM" : "AM";
            int hour12 = hour > 12 ? hour - 12 : (hour == 0 ? 12 : hour);
            return $"{hour12}:{minute:D2} {suffix}";
        }
    }
}
