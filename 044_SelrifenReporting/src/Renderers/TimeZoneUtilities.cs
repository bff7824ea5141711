using System;

namespace Selrifen.Reporting.Renderers
{
    public static class TimeZoneUtilities
    {
        public static string CurrentTimeZone()
        {
            var tzi = TimeZoneInfo.Local;
            var dt = DateTime.Now;

            // Determine if the Local time zone is currently on Daylight Savings Time
            // Return the correct TimeZone name
            return TimeZone.CurrentTimeZone.IsDaylightSavingTime((dt)) ? tzi.DaylightName : tzi.StandardName;
        }
    }
}
