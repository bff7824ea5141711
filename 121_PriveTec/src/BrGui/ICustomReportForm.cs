/*
 * Report forms implement this contract. Callers give a form its custom report item, ask it to
 * update by stage, and check it for failure. Two extensions add export, either by path or shared
 * report id, or as CSV, HTML or GIF content. A reference type creates form instances.
 */
using System;
using AlvaNix.Common;
using AlvaNix.BrData;
using AlvaNix.BrGlobals;

namespace PriveTec.BrGui
{
	/// <summary>
	/// Stages named in UpdateReport calls; params lets a caller request several at once.
	/// </summary>
	public enum TReportUpdate
	{
		formcriteria,		// Query criteria are processed.
		quantitativedata,	// Quantitative data arrives.
		visualdisplay		// Report data is organized for display.
	};

	public interface ICustomReportForm
	{
		void Close();
		void SetCustomReport(IBrCustomReportItem customReport);
		void UpdateReport(params TReportUpdate[] updateTypes);
		void UpdateReportNoWait();
		bool HasFailure();
		void SetSharedReportId(int id);
	}

	public interface ILegacyExportableReport : ICustomReportForm
	{
		void ExportReport(string strReportPath, string strReportName);
		void ExportReport(int sharedReportId, string reportName);
	}

	public interface IBrReportRef
	{
		Type ReportType();
		/// <summary>
		/// Returns a new form instance of the type reported by ReportType.
		/// </summary>
		TBrBaseReportForm CreateInstance();
	}

	public interface IBrExportableReport : ICustomReportForm
	{
		TExportTypeSet GetSupportedExportTypes();
		IStringList ExportToCsv();
		IStringList ExportToHtml(bool isFileExport);
		TGifImage ExportToGif();
	}
}
