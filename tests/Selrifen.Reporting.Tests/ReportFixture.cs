using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Entities;
using Entities.Reports;

namespace Selrifen.Reporting.Tests
{
    /// <summary>
    /// A small backup-size report: its metadata, a saved report over it, and its rows as the
    /// application server streams them (the layout of Common.ReportStream).
    /// </summary>
    internal static class ReportFixture
    {
        public static readonly string[] Clients = { "alpha-server", "beta-server", "gamma-server" };
        public static readonly long[] Bytes = { 1048576, 3145728, 5242880 };
        public static readonly DateTime[] Dates = { new DateTime(2024, 1, 2, 3, 4, 0), new DateTime(2024, 1, 3, 3, 4, 0), new DateTime(2024, 1, 4, 3, 4, 0) };

        public const string Metadata =
            "<root><ReportTitle Title=\"Backup Sizes\" />" +
            "<AdditionalSettings><ColumnsSettings byteCountUnit=\"mb\" sortname=\"ClientName\" sortorder=\"asc\">" +
            "<Column name=\"ClientName\" label=\"Client\" width=\"150\" align=\"left\" />" +
            "<Column name=\"BackupDate\" label=\"Backup Date\" width=\"120\" align=\"left\" />" +
            "<Column name=\"Bytes\" label=\"Size\" width=\"100\" align=\"right\" formatter=\"Selrifen.Formatters.ByteCount\" footerOp=\"sum\" />" +
            "</ColumnsSettings></AdditionalSettings></root>";

        public static SavedReport SavedReport()
        {
            return new SavedReport
            {
                savedreport_id = 7,
                reportderivedtype_id = 1,
                savedreport_name = "Nightly backup sizes",
                criteria = new Dictionary<string, QueryCriteriaItem>()
            };
        }

        public static AdditionalInfoExportReport Info(bool use2020 = true, string extraColumn = null)
        {
            var report = new Report { Id = 1, Name = "Backup Sizes", ReportBaseTypeId = 1, SharedMetadataXml = Metadata };
            return new AdditionalInfoExportReport
            {
                rep = report,
                repType = new ReportBaseType { Id = 1, Name = "TabularReport" },
                reports = new List<Report> { report },
                repTypes = new List<ReportBaseType> { new ReportBaseType { Id = 1, Name = "TabularReport" } },
                formatterDatetimeValue = "yyyy-MM-dd HH:mm",
                formatterShortDatetimeValue = "yyyy-MM-dd",
                timestamp = " generated at 2024-01-05 08:00",
                timeZoneName = "UTC",
                Use2020ReportExportFormat = use2020,
                Use2020ReportExportPDF = use2020,
                Use2020ReportExportText = use2020,
                Use2020ReportIcons = use2020,
                UseNewLookInEmailAndExports = true,
                MaxImagesInExportEmbeddedHtml = "10",
                reportStream = RowsStream(extraColumn)
            };
        }

        /// <summary>
        /// Column count, one type code a column (0 text, 4 Int64, 9 DateTime), the names, then per
        /// row a null mask and the values; an extra column, when named, holds text.
        /// </summary>
        private static byte[] RowsStream(string extraColumn)
        {
            using (var ms = new MemoryStream())
            using (var w = new BinaryWriter(ms, Encoding.UTF8))
            {
                w.Write(extraColumn == null ? 3 : 4);
                w.Write(new byte[] { 0, 9, 4, 0 }, 0, extraColumn == null ? 3 : 4);
                w.Write("ClientName");
                w.Write("BackupDate");
                w.Write("Bytes");
                if (extraColumn != null)
                    w.Write(extraColumn);
                for (int i = 0; i < Clients.Length; i++)
                {
                    w.Write((byte)0);
                    w.Write(Clients[i]);
                    w.Write(Dates[i].ToBinary());
                    w.Write(Bytes[i]);
                    if (extraColumn != null)
                        w.Write(extraColumn);
                }
                w.Flush();
                return ms.ToArray();
            }
        }
    }
}
