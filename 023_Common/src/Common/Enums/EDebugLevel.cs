namespace Common.Enums
{
	/// <summary>
	/// Debug level of a server's data collection (column "debuglevel"). Values as the UI's copy
	/// (TormeVan.CommonUI.EDebugLevel: Disabled 0, Medium 100, High 127).
	/// </summary>
	public enum EDebugLevel
	{
		DebugOff = 0,
		LogSQL = 100,
		All = 127,
	}
}
