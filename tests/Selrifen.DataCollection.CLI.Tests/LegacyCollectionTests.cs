using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy collection start (LegacyBeUpdateHelper) running the REST plugins VAST (094), Zerto (103) and
    /// Cohesity Helios (063) against HttpStub: test connection, and backup log collection into the snapshot.
    /// Times in TestData are UTC; snapshot dates are milliseconds since 1970 (UTC).
    /// </summary>
    public class LegacyCollectionTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private const string JobsQuery =
            "SELECT key, clientname, targetname, levelname, canonicallevel, startdate, jobduration, bytecount, expirationdate, " +
            "proprietarytype FROM backupjob ORDER BY startdate";

        private const string EventsQuery = "SELECT jobkey, errorcount, messagetext FROM backupevent ORDER BY eventdate, ordinal";

        /// <summary>Server name and properties of each plugin for a password (or API key) and a port.</summary>
        private static (string Server, (string, string)[] Properties) Target(string plugin, string password, int port)
        {
            switch (plugin)
            {
                case "VAST":
                    return ("127.0.0.1:" + port, new[] { ("UserName", "admin"), ("Password", password) });
                case "Zerto":
                    return ("127.0.0.1", new[] { ("UserName", "admin"), ("Password", password), ("Port", port.ToString()) });
                default:
                    return ("helios", new[] { ("ApiKey", password), ("ApiHostName", "https://127.0.0.1:" + port) });
            }
        }

        private static string GoodPassword(string plugin) => plugin == "CohesityHelios" ? "helios-key-1" : "secret";

        private static int TestConnection(LegacyRun run, string plugin, string password, int port)
        {
            var (server, properties) = Target(plugin, password, port);
            return run.Cli("-tc", "-s", server, "-e", plugin, "-properties", run.Properties(properties));
        }

        [Theory]
        [InlineData("VAST", "Could not connect to backup server. Check network and credentials.")]
        [InlineData("Zerto", "Could not connect to backup server. Check network and credentials.")]
        [InlineData("CohesityHelios", "CohesityHelios could not establish connection with Cohesity Helious API.")]
        public void Test_connection_passes_with_good_credentials_and_fails_on_a_wrong_one_or_a_closed_port(string plugin, string failure)
        {
            using (var run = new LegacyRun(plugin))
            {
                Assert.True(TestConnection(run, plugin, GoodPassword(plugin), run.Port) == 0, run.Output);
                Assert.Contains("testconnection of " + plugin, run.Output);

                Assert.Equal(1, TestConnection(run, plugin, "wrong", run.Port));
                Assert.Contains("TestConnectionException: " + failure, run.Output);

                Assert.Equal(1, TestConnection(run, plugin, GoodPassword(plugin), LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: " + failure, run.Output);
            }
        }

        private static LegacyRun CollectBackupLog(string plugin, string to = To)
        {
            var run = new LegacyRun(plugin);
            var (server, properties) = Target(plugin, GoodPassword(plugin), run.Port);
            int exit = run.Cli("-b", "-s", server, "-e", plugin, "-from", From, "-to", to, "-properties", run.Properties(properties));
            if (exit != 0)
                run.Dispose();
            Assert.True(exit == 0, run.Output);
            return run;
        }

        [Fact]
        public void VAST_backup_log_holds_the_snapshots_and_completed_replications_of_the_window()
        {
            using (var run = CollectBackupLog("VAST"))
            {
                string server = "127.0.0.1:" + run.Port;
                Assert.Equal(new[]
                {
                    $"701|{server}|/data/projects|incremental|Incremental|1709258400000|||1709863200000|LOCAL",
                    $"501|{server}|/data/finance|Replication Destination|Replication Write|1709287200000|900000|1073741824|1711879200000|NATIVE_REPLICATION",
                    $"702|{server}|/data/projects|incremental|Incremental|1709301600000|||1709906400000|LOCAL",
                }, run.Query(JobsQuery));
                Assert.Equal(new[] { "701|0|Job SUCCEED", "501|0|Replication COMPLETE", "702|1|Job FAILED" }, run.Query(EventsQuery));
                Assert.Equal(new[] { "4.7.0-1234" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void VAST_backup_log_skips_a_snapshot_newer_than_the_window_and_keeps_the_older_ones()
        {
            // The snapshots come newest first: 702 (14:00) ends after the window, 701 (02:00) is in it.
            using (var run = CollectBackupLog("VAST", "2024-03-01T12:00:00Z"))
            {
                Assert.Equal(new[] { "701", "501" }, run.Query("SELECT key FROM backupjob ORDER BY startdate"));
            }
        }

        [Fact]
        public void Zerto_backup_log_holds_one_job_per_hour_span_of_checkpoints_in_the_window()
        {
            using (var run = CollectBackupLog("Zerto"))
            {
                Assert.Equal(new[]
                {
                    "vm-1cp-1|web01|web01|replication read|Replication Read|1709287500000|1800000|||Disk",
                    "vm-1cp-3|web01|web01|replication read|Replication Read|1709291400000|0|||Disk",
                    "vm-2cp-9|db01|db01|replication write|Replication Write|1709294400000|0|||Cloud",
                }, run.Query(JobsQuery));
                Assert.Contains("vm-1cp-1|0|Successfully ran 2 replications during this time span", run.Query(EventsQuery));
                Assert.Equal(new[] { "9.7.0" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void CohesityHelios_backup_log_holds_the_finished_runs_of_the_window()
        {
            using (var run = CollectBackupLog("CohesityHelios"))
            {
                var jobs = run.Query(
                    "SELECT b.clientname, b.targetname, b.levelname, b.canonicallevel, b.schedulename, b.startdate, b.jobduration, " +
                    "b.bytecount, b.bytes_backed_up, b.bytes_protected, b.expirationdate, e.errorcount, e.messagetext, x.columnvalue " +
                    "FROM backupjob b JOIN backupevent e ON e.jobkey = b.key JOIN backupjobextension x ON x.jobkey = b.key ORDER BY b.startdate");
                Assert.Equal(new[]
                {
                    "vm-app01|vm-app01|BackupRun|Incremental|Every 1 days|1709287200000|1800000|1073741824|2147483648|53687091200|1710496800000||Backup task finished successfully|VMware",
                    "db-host01|db-host01|BackupRun|Incremental|Every 1 days|1709294400000|600000|0|0|10737418240|1710504000000|1|Snapshot of volume C: failed|Physical",
                }, jobs);
                Assert.Equal(new[] { "SaaS" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }
    }
}
