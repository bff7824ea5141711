/*
 * Declares export formats and date range kinds, the latter tagged with display strings.
 */
using AlvaNix.Common;

namespace AlvaNix.BrData
{
	public enum TExportType { disabled, html, csv, image }; // TExportType

	public enum TDateRangeType
	{
		[StringValues("Fixed")]
		drFixed,
		[StringValues("Floating")]
		drFloating
	} // TDateRangeType
}
