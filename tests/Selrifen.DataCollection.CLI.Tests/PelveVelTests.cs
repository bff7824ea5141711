using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using PelveVel;
using PelveVel.RestApi.Api;
using PelveVel.RestApi.Api.Models;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The PelveVel plugin (004) by the legacy start. REST path: HttpStub serving TestData/PelveVel (login, server
    /// version, storage pools and libraries, plans and clients, the Jobs search paged by totalRecordsWithoutPaging,
    /// job details). SQL path: the plugin
    /// starts PelveVelSql.exe (138), which sits beside the CLI and is found from the CLI's folder, against the SQL
    /// Server stand-in; the backup log, media inventory, media activity and policy through the plugin's own playback of
    /// PelveVelSql captures (cvdb-{b,mi,mo,p}-*.db3, made from the cvdb.db3 template beside the CLI and
    /// TestData/PelveVel/cvdb-*.sql): PelveVelSql's CommServ queries are past the stand-in.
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
        public void Rest_test_connection_without_an_api_host_name_reaches_the_server_by_its_name()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                string properties = run.Properties(("DataSourceType", "RestApi"), ("ApiHostName", ""), ("ApiPort", run.Port.ToString()),
                    ("SSLCertificate", "Yes"), ("Username", "admin"), ("Password", "secret"));
                Assert.True(run.Cli("-tc", "-s", "127.0.0.1", "-e", "pelvevel", "-properties", properties) == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);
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

        /// <summary>A playback of a capture that lost its job details fails instead of ending with no jobs.</summary>
        [Fact]
        public void Rest_backup_log_fails_when_the_job_details_cannot_be_read()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                string Properties(string mode) => run.Properties(("DataSourceType", "RestApi"), ("ApiHostName", "127.0.0.1"),
                    ("ApiPort", run.Port.ToString()), ("SSLCertificate", "Yes"), ("Username", "admin"), ("Password", "secret"), ("CaptureMode", mode));
                Assert.True(run.Cli("-b", "-s", "cs01", "-e", "pelvevel", "-from", From, "-to", To, "-properties", Properties("Capture")) == 0, run.Output);
                string capture = Directory.GetFiles(Path.GetDirectoryName(run.Snapshot()), "CompletedJobsCapture*").Single();
                using (var sqlite = Process.Start(new ProcessStartInfo("sqlite3", $"\"{capture}\" \"DELETE FROM captureData WHERE tag = 'JobDetails'\"") { UseShellExecute = false }))
                    sqlite.WaitForExit();

                Assert.Equal(1, run.Cli("-b", "-s", "cs01", "-e", "pelvevel", "-from", From, "-to", To, "-properties", Properties("Playback")));
                Assert.Contains("NoMoreRecordsToPlaybackException: No more results playing back JobDetails", run.Output);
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
                // Its elapsed time is backup time, not time in the queue.
                Assert.Equal(new[] { "0" }, run.Query("SELECT queueddurationseconds FROM backupjob_inprogress"));
            }
        }

        [Fact]
        public void Rest_media_inventory_holds_the_storage_pools_and_the_media_agents_of_each_library()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                Assert.True(run.Cli("-mi", "-s", "cs01", "-e", "pelvevel", "-properties", Rest(run, "secret")) == 0, run.Output);

                // A pool without its capacity has no used bytes.
                Assert.Equal(new[] { "DiskPool01|DiskStorage|549755813888|2199023255552", "TapePool01|TapeStorage||" },
                    run.Query("SELECT poolname, typename, bytecount, capacity FROM media_pool_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { "DiskPool01|549755813888|4", "TapePool01||4" },
                    run.Query("SELECT volumename, bytecount, status FROM media_volume_inventory_record ORDER BY volumename"));
                // A media agent once a library it serves; only a Ready one is up (0).
                Assert.Equal(new[] { "ma01|DiskLib01|DiskStorage|0", "ma01|TapeLib01|TapeStorage|0", "ma02|TapeLib01|TapeStorage|1" },
                    run.Query("SELECT devicename, libraryname, typename, status FROM media_device_inventory_record ORDER BY devicename, libraryname"));
            }
        }

        [Fact]
        public void Rest_policy_holds_the_plans_with_their_rpo_schedule_and_the_clients_of_their_backup_destinations()
        {
            using (var run = new LegacyRun("PelveVel"))
            {
                Assert.True(run.Cli("-p", "-s", "cs01", "-e", "pelvevel", "-properties", Rest(run, "secret")) == 0, run.Output);

                // A plan is enabled when its status flag is 0; an RPO of a day or a week names the schedule.
                Assert.Equal(new[] { "Archive Weekly|Plan|0|", "Server Plan Gold|Plan|1|Daily to DiskPool01, 30 days" },
                    run.Query("SELECT policy_id, policy_type, enabled, policy_description FROM policy_info ORDER BY policy_id"));
                Assert.Equal(new[] { "Archive Weekly|Weekly", "Server Plan Gold|Daily" },
                    run.Query("SELECT policy_id, schedule_type FROM policy_schedule ORDER BY policy_id"));
                Assert.Equal(new[] { "Server Plan Gold|fs01", "Server Plan Gold|sql01" },
                    run.Query("SELECT policy_id, client_id FROM policy_client ORDER BY client_id"));
                // The console's clients, and a plan's client the console did not list.
                Assert.Equal(new[] { "fs01", "fs02", "sql01" }, run.Query("SELECT clientname FROM client ORDER BY clientname"));
            }
        }

        /// <summary>
        /// A console that answers 401 to every call but a login with the right password: a login it rejects is a failed
        /// sign-in, and a call it keeps rejecting ends in the retry error after the configured attempts, each after a new
        /// login. The request manager is called in process against an HttpListener, so a call that never ends fails on
        /// the wait.
        /// </summary>
        [Fact]
        public void Rest_calls_the_console_keeps_answering_401_end_in_a_failed_login_or_the_retry_error()
        {
            int port = LegacyRun.ClosedPort(), logins = 0;
            var console = new HttpListener();
            console.Prefixes.Add("http://127.0.0.1:" + port + "/");
            console.Start();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        var context = console.GetContext();
                        bool login = new StreamReader(context.Request.InputStream).ReadToEnd().Contains("\"password\":\"c2VjcmV0\"");
                        if (login)
                            Interlocked.Increment(ref logins);
                        var body = Encoding.UTF8.GetBytes(login ? "{\"token\":\"QSDK t\"}" : "{}");
                        context.Response.StatusCode = login ? 200 : 401;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }
                catch (Exception)
                {
                    // The listener stopped.
                }
            }) { IsBackground = true }.Start();
            PelveVelRequestManager Manager(string password) => new PelveVelRequestManager(new PelveVelRestApiCredential
            {
                PelveVelBaseURL = "http://127.0.0.1:" + port, AuthenticationURL = "commandcenter/api/Login", Version = ApiVersion.commandcenter,
                Username = "admin", Password = password, RetryCount = 2,
            });
            T Finished<T>(Task<T> call)
            {
                Assert.True(((IAsyncResult)call).AsyncWaitHandle.WaitOne(30000), "The call did not end.");
                return call.GetAwaiter().GetResult();
            }
            try
            {
                Assert.False(Finished(Manager("d3Jvbmc=").Authenticate()));
                Assert.Equal("Retry attempts to /commandcenter/api/client ended",
                    Assert.ThrowsAny<Exception>(() => Finished(Manager("c2VjcmV0").ExecuteGetRequest<object>("/commandcenter/api/client"))).Message);
                Assert.Equal("Retry attempts to /commandcenter/api/Jobs ended", Assert.ThrowsAny<Exception>(() =>
                    Finished(Manager("c2VjcmV0").ExecutePostRequest<object>("/commandcenter/api/Jobs", new Dictionary<string, object>()))).Message);
                Assert.Equal(4, logins);
            }
            finally
            {
                console.Stop();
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

        [Fact]
        public void Sql_media_inventory_plays_back_a_PelveVelSql_capture()
        {
            using (var run = new LocalRun())
            {
                PlayBack(run, "mi", "cvdb-mi.sql");

                // Pools stay in megabytes as CommServ gives them; volumes and images are turned into bytes and milliseconds.
                Assert.Equal(new[] { "SP-Disk|Disk Library|Disk|512000|2048000", "SP-Tape|Tape Library|Tape|0|0" },
                    run.Query("SELECT poolname, typename, canonicaltype, bytecount, capacity FROM media_pool_inventory_record ORDER BY poolname"));
                // Two volumes of one name are told apart by an ordinal.
                Assert.Equal(new[]
                {
                    "Folder_01_01|SP-Disk|DiskLib01|cs01|536870912000|2147483648000|1704067200000",
                    "Folder_01_01 (1)|SP-Disk|DiskLib01|cs01|0|1073741824000|1704153600000",
                }, run.Query("SELECT volumename, poolname, libraryname, mediaservername, bytecount, capacity, creationdate FROM media_volume_inventory_record ORDER BY creationdate"));
                Assert.Equal(new[] { "Tape0|TapeLib01|LTO-8|0", "Tape1|TapeLib01|LTO-8|1" },
                    run.Query("SELECT devicename, libraryname, typename, status FROM media_device_inventory_record ORDER BY devicename"));
                Assert.Equal(new[] { "fs03.corp|SP-Disk|1073741824|4200|1711882800000", "sql01.corp|SP-Disk|3221225472|12|1711875600000" },
                    run.Query("SELECT clientname, mediagroupname, bytecount, filecount, expiration FROM media_image_inventory_record ORDER BY clientname"));
            }
        }

        [Fact]
        public void Sql_media_activity_plays_back_a_PelveVelSql_capture()
        {
            using (var run = new LocalRun())
            {
                PlayBack(run, "mo", "cvdb-mo.sql");

                // The mount starts the time it took before it finished.
                Assert.Equal(new[] { "A00001L8|Tape0|TapeLib01|cs01|1709258355000|1709258400000", "A00002L8|Tape1|TapeLib01|cs01|1709263740000|1709263800000" },
                    run.Query("SELECT volumename, devicename, libraryname, mediaservername, mountdate, unmountdate FROM media_mount ORDER BY mountdate"));
                Assert.Equal(new[] { "1709263800000" }, run.Query("SELECT value FROM misc WHERE name = 'mountlatestcompletiondate'"));
            }
        }

        [Fact]
        public void Sql_policy_plays_back_a_PelveVelSql_capture()
        {
            using (var run = new LocalRun())
            {
                PlayBack(run, "p", "cvdb-p.sql");

                Assert.Equal(new[]
                {
                    "SP-Disk|SP-Disk|Storage Policy",
                    "Server Plan Gold_11|Server Plan Gold - (Daily Full Daily 11)|Backup Full Daily at 01:00",
                    "Server Plan Gold_12|Server Plan Gold - (Daily Incr Daily 12)|Backup Incremental Daily at 03:00",
                }, run.Query("SELECT policy_id, policy_name, policy_type FROM policy_info ORDER BY policy_id"));
                Assert.Equal(new[] { "Server Plan Gold_11|Full|Daily at 01:00", "Server Plan Gold_12|Incremental|Daily at 03:00" },
                    run.Query("SELECT schedule_id, canonical_level, schedule_type FROM policy_schedule ORDER BY schedule_id"));
                Assert.Equal(new[] { "SP-Disk|sql01.corp", "Server Plan Gold_11|sql01.corp", "Server Plan Gold_12|fs03.corp" },
                    run.Query("SELECT policy_id, client_id FROM policy_client ORDER BY policy_id"));
                Assert.Equal(new[] { "fs03.corp|File System\\fs03\\default", "sql01.corp|SQL Server\\sql01\\default" },
                    run.Query("SELECT client_id, target_name FROM policy_target ORDER BY client_id"));
            }
        }

        /// <summary>Runs the task on the SQL path in playback of a capture made from the cvdb.db3 template and the script.</summary>
        private static void PlayBack(LocalRun run, string task, string script)
        {
            string playback = Path.Combine(Path.GetTempPath(), "pelvevel-playback-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(playback);
            try
            {
                string capture = Path.Combine(playback, "cvdb-" + task + "-20240302-000000.db3");
                File.Copy(Path.Combine(CliFolder, "cvdb.db3"), capture);
                Sqlite(capture, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "PelveVel", script));

                Assert.True(run.Cli("-" + task, "-s", "cs01", "-e", "pelvevel", "-from", From, "-to", To, "-properties",
                    run.Properties(("DataSourceType", "SQLServer"), ("CaptureMode", "Playback"), ("PlaybackPathByUser", playback))) == 0, run.Output);
            }
            finally
            {
                Directory.Delete(playback, true);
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
