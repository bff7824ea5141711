using System;
using System.IO;
using Xunit;

namespace PriveTec.Tests
{
    public class HistoryReportTests
    {
        private static int Insert(string sql, params object[] values)
        {
            var parameters = new (string, object)[values.Length];
            for (int i = 0; i < values.Length; i++) parameters[i] = ("@p" + i, values[i]);
            return Convert.ToInt32(ReportGeneratorRun.Exec(sql + "; SELECT LAST_INSERT_ID();", parameters));
        }

        // The job: PriveTec.exe -ReportName:X exports the history report (reporttype 1) of the jobs in the backup log
        // in its saved range to <reportlocation>/<name>.html: a row of day squares for the backup server, then for each
        // of its clients (by name), each followed by its targets.
        [Fact]
        public void ExportsTheBackupLogGroupedByServerClientAndTarget()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "History " + tag;
            int product = 9000 + new Random().Next(900), criteria = 900000 + new Random().Next(90000);
            using (var run = new ReportGeneratorRun())
            {
                ReportGeneratorRun.Exec("INSERT INTO backupproducts (product_id, productname) VALUES (@p, 'HistProduct')", ("@p", product));
                int server = Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@p0, @p1)", "bk-" + tag, product);
                int web = Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@p0, @p1, @p2)", server, product, "web-" + tag);
                int db = Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@p0, @p1, @p2)", server, product, "db-" + tag);
                int volume = Insert("INSERT INTO backuptargets (targetname) VALUES (@p0)", "vol-" + tag);
                int full = Insert("INSERT INTO levels (canonicallevelname) VALUES ('Full')");
                foreach (var (client, time, errors) in new[] { (web, "2026-01-01 02:00", 0), (web, "2026-01-02 02:00", 1), (db, "2026-01-02 03:00", 0) })
                    Insert("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, groupdatetime, " +
                        "groupdatetimelocal, bytecount, filecount, errorset) VALUES (@p0, @p1, @p2, @p3, @p4, @p4, @p4, @p4, 1024, 3, @p5)",
                        server, client, volume, full, time, errors);
                Insert("INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue) VALUES " +
                    "(@p0, 'ReportFromDate', 0, '2026-01-01 00:00:00'), (@p0, 'ReportToDate', 0, '2026-01-03 00:00:00'), (@p0, 'TimeZone', 0, 'GMT')", criteria);
                int reportId = Insert("INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, " +
                    "reportlocation, notifyyesno, notifyurlyesno, usersqlyesnoflag, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-03', @p0, 1, 'html', @p1, 0, 0, 0, @p2, 0, 0, 0)", name, run.ExportFolder + "/", criteria);
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\"");

                    string file = Path.Combine(run.ExportFolder, name + ".html");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    string html = File.ReadAllText(file);
                    int serverRow = html.IndexOf(">bk-" + tag), dbRow = html.IndexOf(">db-" + tag), webRow = html.IndexOf(">web-" + tag);
                    Assert.True(serverRow >= 0 && dbRow > serverRow && webRow > dbRow && html.IndexOf("vol-" + tag, dbRow) < webRow, html);
                    Assert.Equal(2, html.Split(new[] { "vol-" + tag }, StringSplitOptions.None).Length - 1);
                    // Jan 1 and 2: the server's row is green, then partly red (web's second job failed).
                    Assert.True(html.IndexOf("alt=\"Success\"", serverRow) < html.IndexOf("alt=\"Partial Success\"", serverRow), html);
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM backuplog WHERE server_id = @s; DELETE FROM clients WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s; " +
                        "DELETE FROM backupproducts WHERE product_id = @p; DELETE FROM zcustomreports WHERE report_id = @r; DELETE FROM zquerycriteria WHERE querycriteriaset_id = @c",
                        ("@s", server), ("@p", product), ("@r", reportId), ("@c", criteria));
                }
            }
        }

        // The job: a report saved UTC to UTC in a zone of its own (here UTC-5) reads its saved hours as saved: the
        // range from 00:00 of Jan 1 to 00:00 of Jan 2 holds the job of Jan 1 02:00.
        [Fact]
        public void ReportInAZoneOfItsOwnKeepsTheSavedHours()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Zone " + tag;
            int product = 9000 + new Random().Next(900), criteria = 900000 + new Random().Next(90000), zone = 9000 + new Random().Next(900);
            using (var run = new ReportGeneratorRun())
            {
                ReportGeneratorRun.Exec("INSERT INTO ztimezone (timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias) " +
                    "VALUES (@z, @n, @n, 'Custom', 300, 0)", ("@z", zone), ("@n", "UTC-5 " + tag));
                ReportGeneratorRun.Exec("INSERT INTO backupproducts (product_id, productname) VALUES (@p, 'ZoneProduct')", ("@p", product));
                int server = Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@p0, @p1)", "bk-" + tag, product);
                int client = Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@p0, @p1, @p2)", server, product, "web-" + tag);
                int volume = Insert("INSERT INTO backuptargets (targetname) VALUES (@p0)", "vol-" + tag);
                int full = Insert("INSERT INTO levels (canonicallevelname) VALUES ('Full')");
                Insert("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, groupdatetime, " +
                    "groupdatetimelocal, bytecount, filecount, errorset) VALUES (@p0, @p1, @p2, @p3, '2026-01-01 02:00', '2026-01-01 02:00', " +
                    "'2026-01-01 02:00', '2026-01-01 02:00', 1024, 3, 0)", server, client, volume, full);
                Insert("INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue) VALUES " +
                    "(@p0, 'ReportFromDate', 0, '2026-01-01 00:00:00'), (@p0, 'ReportToDate', 0, '2026-01-02 00:00:00'), (@p0, 'TimeZone', 0, 'GMT'), " +
                    "(@p0, 'OriginalTimeZoneConvert', 0, 'UTCToUTC')", criteria);
                int reportId = Insert("INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, " +
                    "reportlocation, notifyyesno, notifyurlyesno, usersqlyesnoflag, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-02', @p0, 1, 'html', @p1, 0, 0, 0, @p2, 0, 0, @p3)", name, run.ExportFolder + "/", criteria, zone);
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\"");

                    string file = Path.Combine(run.ExportFolder, name + ".html");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    string html = File.ReadAllText(file);
                    Assert.Contains("01/01/2026 00:00:00 - 01/02/2026 00:00:00", html);
                    Assert.Contains(">web-" + tag, html);
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM backuplog WHERE server_id = @s; DELETE FROM clients WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s; " +
                        "DELETE FROM backupproducts WHERE product_id = @p; DELETE FROM zcustomreports WHERE report_id = @r; DELETE FROM zquerycriteria WHERE querycriteriaset_id = @c; " +
                        "DELETE FROM ztimezone WHERE timezone_id = @z", ("@s", server), ("@p", product), ("@r", reportId), ("@c", criteria), ("@z", zone));
                }
            }
        }

        // The job: with only errors shown (criterion SfOnlyShowErrors) and 10 lines a page (-HtmlMaxLinesPerPage:10), a
        // server with five clients, each with a failed target, takes eleven rows, two pages, so the report links its pages.
        [Fact]
        public void OnlyErrorsReportCountsTheFailedTargetsInItsPages()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Errors " + tag;
            int product = 9000 + new Random().Next(900), criteria = 900000 + new Random().Next(90000);
            using (var run = new ReportGeneratorRun())
            {
                ReportGeneratorRun.Exec("INSERT INTO backupproducts (product_id, productname) VALUES (@p, 'ErrProduct')", ("@p", product));
                int server = Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@p0, @p1)", "bk-" + tag, product);
                int volume = Insert("INSERT INTO backuptargets (targetname) VALUES (@p0)", "vol-" + tag);
                int full = Insert("INSERT INTO levels (canonicallevelname) VALUES ('Full')");
                for (int i = 1; i <= 5; i++)
                    Insert("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, groupdatetime, " +
                        "groupdatetimelocal, bytecount, filecount, errorset) VALUES (@p0, @p1, @p2, @p3, '2026-01-01 02:00', '2026-01-01 02:00', " +
                        "'2026-01-01 02:00', '2026-01-01 02:00', 1024, 3, 1)", server,
                        Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@p0, @p1, @p2)", server, product, "cl" + i + "-" + tag), volume, full);
                Insert("INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue) VALUES " +
                    "(@p0, 'ReportFromDate', 0, '2026-01-01 00:00:00'), (@p0, 'ReportToDate', 0, '2026-01-02 00:00:00'), (@p0, 'TimeZone', 0, 'GMT'), " +
                    "(@p0, 'SfOnlyShowErrors', 0, '1')", criteria);
                int reportId = Insert("INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, " +
                    "reportlocation, notifyyesno, notifyurlyesno, usersqlyesnoflag, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-02', @p0, 1, 'html', @p1, 0, 0, 0, @p2, 0, 0, 0)", name, run.ExportFolder + "/", criteria);
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\" -HtmlMaxLinesPerPage:10");

                    string file = Path.Combine(run.ExportFolder, name + ".html");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    string html = File.ReadAllText(file);
                    Assert.True(html.IndexOf(">cl5-" + tag) > html.IndexOf(">cl1-" + tag), html);
                    Assert.Contains("Report pages:", html);
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM backuplog WHERE server_id = @s; DELETE FROM clients WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s; " +
                        "DELETE FROM backupproducts WHERE product_id = @p; DELETE FROM zcustomreports WHERE report_id = @r; DELETE FROM zquerycriteria WHERE querycriteriaset_id = @c",
                        ("@s", server), ("@p", product), ("@r", reportId), ("@c", criteria));
                }
            }
        }

        // The job: with the option SfHtmlTree (here on the command line) the export is the tree form: an index
        // of the backup servers (each linked to its own pages) and their clients, then each server's pages of
        // day squares: the server, its client and its target, under "Server: <name>" and linked back.
        [Fact]
        public void ExportsTheTreeFormWithAnIndexOfTheServers()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Tree " + tag;
            int product = 9000 + new Random().Next(900), criteria = 900000 + new Random().Next(90000);
            using (var run = new ReportGeneratorRun())
            {
                ReportGeneratorRun.Exec("INSERT INTO backupproducts (product_id, productname) VALUES (@p, 'TreeProduct')", ("@p", product));
                int full = Insert("INSERT INTO levels (canonicallevelname) VALUES ('Full')");
                var servers = new int[2];
                foreach (int i in new[] { 0, 1 })
                {
                    servers[i] = Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@p0, @p1)", "bk" + i + "-" + tag, product);
                    int client = Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@p0, @p1, @p2)", servers[i], product, "cl" + i + "-" + tag);
                    int volume = Insert("INSERT INTO backuptargets (targetname) VALUES (@p0)", "vol" + i + "-" + tag);
                    Insert("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, groupdatetime, " +
                        "groupdatetimelocal, bytecount, filecount, errorset) VALUES (@p0, @p1, @p2, @p3, '2026-01-01 02:00', '2026-01-01 02:00', " +
                        "'2026-01-01 02:00', '2026-01-01 02:00', 1024, 3, 0)", servers[i], client, volume, full);
                }
                Insert("INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue) VALUES " +
                    "(@p0, 'ReportFromDate', 0, '2026-01-01 00:00:00'), (@p0, 'ReportToDate', 0, '2026-01-03 00:00:00'), (@p0, 'TimeZone', 0, 'GMT')", criteria);
                int reportId = Insert("INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, " +
                    "reportlocation, notifyyesno, notifyurlyesno, usersqlyesnoflag, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-03', @p0, 1, 'html', @p1, 0, 0, 0, @p2, 0, 0, 0)", name, run.ExportFolder + "/", criteria);
                try
                {
                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\" -SfHtmlTree:Yes");

                    string file = Path.Combine(run.ExportFolder, name + ".html");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    string html = File.ReadAllText(file), firstPage = html.IndexOf("<!DOCTYPE") is int p && p >= 0 ? html.Substring(0, p) : html;
                    foreach (int i in new[] { 0, 1 })
                    {
                        string page = Uri.EscapeDataString(name) + "_G" + servers[i].ToString("X8") + ".html";
                        Assert.Contains("<a href=\"" + page + "\">bk" + i + "-" + tag + "</a>", firstPage);
                        Assert.Contains("<a href=\"" + page + "#cl" + i + "-" + tag + "\">cl" + i + "-" + tag + "</a>", firstPage);
                        int serverPage = html.IndexOf(": bk" + i + "-" + tag + " -", firstPage.Length);
                        Assert.True(serverPage > 0 && html.IndexOf(">cl" + i + "-" + tag, serverPage) > serverPage
                            && html.IndexOf("vol" + i + "-" + tag, serverPage) > serverPage && html.IndexOf("alt=\"Success\"", serverPage) > serverPage, html);
                    }
                    Assert.Contains("Return to index", html);
                }
                finally
                {
                    foreach (int server in servers)
                        ReportGeneratorRun.Exec("DELETE FROM backuplog WHERE server_id = @s; DELETE FROM clients WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s",
                            ("@s", server));
                    ReportGeneratorRun.Exec("DELETE FROM backupproducts WHERE product_id = @p; DELETE FROM zcustomreports WHERE report_id = @r; " +
                        "DELETE FROM zquerycriteria WHERE querycriteriaset_id = @c", ("@p", product), ("@r", reportId), ("@c", criteria));
                }
            }
        }
    }
}
