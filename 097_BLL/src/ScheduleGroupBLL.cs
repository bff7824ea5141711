/*
 * Business logic for schedule groups; most methods pass straight through to the ScheduleGroupDAL,
 * ScheduleGroupViewDAL and ScheduleGroupForDisplayDAL singletons. The only logic of its own is in
 * SaveScheduleGroup. That method builds a readable Description from the group's frequency fields,
 * because the backend does not store that text, and then hands the group to the DAL. Building the
 * description depends on two helpers that turn bit-flag enums into short text. One enum has a bit
 * per hour of the day and the other a bit per weekday.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Common;
using Common.Enums;
using SharedCommon;
using SharedCommon.Constants;
using Entities;

namespace BLL
{
    public class ScheduleGroupBLL
    {
        public static List<ScheduleGroupView> GetScheduleGroupViewList(EScheduleGroupType type)
        {
            return DAL.ScheduleGroupViewDAL.Instance.GetScheduleGroupViewList(type);
        }
                
        public static ScheduleGroup GetScheduleGroupById(int groupId)
        {
            return DAL.ScheduleGroupDAL.Instance.GetScheduleGroupById(groupId);
        }

        public static ScheduleGroup GetScheduleGroupByName(string groupName)
        {
            return DAL.ScheduleGroupDAL.Instance.GetScheduleGroupByName(groupName);
        }

        /// <summary>
        /// The description is built first so the object given to the DAL already carries it; sg
        /// must be a ScheduleGroupView at runtime, because the helper casts to that type to set
        /// Description.
        /// </summary>
        public static EDBResult SaveScheduleGroup(ScheduleGroup sg, string userSid)
        {
            // create a description for schedule group
            CreateDescriptionForScheduleGroup(sg);

            return DAL.ScheduleGroupDAL.Instance.SaveScheduleGroup(sg, userSid);
        }

        public static EDBResult DeleteScheduleGroup(int groupId, string userSid)
        {
            return DAL.ScheduleGroupDAL.Instance.DeleteScheduleGroup(groupId, userSid);
        }

        public static List<ScheduleGroupForDisplay> GetScheduleGroupList(EScheduleGroupType type, bool showUnscheduled)
        {
            return DAL.ScheduleGroupForDisplayDAL.Instance.GetScheduleGroupList(type, showUnscheduled);
        }

        public static EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, Dictionary<string, int[]> servers)
        {
            return DAL.ScheduleGroupDAL.Instance.AssignScheduleGroupToMultipleServers(scheduleGroupId, servers);
        }               
        
        public static List<int> GetDatabaseMaintenanceScheduleIds()
        {
            return DAL.ScheduleGroupDAL.Instance.GetDatabaseMaintenanceScheduleIds();
        }
   
        public static PauseResumeScheduleResult PauseResumeAllSchedules()
        {
            return DAL.ScheduleGroupDAL.Instance.PauseResumeAllSchedules();
        }             
        /// <summary>
        /// Description is not on the backend database. This function creates a description from the schedule.
        /// </summary>
        private static void CreateDescriptionForScheduleGroup(ScheduleGroup sg)
        {
            // In these format strings {0:00} pads to two digits, so hour 9 and minute 5 render as
            // 09 and 05.
            string minutesEveryXMinutes = "Every {0} minutes";
            string dailyAtXAndYHour = "Daily at {0:00}:{1:00}";
            string dailyAtXMinutesPastYHours = "Daily at {0:00} past {1}";
            string dailyAtXMinutesPastEachHour = "At {0:00} past each hour";
            string weeklyOnWeekDay = "Weekly on {0}, at {1:00}:{2:00}";
            string weeklyAtDailyFormat = "Daily at {0:00}:{1:00}";
            string monthlyOnDay = "Monthly on day {0} at {1:00}:{2:00}";
            string monthyOnWeekday = "{0} {1} each month at {2:00}:{3:00}";
            string quarterlyOnDay = "Quarterly on day {0} at {1:00}:{2:00}";
            string disabled = "Disabled";

            // Daily, monthly and quarterly schedules hold StartMinute as minutes since midnight,
            // and this value splits it into hours and minutes.
            int eachHourMinutes = 60;

            // if group is disabled - reset the description to "Disabled"
            if (!sg.IsEnabled)
            {
                ((ScheduleGroupView)sg).Description = disabled;
            }
            else
            {
                // A frequency with no case here leaves Description as it was.
                switch (sg.Frequency)
                {
                    case EScheduleFrequency.eHourly:

                        // Hourly holds one flag bit per hour, with bit i standing for hour i, as
                        // decoded in HoursEnumToString.
                        int maxHours = 23; // up till 23:00

                        int basewidth = 2;
                        bool isHourlyEquals2powerOfX = false;
                        // A value equal to 2^i has exactly one hour set, so it reads as a
                        // once-a-day time; Hourly 512 (2^9) with StartMinute 15 gives "Daily at
                        // 09:15". Here StartMinute is used directly as the minute.
                        for (int i = 0; i <= maxHours; i++)
                        {
                            // if hourly schedule equals some 2 power x
                            if ((int)(Math.Pow(basewidth, i)) == (int)(sg.Hourly))
                            {
                                ((ScheduleGroupView)sg).Description = String.Format(dailyAtXAndYHour, i, sg.StartMinute);
                                isHourlyEquals2powerOfX = true;
                                break;
                            }
                        }

                        if (!isHourlyEquals2powerOfX)
                        {
                            // Total is = (basewidth ^ 0) + (basewidth ^ 1) + (basewidth ^2) .... (basewidth ^ maxhours)
                            int total = 0;
                            // The sum of 2^0 through 2^23 is 16777215, meaning every hour is set,
                            // which reads as "At 15 past each hour" when StartMinute is 15.
                            for (int i = 0; i <= maxHours; i++)
                            {
                                total += (int)(Math.Pow(basewidth, i));
                            }

                            // Any other mix lists the hours as ranges; hours 8, 9, 10 and 14 with
                            // StartMinute 15 give "Daily at 15 past 08-10,14".
                            if (total == (int)sg.Hourly)
                            {
                                ((ScheduleGroupView)sg).Description = String.Format(dailyAtXMinutesPastEachHour, sg.StartMinute);
                            }
                            else
                            {
                                ((ScheduleGroupView)sg).Description = String.Format(dailyAtXMinutesPastYHours, sg.StartMinute, HoursEnumToString(sg.Hourly));
                            }
                        }

                        break;

                    case EScheduleFrequency.eDaily:
                        // convert screen minutes to hours and minutes
                        int hoursByMinutesDaily = sg.StartMinute / eachHourMinutes;
                        // StartMinute 545 gives 9 hours and 5 minutes, shown as 09:05.
                        int remainingMinutes = sg.StartMinute - (eachHourMinutes * hoursByMinutesDaily);
                        // When every weekday is set, the schedule reads as a plain daily time;
                        // otherwise the chosen days are listed, as in "Weekly on Mo,We,Fr, at
                        // 09:05".
                        if (sg.Weekly == EScheduleGroupWeekDays.Alldays)
                        {
                            ((ScheduleGroupView)sg).Description = String.Format(weeklyAtDailyFormat, hoursByMinutesDaily, remainingMinutes);
                        }
                        else
                        {
                            ((ScheduleGroupView)sg).Description = String.Format(weeklyOnWeekDay, WeekdaysEnumToString(sg.Weekly), hoursByMinutesDaily, remainingMinutes);
                        }
                        break;

                    // In the weekday variant, week of month and weekday come from the enums'
                    // ToString, so they appear as the enum member names.
                    case EScheduleFrequency.eMonthly:
                        // convert screen minutes to hours and minutes
                        int hoursByMinutesMonthly = sg.StartMinute / eachHourMinutes;
                        int remainingMinutesMonthly = sg.StartMinute - (eachHourMinutes * hoursByMinutesMonthly);

                        // if day of month have no zero - schedule is monthly on day
                        if (sg.DayOfMonth > 0)
                        {
                            ((ScheduleGroupView)sg).Description = String.Format(monthlyOnDay, sg.DayOfMonth, hoursByMinutesMonthly, remainingMinutesMonthly);
                        }
                        // otherwise, if day of month have 0 - schedule is monthly on weekday
                        else
                        {
                            ((ScheduleGroupView)sg).Description = String.Format(monthyOnWeekday, sg.WeekDayWeekOfMonth.ToString(),
                                sg.WeekDayOfMonth.ToString(), hoursByMinutesMonthly, remainingMinutesMonthly);
                        }
                        break;
                    // Quarterly always uses DayOfMonth and has no weekday variant.
                    case EScheduleFrequency.eQuarterly:
                        int hoursByMinutesQuarterly = sg.StartMinute / eachHourMinutes;
                        int remainingMinutesQuarterly = sg.StartMinute - (eachHourMinutes * hoursByMinutesQuarterly);
                        ((ScheduleGroupView)sg).Description = String.Format(quarterlyOnDay, sg.DayOfMonth, hoursByMinutesQuarterly, remainingMinutesQuarterly);
                        break;
                    case EScheduleFrequency.eInterval:
                        ((ScheduleGroupView)sg).Description = String.Format(minutesEveryXMinutes, sg.Interval);
                        break;
                }
            }
        }

        /// <summary>
        /// Converts hour enum to string
        /// </summary>
        /// <param name="en"></param>
        /// <returns>readable string representation of hour enum</returns>
        private static string HoursEnumToString(EScheduleGroupHours en)
        {
            // Builds a short list of the set hours and collapses runs of consecutive hours into
            // ranges; an empty flag set gives an empty string.
            StringBuilder sb = new StringBuilder();

            List<int> hours = new List<int>();

            int maxHours = 23; // up till 23:00

            int basewidth = 2;

            // Hour i is kept when flag 2^i is present in en, so the hours are collected in
            // ascending order; Math.Pow on 2 is exact for these exponents, and the int cast loses
            // nothing.
            for (int i = 0; i <= maxHours; i++)
            {
                EScheduleGroupHours hour = (EScheduleGroupHours)((int)Math.Pow(basewidth, i));
                if ((int)(en & hour) == (int)hour)
                {
                    hours.Add(i);
                }
            }

            // current position during iteration
            for (int i = 0; i < hours.Count; i++)
            {
                // For hours 8, 9, 10, 14: "08" is written and the inner loop moves i to hour 10.
                // Hour 10 is not last, so "-10," follows. The loop then reaches 14, writes it, and
                // adds nothing more because it is last and starts no run. The result is
                // "08-10,14".
                bool isUpperBoundExist = false;
                bool isIterationBreak = false;

                // append a current hour to the buffer here
                sb.Append(String.Format("{0:00}", hours[i]));

                // if upper bound is exist - we should use something like 12-17
                while (i + 1 < hours.Count && hours[i] + 1 == hours[i + 1])
                {
                    isUpperBoundExist = true;
                    // Moving i here skips the inside of the run, and the for loop's increment then
                    // steps past the run's end.
                    i += 1;
                }

                if (i == hours.Count - 1)
                {
                    // it is the last element of hours list - we should not add more chars
                    // after that - we should break iteration
                    isIterationBreak = true;
                }
                
                if (isUpperBoundExist)
                {
                    // for last elements we should not use "," char at the end of row
                    string format = isIterationBreak ? "-{0:00}" : "-{0:00},";
                    sb.Append(String.Format(format, hours[i]));
                }
                else
                {
                    // A lone hour gets a separating comma unless it is the last one.
                    if (!isIterationBreak)
                    {
                        sb.Append(",");
                    }
                }
            }
            
            return sb.ToString();
        }

        /// <summary>
        /// Converts week days enum to string
        /// </summary>
        /// <param name="en"></param>
        /// <returns>readable string representation of days enum</returns>
        private static string WeekdaysEnumToString(EScheduleGroupWeekDays en)
        {
            // Bit i stands for DaysOfWeek[i], from Monday at bit 0 to Sunday at bit 6.
            StringBuilder sb = new StringBuilder();

            int maxDays = 6;

            int basewidth = 2;

            string[] DaysOfWeek = new string[7] { "Mo", "Tu", "We", "Th", "Fr", "Sa", "Su" };

            List<int> days = new List<int>();

            for (int i = 0; i <= maxDays; i++)
            {
                EScheduleGroupWeekDays day = (EScheduleGroupWeekDays)((int)Math.Pow(basewidth, i));
                if ((int)(en & day) == (int)day)
                {
                    days.Add(i);
                }
            }

            // Days are joined with commas in Monday-first order, without ranges; value 21 (bits 0,
            // 2 and 4) gives "Mo,We,Fr".
            for (int i = 0; i < days.Count; i++)
            {
                sb.Append(DaysOfWeek[days[i]]);
                if (i + 1 < days.Count) sb.Append(',');
            }

            return sb.ToString();
        }               

        public static EDBResult DisableAwsMeterSchedule()
        {
            return DAL.ScheduleGroupDAL.Instance.DisableAwsMeterSchedule();
        }

        public static EDBResult DisableAzureMeterSchedule()
        {
            return DAL.ScheduleGroupDAL.Instance.DisableAzureMeterSchedule();
        }
    }
}
