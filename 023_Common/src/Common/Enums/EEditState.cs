namespace Common.Enums
{
	/// <summary>
	/// Edit state of a row in the UI's working table (EditState column): the UI stores 1 for an
	/// edited row, 2 for an added row and 3 for a deleted row.
	/// </summary>
	public enum EEditState
	{
		New = 0,
		Edited = 1,
		Added = 2,
		Deleted = 3,
	}
}
