/*
 * Stores a report's exported output in the database under a shared report id. The inherited
 * template calls ExportReport, which exports each type the report supports and saves it through
 * TBrReportOutputDbo. A copy of the HTML is also written to a debug folder when that option is
 * set. The static ExportToFile and ExportToDatabase methods pick a handler, configure it, and run
 * the shared template flow.
 */
using System;
using System.IO;
using AlvaNix.BrDbo;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using PriveTec.BrGui;

namespace PriveTec.BrHtmGen
{
    public class TReportDatabaseExportHandler : TReportExporterTemplate, IDatabaseReportExportHandler
    {
        /// <summary>
        /// Holds -1 until SetSharedReportId is called. ExportToDatabase sets it before exporting,
        /// so output is stored under the caller's id.
        /// </summary>
        private Int32 _sharedReportId = -1;

        protected override void ExportReport(IBrExportableReport exportableReport, IBrCustomReportItem customReport)
        {
            TExportTypeSet setSupportedExports;
            IStringList textStrings;
            TGifImage imgGif = null;

            setSupportedExports = exportableReport.GetSupportedExportTypes();

            if (setSupportedExports.Contains(TExportType.html))
            {
                // Passing false marks this as a non-file export, so the report keeps its control
                // limits on.
                textStrings = exportableReport.ExportToHtml(false);

                // A null HTML result returns at once, so the CSV and image exports below are
                // skipped as well.
                if (textStrings == null) return;

                // The HTML is saved to the database even when it has no lines. Only the debug copy
                // below depends on the line count.
                TBrReportOutputDbo.SaveOutputText(_sharedReportId, TExportType.html, textStrings);

                // The debug copy is written only when there is output and the DebugFolder option
                // is not blank.
                if (textStrings.Count > 0)
                {
                    String strOutputPath = BrGlobalVariables.GetOptionValue<String>(TBrOptionCode.DebugFolder);

                    if (!String.IsNullOrWhiteSpace(strOutputPath))
                    {
                        var reportName = customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.reportname);

                        // A new temporary file name is made in the debug folder for each export,
                        // and the writer is opened without append.
                        using (StreamWriter streamWriter = new StreamWriter(Extensions.TempFileName(strOutputPath, "AltaVexReport", TExportType.html.ToString()), false))
                        {
                            streamWriter.WriteLine("<!DOCTYPE html>");
                            streamWriter.WriteLine("<html>");
                            streamWriter.WriteLine("<head>");
                            // The report name is written into the title with HTML encoding.
                            streamWriter.WriteLine("<title>{0}</title>", AlvaNix.Imports.TBrFileUtils.FilterTags(reportName));
                            streamWriter.WriteLine("</head>");
                            streamWriter.WriteLine("<body>");

                            foreach (String line in textStrings)
                                streamWriter.WriteLine(line);

                            streamWriter.WriteLine("</body>");
                            streamWriter.WriteLine("</html>");
                        }
                    }
                }

            }

            // Each supported type is exported and saved on its own, so a report that supports all
            // three stores three outputs under the same id.
            if (setSupportedExports.Contains(TExportType.csv))
            {
                IStringList xlsStrings = exportableReport.ExportToCsv();

                TBrReportOutputDbo.SaveOutputText(_sharedReportId, TExportType.csv, xlsStrings);
            }

            if (setSupportedExports.Contains(TExportType.image))
            {
                // The finally block disposes the image even if the export or the save throws. The
                // exception still reaches the caller.
                try
                {
                    imgGif = exportableReport.ExportToGif();
                    TBrReportOutputDbo.SaveOutputImage(_sharedReportId, imgGif);
                }
                finally
                {
                    imgGif = Extensions.DisposeObject(imgGif);
                }

            }
        }

        public void SetSharedReportId(Int32 sharedReportId)
        {
            _sharedReportId = sharedReportId;
        }

        public static void ExportToFile(ICustomReportForm reportForm, IBrCustomReportItem customReport, bool UpdateReport = true)
        {
            IFileReportExportHandler exportHandler;

            // Only forms that implement IBrExportableReport can be exported. Any other form fails
            // here, before any work is done.
            if (reportForm is IBrExportableReport)
            {
                exportHandler = new TReportFileExportHandler();
            }
            else
            {
                throw new Exception("ExportToFile: reportForm does not support export");
            }

            exportHandler.SetCustomReport(customReport);
            // File exports pass -1 as the id, and that id is used only in the log lines.
            ExportReport(exportHandler, reportForm, customReport, UpdateReport, -1);
        }

        public static void ExportToDatabase(int sharedReportId, ICustomReportForm reportForm, IBrCustomReportItem customReport, bool UpdateReport = true)
        {
            IDatabaseReportExportHandler exportHandler;

            if (reportForm is IBrExportableReport)
            {
                exportHandler = new TReportDatabaseExportHandler();
            }
            else
            {
                throw new Exception("ExportToDatabase: reportForm does not support export");
            }

            // The id must be set before the template runs, because ExportReport saves under
            // _sharedReportId.
            exportHandler.SetSharedReportId(sharedReportId);
            ExportReport(exportHandler, reportForm, customReport, UpdateReport, sharedReportId);
        }
    }
}
