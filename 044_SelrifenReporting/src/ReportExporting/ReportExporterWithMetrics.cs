/*
 * Wraps another ReportExporter and passes row counting and both export calls straight to it,
 * returning its results unchanged. It also holds a ReportExecutionData object, which callers can
 * read through the public field.
 */
using System.IO;
using Entities.ProductMetrics;
using System.ServiceModel;

namespace Selrifen.Reporting.ReportExporting
{
    public class ReportExporterWithMetrics : ReportExporter
    {
        private readonly ReportExporter reportExporter;
        public readonly ReportExecutionData reportExecutionData;

        private ReportExporterWithMetrics(ReportExporter reportExporterImpl, ReportExecutionData reportData)
        {
            this.reportExporter = reportExporterImpl;
            this.reportExecutionData = reportData;
        }

        /// <summary>
        /// Returns null instead of a wrapper when there is nothing to wrap. reportData is stored as
        /// given, including null.
        /// </summary>
        public static ReportExporter Create(ReportExporter reportExporterImpl, ReportExecutionData reportData)
        {
            if (reportExporterImpl == null) return null;
            return new ReportExporterWithMetrics(reportExporterImpl, reportData);
        }

        public override int GetTotalRows()
        {
            return this.reportExporter.GetTotalRows();
        }

        public override Stream Export(ServiceSecurityContext serviceContext = null)
        {
            return this.reportExporter.Export(serviceContext);
        }

        public override string ExportAsBase64(ServiceSecurityContext serviceContext = null)
        {
            return this.reportExporter.ExportAsBase64(serviceContext);
        }
    }
}
