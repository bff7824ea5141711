/*
 * Static entry points that build an exporter through ReportExporter.Create and run it at once,
 * returning either a stream or a base64 string. The first two accept several saved reports with an
 * optional cache and requestor. The third handles one saved report without a cache.
 */
using Entities.Reports;
using Common.Enums;
using System.Data.SQLite;
using System.IO;

namespace Selrifen.Reporting.ReportExporting
{
    public class Export
    {
        //will take in either a saved report or a dashboard 
        public static Stream ExportReportOrDashboard(SavedReport[] reports, string fileType, bool unzonedClientsVisible,
            SQLiteConnection reportCache, AdditionalInfoExportReport additionalInfo, EReportDataActionType requestor = EReportDataActionType.Export)
        {
            // requestor defaults to Export and is handed to Create together with the cache.
            return ReportExporter.Create(reports, fileType, reportCache, additionalInfo, requestor).Export();
        }

        public static string ExportReportOrDashboardAsBase64(SavedReport[] reports, string fileType,
            bool unzonedClientsVisible, SQLiteConnection reportCache, AdditionalInfoExportReport additionalInfo, EReportDataActionType requestor = EReportDataActionType.Export)
        {
            return ReportExporter.Create(reports, fileType, reportCache, additionalInfo, requestor).ExportAsBase64();
        }

		/// <summary>
		/// If Create returns an exporter of another type, the as-cast yields null and the Export
		/// call throws NullReferenceException.
		/// </summary>
		public static Stream ExportMetricsRollupReport(SavedReport savedReport, string filetype, AdditionalInfoExportReport additionalInfo)
		{
			var exporter = ReportExporter.Create(savedReport, filetype, null, additionalInfo) as TabularReportExporter;

			return exporter.Export();
		}
	}
}
