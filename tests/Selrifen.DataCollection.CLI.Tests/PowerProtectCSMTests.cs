using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running PowerProtectCSM (088) against HttpStub standing in for the CSM API
    /// (TestData/PowerProtectCSM): client-credentials token, then Bearer calls; lists paged by the "range" header
    /// (PageSize 2 here, so jobs and child jobs take two pages). Times in TestData are UTC milliseconds.
    /// </summary>
    public class PowerProtectCSMTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string clientId = "csm-client", string secret = "secret", int? port = null) =>
            run.Cli(task, "-s", "csm", "-e", "PowerProtectCSM", "-from", From, "-to", To, "-properties", run.Properties(
                ("ClientId", clientId), ("ClientSecret", secret), ("ApiHostName", "https://127.0.0.1:" + (port ?? run.Port) + "/"), ("PageSize", "2")));

        [Fact]
        public void Test_connection_needs_a_token_and_a_cloud_account()
        {
            using (var run = new LegacyRun("PowerProtectCSM"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", secret: "wrong"));
                Assert.Contains("TestConnectionException: PowerProtectCSM could not establish connection with CSM API.", run.Output);
                Assert.Contains("Authorization failed. Check your Client Id and Secret properties.", run.Output);

                Assert.Equal(1, Run(run, "-tc", clientId: "no-accounts"));
                Assert.Contains("Exception: CSM API did not return any Cloud Accounts.", run.Output);

                Assert.Equal(1, Run(run, "-tc", port: LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: PowerProtectCSM could not establish connection with CSM API.", run.Output);

                Assert.Equal(1, Run(run, "-tc", clientId: ""));
                Assert.Contains("CollectBackupException: 'ClientId' property is empty.", run.Output);
            }
        }

        /// <summary>
        /// The window goes to the API as updated_time_from/to (the routes match only that query). job-1 (a snapshot)
        /// gives one job sized by its volumes and expiring with its snapshot; job-2 (a plan run with children) gives
        /// one job per child; job-3, still processing, gives none. Statuses map to event codes and error counts.
        /// </summary>
        [Fact]
        public void Backup_log_holds_finished_jobs_and_child_jobs_of_the_window()
        {
            using (var run = new LegacyRun("PowerProtectCSM"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "i-0abc|SNAPSHOT|Full|AWS Cloud|Daily EC2|EC2 plan|1709287200000|1800000|17179869184|1709892000000|VM|job-1",
                    "vm-az1|INCREMENTAL_SNAPSHOT|Incremental|Azure Cloud|Azure daily|Azure plan|1709294400000|3600000|-1|1710504000000|VM|job-2",
                    "vm-az2|SNAPSHOT|Full|Azure Cloud|Azure daily|Azure plan|1709294400000|3600000|-1|1709298000000|VM|job-2",
                }, run.Query("SELECT clientname, levelname, canonicallevel, canonicaltype, policyname, schedulename, startdate, jobduration, " +
                             "bytecount, expirationdate, proprietarytype, groupsession FROM backupjob ORDER BY clientname"));
                Assert.Equal(new[]
                {
                    "i-0abc|0|0|BOC_CSM0002|The requested operation completed Successfully",
                    "vm-az1|0|0|BOC_CSM0002|The requested operation completed Successfully",
                    "vm-az2|1|0|BOC_CSM0004|The requested operation has Failed",
                    "vm-az2|1|16384|BOC_CSM0009|cannot find storage account",
                }, run.Query("SELECT b.clientname, e.errorcount, e.errorset, e.proprietaryerrorcode, e.messagetext FROM backupevent e " +
                             "JOIN backupjob b ON b.key = e.jobkey WHERE e.proprietaryerrorcode <> 'BOC_CSM0000' ORDER BY b.clientname, e.ordinal"));
                Assert.Equal(new[] { "1709298000000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        [Fact]
        public void Policy_holds_the_policies_with_their_schedules_and_the_resources_and_tags_of_their_plans()
        {
            using (var run = new LegacyRun("PowerProtectCSM"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "pol-1|Daily EC2|BACKUP|1" }, run.Query("SELECT policy_id, policy_name, policy_type, enabled FROM policy_info"));
                Assert.Equal(new[]
                {
                    "pol-1Daily Schedule|Daily|Daily - Every Day - Frequency: 12h - Retention: 7 Day(s)",
                    "pol-1Weekly Schedule|Weekly|Weekly - Day of the Week: SUNDAY - Retention: 4 Week(s)",
                }, run.Query("SELECT schedule_id, schedule_type, description FROM policy_schedule ORDER BY schedule_id"));
                Assert.Equal(new[] { "i-0abc|AWS Cloud (VM)", "tag: backup|AWS Cloud (VM)", "vol-1|AWS Cloud (VOLUME)" },
                    run.Query("SELECT client_name, client_platform FROM policy_client ORDER BY client_name"));
                Assert.Equal(new[] { "i-0abc|ops@example.com|acc-1", "tag: backup|ops@example.com|acc-1", "vol-1|ops@example.com|acc-1" },
                    run.Query("SELECT cmdb_backup_client_name, contact, cmdb_account FROM cmdb_client ORDER BY cmdb_backup_client_name"));
            }
        }
    }
}
