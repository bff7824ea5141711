using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running VeeamO365 (095) against HttpStub standing in for the Veeam Backup for Microsoft 365
    /// REST API v8 (TestData/VeeamO365): form token, then jobs, organizations, users, repositories, sessions and log
    /// items through the links the responses carry. Times in TestData are UTC.
    /// </summary>
    public class VeeamO365Tests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string user = "admin", string password = "secret", int? port = null, string to = To) =>
            run.Cli(task, "-s", "127.0.0.1", "-e", "VeeamO365", "-from", From, "-to", to, "-properties", run.Properties(
                ("UserName", user), ("Password", password), ("APIPort", (port ?? run.Port).ToString())));

        [Fact]
        public void Test_connection_needs_a_token_for_the_user()
        {
            using (var run = new LegacyRun("VeeamO365"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: "wrong"));
                Assert.Contains("TestConnectionException: Could not connect to backup server: Error when trying to authenticate: " +
                                "StatusCode: BadRequest", run.Output);
                Assert.Contains("Invalid user name or password.", run.Output);

                Assert.Equal(1, Run(run, "-tc", port: LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: Could not connect to backup server: Error when trying to authenticate", run.Output);

                Assert.Equal(1, Run(run, "-tc", user: ""));
                Assert.Contains("TestConnectionException: Could not connect to backup server: 'Username' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// Sessions are read newest first: the running one and each that ended outside the window are skipped, and the
        /// job's next sessions are read on. Each session is a "_parent" job; each log item naming a client (users read over two
        /// pages, or the job's selected items) is a job of its own. More processed objects than progress means full;
        /// daily repository retention gives the expiration; object storage makes the type Cloud.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_session_of_the_window_and_per_client_log_item()
        {
            using (var run = new LegacyRun("VeeamO365"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "l-111|Adele_Vance|OneDrive|full|Full|Disk|1709258460000|540000|-1|1711850400000|s-11",
                    "l-122|Adele_Vance|mailbox|incremental|Incremental|Disk|1709294460000|600000|-1|1711886400000|s-12",
                    "l-123|Alex_Wilber|mailbox:|incremental|Incremental|Disk|1709295120000|1020000|-1|1711886400000|s-12",
                    "l-211|Sales_Team|team|incremental|Incremental|Cloud|1709280060000|180000|-1||s-21",
                    "s-11|Contoso mail_parent|Contoso mail_parent|full|Full|Disk|1709258400000|600000|1048576|1711850400000|s-11",
                    "s-12|Contoso mail_parent|Contoso mail_parent|incremental|Incremental|Disk|1709294400000|1800000|52428800|1711886400000|s-12",
                    "s-21|Fabrikam teams_parent|Fabrikam teams_parent|incremental|Incremental|Cloud|1709280000000|300000|2097152||s-21",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, canonicaltype, startdate, jobduration, " +
                             "bytecount, expirationdate, groupsession FROM backupjob ORDER BY key"));
                Assert.Equal(new[]
                {
                    "l-111|1|16|Processing OneDrive: Adele Vance.. was interrupted",
                    "l-122|0|0|Processing mailbox: Adele Vance (adele@contoso.com)",
                    "l-122|0|0|Request completed successfully.",
                    "l-123|1|16|Processing mailbox: Alex Wilber (alex@contoso.com) completed with warning: Item is too large",
                }, run.Query("SELECT jobkey, errorcount, errorset, messagetext FROM backupevent WHERE jobkey LIKE 'l-1%' ORDER BY jobkey, ordinal"));
                Assert.Equal(new[]
                {
                    "Adele_Vance|Endpoint|M365 User", "Alex_Wilber|Endpoint|M365 User", "Contoso mail_parent|Other|Other",
                    "Diego_Siciliani|Endpoint|M365 User", "Fabrikam teams_parent|Other|Other", "Sales_Team|Endpoint|M365 Team",
                }, run.Query("SELECT clientname, canonical_client_type, proprietary_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "1709296200000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        [Fact]
        public void Backup_log_skips_a_session_that_ended_after_the_window_and_keeps_the_older_ones()
        {
            using (var run = new LegacyRun("VeeamO365"))
            {
                // Job 1's sessions, newest first: s-12 ends at 12:30, after the window; s-11 (02:10) is in it.
                Assert.True(Run(run, "-b", to: "2024-03-01T12:15:00Z") == 0, run.Output);
                Assert.Equal(new[] { "l-111", "l-211", "s-11", "s-21" }, run.Query("SELECT key FROM backupjob ORDER BY key"));
            }
        }

        [Fact]
        public void Media_inventory_holds_a_pool_and_a_volume_per_repository()
        {
            using (var run = new LegacyRun("VeeamO365"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "Local repository|274877906944|1099511627776|Disk", "Object repository|0|0|Cloud" },
                    run.Query("SELECT poolname, bytecount, capacity, canonicaltype FROM media_pool_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { @"Local repository|D:\VeeamRepository|127.0.0.1|4", @"Object repository|C:\VeeamCache|127.0.0.1|4" },
                    run.Query("SELECT poolname, volumename, mediaservername, status FROM media_volume_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { "1|127.0.0.1" }, run.Query("SELECT inventoryid, servername FROM media_pool_inventory"));
            }
        }
    }
}
