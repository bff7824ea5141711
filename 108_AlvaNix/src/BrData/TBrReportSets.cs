using AlvaNix.Common;

namespace AlvaNix.BrData
{
	/// <summary>
	/// Holds the report sets attached to a custom report; all list behaviour comes from the base id
	/// list.
	/// </summary>
	public class TBrReportSets : TBcIdListData, IBrReportSets
    {
	}
}
