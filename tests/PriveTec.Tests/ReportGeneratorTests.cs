using System;
using System.IO;
using System.Linq;
using Xunit;

namespace PriveTec.Tests
{
    public class ReportGeneratorTests
    {
        // The job: PriveTec.exe -ReportName:X reads the custom report from the database, runs its SQL,
        // exports it to <reportlocation>/<name>.html, mails the notification, and regenerates the
        // report's web iteration into zreportoutputtext.
        [Fact]
        public void GeneratesExportsAndMailsACustomReport()
        {
            string name = "Daily " + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var run = new ReportGeneratorRun())
            {
                int reportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, reportlocation, " +
                    "notifyaddress, notifysubject, notifyyesno, notifyurlyesno, usersqlyesnoflag, usersql, querycriteriaset_id, emailreportcontenttype, " +
                    "emailreportzipyesno, timezone_id) VALUES ('2026-01-01', '2026-01-02', @name, 20, 'html', @location, 'ops@example.com', " +
                    "'Report $report_name', 1, 0, 1, 'SELECT ''alpha'' AS name, 42 AS size', 0, 0, 0, 0); SELECT LAST_INSERT_ID();",
                    ("@name", name), ("@location", run.ExportFolder + "/")));
                int sharedReportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zsharedreport (report_id, reportstartdatetime, reportenddatetime, daterangetype, lastaccessdatetime) " +
                    "VALUES (@report, '2026-01-01', '2026-01-02', 'Fixed', UTC_TIMESTAMP()); SELECT LAST_INSERT_ID();", ("@report", reportId)));
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\"");

                    Assert.True(exitCode == 0, output);
                    Assert.Contains("alpha", File.ReadAllText(Path.Combine(run.ExportFolder, name + ".html")));
                    string mail = Assert.Single(run.Mails);
                    Assert.Contains("To: ops@example.com", mail);
                    Assert.Contains("Subject: Report " + name, mail);
                    Assert.Contains("alpha", Convert.ToString(ReportGeneratorRun.Exec(
                        "SELECT reporttext FROM zreportoutputtext WHERE sharedreport_id = @id AND filetype = 'html'", ("@id", sharedReportId))));
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM zreportoutputtext WHERE sharedreport_id = @id", ("@id", sharedReportId));
                    ReportGeneratorRun.Exec("DELETE FROM zsharedreport WHERE sharedreport_id = @id", ("@id", sharedReportId));
                    ReportGeneratorRun.Exec("DELETE FROM zcustomreports WHERE report_id = @id", ("@id", reportId));
                }
            }
        }

        // The job: with MaxNumberOfAltaVexExportedRows at 10, a report of 12 rows is exported to its file in full,
        // while its web iteration is cut to 10 rows and says so.
        [Fact]
        public void WebIterationIsCutToTheExportedRowsLimitButTheFileIsNot()
        {
            string name = "Rows " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string sql = string.Join(" UNION ALL ", Enumerable.Range(1, 12).Select(i => "SELECT 'row" + i + "x' AS name"));
            using (var run = new ReportGeneratorRun())
            {
                int reportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, reportlocation, " +
                    "notifyyesno, notifyurlyesno, usersqlyesnoflag, usersql, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-02', @name, 20, 'html', @location, 0, 0, 1, @sql, 0, 0, 0, 0); SELECT LAST_INSERT_ID();",
                    ("@name", name), ("@location", run.ExportFolder + "/"), ("@sql", sql)));
                int sharedReportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zsharedreport (report_id, reportstartdatetime, reportenddatetime, daterangetype, lastaccessdatetime) " +
                    "VALUES (@report, '2026-01-01', '2026-01-02', 'Fixed', UTC_TIMESTAMP()); SELECT LAST_INSERT_ID();", ("@report", reportId)));
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\" -MaxNumberOfAltaVexExportedRows:10");

                    Assert.True(exitCode == 0, output);
                    string file = File.ReadAllText(Path.Combine(run.ExportFolder, name + ".html"));
                    Assert.Contains("row12x", file);
                    Assert.DoesNotContain("truncated", file);
                    string web = Convert.ToString(ReportGeneratorRun.Exec(
                        "SELECT reporttext FROM zreportoutputtext WHERE sharedreport_id = @id AND filetype = 'html'", ("@id", sharedReportId)));
                    Assert.Contains("results truncated to 10 rows", web);
                    Assert.DoesNotContain("row11x", web);
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM zreportoutputtext WHERE sharedreport_id = @id", ("@id", sharedReportId));
                    ReportGeneratorRun.Exec("DELETE FROM zsharedreport WHERE sharedreport_id = @id", ("@id", sharedReportId));
                    ReportGeneratorRun.Exec("DELETE FROM zcustomreports WHERE report_id = @id", ("@id", reportId));
                }
            }
        }

        // A report name the database does not hold ends the run with "###ERROR: ..." and exit code 1.
        [Fact]
        public void UnknownReportEndsWithExitCodeOne()
        {
            using (var run = new ReportGeneratorRun())
            {
                var (exitCode, output) = run.Run("-ReportName:NoSuchReport");

                Assert.Equal(1, exitCode);
                Assert.Contains("###ERROR: TBrCustomReportDbo.GetCustomReport: report NoSuchReport not in database", output);
                Assert.Empty(run.Mails);
            }
        }

        // A switch given without a value (-SendMail) leaves its option as it is, and the run goes on.
        [Fact]
        public void SwitchWithoutValueDoesNotStopTheRun()
        {
            using (var run = new ReportGeneratorRun())
            {
                var (exitCode, output) = run.Run("-SendMail -ReportName:NoSuchReport");

                Assert.Equal(1, exitCode);
                Assert.Contains("###ERROR: TBrCustomReportDbo.GetCustomReport: report NoSuchReport not in database", output);
            }
        }

        // A report's SQL may return two columns whose names differ only in case, and a saved criteria set may
        // hold the media_id parameter; the report is still exported.
        [Theory]
        [InlineData("SELECT 'alpha' AS name, 1 AS id, 2 AS ID", "TimeZone")]
        [InlineData("SELECT 'alpha' AS name", "media_id")]
        public void ExportsAReportWithDuplicateColumnNamesOrMediaCriteria(string sql, string criterion)
        {
            string name = "Flex " + Guid.NewGuid().ToString("N").Substring(0, 8);
            int criteria = 900000 + new Random().Next(90000);
            using (var run = new ReportGeneratorRun())
            {
                ReportGeneratorRun.Exec("INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue) " +
                    "VALUES (@c, @n, 0, @v)", ("@c", criteria), ("@n", criterion), ("@v", criterion == "media_id" ? "5" : "GMT"));
                int reportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, reportlocation, " +
                    "notifyyesno, notifyurlyesno, usersqlyesnoflag, usersql, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-02', @name, 20, 'html', @location, 0, 0, 1, @sql, @c, 0, 0, 0); SELECT LAST_INSERT_ID();",
                    ("@name", name), ("@location", run.ExportFolder + "/"), ("@sql", sql), ("@c", criteria)));
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\"");

                    string file = Path.Combine(run.ExportFolder, name + ".html");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    Assert.Contains("alpha", File.ReadAllText(file));
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM zcustomreports WHERE report_id = @r; DELETE FROM zquerycriteria WHERE querycriteriaset_id = @c",
                        ("@r", reportId), ("@c", criteria));
                }
            }
        }

        // A criterion deleted (as a shared report's override does) and set again is held once, with its new value.
        [Fact]
        public void CriterionDeletedAndSetAgainIsHeldOnce()
        {
            var qc = new AlvaNix.BrData.TBrScalarQueryCriteriaData();
            qc.AddCriteria(AlvaNix.BrGlobals.TBrQueryCriteriaCode.TimeZone, "GMT");
            qc.DeleteCriteria(AlvaNix.BrGlobals.TBrQueryCriteriaCode.TimeZone);
            qc.AddCriteria(AlvaNix.BrGlobals.TBrQueryCriteriaCode.TimeZone, "UTC");

            var item = Assert.IsAssignableFrom<AlvaNix.BrData.IBrScalarQueryCriteriaItem>(Assert.Single(qc.GetItems()));
            Assert.Equal("UTC", item.CriteriaValue);
        }
    }
}
