using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running GAP (114), the generic importer of backup jobs: from CSV files (TestData/GAP), from a
    /// SQL Server query (the SQL Server stand-in over the local MariaDB) and from an ODBC query (unixODBC with
    /// MariaDB's ODBC driver), the source tables made by TestData/GAP/source.sql.
    /// </summary>
    public class GapTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";
        private const string Query = "SELECT client AS clientname, target AS targetname, level AS canonicallevel, started AS startdatetime, " +
            "grp AS groupname, bytes AS bytecount, secs AS jobdurationseconds, message AS logmessage, iserror AS iserror FROM jobs";

        private static string Data(string file) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "GAP", file);

        private static string Source(LocalRun run) => run.MariaDbDatabase(File.ReadAllText(Data("source.sql")), "gapsource");

        [Fact]
        public void Test_connection_finds_the_csv_file_and_fails_on_a_missing_file_or_another_extension()
        {
            using (var run = new LocalRun())
            {
                Func<string, int> testConnection = file => run.Cli("-tc", "-s", "gap01", "-e", "GAP", "-properties",
                    run.Properties(("Product", "CSV_FS"), ("FilePath", file)));

                Assert.True(testConnection(Data("jobs.csv")) == 0, run.Output);
                Assert.Contains("testconnection of GAP for gap01 succeeded.", run.Output);

                Assert.Equal(1, testConnection(Data("missing.csv")));
                Assert.Contains("CSV via File System: Failed to open connection. File does not exist. " + Data("missing.csv"), run.Output);

                Assert.Equal(1, testConnection(Data("source.sql")));
                Assert.Contains("A file with a CSV extension is expected", run.Output);
            }
        }

        /// <summary>
        /// Each row is a job keyed by its line; levels map case-insensitively (an unknown text is Other under its own name,
        /// none is Unknown); retention days set the expiration; an empty target takes the client; each LogMessage column is
        /// an event whose error set comes from its words ("denied", "aborted"), and the job carries their union.
        /// </summary>
        [Fact]
        public void Backup_log_maps_the_rows_and_messages_of_a_csv_file_with_a_header()
        {
            using (var run = new LocalRun())
            {
                Assert.True(run.Cli("-b", "-s", "gap01", "-e", "GAP", "-from", From, "-to", To, "-properties",
                    run.Properties(("Product", "CSV_FS"), ("FilePath", Data("jobs.csv")))) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "1|srv01|C:\\|5|Full|Full|Daily|1709287200000|1711879200000|600000|1048576|0|Disk-Disk",
                    "2|srv02|/home|20|Weekly Special|Other|Daily|1709292600000||60000|2048|65|Disk-Tape",
                    "3|srv03|srv03|21|Unknown|Unknown|Hourly|1709295300000||0|-1|0|Other",
                }, run.Query("SELECT key, clientname, targetname, levelcode, levelname, canonicallevel, groupname, startdate, " +
                    "expirationdate, jobduration, bytecount, errorset, canonicaltype FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "1|Backup started|0", "1|Backup completed|0", "2|Access denied|64", "2|Job aborted|1", "3|Snapshot taken|0" },
                    run.Query("SELECT jobkey, messagetext, errorset FROM backupevent ORDER BY jobkey, ordinal"));
                Assert.Equal(new[] { "srv01|Others", "srv02|Others", "srv03|Others" },
                    run.Query("SELECT clientname, proprietary_client_type FROM client ORDER BY clientname"));
            }
        }

        [Fact]
        public void Backup_log_maps_an_other_level_after_an_unknown_one_to_other()
        {
            using (var run = new LocalRun())
            {
                Assert.True(run.Cli("-b", "-s", "gap01", "-e", "GAP", "-from", From, "-to", To, "-properties",
                    run.Properties(("Product", "CSV_FS"), ("FilePath", Data("levels.csv")))) == 0, run.Output);
                Assert.Equal(new[] { "1|Weekly Special|Other", "2|Other|Other" },
                    run.Query("SELECT key, levelname, canonicallevel FROM backupjob ORDER BY key"));
            }
        }

        /// <summary>
        /// A file without a header is read in the legacy column order, whatever its separator (here ';'), its numbers in
        /// the number format chosen (here 1.234.567), its comment as the group session, and each job gets the one legacy
        /// event.
        /// </summary>
        [Fact]
        public void Backup_log_reads_a_csv_file_without_a_header_in_the_legacy_column_order()
        {
            using (var run = new LocalRun())
            {
                Assert.True(run.Cli("-b", "-s", "gap01", "-e", "GAP", "-from", From, "-to", To, "-properties", run.Properties(
                    ("Product", "CSV_FS"), ("FilePath", Data("legacy.csv")), ("Separator", "Semicolon"), ("NumFormat", "GPeriod_DComma"))) == 0, run.Output);

                Assert.Equal(new[] { "srv04|D:\\|Differential|Nightly|session-17|1709283600000|1709888400000|90000|1234567" },
                    run.Query("SELECT clientname, targetname, levelname, groupname, groupsession, startdate, expirationdate, jobduration, bytecount FROM backupjob"));
                Assert.Equal(new[] { "Error Set loaded from file import|1709283600000" }, run.Query("SELECT messagetext, eventdate FROM backupevent"));
            }
        }

        /// <summary>
        /// CSV via HTTP: the file is fetched from the HTTP stand-in (TestData/GAP/routes.txt) with the user's Basic
        /// credentials and read as a file is; a wrong password fails the test connection with the server's status.
        /// </summary>
        [Fact]
        public void Csv_over_http_gives_the_backup_log_and_a_wrong_password_fails_the_test_connection()
        {
            using (var run = new LegacyRun("GAP"))
            {
                Func<string, string, int> cli = (task, password) => run.Cli(task, "-s", "gap01", "-e", "GAP", "-from", From, "-to", To,
                    "-properties", run.Properties(("Product", "CSV_HTTP"), ("FileURL", $"https://127.0.0.1:{run.Port}/exports/jobs.csv"),
                    ("Username", "exporter"), ("Password", password)));

                Assert.True(cli("-b", "csv-secret") == 0, run.Output);
                Assert.Equal(new[] { "1|srv01|Full", "2|srv02|Weekly Special", "3|srv03|Unknown" },
                    run.Query("SELECT key, clientname, levelname FROM backupjob ORDER BY key"));

                Assert.Equal(1, cli("-tc", "wrong"));
                Assert.Contains("CSV via HTTP: Failed accesing file. Error accesing the http file. Status code Unauthorized", run.Output);
            }
        }

        [Fact]
        public void Test_connection_logs_in_to_sql_server_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                string database = Source(run);
                int port = run.StartSqlServer();
                Func<string, int> testConnection = password => run.Cli("-tc", "-s", "gap01", "-e", "GAP", "-properties", run.Properties(
                    ("Product", "MicrosoftSQL"), ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("SQLDatabase", database),
                    ("DatabaseAuthentication", "SQL"), ("Username", "gapreader"), ("Password", password),
                    ("SqlQueryOption", "SQLString"), ("SQLQueryString", Query)));

                Assert.True(testConnection("gap-secret") == 0, run.Output);
                Assert.Contains("testconnection of GAP for gap01 succeeded.", run.Output);

                Assert.Equal(1, testConnection("wrong"));
                Assert.Contains("Microsoft SQL: Failed to open connection. Gap MSSQL failed: Failed to open connection to SQL engine 127.0.0.1," + port +
                    ", database " + database + " with username gapreader.", run.Output);
            }
        }

        [Fact]
        public void Test_connection_to_sql_server_fails_on_a_missing_password()
        {
            using (var run = new LocalRun())
            {
                Assert.Equal(1, run.Cli("-tc", "-s", "gap01", "-e", "GAP", "-properties", run.Properties(
                    ("Product", "MicrosoftSQL"), ("SQLServerName", "127.0.0.1"), ("SQLDatabase", "gapsource"),
                    ("DatabaseAuthentication", "SQL"), ("Username", "gapreader"), ("SqlQueryOption", "SQLString"), ("SQLQueryString", Query))));
                Assert.Contains("Microsoft SQL: Failed to open connection. Server properties: You must provide the password.", run.Output);
            }
        }

        /// <summary>
        /// The query's columns are named as the CSV header's; its dates come as the collector prints them (M/d/yyyy here),
        /// so the date format is M_D_Y; "timed out" in a failed job's message is a time-out error.
        /// </summary>
        [Fact]
        public void Backup_log_maps_the_rows_of_a_sql_server_query()
        {
            using (var run = new LocalRun())
            {
                string database = Source(run);
                int port = run.StartSqlServer();
                Assert.True(run.Cli("-b", "-s", "gap01", "-e", "GAP", "-from", From, "-to", To, "-properties", run.Properties(
                    ("Product", "MicrosoftSQL"), ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("SQLDatabase", database),
                    ("DatabaseAuthentication", "SQL"), ("Username", "gapreader"), ("Password", "gap-secret"),
                    ("SqlQueryOption", "SQLString"), ("SQLQueryString", Query), ("DateFormat", "M_D_Y"))) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "1|db01|master|Transaction Log|SQL|1709258400000|12000|4096|0",
                    "2|db02|sales|Full|SQL|1709262000000|300000|8192|8192",
                }, run.Query("SELECT key, clientname, targetname, levelname, groupname, startdate, jobduration, bytecount, errorset FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "1|Backup completed|0", "2|Backup failed: timed out|8192" },
                    run.Query("SELECT jobkey, messagetext, errorset FROM backupevent ORDER BY jobkey"));
            }
        }

        /// <summary>
        /// The ODBC string's placeholders take the user, password and instance; the query file is read for the query.
        /// A wrong password fails the test connection.
        /// </summary>
        [Fact]
        public void Odbc_query_from_a_file_gives_the_backup_log_and_a_wrong_password_fails_the_test_connection()
        {
            using (var run = new LocalRun())
            {
                string database = Source(run);
                string queryFile = Path.Combine(run.TaskFolder("gap-input", "gap01", "query"), "jobs.sql");
                File.WriteAllText(queryFile, Query);
                Func<string, string, int> cli = (task, password) => run.Cli(task, "-s", "gap01", "-e", "GAP", "-from", From, "-to", To, "-properties", run.Properties(
                    ("Product", "ODBC"), ("Username", "gapreader"), ("Password", password), ("Instance", database),
                    ("CustomOdbcConnectionString", "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=[gap_odbc_instance_selrifen];" +
                        "Uid=[gap_odbc_username_selrifen];Pwd=[gap_odbc_password_selrifen]"),
                    ("SqlQueryOption", "SQLFile"), ("SQLQueryPathFile", queryFile), ("DateFormat", "M_D_Y")));

                Assert.True(cli("-b", "gap-secret") == 0, run.Output);
                Assert.Equal(new[] { "1|db01|Transaction Log|1709258400000|0", "2|db02|Full|1709262000000|8192" },
                    run.Query("SELECT key, clientname, levelname, startdate, errorset FROM backupjob ORDER BY key"));

                Assert.Equal(1, cli("-tc", "wrong"));
                Assert.Contains("ODBC: Failed to open connection.", run.Output);
            }
        }
    }
}
