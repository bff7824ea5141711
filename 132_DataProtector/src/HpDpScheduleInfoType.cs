/*
 * Kinds of schedule information; Unknown is -1 and the rest run 0 to 12, from Disable to Time.
 */
namespace DataProtector
{
    internal enum HpDpScheduleInfoType
    {
        Unknown = -1,
        Disable = 0,
        Holiday = 1,
        Full = 2,
        Incremental = 3,
        Differential = 4,
        Copy = 5,
        Transactional = 6,
        Starting = 7,
        Only = 8,
        Every = 9,
        Exclude = 10,
        Occurence = 11,
        Time = 12,
    }
}
