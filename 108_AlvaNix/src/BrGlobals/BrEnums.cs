/*
 * Declares load report periods and canonical backup levels; Unknown is ordinal zero, so a default
 * level reads as unknown.
 */
namespace AlvaNix.BrGlobals
{
	public enum TBrLoadReportType
	{
		loadDefaultByHour,
		loadDefaultByMinute,
		loadDaily,
		loadWeekly,
		load24By7
	}

	public enum TBrCanonicalLevel
	{
		Unknown,
		Archival,
		Differential,
		Full,
		Incremental,
		Manual,
		Other,
		Partial,
		Restore,
		Verify,
		DupRead,
		DupWrite,
		Skip,
		Severed,
		SyntheticFull
	}
}
