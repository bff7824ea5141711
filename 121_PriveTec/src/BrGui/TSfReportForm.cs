using System.Collections.Generic;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;
using AlvaNix.BrModels;

namespace PriveTec.BrGui
{
	public class TSfReportForm : TBrDateTimeDrilldownReportForm, IBrExportableReport, ICustomReportForm
	{
		private TBrSfHistoryModel fv_moSfHistory = null;
		private int mv_nAlwaysRedMask;
		private int mv_nAlwaysGreenMask;
		private int mv_nFailuresOnlyDays;
		private bool mv_bIncludeInactive;
		private bool mv_bUseJobGroupDateTime;
		private bool mv_bConsiderServerErrors;
		private bool mv_bDatesDescending;
		private bool mv_bOnlyShowLastRetry;
		private bool mv_bOnlyShowBestRetry;
		private bool mv_bOnlyShowErrors;
		private bool mv_bNotifyOnlyOnError;
		private TBrOptionValue mv_nTreatManualBackupAs;
		private bool mv_bIndicateOrangeStatus;
		private string mv_strOrangeStatusName;
		private string mv_strZeroBytesOk;
		private bool mv_bShowServerUpdateAge;
		private TStringList mv_stlVolFinderBackups;
		private bool mv_bHtmlExportAsTree;
		private bool mv_bHtmlEmitDrillDown;
		private bool mv_bHtmlDetailShowServerMsgs;
		private bool mv_bHtmlHighlightVisited;
		private bool mv_bHtmlRepeatDateHeading;
		private bool mv_bHtmlShowFlyovers;
		private int mv_nHtmlLinesPerPage;
		private List<TBrSfHistoryGrouping> mv_anGroupBy;
		private int mv_nVolFinderDays;

		public TSfReportForm()
		{
			fv_moSfHistory = new TBrSfHistoryModel(this);

			FormCreate();
		}

