/*
 * Exports a saved report in each requested file type and hands every file to the configured export
 * provider. ExportSingleReport loads the report, may replace its EmailBlocs criterion with the
 * schedule's email blocs, builds a file name once, then for each type picks an exporter, renders a
 * stream and passes it to ExportToFile. ExportToFile asks ExporterFactory for a provider, prefixes
 * the name and uploads synchronously, turning any exception into an "ERROR:" string that is also
 * logged through ExportBase when a request id is known. The method returns the last error text or
 * a success message.
 */
using BLL.Reports;
using Selrifen.Reporting.ReportExporting;
using Selrifen.Reporting.Renderers;
using Common.Enums;
using Entities;
using System;
using System.IO;
using System.Linq;
using System.Security.Principal;
using Entities.Reports;

namespace BLL.ReportExp
{ 
    /// <summary>
    /// The object to perform generic exports
    /// </summary>
    public class GenericExporterBLL : ExportBase
    {        
        /// <summary>
        /// Send the <paramref name="exporterStream"/> to the ExportProvider configured.
        /// For now, the only configurated ExportProvider is the Sharepoint API.
        /// </summary>
        private static string ExportToFile(Stream exporterStream, string fileName, int? requestId)
        {
            // The factory runs on every call, so the stored provider settings are read again for
            // each file; a null provider makes the upload below do nothing and the method returns
            // success.
            var factory = new ExporterFactory();
            var exportProvider = factory.Create();

            // A null stream throws here, outside the try, so it reaches the caller instead of
            // becoming an ERROR string.
            if (exporterStream == null)
                throw new ArgumentNullException(nameof(exporterStream));

            try
            {
                // Prefix the file name
                fileName = "Selrifen - " + fileName;

                // The upload runs synchronously by blocking on the task with
                // GetAwaiter().GetResult(), which rethrows the original exception rather than an
                // AggregateException.
                exportProvider?.ExportFileAsync(exporterStream, fileName).GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // The message names the prefixed file name, the one handed to the provider.
                string logError = $"Issue found:'{ex.Message}' while exporting '{fileName}'";
                // Without a request id nothing is written to the activity log, but the error text
                // still goes back to the caller.
                if (requestId != null)
                    LogError(requestId.Value, logError);
                return "ERROR: " + logError;
            }

            // An empty string is what ExportSingleReport treats as success.
            return "";
        }

        /// <summary>
        /// saveOption 1 appends "-MMddyyyy" and 2 appends "-MMddyyyy-HHmmss" from the local clock;
        /// any other value leaves the name as given, so "Sales" with option 0 stays "Sales".
        /// </summary>
        private static string DefineFileName(string fileName, int saveOption)
        {
            // determine report file name
            string realFileName = fileName;
            if (saveOption == 1)
            {
                realFileName += "-" + DateTime.Now.ToString("MMddyyyy");
            } else if (saveOption == 2)
            {
                realFileName += "-" + DateTime.Now.ToString("MMddyyyy-HHmmss");
            }

            return realFileName;
        }

