/*
 * Builds one export stream from a batch of saved chart reports, as either a landscape PDF or a
 * self-contained HTML page. Export chooses the format from the file type string. Both paths take
 * the saved reports in order, look up each one's report and report type in the lists held by the
 * additional info, and render its chart. The HTML path inlines each chart as a base64 PNG. The PDF
 * path passes each report to BuildPDF, and a named mutex makes concurrent PDF exports wait for one
 * another.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using AppServer.DataContracts;
using Entities.Reports;
using Selrifen.Reporting.Renderers;
using Selrifen.Reporting.Renderers.Icons;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace Selrifen.Reporting.ReportExporting
{
    internal class MsChartReportExporter : ReportExporter
    {
        private readonly SavedReport[] savedReports;
        private readonly string fileType;

        /// <summary>
        /// A null or empty file type is rejected here because Export needs it to pick the format.
        /// </summary>
        internal MsChartReportExporter(SavedReport[] reports, string fileType, Report report, AdditionalInfoExportReport additionalInfo) : base(report, additionalInfo, false)
        {
            if (string.IsNullOrEmpty(fileType)) throw new ArgumentException("File type parameter must have a value", nameof(fileType));
            savedReports = reports;
            this.fileType = fileType;
            this.additionalInfo = additionalInfo;
        }

        /// <summary>
        /// Returns a fixed count of one, however many saved reports are exported.
        /// </summary>
        public override int GetTotalRows() => 1;

        public override Stream Export(ServiceSecurityContext serviceContext = null)
        {
            // Only a case-insensitive match on "pdf" produces a PDF; any other non-empty value,
            // such as "html", produces HTML.
            if (string.Compare(fileType, "pdf", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return ExportPdfStream();
            }
            return ExportHtmlStream();
        }

        private Stream ExportHtmlStream()
        {
            var html = new CssAppender(additionalInfo.Use2020ReportIcons ? (IReportIconRepository<string>)new ReportIconRepository() : new ReportOldIconRepository(), additionalInfo.UseNewLookInEmailAndExports ? Resources.EmbeddedHtmlStyles : Resources.EmbeddedHtmlStylesLegacy);
            var html2 = new StringBuilder();

            html2.Append(RendererUtil.BuildDocumentStartHtml(string.Empty, string.Empty, string.Empty, html, new JsAppender()));

            foreach (var savedRep in savedReports)
            {
                // If no report matches, report and reportType stay null and the title falls back
                // to a null report name.
                var report = additionalInfo.reports.Find(r => r.Id == savedRep.reportderivedtype_id);
                var reportType = additionalInfo.repTypes.Find(rt => rt.Id == report?.ReportBaseTypeId);
                var title = WebUtility.HtmlEncode(string.IsNullOrEmpty(savedRep.savedreport_name) ? report?.Name : savedRep.savedreport_name);

                // In the legacy look the timestamp is appended to the title, while the new look
                // gives it a separate row below the chart.
                if (!additionalInfo.UseNewLookInEmailAndExports)
                {
                    title += additionalInfo.timestamp;
                }

                var chartImage = MSChartExporter.Export(savedRep, report, reportType, additionalInfo, 379, 800, 52, ChartImageFormat.Png);
                var base64String = FormatterUtils.ConvertImageToBase64(chartImage, ImageFormat.Png);

                html2.Append("<tr><td class=\"titlecell\">" + title + "</td></tr>");
                html2.Append("<tr><td class=\"chartcell\"><img src=\"data:image/png;base64," + base64String + "\" /></td></tr>");

                if (additionalInfo.UseNewLookInEmailAndExports)
                {
                    html2.Append("<tr><td class=\"criteriacell\">" + additionalInfo.timestamp + "</td></tr>");
                }

                if (savedRep.includeCriteria)
                {
                    // The footer combines a date string built for the configured time zone with
                    // the saved report's footer criteria.
                    var criteriaDateString = BuildCriteriaDateString(savedRep, additionalInfo.timeZoneID, additionalInfo.timeZoneName, additionalInfo.timeZone, additionalInfo.formatterDatetimeValue);
                    var criteriaHtml = FormatterUtils.BuildCriteriaFooterHtml(criteriaDateString, BuildFooterCriteria(savedRep), additionalInfo.UseNewLookInEmailAndExports);
                    html2.AppendFormat("<tr><td class=\"criteriacell\">{0}</td></tr>", criteriaHtml);
                }
            }

            html2.Append(RendererUtil.BuildDocumentCloseHtml(string.Empty));
            // The page is encoded as UTF-8 into a new memory stream that starts at position zero.
            return new MemoryStream(Encoding.UTF8.GetBytes(html2.ToString()));
        }

        private Stream ExportPdfStream()
        {
            var isNewMutex = false;
            // Initial ownership is granted only when this call creates the mutex; if it already
            // exists, the thread blocks in WaitOne until the other export releases it.
            var mutex = new Mutex(initiallyOwned: true, "ExportPdfStream", out isNewMutex);

            if (!isNewMutex)
            {
                mutex.WaitOne();
            }

            var returnStream = new MemoryStream();
            var document = new Document();

            try
            {
                Trace.TraceLog("Generating PDF for export");
                // Setting CloseStream to false stops document.Close from closing returnStream, so
                // the stream can still be rewound and returned.
                PdfWriter.GetInstance(document, returnStream).CloseStream = false;
                document.SetPageSize(PageSize.A4.Rotate());
                // Left and right margins are 50 points, and top and bottom keep the document's
                // defaults.
                document.SetMargins(50f, 50f, document.TopMargin, document.BottomMargin);
                document.Open();

                foreach (var savedRep in savedReports)
                {
                    var report = additionalInfo.reports.Find(r => r.Id == savedRep.reportderivedtype_id);
                    var reportType = additionalInfo.repTypes.Find(rt => rt.Id == report?.ReportBaseTypeId);
                    var title = string.IsNullOrEmpty(savedRep.savedreport_name) ? report?.Name : savedRep.savedreport_name;
                    BuildPDF(title, document, savedRep, report, reportType, additionalInfo);
                    // Every report, including the last, is followed by a page break.
                    document.NewPage();
                }
            }
            catch (Exception ex)
            {
                // Failures are logged with their stack trace and then rethrown unchanged.
                Trace.TraceErrorLog("Error generating PDF for export: " + ex.Message + ", " + ex.StackTrace);
                throw;
            }
            finally
            {
                Trace.TraceLog("Finished generating PDF for export");
                // The nested finally releases the mutex even if closing the document throws, so
                // later exports are not left waiting.
                try
                {
                    document.Close();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }

            // The stream is rewound so the caller reads the PDF from the start.
            returnStream.Position = 0;
            return returnStream;
        }

        public override string ExportAsBase64(ServiceSecurityContext serviceContext = null)
        {
            throw new NotImplementedException();
        }
    }
}
