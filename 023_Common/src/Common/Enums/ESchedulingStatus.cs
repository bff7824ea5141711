namespace Common.Enums
{
	/// <summary>
	/// Filter of the database operation list on whether the command is scheduled
	/// (@IsScheduled; -1 for no filtering).
	/// </summary>
	public enum ESchedulingStatus
	{
		All = -1,
		NotScheduled = 0,
		Scheduled = 1,
	}
}
