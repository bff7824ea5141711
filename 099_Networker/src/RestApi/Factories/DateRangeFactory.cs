/*
 * Groups values keyed by day strings into runs of consecutive days. Keys are sorted, parsed as
 * dates in the given time zone, and each run becomes one entry keyed by (first day, last day) that
 * holds all values of those days, where a single-day run is keyed (day, day + 1). Keys that fail
 * to parse are logged and skipped.
 */
using System;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Networker.RestApi.Models;
using Networker.RestApi.Utils;

namespace Networker.RestApi.Factories
{
    internal class DateRangeFactory<T>
    {
        public Dictionary<Tuple<DateTime, DateTime>, List<T>> Factory(Dictionary<string, List<T>> valuesByDay, TimeZoneInfo apiTimeZoneInfo)
        {
            if (valuesByDay == null || valuesByDay.Count == 0)
            {
                return new Dictionary<Tuple<DateTime, DateTime>, List<T>>();
            }

            // Keys are sorted as strings, so runs only follow date order when the key format sorts
            // chronologically.
            List<string> keys = new List<string>();
            foreach (var key in valuesByDay.Keys)
            {
                keys.Add(key);
            }

            // Sort them in ascending order
            keys.Sort();

            DateTime? dateFrom = null;
            DateTime? dateTill = null;
            List<T> arr = new List<T>();
            Dictionary<Tuple<DateTime, DateTime>, List<T>> dic = new Dictionary<Tuple<DateTime, DateTime>, List<T>>();

            DateTime? dt;
            foreach (var key in keys)
            {
                dt = DateTimeWithZone.StrToZone(key, apiTimeZoneInfo);
                if (dt == null)
                {
                    Logger.LogDomError("Could not parser the SessionName as date: " + key);
                    continue;
                }

                if (!dateFrom.HasValue)
                {
                    dateFrom = dt;
                    arr.AddRange(valuesByDay[key]);
                    continue;
                }

                // Days must be exactly one day apart, so 1, 2, 3 and 5 March give (1 Mar, 3 Mar)
                // and (5 Mar, 6 Mar).
                if (!dateTill.HasValue && dt == dateFrom.Value.AddDays(1))
                {
                    dateTill = dt;
                    arr.AddRange(valuesByDay[key]);
                    continue;
                }

                if (dateTill != null && dt == dateTill.Value.AddDays(1))
                {
                    dateTill = dt;
                    arr.AddRange(valuesByDay[key]);
                    continue;
                }

                // A gap closes the open range and starts a new one holding this key's values.
                DateTime localdateTill = dateTill ?? dateFrom.Value.AddDays(1);
                dic.Add(new Tuple<DateTime, DateTime>(dateFrom.Value, localdateTill), arr);
                dateFrom = dt;
                dateTill = null;
                arr = new List<T>();
                arr.AddRange(valuesByDay[key]);
            }

            // The last open range is only added here, after the loop.
            if (dateFrom.HasValue)
            {
                DateTime finalDateTill = dateTill ?? dateFrom.Value.AddDays(1);
                dic.Add(new Tuple<DateTime, DateTime>(dateFrom.Value, finalDateTill), arr);
                dateFrom = null;
                dateTill = null;
                arr = new List<T>();
            }

            return dic;
        }
    }
}
