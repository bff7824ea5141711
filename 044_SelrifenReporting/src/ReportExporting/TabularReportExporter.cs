/*
 * Exports a tabular report as a stream. Export starts a new operation id, sets up the record
 * enumerator, and returns a pipe stream built on FetchRecord. When there is no SQLite report
 * cache, record enumeration gets a BinaryReader over the report stream taken from additionalInfo
 * at construction. ExportAsBase64, row counting and SQL cancellation build on the same state.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.ServiceModel;
using Selrifen.Reporting.Renderers;
using Common;
using Common.Enums;
using Entities.Reports;

namespace Selrifen.Reporting.ReportExporting
{
    internal class TabularReportExporter : StreamedReportExporter
    {
        private Guid _operationGuid;
        private readonly Stream _reportStream = null;

        internal TabularReportExporter(IRenderer renderer, SavedReport savedRep, Report rep, SQLiteConnection reportCache, AdditionalInfoExportReport additionalInfo, bool obladexCacheEnabled = false)
            : base(renderer, savedRep, rep, reportCache, additionalInfo, obladexCacheEnabled)
        {
            // Taken once here; every Export reuses this stream when the cache is absent.
            _reportStream = additionalInfo.GetReportStream();
        }

        public override Stream Export(ServiceSecurityContext serviceContext = null)
        {
            // Identifies the current export for CancelSql; until Export runs it is Guid.Empty.
            _operationGuid = Guid.NewGuid();

            BinaryReader tablesSizesReader = null;

            if (ReportCache == null)
            {
                tablesSizesReader = new BinaryReader(_reportStream);
            }

            // Records is assigned before the pipe stream is created, so the enumerator is in place
            // before any read.
            Records = EnumerateRecords(tablesSizesReader).GetEnumerator();

            return new DelegatePipeStream(FetchRecord);
        }

        public override string ExportAsBase64(ServiceSecurityContext serviceContext = null)
        {
            using (var output = new MemoryStream())
            {
                // The whole export is buffered in memory before encoding.
                Export(serviceContext).CopyTo(output);
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public override int GetTotalRows()
        {
            return CallGetTotalRows<int>(GetTotalRecords);
        }

        int CallGetTotalRows<T>(Func<int> func)
        {
            return func();
        }

        public void CancelSql()
        {
            // Cancels by the id of the most recent Export call.
            ReportStream.Cancel(_operationGuid);
        }
    }
}
