using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrDbo;

namespace AlvaNix.BrData
{
	/// <summary>
	/// Chooses whether report times are shifted to a time zone and custom day boundary, left
	/// unconverted, or kept in UTC.
	/// </summary>
	public enum TReportTimeZoneConversion
	{
		ReportTimeZoneToDeviceTimeZone,
		None,
		UTCToUTC
	} // TReportTimeZoneConversion
}
