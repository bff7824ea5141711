using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using AppServer.Tests;
using Xunit;

namespace TormeVan.Tests
{
    /// <summary>E-mailing the report shown in a window (SendReportByMail) and e-mail schedules of a report.</summary>
    [Collection("TormeVanSite")]
    public class MailScheduleTests
    {
        private static readonly Guid ZonesReport = new Guid("db48690d-f2e1-437f-be3e-14db6c4cd379");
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
    }
}
