/*
 * Daily, weekly and monthly occurrence kinds, numbered from 0.
 */
namespace DataProtector
{
    internal enum HpDpOccurenceType
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
    }
}