		protected void FormCreate()
		{
			mv_bNotifyOnlyOnError = false;
			// Days-of-week masks are read once at construction, so option changes made later do
			// not reach an existing form.
			mv_nAlwaysRedMask = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DaysOfWeek);
			mv_nAlwaysGreenMask = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.IdDaysOfWeek);
			mv_bIndicateOrangeStatus = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.ShowStoredManJobStatus);
			mv_strOrangeStatusName = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.StoredManJobName);
			mv_nHtmlLinesPerPage = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.HtmLinesPerPageNew);
			mv_anGroupBy = new List<TBrSfHistoryGrouping>();
			// Grouping levels start as none, then computer, then catalog.
			mv_anGroupBy.AddRange(new TBrSfHistoryGrouping[] { TBrSfHistoryGrouping.none, TBrSfHistoryGrouping.computer, TBrSfHistoryGrouping.catalog });
			// True only when the job-date option selects the start of the group; any other value
			// sorts and filters by the job's own time.
			mv_bUseJobGroupDateTime = (BrGlobalVariables.GetOptionValue<TBrOptionValue>(TBrOptionCode.JobDateForSortAndFilter) == TBrOptionValue.startOfGroup);
			mv_bIncludeInactive = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.ShowInactiveServers);
			mv_bConsiderServerErrors = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.iUseLastSyncChecksum);
			mv_bDatesDescending = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SortDirection);
			mv_bOnlyShowLastRetry = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.RetryJobsShowLast);
			mv_bOnlyShowBestRetry = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.RetryJobsShowBest);
			mv_nTreatManualBackupAs = BrGlobalVariables.GetOptionValue<TBrOptionValue>(TBrOptionCode.ManualBackups);
			mv_bOnlyShowErrors = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.ShowNonZeroTerminationStatusOnly);
			mv_nFailuresOnlyDays = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.DaysToIncludeInNonZeroTerminationReports);
			mv_bShowServerUpdateAge = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.ShowAgeOfLastServerUpdate);
			mv_strZeroBytesOk = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.ZeroBytesAsWarning);
			mv_bHtmlExportAsTree = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlExportAsTree);
			mv_bHtmlEmitDrillDown = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlEmitDetailDrillDown);
			mv_bHtmlDetailShowServerMsgs = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlServerMessages);
			mv_bHtmlHighlightVisited = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlHighlightVisitedLinks);
			mv_bHtmlShowFlyovers = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlShowFlyovers);
			mv_bHtmlRepeatDateHeading = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.HtmlHeadingEachPage);
			mv_nVolFinderDays = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.VolFinderDaysToSearch);
			mv_stlVolFinderBackups = new TStringList();

			// Plain format at first, so a data fetch before export builds no HTML output.
			fv_moSfHistory.SetHtmlFormat(false);
		}

		public TExportTypeSet GetSupportedExportTypes()
		{
			return new TExportTypeSet(TExportType.xHtml5);
		}

		public IStringList ExportToHtml(bool isFileExport)
		{
			// Update data.
			fv_moSfHistory.SetControlLimits(!isFileExport);
			IBrSfHistoryData sfhd = fv_moSfHistory.GetSfHistoryData();
			// Data is loaded in plain format only when the model has none, so an export reuses
			// data already loaded.
			if (sfhd == null)
			{
				// Plain format is forced for this fetch so loading the data does not also produce
				// HTML output.
				fv_moSfHistory.SetHtmlFormat(false);
				fv_moSfHistory.WaitUpdate();
			}
			
			// Add query criteria.
			IBrScalarQueryCriteriaData qc = new TBrScalarQueryCriteriaData();
			qc.AddCriteria(TBrQueryCriteriaCode.iSharedReportId, SharedReportId.ToString(), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iReportID, GetReportId().ToString(), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iPrefFileName, GetReportName(), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iJobType, mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.JobTypeKeyword), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iSortDirection, mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.Descending), false);
			// The iShowNonZero entry carries the report name, not a yes or no flag.
			qc.AddCriteria(TBrQueryCriteriaCode.iShowNonZero, GetReportName(), false);
			if (mv_bUseJobGroupDateTime)
				qc.AddCriteria(TBrQueryCriteriaCode.iUseJobGroupDatetime, "Yes", false);
			if (mv_bUseUncertainByteCounts)
				qc.AddCriteria(TBrQueryCriteriaCode.bUncertainBytesAsW, "Yes", false);
			if (mv_bDatesDescending)
				qc.AddCriteria(TBrQueryCriteriaCode.sortDir, "Yes", false);
			if (mv_bShowServerUpdateAge)
				qc.AddCriteria(TBrQueryCriteriaCode.bsUpdateAge, "Yes", false);
			if (mv_bOnlyShowErrors)
			{
				qc.AddCriteria(TBrQueryCriteriaCode.nonzeroReport, "Yes", false);
				// The day limit is sent only with the errors-only flag and only when positive, so
				// zero or a negative value leaves the range open.
				if (mv_nFailuresOnlyDays > 0)
					qc.AddCriteria(TBrQueryCriteriaCode.iMaxDaysNzOk, mv_nFailuresOnlyDays.ToString(), false);
			}
			// Display options are added after the filter criteria and go into the same criteria
			// object, which is handed to the model next.
			GetQueryCriteriaFromReportProperties(qc);
			fv_moSfHistory.SetQueryCriteria(qc);

			// Update grid.
			fv_moSfHistory.SetHtmlFormat(true);
			fv_moSfHistory.SetCaptureOutput(true);
			// Data is read again because the fetch above may have loaded it after the first read.
			sfhd = fv_moSfHistory.GetSfHistoryData();
			fv_moSfHistory.SetWritableData(sfhd);
			// Output must be captured before this update runs, or GetDboOutput has nothing to
			// return.
			fv_moSfHistory.WaitUpdate();
			
			// Export grid.
			return fv_moSfHistory.GetDboOutput();
		}

		public override TBrStoppableModel GetModel()
		{
			return fv_moSfHistory;
		}

		protected override void ClearOldReport()
		{
		}

		protected override void RefreshReport()
		{
		}

		/// <summary>
		/// Adds HTML display options to qc. Most are added only as "Yes" when set; style sheet and
		/// lines per page are always added.
		/// </summary>
		protected void GetQueryCriteriaFromReportProperties(IBrScalarQueryCriteriaData qc)
		{
			if (mv_bNotifyOnlyOnError)
				qc.AddCriteria(TBrQueryCriteriaCode.bNotifyOnlyNz, "Yes", false);
			if (mv_bHtmlExportAsTree)
				qc.AddCriteria(TBrQueryCriteriaCode.uiHtmlAsTree, "Yes", false);
			// These two flags are added when the option is off, so "Yes" stands for the option
			// being disabled.
			if (!mv_bHtmlEmitDrillDown)
				qc.AddCriteria(TBrQueryCriteriaCode.iLinkMessages, "Yes", false);
			if (!mv_bHtmlDetailShowServerMsgs)
				qc.AddCriteria(TBrQueryCriteriaCode.iServerLogAsLink, "Yes", false);
			if (mv_bHtmlHighlightVisited)
				qc.AddCriteria(TBrQueryCriteriaCode.iUseSeenLink, "Yes", false);
			// Flyovers turn on from either the user option or a non-empty flyover value in the
			// form's existing criteria.
			if (mv_bHtmlShowFlyovers || !string.IsNullOrEmpty(fv_queryCriteria.GetCriteria().GetValue(TBrQueryCriteriaCode.iFlyovers)))
				qc.AddCriteria(TBrQueryCriteriaCode.iFlyovers, "Yes", false);
			if (mv_bHtmlRepeatDateHeading)
				qc.AddCriteria(TBrQueryCriteriaCode.BookheadingE, "Yes", false);
			qc.AddCriteria(TBrQueryCriteriaCode.StyleSheet, fv_queryCriteria.GetCriteria().GetValue(TBrQueryCriteriaCode.StyleSheet), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iLinesPerPage, mv_nHtmlLinesPerPage.ToString(), false);
		}
	}
}
