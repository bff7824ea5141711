using System;
using System.IO;
using Xunit;

namespace PriveTec.Tests
{
    public class ErrorCategoryAndMediaTests
    {
        private static int Insert(string sql, params object[] values)
        {
            var parameters = new (string, object)[values.Length];
            for (int i = 0; i < values.Length; i++) parameters[i] = ("@p" + i, values[i]);
            return Convert.ToInt32(ReportGeneratorRun.Exec(sql + "; SELECT LAST_INSERT_ID();", parameters));
        }

        // The job: a job whose message carries a product error code put in user error category 1 gets that category
        // when the options page applies the categories again (EXEC RecategorizeErrorSets, as 108 TBrOptionsDbo sends
        // it); the history report then shows the day partly failed, the category named in its hint.
        [Fact]
        public void HistoryReportShowsTheUserCategoryRecategorizeErrorSetsApplied()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Categories " + tag;
            int product = 9000 + new Random().Next(900), criteria = 900000 + new Random().Next(90000);
            using (var run = new ReportGeneratorRun())
            {
                ReportGeneratorRun.Exec("INSERT INTO backupproducts (product_id, productname) VALUES (@p, 'CatProduct')", ("@p", product));
                int server = Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@p0, @p1)", "bk-" + tag, product);
                int client = Insert("INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@p0, @p1, @p2)", server, product, "db-" + tag);
                int volume = Insert("INSERT INTO backuptargets (targetname) VALUES (@p0)", "vol-" + tag);
                int full = Insert("INSERT INTO levels (canonicallevelname) VALUES ('Full')");
                int job = Insert("INSERT INTO backuplog (server_id, client_id, target_id, level_id, jobdatetime, jobdatetimelocal, groupdatetime, " +
                    "groupdatetimelocal, bytecount, filecount, errorset) VALUES (@p0, @p1, @p2, @p3, '2026-01-01 02:00', '2026-01-01 02:00', " +
                    "'2026-01-01 02:00', '2026-01-01 02:00', 1024, 3, 0)", server, client, volume, full);
                ReportGeneratorRun.Exec("INSERT INTO jobmessagelog (backup_id, messageordinal, messagedatetime, messagedatetimelocal, errorset, " +
                    "errorcount, proprietaryerrorcode, messagetext) VALUES (@j, 1, '2026-01-01 02:05', '2026-01-01 02:05', 0, 1, @code, 'drive offline')",
                    ("@j", job), ("@code", "E-" + tag));
                ReportGeneratorRun.Exec("DELETE FROM errorcategorynames WHERE errorcategory = 1; " +
                    "INSERT INTO errorcategorynames (errorcategory, categoryname, categorytype) VALUES (1, @n, 0); " +
                    "INSERT INTO errorcategories (product_id, proprietaryerrorcode, errorcategory) VALUES (@p, @code, 1)",
                    ("@n", "Tape " + tag), ("@p", product), ("@code", "E-" + tag));
                Insert("INSERT INTO zquerycriteria (querycriteriaset_id, criterianame, criteriaqualifier, criteriavalue) VALUES " +
                    "(@p0, 'ReportFromDate', 0, '2026-01-01 00:00:00'), (@p0, 'ReportToDate', 0, '2026-01-02 00:00:00'), (@p0, 'TimeZone', 0, 'GMT'), " +
                    "(@p0, 'SfShowFlyovers', 0, '1')", criteria);
                int reportId = Insert("INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, " +
                    "reportlocation, notifyyesno, notifyurlyesno, usersqlyesnoflag, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, " +
                    "timezone_id) VALUES ('2026-01-01', '2026-01-02', @p0, 1, 'html', @p1, 0, 0, 0, @p2, 0, 0, 0)", name, run.ExportFolder + "/", criteria);
                try
                {
                    ReportGeneratorRun.Exec("EXEC RecategorizeErrorSets");
                    Assert.Equal(0x40000, Convert.ToInt32(ReportGeneratorRun.Exec("SELECT errorset FROM backuplog WHERE backup_id = @j", ("@j", job))));

                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\"");

