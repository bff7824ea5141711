/*
 * Builds readable UTC start text for a backup schedule from (modifier, startOn) pairs.
 * AvamarPolicyScheduleOption takes its type from a type string when it is created. If that type is
 * Undefined, the first modifier passed to AddStartSchedule decides it. Each pair then goes to a
 * daily, weekly or monthly builder that is created lazily, and GetStartOn renders the text from
 * that builder. Daily and weekly builders gather several hours or days under one modifier, while
 * the monthly builder keeps only its first entry. AvamarPolicySchedule wraps a PolicySchedule and
 * turns null into null.
 */
namespace Avamar
{
    using Selrifen.ManagedAPI;
    using System;
    using System.Collections.Generic;
    public enum AvamarScheduleType
    {
        Undefined,
        Daily,
        Weekly,
        Monthly,
        OnDemand
    }

    /// <summary>
    /// Keeps one modifier and one startOn value as given. Empty values are only logged, so they
    /// show as blanks in the output text.
    /// </summary>
    public class AvamarMonthlySchedule
    {
        private string Modifier { get; set; }
        private string StartOn { get; set; }

        public AvamarMonthlySchedule(string modifier, string startOn)
        {
            Modifier = modifier;
            StartOn = startOn;

            if (string.IsNullOrEmpty(Modifier))
                Logger.LogWarn("Empty schedule modifier");
            if (string.IsNullOrEmpty(StartOn))
                Logger.LogWarn("Empty schedule start on");
        }

        public string GetMonthlySchedule()
        {
            // For example, ("first", "Monday") gives "UTC on first Monday of every month".
            return string.Format("UTC on {0} {1} of every month", Modifier, StartOn);
        }
    }

    public class AvamarWeeklySchedule
    {
        /// <summary>
        /// Gives short labels for output. Index 0 is Sunday, and Thursday is written "Thur" rather
        /// than a three-letter form.
        /// </summary>
        static readonly IDictionary<int, string> dayOfWeekIndexToName;
        /// <summary>
        /// Holds only full, lower-case day names. Input is lower-cased before lookup, but
        /// abbreviations such as "mon" are not found.
        /// </summary>
        static readonly IDictionary<string, int> dayOfWeekNameToIndex;

        static AvamarWeeklySchedule()
        {
            dayOfWeekIndexToName = new Dictionary<int, string>();
            dayOfWeekNameToIndex = new Dictionary<string, int>();

            dayOfWeekIndexToName.Add(0, "Sun");
            dayOfWeekIndexToName.Add(1, "Mon");
            dayOfWeekIndexToName.Add(2, "Tue");
            dayOfWeekIndexToName.Add(3, "Wed");
            dayOfWeekIndexToName.Add(4, "Thur");
            dayOfWeekIndexToName.Add(5, "Fri");
            dayOfWeekIndexToName.Add(6, "Sat");

            dayOfWeekNameToIndex.Add("sunday", 0);
            dayOfWeekNameToIndex.Add("monday", 1);
            dayOfWeekNameToIndex.Add("tuesday", 2);
            dayOfWeekNameToIndex.Add("wednesday", 3);
            dayOfWeekNameToIndex.Add("thursday", 4);
            dayOfWeekNameToIndex.Add("friday", 5);
            dayOfWeekNameToIndex.Add("saturday", 6);
        }

        private string Modifier { get; set; }
        /// <summary>
        /// One flag per day, with 0 for Sunday through 6 for Saturday. Setting a day twice has no
        /// further effect.
        /// </summary>
        private bool[] startDayOfWeek = new bool[7];

        /// <summary>
        /// An unknown or empty startAt simply leaves no day flagged. A constructor cannot report
        /// failure, so the caller is not told.
        /// </summary>
        public AvamarWeeklySchedule(string modifier, string startAt)
        {
            Modifier = modifier;
            AddDayOfWeek(startAt);

            if (string.IsNullOrEmpty(Modifier))
                Logger.LogWarn("Empty schedule modifier");
        }
        /// <summary>
        /// An empty stored modifier is filled from the first non-empty modifier that arrives. After
        /// that, a later modifier must match it ignoring case, or the call returns false and no day
        /// is recorded. If both modifiers are empty, a warning is logged and the day is still
        /// added.
        /// </summary>
        public bool AddWeeklySchedule(string modifier, string startAt)
        {
            if (string.IsNullOrEmpty(Modifier))
            {
                if (string.IsNullOrEmpty(modifier))
                {
                    Logger.LogWarn("Empty schedule modifier");
                }
                else
                {
                    Modifier = modifier;
                }
            }
            else if (string.Compare(Modifier, modifier, true) != 0)
            {
                Logger.LogDomError("Weekly schedule modifier does not match:'{0}' != '{1}'", Modifier, modifier);
                return false;
            }
            return AddDayOfWeek(startAt);
        }

