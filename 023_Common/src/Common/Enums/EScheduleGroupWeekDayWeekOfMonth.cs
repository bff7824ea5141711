namespace Common.Enums
{
	/// <summary>
	/// Week of the month of a monthly schedule on a week day (column "weekdayweekofmonth"), one-based.
	/// </summary>
	public enum EScheduleGroupWeekDayWeekOfMonth
	{
		First = 1,
	}
}
