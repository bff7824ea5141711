/*
 * Exporter that carries only the additional export info. It reports a single row and returns null
 * from Export, so callers must handle a null stream.
 */
using Entities.Reports;
using System.IO;
using System.ServiceModel;

namespace Selrifen.Reporting.ReportExporting
{
    public class CriteriaExporter : ReportExporter
    {
        /// <summary>
        /// Passes a null report and false for the flag to the base; only additionalInfo is
        /// supplied.
        /// </summary>
        public CriteriaExporter(AdditionalInfoExportReport additionalInfo) : base(null, additionalInfo, false)
        {
        }

        public override int GetTotalRows()
        {
            return 1;
        }

        public override Stream Export(ServiceSecurityContext serviceContext = null)
        {
            return null;
        }

        /// <summary>
        /// Null, as Export gives no stream.
        /// </summary>
        public override string ExportAsBase64(ServiceSecurityContext serviceContext = null)
        {
            return null;
        }
    }
}
