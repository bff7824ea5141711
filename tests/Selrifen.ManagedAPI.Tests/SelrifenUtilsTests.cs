using System;
using Xunit;

namespace Selrifen.ManagedAPI.Tests
{
    public class SelrifenUtilsTests
    {
        [Fact]
        public void SelrifenDateIsMillisecondsSince1970()
        {
            var date = new DateTime(1970, 1, 2, 0, 0, 0, DateTimeKind.Utc);
            Assert.Equal(86400000L, date.ToSelrifenDate());
            Assert.Equal(date, 86400000L.FromSelrifenDate());
            Assert.Equal(0L, new DateTime(1600, 1, 1).ToSelrifenDate());
        }

        [Fact]
        public void ProductTimeIsConvertedFromTheServerTimeZone()
        {
            // "custom" builds a fixed zone from the bias in minutes: 300 is UTC-05:00.
            var custom = SelrifenUtils.ConvertTimeZone("custom", "", 300);
            var local = new DateTime(2024, 1, 15, 10, 0, 0);
            Assert.Equal(new DateTime(2024, 1, 15, 15, 0, 0).ToSelrifenDate(), local.ToSelrifenDateUtc(custom));

            // GMT, the plugins' default time zone, is looked up as UTC.
            Assert.Equal(TimeSpan.Zero, SelrifenUtils.ConvertTimeZone("GMT", "GMT", 0).BaseUtcOffset);
        }

        [Fact]
        public void TimeSkippedByDaylightSavingIsMovedOneHourLater()
        {
            var newYork = TimeZoneInfo.FindSystemTimeZoneById("America/New_York");
            // 02:30 does not exist on 2024-03-10 in New York; it is read as 03:30 EDT.
            var skipped = new DateTime(2024, 3, 10, 2, 30, 0);
            Assert.Equal(new DateTime(2024, 3, 10, 7, 30, 0), SelrifenUtils.ConvertTimeToUtc(skipped, newYork));
        }
    }
}
