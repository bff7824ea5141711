/*
 * Converts report dates between UTC and a given time zone. Conversion happens only in
 * ReportTimeZoneToDeviceTimeZone mode and only when the zone's TimeZoneId is not 200. In every
 * other case the date comes back unchanged.
 */
using System;
using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrData;

namespace AlvaNix.BrData
{
    public static class TReportTimeZoneConversionExtensions
    {
        public static DateTime ConvertTimeFromUtc(this TReportTimeZoneConversion timeZoneConversion, IBcTimeZone timeZone, DateTime dateValue)
        {
            var result = dateValue;
            // && stops at the first false test, so timeZone is read only in
            // ReportTimeZoneToDeviceTimeZone mode and other modes never touch it.
            if (timeZoneConversion == TReportTimeZoneConversion.ReportTimeZoneToDeviceTimeZone && timeZone.TimeZoneId != 200)
            {
                result = timeZone.ConvertTimeFromUtc(dateValue);
            }
            return result;
        } //ConvertTimeFromUtc

        public static DateTime ConvertTimeToUtc(this TReportTimeZoneConversion timeZoneConversion, IBcTimeZone timeZone, DateTime dateValue)
        {
            var result = dateValue;
            // Same tests as ConvertTimeFromUtc, so a date passed through one method and back
            // through the other returns to the mode it started in.
            if (timeZoneConversion == TReportTimeZoneConversion.ReportTimeZoneToDeviceTimeZone && timeZone.TimeZoneId != 200)
            {
                result = timeZone.ConvertTimeToUtc(dateValue);
            }
            return result;
        } //ConvertTimeToUtc
    }//TReportTimeZoneConversionExtensions
} //AlvaNix.BrData
