using System;

namespace AlvaNix.Common
{
    /// <summary>
    /// A report's time range split into report days that start at the boundary hour: a day index
    /// counts days from the first report day; a time outside the range has index -1.
    /// </summary>
    public class TBcDateRange : IBcDateRange
    {
        private DateTime mv_dtFrom;
        private DateTime mv_dtTo;
        private int mv_nBoundaryHour;

        public TBcDateRange(DateTime dtFrom, DateTime dtTo, int nBoundaryHour = -1)
        {
            SetDateRange(dtFrom, dtTo, nBoundaryHour);
        }

        /// <summary>
        /// The start of the first report day.
        /// </summary>
        private DateTime FirstDayStart()
        {
            return ((DateTime)mv_dtFrom.FindCustomDate(mv_nBoundaryHour)).AddHours(mv_nBoundaryHour);
        }

        public int FindDayIndex(DateTime dtDateTime)
        {
            if (dtDateTime < mv_dtFrom || dtDateTime > mv_dtTo)
                return -1;
            return (int)Math.Floor((dtDateTime - FirstDayStart()).TotalDays);
        }

        public Date FindIndexDate(int nDayIndex)
        {
            return (Date)FindIndexDateTime(nDayIndex);
        }

        public DateTime FindIndexDateTime(int nDayIndex)
        {
            return FirstDayStart().AddDays(nDayIndex);
        }

        public int GetBoundaryHour()
        {
            return mv_nBoundaryHour;
        }

        /// <summary>
        /// The number of report days the range touches, at least 1.
        /// </summary>
        public int GetDayCount()
        {
            return Math.Max(1, (int)Math.Ceiling((mv_dtTo - FirstDayStart()).TotalDays));
        }

        public double GetDuration()
        {
            return (mv_dtTo - mv_dtFrom).TotalDays;
        }

        public Date GetFromDate() { return mv_dtFrom.FindCustomDate(mv_nBoundaryHour); }

        public DateTime GetFromDateTime() { return mv_dtFrom; }

        public Date GetToDate() { return mv_dtTo.FindCustomDate(mv_nBoundaryHour); }

        public DateTime GetToDateTime() { return mv_dtTo; }

        /// <summary>
        /// A boundary hour of -1 keeps midnight.
        /// </summary>
        public void SetDateRange(DateTime dtFrom, DateTime dtTo, int nBoundaryHour = -1)
        {
            mv_dtFrom = dtFrom;
            mv_dtTo = dtTo;
            mv_nBoundaryHour = nBoundaryHour < 0 ? 0 : nBoundaryHour;
        }
    }
}
