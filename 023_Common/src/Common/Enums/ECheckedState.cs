namespace Common.Enums
{
	/// <summary>
	/// Check state of an assigned item in a tree: Intermediate marks an item shown grayed, for
	/// example a parent zone of an assigned zone. Unchecked: an item none of the clients holds (the
	/// web UI's property steps send those they take away so, and serialization needs the value).
	/// </summary>
	public enum ECheckedState
	{
		Unchecked = 0,
		Checked = 1,
		Intermediate = 2,
	}
}
