/*
 * Turns a named date-range choice into a concrete (from, to) pair relative to the current local
 * time, then slices that span into consecutive chunks of a fixed number of hours. The same class
 * also edits report query criteria arrays, adding missing keys and writing a custom from/to range
 * into them. GetChunkDates is the entry point for the first job. The range helpers are public and
 * take the reference time as a parameter, so they can also be called on their own.
 */
using AppServerReference;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Selrifen.WebApi.Helpers
{
    public static class DataChunkHelper
    {
        /// <summary>
        /// Any unknown type string, null included, falls to today from midnight up to now. Custom,
        /// LastXHours and LastXDays need their matching argument and throw
        /// InvalidOperationException when it is null.
        /// </summary>
        public static (DateTime, DateTime)[] GetChunkDates(string dateRangeTypes, DateTime? fromDateTime, DateTime? toDateTime, int? durationDays, int? durationHours, int chunkSizeInHours)
        {
            (DateTime FromDate, DateTime ToDate) = dateRangeTypes switch
            {
                "Custom" => (fromDateTime!.Value, toDateTime!.Value),
                "PredefinedMonth" => ThisMonth(DateTime.Now),
                "PredefinedWeek" => ThisWeek(DateTime.Now),
                "PredefinedToday" => Today(DateTime.Now),
                "LastXHours" => LastXHours(DateTime.Now, durationHours!.Value),
                "LastXDays" => LastXDays(DateTime.Now, durationDays!.Value),
                "PreviousDay" => PreviousDay(DateTime.Now),
                "PreviousWeek" => PreviousWeek(DateTime.Now),
                "PreviousMonth" => PreviousMonth(DateTime.Now),
                "PreviousQuarter" => PreviousQuarter(DateTime.Now),
                _ => (DateTime.Now.Date, DateTime.Now)
            };

            return GenerateHourlyPeriods(FromDate, ToDate, chunkSizeInHours).ToArray();
        }

        /// <summary>
        /// Each chunk ends where the next begins, and the last is cut at endDate: 00:00 to 10:00
        /// with hours 4 gives 00–04, 04–08 and 08–10. The list is empty when startDate is not
        /// before endDate, and hours must be positive for the loop to advance.
        /// </summary>
        public static List<(DateTime, DateTime)> GenerateHourlyPeriods(DateTime startDate, DateTime endDate, int hours)
        {
            List<(DateTime, DateTime)> result = [];

            DateTime chunkStart = startDate;
            while (chunkStart < endDate)
            {
                DateTime chunkEnd = chunkStart.AddHours(hours);
                if (chunkEnd > endDate)
                {
                    chunkEnd = endDate;
                }
                result.Add((chunkStart, chunkEnd));
                chunkStart = chunkEnd;
            }

            return result;
        }

        /// <summary>
        /// From midnight of the given day up to the given moment itself.
        /// </summary>
        public static (DateTime, DateTime) Today(DateTime date)
        {
            return (date.Date.Date, date);
        }

        public static (DateTime, DateTime) ThisWeek(DateTime date)
        {
            DateTime firstDayOfWeek = FirstDayOfWeek(date);

            return (firstDayOfWeek, date);
        }

        public static (DateTime, DateTime) ThisMonth(DateTime date)
        {
            DateTime firstDayOfMonth = FirstDayOfMonth(date);

            return (firstDayOfMonth, date);
        }

        /// <summary>
        /// Steps back x hours from the exact moment, not from midnight; a negative x puts from
        /// after to, which GenerateHourlyPeriods turns into no chunks.
        /// </summary>
        public static (DateTime, DateTime) LastXHours(DateTime date, int x)
        {
            DateTime toDate = date;
            return (toDate.Add(TimeSpan.FromHours(-x)), toDate);
        }

        public static (DateTime, DateTime) LastXDays(DateTime date, int x)
        {
            DateTime toDate = date;
            return (toDate.Add(TimeSpan.FromDays(-x)), toDate);
        }

        /// <summary>
        /// The whole previous calendar day, from yesterday's midnight to today's midnight.
        /// </summary>
        public static (DateTime, DateTime) PreviousDay(DateTime date)
        {
            DateTime toDate = date.Date;
            return (toDate.AddDays(-1), toDate);
        }

        /// <summary>
        /// The seven days that end at this week's Sunday midnight.
        /// </summary>
        public static (DateTime, DateTime) PreviousWeek(DateTime date)
        {
            DateTime firstDayOfWeek = FirstDayOfWeek(date);
            return (firstDayOfWeek.AddDays(-7), firstDayOfWeek);
        }

        /// <summary>
        /// Weeks start on Sunday because DayOfWeek.Sunday is 0: a Wednesday (value 3) steps back
        /// three days to Sunday midnight.
        /// </summary>
        private static DateTime FirstDayOfWeek(DateTime date)
        {
            return date.Date.AddDays(-(int)date.DayOfWeek);
        }

        /// <summary>
        /// AddMonths(-1) applied to the 1st always lands on the prior month's 1st, so no day
        /// clipping can occur.
        /// </summary>
        public static (DateTime, DateTime) PreviousMonth(DateTime date)
        {
            DateTime firstDayOfMonth = FirstDayOfMonth(date);
            return (firstDayOfMonth.AddMonths(-1), firstDayOfMonth);
        }

        private static DateTime FirstDayOfMonth(DateTime date)
        {
            return new(date.Year, date.Month, 1);
        }

        /// <summary>
        /// Three months back from this quarter's start; in months 1–3 this reaches October 1 of the
        /// previous year.
        /// </summary>
        public static (DateTime, DateTime) PreviousQuarter(DateTime date)
        {
            DateTime firstDayOfQuarter = FirstDayOfQuarter(date);
            return (firstDayOfQuarter.AddMonths(-3), firstDayOfQuarter);
        }

        /// <summary>
        /// Months 1–3 give 1, 4–6 give 4, 7–9 give 7 and 10–12 give 10. For month 5: 5/3m = 1.67,
        /// ceiling 2, minus 1 gives 1, times 3 plus 1 gives 4. Decimal division keeps the fraction
        /// that integer division would drop.
        /// </summary>
        private static DateTime FirstDayOfQuarter(DateTime date)
        {
            return new(date.Year, (int)(Math.Ceiling(date.Month / 3m) - 1) * 3 + 1, 1);
        }

        /// <summary>
        /// Returns a new array with the existing items first, then one appended entry per name that
        /// has no matching Key; each new entry holds a one-slot Values array containing null. A
        /// name listed twice is appended twice, since the check looks only at the original array.
        /// </summary>
        public static ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] CreateCriteriaItemsIfNotExist (
            this ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria,
            params string[] criteriaNames)
        {
            List<ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e> criteriaArray =
                [.. criteria];
            foreach(string criteriaName in criteriaNames)
            {
                if (criteria.FirstOrDefault(c => c.Key == criteriaName) is null)
                {
                    criteriaArray.Add(new() { Key = criteriaName, Value = new() { Values = new object[1] } });
                }
            }
            return [.. criteriaArray];
        }

        /// <summary>
        /// Returns criteria untouched unless both dates are given; otherwise it sets DateRangeType
        /// to Custom and writes both dates into slot 0. Entries that already exist are changed in
        /// place, so they must already hold a Values array with at least one slot.
        /// </summary>
        public static ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] BuildCustomDateRangeCriteria(
            this ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria,
            DateTime? fromDateTime,
            DateTime? toDateTime)
        {
            if (!fromDateTime.HasValue || !toDateTime.HasValue)
            {
                return criteria;
            }

            // Must run before the First lookups below, which throw when a key is absent.
            criteria = CreateCriteriaItemsIfNotExist(criteria, "DateRangeType", "FromDatetime", "ToDatetime");
            criteria.First(c => c.Key == "DateRangeType").Value.Values[0] = "Custom";
            criteria.First(c => c.Key == "FromDatetime").Value.Values[0] = fromDateTime;
            criteria.First(c => c.Key == "ToDatetime").Value.Values[0] = toDateTime;

            return criteria;
        }
    }
}
