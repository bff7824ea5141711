/*
 * Parses date-time text in one of three numeric day, month and year orders, picking a 24-hour or
 * 12-hour pattern from how the text ends. It can then read the result as a time in a given zone
 * and convert it to UTC. The constructor fixes the order, and Parse can then be called repeatedly.
 */
using System;
using System.Globalization;

namespace Selrifen.ManagedAPI
{
    public class DateTimeParser
    {
        private string DateTimeFormat24Hour;
        private string DateTimeFormat12Hour;

        public DateFormats DateFormat { get; private set; }
        public TimeZoneInfo ConvertFromTimeZone { get; private set; }

        public DateTimeParser(DateFormats dateFormat, TimeZoneInfo fromTimeZone = null)
        {
            ConvertFromTimeZone = fromTimeZone;
            SetDateTimeFormat(dateFormat);
        }

        private void SetDateTimeFormat(DateFormats dateFormat)
        {
            DateFormat = dateFormat;
            switch (dateFormat)
            {
                // Undefined falls back to month/day/year. The single-letter d, M, H, h, m and s
                // fields accept one or two digits, so both 3/4/2021 9:5:0 and 03/04/2021 09:05:00
                // fit.
                case DateFormats.Undefined:
                case DateFormats.M_D_Y:
                    DateTimeFormat24Hour = "M/d/yyyy H:m:s";
                    DateTimeFormat12Hour = "M/d/yyyy h:m:s tt";
                    break;
                case DateFormats.D_M_Y:
                    DateTimeFormat24Hour = "d/M/yyyy H:m:s";
                    DateTimeFormat12Hour = "d/M/yyyy h:m:s tt";
                    break;
                case DateFormats.Y_M_D:
                    DateTimeFormat24Hour = "yyyy/M/d H:m:s";
                    DateTimeFormat12Hour = "yyyy/M/d h:m:s tt";
                    break;
                default:
                    // Only reached for a numeric value outside the enum.
                    throw new Exception(string.Format("Unknown date time format '{0}'.", dateFormat.ToString()));
            }
        }

        public DateTime Parse(string dateText)
        {
            DateTime d = DateTime.MinValue;

            string dateTimeFormat = DateTimeFormat24Hour;

            // Upper-casing lets lower-case am/pm suffixes match. A null dateText throws here.
            dateText = dateText.Trim().ToUpper();

            if ((dateText.EndsWith(" AM")) ||
                (dateText.EndsWith(" PM")))
            {
                dateTimeFormat = DateTimeFormat12Hour;
            }
            else if ((dateText.EndsWith(" A")) ||
                     (dateText.EndsWith(" P")))
            {
                // A bare A or P suffix is completed. Example: '3/4/2021 1:05:09 p' becomes
                // '3/4/2021 1:05:09 PM', which the 12-hour pattern reads as 13:05:09.
                dateText += "M";
                dateTimeFormat = DateTimeFormat12Hour;
            }

            // Invariant culture fixes the date separator as '/' and the AM/PM designators in
            // English. AllowWhiteSpaces tolerates extra spaces.
            if (DateTime.TryParseExact(dateText, dateTimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out d) == false)
            {
                throw new Exception(string.Format("Invalid date '{0}' for format '{1}'", dateText, dateTimeFormat));
            }

            if (ConvertFromTimeZone != null)
            {
                // The parsed value is read as wall-clock time in ConvertFromTimeZone, converted to
                // UTC, then marked Unspecified. A time that does not exist in that zone makes
                // ConvertTimeToUtc throw.
                d = new DateTime(TimeZoneInfo.ConvertTimeToUtc(d, ConvertFromTimeZone).Ticks, DateTimeKind.Unspecified);
            }

            return d;
        }

        public enum DateFormats
        {
            [StringValue("Undefined")]
            Undefined = 0,
            [StringValue("M/D/Y")]
            M_D_Y,
            [StringValue("D/M/Y")]
            D_M_Y,
            [StringValue("Y/M/D")]
            Y_M_D
        }
    }
}
