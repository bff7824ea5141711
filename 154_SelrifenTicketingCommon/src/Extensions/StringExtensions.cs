/*
 * Parses text as a DateTimeOffset and returns its clock time without offset conversion, or null
 * when parsing fails.
 */
using System;

namespace Selrifen.Ticketing.Common.Extensions
{
    public static class StringExtensions
    {
        public static DateTime? ToDotNetDate(this string dateStr)
        {
            return DateTimeOffset.TryParse(dateStr, out var dateTimeOffset) ? (DateTime?)dateTimeOffset.DateTime : null;
        }
    }
}
