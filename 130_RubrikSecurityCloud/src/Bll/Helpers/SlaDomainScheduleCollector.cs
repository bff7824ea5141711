/*
 * Builds a map from SLA domain name to a one-line, readable description of its schedule by paging
 * through the slaDomains GraphQL query. CollectAsync fetches pages of at most 200 nodes and hands
 * each named domain to BuildHumanReadableSchedule. That method joins up to four sections, in order
 * cadence, backup windows, first-full windows and retention, with " | ". The static helpers below
 * format each section and share HumanizeEnum for enum text, and Two and AddHoursWrap for clock
 * times. Names are compared ignoring case, so domains whose names differ only in case share one
 * entry, and the one read last wins.
 */
using RubrikSecurityCloud.Common;
using RubrikSecurityCloud.Dto;
using RubrikSecurityCloud.IoC.Repositories;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace RubrikSecurityCloud.Bll.Helpers
{
    public sealed class SlaDomainScheduleCollector
    {
        /// <summary>
        /// Used for every page request; the constructor rejects null.
        /// </summary>
        private readonly IApiRepository apiRepository;
        /// <summary>
        /// Only PageSize is read here, and it is capped at 200 per request.
        /// </summary>
        private readonly ApiRepositoryOptions options;

        /// <summary>
        /// Initializes a new instance of the <see cref="SlaDomainScheduleCollector"/> class.
        /// </summary>
        public SlaDomainScheduleCollector(IApiRepository apiRepository, ApiRepositoryOptions options)
        {
            if (apiRepository == null) throw new ArgumentNullException(nameof(apiRepository));
            if (options == null) throw new ArgumentNullException(nameof(options));

            this.apiRepository = apiRepository;
            this.options = options;
        }

        /// <summary>
        /// Returns an empty map when the first page has no nodes. Null nodes and nodes with a blank
        /// name are skipped, because the name is the map key.
        /// </summary>
        public async Task<Dictionary<string, string>> CollectAsync(CancellationToken cancellationToken)
        {
            var scheduleMap = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            var after = (string)null;

            do
            {
                // The same schedule fields are selected inside both inline fragments. Fields
                // inside a fragment come back only for nodes of that concrete type, so a node of
                // any other type carries just id and name.
                const string query = @"
                query SlaDomains($first: Int!, $after: String) {
                  slaDomains(first: $first, after: $after) {
                    nodes {
                      id
                      name
                      ... on GlobalSlaReply {
                        snapshotSchedule {
                          minute { basicSchedule { frequency retention retentionUnit } }
                          hourly { basicSchedule { frequency retention retentionUnit } }
                          daily  { basicSchedule { frequency retention retentionUnit } }
                          weekly { basicSchedule { frequency retention retentionUnit } dayOfWeek }
                          monthly { basicSchedule { frequency retention retentionUnit } dayOfMonth }
                          quarterly { basicSchedule { frequency retention retentionUnit } dayOfQuarter quarterStartMonth }
                          yearly { basicSchedule { frequency retention retentionUnit } dayOfYear yearStartMonth }
                        }
                        backupWindows {
                          durationInHours
                          startTimeAttributes { hour minute }
                        }
                        firstFullBackupWindows {
                          durationInHours
                          startTimeAttributes { hour minute dayOfWeek { day } }
                        }
                      }
                      ... on ClusterSlaDomain {
                        snapshotSchedule {
                          minute { basicSchedule { frequency retention retentionUnit } }
                          hourly { basicSchedule { frequency retention retentionUnit } }
                          daily  { basicSchedule { frequency retention retentionUnit } }
                          weekly { basicSchedule { frequency retention retentionUnit } dayOfWeek }
                          monthly { basicSchedule { frequency retention retentionUnit } dayOfMonth }
                          quarterly { basicSchedule { frequency retention retentionUnit } dayOfQuarter quarterStartMonth }
                          yearly { basicSchedule { frequency retention retentionUnit } dayOfYear yearStartMonth }
                        }
                        backupWindows {
                          durationInHours
                          startTimeAttributes { hour minute }
                        }
                        firstFullBackupWindows {
                          durationInHours
                          startTimeAttributes { hour minute dayOfWeek { day } }
                        }
                      }
                    }
                    pageInfo { endCursor hasNextPage }
                  }
                }";

                // The page size is capped at 200 whatever options.PageSize says: 500 sends first:
                // 200, while 50 sends 50.
                var variables = new
                {
                    first = Math.Min(options.PageSize, 200),
                    after = after
                };

                var result = await apiRepository.ExecuteAsync<SlaDomainsDataRoot>(query, variables, cancellationToken).ConfigureAwait(false);
                var connection = result?.Data?.SlaDomains;

                // A missing result, connection or node list is treated like an empty page and
                // stops paging.
                if (connection?.Nodes == null || connection.Nodes.Count == 0)
                {
                    break;
                }

                foreach (var sla in connection.Nodes)
                {
                    if (sla == null || string.IsNullOrWhiteSpace(sla.Name))
                        continue;

                    var human = BuildHumanReadableSchedule(sla);
                    // Indexer assignment rather than Add, so a repeated name overwrites the
                    // earlier text instead of throwing.
                    scheduleMap[sla.Name] = human;
                }

                if (connection.PageInfo == null || !connection.PageInfo.HasNextPage)
                {
                    break;
                }

                // A blank EndCursor ends the loop through the while condition, even when
                // HasNextPage was true.
                after = connection.PageInfo.EndCursor;
            }
            while (!string.IsNullOrWhiteSpace(after));

            return scheduleMap;
        }

        /// <summary>
        /// Each section builder returns null when it has nothing to report, and blank sections are
        /// skipped. For example, daily frequency 1 with retention 7 and unit DAYS, plus one window
        /// at 22:00 lasting 4 hours, gives "Every 1 day(s) | Window: 22:00-02:00 (4h) | Retention:
        /// 7 Days". With no usable section at all, the fixed fallback text is returned.
        /// </summary>
        private static string BuildHumanReadableSchedule(SlaDomainNode sla)
        {
            if (sla == null)
            {
                return "Schedule not available";
            }

            var parts = new List<string>();

            var cadenceText = BuildCadence(sla.SnapshotSchedule);
            if (!string.IsNullOrWhiteSpace(cadenceText))
            {
                parts.Add(cadenceText);
            }

            var backupWindowsText = BuildBackupWindows(sla.BackupWindows);
            if (!string.IsNullOrWhiteSpace(backupWindowsText))
            {
                parts.Add(backupWindowsText);
            }

            var firstFullWindowsText = BuildFirstFullWindows(sla.FirstFullBackupWindows);
            if (!string.IsNullOrWhiteSpace(firstFullWindowsText))
            {
                parts.Add(firstFullWindowsText);
            }

            var retentionText = BuildRetention(sla);
            if (!string.IsNullOrWhiteSpace(retentionText))
            {
                parts.Add(retentionText);
            }

            if (parts.Count == 0)
            {
                return "Schedule not available";
            }

            return string.Join(" | ", parts);
        }

        /// <summary>
        /// Reports only the finest tier that has a frequency, checked from minute up to yearly;
        /// coarser tiers in the same schedule are not mentioned. For example, hourly frequency 4
        /// together with daily frequency 1 gives just "Every 4 hour(s)". Returns null when no tier
        /// has a frequency.
        /// </summary>
        private static string BuildCadence(SnapshotSchedule schedule)
        {
            if (schedule == null)
            {
                return null;
            }

            string text;

            text = FormatTier("minute", schedule.Minute, null, null);
            if (text != null) return text;

            text = FormatTier("hour", schedule.Hourly, null, null);
            if (text != null) return text;

            text = FormatTier("day", schedule.Daily, null, null);
            if (text != null) return text;

            // Weekly days are humanized and comma-joined, so frequency 1 with MONDAY and FRIDAY
            // gives "Every 1 week(s) on Monday, Friday". With no days listed, only the frequency
            // is shown.
            if (schedule.Weekly != null && schedule.Weekly.BasicSchedule != null)
            {
                if (schedule.Weekly.BasicSchedule.Frequency.HasValue)
                {
                    string dayPart = null;
                    if (schedule.Weekly.DayOfWeek != null && schedule.Weekly.DayOfWeek.Count > 0)
                    {
                        var days = new List<string>();
                        foreach (var d in schedule.Weekly.DayOfWeek)
                        {
                            days.Add(HumanizeEnum(d));
                        }
                        dayPart = " on " + string.Join(", ", days);
                    }

                    return "Every " + schedule.Weekly.BasicSchedule.Frequency.Value.ToString(CultureInfo.InvariantCulture) + " week(s)" + dayPart;
                }
            }

            if (schedule.Monthly != null && schedule.Monthly.BasicSchedule != null)
            {
                if (schedule.Monthly.BasicSchedule.Frequency.HasValue)
                {
                    // All-digit days pass through HumanizeEnum unchanged, so DayOfMonth "15" gives
                    // "Every 1 month(s) on 15". A blank day adds nothing, because concatenating
                    // null yields an empty string.
                    var dayPart = string.IsNullOrWhiteSpace(schedule.Monthly.DayOfMonth) ? null : " on " + HumanizeEnum(schedule.Monthly.DayOfMonth);
                    return "Every " + schedule.Monthly.BasicSchedule.Frequency.Value.ToString(CultureInfo.InvariantCulture) + " month(s)" + dayPart;
                }
            }

            if (schedule.Quarterly != null && schedule.Quarterly.BasicSchedule != null)
            {
                if (schedule.Quarterly.BasicSchedule.Frequency.HasValue)
                {
                    // Each optional part is dropped independently. For example, frequency 1,
                    // FIRST_DAY and JANUARY give "Every 1 quarter(s) on First Day of quarter
                    // (quarter starts January)".
                    var dayPart = string.IsNullOrWhiteSpace(schedule.Quarterly.DayOfQuarter) ? null : " on " + HumanizeEnum(schedule.Quarterly.DayOfQuarter) + " of quarter";
                    var monthPart = string.IsNullOrWhiteSpace(schedule.Quarterly.QuarterStartMonth) ? null : " (quarter starts " + HumanizeEnum(schedule.Quarterly.QuarterStartMonth) + ")";
                    return "Every " + schedule.Quarterly.BasicSchedule.Frequency.Value.ToString(CultureInfo.InvariantCulture) + " quarter(s)" + dayPart + monthPart;
                }
            }

            if (schedule.Yearly != null && schedule.Yearly.BasicSchedule != null)
            {
                if (schedule.Yearly.BasicSchedule.Frequency.HasValue)
                {
                    // Same shape as the quarterly text, with "of year" and "(year starts …)" as
                    // the optional parts.
                    var dayPart = string.IsNullOrWhiteSpace(schedule.Yearly.DayOfYear) ? null : " on " + HumanizeEnum(schedule.Yearly.DayOfYear) + " of year";
                    var monthPart = string.IsNullOrWhiteSpace(schedule.Yearly.YearStartMonth) ? null : " (year starts " + HumanizeEnum(schedule.Yearly.YearStartMonth) + ")";
                    return "Every " + schedule.Yearly.BasicSchedule.Frequency.Value.ToString(CultureInfo.InvariantCulture) + " year(s)" + dayPart + monthPart;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the tier, its basic schedule or its frequency is missing, which lets
        /// BuildCadence fall through to the next tier. A non-blank prefix or suffix is attached
        /// with a single space.
        /// </summary>
        private static string FormatTier(string unitLabel, ScheduleTier tier, string extraPrefix, string extraSuffix)
        {
            if (tier == null || tier.BasicSchedule == null || !tier.BasicSchedule.Frequency.HasValue)
            {
                return null;
            }

            string text = "Every " + tier.BasicSchedule.Frequency.Value.ToString(CultureInfo.InvariantCulture) + " " + unitLabel + "(s)";

            if (!string.IsNullOrWhiteSpace(extraPrefix))
            {
                text = extraPrefix + " " + text;
            }

            if (!string.IsNullOrWhiteSpace(extraSuffix))
            {
                text = text + " " + extraSuffix;
            }

            return text;
        }

        /// <summary>
        /// LocalRetentionLimit takes precedence when it has both a duration and a unit. Otherwise
        /// the retention comes from the tier GetActiveBasicSchedule picks, and it is used only when
        /// that tier has both a retention value and a unit. Returns null when neither source
        /// qualifies.
        /// </summary>
        private static string BuildRetention(SlaDomainNode sla)
        {
            if (sla == null)
            {
                return null;
            }

            if (sla.LocalRetentionLimit != null)
            {
                if (sla.LocalRetentionLimit.Duration.HasValue && !string.IsNullOrWhiteSpace(sla.LocalRetentionLimit.Unit))
                {
                    return "Retention: " + sla.LocalRetentionLimit.Duration.Value.ToString(CultureInfo.InvariantCulture) + " " + HumanizeEnum(sla.LocalRetentionLimit.Unit);
                }
            }

            var basic = GetActiveBasicSchedule(sla.SnapshotSchedule);
            if (basic != null && basic.Retention.HasValue && !string.IsNullOrWhiteSpace(basic.RetentionUnit))
            {
                return "Retention: " + basic.Retention.Value.ToString(CultureInfo.InvariantCulture) + " " + HumanizeEnum(basic.RetentionUnit);
            }

            return null;
        }

        /// <summary>
        /// Checks the same minute-to-yearly order as BuildCadence but requires only a non-null
        /// BasicSchedule, not a frequency. A tier whose frequency is null can therefore supply the
        /// retention while BuildCadence describes a coarser tier.
        /// </summary>
        private static BasicSchedule GetActiveBasicSchedule(SnapshotSchedule schedule)
        {
            if (schedule == null)
            {
                return null;
            }

            if (schedule.Minute != null && schedule.Minute.BasicSchedule != null)
            {
                return schedule.Minute.BasicSchedule;
            }

            if (schedule.Hourly != null && schedule.Hourly.BasicSchedule != null)
            {
                return schedule.Hourly.BasicSchedule;
            }

            if (schedule.Daily != null && schedule.Daily.BasicSchedule != null)
            {
                return schedule.Daily.BasicSchedule;
            }

            if (schedule.Weekly != null && schedule.Weekly.BasicSchedule != null)
            {
                return schedule.Weekly.BasicSchedule;
            }

            if (schedule.Monthly != null && schedule.Monthly.BasicSchedule != null)
            {
                return schedule.Monthly.BasicSchedule;
            }

            if (schedule.Quarterly != null && schedule.Quarterly.BasicSchedule != null)
            {
                return schedule.Quarterly.BasicSchedule;
            }

            if (schedule.Yearly != null && schedule.Yearly.BasicSchedule != null)
            {
                return schedule.Yearly.BasicSchedule;
            }

            return null;
        }

        /// <summary>
        /// A missing hour, minute or duration defaults to 0, so a window with no attributes prints
        /// "Window: 00:00-00:00 (0h)". Null entries are skipped, and several windows are joined
        /// with ", ". Returns null when nothing was formatted.
        /// </summary>
        private static string BuildBackupWindows(List<BackupWindow> windows)
        {
            if (windows == null || windows.Count == 0)
            {
                return null;
            }

            var parts = new List<string>();

            foreach (var w in windows)
            {
                if (w == null)
                    continue;

                var startHour = (w.StartTimeAttributes != null && w.StartTimeAttributes.Hour.HasValue) ? w.StartTimeAttributes.Hour.Value : 0;
                var startMinute = (w.StartTimeAttributes != null && w.StartTimeAttributes.Minute.HasValue) ? w.StartTimeAttributes.Minute.Value : 0;
                var duration = w.DurationInHours.HasValue ? w.DurationInHours.Value : 0;

                var startText = Two(startHour) + ":" + Two(startMinute);
                // The end time wraps past midnight, so a start of 22:00 with a duration of 4 gives
                // 02:00.
                var endText = AddHoursWrap(startHour, startMinute, duration);

                parts.Add("Window: " + startText + "-" + endText + " (" + duration.ToString(CultureInfo.InvariantCulture) + "h)");
            }

            if (parts.Count == 0)
            {
                return null;
            }

            return string.Join(", ", parts);
        }

        /// <summary>
        /// Uses the same time formatting and defaults as BuildBackupWindows, plus an optional
        /// humanized day label. For example, SATURDAY, a start of 01:30 and a duration of 6 give
        /// "First full window (Saturday): 01:30-07:30 (6h)"; without a day the label is plain
        /// "First full window".
        /// </summary>
        private static string BuildFirstFullWindows(List<FirstFullBackupWindow> windows)
        {
            if (windows == null || windows.Count == 0)
            {
                return null;
            }

            var parts = new List<string>();

            foreach (var w in windows)
            {
                if (w == null)
                    continue;

                var startHour = (w.StartTimeAttributes != null && w.StartTimeAttributes.Hour.HasValue) ? w.StartTimeAttributes.Hour.Value : 0;
                var startMinute = (w.StartTimeAttributes != null && w.StartTimeAttributes.Minute.HasValue) ? w.StartTimeAttributes.Minute.Value : 0;
                var duration = w.DurationInHours.HasValue ? w.DurationInHours.Value : 0;
                var dayText = (w.StartTimeAttributes != null && w.StartTimeAttributes.DayOfWeek != null) ? w.StartTimeAttributes.DayOfWeek.Day : null;

                var startText = Two(startHour) + ":" + Two(startMinute);
                var endText = AddHoursWrap(startHour, startMinute, duration);
                var dayPrefix = string.IsNullOrWhiteSpace(dayText) ? null : HumanizeEnum(dayText);

                var suffix = string.IsNullOrWhiteSpace(dayPrefix) ? "First full window" : "First full window (" + dayPrefix + ")";
                parts.Add(suffix + ": " + startText + "-" + endText + " (" + duration.ToString(CultureInfo.InvariantCulture) + "h)");
            }

            if (parts.Count == 0)
            {
                return null;
            }

            return string.Join(", ", parts);
        }

        /// <summary>
        /// Null or whitespace input comes back unchanged, and all-digit strings pass through so
        /// numeric days stay as "15". Otherwise the value is split on underscores, empty pieces are
        /// dropped and each word is title-cased with invariant casing. For example, "LAST_DAY"
        /// becomes "Last Day" and "__MONDAY" becomes "Monday".
        /// </summary>
        private static string HumanizeEnum(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return value;
            }

            var allDigits = true;
            for (var i = 0; i < value.Length; i++)
            {
                if (!char.IsDigit(value[i]))
                {
                    allDigits = false;
                    break;
                }
            }

            if (allDigits)
            {
                return value;
            }

            var parts = value.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
            for (var i = 0; i < parts.Length; i++)
            {
                var p = parts[i].ToLowerInvariant();
                if (p.Length == 0)
                {
                    continue;
                }
                // Lower-cases the whole piece first, so mixed input such as "mOnDaY" also becomes
                // "Monday".
                parts[i] = char.ToUpperInvariant(p[0]) + p.Substring(1);
            }

            return string.Join(" ", parts);
        }

        /// <summary>
        /// Pads values below 10 with a leading zero, so 7 gives "07"; values of 10 or more are
        /// returned as they are.
        /// </summary>
        private static string Two(int value)
        {
            if (value < 10)
            {
                return "0" + value.ToString(CultureInfo.InvariantCulture);
            }
            return value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Converts the start to minutes, adds the duration and wraps modulo 1440 to stay on a
        /// 24-hour clock. For example, 22:30 plus 5 hours is 1650 minutes, and 1650 % 1440 = 210,
        /// giving 03:30. A duration of exactly 24 hours ends at the start time.
        /// </summary>
        private static string AddHoursWrap(int hour, int minute, int addHours)
        {
            var totalMinutes = (hour * 60 + minute + addHours * 60) % (24 * 60);
            var outHour = totalMinutes / 60;
            var outMinute = totalMinutes % 60;
            return Two(outHour) + ":" + Two(outMinute);
        }
    }
}
