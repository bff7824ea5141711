using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The Veeam plugin (005) run by the legacy start on its PostgreSQL path (DatabaseType=PostgreSQL, Veeam Backup
    /// &amp; Replication 12) against PostgreSQL holding the VeeamBackup tables it reads (TestData/Veeam/veeambackup.sql):
    /// the job "Daily VMs" ran on 2024-03-01 (vm-app01 succeeded, vm-db01 failed to snapshot) and runs again on 2024-03-02.
    /// The SQL Server path connects through the SQL Server stand-in (test connection) and collects from a playback
    /// of the plugin's own capture (TestData/Veeam/veeamcapture-*.sql, recorded on the PostgreSQL path): the stand-in
    /// does not run Veeam's T-SQL. The PowerShell path (Veeam.Backup.PowerShell, Windows) collects from playbacks of
    /// its phase captures (TestData/Veeam/powershell-*.sql, written by make-powershell-captures.py).
    /// </summary>
    public class VeeamTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z", Server = "vbr01";

        private static readonly string Script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Veeam", "veeambackup.sql");

        private static string Properties(LocalRun run, PostgresDatabase db, string password, int port) =>
            run.Properties(("DatabaseType", "PostgreSQL"), ("PostgreSQLServer", "127.0.0.1"), ("PostgreSQLPort", port.ToString()),
                ("PostgreSQLDatabase", db.Name), ("PostgreSQLUsername", PostgresDatabase.User), ("PostgreSQLPassword", password));

        private static void Collect(LocalRun run, PostgresDatabase db, string task)
        {
            int exit = run.Cli(task, "-s", Server, "-e", "Veeam", "-from", From, "-to", To,
                "-properties", Properties(run, db, PostgresDatabase.Password, PostgresDatabase.Port));
            Assert.True(exit == 0, run.Output);
        }

        [Fact]
        public void Test_connection_passes_with_good_credentials_and_fails_on_a_wrong_password_or_a_closed_port()
        {
            using (var db = new PostgresDatabase("veeambackup", Script))
            using (var run = new LocalRun())
            {
                Assert.True(run.Cli("-tc", "-s", Server, "-e", "Veeam", "-properties", Properties(run, db, PostgresDatabase.Password, PostgresDatabase.Port)) == 0, run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", Server, "-e", "Veeam", "-properties", Properties(run, db, "wrong", PostgresDatabase.Port)));
                Assert.Contains("password authentication failed for user \"selrifen_reader\"", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", Server, "-e", "Veeam", "-properties", Properties(run, db, PostgresDatabase.Password, LegacyRun.ClosedPort())));
            }
        }

        [Fact]
        public void Backup_log_holds_the_task_sessions_of_the_window_with_their_failure_and_restore_points()
        {
            using (var db = new PostgresDatabase("veeambackup", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-b");

                Assert.Equal(new[]
                {
                    "77777777-0000-0000-0000-000000000001|vm-app01|vm-app01|Full|0|Every day at 1:00 AM|1709254800000|1800000|1073741824|1710464400000|Disk (Linux)|0|0",
                    "77777777-0000-0000-0000-000000000002|vm-db01|vm-db01|Full|0|Every day at 1:00 AM|1709255100000|2100000|0|1710464700000|Disk (Linux)|1|4096",
                }, run.Query("SELECT key, clientname, targetname, canonicallevel, levelcode, schedulename, startdate, jobduration, bytecount, " +
                             "expirationdate, canonicaltype, errorcount, errorset FROM backupjob ORDER BY startdate"));

                // The failed task's reason is the session's message, under the MBOC code its template gives.
                Assert.Contains("|1|4096|1709257200000|77777777-0000-0000-0000-000000000002|Failed to create VM snapshot|0|MBOCER004",
                    run.Query("SELECT * FROM backupevent"));

                Assert.Equal(new[] { "vm-app01|vm-101|Virtual Machine", "vm-db01|vm-102|Virtual Machine" },
                    run.Query("SELECT clientname, vm_key, canonical_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "vm-app01|Daily VMs|Linux Repo|2147483648|1073741824|1709256600000" },
                    run.Query("SELECT clientname, group_name, repository, data_size, backup_size, creation_time FROM restore_point"));
                Assert.Equal(new[] { "12.1.2.172" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "1709257200000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        [Fact]
        public void In_progress_holds_the_running_session_beside_the_finished_tasks_of_the_window()
        {
            using (var db = new PostgresDatabase("veeambackup", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-ip");

                Assert.Equal(new[]
                {
                    "77777777-0000-0000-0000-000000000001|vm-app01|Daily VMs|Full|1709254800000|2147483648|SuccessIP",
                    "77777777-0000-0000-0000-000000000002|vm-db01|Daily VMs|Full|1709255100000|0|FailedIP",
                    "77777777-0000-0000-0000-000000000003|vm-app01|Daily VMs|Incremental|1709341200000|536870912|Running",
                }, run.Query("SELECT key, clientname, policyname, canonicallevel, startdatetime, bytecount, status FROM backupjob_inprogress ORDER BY startdatetime"));
            }
        }

        [Fact]
        public void Policy_holds_the_job_with_its_daily_schedule()
        {
            using (var db = new PostgresDatabase("veeambackup", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-p");

                Assert.Equal(new[] { "33333333-0000-0000-0000-000000000001|Daily VMs|1" },
                    run.Query("SELECT policy_id, policy_name, enabled FROM policy_info"));
                Assert.Equal(new[] { "33333333-0000-0000-0000-000000000001|33333333-0000-0000-0000-000000000001-Daily|Daily|Everyday|Every day at 01:00" },
                    run.Query("SELECT policy_id, schedule_id, schedule_name, schedule_type, description FROM policy_schedule"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_repository_its_volume_device_and_the_clients_backups()
        {
            using (var db = new PostgresDatabase("veeambackup", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-mi");

                Assert.Equal(new[] { "linux repo|2199023255552|10995116277760" },
                    run.Query("SELECT poolname, bytecount, capacity FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "/backups (esx01.corp)|linux repo|esx01.corp|2199023255552|10995116277760" },
                    run.Query("SELECT volumename, poolname, mediaservername, bytecount, capacity FROM media_volume_inventory_record"));
                Assert.Equal(new[] { "/backups|linux repo|esx01.corp" },
                    run.Query("SELECT devicename, libraryname, mediaservername FROM media_device_inventory_record"));
                Assert.Equal(new[] { "vm-app01|linux repo|1073741824|2147483648" },
                    run.Query("SELECT clientname, poolname, bytecount, bytecountprecompression FROM media_image_inventory_record"));
            }
        }

        [Fact]
        public void Sql_server_test_connection_logs_in_through_the_stand_in_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                string database = run.MariaDbDatabase(
                    "CREATE DATABASE veeambackup; CREATE USER IF NOT EXISTS 'veeam'@'localhost' IDENTIFIED BY 'secret'; " +
                    "CREATE USER IF NOT EXISTS 'veeam'@'127.0.0.1' IDENTIFIED BY 'secret'; " +
                    "GRANT SELECT ON veeambackup.* TO 'veeam'@'localhost'; GRANT SELECT ON veeambackup.* TO 'veeam'@'127.0.0.1';", "veeambackup");
                int port = run.StartSqlServer();
                string SqlProperties(string password) => run.Properties(("DatabaseType", "SQLServer"), ("SQLServerName", "127.0.0.1"),
                    ("SQLInstance", "," + port), ("SQLDatabase", database), ("DatabaseAuthentication", "SQL"), ("Username", "veeam"), ("Password", password));

                Assert.True(run.Cli("-tc", "-s", Server, "-e", "Veeam", "-properties", SqlProperties("secret")) == 0, run.Output);
                Assert.Contains("Connecting to SQL database: 127.0.0.1," + port + " " + database + " as user veeam", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", Server, "-e", "Veeam", "-properties", SqlProperties("wrong")));
                Assert.Contains("SqlException: Login failed for user 'veeam'.", run.Output);
            }
        }

        [Fact]
        public void Sql_server_backup_log_and_in_progress_play_back_the_plugins_capture()
        {
            using (var run = new LocalRun())
            using (var capture = new CaptureFolder())
            {
                capture.Load("veeamcapture.db", "veeamcapture-b.sql");
                Assert.True(run.Cli("-b", "-s", Server, "-e", "Veeam", "-from", From, "-to", To, "-properties",
                    run.Properties(("DatabaseType", "SQLServer"), ("CaptureMode", "Playback"), ("CapturePath", capture.Path))) == 0, run.Output);
                Assert.Contains("Plugin is running in 'playback' mode", run.Output);

                Assert.Equal(new[]
                {
                    "77777777-0000-0000-0000-000000000001|vm-app01|Full|Every day at 1:00 AM|1709254800000|1800000|1073741824|0|0",
                    "77777777-0000-0000-0000-000000000002|vm-db01|Full|Every day at 1:00 AM|1709255100000|2100000|0|1|4096",
                }, run.Query("SELECT key, clientname, canonicallevel, schedulename, startdate, jobduration, bytecount, errorcount, errorset FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "12.1.2.172" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "vm-app01|Daily VMs|2147483648" }, run.Query("SELECT clientname, group_name, data_size FROM restore_point"));
            }

            using (var run = new LocalRun())
            using (var capture = new CaptureFolder())
            {
                capture.Load("veeamInProgressCapture.db", "veeamcapture-ip.sql");
                Assert.True(run.Cli("-ip", "-s", Server, "-e", "Veeam", "-from", From, "-to", To, "-properties",
                    run.Properties(("DatabaseType", "SQLServer"), ("CaptureMode", "Playback"), ("CapturePath", capture.Path))) == 0, run.Output);

                Assert.Equal(new[] { "SuccessIP", "FailedIP", "Running" }, run.Query("SELECT status FROM backupjob_inprogress ORDER BY startdatetime"));
            }
        }

        [Fact]
        public void PowerShell_test_connection_needs_the_Veeam_module()
        {
            using (var run = new LocalRun())
            {
                Assert.Equal(1, run.Cli("-tc", "-s", Server, "-e", "Veeam", "-properties", run.Properties(("DatabaseType", "PowerShell"),
                    ("PowerShellHost", Server), ("PowerShellUsername", "admin"), ("PowerShellPassword", "secret"))));
                Assert.Contains("ApplicationException: Veeam.Backup.PowerShell module not found at", run.Output);
            }
        }

        [Fact]
        public void PowerShell_backup_log_plays_back_the_phases_of_a_capture()
        {
            using (var run = new LocalRun())
            using (var capture = new CaptureFolder())
            {
                capture.Load("VeeamPowerShellCollector.db", "powershell-b.sql");
                Assert.True(run.Cli("-b", "-s", Server, "-e", "Veeam", "-from", From, "-to", To, "-properties", PowerShellPlayback(run, capture)) == 0, run.Output);
                Assert.Contains("playback hit for tag 'PowerShell.sessions'", run.Output);

                // One job a task of the finished session; the running session of 2024-03-02 is left to the in-progress task.
                Assert.Equal(new[]
                {
                    "77777777-0000-0000-0000-000000000001|vm-app01|vm-app01|Full|Daily VMs|Every day at 1:00 AM|1709254800000|1800000|1073741824|1710464400000|Disk (Linux)|0",
                    "77777777-0000-0000-0000-000000000002|vm-db01|vm-db01|Full|Daily VMs|Every day at 1:00 AM|1709256960000|480000|0|1710466560000|Disk (Linux)|4096",
                }, run.Query("SELECT key, clientname, targetname, canonicallevel, groupname, schedulename, startdate, jobduration, bytecount, " +
                             "expirationdate, canonicaltype, errorset FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "77777777-0000-0000-0000-000000000002|Failed to create VM snapshot|4096" },
                    run.Query("SELECT jobkey, messagetext, errorset FROM backupevent"));
                Assert.Equal(new[] { "vm-app01|501a1b2c-0000-0000-0000-000000000101|Virtual Machine", "vm-db01|501a1b2c-0000-0000-0000-000000000102|Virtual Machine" },
                    run.Query("SELECT clientname, vm_uuid, canonical_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "12.1.2.172" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void PowerShell_in_progress_and_policy_play_back_their_captures()
        {
            using (var run = new LocalRun())
            using (var capture = new CaptureFolder())
            {
                capture.Load("VeeamPowerShellCollector.db", "powershell-ip.sql");
                Assert.True(run.Cli("-ip", "-s", Server, "-e", "Veeam", "-from", From, "-to", To, "-properties", PowerShellPlayback(run, capture)) == 0, run.Output);

                Assert.Equal(new[] { "77777777-0000-0000-0000-000000000003|vm-app01|Linux Repo|Daily VMs|Incremental|1709341200000|Running" },
                    run.Query("SELECT key, clientname, targetname, policyname, canonicallevel, startdatetime, status FROM backupjob_inprogress"));
            }

            using (var run = new LocalRun())
            using (var capture = new CaptureFolder())
            {
                capture.Load("VeeamPowerShellCollector.db", "powershell-p.sql");
                Assert.True(run.Cli("-p", "-s", Server, "-e", "Veeam", "-from", From, "-to", To, "-properties", PowerShellPlayback(run, capture)) == 0, run.Output);

                Assert.Equal(new[] { "33333333-0000-0000-0000-000000000001|Daily VMs|1" }, run.Query("SELECT policy_id, policy_name, enabled FROM policy_info"));
                Assert.Equal(new[] { "33333333-0000-0000-0000-000000000001|Daily|Everyday|Every day at 01:00" },
                    run.Query("SELECT policy_id, schedule_name, schedule_type, description FROM policy_schedule"));
                Assert.Equal(new[] { "vm-app01", "vm-db01" }, run.Query("SELECT client_id FROM policy_client ORDER BY client_id"));
            }
        }

        private static string PowerShellPlayback(LocalRun run, CaptureFolder capture) =>
            run.Properties(("DatabaseType", "PowerShell"), ("PowerShellHost", Server), ("CaptureMode", "Playback"), ("CapturePath", capture.Path));

        /// <summary>A folder of its own holding capture stores made from TestData/Veeam scripts with sqlite3.</summary>
        private sealed class CaptureFolder : IDisposable
        {
            public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "veeam-capture-" + Guid.NewGuid().ToString("N"));

            public CaptureFolder() => Directory.CreateDirectory(Path);

            public void Load(string file, string script)
            {
                string scriptPath = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Veeam", script);
                var info = new ProcessStartInfo("sh", $"-c \"sqlite3 '{System.IO.Path.Combine(Path, file)}' < '{scriptPath}'\"") { UseShellExecute = false };
                using (var process = Process.Start(info))
                {
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }
            }

            public void Dispose() => Directory.Delete(Path, true);
        }
    }
}
