/*
 * Groups per-day session lists into date ranges of consecutive days. Keys are sorted as strings,
 * parsed into dates with the API time zone and walked in order, with each run of one-day steps
 * merged into a single range. Every range maps to the combined session names of its days.
 */
using Selrifen.ManagedAPI;
using DataProtector.Api.ResponseModels;
using DataProtector.RestPlugin.Utils;
using System;
using System.Collections.Generic;

namespace DataProtector.RestPlugin.Factories
{
    internal class DateRangeFactory
    {
        public Dictionary<Tuple<DateTime, DateTime>, List<string>> Factory(Dictionary<string, List<string>> valuesByDay, TimeZoneInfo apiTimeZoneInfo)
        {
            // A null or empty input returns an empty dictionary.
            if (valuesByDay == null || valuesByDay.Count == 0)
            {
                return new Dictionary<Tuple<DateTime, DateTime>, List<string>>();
            }

            // sort key names
            var sortedKeys = new List<string>();

            foreach (var key in valuesByDay.Keys)
            {
                sortedKeys.Add(key);
            }

            // The sort is on the key text, so merging only finds consecutive days when the text
            // order matches date order.
            sortedKeys.Sort();

            // merge consecutive days into ranges
            DateTime? lowerBoundary = null;
            DateTime? upperLimit = null;

			var sessions = new List<string>();
			var result = new Dictionary<Tuple<DateTime, DateTime>, List<string>>();

			foreach (var key in sortedKeys)
            {
                // A key that does not parse is logged and skipped, and its sessions are dropped
                // from every range.
                var zoneTime = DateTimeWithZone.StrToZone(key, apiTimeZoneInfo);
                if (zoneTime == null)
                {
                    Logger.LogDomError("Could not parser the SessionName as date: " + key);
                    continue;
                }

                // Consecutive means exactly one day later than the current upper bound, or than
                // the lower bound while no upper bound exists yet. For example, days 1, 2 and 3
                // give (1, 3), and day 5 then opens a new range.
                if (lowerBoundary == null)
                {
                    // first first
                    lowerBoundary = zoneTime;

                    sessions.AddRange(valuesByDay[key]);
                }
                else if (upperLimit == null && zoneTime == lowerBoundary.Value.AddDays(1))
                {
                    // Second one
                    upperLimit = zoneTime;

                    sessions.AddRange(valuesByDay[key]);

                }
                else if (upperLimit != null && zoneTime == upperLimit.Value.AddDays(1))
                {
                    // Sum X day
                    upperLimit = zoneTime;

                    sessions.AddRange(valuesByDay[key]);
                }
                else
                {
                    // Save an old range and start an new one with the current value

                    var kvp = new Tuple<DateTime, DateTime>(
                          lowerBoundary ?? throw new ArgumentNullException(),
                          upperLimit ?? lowerBoundary.Value.AddDays(1));

                    // A range with only its first day gets the next day as its upper end. So a
                    // single day d and the pair d, d+1 both produce (d, d+1).
                    result.Add(kvp, sessions);

                    lowerBoundary = zoneTime;

                    upperLimit = null;

                    sessions = new List<string>();

                    sessions.AddRange(valuesByDay[key]);
                }
            }

            // This flushes the last open range, which the loop never saves itself.
            if (lowerBoundary != null)
            {
                // Save an old range and start an new one with the current value

                var kvp = new Tuple<DateTime, DateTime>(
                      lowerBoundary ?? throw new ArgumentNullException(),
                      upperLimit??lowerBoundary.Value.AddDays(1));
                result.Add(kvp, sessions);

                lowerBoundary = null;
                upperLimit = null;
                sessions = new List<string>();
            }

            return result;
        }
    }
}