        /// <summary>
        /// The Export to File method.. 
        /// </summary>
        public static string ExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath,
            int saveOption, ReportSecurityContext rsc, WindowsIdentity identity, bool unzonedClientsVisible, int? requestId,
            EReportDataActionType requestor, AdditionalInfoExportReport additionalInfo, EmailingSchedule emailingSchedule = null)
        {
            string results = "";

            var savedReport = SavedReportBLL.GetSavedReportById(savedReportId);
            // Wrapped in a one-element array because ReportExporter.Create takes a collection of
            // reports.
            var reports = new[] { savedReport };

            // Runs only when a schedule with at least one email bloc id is passed; the
            // null-conditional also covers a null schedule.
            if (emailingSchedule?.EmailBlocIds != null && emailingSchedule.EmailBlocIds.Any())
            {
                //Create a collection of Email Bloc ids from the schedule
                var emailBlocsToUpdate = EmailBlocBLL.GetEmailBlocsList()
                    .Where(eb => eb.Id.HasValue &&
                                 emailingSchedule.EmailBlocIds.Contains(eb.Id.Value))
                    .Select(x => (object)x.Id.Value).ToList();

                // Schedule ids that match no existing email bloc are dropped; if none match, the
                // report keeps its saved criteria untouched.
                if (emailBlocsToUpdate.Any())
                {
                    foreach (var item in reports)
                    {
                        item.criteria["EmailBlocs"] = new QueryCriteriaItem()
                        {Name = "EmailBlocs", Values = emailBlocsToUpdate};
                    }
                }
            }

            char[] delimiterChars = { ' ', ',' };
            // Splitting on spaces and commas with RemoveEmptyEntries accepts "pdf, csv" or "pdf
            // csv"; for example "pdf,,xlsx " yields pdf and xlsx.
            string[] types = fileTypes.Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
            // The name is fixed once, so all types share one timestamp and differ only by
            // extension.
            string fileName = DefineFileName(savedReportName, saveOption);

            // Built once from the identity and used only by the xlsx branch, which records metrics
            // with it.
            var executionData = new CreateReportExecutionData().Create(identity, savedReport, requestor);

            // need to save the criteria in case that it is reset in the loop below
            var crit = new QueryCriteria { Items = savedReport.criteria };
            // The snapshot is taken after the EmailBlocs override, so every file type starts from
            // criteria that include it.
            crit.Items = crit.CloneQueryCriteriaItems();
            // export the report file(s).. for each type entered
            foreach (string type in types)
            {
                // Lower-casing lets "PDF" or "Xlsx" match the case labels.
                string fileType = type.Trim().ToLowerInvariant();

                ReportExporter exporter = null;
                string fileExt = "";

                //reset the criteria to what it was originally in case that the email exporter changed it
                savedReport.criteria = crit.CloneQueryCriteriaItems();

                // Unknown types leave exporter null and are skipped by the check below.
                switch (fileType)
                {
                    case "pdf":
                    case "txt":
                    case "csv":
                        // pdf, txt and csv share the generic path, where the type name is also the
                        // extension.
                        exporter = ReportExporter.Create(reports, fileType, null, additionalInfo, requestor);
                        fileExt += "." + fileType;
                        break;
                    case "html_a":
                        // html_a is rendered as htm and saved with the .htm extension.
                        exporter = ReportExporter.Create(reports, "htm", null, additionalInfo, requestor);
                        fileExt += ".htm";
                        break;
                    case "xlsx":
                        //Get the report information
                        Report report = ReportBLL.GetReportById(savedReport.reportderivedtype_id);

                        // Only xlsx uses a renderer chosen by the additionalInfo format flags,
                        // then wraps its exporter so the run is measured with executionData.
                        IRenderer renderer = RenderFactory.CreateRenderer(type,
                            additionalInfo.Use2020ReportExportFormat, additionalInfo.MaxImagesInExportEmbeddedHtml,
                            additionalInfo.Use2020ReportExportPDF, additionalInfo.Use2020ReportExportText,
                            additionalInfo.Use2020ReportIcons, additionalInfo.UseNewLookInEmailAndExports);

                        var nonGenericExporter =  new ExcelReportExporter(renderer, savedReport, report, null, additionalInfo);

                        exporter = ReportExporterWithMetrics.Create(nonGenericExporter, executionData);
                        fileExt += ".xlsx";
                        break;
                }

                if (exporter == null)
                    continue;

                // The using block disposes each rendered stream once its upload returns, before
                // the next type is rendered.
                using (Stream exporterStream = exporter.Export())
                {
                    // Export errors are logged per file and do not stop the loop. The result below
                    // reports the last error, or success when none occurred.
                    string exportResult = ExportToFile(exporterStream, fileName + fileExt, requestId);
                    if (!string.IsNullOrEmpty(exportResult))
                        results = exportResult;
                }
            }
            // Empty means no file failed, which also holds when no type matched at all, so the
            // success text is returned.
            if (string.IsNullOrEmpty(results))
                results = "SUCCESS: Export was successful.";
            return results;
        }
    }
}
