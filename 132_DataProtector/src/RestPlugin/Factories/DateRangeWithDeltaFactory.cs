using System;

namespace DataProtector.RestPlugin.Factories
{
    /// <summary>
    /// The range to ask the REST API for, for a user range in UTC: the API takes whole days of the cell manager's
    /// zone, so the range becomes the days it touches there, widened by a day on each side (the delta), so sessions
    /// that start before the range and end inside it, or the reverse, come back too. The user range then filters
    /// the sessions found.
    /// </summary>
    internal class DateRangeWithDeltaFactory
    {
        private const int DeltaDays = 1;

        public Tuple<DateTime, DateTime> Factory(Tuple<DateTime, DateTime> userUtcDateRange, TimeZoneInfo userTimeZoneInfo, TimeZoneInfo apiTimeZoneInfo)
        {
            var from = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(userUtcDateRange.Item1, DateTimeKind.Utc), apiTimeZoneInfo).Date;
            var to = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(userUtcDateRange.Item2, DateTimeKind.Utc), apiTimeZoneInfo).Date;
            return Tuple.Create(from.AddDays(-DeltaDays), to.AddDays(DeltaDays));
        }
    }
}
