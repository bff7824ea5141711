namespace Common.Enums
{
	/// <summary>
	/// Kind of schedule group (column "scheduletype").
	/// </summary>
	public enum EScheduleGroupType
	{
		RunCommand = 0,
		Daily = 1,
	}
}
