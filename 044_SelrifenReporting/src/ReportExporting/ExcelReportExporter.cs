/*
 * Pushes report records through the renderer and hands the rendered output back as base64 or as a
 * stream. ExportAsBase64 records a fresh operation id and resets the record enumerator. When no
 * SQLite report cache is set, the enumerator reads from the stream supplied by the additional
 * info. A pipe stream driven by FetchRecord is then drained, and the result is read from the
 * renderer. CancelSql cancels the operation recorded by the latest export.
 */
using Selrifen.Reporting.Renderers;
using Common;
using Entities.Reports;
using System;
using System.Data.SQLite;
using System.IO;
using System.ServiceModel;

namespace Selrifen.Reporting.ReportExporting
{
    public class ExcelReportExporter : StreamedReportExporter
    {
        /// <summary>
        /// Raw report data taken from the additional info at construction; it is wrapped for
        /// reading only when ReportCache is null.
        /// </summary>
        private readonly Stream _reportStream;
        /// <summary>
        /// Replaced by every ExportAsBase64 call, so CancelSql only reaches the most recent
        /// operation.
        /// </summary>
        private Guid _operationGuid;

        public ExcelReportExporter(IRenderer renderer, SavedReport savedRep, Report rep, SQLiteConnection reportCache,
            AdditionalInfoExportReport additionalInfo, bool obladexCacheEnabled = false) :
            base(renderer, savedRep, rep, reportCache, additionalInfo, obladexCacheEnabled)
        {
            _reportStream = additionalInfo.GetReportStream();
        }

        /// <summary>
        /// Round-trips through base64, so the full output is held in memory as text and again as
        /// bytes.
        /// </summary>
        public override Stream Export(ServiceSecurityContext serviceContext = null)
        {
            var base64 = ExportAsBase64(serviceContext);
            return UtilIO.Base64ToStream(base64);
        }

        public override int GetTotalRows()
        {
            return CallGetTotalRows<int>(GetTotalRecords);
        }

        private int CallGetTotalRows<T>(Func<int> func)
        {
            return func();
        }

        /// <summary>
        /// Targets the operation id recorded by the most recent ExportAsBase64 call.
        /// </summary>
        public void CancelSql()
        {
            ReportStream.Cancel(_operationGuid);
        }

        public override string ExportAsBase64(ServiceSecurityContext serviceContext = null)
        {
            _operationGuid = Guid.NewGuid();

            BinaryReader binStream = null;

            // Without a cache the supplied stream is wrapped; with a cache, EnumerateRecords
            // receives null.
            if (ReportCache == null)
                binStream = new BinaryReader(_reportStream);

            // Records is replaced on every call, so each export starts from a fresh enumeration.
            Records = EnumerateRecords(binStream).GetEnumerator();

            var del = new DelegatePipeStreamV2(FetchRecord);


            // The copy only drives FetchRecord to the end of the data; the copied bytes land in a
            // throwaway MemoryStream and are discarded.
            del.CopyTo(new MemoryStream());

            // The result is taken from the renderer's state after all records were pushed, not
            // from the copied bytes.
            return Renderer.OutputBase64;
        }
    }
}
