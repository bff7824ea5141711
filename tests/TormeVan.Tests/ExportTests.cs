using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>Exporting the report shown in a window (the ExportReport form method) through the reporting exporters.</summary>
    [Collection("TormeVanSite")]
    public class ExportTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private readonly SiteFixture _site;

        public ExportTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void ReportExportsToCsvAndXlsx()
        {
            string type = "Export " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web UI export test')", new SqlParameter("@type", type));
            _site.SignInAsAdmin();
            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
            _site.Call("GetReportData", new { windowGuid = window, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 50 });
            var form = new Dictionary<string, string>
            {
                ["windowGuid"] = window.ToString(),
                ["derivedReportGuid"] = ZonesReport.ToString(),
                ["cacheGuid"] = cache.ToString(),
                ["instanceID"] = "MasterTable",
            };

            form["fileType"] = "csv";
            SiteFixture.Response csv = _site.PostForm("SelrifenUI.asmx/ExportReport", form);
            Assert.Equal(HttpStatusCode.OK, csv.Status);
            Assert.Contains("\"Zone\",\"Zone type\",\"Full name\",\"Description\"", csv.Body);
            Assert.Contains("\"" + type + "\",\"" + type + "\",\"" + type + "\",\"web UI export test\"", csv.Body);

            form["fileType"] = "xlsx";
            SiteFixture.Response xlsx = _site.PostForm("SelrifenUI.asmx/ExportReport", form);
            Assert.Equal(HttpStatusCode.OK, xlsx.Status);
            Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", xlsx.ContentType);
            Assert.StartsWith("PK", xlsx.Body);
        }

        [Fact]
        public void ReportExportsToPdf()
        {
            string type = "Pdf " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web UI PDF test')", new SqlParameter("@type", type));
            _site.SignInAsAdmin();
            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
            _site.Call("GetReportData", new { windowGuid = window, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 50 });

            SiteFixture.Response pdf = _site.PostForm("SelrifenUI.asmx/ExportReport", new Dictionary<string, string>
            {
                ["windowGuid"] = window.ToString(),
                ["derivedReportGuid"] = ZonesReport.ToString(),
                ["cacheGuid"] = cache.ToString(),
                ["instanceID"] = "MasterTable",
                ["fileType"] = "pdf",
            });
            Assert.Equal(HttpStatusCode.OK, pdf.Status);
            Assert.Equal("application/pdf", pdf.ContentType);
            // Whole: from the header to the end-of-file marker (the exporter's pipe stream ends with its 0 terminator).
            Assert.StartsWith("%PDF-", pdf.Body);
            Assert.EndsWith("%%EOF\n", pdf.Body.TrimEnd('\0'));
            var reader = new iTextSharp.text.pdf.PdfReader(pdf.Bytes);
            string pages = string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.ASCII.GetString(reader.GetPageContent(p))));
            Assert.Contains("(" + type + ")", pages);
        }
    }
}
