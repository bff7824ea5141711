using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The PelveVel plugin (004) by the legacy start. REST path: HttpStub serving TestData/PelveVel (login, server
    /// version, storage, the Jobs search paged by totalRecordsWithoutPaging, job details). SQL path: the plugin
    /// starts PelveVelSql.exe (138), which sits beside the CLI and is found from the CLI's folder, against the SQL
    /// Server stand-in; the backup log through the plugin's own playback of a PelveVelSql capture (cvdb-b-*.db3,
    /// made from the cvdb.db3 template beside the CLI and TestData/PelveVel/cvdb-b.sql).
    /// </summary>
    public class PelveVelTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static readonly string CliFolder = Path.Combine(FindRoot(), "003_SelrifenDataCollectionCLI", "bin",
            Path.GetFileName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')));

        private static string Rest(LegacyRun run, string password) =>
            run.Properties(("DataSourceType", "RestApi"), ("ApiHostName", "127.0.0.1"), ("ApiPort", run.Port.ToString()), ("SSLCertificate", "Yes"),
                ("Username", "admin"), ("Password", password));

        [Fact]
        public void Rest_test_connection_passes_with_good_credentials_and_fails_on_a_wrong_password()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                Assert.True(run.Cli("-tc", "-s", "cs01", "-e", "pelvevel", "-properties", Rest(run, "secret")) == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "cs01", "-e", "pelvevel", "-properties", Rest(run, "wrong")));
                Assert.Contains("TestConnectionException: Pelvevel REST API Console URL or credential is invalid.", run.Output);
            }
        }

        [Fact]
        public void Rest_backup_log_holds_the_finished_jobs_with_their_status_and_failure_reason()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                Assert.True(run.Cli("-b", "-s", "cs01", "-e", "pelvevel", "-from", From, "-to", To, "-properties", Rest(run, "secret")) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "fs01|Windows File System\\fs01\\default|Full|1709280000000|1800000|1073741824|0",
                    "fs02|Windows File System\\fs02\\default|Incremental|1709287200000|300000|0|1",
                }, run.Query("SELECT clientname, targetname, canonicallevel, startdate, jobduration, bytecount, errorcount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "19:1857|Failed to connect to client [fs02]" },
                    run.Query("SELECT proprietaryerrorcode, messagetext FROM backupevent WHERE errorcount = 1"));
                Assert.Equal(new[] { "11.32.40 2023E" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void Rest_in_progress_jobs_are_the_running_ones()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                Assert.True(run.Cli("-ip", "-s", "cs01", "-e", "pelvevel", "-from", From, "-to", To, "-properties", Rest(run, "secret")) == 0, run.Output);

                Assert.Equal(new[] { "fs01|Running|1709334000000|262144" },
                    run.Query("SELECT clientname, status, startdatetime, bytecount FROM backupjob_inprogress"));
            }
        }

        [Fact]
        public void Sql_test_connection_runs_PelveVelSql_against_the_database_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                string database = run.MariaDbDatabase(
                    "CREATE DATABASE commserv; CREATE USER IF NOT EXISTS 'pelvevel'@'localhost' IDENTIFIED BY 'secret'; " +
                    "CREATE USER IF NOT EXISTS 'pelvevel'@'127.0.0.1' IDENTIFIED BY 'secret'; " +
                    "GRANT SELECT ON commserv.* TO 'pelvevel'@'localhost'; GRANT SELECT ON commserv.* TO 'pelvevel'@'127.0.0.1';", "commserv");
                int port = run.StartSqlServer();
                string Properties(string password) => run.Properties(("DataSourceType", "SQLServer"), ("SQLServerName", "127.0.0.1"),
                    ("SQLInstance", "," + port), ("SQLDatabase", database), ("DatabaseAuthentication", "SQL"), ("Username", "pelvevel"), ("Password", password));

                var (exit, output) = CliFromItsFolder("-tc", "-s", "cs01", "-e", "pelvevel", "-properties", Properties("secret"));
                Assert.True(exit == 0, output);
                Assert.Contains("Executing command: PelveVelSql.exe", output);

                (exit, output) = CliFromItsFolder("-tc", "-s", "cs01", "-e", "pelvevel", "-properties", Properties("wrong"));
                Assert.Equal(1, exit);
                Assert.Contains("ApplicationException: Failed to open connection to SQL engine", output);
            }
        }

        [Fact]
        public void Sql_backup_log_plays_back_a_PelveVelSql_capture()
        {
            using (var run = new LocalRun())
            {
                string playback = Path.Combine(Path.GetTempPath(), "pelvevel-playback-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(playback);
                try
                {
                    string capture = Path.Combine(playback, "cvdb-b-20240302-000000.db3");
                    File.Copy(Path.Combine(CliFolder, "cvdb.db3"), capture);
                    Sqlite(capture, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "PelveVel", "cvdb-b.sql"));

                    Assert.True(run.Cli("-b", "-s", "cs01", "-e", "pelvevel", "-from", From, "-to", To, "-properties",
                        run.Properties(("DataSourceType", "SQLServer"), ("CaptureMode", "Playback"), ("PlaybackPathByUser", playback))) == 0, run.Output);

                    Assert.Equal(new[]
                    {
                        "4001|sql01.corp|Full|Daily Full|1709283600000|1800000|3221225472|0",
                        "4002|fs03.corp|Incremental|Daily Incr|1709290800000|300000|0|16384",
                    }, run.Query("SELECT key, clientname, canonicallevel, schedulename, startdate, jobduration, bytecount, errorset FROM backupjob ORDER BY startdate"));
                    Assert.Equal(new[] { "11.32.40" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                }
                finally
                {
                    Directory.Delete(playback, true);
                }
            }
        }

        private static void Sqlite(string database, string script)
        {
            var info = new ProcessStartInfo("sh", $"-c \"sqlite3 '{database}' < '{script}'\"") { UseShellExecute = false };
            using (var process = Process.Start(info))
            {
                process.WaitForExit();
                Assert.Equal(0, process.ExitCode);
            }
        }

        /// <summary>The CLI run from its own folder, where the SQL path finds PelveVelSql.exe; the snapshot goes to a temporary folder.</summary>
        private static (int, string) CliFromItsFolder(params string[] args)
        {
            string snapshot = Path.Combine(Path.GetTempPath(), "pelvevel-snapshot-" + Guid.NewGuid().ToString("N"));
            var info = new ProcessStartInfo("mono", string.Join(" ", new[] { "Selrifen.DataCollection.CLI.exe" }.Concat(args)
                .Concat(new[] { "-snapshotdir", snapshot }).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = CliFolder,
            };
            try
            {
                using (var process = Process.Start(info))
                {
                    var error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd() + error.Result;
                    process.WaitForExit();
                    return (process.ExitCode, output);
                }
            }
            finally
            {
                if (Directory.Exists(snapshot))
                    Directory.Delete(snapshot, true);
            }
        }

        private static string FindRoot()
        {
            for (var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                if (File.Exists(Path.Combine(dir.FullName, "Selrifen.sln")))
                    return dir.FullName;
            throw new DirectoryNotFoundException("Selrifen.sln not found");
        }
    }
}