        /// <summary>
        /// Output is always in Sunday-first order, whatever order the days were added in. For
        /// example, adding Friday and then Monday gives "Mon, Fri".
        /// </summary>
        private string GetDaysOfWeekStart()
        {
            var startOnAllDaysOfWeek = new System.Text.StringBuilder();
            for (int dayIndex = 0; dayIndex < startDayOfWeek.Length; dayIndex++)
            {
                if (startDayOfWeek[dayIndex])
                {
                    if (startOnAllDaysOfWeek.Length > 0)
                    {
                        startOnAllDaysOfWeek.Append(", ");
                    }
                    startOnAllDaysOfWeek.Append(dayOfWeekIndexToName[dayIndex]);
                }
            }
            return startOnAllDaysOfWeek.ToString();
        }

        /// <summary>
        /// Returns true only when the lower-cased full day name is in the table. The index range
        /// check holds for every value in the table.
        /// </summary>
        private bool AddDayOfWeek(string startOn)
        {
            bool ret = false;
            int dayOfWeekIndex = -1;
            if (string.IsNullOrEmpty(startOn))
            {
                Logger.LogWarn("Cannot add empty start on day of week");
            }
            else
            {
                startOn = startOn.ToLower();
                if(dayOfWeekNameToIndex.ContainsKey(startOn))
                {
                    dayOfWeekIndex = dayOfWeekNameToIndex[startOn];
                    if (dayOfWeekIndex >= 0 && dayOfWeekIndex < startDayOfWeek.Length)
                    {
                        startDayOfWeek[dayOfWeekIndex] = true;
                        ret = true;
                    }
                }
            }
            return ret;
        }

        public string GetWeeklySchedule()
        {
            // For example, modifier "every" with Monday and Friday gives "UTC on every days of
            // week: Mon, Fri".
            return string.Format("UTC on {0} days of week: {1}", Modifier, GetDaysOfWeekStart());
        }
    }
    public class AvamarDailySchedule
    {
        private string Modifier { get; set; }
        /// <summary>
        /// One flag per hour of the day, 0 through 23, so a repeated hour is stored once.
        /// </summary>
        private bool[] startHourOfDay = new bool[24];

        public AvamarDailySchedule(string modifier, string startOn)
        {
            Modifier = modifier;
            AddHourOfDay(startOn);

            if (string.IsNullOrEmpty(Modifier))
                Logger.LogWarn("Empty schedule modifier");
        }

        /// <summary>
        /// Uses the same modifier rule as AddWeeklySchedule: fill an empty modifier, otherwise a
        /// case-insensitive mismatch returns false and the hour is not recorded.
        /// </summary>
        public bool AddDailySchedule(string modifier, string startOn)
        {
            if (string.IsNullOrEmpty(Modifier))
            {
                if (string.IsNullOrEmpty(modifier))
                {
                    Logger.LogWarn("Empty schedule modifier");
                }
                else
                {
                   Modifier = modifier;
                }
            }
            else if (string.Compare(Modifier, modifier, true) != 0)
            {
               Logger.LogDomError("Daily schedule modifier does not match:'{0}' != '{1}'", Modifier, modifier);
                return false;
            }
            return AddHourOfDay(startOn);
        }

        /// <summary>
        /// The base of the 12-hour clock, used both as the divisor and as the AM/PM cutoff.
        /// </summary>
        static int hour12 = 12;
        private string GetHoursOfWeekStart()
        {
            var startHour = new System.Text.StringBuilder();
            // Lists hours in ascending order from 0, whatever order they were added in.
            for (int hour = 0; hour < startHourOfDay.Length; hour++)
            {
                if (startHourOfDay[hour])
                {
                    if (startHour.Length > 0)
                    {
                        startHour.Append(", ");
                    }
                    // Worked values: hour 0 gives 0 % 12 = 0 and prints "12 AM". Hour 12 prints
                    // "12 PM". Hour 13 gives 1 and prints "1 PM".
                    int hourOfDay = hour % hour12;
                    if (hourOfDay == 0)
                    {
                        startHour.Append(hour12.ToString());
                    }
                    else
                    {
                        startHour.Append(hourOfDay.ToString());
                    }
                    if (hour < hour12)
                    {
                        startHour.Append(" AM");
                    }
                    else
                    {
                        startHour.Append(" PM");
                    }
                }
            }
            return startHour.ToString();
        }

