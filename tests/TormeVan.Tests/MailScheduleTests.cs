using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using AppServer.Tests;
using Common.Enums;
using Entities;
using Entities.Reports;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>E-mailing the report shown in a window (SendReportByMail) and e-mail schedules of a report.</summary>
    [Collection("TormeVanSite")]
    public class MailScheduleTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
        private static readonly Guid ScheduledReportManagement = new Guid("a7eaae8e-7f38-4b1f-b461-9b53fb186c3f");
        private readonly SiteFixture _site;

        public MailScheduleTests(SiteFixture site)
        {
            _site = site;
        }

        /// <summary>The e-mail settings page pointed at the receiver.</summary>
        private void MailTo(SmtpReceiver smtp)
        {
            _site.Call("SaveEmailGeneralSettings", new
            {
                settings = new
                {
                    Server = "127.0.0.1", Port = smtp.Port, SendAnon = true, AccountName = "", Password = "**********",
                    SenderEmail = "selrifen@example.test", SenderName = "Selrifen", RequireSSL = false, UseStartTLS = false,
                    UseReportUrl = false, ReportUrl = "", TestEmailRecipient = "admin@example.test", Authentication = "1",
                    ClientSecret = "**********",
                },
            });
        }

        /// <summary>A zone type of the test's own, in the zones report the window shows.</summary>
        private string ZoneType(string prefix)
        {
            string type = prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 8);
            _site.Server.Execute("INSERT INTO zonetypes (zonetypename, zonetypedesc) VALUES (@type, 'web UI mail test')", new SqlParameter("@type", type));
            return type;
        }

        [Fact]
        public void ReportShownIsMailedAsCsvAttachment()
        {
            string type = ZoneType("Mail");
            _site.SignInAsAdmin();
            using (var smtp = new SmtpReceiver())
            {
                MailTo(smtp);
                Guid window = Guid.NewGuid();
                _site.Call("GetReportData", new { windowGuid = window, reportGuid = ZonesReport, instanceID = "MasterTable", cacheGuid = Guid.NewGuid(), page = 1, rows = 50 });

                _site.Call("SendReportByMail", new
                {
                    windowGuid = window, derivedReportGuids = new[] { ZonesReport }, instanceID = "MasterTable", includeCriteria = false,
                    includeReportDescription = false, fileTypes = "csv", subject = "Zones by mail", messageBody = "|The zones.",
                    addresses = "ops@example.test", tileInstanceIDs = (string[])null, reportDetailGuid = Guid.Empty, includeDetailReport = 0,
                    zipFilesWhenSizeOver = "Never",
                });

                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                string message = smtp.Received.Task.Result;
                Assert.Contains("RCPT TO:<ops@example.test>", message);
                Assert.Contains("Subject: Zones by mail", message);
                Assert.Contains(".csv", message);
                Assert.Contains(type, SmtpReceiver.DecodedAttachments(message));
            }
        }

        /// <summary>
        /// The schedule dialog saves an e-mail schedule of a saved report in a schedule group (SaveScheduleExport); Scheduled
        /// Report Management lists it, the dialog reads it back (GetEmailingSchedule), and "run now" (RunScheduledReports on
        /// the rows selected) queues a report generation request for it, which mails the report when it is run.
        /// </summary>
        [Fact]
        public void ScheduleIsSavedListedReadBackAndQueuedToRun()
        {
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 8);
            string type = ZoneType("Scheduled");
            int savedReportId = _site.Server.AsAdmin(c => c.SaveReport(new SavedReport
            {
                reportderivedtype_id = c.GetReportByGUID(ZonesReport).Id,
                reportderivedtype_guid = ZonesReport,
                savedreport_name = "Scheduled zones " + suffix,
                savedreport_guid = Guid.NewGuid(),
                AccessSettings = -1,
                SchedulePriority = ESchedulePriority.Normal,
                criteria = new Dictionary<string, QueryCriteriaItem>(),
            }, false)).Key;
            int reportObject = Convert.ToInt32(_site.Server.Scalar("SELECT commandobject_id FROM zrfx_savedreport WHERE savedreport_id = @id", new SqlParameter("@id", savedReportId)));
            _site.Server.Execute("INSERT INTO zschedulegroups (groupname, frequency, startminute) VALUES (@name, 1, 390)", new SqlParameter("@name", "Daily " + suffix));
            int group = Convert.ToInt32(_site.Server.Scalar("SELECT schedule_id FROM zschedulegroups WHERE groupname = @name", new SqlParameter("@name", "Daily " + suffix)));
            _site.SignInAsAdmin();

            string name = "Morning zones " + suffix;
            Assert.Equal(0, _site.Call("SaveScheduleExport", new
            {
                ScheduleId = group, EmailingScheduleName = name, IsReport = true, ReportCommandObjectId = reportObject,
                SavedReportGuid = Guid.NewGuid(), DerivedReportGuid = ZonesReport, EmailedObjectCommandobjectIds = new int[0],
                FileTypes = new[] { "csv" }, ReportPageUrl = "", EmailEnabled = true, EmailRecepients = "ops@example.test",
                EmailSubject = "Zones each morning", EmailMessage = "The zones.", DefaultUnc = true, EmailBlocIds = new int[0],
                ZipFilesWhenSizeOverMB = -1, SendEmptyReport = true,
            }));

            Guid window = Guid.NewGuid(), cache = Guid.NewGuid();
            var grid = (Dictionary<string, object>)_site.Call("GetReportData", new { windowGuid = window, reportGuid = ScheduledReportManagement, instanceID = "MasterTable", cacheGuid = cache, page = 1, rows = 500 });
            var rows = ((IEnumerable)grid["Rows"]).Cast<Dictionary<string, object>>().ToList();
            var row = rows.Select(r => ((IEnumerable)r["Cell"]).Cast<object>().Select(c => c?.ToString()).ToList()).Single(c => c.Contains(name));
            Assert.Contains("Scheduled zones " + suffix, row);
            Assert.Contains("Daily " + suffix, row);
            Assert.Contains("ops@example.test", row);

            int schedule = Convert.ToInt32(_site.Server.Scalar("SELECT commandobject_id FROM zrfx_emailingschedule WHERE emailingschedule_name = @name", new SqlParameter("@name", name)));
            var saved = (Dictionary<string, object>)_site.Call("GetEmailingSchedule", new { commandObjectId = schedule, derivedReportGuid = ZonesReport });
            Assert.Equal(name, saved["EmailingScheduleName"]);
            Assert.Equal("csv", saved["FileTypes"]);
            Assert.Equal("ops@example.test", saved["Emails"]);
            Assert.Equal(reportObject, saved["EmailedObjectCommandobjectId"]);
            Assert.Equal(group, saved["ScheduleId"]);

            // Run now: the row selected (as the grid sends it: its id and the grid's query), then the request for the schedule.
            object recordId = ((Dictionary<string, object>)rows.Single(r => ((IEnumerable)r["Cell"]).Cast<object>().Contains(name))["d"])["Id"];
            var state = new { windowGuid = window, reportGuid = ScheduledReportManagement, instanceID = "MasterTable", cacheGuid = cache };
            Assert.Equal(1, _site.Call("SetSelection", new
            {
                windowGuid = window, reportGuid = ScheduledReportManagement, instanceID = "MasterTable", cacheGuid = cache,
                selectQuery = ((Dictionary<string, object>)grid["UserData"])["__selectQuery"],
                selection = new { selRecordIds = new[] { recordId.ToString() } },
            }));
            _site.Call("RunScheduledReports", new { grid = state });
            object queued = _site.Server.Scalar("SELECT r.request_id FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id " +
                "WHERE r.commandobject_id = @id AND t.commandtype = 'BeReportGen' AND r.statuscode = 3", new SqlParameter("@id", schedule));
            Assert.NotNull(queued);
            int request = Convert.ToInt32(queued);

            // The request taken as the data collection server's report generation takes it (that runner isn't in the
            // tree): the application server's MailScheduledObject mails the schedule's report to its recipients.
            using (var smtp = new SmtpReceiver())
            {
                MailTo(smtp);
                Assert.Null(_site.Server.AsAdmin(c => c.MailScheduledObject(schedule, request)));
                Assert.True(smtp.Received.Task.Wait(TimeSpan.FromSeconds(60)), "no message reached the SMTP server");
                string message = smtp.Received.Task.Result;
                Assert.Contains("RCPT TO:<ops@example.test>", message);
                Assert.Contains("Subject: Zones each morning - Scheduled zones " + suffix, message);
                Assert.Contains(type, SmtpReceiver.DecodedAttachments(message));
            }
        }
    }
}
