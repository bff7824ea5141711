using System;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Datto (050) against HttpStub standing in for the Datto REST API (TestData/Datto): Basic
    /// authorization from the key pair, BCDR devices over two pages with their agents' backups, and one SaaS
    /// customer's application histories. SaaS times in TestData are milliseconds since 1970; snapshot dates too (UTC).
    /// </summary>
    public class DattoTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string privateKey, int port, string timeZone = "UTC", string from = From, string to = To)
        {
            // The host's zone (TZ) holds for this run's process only: the other runs start theirs under the same lock.
            lock (LegacyRun.EnvironmentLock)
            {
                Environment.SetEnvironmentVariable("TZ", timeZone);
                try
                {
                    return run.Cli(task, "-s", "datto1", "-e", "Datto", "-from", from, "-to", to, "-properties", run.Properties(
                        ("UserName", "pubkey"), ("Password", privateKey), ("DattoBaseURL", "https://127.0.0.1:" + port)));
                }
                finally
                {
                    Environment.SetEnvironmentVariable("TZ", "UTC");
                }
            }
        }

        /// <summary>The plugin reports a failed test in its log and ends normally, as its TestConnection is written.</summary>
        [Fact]
        public void Test_connection_passes_with_the_key_pair_and_reports_a_failure_on_a_wrong_key_or_a_closed_port()
        {
            using (var run = new LegacyRun("Datto"))
            {
                Assert.True(Run(run, "-tc", "privkey", run.Port) == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(0, Run(run, "-tc", "wrong", run.Port));
                Assert.Contains("Test connection failed. Datto REST API credential is invalid.", run.Output);

                Assert.Equal(0, Run(run, "-tc", "privkey", LegacyRun.ClosedPort()));
                Assert.Contains("Test connection failed. Datto REST API credential is invalid.", run.Output);
            }
        }

        /// <summary>
        /// Agent backups of both device pages (only "success" is clean), and the SaaS runs of the window's day cut to
        /// midnight (only "Perfect" is clean; the Exchange run of March 2nd is outside the window), each with its type.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_agent_backups_of_every_device_page_and_the_saas_runs_of_the_window()
        {
            using (var run = new LegacyRun("Datto"))
            {
                Assert.True(Run(run, "-b", "privkey", run.Port) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "Exchange_Acme Corp||Unknown|1709251200000|1073741824||Office 365 Backup|",
                    "SharePoint_Acme Corp||Unknown|1709251200000|2097152|2|Office 365 Backup|Unknown error, job status: Partial",
                    "fs01|siris-a|Full|1709258400000|-1||Agent Backup|",
                    "db01|siris-b|Full|1709262000000|-1||Agent Backup|",
                    "fs01|siris-a|Full|1709301600000|-1|2|Agent Backup|Unknown error, job status: failure",
                }, run.Query(
                    "SELECT b.clientname, b.groupname, b.canonicallevel, b.startdate, b.bytecount, b.errorset, x.columnvalue, e.messagetext " +
                    "FROM backupjob b JOIN backupjobextension x ON x.jobkey = b.key LEFT JOIN backupevent e ON e.jobkey = b.key " +
                    "ORDER BY b.startdate, b.clientname"));
                Assert.Equal(new[]
                {
                    "Exchange_Acme Corp|O365|Acme Corp|Exchange",
                    "SharePoint_Acme Corp|O365|Acme Corp|SharePoint",
                    "db01|2.8.0|Globex|Virtual Machine",
                    "fs01|3.1.0|Acme|Virtual Machine",
                }, run.Query("SELECT clientname, client_version, contact, proprietary_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "1001|Acme Corp" }, run.Query("SELECT option_name, option_value FROM policy_info_options"));
            }
        }

        /// <summary>An agent's backup is targeted at the device that holds it, as its group is.</summary>
        [Fact]
        public void Agent_backups_are_targeted_at_their_device()
        {
            using (var run = new LegacyRun("Datto"))
            {
                Assert.True(Run(run, "-b", "privkey", run.Port) == 0, run.Output);
                Assert.Equal(new[] { "fs01|siris-a|siris-a", "db01|siris-b|siris-b", "fs01|siris-a|siris-a" }, run.Query(
                    "SELECT clientname, targetname, groupname FROM backupjob WHERE canonicallevel = 'Full' ORDER BY startdate"));
            }
        }

        /// <summary>The SaaS runs start at midnight of their UTC day on a host whose clock is on another zone too.</summary>
        [Fact]
        public void Saas_runs_start_at_midnight_utc_whatever_the_hosts_zone()
        {
            using (var run = new LegacyRun("Datto"))
            {
                Assert.True(Run(run, "-b", "privkey", run.Port, "Asia/Tokyo") == 0, run.Output);
                Assert.Equal(new[] { "Exchange_Acme Corp|1709251200000", "SharePoint_Acme Corp|1709251200000" }, run.Query(
                    "SELECT clientname, startdate FROM backupjob WHERE canonicallevel = 'Unknown' ORDER BY clientname"));
            }
        }

        /// <summary>A SaaS customer without a name (on March 5th) gives its run a client named after the app type alone.</summary>
        [Fact]
        public void Saas_run_of_a_customer_without_a_name_is_kept()
        {
            using (var run = new LegacyRun("Datto"))
            {
                Assert.True(Run(run, "-b", "privkey", run.Port, from: "2024-03-05T00:00:00Z", to: "2024-03-06T00:00:00Z") == 0, run.Output);
                Assert.Equal(new[] { "Exchange_|1709596800000" }, run.Query("SELECT clientname, startdate FROM backupjob WHERE canonicallevel = 'Unknown'"));
            }
        }

        /// <summary>Datto gives no running jobs; the run still records the SaaS tenants.</summary>
        [Fact]
        public void In_progress_run_records_the_tenants_and_no_jobs()
        {
            using (var run = new LegacyRun("Datto"))
            {
                Assert.True(Run(run, "-ip", "privkey", run.Port) == 0, run.Output);
                Assert.Equal(new[] { "0" }, run.Query("SELECT count(*) FROM backupjob_inprogress"));
                Assert.Equal(new[] { "company|tenantList|1001|Acme Corp" }, run.Query(
                    "SELECT p.policy_id, p.policy_name, o.option_name, o.option_value FROM policy_info p JOIN policy_info_options o ON o.policy_id = p.policy_id"));
            }
        }
    }
}
