/*
 * Converts a user-entered date range from the user's time zone to UTC by wrapping each end in a
 * DateTimeWithZone and reading its UniversalTime.
 */
using DataProtector.RestPlugin.Utils;
using System;


namespace DataProtector.RestPlugin.Factories
{
    class UserDateRangeFactory
    {

        /// <summary>
        /// Item1 is the start and Item2 the end. Each is converted on its own and their order is
        /// not checked.
        /// </summary>
        public Tuple<DateTime, DateTime> FactoryUtc(Tuple<DateTime, DateTime> range, TimeZoneInfo userTimeZoneInfo)
        {
            var fromDateWithZone = new DateTimeWithZone(range.Item1, userTimeZoneInfo);
            var toDateWithZone = new DateTimeWithZone(range.Item2, userTimeZoneInfo);

            var fromDateUtc = fromDateWithZone.UniversalTime;
            var toDateUtc = toDateWithZone.UniversalTime;
            return new Tuple<DateTime, DateTime>(fromDateUtc, toDateUtc);
        }
    }
}
