namespace Common.Enums
{
	/// <summary>
	/// Alert outcome types (AlertConfig.OutcomeTypeId): the UI treats 1 as email and 2 as opening
	/// tickets in a ticketing system.
	/// </summary>
	public enum AlertTypes
	{
		EMAIL = 1,
		GENERATEINCIDENTS = 2,
	}
}