        private bool AddHourOfDay(string startOn)
        {
            bool ret = false;
            int startsOnHour;
            // A null or non-numeric startOn fails the parse and is logged. A number outside 0 to
            // 23, such as "24", is rejected with false and no log entry.
            if (!int.TryParse(startOn, out startsOnHour))
            {
                Logger.LogWarn("Not valid value({0}) for hour of day", startOn);
            }
            else if (startsOnHour >= 0 && startsOnHour < startHourOfDay.Length)
            {
                startHourOfDay[startsOnHour] = true;
                ret = true;
            }
            return ret;
        }
        public string GetDailySchedule()
        {
            // For example, modifier "hour" with hours 0 and 13 gives "UTC on hour of day: '12 AM,
            // 1 PM'".
            return string.Format("UTC on {0} of day: '{1}'", Modifier, GetHoursOfWeekStart());
        }
    }
    public class AvamarPolicyScheduleOption
    {
        /// <summary>
        /// Set from the type string at creation. AddStartSchedule may replace it only while it is
        /// still Undefined.
        /// </summary>
        public AvamarScheduleType ScheduleType { get; private set; }
        public string StartTime { get; set; }
        public string Duration { get; set; }

        private AvamarDailySchedule dailySchedule;
        private AvamarWeeklySchedule weeklySchedule;
        private AvamarMonthlySchedule monthlySchedule;

        /// <summary>
        /// Maps the first-seen start modifier to a schedule type when the type string gave none.
        /// The ordinal words and "day" all mean Monthly, and the empty string means OnDemand.
        /// </summary>
        static IDictionary<string, AvamarScheduleType> modifierToScheduleType;
        /// <summary>
        /// Lower-case type names, where "adhoc" maps to OnDemand.
        /// </summary>
        static IDictionary<string, AvamarScheduleType> typeStringToScheduleType;

        static AvamarPolicyScheduleOption()
        {
            modifierToScheduleType = new Dictionary<string, AvamarScheduleType>();
            typeStringToScheduleType = new Dictionary<string, AvamarScheduleType>();
            modifierToScheduleType.Add("hour", AvamarScheduleType.Daily);
            modifierToScheduleType.Add("every", AvamarScheduleType.Weekly);
            modifierToScheduleType.Add("day", AvamarScheduleType.Monthly);
            modifierToScheduleType.Add("first", AvamarScheduleType.Monthly);
            modifierToScheduleType.Add("second", AvamarScheduleType.Monthly);
            modifierToScheduleType.Add("third", AvamarScheduleType.Monthly);
            modifierToScheduleType.Add("fourth", AvamarScheduleType.Monthly);
            modifierToScheduleType.Add("last", AvamarScheduleType.Monthly);
            modifierToScheduleType.Add(string.Empty, AvamarScheduleType.OnDemand);

            typeStringToScheduleType.Add("daily", AvamarScheduleType.Daily);
            typeStringToScheduleType.Add("weekly", AvamarScheduleType.Weekly);
            typeStringToScheduleType.Add("monthly", AvamarScheduleType.Monthly);
            typeStringToScheduleType.Add("adhoc", AvamarScheduleType.OnDemand);
        }

        /// <summary>
        /// An empty type string is logged as an error, but an instance is still returned with type
        /// Undefined. Its type is then decided by the first AddStartSchedule call.
        /// </summary>
        public static AvamarPolicyScheduleOption GetInstance(string scheduleType)
        {
            if(string.IsNullOrWhiteSpace(scheduleType))
            {
                Logger.LogError("Empty schedule type for schedule option get instance");
            }
            return new AvamarPolicyScheduleOption(scheduleType);
        }

        private AvamarPolicyScheduleOption(string scheduleTypeString)
        {
            ScheduleType = GetScheduleTypeByString(scheduleTypeString);
        }

        /// <summary>
        /// Matches case-insensitively, so "Weekly" gives Weekly. Empty or unknown strings give
        /// Undefined.
        /// </summary>
        private AvamarScheduleType GetScheduleTypeByString(string scheduleTypeString)
        {
            if (string.IsNullOrEmpty(scheduleTypeString))
            {
                Logger.LogWarn("Empty schedule type");
            }
            else
            {
                scheduleTypeString = scheduleTypeString.ToLower();
                if (typeStringToScheduleType.ContainsKey(scheduleTypeString))
                {
                    return typeStringToScheduleType[scheduleTypeString];
                }
            }
            return AvamarScheduleType.Undefined;
        }

