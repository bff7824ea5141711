using System;
using System.Collections.Generic;
using System.Security.Principal;
using System.ServiceModel;

using BLL.Reports;

using Selrifen.Reporting.ReportExporting;
using Selrifen.Reporting.Renderers;

using Common.Enums;

using Entities;
using Entities.Reports;

namespace BLL.Mailing
{
    public static partial class MailingBLL {
        /// <summary>
        /// Exports one saved report in each of the mail's file types (separated by spaces or
        /// commas): pdf, txt, csv, xlsx, html_a (an attached page) and html_i (a page shown in the
        /// mail body). Each file starts from the saved criteria; unknown types are skipped. The
        /// caller disposes the streams.
        /// </summary>
        private static IEnumerable<ExportedReportForEmail> PrepareJQGridEmailReport(SavedReport savedRep, string fileTypes,
                    ReportSecurityContext rsc, WindowsIdentity identity, bool unzonedClientsVisible, EReportDataActionType requestor,
                    bool obladexCacheEnabled, ServiceSecurityContext serviceContext, string emailBlocName) {
            var files = new List<ExportedReportForEmail>();
            var savedReports = new SavedReport[] { savedRep };
            string fileName = GetReportNameForFile(savedRep, emailBlocName);
            var criteria = new QueryCriteria { Items = savedRep.criteria };
            criteria.Items = criteria.CloneQueryCriteriaItems();

            var additionalInfo = ReportBLL.GetAdditionalInfoExportReport(savedRep, identity, rsc, unzonedClientsVisible, requestor, true, serviceContext);
            try {
                foreach (string type in fileTypes.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries)) {
                    string fileType = type.Trim().ToLowerInvariant();
                    savedRep.criteria = criteria.CloneQueryCriteriaItems();
                    ReportExporter exporter;
                    string extension;
                    switch (fileType) {
                        case "pdf":
                        case "txt":
                        case "csv":
                            exporter = ReportExporter.Create(savedReports, fileType, null, additionalInfo, requestor, obladexCacheEnabled);
                            extension = "." + fileType;
                            break;
                        case "html_a":
                        case "html_i":
                            exporter = ReportExporter.Create(savedReports, "htm", null, additionalInfo, requestor, obladexCacheEnabled);
                            extension = ".htm";
                            break;
                        case "xlsx":
                            Report report = ReportBLL.GetReportById(savedRep.reportderivedtype_id);
                            IRenderer renderer = RenderFactory.CreateRenderer(fileType, additionalInfo.Use2020ReportExportFormat, additionalInfo.MaxImagesInExportEmbeddedHtml,
                                additionalInfo.Use2020ReportExportPDF, additionalInfo.Use2020ReportExportText, additionalInfo.Use2020ReportIcons, additionalInfo.UseNewLookInEmailAndExports);
                            var excelExporter = new ExcelReportExporter(renderer, savedRep, report, null, additionalInfo, obladexCacheEnabled);
                            exporter = ReportExporterWithMetrics.Create(excelExporter, new CreateReportExecutionData().Create(identity, savedRep, requestor));
                            extension = ".xlsx";
                            break;
                        default:
                            continue;
                    }

                    var stream = exporter.Export(serviceContext);
                    files.Add(new ExportedReportForEmail {
                        FileType = fileType,
                        FileName = fileName + extension,
                        FileStream = stream,
                        GetTotalRows = exporter.GetTotalRows
                    });
                }
            } finally {
                savedRep.criteria = criteria.CloneQueryCriteriaItems();
                ReportBLL.SetReportDataMetricsEndTime(additionalInfo.reportDataMetricsId);
            }
            return files;
        }
    }
}
