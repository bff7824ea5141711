/*
 * Turns a policy's schedule text into PolicySchedule objects. It splits the text into dash-led
 * tokens, classifies each one, and applies it to the schedule being built. A level token (full,
 * incr, diff, copy, trans) closes the previous schedule and opens a new one. Starting, only, every
 * and exclude tokens set a context, and the occurrence and time tokens after them are read against
 * it. Completed schedules are validated and named, and a repeated name gets a suffix. The result
 * list, name counters, disabled flag and status all live on the instance and keep growing across
 * GetSchedules calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Selrifen.ManagedAPI;


namespace DataProtector
{
    class HpDpSchedule
    {
        /// <summary>
        /// A match starts at a dash and, because . stops at a line break, stays within one line; a
        /// line holding several dashes yields one match starting at its first dash, with trailing
        /// whitespace left outside the greedy text.
        /// </summary>
        private readonly string regExForSchedule = "-(?<Text>.+)\\s+";
        /// <summary>
        /// Never cleared, so a second GetSchedules call on the same instance returns the earlier
        /// schedules again plus the new ones.
        /// </summary>
        private List<PolicySchedule> scheduleList = new List<PolicySchedule>();
        /// <summary>
        /// Counts how many completed schedules have carried each name so CompleteSchedule can
        /// suffix repeats; keyed by name alone and shared by every call on this instance.
        /// </summary>
        private IDictionary<string, int> scheduleNamesPerPolicy = new Dictionary<string, int>();
        /// <summary>
        /// MMM is the current culture's abbreviated month name, so 5 March 2024 formats as 'Mar 5,
        /// 2024' under an English culture.
        /// </summary>
        private readonly string dateFormat = "MMM d, yyyy";
        /// <summary>
        /// Set by a 'disabled' token and never reset, so it also seeds enabledSchedule on later
        /// calls to this instance.
        /// </summary>
        private bool Disabled { get; set; }
        private bool HolidaysOn { get; set; }

        /// <summary>
        /// Accumulates warnings and recoverable errors from every helper below and is handed back
        /// through the out parameter of GetSchedules.
        /// </summary>
        private CollectionStatus collectionStatus = new CollectionStatus();
        
        // Get all schedules
        internal PolicySchedule[] GetSchedules(string policyId, string scheduleContent, out CollectionStatus outCollectionStatus, out bool enabledSchedule)
        {
            // enabledSchedule reports whether a 'disabled' token has been seen so far on this
            // instance, including in earlier calls.
            enabledSchedule = !Disabled;
            // Blank content returns null before any parsing, but the status gathered so far is
            // still handed back.
            if (string.IsNullOrWhiteSpace(scheduleContent)) 
            {
                outCollectionStatus = HpDpUtility.CopyCollectionStatus(collectionStatus);
                return null; // no schedule to process
            }

            Regex regExpForDemarkToken = new Regex(regExForSchedule);
            MatchCollection matches = regExpForDemarkToken.Matches(scheduleContent);
            
            // previousType holds the last context-setting token; occurrence and time tokens are
            // interpreted against it.
            HpDpScheduleInfoType previousType = HpDpScheduleInfoType.Unknown;
            HpDpScheduleInfoType currentType = HpDpScheduleInfoType.Unknown;
            String input;
            // Stays null until the first level token, so tokens before it only produce 'Empty
            // schedule' warnings in SetScheduleProperty.
            TempSchedule tempSchedule = null;

            for (int i = 0; i < matches.Count; i++)
            {
                input = RegExUtility.GetRegExMatch(matches, i);
                if (!string.IsNullOrEmpty(input)) 
                {
                    input = input.Trim();
                }

                // Classification depends on the context, because 'at …' and occurrence lines are
                // only recognised after every, only or exclude.
                currentType = GetScheduleType(input, previousType);
                // Occurrence and time tokens do not replace the context, so a run such as every,
                // occurrence, time resolves both the occurrence and the time against Every.
                if (currentType != HpDpScheduleInfoType.Occurence && currentType != HpDpScheduleInfoType.Time) 
                {
                    previousType = currentType;
                }

                switch (currentType) 
                {
                    case HpDpScheduleInfoType.Disable:
                        // Only schedules completed after this point get ScheduleEnabled false; one
                        // already added earlier in the loop keeps its state, while the one in
                        // progress is disabled when it completes.
                        Disabled = true;
                        enabledSchedule = false;
                        break;

                    case HpDpScheduleInfoType.Holiday:
                        HolidaysOn = true;
                        break;

                    case HpDpScheduleInfoType.Full:
                    case HpDpScheduleInfoType.Incremental:
                    case HpDpScheduleInfoType.Differential:
                    case HpDpScheduleInfoType.Copy:
                    case HpDpScheduleInfoType.Transactional:
                        // A new level token closes the schedule in progress: a valid one is added,
                        // and an invalid one is logged and counted as a recoverable error.
                        if (tempSchedule != null) 
                        {
                            if (CompleteSchedule(tempSchedule, Disabled)) 
                            {
                                scheduleList.Add(tempSchedule.Schedule);
                            } 
                            else 
                            {
                                Logger.LogError("Invalid policy schedule");
                                collectionStatus.FoundRecoverableError();
                            }
                        }
                        // The same level token also fills the new schedule's level text, ids,
                        // canonical level and retention.
                        tempSchedule = new TempSchedule(policyId);
                        SetScheduleProperty(tempSchedule, previousType, currentType, input);
                        break;
                    
                    default:
                        // Context, occurrence, time and unknown tokens update the open schedule;
                        // with none open they only add a warning.
                        SetScheduleProperty(tempSchedule, previousType, currentType, input);
                        break;
                }
            }
            
            // Closes the last schedule. Unlike in the loop, a failure here adds no recoverable
            // error, and when no level token appeared at all (null tempSchedule) nothing is
            // recorded.
            if (CompleteSchedule(tempSchedule, Disabled)) 
            {
                scheduleList.Add(tempSchedule.Schedule);
            }

            outCollectionStatus = HpDpUtility.CopyCollectionStatus(collectionStatus);
            return scheduleList.ToArray();
        }

        /// <summary>
        /// Requires a schedule with a non-empty ScheduleType; each failure adds a warning, and the
        /// caller then drops the schedule.
        /// </summary>
        private bool IsValidSchedule(PolicySchedule schedule) 
        {
            if (schedule != null) 
            {
                if (!string.IsNullOrEmpty(schedule.ScheduleType))
                {
                    return true;
                }
                else
                {
                    Logger.LogWarn(string.Format("Missing schedule type"));
                    collectionStatus.FoundWarning();
                }
            } 
            else 
            {
                Logger.LogWarn(string.Format("Empty schedule"));
                collectionStatus.FoundWarning();
            }
            return false;
        }

        /// <summary>
        /// Names the schedule from the level text plus the time, or plus the description when no
        /// time was read, e.g. 'Full at 21:00'. The first schedule keeps that bare name, the second
        /// becomes 'Full at 21:00_2' and the third '_3', counted across all calls on this instance.
        /// </summary>
        private bool CompleteSchedule(TempSchedule tempSchedule, bool disabled) 
        {
            bool valid = (tempSchedule != null && IsValidSchedule(tempSchedule.Schedule));
            if (valid) 
            {
                if (disabled) 
                {
                    tempSchedule.Schedule.ScheduleEnabled = false;
                }
                tempSchedule.Schedule.ScheduleName = string.Format("{0} {1}", tempSchedule.TypeInName, 
                    string.IsNullOrEmpty(tempSchedule.AtTime) ? tempSchedule.Schedule.Description : tempSchedule.AtTime);
                if (!scheduleNamesPerPolicy.ContainsKey(tempSchedule.Schedule.ScheduleName)) 
                {
                    scheduleNamesPerPolicy.Add(tempSchedule.Schedule.ScheduleName, 1);
                    return valid;
                }
                scheduleNamesPerPolicy[tempSchedule.Schedule.ScheduleName]+=1;
                tempSchedule.Schedule.ScheduleName = string.Format("{0}_{1}", tempSchedule.Schedule.ScheduleName, scheduleNamesPerPolicy[tempSchedule.Schedule.ScheduleName].ToString());
            }
            return valid;
        }

        /// <summary>
        /// Compares lowercased prefixes in a fixed order and returns the first hit; null or empty
        /// input is Unknown.
        /// </summary>
        private HpDpScheduleInfoType GetScheduleType(string input, HpDpScheduleInfoType previousState) 
        {
            if (!string.IsNullOrEmpty(input)) 
            {
                input = input.Trim().ToLower();

                if(input.StartsWith("disabled"))
                    return HpDpScheduleInfoType.Disable;

                if(input.StartsWith("holidays on"))
                    return HpDpScheduleInfoType.Holiday;

                if(input.StartsWith("full"))
                    return HpDpScheduleInfoType.Full;

                if(input.StartsWith("incr"))
                    return HpDpScheduleInfoType.Incremental;

                if(input.StartsWith("diff"))
                    return HpDpScheduleInfoType.Differential;

                if(input.StartsWith("copy"))
                    return HpDpScheduleInfoType.Copy;

                if(input.StartsWith("trans"))
                    return HpDpScheduleInfoType.Transactional;

                if(input.StartsWith("starting"))
                    return HpDpScheduleInfoType.Starting;

                if(input.StartsWith("only"))
                    return HpDpScheduleInfoType.Only;

                if(input.StartsWith("every"))
                    return HpDpScheduleInfoType.Every;

                if(input.StartsWith("exclude"))
                    return HpDpScheduleInfoType.Exclude;

                // Outside an every, only or exclude context, 'at' and occurrence text fall through
                // to Unknown and later draw a warning.
                if (previousState == HpDpScheduleInfoType.Every || previousState == HpDpScheduleInfoType.Only || previousState == HpDpScheduleInfoType.Exclude) 
                {
                    if(input.StartsWith("at"))
                        return HpDpScheduleInfoType.Time;
                        
                    if(IsOccurence(input))
                        return HpDpScheduleInfoType.Occurence;
                }
            }
            return HpDpScheduleInfoType.Unknown;
        }

        /// <summary>
        /// Receives the lowercased token, so any text containing day, month or year anywhere, such
        /// as '-2 months', counts as an occurrence.
        /// </summary>
        private bool IsOccurence(string line) 
        {
            if (!string.IsNullOrEmpty(line)) 
            {
                if (line.Contains("day") || line.Contains("month") || line.Contains("year")) 
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 'Full -protection 2 weeks' gives 'Full'; a dash at position 0, or no dash at all,
        /// returns the input unchanged.
        /// </summary>
        private string GetLevelFromInput(string input) 
        {
            if (!string.IsNullOrEmpty(input)) 
            {
                int dashIndex = input.IndexOf('-');
                if (dashIndex > 0) 
                {
                    input = input.Substring(0, dashIndex).Trim();
                }
            }
            return input;
        }

        /// <summary>
        /// Applies one token to the open schedule, switching on the token class and, for occurrence
        /// and time tokens, on the context. A missing schedule or empty input only adds a warning
        /// and returns.
        /// </summary>
        private void SetScheduleProperty(TempSchedule tempSchedule, HpDpScheduleInfoType previousType, HpDpScheduleInfoType currentType, string input) 
        {
            PolicySchedule schedule = null;
            if (tempSchedule != null) 
            {
                schedule = tempSchedule.Schedule;
            }
            if (schedule == null) 
            {
                Logger.LogWarn(string.Format("Empty schedule found while updating ... with type:'{0}' and vlaue:'{1}'", Enum.GetName(typeof(HpDpScheduleInfoType), currentType), input));
                collectionStatus.FoundWarning();
                return;
            }
            if (string.IsNullOrEmpty(input)) 
            {
                Logger.LogWarn(string.Format("Empty input for type:'{0}'", Enum.GetName(typeof(HpDpScheduleInfoType), currentType)));
                collectionStatus.FoundWarning();
                return;
            }

            PolicyCalendar tempCalander = null;

            switch (currentType) 
            {
                case HpDpScheduleInfoType.Full:
                case HpDpScheduleInfoType.Incremental:
                case HpDpScheduleInfoType.Differential:
                case HpDpScheduleInfoType.Copy:
                case HpDpScheduleInfoType.Transactional:
                    // The first level text set is kept; any later value is only warned about.
                    if (string.IsNullOrEmpty(tempSchedule.TypeInName)) 
                    {
                        tempSchedule.TypeInName = GetLevelFromInput(input);
                    } else 
                    {
                        Logger.LogWarn(string.Format("Schedule type set already. Previous value:'{0}', new value:'{1}'", tempSchedule.TypeInName, input));
                        collectionStatus.FoundWarning();
                    }

                    schedule.PolicyID = tempSchedule.PolicyId;
                    // Each level token gets a new random id, so ids differ between runs over the
                    // same policy text.
                    schedule.ScheduleID = Guid.NewGuid().ToString();
                    // The enum name, such as 'Full' or 'Incremental', is the lookup key for the
                    // canonical level.
                    schedule.CanonicalLevel = HpDpPluginConfig.GetInstance().GetCanonicalLevel(Enum.GetName(typeof(HpDpScheduleInfoType), currentType));

                    IDictionary<string, string> namedGroupValues;
                    uint nameCount;
                    // Retention is optional. The pattern's greedy period group takes everything up
                    // to the last whitespace, so 'Full -protection 2 weeks' gives period '2' and
                    // unit 'weeks'. A unit that does not parse as an integer stores 0, since
                    // TryParse leaves result at 0.
                    if (RegExUtility.GetNamedGroup(input, @"(.*)\s-protection\s(?<retentionPeriod>.*)\s(?<retentionUnit>.*)", out namedGroupValues, out nameCount)) 
                    {
                        if (namedGroupValues.ContainsKey("retentionUnit")) 
                        {
                            int result;
                            Int32.TryParse(namedGroupValues["retentionUnit"], out result);
                            schedule.RetentionUnits = result;
                        }
                        if (namedGroupValues.ContainsKey("retentionPeriod")) 
                        {
                            schedule.RetentionPeriod = namedGroupValues["retentionPeriod"];
                        }
                    }
                    break;

                case HpDpScheduleInfoType.Starting:
                    // A missing or unparsable date only warns, and an effective date already set
                    // is kept over a later one.
                    DateTime? effectiveDateTime = GetEffectiveDateTime(input);
                    if (!effectiveDateTime.HasValue) 
                    {
                        Logger.LogWarn(string.Format("Invalid starting date:'{0}'", input));
                        collectionStatus.FoundWarning();
                        break;
                    }
                    if (!schedule.EffectiveDate.HasValue) 
                    {
                        schedule.EffectiveDate = effectiveDateTime;
                    } else 
                    {
                        Logger.LogWarn(string.Format("Effecive date set already property. Previous value:'{0}', new value:'{1}'", schedule.EffectiveDate.Value.ToShortDateString(), input));
                        collectionStatus.FoundWarning();
                    }
                    break;

                case HpDpScheduleInfoType.Only:
                    // Stores the year for a following occurrence token; null when the text after
                    // 'only' is not a bare integer.
                    tempSchedule.Year = GetYearForOnlyPolicyType(input);
                    break;

                case HpDpScheduleInfoType.Occurence:
                    string description = null;
                    switch (previousType)
                    {
                        case HpDpScheduleInfoType.Only:
                            // Only context: the stored year is combined with the token's day and
                            // month. ScheduleType becomes 'One Time' even when no date could be
                            // built, so the schedule still passes validation.
                            DateTime? dateTimePart = GetDateForOnlyPolicyType(tempSchedule.Year, input, out description);
                            if (!dateTimePart.HasValue) 
                            {
                                Logger.LogWarn(string.Format("Cannot find schedule for type:'{0}' with interval:'{1}'. '{2}'", schedule.ScheduleType, Enum.GetName(typeof(HpDpScheduleInfoType), previousType), input));
                                collectionStatus.FoundWarning();
                            } else {
                                tempSchedule.OneTimeSchedule = dateTimePart;
                            }
                            schedule.ScheduleType = "One Time";
                            schedule.Description = description;
                            break;

                        case HpDpScheduleInfoType.Exclude:
                            // Exclude context: a complete day, month and year adds a calendar
                            // entry; otherwise no entry is added and the raw text goes into the
                            // description.
                            tempCalander = GetExcludeSchedule(input, out description);
                            if (tempCalander != null) 
                            {
                                schedule.PolicyCalendar.Add(tempCalander);
                            }
                            schedule.ScheduleType = "Exclude";
                            schedule.Description = string.Format("Exclude {0}", description);
                            break;

                        case HpDpScheduleInfoType.Every:
                            HpDpOccurenceType occType;
                            int occurenceInterval;
                            // Every context: on success the occurrence type name (Daily, Weekly or
                            // Monthly) becomes ScheduleType. Only monthly yields a calendar, held
                            // on the TempSchedule until a time token supplies hour and minute. On
                            // failure, the schedule is left unchanged.
                            if (GetScheduleForEveryType(input, out tempCalander, out description, out occType, out occurenceInterval)) {
                                if (occType == HpDpOccurenceType.Monthly) 
                                {
                                    if (tempCalander == null) 
                                    {
                                        Logger.LogWarn(string.Format("Cannot find schedule for type:'{0}' with interval:'{1}'. '{2}'", schedule.ScheduleType, Enum.GetName(typeof(HpDpScheduleInfoType), previousType), input));
                                        collectionStatus.FoundWarning();
                                    } else {
                                        tempSchedule.TempCalander = tempCalander;
                                    }
                                }
                                schedule.ScheduleType = Enum.GetName(typeof(HpDpOccurenceType), occType);
                                tempSchedule.OccurenceInterval = occurenceInterval;
                                schedule.Description = description;
                            }
                            break;
                    }
                    break;

                case HpDpScheduleInfoType.Time:
                    switch (previousType)
                    {
                        case HpDpScheduleInfoType.Only:
                        case HpDpScheduleInfoType.Every:
                            // For daily and weekly schedules no calendar entry is added here, only
                            // the AtTime used in the name.
                            DateTime? dateTimePart = GetTimeElement(input);
                            if (dateTimePart.HasValue) 
                            {
                                if (previousType == HpDpScheduleInfoType.Only) 
                                {
                                    // Needs the date stored by a preceding occurrence token;
                                    // without it FillCalendarForOnlyType returns null and nothing
                                    // is added.
                                    tempCalander = FillCalendarForOnlyType(tempSchedule.OneTimeSchedule, dateTimePart);
                                    if (tempCalander != null) 
                                    {
                                        schedule.PolicyCalendar.Add(tempCalander);
                                    }
                                } else if (previousType == HpDpScheduleInfoType.Every && tempSchedule.TempCalander != null)
                                {
                                    tempCalander = tempSchedule.TempCalander;
                                    tempCalander.Hour = dateTimePart.Value.Hour;
                                    tempCalander.Minute = dateTimePart.Value.Minute;
                                    tempCalander.Second = 0;
                                    schedule.PolicyCalendar.Add(tempCalander);
                                }
                                // D2 pads to two digits, so 9:05 gives 'at 09:05', which
                                // CompleteSchedule puts in the name.
                                tempSchedule.AtTime = string.Format("at {0}:{1}", dateTimePart.Value.Hour.ToString("D2"), dateTimePart.Value.Minute.ToString("D2"));
                            } else 
                            {
                                Logger.LogWarn(string.Format("Cannot find schedule time for type:'{0}' with interval:'{1}'", schedule.ScheduleType, Enum.GetName(typeof(HpDpScheduleInfoType), previousType)));
                                collectionStatus.FoundWarning();
                                // Clearing AtTime makes the name fall back to the description.
                                tempSchedule.AtTime = null;
                            }
                            break;

                        case HpDpScheduleInfoType.Exclude:
                            // Exclude context: the time text is appended, so 'Exclude Mar 5, 2024'
                            // and 'at 10:00' give 'Exclude Mar 5, 2024 at 10:00'.
                            schedule.ScheduleType = "Exclude";
                            schedule.Description = schedule.Description != null ? 
                                string.Format("{0} {1}", schedule.Description, input) :
                                string.Format("Exclude {0}", input);
                            break;
                    }
                    break;

                // These context markers carry no data of their own; GetSchedules has already
                // recorded them in previousType.
                case HpDpScheduleInfoType.Every:
                case HpDpScheduleInfoType.Exclude:
                    break;

                default:
                    // Reached by Unknown tokens, and each one adds a warning.
                    Logger.LogWarn(string.Format("Unknown schedule input:'{0}'", input));
                    collectionStatus.FoundWarning();
                    break;
            }
        }

        /// <summary>
        /// Returns the trimmed text after the first occurrence of prefix anywhere in input, not
        /// only at its start, or null when it is absent or either argument is empty.
        /// Case-insensitive mode lowercases only the input, so the prefix must be lowercase and the
        /// result comes back lowercased: 'Starting 1 2 2024' with 'starting' gives '1 2 2024'.
        /// </summary>
        private string StripPrefix(string input, string prefix, bool caseSensitive) 
        {
            if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(prefix))
            {
                if (!caseSensitive) 
                {
                    input = input.ToLower();
                }
                int index = input.IndexOf(prefix);
                if (index >= 0)
                {
                    return input.Substring(index + prefix.Length).Trim();
                }
            }
            return null;
        }

        /// <summary>
        /// Takes the first space-separated word after the key: in 'day 5 month mar' the key 'month'
        /// gives 'mar' and 'day' gives '5'. An empty prefix skips stripping, a missing key gives
        /// null, and a doubled space after the key gives an empty word.
        /// </summary>
        private string GetValuePart(string input, string prefix, bool caseSensitive) 
        {
            if (!string.IsNullOrEmpty(input)) 
            {
                if (!string.IsNullOrEmpty(prefix)) 
                {
                    input = StripPrefix(input, prefix, caseSensitive);
                }
                if (!string.IsNullOrEmpty(input)) 
                {
                    string[] dateParts = input.Split(' ');
                    if (dateParts != null && dateParts.Length > 0) 
                    {
                        return dateParts[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Null when the key is missing or the word after it is not an integer.
        /// </summary>
        private int? GetIntByKey(string input, string prefix, bool caseSensitive) 
        {
            int? value = null;
            input = GetValuePart(input, prefix, caseSensitive);
            if (!string.IsNullOrEmpty(input)) 
            {
                int intResult;
                if (Int32.TryParse(input, out intResult)) 
                {
                    value = intResult;
                }
            }
            return value;
        }

        /// <summary>
        /// Reads day, month and year, in that order, from the words after 'starting': 'starting 15
        /// 3 2024' gives 15 March 2024 at midnight. Fewer than three numeric words gives null, and
        /// numbers that form no real date make the DateTime constructor throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private DateTime? GetEffectiveDateTime(string input) 
        {
            DateTime? value = null;
            string prefix = "starting";
            input = StripPrefix(input, prefix, false);
            if (!string.IsNullOrEmpty(input)) 
            {
                string[] dateParts = input.Split(' ');
                int day;
                int month;
                int year;
                if (dateParts != null && dateParts.Length > 2 && 
                    Int32.TryParse(dateParts[0], out day) &&
                    Int32.TryParse(dateParts[1], out month) &&
                    Int32.TryParse(dateParts[2], out year))
                {
                    value = new DateTime(year, month, day, 0, 0, 0);
                }
            }
            return value;
        }

        /// <summary>
        /// 'only 2024' gives 2024; any extra text after the year makes the parse fail and returns
        /// null.
        /// </summary>
        private int? GetYearForOnlyPolicyType(string input) 
        {
            int? year = null;
            string prefix = "only";
            input = StripPrefix(input, prefix, false);
            int intVal;
            if (!string.IsNullOrEmpty(input) && Int32.TryParse(input, out intVal)) 
            {
                year = intVal;
            }
            return year;
        }

        /// <summary>
        /// The year must be known and both day and month must resolve, otherwise the result is null
        /// with an empty description. Year 2024, month 3, day 5 gives 'Only Mar 5, 2024' under an
        /// English culture; an impossible date such as day 31 of month 2 makes the constructor
        /// throw.
        /// </summary>
        private DateTime? GetDateForOnlyPolicyType(int? year, string input, out string description) 
        {
            description = string.Empty;
            DateTime? value = null;
            if (!string.IsNullOrEmpty(input) && year.HasValue) 
            {
                int? day = GetIntByKey(input, "day", false);
                int? month = HpDpPluginConfig.GetInstance().GetMonthNumericValueByName(GetValuePart(input, "month", false));
                if (day.HasValue && month.HasValue) 
                {
                    value = new DateTime(year.Value, month.Value, day.Value);
                    description = string.Format("Only {0}", value.Value.ToString(dateFormat));
                }
            }
            return value;
        }

        /// <summary>
        /// Builds a calendar entry with Enabled false for a complete date, described as e.g. 'Mar
        /// 5, 2024'. When any part is missing it returns null and the description is the raw input.
        /// </summary>
        private PolicyCalendar GetExcludeSchedule(string input, out string description) 
        {
            description = string.Empty;
            PolicyCalendar result = null;
            if (!string.IsNullOrEmpty(input)) 
            {
                int? day = GetIntByKey(input, "day", false);
                int? month = HpDpPluginConfig.GetInstance().GetMonthNumericValueByName(GetValuePart(input, "month", false));
                int? year = GetIntByKey(input, "year", false);
                if (day.HasValue && month.HasValue && year.HasValue) 
                {
                    result = new PolicyCalendar();
                    result.Enabled = false;
                    result.Day = day.Value;
                    result.Month = month.Value;
                    result.Year = year.Value;
                    DateTime? dt = new DateTime(year.Value, month.Value, day.Value);
                    description = dt.Value.ToString(dateFormat);
                } else 
                {
                    description = input;
                }
            }
            return result;
        }


        /// <summary>
        /// Parses the interval between the two positions. A reversed range fails, and an empty
        /// range or empty input means 1. For '-2 months' with start 1 and end 3 the text '2 '
        /// parses to 2, because Int32.TryParse accepts surrounding whitespace; a failed parse
        /// returns false and leaves number at 0.
        /// </summary>
        private bool GetOccurenceInterval(string input, int startPositionOfNumber, int endPositionOfNumber, out int number) 
        {
            number = 1;
            if (endPositionOfNumber < startPositionOfNumber) 
            {
                return false;
            }
            if (string.IsNullOrEmpty(input) || startPositionOfNumber == endPositionOfNumber) 
            {
                return true;
            }
            return 
                (!string.IsNullOrEmpty(input) && 
                endPositionOfNumber > startPositionOfNumber && 
                Int32.TryParse(input.Substring(startPositionOfNumber, endPositionOfNumber - startPositionOfNumber), out number));
        }

        /// <summary>
        /// Needs 'month' preceded by a dash, and reads the interval between the last such dash and
        /// 'month': '-month' gives 1 and '-3 months' gives 3, while 'month' without a dash only
        /// warns and returns false.
        /// </summary>
        private bool IsMonthly(string input, out int occurenceInterval) 
        {
            occurenceInterval = 1;
            if (!string.IsNullOrEmpty(input)) 
            {
                input = input.ToLower();
                int monthIndex = input.IndexOf("month");
                if (monthIndex >= 0) 
                {
                    string beforeMonth = input.Substring(0, monthIndex);
                    int dashIndex = beforeMonth.LastIndexOf('-');
                    if (dashIndex < 0) 
                    {
                        Logger.LogWarn(string.Format("Unexpected format for monthly schedule:'{0}", input));
                        collectionStatus.FoundWarning();
                    } else 
                    {
                        dashIndex+=1;
                        if (GetOccurenceInterval(beforeMonth, dashIndex, monthIndex, out occurenceInterval))
                        {
                            return true;
                        } else 
                        {
                            Logger.LogWarn(string.Format("Missing occurence interval:'{0}'", input));
                            collectionStatus.FoundWarning();
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for lowercase weekday abbreviations anywhere in the text. 'month' also matches
        /// 'mon', and GetScheduleForEveryType tries monthly before weekly.
        /// </summary>
        private bool ContainDayOfWeek(string input) 
        {
            if (!string.IsNullOrEmpty(input)) {
                if (input.IndexOf("mon") >= 0 || 
                    input.IndexOf("tue") >= 0 || 
                    input.IndexOf("wed") >= 0 ||
                    input.IndexOf("thu") >= 0 ||
                    input.IndexOf("fri") >= 0 ||
                    input.IndexOf("sat") >= 0 ||
                    input.IndexOf("sun") >= 0)
                { 
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Splits at the first 'day': a weekday name must follow it, and the interval is read
        /// between the first dash (or the start) and 'day'. For '-2 day Mon' dayOfWeek is ' Mon' in
        /// its original case and the interval is 2.
        /// </summary>
        private bool IsWeekly(string input, out int occurenceInterval, out string dayOfWeek) 
        {
            occurenceInterval = 1;
            dayOfWeek = null;
            string search = "day";
            if (!string.IsNullOrEmpty(input)) 
            {
                string lowerInput = input.ToLower();
                int dayIndex = lowerInput.IndexOf(search);
                if (dayIndex >= 0) 
                {
                    string dayOfWeekStr = lowerInput.Substring(dayIndex + search.Length );
                    if (ContainDayOfWeek(dayOfWeekStr)) 
                    {
                        dayOfWeek = input.Substring(dayIndex + search.Length );
                        string surePart = lowerInput.Substring(0, dayIndex);
                        int startIndex = surePart.IndexOf('-');
                        if (startIndex >= 0) 
                        {
                            startIndex+=1;
                        } else 
                        {
                            startIndex = 0;
                        }
                        if (GetOccurenceInterval(surePart, startIndex, dayIndex, out occurenceInterval))
                        {
                            return true;
                        } else 
                        {
                            Logger.LogWarn(string.Format("Missing occurence interval:'{0}'", input));
                            collectionStatus.FoundWarning();
                        }
                    } 
                }
            }
            return false;
        }

        /// <summary>
        /// Any text containing 'day' qualifies: '-3 day' gives 3 and '-day' gives 1. With no dash,
        /// the whole text before 'day' is parsed, so a leading word such as 'x day' fails with a
        /// warning.
        /// </summary>
        private bool IsDaily(string input, out int occurenceInterval) 
        {
            occurenceInterval = 1;
            if (!string.IsNullOrEmpty(input)) 
            {
                input = input.ToLower();
                int index = input.IndexOf("day");
                if (index >= 0) 
                {
                    string beforeDay = input.Substring(0, index);
                    int dashIndex = beforeDay.IndexOf('-');
                    if (dashIndex >= 0) 
                    {
                        dashIndex+=1;
                    } else 
                    {
                        dashIndex = 0;
                    }
                    if (GetOccurenceInterval(beforeDay, dashIndex, index, out occurenceInterval))
                    {
                        return true;
                    } else 
                    {
                        Logger.LogWarn(string.Format("Missing occurence interval:'{0}'", input));
                        collectionStatus.FoundWarning();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tries monthly, then weekly, then daily; weekly and monthly text also contains 'day', so
        /// IsDaily alone would accept both. When a check returns false, its warnings stay recorded
        /// and the next check runs. A monthly match without a day number warns and stops there.
        /// </summary>
        private bool GetScheduleForEveryType(string input, out PolicyCalendar policyCalendar, out string description, out HpDpOccurenceType occurenceType, out int occurenceInterval) 
        {
            description = string.Empty;
            policyCalendar = null;
            occurenceInterval = 1;
            occurenceType = HpDpOccurenceType.Daily;
            bool result = false;
            if (!string.IsNullOrEmpty(input)) 
            {
                if (IsMonthly(input, out occurenceInterval)) 
                {
                    occurenceType = HpDpOccurenceType.Monthly;
                    int? day = GetIntByKey(input, "day", false);
                    if (day.HasValue) 
                    {
                        result = true;
                        policyCalendar = new PolicyCalendar();
                        policyCalendar.DayOfMonth = day.Value;
                        // Interval 1 with day 15 gives 'Every month on day 15'; interval 3 gives
                        // 'Every 3 months on day 15'.
                        description = string.Format("Every {0}month{1}{2}", 
                            occurenceInterval > 1 ? string.Format("{0} ", occurenceInterval.ToString()) : string.Empty,
                            occurenceInterval > 1 ? "s" : string.Empty,
                            string.Format(" on day {0}", day.Value.ToString()));
                    } else 
                    {
                        Logger.LogWarn(string.Format("Missing day of month:'{0}", input));
                        collectionStatus.FoundWarning();
                    }

                } else if (IsWeekly(input, out occurenceInterval, out string dayOfWeek)) {
                    if (!string.IsNullOrEmpty(dayOfWeek))
                    {
                        result = true;
                        occurenceType = HpDpOccurenceType.Weekly;
                        // '-2 day Mon' gives 'Every 2 weeks on Mon'; interval 1 gives 'Every week
                        // on Mon'.
                        description = string.Format("Every {0}week{1}{2}", 
                            occurenceInterval > 1 ? string.Format("{0} ", occurenceInterval.ToString()) : string.Empty,
                            occurenceInterval > 1 ? "s" : string.Empty,
                            string.Format(" on {0}", dayOfWeek.Trim()));
                    } else 
                    {
                        Logger.LogWarn(string.Format("Missing day of week:'{0}'", input));
                        collectionStatus.FoundWarning();
                    }

                } else if (IsDaily(input, out occurenceInterval)) {
                    result = true;
                    occurenceType = HpDpOccurenceType.Daily;
                    // Interval 1 gives 'Every day', and interval 2 gives 'Every 2 days'.
                    description = string.Format("Every {0}day{1}", 
                        occurenceInterval > 1 ? string.Format("{0} ", occurenceInterval.ToString()) : string.Empty,
                        occurenceInterval > 1 ? "s" : string.Empty);
                } else 
                {
                    Logger.LogWarn(string.Format("Unexpected schedule format:'{0}'", input));
                    collectionStatus.FoundWarning();
                }
            }
            return result;
        }

        /// <summary>
        /// 'at 21:30' gives 21:30 on today's date, and callers use only the hour and minute.
        /// Non-numeric parts give null, while an hour above 23 or a minute above 59 makes the
        /// constructor throw.
        /// </summary>
        private DateTime? GetTimeElement(string input) 
        {
            DateTime? value = null;
            input = StripPrefix(input, "at", false);
            if (!string.IsNullOrEmpty(input)) 
            {
                string[] dateParts = input.Split(':');
                int hour;
                int minutes;
                if (dateParts != null && dateParts.Length > 1 && 
                    Int32.TryParse(dateParts[0], out hour) &&
                    Int32.TryParse(dateParts[1], out minutes))
                {
                    value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hour, minutes, 0);
                }
            }
            return value;
        }

        /// <summary>
        /// Merges the date of the first value and the time of the second into a one-time calendar
        /// entry with seconds 0; null when either part is missing.
        /// </summary>
        private PolicyCalendar FillCalendarForOnlyType(DateTime? datePart, DateTime? timePart) 
        {
            PolicyCalendar result = null;
            if (datePart.HasValue && timePart.HasValue) 
            {
                result = new PolicyCalendar();
                result.IsOneTime = true;
                result.Year = datePart.Value.Year;
                result.Month = datePart.Value.Month;
                result.Day = datePart.Value.Day;
                result.Hour = timePart.Value.Hour;
                result.Minute = timePart.Value.Minute;
                result.Second = 0;
            }
            return result;
        }
    }
}
