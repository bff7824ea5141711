using AlvaNix.Common;
using AlvaNix.BrGlobals;
using AlvaNix.BrDbo;

namespace AlvaNix.BrData
{
	/// <summary>
	/// Chooses whether report times are shifted to a time zone and custom day boundary or left
	/// unconverted.
	/// </summary>
	public enum TReportTimeZoneConversion
	{
		rtcTimeZoneAndCustomDay,
		rtcNoTimeZoneNoCustomDay
	} // TReportTimeZoneConversion
}
