using System.Collections.Generic;

namespace SharedCommon.Constants
{
    /// <summary>
    /// Date and time display patterns by the "VpConnectDateFormat" setting's (upper-cased) name.
    /// ISO is the setting's default.
    /// </summary>
    public static class FormatingConstants
    {
        public class DateTimeFormat
        {
            public DateTimeFormat(string generalDateTimePatternLongTime, string shortDatePattern)
            {
                GeneralDateTimePatternLongTime = generalDateTimePatternLongTime;
                ShortDatePattern = shortDatePattern;
            }

            /// <summary>Date with the time to the second.</summary>
            public string GeneralDateTimePatternLongTime { get; }

            /// <summary>Date only.</summary>
            public string ShortDatePattern { get; }
        }

        public static readonly Dictionary<string, DateTimeFormat> DateTimeFormats = new Dictionary<string, DateTimeFormat>
        {
            ["ISO"] = new DateTimeFormat("yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd"),
        };
    }
}
