namespace Common.Enums
{
	/// <summary>
	/// How often a schedule group runs (column "frequency"). The callers use two sets of names for the
	/// same values: Daily (hour bits in Hourly) is eHourly, Weekly (day bits in Weekly) is eDaily,
	/// Minutes (every Interval minutes) is eInterval.
	/// </summary>
	public enum EScheduleFrequency
	{
		eHourly = 0,
		eDaily = 1,
		eMonthly = 2,
		eQuarterly = 3,
		eInterval = 4,

		Daily = eHourly,
		Weekly = eDaily,
		Monthly = eMonthly,
		Quarterly = eQuarterly,
		Minutes = eInterval,
	}
}
