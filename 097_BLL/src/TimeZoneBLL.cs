namespace BLL
{
    using Selrifen.Reporting;
    using DAL;
    using Entities;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Business-layer entry point for time zone lookups and conversions used by backup reports; all
    /// members are static and delegate storage access to TimeZoneDAL and MaxBiasDAL.
    /// </summary>
    public class TimeZoneBLL
    {
        #region const
        /// <summary>
        /// Fallback zone id used whenever no "HtmlReportTimeZone" setting is configured or no
        /// "TimeZone" criterion is supplied.
        /// </summary>
        public const int GMTTimeZoneId = 76;
        private const int local = 0;
        #endregion

        #region public methods

        /// <summary>
        /// Get logical time zones list
        /// </summary>
        /// <param name="getLogicalTimeZones">true to get logical time zones</param>
        /// <returns></returns>
        public static List<Entities.TimeZone> GetTimeZoneList(bool getLogicalTimeZones)
        {
            // Id 200 is always removed; id 0 stands for the user default zone and is kept only
            // when logical zones are requested.
            List<Entities.TimeZone> list = TimeZoneDAL.Instance.GetTimeZoneList();
            if (getLogicalTimeZones)
            {
                list.RemoveAll(delegate(Entities.TimeZone zone) { return zone.Id == 200; });
            }
            else
            {
                list.RemoveAll(delegate(Entities.TimeZone zone) { return zone.Id == 0 || zone.Id == 200; });
            }

            return list;
        }

        /// <summary>
        /// Gets the time zone list.
        /// </summary>
        /// <returns></returns>
        public static List<Entities.TimeZone> GetTimeZoneList()
        {
            List<Entities.TimeZone> list = TimeZoneDAL.Instance.GetTimeZoneList();
            return list;
        }

        /// <summary>
        /// Gets the time zone information by id.
        /// </summary>
        /// <param name="timezoneId">The timezone id.</param>
        /// <returns>time zone information</returns>
        public static TimeZoneInfo GetTimeZoneInfoById(int timezoneId)
        {
            // Id 0 is resolved through the "HtmlReportTimeZone" setting, so the result follows the
            // configured default rather than a stored row.
            if (timezoneId == 0)
            {
                //user default timezone
                timezoneId = TimeZoneBLL.GetDefaultTimeZoneId();
            }

            // Negative ids, or a configured default that is not positive, return null instead of
            // querying storage.
            if (timezoneId > 0)
                return TimeZoneDAL.Instance.GetTimeZoneInfoById(timezoneId);

            return null;
        }

        public static TimeZoneInfo GetTimeZoneInfoByTimeZone(Entities.TimeZone tz)
        {
            // Same id 0 rule as GetTimeZoneInfoById, but the default is looked up by id because tz
            // carries no usable zone data. A null tz throws here.
            if (tz.Id == 0)
            {
                //user default timezone
                return TimeZoneDAL.Instance.GetTimeZoneInfoById(TimeZoneBLL.GetDefaultTimeZoneId());
            }

            if (tz.Id > 0)
                return TimeZoneDAL.Instance.GetTimeZoneInfoByTimeZone(tz);

            return null;
        }

        /// <summary>
        /// Gets the time zone by id.
        /// </summary>
        /// <param name="timezoneId">The timezone id.</param>
        public static Entities.TimeZone GetTimeZoneById(int timezoneId)
        {
            return TimeZoneDAL.Instance.GetTimeZoneById(timezoneId);
        }

        /// <summary>
        /// Gets the time zone by name.
        /// </summary>
        /// <param name="timezoneName">The timezone name.</param>
        public static Entities.TimeZone GetTimeZoneByName(string timezoneName)
        {
            return TimeZoneDAL.Instance.GetTimeZoneByName(timezoneName);
        }

        /// <summary>
        /// Gets the time zone by client.
        /// </summary>
        /// <param name="client_id">The client_id.</param>
        public static Entities.TimeZone GetTimeZoneByClientId(int client_id)
        {
            return TimeZoneDAL.Instance.GetTimeZoneByClientId(client_id);
        }

        /// <summary>
        /// Gets the time zone by server.
        /// </summary>
        /// <param name="serverId">The server id.</param>
        public static Entities.TimeZone GetTimeZoneByServerId(int serverId)
        {
            return TimeZoneDAL.Instance.GetTimeZoneByServerId(serverId);
        }

        /// <summary>
        /// Gets the time zone by server IDS.
        /// </summary>
        /// <param name="serverIds">The server ids.</param>
        public static List<Entities.TimeZone> GetTimeZoneByServerIds(bool isNegated = false, params int[] serverIds)
        {
            return TimeZoneDAL.Instance.GetTimeZoneByServerIds(isNegated, serverIds);
        }

        /// <summary>
        /// Reads the setting uncached so a changed default takes effect at once. A non-numeric
        /// value makes int.Parse throw; an empty one yields GMTTimeZoneId.
        /// </summary>
        public static int GetDefaultTimeZoneId()
        {
            string defTimeZone = ConfigParamBLL.GetConfigParam("HtmlReportTimeZone", false); //do not use cache
            return (string.IsNullOrEmpty(defTimeZone)) ? GMTTimeZoneId : int.Parse(defTimeZone);
        }

        /// <summary>
        /// With a null or empty assetIds array no "Assets" criterion is added, so the query runs
        /// with empty criteria.
        /// </summary>
        public static Dictionary<int, Entities.TimeZone> GetServerTimezonesByAssetIds(int[] assetIds)
        {
            Dictionary<string, QueryCriteriaItem> criteria = new Dictionary<string, QueryCriteriaItem>();
            if(assetIds != null && assetIds.Length > 0)
            {
                QueryCriteriaItem criteriaItem = new QueryCriteriaItem();
                criteriaItem.Values.AddRange(assetIds.Cast<object>());
                criteria.Add("Assets", criteriaItem);
            }
            return TimeZoneDAL.Instance.GetServerTimezonesByAssetIds(criteria);
        }

        /// <summary>
        /// Gets the max timezone bias.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns></returns>
        public static Entities.MaxTimezoneBias GetMaxTimezoneBias(Dictionary<string,QueryCriteriaItem> criteria)
        {
            return MaxBiasDAL.Instance.GetMaxTimezoneBias(criteria);
        }

        /// <summary>
        /// Gets the max server timezone offsets.
        /// </summary>
        /// <param name="criteria">The criteria.</param>
        /// <returns></returns>
        public static Entities.MaxTimezoneOffset GetMaxServerTimezoneOffsets(Dictionary<string, QueryCriteriaItem> criteria)
        {
            Entities.MaxTimezoneOffset maxOffset = new MaxTimezoneOffset();

            Entities.MaxTimezoneBias maxBias = GetMaxTimezoneBias(criteria);

            // A single zone is reported only when the largest and smallest bias are equal, e.g. 60
            // and 60; then both offsets are the same value.
            maxOffset.SingleTimezone = maxBias.MaxBias == maxBias.MinBias;
            maxOffset.MaxEasternOffset = maxBias.MaxBias;
            maxOffset.MaxWesternOffset = maxBias.MinBias;

            return maxOffset;
        }

        /// <summary>
        /// Splits a year into UTC periods with their offset in minutes. Without a daylight rule for
        /// the year one period covers the whole year; otherwise three periods (standard, daylight,
        /// standard), or two when daylight runs over New Year.
        /// </summary>
        public static List<TimeZoneOffsetItem> GetTransitionBoundaries(int year, TimeZoneInfo timeZone)
        {
            if (timeZone == null)
            {
                throw new ArgumentNullException("timeZone");
            }
            TimeZoneInfo.AdjustmentRule[] rules = timeZone.GetAdjustmentRules();
            // Despite the names, startMonth and endMonth hold years; endMonth is advanced to the
            // next year when daylight spans New Year.
            int startMonth = year;
            int endMonth = startMonth;
            if (rules.Length == 0)
            {
                return GetOffsetNoAdjustments(year, timeZone);
            }
            
            // Only the first rule whose DateStart..DateEnd years include the year is used; a year
            // outside every rule falls back to the whole-year base offset.
            TimeZoneInfo.AdjustmentRule adjustment = GetAdjustment(rules, startMonth);
            if (adjustment == null)
            {
                return GetOffsetNoAdjustments(year, timeZone);
            }
            else
            {
                /*
                 * We need to figure out how many regions to return for this year.
                 * If the daylight period does not span years there are three regions:
                 * before the transition, daylight and after the transition.
                 * If the daylight period spans years there are two:
                 * between the end of the previous daylight period and the start of this one, and daylight.
                 */

                List<TimeZoneOffsetItem> offsets = new List<TimeZoneOffsetItem>();
                DateTime start, end;
                TimeZoneInfo.TransitionTime daylightStart = adjustment.DaylightTransitionStart;
                int daylight = (int)adjustment.DaylightDelta.TotalMinutes;
                            
                start = GetDateFromTransitionTime(startMonth, daylightStart, timeZone);
                TimeZoneInfo.TransitionTime daylightEnd = adjustment.DaylightTransitionEnd;
                Nullable<DateTime> previousTransition = null;

                //Daylight period spans 2 years
                if (daylightEnd.Month < daylightStart.Month)
                {
                    // For a southern-hemisphere style rule (end month before start month), the end
                    // transition in this year closes the previous daylight period and opens the
                    // standard period.
                    previousTransition = GetDateFromTransitionTime(startMonth, daylightEnd, timeZone);
                    // The end of this daylight period falls in the next year, taken from that
                    // year's rule; if no rule covers the next year, GetAdjustment returns null and
                    // this line throws.
                    daylightEnd = GetAdjustment(rules, ++endMonth).DaylightTransitionEnd;
                }
               
                end = (GetDateFromTransitionTime(endMonth, daylightEnd, timeZone));
                /* Set the non dst offset until a transition: Jan 1 - next transition */

                offsets.Add(new TimeZoneOffsetItem(
                    previousTransition.HasValue ? previousTransition.Value : new DateTime(startMonth, 1, 1),
                    start,
                    (int)timeZone.BaseUtcOffset.TotalMinutes));

                /*Set the daylight offset */
                offsets.Add(new TimeZoneOffsetItem(
                    start,
                    end,
                    (int)timeZone.BaseUtcOffset.TotalMinutes + daylight));

                //if we spanned a single year, additional offset until the end of the year
                if (endMonth == startMonth)
                {
                    // Only a same-year daylight period needs a trailing standard period; when
                    // daylight spans New Year the daylight item already runs past December 31.
                    offsets.Add(new TimeZoneOffsetItem(
                        end,
                        new DateTime(endMonth, 12, 31, 23, 59, 59, 999),
                        (int)timeZone.BaseUtcOffset.TotalMinutes));
                }

                return offsets;
            }
        }

        /// <summary>
        /// Returns the transition instant as UTC. Periods from GetTransitionBoundaries are built
        /// from these values.
        /// </summary>
        private static DateTime GetDateFromTransitionTime(int year, TimeZoneInfo.TransitionTime transition, TimeZoneInfo timeZone)
        {
            DateTime startOfTransition;
            if (transition.IsFixedDateRule)
            {
                startOfTransition = new DateTime(year, transition.Month, transition.Day, transition.TimeOfDay.Hour, transition.TimeOfDay.Minute, transition.TimeOfDay.Second);
            }
            else
            {
                startOfTransition = GetNonFixedTransition(transition, year);
            }

            //Subtract one second in order to get our sort comparison right
            startOfTransition = System.TimeZoneInfo.ConvertTimeToUtc(startOfTransition.AddSeconds(-1.0), timeZone);
            return startOfTransition.AddSeconds(1.0);
        }

        /// <summary>
        /// Resolves a floating rule such as "week N, weekday D of month M" to a day of month; week
        /// 5 means the last such weekday.
        /// </summary>
        private static DateTime GetNonFixedTransition(TimeZoneInfo.TransitionTime transition, int year)
        {
            Calendar defaultCalendar = CultureInfo.InvariantCulture.Calendar;


            /*Figure out the first day of week*/
            int firstDayOfWeek = ((transition.Week - 1) * 7) + 1; //1 Based

            /*find starting day of the first specified week-we need to move forward the 
             * specified number of days past that date, looping at the end of the month if necessary*/
            int weekStart = (int)defaultCalendar.GetDayOfWeek(new DateTime(year, transition.Month, 1)); //Zero Based

            int daysOffset;			
            if ((int)transition.DayOfWeek >= weekStart)
            {
                // Example: month starts on Tuesday (2), rule wants Sunday (0) of week 2:
                // firstDayOfWeek 8, offset 8 + (7 - 2 + 0) = 13, the second Sunday.
                daysOffset = firstDayOfWeek + ((int)transition.DayOfWeek - weekStart);
            }
            else
            {
                daysOffset = firstDayOfWeek + (7 - weekStart + (int)transition.DayOfWeek);
            }

            // cannot have daysOffset erroneously pointing to the next month

            if (daysOffset > defaultCalendar.GetDaysInMonth(year, transition.Month))
            {
                // Happens only for week 5 in months with fewer matching weekdays; stepping back
                // one week gives the last occurrence.
                daysOffset = daysOffset - 7;
            }


            return new DateTime(year, transition.Month, daysOffset, transition.TimeOfDay.Hour, transition.TimeOfDay.Minute, transition.TimeOfDay.Second);
        }
        /// <summary>
        /// Returns the first rule, in array order, whose year range contains the year, or null when
        /// none does.
        /// </summary>
        private static TimeZoneInfo.AdjustmentRule GetAdjustment(TimeZoneInfo.AdjustmentRule[] adjustments, int year)
        {
            foreach (TimeZoneInfo.AdjustmentRule adjustment in adjustments)
            {
                if (adjustment.DateStart.Year <= year && adjustment.DateEnd.Year >= year)
                {
                    return adjustment;
                }
            }

            return null;
        }
        /// <summary>
        /// One period from January 1 to the last millisecond of the year at the base offset;
        /// daylight saving is not applied.
        /// </summary>
        private static List<TimeZoneOffsetItem> GetOffsetNoAdjustments(int year, TimeZoneInfo timeZone)
        {
            return new List<TimeZoneOffsetItem>()
            {
                new TimeZoneOffsetItem(new DateTime(year, 1, 1), new DateTime(year, 12, 31, 23, 59, 59, 999), (int)timeZone.BaseUtcOffset.TotalMinutes)
            };
        }
        
        /// <summary>
        /// Gets the current date time with timezone adjustment.
        /// </summary>
        public static DateTime CurrentDateTime(string timezone, int timeZoneId)
        {
            // "Backup Server Time" uses the configured report zone; a missing, non-numeric or
            // unknown setting falls back to the local server clock.
            if (timezone == "Backup Server Time")
            {
                string defTimeZone = ConfigParamBLL.GetConfigParam("HtmlReportTimeZone", false);
                int htmlTimeZoneId;
                if (!string.IsNullOrEmpty(defTimeZone) && int.TryParse(defTimeZone, out htmlTimeZoneId))
                {
                    Entities.TimeZone tzValue = GetTimeZoneById(htmlTimeZoneId);
                    if (tzValue != null)
                    {
                        if (tzValue.DotNetName == "Custom")
                        {
                            Entities.TimeZone tzById = GetTimeZoneById(tzValue.Id);
                            // Custom zones have no system zone, so only the fixed standard bias is
                            // applied: a bias of 300 gives UTC minus 5 hours, with no daylight
                            // adjustment.
                            return DateTime.UtcNow.AddMinutes(-tzById.StandardBias);
                        }
                        return System.TimeZoneInfo.ConvertTime(DateTime.UtcNow, TimeZoneInfo.FindSystemTimeZoneById(tzValue.DotNetName));
                    }
                }
                return DateTime.Now;
            }
            else if (timezone == "Custom")
            {
                //use timezone from the dropdown
                Entities.TimeZone tz = GetTimeZoneById(timeZoneId);
                return DateTime.UtcNow.AddMinutes(-tz.StandardBias);
            }
            else
            {
                //Use the timezone as displayed
                if (string.Equals(timezone, "GMT", StringComparison.OrdinalIgnoreCase))
                {
                    // "GMT" is mapped to "UTC" before the system lookup, matching in any letter
                    // case.
                    timezone = "UTC";
                }

                // Any other text must be a system zone id; an unknown id makes the conversion
                // throw.
                return System.TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.UtcNow, timezone);
            }
            
        }

        /// <summary>
        /// Generate an adjusted timestamp to display in the Generated control
        /// </summary>
        public static string CurrentTimeStamp(string timezone, int timeZoneId)
        {
            // Zone resolution repeats CurrentDateTime's branches so the zone name appended matches
            // the time computed.
            StringBuilder timestamp = new StringBuilder(" Generated: ");
            DateTime currentTime = CurrentDateTime(timezone, timeZoneId);

            if (timezone == "Backup Server Time")
            {
                string htmlTimeZone = ConfigParamBLL.GetConfigParam("HtmlReportTimeZone", false);
                int htmlTimeZoneId;
                if (!string.IsNullOrEmpty(htmlTimeZone) && int.TryParse(htmlTimeZone, out htmlTimeZoneId))
                {
                    Entities.TimeZone tz = GetTimeZoneById(htmlTimeZoneId);
                    if (tz != null)
                    {
                        if (tz.DotNetName == "Custom")
                        {
                            Entities.TimeZone tzById = GetTimeZoneById(tz.Id);
                            timestamp.Append(currentTime.ToString(UIMetadataBLL.GetGeneralDateTimePatternLongTime()) + " " + tzById.FullName);
                        }
                        else
                        {
                            // Uses the current culture's default format, unlike the other
                            // branches, which use the configured long-time pattern.
                            timestamp.Append(String.Format("{0} {1}", currentTime, tz.FullName));
                        }
                    }
                }
                else
                {
                    // No valid setting means the local server time is shown with no zone name.
                    timestamp.Append(currentTime.ToString(UIMetadataBLL.GetGeneralDateTimePatternLongTime()));
                }
                return timestamp.ToString();
            }
            else if (timezone == "Custom")
            {
                //use timezone from the dropdown
                Entities.TimeZone tz = GetTimeZoneById(timeZoneId);
                timestamp.Append(currentTime.ToString(UIMetadataBLL.GetGeneralDateTimePatternLongTime()) + " " + tz.FullName);
                return timestamp.ToString();
            }
            //use same timezone as displayed
            timestamp.Append(currentTime.ToString(UIMetadataBLL.GetGeneralDateTimePatternLongTime()) + " " + timezone);
            return timestamp.ToString();
            
        }

        /// <summary>
        /// Get the TimeZoneId from the report control criteria
        /// </summary>
        public static int GetTimeZoneID(Dictionary<string, QueryCriteriaItem> criteria)
        {
            int timeZoneId = TimeZoneBLL.GMTTimeZoneId;
            if (criteria.ContainsKey("TimeZone"))
            {
                // Only the first criterion value is read and must parse as an integer; 0 maps to
                // the configured default zone.
                timeZoneId = int.Parse(criteria["TimeZone"].Values[0].ToString());
                if (timeZoneId == 0) timeZoneId = TimeZoneBLL.GetDefaultTimeZoneId();
            }
            return timeZoneId;
        }

        /// <summary>
        /// Get the time zone name via the report control criteria
        /// </summary>
        public static string TimeZoneName(Dictionary<string, QueryCriteriaItem> criteria, bool includeLocalTimeZone)
        {

            List<Entities.TimeZone> tzList = TimeZoneBLL.GetTimeZoneList()?.ToList();

            // Find returns null when no zone matches, and then tz.DotNetName throws.
            Entities.TimeZone tz = tzList.Find(timezone => timezone.Id == TimeZoneBLL.GetTimeZoneID(criteria));
            if (tz.DotNetName == "Custom" & includeLocalTimeZone) //Custom timezone 
                return tz.DotNetName + " " + tz.FullName;
            return tz.DotNetName;
        }
        #endregion
    }
}
