/*
 * Turns a set of saved reports into one dashboard document, either a PDF or an HTML page, and can
 * also return it base64 encoded. Export chooses the format from the file type. The HTML path
 * writes each report's title, optional description, chart image, timestamp and optional criteria
 * as table rows between fixed start and end markup. The PDF path hands each report to BuildPDF on
 * its own landscape A4 page. Both paths read one chart image file named in the additional info and
 * delete it once after the loop. A named mutex lets only one PDF export run at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Data.SQLite;
using System.Threading;
using Entities.Reports;
using Selrifen.Reporting.Renderers;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Image = iTextSharp.text.Image;
using System.Drawing;
namespace Selrifen.Reporting.ReportExporting
{
    /// <summary>
    ///     Class optimized to produce report dashboard files.
    /// </summary>
    internal class HighChartsReportExporter : ReportExporter
    {
        /// <summary>
        /// Rendered in array order; an empty array gives a document with header markup but no
        /// report content.
        /// </summary>
        private readonly SavedReport[] savedReports;
        private readonly string fileType;

        internal HighChartsReportExporter(SavedReport[] reports, string fileType, Report rep, AdditionalInfoExportReport additionalInfo)  :
            base(rep, additionalInfo, false)
        {
            // Rejects null and empty values up front, so Export can call ToUpper on fileType
            // without a null check.
            if (string.IsNullOrEmpty(fileType))
                throw new ArgumentException(@"File type parameter must have a value", nameof(fileType));
            savedReports = reports;
            this.fileType = fileType;
        }


        /// <summary>
        /// Fixed at one no matter how many saved reports are included.
        /// </summary>
        public override int GetTotalRows()
        {
            return 1;
        }

        public override string ExportAsBase64(System.ServiceModel.ServiceSecurityContext serviceContext = null)
        {
            using (var output = new MemoryStream())
            {
                // Both format paths return a MemoryStream positioned at its start, so CopyTo takes
                // the whole document.
                Export(serviceContext).CopyTo(output);
                return Convert.ToBase64String(output.ToArray());
            }
        }


        // this method produces an Html Stream (if fileType is not PDF)
        public override Stream Export(System.ServiceModel.ServiceSecurityContext serviceContext = null)
        {
            // Comparison ignores case, e.g. "pdf" and "Pdf" both give a PDF; any other value, such
            // as "html" or "xlsx", yields the HTML stream.
            return fileType.ToUpper().Equals("PDF")
                ? ExportPdfStream()
                : ExportHtmlStream();
        }


    #region helper methods for ExportHtmlStream()
        static string BuildDocumentStartHtml(string logoBase64)
        {
            // The CSS resource is filled positionally with these thirteen images, so their order
            // must match the placeholders in the resource text.
            var styleBlock = string.Format(Resources.HtmlEmailReports_CssStyleBlock,
                FormatterUtils.RedXBase64,
                FormatterUtils.GreenCheckBase64,
                FormatterUtils.YellowDashBase64,
                FormatterUtils.GreyCheckBase64,
                FormatterUtils.NoteBase64,
                FormatterUtils.IpFailedBase64,
                FormatterUtils.IpQueuedBase64,
                FormatterUtils.IpInProgressBase64,
                FormatterUtils.IpMissedWindowBase64,
                FormatterUtils.IpFutureBase64,
                FormatterUtils.IpRestartedBase64,
                FormatterUtils.IpSeveredBase64,
                FormatterUtils.IpSuccessBase64);

            var sb = new StringBuilder();
            sb.AppendLine(Resources.HtmlEmailReports_HtmlStartTags);
            sb.AppendLine("<head>");
            sb.AppendLine(styleBlock);
            sb.AppendLine("<title></title>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");
            sb.AppendLine("<!-- MESSAGE PLACEHOLDER -->");
            sb.AppendLine("<div>");
            sb.AppendLine($"<img src=\"{logoBase64}\" /><br />");
            sb.AppendLine("<span></span><br />");
            sb.AppendLine("<span></span><br />");
            // Opens the table that every report row is appended to; BuildDocumentCloseHtml closes
            // it, so the two must always be used as a pair.
            sb.AppendLine("<table style=\"border:none;\">");
            return sb.ToString();
        }

        static string BuildDocumentCloseHtml()
        {
            var sb = new StringBuilder();
            sb.AppendLine("</table>");
            sb.AppendLine("<!-- CRITERIA FOOTER PLACEHOLDER -->");
            sb.AppendLine(Resources.HtmlEmailReports_HtmlEndTags);
            return sb.ToString();
        }
    #endregion

    #region helper methods for exports/emailed reports
        // this stream will only be used if the requested format is NOT PDF
        private Stream ExportHtmlStream()
        {
            var sb = new StringBuilder();
            sb.Append(BuildDocumentStartHtml(additionalInfo.logoBase64));

            string imageFilePath = null;
            // loop through each individual saved report
            foreach (var savedRep in savedReports)
            {
                // When no report matches, rep is null and the fallback name is null too, so the
                // title cell is empty unless the timestamp is appended below.
                var rep = additionalInfo.reports.Find(r => r.Id == savedRep.reportderivedtype_id);
                
                var savedTitle = !string.IsNullOrEmpty(savedRep.savedreport_name)
                    ? savedRep.savedreport_name
                    : rep?.Name;

                // Old look: the timestamp is glued onto the title text; the new look gives it its
                // own row under the chart instead.
                if (!additionalInfo.UseNewLookInEmailAndExports)
                    savedTitle += additionalInfo.timestamp;

                // Reloaded on each pass from the same path, so imageFilePath is set whenever the
                // loop has run at least once.
                var bitMap = HighChartsExporter.Export(additionalInfo, out imageFilePath);
                var base64 = FormatterUtils.ConvertImageToBase64(bitMap, System.Drawing.Imaging.ImageFormat.Png); 

                // Only the title is HTML-encoded here, e.g. "A&B" becomes "A&amp;B".
                sb.Append($"<tr>" +
                         $"<td class=\"titlecell\">{WebUtility.HtmlEncode(savedTitle)}</td>" +
                         $"</tr>");

                // The description row appears only when the flag is set and the text is non-empty.
                if (savedRep.includeReportDescription && 
                    !string.IsNullOrEmpty(savedRep.savedreport_description))                
                    sb.AppendLine($"{FormatterUtils.BuildReportDescriptionHtml(savedRep.savedreport_description)}");
                
                sb.Append($"<tr>" +
                          $"<td class=\"chartcell\">" +
                          $"<img src=\"data:image/png;base64,{base64}\" />" +
                          $"</td>" +
                          $"</tr>");

                // Disposing frees the lock that Image.FromFile keeps on the file; this must happen
                // before the File.Delete after the loop.
                bitMap.Dispose();

                // timestamp
                if (additionalInfo.UseNewLookInEmailAndExports)
                    sb.Append($"<tr><td class=\"criteriacell\">{additionalInfo.timestamp}</td></tr>");

                sb.AppendLine("<!-- MESSAGE_RFX_MAILING_REPORT_BODY PLACEHOLDER -->");

                if (savedRep.includeCriteria)
                {
                    // Date text uses the time zone id, name, zone and date format carried in
                    // additional info.
                    var criteria = FormatterUtils.BuildCriteriaFooterHtml(
                        BuildCriteriaDateString(
                            savedRep,
                            additionalInfo.timeZoneID,
                            additionalInfo.timeZoneName,
                            additionalInfo.timeZone,
                            additionalInfo.formatterDatetimeValue),
                        BuildFooterCriteria(savedRep),
                        additionalInfo.UseNewLookInEmailAndExports);
                    
                    // The criteria HTML is inserted as built, inside its own table cell.
                    sb.AppendFormat("<tr><td class=\"criteriacell\">{0}</td></tr>", criteria);
                }
            }//end of saved reports loop

            // All reports share one image file, so it is removed once after the loop.
            if (imageFilePath != null)
                File.Delete(imageFilePath);

            // Closing markup is appended even when no report rows were written.
            sb.Append(BuildDocumentCloseHtml());
            // GetBytes adds no byte order mark, and the new MemoryStream starts at position 0.
            var byteArray = Encoding.UTF8.GetBytes(sb.ToString());
            return new MemoryStream(byteArray);

            
        }

        // this stream will only be used if the requested format is PDF
        private Stream ExportPdfStream()
        {

            bool result;
            // With initiallyOwned true, a newly created mutex is already held here; if it already
            // existed, WaitOne blocks until the other PDF export releases it.
            var mutex = new Mutex(true, "ExportPdfStream", out result);
            if (!result)
            {
                mutex.WaitOne();
            }

            // ms outlives the document and is returned to the caller.
            var ms = new MemoryStream();
            var doc = new Document();

            try
            {
                // Trace is the library's own logger in this namespace, as System.Diagnostics is
                // not imported.
                Trace.TraceLog("Generating PDF for export");

                var pdfDoc = PdfWriter.GetInstance(doc, ms);
                // Keeps ms open when the document closes, so it can be rewound and returned.
                pdfDoc.CloseStream = false;

                // A4 = 297 x 210  - Rotate option returns a Landscape document (297 x 210)
                doc.SetPageSize(PageSize.A4.Rotate());
                // Only the left and right margins change, to 50 points each; top and bottom keep
                // the document defaults.
                doc.SetMargins(50f, 50f, doc.TopMargin, doc.BottomMargin); //decreasing horizontal margins the report appears larger
                doc.Open();
                
                foreach (var savedRep in savedReports)
                {
                    var rep = additionalInfo.reports.Find(
                        r => r.Id == savedRep.reportderivedtype_id);
                    // baseType is null when rep is null or no base type matches, and BuildPDF
                    // receives it as is.
                    var baseType = additionalInfo.repTypes.Find(rt => rt.Id == rep?.ReportBaseTypeId);
                    var savedTitle = string.IsNullOrEmpty(savedRep.savedreport_name) ? rep?.Name : savedRep.savedreport_name;
                    BuildPDF(savedTitle, doc, savedRep, rep, baseType, additionalInfo);
                    // Each report ends with a page break, so every report starts on its own page.
                    doc.NewPage();
                }

                // All reports share one image file, so it is removed once after the loop.
                if (savedReports.Length > 0)
                    File.Delete(additionalInfo.outputFileName);
            }
            catch (Exception ex)
            {
                // Errors are logged and passed on, so the caller gets no partial or empty PDF.
                Trace.TraceErrorLog($"Error generating PDF for export: {ex.Message}, {ex.StackTrace}");
                throw;
            }
            finally
            {
                Trace.TraceLog("Finished generating PDF for export");
                // Close flushes the PDF into ms and must run before the rewind below; the mutex is
                // then released for the next exporter, even when Close throws.
                try
                {
                    doc.Close();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }


            ms.Position = 0; //must be zero to write into the response stream for export
            return ms;
            
        }
    #endregion helper methods for exports/emailed reports
        
    }
}
