using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>The zones report with a Zones criterion set on its screen, exported and mailed as its grid shows it.</summary>
    [Collection("TormeVanSite")]
    public class ExportCriterionTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private readonly SiteFixture _site;

        public ExportCriterionTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void ReportWithAZonesCriterionIsExportedAndMailedWithTheChosenZonesOnly()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web UI criterion export test')", new SqlParameter("@type", "Regions " + tag));
            var zones = new Dictionary<string, int>();
            foreach (string name in new[] { "North", "South", "East", "West" })
            {
                _site.Server.Execute("INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id) SELECT @zone, 'r', @zone, zonetype_id FROM zonetypes WHERE zonetypename = @type",
                    new SqlParameter("@zone", name + tag), new SqlParameter("@type", "Regions " + tag));
                zones[name] = Convert.ToInt32(_site.Server.Scalar("SELECT zone_id FROM zones WHERE zonename = @zone", new SqlParameter("@zone", name + tag)));
            }
            _site.SignInAsAdmin();
            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
            var criterion = new { Name = "Zones", Values = new object[] { zones["North"], zones["South"] }, DisplayValues = new[] { "North" + tag, "South" + tag } };
            _site.Call("SetWindowReportCriteria", new { windowGuid = window, derivedReportGuid = ZonesReport, instanceID = "MasterTable", criteria = new Dictionary<string, object> { ["Zones"] = criterion } });
            _site.Call("GetReportData", new { windowGuid = window, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 500 });

            var exports = new Dictionary<string, string>();
            foreach (string type in new[] { "csv", "xlsx", "pdf" })
            {
                SiteFixture.Response export = _site.PostForm("SelrifenUI.asmx/ExportReport", new Dictionary<string, string>
                {
                    ["windowGuid"] = window.ToString(), ["derivedReportGuid"] = ZonesReport.ToString(), ["cacheGuid"] = cache.ToString(),
                    ["instanceID"] = "MasterTable", ["fileType"] = type,
                });
                Assert.Equal(HttpStatusCode.OK, export.Status);
                exports[type] = type == "csv" ? export.Body : type == "xlsx" ? SharedStrings(export.Bytes) : PdfText(export.Bytes);
            }
            using (var smtp = new SmtpReceiver())
            {
                _site.Call("SaveEmailGeneralSettings", new
                {
                    settings = new
                    {
                        Server = "127.0.0.1", Port = smtp.Port, SendAnon = true, AccountName = "", Password = "**********",
                        SenderEmail = "selrifen@example.test", SenderName = "Selrifen", RequireSSL = false, UseStartTLS = false,
                        UseReportUrl = false, ReportUrl = "", TestEmailRecipient = "admin@example.test", Authentication = "1", ClientSecret = "**********",
                    },
                });
                _site.Call("SendReportByMail", new
                {
                    windowGuid = window, derivedReportGuids = new[] { ZonesReport }, instanceID = "MasterTable", includeCriteria = true,
                    includeReportDescription = false, fileTypes = "csv", subject = "Regions " + tag, messageBody = "|The regions.",
                    addresses = "ops@example.test", tileInstanceIDs = (string[])null, reportDetailGuid = Guid.Empty, includeDetailReport = 0,
                    zipFilesWhenSizeOver = "Never",
                });
                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                exports["mail"] = SmtpReceiver.DecodedAttachments(smtp.Received.Task.Result);
            }

            foreach (var export in exports)
            {
                Assert.True(export.Value.Contains("North" + tag) && export.Value.Contains("South" + tag), export.Key + ": " + export.Value);
                Assert.False(export.Value.Contains("East" + tag) || export.Value.Contains("West" + tag), export.Key + ": " + export.Value);
            }
            // The criterion's names were looked up for the exports and the mail (a failed lookup is only logged).
            Assert.DoesNotContain("failed to get GetCriteriaLookupItems for Zones", _site.Server.Log());
        }

        private static string SharedStrings(byte[] xlsx)
        {
            using (var archive = new ZipArchive(new MemoryStream(xlsx)))
            using (var reader = new StreamReader(archive.GetEntry("xl/sharedStrings.xml").Open()))
                return reader.ReadToEnd();
        }

        private static string PdfText(byte[] pdf)
        {
            var reader = new iTextSharp.text.pdf.PdfReader(pdf);
            return string.Concat(Enumerable.Range(1, reader.NumberOfPages).Select(p => Encoding.ASCII.GetString(reader.GetPageContent(p))));
        }
    }
}
