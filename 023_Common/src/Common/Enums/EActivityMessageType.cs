namespace Common.Enums
{
	/// <summary>
	/// Severity of an activity log row (column "levelcode"); the same codes as
	/// DAL.ActivityLog.LevelCode, which writes them.
	/// </summary>
	public enum EActivityMessageType
	{
		error = 1,
		warning = 2,
		informational = 3,
	}
}