                    string file = Path.Combine(run.ExportFolder, name + ".html");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    string html = File.ReadAllText(file);
                    Assert.Contains("Tape " + tag + " (Backup U1 Error (19))", html);
                    Assert.Contains("alt=\"Partial Success\"", html);
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM jobmessagelog WHERE backup_id = @j; DELETE FROM backuplog WHERE server_id = @s; " +
                        "DELETE FROM clients WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s; DELETE FROM errorcategories WHERE product_id = @p; " +
                        "DELETE FROM errorcategorynames WHERE errorcategory = 1; DELETE FROM backupproducts WHERE product_id = @p; " +
                        "DELETE FROM zcustomreports WHERE report_id = @r; DELETE FROM zquerycriteria WHERE querycriteriaset_id = @c",
                        ("@j", job), ("@s", server), ("@p", product), ("@r", reportId), ("@c", criteria));
                }
            }
        }

        // The job: a custom report's SQL that takes the media libraries by $MediaLibraries (each library once, by its
        // preferred id, however many media servers see it) lists them.
        [Fact]
        public void CustomReportListsTheMediaLibraries()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8), name = "Libraries " + tag;
            using (var run = new ReportGeneratorRun())
            {
                int reportId = Convert.ToInt32(ReportGeneratorRun.Exec(
                    "INSERT INTO zcustomreports (reportstartdatetime, reportenddatetime, reportname, reporttype, exporttype, reportlocation, notifyyesno, " +
                    "notifyurlyesno, usersqlyesnoflag, usersql, querycriteriaset_id, emailreportcontenttype, emailreportzipyesno, timezone_id) " +
                    "VALUES ('2026-01-01', '2026-01-02', @name, 20, 'csv', @location, 0, 0, 1, @sql, 0, 0, 0, 0); SELECT LAST_INSERT_ID();",
                    ("@name", name), ("@location", run.ExportFolder + "/"),
                    ("@sql", "SELECT medialibraryname AS library FROM medialibrary WHERE medialibrary_id IN $MediaLibraries AND medialibraryname LIKE '%-" + tag + "%' ORDER BY medialibraryname")));
                try
                {
                    int vault = Insert("INSERT INTO medialibrary (medialibraryname, mediaserver_id) VALUES (@p0, 1)", "Vault-" + tag);
                    ReportGeneratorRun.Exec("UPDATE medialibrary SET medialibrarypreferred_id = medialibrary_id WHERE medialibrary_id = @id", ("@id", vault));
                    Insert("INSERT INTO medialibrary (medialibrarypreferred_id, medialibraryname, mediaserver_id) VALUES (@p0, @p1, 2)", vault, "Vault-" + tag + "-seen-again");
                    int silo = Insert("INSERT INTO medialibrary (medialibraryname, mediaserver_id) VALUES (@p0, 2)", "Silo-" + tag);
                    ReportGeneratorRun.Exec("UPDATE medialibrary SET medialibrarypreferred_id = medialibrary_id WHERE medialibrary_id = @id", ("@id", silo));

                    var (exitCode, output) = run.Run("\"-ReportName:" + name + "\"");

                    string file = Path.Combine(run.ExportFolder, name + ".csv");
                    Assert.True(exitCode == 0 && File.Exists(file), output);
                    string csv = File.ReadAllText(file);
                    Assert.True(csv.IndexOf("Silo-" + tag) >= 0 && csv.IndexOf("Vault-" + tag) > csv.IndexOf("Silo-" + tag), csv);
                    Assert.DoesNotContain("seen-again", csv);
                }
                finally
                {
                    ReportGeneratorRun.Exec("DELETE FROM zcustomreports WHERE report_id = @r; DELETE FROM medialibrary WHERE medialibraryname LIKE @n",
                        ("@r", reportId), ("@n", "%-" + tag + "%"));
                }
            }
        }
    }
}
