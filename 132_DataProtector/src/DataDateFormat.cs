/*
 * Date orders, each tied by StringValue to a display text; values start at 1, not 0.
 */
using Selrifen.ManagedAPI;

namespace DataProtector
{
    public enum DataDateFormat : uint
    {
        [StringValue("Not specified")]
        NotSpecified = 1,
        [StringValue("M/D/Y")]
        MonthDayYear = 2,
        [StringValue("D/M/Y")]
        DayMonthYear = 3,
        [StringValue("Y/M/D")]
        YearMonthDay = 4,
    }
}