        private AvamarScheduleType GetScheduleTypeByStartOnModifier(string modifier)
        {
            // A null modifier becomes the empty string, which maps to OnDemand. For example,
            // "Second" lower-cases to "second" and gives Monthly, while "hourly" is unknown and
            // gives Undefined.
            if(string.IsNullOrEmpty(modifier))
            {
                modifier = string.Empty;
            }
            modifier = modifier.ToLower();

            if(modifierToScheduleType.ContainsKey(modifier))
            {
                return modifierToScheduleType[modifier];
            }
            return AvamarScheduleType.Undefined;
        }


        public bool AddStartSchedule(string modifier, string startOn)
        {
            bool ret = false;
            // The type is fixed by the first call only. If the first modifier is "every", the type
            // becomes Weekly, and a later "hour" pair goes to the weekly builder, fails its
            // modifier match and returns false.
            if(ScheduleType == AvamarScheduleType.Undefined)
            {
                ScheduleType = GetScheduleTypeByStartOnModifier(modifier);
            }

            switch (ScheduleType)
            {
                case AvamarScheduleType.Daily:
                {
                    // The first pair creates the builder and returns true even when startOn was
                    // invalid, because the constructor cannot report failure. Later pairs return
                    // the builder's own add result.
                    if (dailySchedule == null)
                    {
                        dailySchedule = new AvamarDailySchedule(modifier, startOn);
                        if (dailySchedule != null)
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = dailySchedule.AddDailySchedule(modifier, startOn);
                    }
                }
                break;
                case AvamarScheduleType.Weekly:
                {
                    if (weeklySchedule == null)
                    {
                        weeklySchedule = new AvamarWeeklySchedule(modifier, startOn);
                        if (weeklySchedule != null)
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = weeklySchedule.AddWeeklySchedule(modifier, startOn);
                    }
                }
                break;
                case AvamarScheduleType.Monthly:
                {
                    if (monthlySchedule == null)
                    {
                        monthlySchedule = new AvamarMonthlySchedule(modifier, startOn);
                        if (monthlySchedule != null)
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        // Only the first monthly pair is kept. Each extra pair is logged and
                        // returns false.
                        Logger.LogDomError("More than 1 monthly schedule found. Skipping extra schedules modifier:'{0}', startOn:'{1}'", modifier, startOn);
                    }
                }
                break;
                case AvamarScheduleType.OnDemand:
                {
                    // OnDemand schedules record nothing and return false.
                    Logger.LogInfo("skipping modifier:'{0}', startOn:'{1}' for on demand schedule", modifier, startOn);
                }
                break;
                case AvamarScheduleType.Undefined:
                default:
                {
                    Logger.LogError("skipping modifier:'{0}', startOn:'{1}' for undefined schedule", modifier, startOn);
                }
                break;
            }
            return ret;
        }

        public string GetStartOn()
        {
            // OnDemand has no case of its own here, so it falls to the default branch, which logs
            // the undefined-type warning and returns an empty string.
            switch (ScheduleType)
            {
                case AvamarScheduleType.Daily:
                    {
                        if (dailySchedule == null)
                        {
                            Logger.LogWarn("Start on hour of day not found");
                            return string.Empty;
                        }
                        return dailySchedule.GetDailySchedule();
                    }
                case AvamarScheduleType.Weekly:
                    {
                        if (weeklySchedule == null)
                        {
                            Logger.LogWarn("Start on day of week not found");
                            return string.Empty;
                        }
                        return weeklySchedule.GetWeeklySchedule();
                    }
                case AvamarScheduleType.Monthly:
                    {
                        if (monthlySchedule == null)
                        {
                            Logger.LogWarn("Start on day of month not found");
                            return string.Empty;
                        }
                        return monthlySchedule.GetMonthlySchedule();
                    }
                case AvamarScheduleType.Undefined:
                default:
                    {
                        Logger.LogWarn("Schedule type undefined. Schedule start not found");
                        return string.Empty;
                    }
            }
        }
    }

    /// <summary>
    /// Wraps a PolicySchedule in an object that can only be built through GetInstance.
    /// </summary>
    public class AvamarPolicySchedule
    {
        public PolicySchedule PolicySchedule { get; private set; }

        private AvamarPolicySchedule(PolicySchedule policySchedule)
        {
            PolicySchedule = policySchedule;
        }

        /// <summary>
        /// Returns null for a null PolicySchedule, so callers must check the result before using
        /// it.
        /// </summary>
        public static AvamarPolicySchedule GetInstance(PolicySchedule policySchedule)
        {
            if(policySchedule == null)
            {
                return null;
            }
            return new AvamarPolicySchedule(policySchedule);
        }
    }
}
