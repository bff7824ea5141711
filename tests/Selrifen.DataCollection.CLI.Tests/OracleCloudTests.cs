using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running the Oracle Cloud plugin (062) through the OCI SDK stand-in (stubs/OciSdk, signed
    /// requests from the served OCI.DotNetSDK.Common) against HttpStub standing in for the OCI REST API
    /// (TestData/OracleCloud), reached through OCI_ENDPOINT_URL: tenancy tenant1 with one compartment, prod, holding
    /// two pages of block volume backups and a MySQL DB system with one backup. The API key is a throwaway test key.
    /// Snapshot dates are milliseconds since 1970 (UTC).
    /// </summary>
    public class OracleCloudTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string tenant = "ocid1.tenancy.oc1..tenant1", string region = "us-ashburn-1")
        {
            lock (LegacyRun.EnvironmentLock)
                Environment.SetEnvironmentVariable("OCI_ENDPOINT_URL", "https://127.0.0.1:" + run.Port);
            string key = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "OracleCloud", "api-key.pem");
            return run.Cli(task, "-s", "oci-tenant", "-e", "OracleCloud", "-from", From, "-to", To, "-properties", run.Properties(
                ("TenantId", tenant), ("UserId", "ocid1.user.oc1..admin"), ("PrivateKeyPath", key), ("Region", region),
                ("CompartmentMode", "CollectInAllCompartments")));
        }

        [Fact]
        public void Test_connection_reads_the_tenancy_and_fails_on_an_unknown_one_an_empty_one_or_a_wrong_region()
        {
            using (var run = new LegacyRun("OracleCloud"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", "ocid1.tenancy.oc1..unknown"));
                Assert.Contains("TestConnectionException: Authorization failed or requested resource not found.", run.Output);

                Assert.Equal(1, Run(run, "-tc", ""));
                Assert.Contains("TestConnectionException: 'Tenant Id' server property is empty", run.Output);

                Assert.Equal(1, Run(run, "-tc", region: "moon-base-1"));
                Assert.Contains("TestConnectionException: 'Region' server property is not valid", run.Output);
            }
        }

        /// <summary>
        /// Both pages of volume backups are read; the one of 10 February is outside the window. The scheduled backup
        /// takes its volume's policy (gold) and schedule, the faulty manual one is an error; the MySQL backup takes
        /// its DB system's policy window and its duration from the work request that made it.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_volume_and_mysql_backups_of_the_window()
        {
            using (var run = new LegacyRun("OracleCloud"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "ocid1.volumebackup.oc1..vb1|app-data|gold|Daily: 2:00, UTC|Incremental|OCI Volume|1709258400000|600000|2147483648|1711850400000|billing-group|0",
                    "ocid1.mysqlbackup.oc1..bk1|orders-db|orders-db policy|Daily at 03:00 UTC|Full|HeatWave MySQL Database|1709262000000|720000|5368709120|1709866800000||0",
                    "ocid1.volumebackup.oc1..vb2|app-data|n/a|Manual|Full|OCI Volume|1709269200000|1800000|0|||2",
                }, run.Query("SELECT key, clientname, policyname, schedulename, canonicallevel, proprietarytype, startdate, jobduration, bytecount, " +
                             "expirationdate, groupsession, errorcount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "ocid1.volumebackup.oc1..vb2|1|Job completed with status \"Faulty\"" },
                    run.Query("SELECT jobkey, errorcount, messagetext FROM backupevent WHERE errorcount > 0"));
                Assert.Equal(new[] { "app-data|app|billing" }, run.Query("SELECT clientname, tag_key, tag_value FROM client_tag"));
                Assert.Equal(new[] { "SaaS" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>Tenancy tenant2: the scheduled backup of a volume in no volume group still takes its volume's policy.</summary>
        [Fact]
        public void A_volume_in_no_volume_group_keeps_its_scheduled_backups()
        {
            using (var run = new LegacyRun("OracleCloud"))
            {
                Assert.True(Run(run, "-b", "ocid1.tenancy.oc1..tenant2") == 0, run.Output);
                Assert.Contains("ocid1.volumebackup.oc1..solo1|solo-data|gold|Daily: 2:00, UTC",
                    run.Query("SELECT key, clientname, policyname, schedulename FROM backupjob"));
            }
        }

        /// <summary>Tenancy tenant2: of a daily and a weekly (Monday) incremental schedule at 3:00, a Friday backup is the daily one.</summary>
        [Fact]
        public void A_backup_takes_the_daily_schedule_among_schedules_of_the_same_backup_type()
        {
            using (var run = new LegacyRun("OracleCloud"))
            {
                Assert.True(Run(run, "-b", "ocid1.tenancy.oc1..tenant2") == 0, run.Output);
                Assert.Contains("ocid1.volumebackup.oc1..multi1|multi-data|silver|Daily: 3:00, UTC",
                    run.Query("SELECT key, clientname, policyname, schedulename FROM backupjob"));
            }
        }

        [Fact]
        public void Policy_collection_lists_the_volumes_and_db_systems_as_cmdb_clients()
        {
            using (var run = new LegacyRun("OracleCloud"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "app-data|prod", "orders-db|prod" },
                    run.Query("SELECT cmdb_backup_client_name, cmdb_account FROM cmdb_client ORDER BY 1"));
                Assert.Equal(new[] { "orders-db|team|orders" }, run.Query("SELECT clientname, tag_key, tag_value FROM client_tag"));
            }
        }
    }
}
