/*
 * Records report-execution data and turns stored report criteria into HTML. AddReportDataEntry and
 * SetReportDataEntryEndTime forward straight to the data layer. SetReportDataCriteriaSavedReport
 * hashes the saved report id, the report name and the criteria XML found by operation GUID, then
 * stores the name and the hash on that criteria row. GetReportCriteriaHTMLString parses a criteria
 * row's XML, drops the items not meant to be shown on the report, and renders the rest into a
 * footer. Both criteria methods catch every exception: the first logs a warning and stops, and the
 * second traces the error but still returns a footer.
 */
namespace BLL.ProductMetrics
{
    using Selrifen.Reporting.ReportExporting;
    using BLL.Reports;
    using Common;
    using DAL.ProductMetricsDAL;
    using System;
    using System.Collections.Generic;
    using Entities;
    using Entities.ProductMetrics;
    using Entities.Reports;

    public class ReportExecutionDataBLL
    {
        public static int AddReportDataEntry(ReportExecutionData reportData)
        {
            return ReportExecutionDataDAL.Instance.AddReportDataEntry(reportData);
        }

        public static void SetReportDataEntryEndTime(int id, DateTime endTime)
        {
            ReportExecutionDataDAL.Instance.SetReportDataEntryEndTime(id, endTime);
        }

        public static void SetReportDataCriteriaSavedReport(int savedReportId, Guid reportGuid, Guid operationGuid)
        {
            try
            {
                string savedReportName;
                SavedReportCriteria savedReportCriteria;
                string stringToHash;
                string criteriaHash;

                // With savedReportId 0, the name comes from the report found by reportGuid. Any
                // other id uses the name of that saved report.
                if (savedReportId == 0)
                {
                    Report report = Reports.ReportBLL.GetReportByGUID(reportGuid);
                    savedReportName = report.Name;
                }
                else
                {
                    SavedReport savedReport = SavedReportBLL.GetSavedReportById(savedReportId, null, null);
                    savedReportName = savedReport.savedreport_name;
                }

                savedReportCriteria = SavedReportCriteriaDAL.Instance.GetSavedReportCriteriaByOperationGuid(operationGuid);

                // Save report logging parameter - SavedReportCriteria::CriteriaHash
                stringToHash = string.Format("{0}{1}{2}", savedReportId, savedReportName, savedReportCriteria.CriteriaXML);
                // The hash input is the three values joined with no separator. For example, id 12,
                // name "Sales" and XML "<c/>" give "12Sales<c/>".
                criteriaHash = ReportBLL.HashCriteria(stringToHash);

                SavedReportCriteriaDAL.Instance.UpdateSavedReportCriteria(savedReportName, operationGuid, criteriaHash);
            }
            catch (Exception e)
            {
                // Every exception is logged and swallowed here, so callers never see a failure
                // from this method. When one occurs, the criteria row is left without the new name
                // and hash.
                Log.Warn("SetReportDataCriteriaSavedReport failed with exception: " + e.Message);
                return;
            }
        }

        public static string GetReportCriteriaHTMLString(int criteriaId)
        {
            string zoomCriteriaString = string.Empty;
            Dictionary<string, string> criteriasHeaderFooter = new Dictionary<string, string>();

            // The flag is read before the try block, so the footer style is known even when
            // loading the criteria fails.
            var useNewLook = BLL.ConfigParamBLL.GetConfigFlagViaCache("UseNewLookInEmailAndExports", false, null);

            try
            {
                SavedReportCriteria savedReportCriteria = SavedReportCriteriaDAL.Instance.GetSavedReportCriteriaById(criteriaId);

                Dictionary<string, QueryCriteriaItem> criteriaItems = RuleCriteriaBLL.CriteriaFromXML(savedReportCriteria.CriteriaXML);
                Dictionary<string, QueryCriteriaItem> filteredCriteriaItems = ReportBLL.removeCriteriaToNotShowOnReport(criteriaItems);

                // The date string is built only from the filtered items, using the general
                // long-time pattern. It stays empty if any step before it throws.
                zoomCriteriaString = ReportExporter.BuildCriteriaDateString(filteredCriteriaItems, 0, string.Empty, null, UIMetadataBLL.GetGeneralDateTimePatternLongTime());
                AdditionalInfoExportReport additionalInfoExportReport = new AdditionalInfoExportReport()
                {
                    lstCrm = ReportBLL.getCriteriaMetadataList(filteredCriteriaItems),
                    errorSets = ReportAuxiliaryBLL.GetErrorSets(),
                    critItems = ReportBLL.GetLookupItemsList(filteredCriteriaItems)
                };

                // Each call's filtered criteria and lookups are built into its own exporter.
                ReportExporter exporter = new CriteriaExporter(additionalInfoExportReport);

                // Only the filtered criteria items are processed here.
                foreach (var processItem in filteredCriteriaItems)
                {
                    // The exporter receives the same dictionary that is later passed to the footer
                    // builder.
                    exporter.ProcessSelectedCriteria(processItem, criteriasHeaderFooter);
                }
            }
            catch (Exception e)
            {
                BllTrace.TraceError("ReportExecutionDataBLL -> GetReportCriteriaHTMLString: " + e.Message + ", " + e.StackTrace);
            }

            // The footer is built even after a failure, from whatever date string and
            // header/footer entries were gathered before the exception.
            return Selrifen.Reporting.Renderers.FormatterUtils.BuildCriteriaFooterHtml(zoomCriteriaString, criteriasHeaderFooter, useNewLook);
        }
    }
}
