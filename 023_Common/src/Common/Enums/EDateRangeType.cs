namespace Common.Enums
{
	/// <summary>
	/// The "DateRangeType" report criterion, stored by name: Custom takes the range from the
	/// FromDatetime/ToDatetime criteria (the predefined ranges are compared as text where read).
	/// </summary>
	public enum EDateRangeType
	{
		Custom,
	}
}
