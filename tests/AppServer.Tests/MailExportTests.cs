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

        /// <summary>
        /// E-mail schedules with "send empty report" off (SetEmailingSchedule), each mailing one saved report of the zones
        /// report, run as the report generation runs them (MailScheduledObject): the one whose report has no rows (a zone
        /// that doesn't exist) sends nothing, the one whose report has rows is mailed. One receiver takes one message.
        /// </summary>
        [Fact]
        public void ScheduleWithoutEmptyReportsMailsOnlyAReportWithRows()
        {
            string typeName = MakeZoneType(), suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.Execute("INSERT INTO zschedulegroups (groupname, frequency, startminute) VALUES (@name, 1, 390)", new SqlParameter("@name", "Daily " + suffix));
            int group = Convert.ToInt32(_server.Scalar("SELECT schedule_id FROM zschedulegroups WHERE groupname = @name", new SqlParameter("@name", "Daily " + suffix)));
            int Schedule(string name, object zone)
            {
                int saved = _server.AsAdmin(c => c.SaveReport(new SavedReport
                {
                    reportderivedtype_id = c.GetReportByGUID(new Guid(ZonesReport)).Id, reportderivedtype_guid = new Guid(ZonesReport),
                    savedreport_name = name, savedreport_guid = Guid.NewGuid(), AccessSettings = -1, SchedulePriority = ESchedulePriority.Normal,
                    criteria = zone == null ? new Dictionary<string, QueryCriteriaItem>()
                        : new Dictionary<string, QueryCriteriaItem> { ["Zones"] = new QueryCriteriaItem { Name = "Zones", Values = new List<object> { zone } } },
                }, false)).Key;
                int report = Convert.ToInt32(_server.Scalar("SELECT commandobject_id FROM zrfx_savedreport WHERE savedreport_id = @id", new SqlParameter("@id", saved)));
                _server.AsAdmin(c => c.SetEmailingSchedule(new EmailingSchedule
                {
                    EmailingScheduleName = name, ScheduleId = group, FileTypes = "csv", EmailEnabled = 1, SendEmptyReport = false,
                    EmailedObjectCommandobjectId = report, EmailedObjectCommandobjectIds = new List<int> { report }, EmailBlocIds = new List<int>(),
                    Emails = "ops@test.local", EmailsSubject = name, EmailsMessage = "The zones.", AbsoluteURI = "", UNCPath = "", ZipFilesWhenSizeOverMB = -1,
                }));
                return Convert.ToInt32(_server.Scalar("SELECT commandobject_id FROM zrfx_emailingschedule WHERE emailingschedule_name = @name", new SqlParameter("@name", name)));
            }
            int empty = Schedule("No zones " + suffix, -1), full = Schedule("All zones " + suffix, null);
            using (var smtp = new SmtpReceiver())
            {
                foreach (var setting in new Dictionary<string, string>
                {
                    ["EmailServer"] = "127.0.0.1", ["EmailPort"] = smtp.Port.ToString(), ["EmailFromEmail"] = "selrifen@test.local",
                    ["EmailFromName"] = "Selrifen", ["EmailSendAnon"] = "true", ["StartTLS"] = "false",
                })
                    _server.AsAdmin(c => c.UpdateConfigParam(setting.Key, setting.Value, false));

                Assert.Null(_server.AsAdmin(c => c.MailScheduledObject(empty, -1)));
                Assert.Null(_server.AsAdmin(c => c.MailScheduledObject(full, -1)));

                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                string message = smtp.Received.Task.Result;
                Assert.Contains("Subject: All zones " + suffix, message);
                Assert.Contains(typeName, SmtpReceiver.DecodedAttachments(message));
            }
        }

        // The recipients as typed, ending with a separator.
        [Fact]
        public void LicenseRollupIsMailedToAListEndingWithASeparator()
        {
            using (var smtp = new SmtpReceiver())
            {
                foreach (var setting in new Dictionary<string, string>
                {
                    ["EmailServer"] = "127.0.0.1", ["EmailPort"] = smtp.Port.ToString(), ["EmailFromEmail"] = "selrifen@test.local",
                    ["EmailFromName"] = "Selrifen", ["EmailSendAnon"] = "true", ["StartTLS"] = "false",
                })
                    _server.AsAdmin(c => c.UpdateConfigParam(setting.Key, setting.Value, false));

                _server.AsAdmin(c => c.EmailLicenseAndUsageRollup("mru,csv", "ops@test.local;", false, false, "", ""));
                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                Assert.Contains("RCPT TO:<ops@test.local>", smtp.Received.Task.Result);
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
