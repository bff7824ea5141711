/*
 * Holds one interval with its timezone offset and a server id, all as public fields.
 */
using System;

namespace Entities
{
    public class TimeZoneOffsetItem
    {
        public DateTime dateFromUtc;
        public DateTime dateToUtc;
        public int timezoneOffset;
        public int server_id;

        /// <summary>
        /// Stores the dates as given, with no conversion, and sets server_id to -1 until a caller
        /// assigns it.
        /// </summary>
        public TimeZoneOffsetItem(DateTime dateFrom, DateTime dateTo, int tzo)
        {
            this.dateFromUtc = dateFrom;
            this.dateToUtc = dateTo;
            this.timezoneOffset = tzo;
            this.server_id = -1;
        }
    }
}
