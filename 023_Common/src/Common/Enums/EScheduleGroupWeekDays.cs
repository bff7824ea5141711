using System;

namespace Common.Enums
{
	/// <summary>
	/// Days of the week a schedule runs (columns "weekly", "weekdayofmonth"): bit 0 is Monday, bit 6
	/// Sunday. Undefined (no day) is the first name and the days follow in order, as the UI reads the
	/// names by position.
	/// </summary>
	[Flags]
	public enum EScheduleGroupWeekDays
	{
		Undefined = 0,
		Monday = 1 << 0,
		Tuesday = 1 << 1,
		Wednesday = 1 << 2,
		Thursday = 1 << 3,
		Friday = 1 << 4,
		Saturday = 1 << 5,
		Sunday = 1 << 6,
		Alldays = Monday | Tuesday | Wednesday | Thursday | Friday | Saturday | Sunday,
	}
}
