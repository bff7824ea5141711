/*
 * Produces the Sf history report as HTML through the history model. The constructor binds the
 * model and copies global options into fields, so each form keeps the option values read at
 * creation. ExportToHtml makes sure data is loaded, builds a fresh criteria set from those fields
 * and the report item's attributes, and hands it to the model. It then turns on HTML mode and
 * output capture and returns the captured lines.
 */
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
		/// <summary>
		/// Starts with three groupings in order: none, by client, by target.
		/// </summary>
		private List<TBrSfHistoryGrouping> mv_anGroupBy;
		private int mv_nVolFinderDays;

		public TSfReportForm()
		{
			fv_moSfHistory = new TBrSfHistoryModel(this);

			FormCreate();
		}

		/// <summary>
		/// Reads each global option once; a later change to an option does not reach a form that
		/// already exists.
		/// </summary>
		protected void FormCreate()
		{
			mv_bNotifyOnlyOnError = false;
			mv_nAlwaysRedMask = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.SfAlwaysRedDefaultMask);
			mv_nAlwaysGreenMask = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.SfAlwaysGreenDefaultMask);
			mv_bIndicateOrangeStatus = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfIndicateOrangeStatus);
			mv_strOrangeStatusName = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.SfOrangeStatusName);
			mv_nHtmlLinesPerPage = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.HtmlMaxLinesPerPage);
			mv_anGroupBy = new List<TBrSfHistoryGrouping>();
			mv_anGroupBy.AddRange(new TBrSfHistoryGrouping[] { TBrSfHistoryGrouping.ByNone, TBrSfHistoryGrouping.ByClient, TBrSfHistoryGrouping.ByTarget });
			// True only when the backup start time option equals SFReportBackupDateTime; any other
			// value gives false.
			mv_bUseJobGroupDateTime = (BrGlobalVariables.GetOptionValue<TBrOptionValue>(TBrOptionCode.SfBackupStartTime) == TBrOptionValue.SFReportBackupDateTime);
			mv_bIncludeInactive = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfShowInactiveItems);
			mv_bConsiderServerErrors = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfConsiderServerErrors);
			mv_bDatesDescending = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfDateOrderDesc);
			mv_bOnlyShowLastRetry = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfOnlyShowLastRetry);
			mv_bOnlyShowBestRetry = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfOnlyShowBestRetry);
			mv_nTreatManualBackupAs = BrGlobalVariables.GetOptionValue<TBrOptionValue>(TBrOptionCode.SfTreatManualBackupAs);
			mv_bOnlyShowErrors = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfOnlyShowErrors);
			mv_nFailuresOnlyDays = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.SfFailuresOnlyDays);
			mv_bShowServerUpdateAge = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfShowServerUpdAge);
			mv_strZeroBytesOk = BrGlobalVariables.GetOptionValue<string>(TBrOptionCode.SfZeroBytesGreen);
			mv_bHtmlExportAsTree = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfHtmlTree);
			mv_bHtmlEmitDrillDown = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfAllowDetailDrilldown);
			mv_bHtmlDetailShowServerMsgs = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfDetailShowServerMsgs);
			mv_bHtmlHighlightVisited = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfHighlightVisited);
			mv_bHtmlShowFlyovers = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfShowFlyovers);
			mv_bHtmlRepeatDateHeading = BrGlobalVariables.GetOptionValue<bool>(TBrOptionCode.SfRepeatDateHeading);
			mv_nVolFinderDays = BrGlobalVariables.GetOptionValue<int>(TBrOptionCode.SfVolFinderDays);
			mv_stlVolFinderBackups = new TStringList();

			// Starts in plain mode, so a first fetch in ExportToHtml is not formatted as HTML.
			fv_moSfHistory.SetHtmlFormat(false);
		}

		/// <summary>
		/// HTML is the only export type offered.
		/// </summary>
		public TExportTypeSet GetSupportedExportTypes()
		{
			return new TExportTypeSet(TExportType.html);
		}

		/// <summary>
		/// A file export (isFileExport true) passes false to SetControlLimits, and an interactive
		/// one passes true.
		/// </summary>
		public IStringList ExportToHtml(bool isFileExport)
		{
			// Update data.
			fv_moSfHistory.SetControlLimits(!isFileExport);
			IBrSfHistoryData sfhd = fv_moSfHistory.GetSfHistoryData();
			// With no history loaded, a plain update fills the model before the HTML pass.
			if (sfhd == null)
			{
				fv_moSfHistory.SetHtmlFormat(false);
				fv_moSfHistory.WaitUpdate();
			}
			
			// Add query criteria.
			IBrScalarQueryCriteriaData qc = new TBrScalarQueryCriteriaData();
			qc.AddCriteria(TBrQueryCriteriaCode.SharedReportId, SharedReportId.ToString(), false);
			qc.AddCriteria(TBrQueryCriteriaCode.ReportId, GetReportId().ToString(), false);
			qc.AddCriteria(TBrQueryCriteriaCode.ReportOutputFileName, GetReportName(), false);
			// The job type and sort direction come from the custom report item's attributes as
			// strings.
			qc.AddCriteria(TBrQueryCriteriaCode.iJobType, mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.jobtypekeyword), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iSortDirection, mv_customReport.Attributes.GetAttributeValue<string>(TBrCustomReportAttribute.descending), false);
			qc.AddCriteria(TBrQueryCriteriaCode.iShowNonZero, GetReportName(), false);
			// Boolean options become "Yes" entries only when set; if the entry is absent, the
			// feature stays off.
			if (mv_bUseJobGroupDateTime)
				qc.AddCriteria(TBrQueryCriteriaCode.SfSelectByGroupDate, "Yes", false);
			if (mv_bUseUncertainByteCounts)
				qc.AddCriteria(TBrQueryCriteriaCode.IncludeUncertainBytes, "Yes", false);
			if (mv_bDatesDescending)
				qc.AddCriteria(TBrQueryCriteriaCode.SfDateOrderDesc, "Yes", false);
			if (mv_bShowServerUpdateAge)
				qc.AddCriteria(TBrQueryCriteriaCode.SfShowServerUpdateAge, "Yes", false);
			if (mv_bOnlyShowErrors)
			{
				qc.AddCriteria(TBrQueryCriteriaCode.SfOnlyShowErrors, "Yes", false);
				// The day limit is added only together with only-errors, and only when positive: a
				// value of 7 adds "7", while 0 or a negative value adds nothing.
				if (mv_nFailuresOnlyDays > 0)
					qc.AddCriteria(TBrQueryCriteriaCode.SfFailuresOnlyDays, mv_nFailuresOnlyDays.ToString(), false);
			}
			// Adds the HTML layout entries before the set reaches the model, so SetQueryCriteria
			// sees the whole set.
			GetQueryCriteriaFromReportProperties(qc);
			fv_moSfHistory.SetQueryCriteria(qc);

			// Update grid.
			fv_moSfHistory.SetHtmlFormat(true);
			fv_moSfHistory.SetCaptureOutput(true);
			sfhd = fv_moSfHistory.GetSfHistoryData();
			fv_moSfHistory.SetWritableData(sfhd);
			fv_moSfHistory.WaitUpdate();
			
			// Export grid.
			return fv_moSfHistory.GetDboOutput();
		}

		public override TBrStoppableModel GetModel()
		{
			return fv_moSfHistory;
		}

		public IStringList ExportToCsv()
		{
			throw new System.NotImplementedException(); // method or operation is not implemented;
		}

		public TGifImage ExportToGif()
		{
			throw new System.NotImplementedException(); // method or operation is not implemented;
		}

		public override void ExportReport(string strReportPath, string strReportName)
		{
			throw new System.NotImplementedException(); // method or operation is not implemented;
		}

		protected override void ClearOldReport()
		{
		}

		protected override void RefreshReport()
		{
		}

		/// <summary>
		/// Adds HTML layout criteria to qc. Drill-down and server messages are inverted: when their
		/// option is off, an omission entry (SfNoDrillDown, SfDetailOmitServerMsgs) is added
		/// instead.
		/// </summary>
		protected void GetQueryCriteriaFromReportProperties(IBrScalarQueryCriteriaData qc)
		{
			if (mv_bNotifyOnlyOnError)
				qc.AddCriteria(TBrQueryCriteriaCode.SfOnlyNotifyOnError, "Yes", false);
			if (mv_bHtmlExportAsTree)
				qc.AddCriteria(TBrQueryCriteriaCode.SfHtmlTree, "Yes", false);
			if (!mv_bHtmlEmitDrillDown)
				qc.AddCriteria(TBrQueryCriteriaCode.SfNoDrillDown, "Yes", false);
			if (!mv_bHtmlDetailShowServerMsgs)
				qc.AddCriteria(TBrQueryCriteriaCode.SfDetailOmitServerMsgs, "Yes", false);
			if (mv_bHtmlHighlightVisited)
				qc.AddCriteria(TBrQueryCriteriaCode.SfHighlightVisited, "Yes", false);
			// Flyovers turn on if either the option is set or the form's current criteria hold a
			// non-empty SfShowFlyovers value; an empty or null value there counts as off.
			if (mv_bHtmlShowFlyovers || !string.IsNullOrEmpty(fv_queryCriteria.GetCriteria().GetValue(TBrQueryCriteriaCode.SfShowFlyovers)))
				qc.AddCriteria(TBrQueryCriteriaCode.SfShowFlyovers, "Yes", false);
			if (mv_bHtmlRepeatDateHeading)
				qc.AddCriteria(TBrQueryCriteriaCode.SfRepeatDateHeading, "Yes", false);
			// The style sheet is copied unchanged from the form's current criteria, and lines per
			// page comes from the value read at creation.
			qc.AddCriteria(TBrQueryCriteriaCode.StyleSheet, fv_queryCriteria.GetCriteria().GetValue(TBrQueryCriteriaCode.StyleSheet), false);
			qc.AddCriteria(TBrQueryCriteriaCode.LinesPerPage, mv_nHtmlLinesPerPage.ToString(), false);
		}
	}
}
