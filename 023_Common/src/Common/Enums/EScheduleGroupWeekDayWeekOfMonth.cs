namespace Common.Enums
{
	/// <summary>
	/// Week of the month of a monthly schedule on a week day (column "weekdayweekofmonth"), one-based: the web UI's
	/// EDayofWeekNumber First..Last plus one; Undefined (0) for every other schedule.
	/// </summary>
	public enum EScheduleGroupWeekDayWeekOfMonth
	{
		Undefined = 0,
		First = 1,
		Second = 2,
		Third = 3,
		Fourth = 4,
		Last = 5,
	}
}
