using System;
using AlvaNix.Common;
using AlvaNix.BrData;

namespace AlvaNix.BrDbo
{
	/// <summary>
	/// The editing side of IBrCustomReportDbo (rename, duplicate, save). Reports are edited in the
	/// web UI; this library only reads them, so these members are not supported here.
	/// </summary>
	public partial class TBrCustomReportDbo
	{
		public void ChangeReportName(string newReportName, int nReportId) { throw new NotSupportedException(); }

		public bool DoesReportNameExist(string newReportName, int nReportId) { throw new NotSupportedException(); }

		public IBrCustomReportItem DuplicateReport(int nReportId) { throw new NotSupportedException(); }

		public IBrCustomReportItem GetCustomReport(IBcIdListData customReportIds) { throw new NotSupportedException(); }

		public void SaveMultipleCustomReports(IBrCustomReportItem customReport, IBcIdListData customReportIds) { throw new NotSupportedException(); }

		public void SaveSingleCustomReport(IBrCustomReportItem customReport) { throw new NotSupportedException(); }
	}
}
