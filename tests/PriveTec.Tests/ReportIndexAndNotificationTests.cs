using System;
using System.IO;
using System.Text;
using Xunit;

namespace PriveTec.Tests
{
    public class ReportIndexAndNotificationTests
    {
        private const string PhpUrl = "-PhpUrl:http://reports.example.com/Selrifen";

        // The job: PriveTec.exe -ReportIndex:Yes writes index.html in the report location, listing each
        // report exported there (linked to its file) and its web iterations (linked to the web viewer).
        [Fact]
        public void WritesTheReportIndex()
        {
            using (var run = new ReportGeneratorRun())
            using (var report = new SharedReport(run))
            {
                var (exitCode, output) = run.Run("-ReportIndex:Yes " + PhpUrl);

                Assert.True(exitCode == 0, output);
                string index = File.ReadAllText(Path.Combine(run.ExportFolder, "index.html"));
                Assert.Contains("<a href=\"" + Uri.EscapeDataString(report.Name) + ".html\">" + report.Name + "</a>", index);
                Assert.Contains("<a href=\"http://reports.example.com/Selrifen/report.php?reportid=" + report.SharedReportId + "&amp;textid=1\">", index);
            }
        }

        // The job: PriveTec.exe -SharedReportId:N -ReportNotifyAddress:addr mails addr the notification of
        // that web report, its link opening the report in the web viewer.
        [Fact]
        public void MailsAWebReportNotification()
        {
            using (var run = new ReportGeneratorRun())
            using (var report = new SharedReport(run))
            {
                var (exitCode, output) = run.Run("-SharedReportId:" + report.SharedReportId + " -ReportNotifyAddress:viewer@example.com " + PhpUrl);

                Assert.True(exitCode == 0, output);
                string mail = Assert.Single(run.Mails);
                Assert.Contains("To: viewer@example.com", mail);
                Assert.Contains("Subject: Report " + report.Name, mail);
                string body = mail.Replace("\r", "").Split(new[] { "\n\n" }, 2, StringSplitOptions.None)[1]; // base64, after the headers
                body = Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", "")));
                Assert.Contains("http://reports.example.com/Selrifen/report.php?reportid=" + report.SharedReportId + "&textid=1", body);
            }
        }

        // The job: the options the database holds (zparams) are read at the start, over the registry's: the
        // notification's link is under the PhpUrl saved there.
        [Fact]
        public void ReadsItsOptionsFromTheDatabase()
        {
            string phpUrl = "http://db-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".example.com/Selrifen";
            using (var run = new ReportGeneratorRun())
            using (var report = new SharedReport(run))
            {
                ReportGeneratorRun.Exec("INSERT INTO zparams (paramname, paramvalue) VALUES ('PhpUrl', @url)", ("@url", phpUrl));
                try
                {
                    var (exitCode, output) = run.Run("-SharedReportId:" + report.SharedReportId + " -ReportNotifyAddress:viewer@example.com");

                    Assert.True(exitCode == 0, output);
                    string body = Assert.Single(run.Mails).Replace("\r", "").Split(new[] { "\n\n" }, 2, StringSplitOptions.None)[1];
                    Assert.Contains(phpUrl + "/report.php?reportid=" + report.SharedReportId + "&textid=1",
                        Encoding.UTF8.GetString(Convert.FromBase64String(body.Replace("\n", ""))));
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM zparams WHERE paramname = 'PhpUrl' AND paramvalue = @url", ("@url", phpUrl));
                }
            }
        }

        // A custom report exported (html) to the run's export folder, with one web iteration.
        private sealed class SharedReport : IDisposable
        {
            public readonly string Name = "Index " + Guid.NewGuid().ToString("N").Substring(0, 8);
            public readonly int ReportId, SharedReportId;

            public SharedReport(ReportGeneratorRun run)
            {
                ReportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, reportlocation, " +
                    "notifysubject, notifyurlyesno, usersqlyesnoflag, usersql, querycriteriaset_id, emailreportcontenttype, timezone_id) " +
                    "VALUES ('2026-01-01', '2026-01-02', @name, 20, 'html', @location, 'Report $report_name', 1, 1, 'SELECT 1 AS a', 0, 0, 0); " +
                    "SELECT LAST_INSERT_ID();", ("@name", Name), ("@location", run.ExportFolder + "/")));
                SharedReportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zsharedreport (report_id, reportstartdatetime, reportenddatetime, daterangetype, lastaccessdatetime) " +
                    "VALUES (@report, '2026-01-01', '2026-01-02', 'Fixed', UTC_TIMESTAMP()); SELECT LAST_INSERT_ID();", ("@report", ReportId)));
            }

            public void Dispose()
            {
                ReportGeneratorRun.Exec("DELETE FROM zsharedreport WHERE sharedreport_id = @id", ("@id", SharedReportId));
                ReportGeneratorRun.Exec("DELETE FROM zcustomreports WHERE report_id = @id", ("@id", ReportId));
            }
        }
    }
}
