/*
 * Base for report export handlers in the template method pattern. The static ExportReport can
 * refresh a form from its custom report, then times and logs the export while the handler runs.
 * The handler's public ExportReport checks that the form can be exported, then passes it to the
 * subclass's abstract ExportReport.
 */
using System;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using PriveTec.BrGui;

namespace PriveTec.BrHtmGen
{
    public abstract class TReportExporterTemplate : IReportExportHandler
    {
        /// <summary>
        /// Subclasses implement the actual output here. They receive a form that has already been
        /// checked as IBrExportableReport.
        /// </summary>
        protected abstract void ExportReport(IBrExportableReport customReportForm, IBrCustomReportItem customReport);

        public void ExportReport(ICustomReportForm customReportForm, IBrCustomReportItem customReport)
        {
            IBrExportableReport exportableReport;

            exportableReport = customReportForm as IBrExportableReport;

            if (exportableReport == null)
                throw new Exception("TReportExporterTemplate.ExportReport: unsupported report type");

            ExportReport(exportableReport, customReport);
        }

        public static void ExportReport(IReportExportHandler exportHandler, ICustomReportForm reportForm, IBrCustomReportItem customReport, bool updateReport, int sharedReportID)
        {
            // When updateReport is set, the custom report is set on the form before UpdateReport,
            // so the update runs against that report. Passing false exports whatever the form
            // already holds.
            if (updateReport)
            {
                reportForm.SetCustomReport(customReport);
                reportForm.UpdateReport();
            }

            DateTime dtStart;
            dtStart = DateTime.Now;
            Logger.LogInfo(string.Format("Iteration (id {0}): Export started", sharedReportID));
            // An exception from the handler skips the completion log and reaches the caller.
            exportHandler.ExportReport(reportForm, customReport);
            Logger.LogInfo(string.Format("Iteration (id {0}): Export complete in {1}.", sharedReportID, Extensions.ToLoggingText(DateTime.Now - dtStart)));
        }
    }
}
