using System.Collections.Generic;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running PowerProtectDM (144) against HttpStub standing in for the PowerProtect Data Manager REST
    /// API (TestData/PowerProtectDM): login for a bearer token, storage systems, two pages of completed activities of the
    /// window, their parent job groups, assets by query state, and protection policies (v3 not found, so v2).
    /// </summary>
    public class PowerProtectDMTests
    {
        private static int Run(LegacyRun run, string task, string password = "secret-1", string server = "127.0.0.1",
            string from = "2024-03-01T00:00:00Z")
        {
            var properties = new List<(string, string)>
            {
                ("PPDMServer", server), ("UserName", "admin"), ("Password", password), ("RestApiPort", run.Port.ToString()),
                // A failed request is tried once, without waiting; a refused login is not retried.
                ("MaxRetries", "1"), ("RetryTimeOutSeconds", "0"),
            };
            return run.Cli(task, "-s", "ppdm", "-e", "PowerProtectDM", "-from", from, "-to", "2024-03-02T00:00:00Z",
                "-properties", run.Properties(properties.ToArray()));
        }

        [Fact]
        public void Test_connection_passes_with_the_right_password_and_fails_on_a_wrong_one_or_an_empty_server()
        {
            using (var run = new LegacyRun("PowerProtectDM"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: "wrong"));
                Assert.Contains("TestConnectionException: PowerProtectDM REST API Authorization failed. Check your username, password and port properties.", run.Output);
                Assert.DoesNotContain("retry count", run.Output);

                Assert.Equal(1, Run(run, "-tc", server: ""));
                Assert.Contains("TestConnectionException: 'PPDM' Server name property is empty", run.Output);
            }
        }

        /// <summary>
        /// A job per JOB activity of both pages, keyed and grouped by its parent job group's display id (a VMware VM's
        /// with its vCenter); client and type from the asset; level from the subcategory; schedule from the activity's
        /// schedule info, else from the policy's operation; expiry from the operation's extended retention, else the
        /// stage's; a failed activity's error code gives its error set; the latest completion date is the latest end.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_activity_of_both_pages_with_parents_assets_and_policies()
        {
            using (var run = new LegacyRun("PowerProtectDM"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "act-1-PJ-1001|web01|web01|Gold VMs|INCREMENTAL_WEEKLY (MONDAY,THURSDAY)|Incremental|VMWare VM|1709287200000|1200000|1709287140000|1860000|1073741824|53687091200|1710496800000|PJ-1001_vc01.acme.local",
                    "act-2-PJ-1002|sqlclu01|SalesDB|SQL Daily|DAILY - Every day at 12:00|Full|SQL Database|1709294400000|300000|1709294400000|360000|0|1073741824|1711886400000|PJ-1002",
                }, run.Query("SELECT key, clientname, targetname, policyname, schedulename, levelname, canonicaltype, startdate, jobduration, " +
                             "groupdate, groupduration, bytecount, bytes_protected, expirationdate, groupsession FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "sqlclu01|1|4096|BOC_PPDM0004|JOB: The requested operation was Failed",
                    "sqlclu01|1|4096|ABA0002|JOB: Agent unreachable",
                }, run.Query("SELECT b.clientname, e.errorcount, e.errorset, e.proprietaryerrorcode, substr(e.messagetext, 1, instr(e.messagetext || char(10), char(10)) - 1) " +
                             "FROM backupevent e JOIN backupjob b ON b.key = e.jobkey WHERE e.errorcount > 0 ORDER BY e.eventdate"));
                Assert.Equal(new[] { "sqlclu01|Windows Server 2022|SQL Database", "web01|Ubuntu Linux (64-bit)|VMWare VM" },
                    run.Query("SELECT clientname, client_os, canonical_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "1709294700000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>The activities are asked for with the run's window in their filter: another window has none, and the completion date is the window's start.</summary>
        [Fact]
        public void Backup_log_of_a_window_without_activities_is_empty()
        {
            using (var run = new LegacyRun("PowerProtectDM"))
            {
                Assert.True(Run(run, "-b", from: "2024-03-01T06:00:00Z") == 0, run.Output);
                Assert.Equal(new[] { "0" }, run.Query("SELECT COUNT(*) FROM backupjob"));
                Assert.Equal(new[] { "1709272800000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }
    }
}
