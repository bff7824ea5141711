using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using AppServer.DataContracts;
using BLL.Config.Settings.ExportUNCPath;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class MailExportTests
    {
        private const string ZonesReport = "db48690d-f2e1-437f-be3e-14db6c4cd379";

        private readonly AppServerFixture _server;

        public MailExportTests(AppServerFixture server)
        {
            _server = server;
        }

        /// <summary>A zone type of the test's own, which the zones report lists.</summary>
        private string MakeZoneType()
        {
            string typeName = "Mail" + Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.AsAdmin(c => c.AddZoneType(new ZoneType { Name = typeName, Description = "mail and export test" }));
            return typeName;
        }

        /// <summary>
        /// A report of the test's own over the zones administration report's data, with the column settings an export
        /// lays its columns out by.
        /// </summary>
        private Guid MakeZoneListReport()
        {
            var guid = Guid.NewGuid();
            _server.Execute("INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, " +
                "reportinterface_metadata_xml, shared_metadata_xml) SELECT @guid, 'Zone list', reportbasetype_id, reportinterface, reportinterface_metadata_xml, @xml " +
                "FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = @zones",
                new SqlParameter("@guid", guid.ToString()), new SqlParameter("@zones", ZonesReport),
                new SqlParameter("@xml", "<root><ReportTitle Title=\"Zone list\" /><AdditionalSettings><ColumnsSettings sortname=\"fqzonename\" sortorder=\"asc\">" +
                    "<Column name=\"zonetypename\" label=\"Zone type\" /><Column name=\"fqzonename\" label=\"Zone\" /></ColumnsSettings></AdditionalSettings></root>"));
            return guid;
        }

        [Fact]
        public void ReportIsMailedThroughServerInSettings()
        {
            string typeName = MakeZoneType();
            using (var smtp = new SmtpReceiver())
            {
                foreach (var setting in new Dictionary<string, string>
                {
                    ["EmailServer"] = "127.0.0.1", ["EmailPort"] = smtp.Port.ToString(), ["EmailFromEmail"] = "selrifen@test.local",
                    ["EmailFromName"] = "Selrifen", ["EmailSendAnon"] = "true", ["StartTLS"] = "false",
                })
                    _server.AsAdmin(c => c.UpdateConfigParam(setting.Key, setting.Value, false));

                Guid report = MakeZoneListReport();
                _server.AsAdmin(c => c.MailReport(report, new Dictionary<string, QueryCriteriaItem>(), "csv", false, false, "", false,
                    EZipEmailFileLimits.Never, "ops@test.local"));

                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                string message = smtp.Received.Task.Result;
                Assert.Contains("RCPT TO:<ops@test.local>", message);
                Assert.Contains("From: Selrifen <selrifen@test.local>", message);
                Assert.Contains(typeName, SmtpReceiver.DecodedAttachments(message));
            }
        }

        [Fact]
        public void SavedReportIsExportedToUncFolder()
        {
            string typeName = MakeZoneType();
            string folder = Path.Combine(Path.GetTempPath(), "unc-export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                Guid report = MakeZoneListReport();
                var saved = _server.AsAdmin(c => c.SaveReport(new SavedReport
                {
                    reportderivedtype_id = c.GetReportByGUID(report).Id,
                    reportderivedtype_guid = report,
                    savedreport_name = "Zones " + typeName,
                    savedreport_guid = Guid.NewGuid(),
                    AccessSettings = -1,
                    SchedulePriority = ESchedulePriority.Normal,
                    criteria = new Dictionary<string, QueryCriteriaItem>(),
                }, false));
                _server.AsAdmin(c => c.ExportUNCPathSettingsUpdate(new ExportUNCPathSettings { ExportPath = folder, UserName = "", Password = "", ExportPruneDays = 2 }));

                string result = _server.AsAdmin(c => c.UNCExportSingleReport(saved.Key, "zones-" + typeName, "csv", "Default", 0, null));

                Assert.StartsWith("SUCCESS", result);
                Assert.Contains(typeName, File.ReadAllText(Path.Combine(folder, "zones-" + typeName + ".csv")));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
