namespace Common.Enums
{
	/// <summary>
	/// Priority of a schedule (column "priority"); the UI lists the names as "{0} Priority".
	/// </summary>
	public enum ESchedulePriority
	{
		Low = 1,
		Normal = 2,
		High = 3,
	}
}
