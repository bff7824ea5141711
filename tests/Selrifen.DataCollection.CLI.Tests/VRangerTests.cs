using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running vRanger (140) against the SQL Server stand-in, which hands on to a MariaDB database of
    /// the test's own holding the vRanger tables as TestData/vRanger/vrangerpro.sql makes them. The job log share
    /// (Windows networking) can't be had here: LogPath is left empty, so runs go on without log events, as the plugin
    /// does when the share is not configured. Snapshot dates are milliseconds since 1970.
    /// </summary>
    public class VRangerTests
    {
        private const string Plugin = "vRanger", Server = "vr01", User = "vr", Password = "Vr-pass-1";
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "vRanger");

        /// <summary>A LocalRun whose SQL Server stand-in reaches a fresh copy of vrangerpro.sql under a name of its own.</summary>
        private sealed class VRangerDb : IDisposable
        {
            public readonly LocalRun Run = new LocalRun();
            public readonly string Database = "vrangerpro_" + Guid.NewGuid().ToString("N");
            public readonly int Port;

            public VRangerDb()
            {
                Run.MariaDb($"CREATE DATABASE `{Database}`; USE `{Database}`;\n" + File.ReadAllText(Path.Combine(Data, "vrangerpro.sql")) + $@"
                    CREATE USER IF NOT EXISTS '{User}'@'127.0.0.1' IDENTIFIED BY '{Password}';
                    CREATE USER IF NOT EXISTS '{User}'@'localhost' IDENTIFIED BY '{Password}';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'127.0.0.1';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'localhost';");
                Port = Run.StartSqlServer();
            }

            public int Cli(string task, string from, string to, string user = User, string password = Password, params (string, string)[] more) =>
                Run.Cli(new[] { task, "-s", Server, "-e", Plugin, "-from", from, "-to", to, "-properties", Run.Properties(new[]
                {
                    ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + Port), ("SQLDatabase", Database), ("Username", user),
                    ("Password", password), ("LogPath", ""),
                }.Concat(more).ToArray()) });

            public void Dispose()
            {
                Run.MariaDb($"DROP DATABASE IF EXISTS `{Database}`;");
                Run.Dispose();
            }
        }

        [Fact]
        public void Test_connection_logs_in_to_the_vranger_database_and_fails_on_a_wrong_password_or_an_empty_user()
        {
            using (var db = new VRangerDb())
            {
                const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";
                Assert.True(db.Cli("-tc", From, To) == 0, db.Run.Output);
                Assert.Contains("testconnection of " + Plugin + " for " + Server + " succeeded.", db.Run.Output);

                Assert.Equal(1, db.Cli("-tc", From, To, password: "wrong"));
                Assert.Contains("Login failed for user 'vr'.", db.Run.Output);

                Assert.Equal(1, db.Cli("-tc", From, To, user: ""));
                Assert.Contains("vRanger: User name is empty!", db.Run.Output);
            }
        }

        /// <summary>
        /// The completed tasks ending in the window, one job each (the running task and the task of the day before left
        /// out), and the job without tasks under its template's node: the level from the savepoint's space saving type
        /// (none is Full; no savepoint is Unknown), or Restore / Replication from the task type; the status mapped to
        /// its error code and set; bytes from the savepoint's megabytes; the media operation from the backup task's
        /// repository. Clients and VMs are the latest task of each VM; the version is LastUpgradedVersion.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_tasks_and_task_less_jobs_ending_in_the_window_with_their_levels_statuses_and_media()
        {
            using (var db = new VRangerDb())
            {
                Assert.True(db.Cli("-b", "2024-03-01T00:00:00Z", "2024-03-02T00:00:00Z") == 0, db.Run.Output);
                Assert.Equal(new[]
                {
                    "task-1|web01|Full|Full|Nightly VMs|1709254800000|2400000|2147483648|1",
                    "task-2|db01|Incremental|Incremental|Nightly VMs|1709257200000|3000000|314572800|1",
                    "task-3|web01|Restore|Restore|Restore web01|1709287200000|1200000|0|0",
                    "job-3|Folder-Test|Unknown|Unknown|Empty folder job|1709294400000|60000|0|0",
                    "task-5|file01|Differential|Differential|Nightly VMs|1709301600000|1800000|1048576|1",
                    "task-6|mail01|Unknown|Unknown|Nightly VMs|1709303400000|1800000|0|0",
                    "task-7|sql01|Replication|Replication Write|Nightly VMs|1709305200000|1800000|0|0",
                }, db.Run.Query("SELECT key, clientname, levelname, canonicallevel, groupname, startdate, jobduration, bytecount, filecount " +
                                "FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "job-3|1|256|QBOC0001|Backup failed.",
                    @"task-1|0|0|QBOC0000|Successfully backed up <\\nas01\vranger\web01\sp-1>",
                    "task-2|1|256|QBOC0001|Backup failed.",
                    "task-3|0|0|QBOC0000|Successfully backed up <Unknown>",
                    "task-5|1|4096|QBOC0002|Backup aborted.",
                    "task-6|1|4096|QBOC0003|Backup canceled.",
                    "task-7|1|16384|QBOC0004|Unknown status of backup.",
                }, db.Run.Query("SELECT jobkey, errorcount, errorset, proprietaryerrorcode, messagetext FROM backupevent ORDER BY jobkey"));
                Assert.Equal(new[]
                {
                    @"task-1|NAS01 Repo|\\nas01\vranger|CIFS|vr01|2147483648|1709254800000|2400000",
                    "task-2|NFS Repo|nfs01:/export/vr|NFS|vr01|314572800|1709257200000|3000000",
                }, db.Run.Query("SELECT jobkey, volumename, devicename, libraryname, mediaservername, bytecount, startdate, duration " +
                                "FROM mediaoperation ORDER BY jobkey"));
                Assert.Equal(new[]
                {
                    "app01|42000000-0000-0000-0000-000000000003", "db01|42000000-0000-0000-0000-000000000002",
                    "file01|42000000-0000-0000-0000-000000000005", "mail01|42000000-0000-0000-0000-000000000006",
                    "sql01|42000000-0000-0000-0000-000000000007", "web01|42000000-0000-0000-0000-000000000001",
                }, db.Run.Query("SELECT clientname, clientdescription FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "app01", "db01", "file01", "mail01", "sql01", "web01" },
                    db.Run.Query("SELECT vm_name FROM vmachine ORDER BY vm_name"));
                Assert.Equal(new[] { "latestcompletiondate|1709307000000", "serverversion|7.8.5.123" },
                    db.Run.Query("SELECT name, value FROM misc WHERE name IN ('serverversion', 'latestcompletiondate') ORDER BY name"));
            }
        }

        /// <summary>A job without tasks whose template has two nodes gives a job per node, each under its own key.</summary>
        [Fact]
        public void A_task_less_job_of_a_template_with_two_nodes_gives_a_job_per_node()
        {
            using (var db = new VRangerDb())
            {
                db.Run.MariaDb($"INSERT INTO `{db.Database}`.backupTemplateTask VALUES ('tv-empty', 'Folder-Two');");
                Assert.True(db.Cli("-b", "2024-03-01T00:00:00Z", "2024-03-02T00:00:00Z") == 0, db.Run.Output);
                Assert.Equal(new[] { "Folder-Test", "Folder-Two" },
                    db.Run.Query("SELECT clientname FROM backupjob WHERE groupname = 'Empty folder job' ORDER BY clientname"));
            }
        }

        /// <summary>
        /// The window is given in UTC and read on the server's clock (5 hours behind here): 05:00-07:00 UTC holds only
        /// the task ending at 01:40 there, dated back in UTC. A window with no jobs sets no latest completion date.
        /// </summary>
        [Fact]
        public void The_window_is_read_on_the_server_clock_and_an_empty_window_sets_no_completion_date()
        {
            using (var db = new VRangerDb())
            {
                Assert.True(db.Cli("-b", "2024-03-01T05:00:00Z", "2024-03-01T07:00:00Z", more: new[] { ("TimeZoneName", "custom"), ("StandardBias", "300") }) == 0,
                    db.Run.Output);
                Assert.Equal(new[] { "task-1|1709272800000|1709275200000" },
                    db.Run.Query("SELECT b.key, b.startdate, m.value FROM backupjob b, misc m WHERE m.name = 'latestcompletiondate'"));

                foreach (string file in Directory.GetFiles(db.Run.TaskFolder(Plugin, Server, "backup"), "beupdate-*.db"))
                    File.Delete(file);
                Assert.True(db.Cli("-b", "2024-03-05T00:00:00Z", "2024-03-06T00:00:00Z") == 0, db.Run.Output);
                Assert.Empty(db.Run.Query("SELECT key FROM backupjob"));
                Assert.Empty(db.Run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }
    }
}
