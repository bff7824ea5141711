using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running NetApp SnapCenter (032) against HttpStub standing in for the SnapCenter REST API
    /// (TestData/NetAppSnapCenter): report calls carrying the token header, over the window widened by 12 hours.
    /// </summary>
    public class NetAppSnapCenterTests
    {
        private static int Run(LegacyRun run, string task, string token) =>
            run.Cli(task, "-s", "snapcenter01", "-e", "NetAppSnapCenter", "-from", "2024-03-01T00:00:00Z", "-to", "2024-03-02T00:00:00Z",
                "-properties", run.Properties(("SnapCenterBaseUrl", "https://127.0.0.1:" + run.Port + "/"), ("NeverExpiringToken", token)));

        [Fact]
        public void Test_connection_counts_the_protection_report_clients_and_fails_on_a_refused_or_missing_token()
        {
            using (var run = new LegacyRun("NetAppSnapCenter"))
            {
                Assert.True(Run(run, "-tc", "sc-token-1") == 0, run.Output);
                Assert.Contains("Test connection successful. Found 3 Backup Clients.", run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("TestConnectionException: HTTP status code: Unauthorized (401).", run.Output);

                Assert.Equal(1, Run(run, "-tc", ""));
                Assert.Contains("TestConnectionException: 'Never Expiring Token' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// Backups take their client from the protection report (else their job host; with neither they are dropped),
        /// their level from the type map (a type outside it keeps its name at level "Full"); restores and clones have
        /// fixed levels. Failed, warning and canceled runs add an error event; with no end time the events take the start.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_backups_restores_and_clones_of_the_widened_window()
        {
            using (var run = new LegacyRun("NetAppSnapCenter"))
            {
                Assert.True(Run(run, "-b", "sc-token-1") == 0, run.Output);
                Assert.Equal(new[]
                {
                    @"SALES|Microsoft SQL Server\sqlhost01\SALES|Full Backup|Full|1709258400000|300000|-1",
                    @"vm-web01|VMware vSphere\vm-web01|Snapshot|Full|1709272800000|90000|0",
                    @"filer01|NetApp ONTAP\filer01|Log Backup|Transaction Log|1709280000000||-1",
                    @"SALES|sqlhost01\SALES|Restore|Restore|1709287200000|1200000|-1",
                    @"SALES|sqlhost02\SALES_clone|Clone|Duplication (Write)|1709294400000|180000|-1",
                }, run.Query("SELECT clientname, targetname, levelname, canonicallevel, startdate, jobduration, bytecount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "RG_vm-web01_03-01-2024_06.00.00_12|1709272890000|Could not find valid Storage System for the Resource vm-web01",
                    "filer01_vol1_03-01-2024_08.00.00_14|1709280000000|Log truncation skipped",
                    "SALES_clone_301|1709294580000|Canceled by user",
                }, run.Query("SELECT jobkey, eventdate, messagetext FROM backupevent WHERE errorcount = 1 ORDER BY eventdate"));
                Assert.Equal(new[] { "SALES", "vm-test", "vm-web01" }, run.Query("SELECT clientname FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "1709294580000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }
    }
}
