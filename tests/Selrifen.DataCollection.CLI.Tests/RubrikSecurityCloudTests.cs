using System.Collections.Generic;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running RubrikSecurityCloud (130) against HttpStub standing in for Rubrik Security Cloud
    /// (TestData/RubrikSecurityCloud): the service-account token, then GraphQL queries told apart by their body text.
    /// Times in TestData are UTC; snapshot dates are milliseconds since 1970.
    /// </summary>
    public class RubrikSecurityCloudTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string secret = "rsc-secret-1", params (string, string)[] more)
        {
            var properties = new List<(string, string)>
            {
                ("ApiHostName", "127.0.0.1:" + run.Port), ("ClientId", "rsc-client-1"), ("ClientSecret", secret),
            };
            properties.AddRange(more);
            return run.Cli(task, "-s", "rsc", "-e", "RubrikSecurityCloud", "-from", From, "-to", To, "-properties", run.Properties(properties.ToArray()));
        }

        /// <summary>
        /// A refused token is retried (5 times, 10 s apart: this test takes about a minute) before the connection fails;
        /// an empty secret fails at once with the plugin's own message.
        /// </summary>
        [Fact]
        public void Test_connection_passes_on_the_ping_query_and_fails_on_a_refused_or_empty_secret()
        {
            using (var run = new LegacyRun("RubrikSecurityCloud"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", ""));
                Assert.Contains("CollectBackupException: 'ClientSecret' property is empty.", run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("TestConnectionException: RubrikSecurityCloud could not establish connection with RSC API.", run.Output);
                Assert.Contains("HttpRequestException: Failed to get RSC token. HTTP 401", run.Output);
            }
        }

        /// <summary>
        /// A job per activity series of every status query (both SUCCESS pages): client and target by object type (a VM
        /// is its own client, SQL "host\instance" gives client host and target instance\database, a fileset's name comes
        /// from the message, a volume group's client from its location); the schedule from the SLA domain (on-demand
        /// runs "On Demand"); partial success a warning (set 2), failure an error whose item message maps to RSC0022.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_activity_series_with_names_by_object_type_and_sla_schedules()
        {
            using (var run = new LegacyRun("RubrikSecurityCloud"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "as-101|vm-web01|vm-web01|Gold|Every 4 hour(s) | Window: 22:00-02:00 (4h) | Retention: 7 Days|1709258400000|1500000|53687091200|0",
                    "as-102|sql01|MSSQLSERVER\\SalesDB|Silver|On Demand|1709262000000|300000|2147483648|0",
                    "as-103|linux01|etc-files|Bronze|Bronze|1709265600000|600000|1073741824|0",
                    "as-104|win01|vg-data|Gold|Every 4 hour(s) | Window: 22:00-02:00 (4h) | Retention: 7 Days|1709269200000|1800000|10737418240|2",
                    "as-105|vm-db01|vm-db01|Gold|Every 4 hour(s) | Window: 22:00-02:00 (4h) | Retention: 7 Days|1709272800000|2700000|0|20480",
                }, run.Query("SELECT key, clientname, targetname, policyname, schedulename, startdate, jobduration, bytecount, errorset " +
                             "FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "as-104|0|RSC0002|BACKUP - WARNING - Volume D: was skipped",
                    "as-105|1|RSC0022|BACKUP - FAILURE - Failed backup of vSphere VM 'vm-db01'",
                    "as-105|0|RSC0000|Cause error message: Snapshot creation timed out",
                }, run.Query("SELECT jobkey, errorcount, proprietaryerrorcode, messagetext FROM backupevent WHERE jobkey IN ('as-104', 'as-105') " +
                             "AND messagetext NOT LIKE 'BACKUP - Started%' AND messagetext NOT LIKE 'BACKUP - Finished%' AND messagetext NOT LIKE '%remedy%' " +
                             "ORDER BY jobkey, ordinal"));
                Assert.Equal(new[]
                {
                    "vm-web01|VMWare VM|rubrik-onprem", "sql01|SQL Server|rubrik-onprem", "linux01|Linux FileSet|rubrik-onprem",
                    "win01|Volume Group|rubrik-onprem", "vm-db01|VMWare VM|rubrik-onprem", "127.0.0.1||",
                }, run.Query("SELECT clientname, canonical_client_type, contact FROM client"));
                // The Cloud cluster's version is preferred.
                Assert.Equal(new[] { "9.2.0-p1-23456" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>A canceled series without item errors is an error with the API's cause code, not the status text's RSC0005.</summary>
        [Fact]
        public void Backup_log_gives_a_canceled_series_the_cause_error_code_of_the_api()
        {
            using (var run = new LegacyRun("RubrikSecurityCloudCanceled"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[] { "as-106|1|RBK30100020|The requested operation has Failed" },
                    run.Query("SELECT jobkey, errorcount, proprietaryerrorcode, messagetext FROM backupevent WHERE errorcount > 0"));
            }
        }

        [Fact]
        public void Backup_log_adds_the_replication_series_only_when_replication_is_collected()
        {
            using (var run = new LegacyRun("RubrikSecurityCloud"))
            {
                Assert.True(Run(run, "-b", more: ("CollectReplication", "Yes")) == 0, run.Output);
                Assert.Equal(new[] { "as-201|vm-web01|REPLICATION|805306368" },
                    run.Query("SELECT key, clientname, levelname, bytes_backed_up FROM backupjob WHERE levelname = 'REPLICATION'"));
                Assert.Equal(6, run.Query("SELECT key FROM backupjob").Count);
            }
        }
    }
}
