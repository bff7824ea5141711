namespace Common.Enums
{
	/// <summary>
	/// Check state of an assigned item in a tree: Intermediate marks an item shown grayed, for
	/// example a parent zone of an assigned zone.
	/// </summary>
	public enum ECheckedState
	{
		Checked = 1,
		Intermediate = 2,
	}
}
