/*
 * One UTC interval with its offset; the constructor sets server_id to -1, so an item keeps -1
 * until a server is assigned.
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

        public TimeZoneOffsetItem(DateTime dateFrom, DateTime dateTo, int tzo)
        {
            dateFromUtc = dateFrom;
            dateToUtc = dateTo;
            timezoneOffset = tzo;
            server_id=-1;
        }
    }
}
