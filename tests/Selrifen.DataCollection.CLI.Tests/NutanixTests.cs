using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Nutanix (014) against HttpStub standing in for Prism (TestData/Nutanix): form login,
    /// then the session cookies on every list call. Times in TestData are UTC microseconds; snapshot dates are
    /// milliseconds since 1970 (UTC).
    /// </summary>
    public class NutanixTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string url, string password) =>
            run.Cli(task, "-s", "prism01", "-e", "Nutanix", "-from", From, "-to", To, "-properties",
                run.Properties(("NutanixBaseURL", url), ("UserName", "admin"), ("Password", password)));

        [Fact]
        public void Test_connection_passes_on_the_login_redirect_and_fails_on_a_wrong_password_or_a_url_without_protocol()
        {
            using (var run = new LegacyRun("Nutanix"))
            {
                string url = "https://127.0.0.1:" + run.Port;
                Assert.True(Run(run, "-tc", url, "secret") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", url, "wrong"));
                Assert.Contains("TestConnectionException: Nutanix Console URL or credential is invalid.", run.Output);

                Assert.Equal(1, Run(run, "-tc", "127.0.0.1:" + run.Port, "secret"));
                Assert.Contains("TestConnectionException: Nutanix Console URL or credential is invalid.", run.Output);
            }
        }

        /// <summary>
        /// pd-gold's "snapshot created" event gives one successful job per VM and volume group, sized and timed by its
        /// snapshot; pd-silver's A1064 alert gives a failed job; the other event and alert types are skipped.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_client_of_each_snapshot_event_and_failure_alert_of_the_window()
        {
            using (var run = new LegacyRun("Nutanix"))
            {
                Assert.True(Run(run, "-b", "https://127.0.0.1:" + run.Port, "secret") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "db01|pd-gold|1709258400000|360000|1073741824|1709863200000|Client: db01, target: 101|0|Backup is Successful",
                    "vg-data|pd-gold|1709258400000|360000|1073741824|1709863200000|Client: vg-data, target: 101|0|Backup is Successful",
                    "web01|pd-gold|1709258400000|360000|1073741824|1709863200000|Client: web01, target: 101|0|Backup is Successful",
                    "app01|pd-silver|1709276400000||||Client: app01, target: 202|1|Backup failed: the VM app01 is not reachable",
                }, run.Query(
                    "SELECT b.clientname, b.policyname, b.startdate, b.jobduration, b.bytecount, b.expirationdate, b.description, " +
                    "e.errorcount, e.messagetext FROM backupjob b JOIN backupevent e ON e.jobkey = b.key ORDER BY b.startdate, b.clientname"));
                Assert.Equal(new[] { "app01|Virtual Machine", "db01|Virtual Machine", "vg-data|Volume Group", "web01|Virtual Machine" },
                    run.Query("SELECT clientname, proprietary_client_type FROM client ORDER BY clientname"));
                // pd-silver's alert, read after pd-gold's event, takes its own domain's (empty) schedule.
                Assert.Equal(new[] { "app01|", "db01|Every 1 DAILY", "vg-data|Every 1 DAILY", "web01|Every 1 DAILY" },
                    run.Query("SELECT clientname, schedulename FROM backupjob ORDER BY clientname"));
            }
        }

        [Fact]
        public void Policy_holds_the_protection_domains_of_both_pages_with_their_schedules_members_and_snapshot_targets()
        {
            using (var run = new LegacyRun("Nutanix"))
            {
                Assert.True(Run(run, "-p", "https://127.0.0.1:" + run.Port, "secret") == 0, run.Output);
                Assert.Equal(new[] { "pd-gold|1|Every 1 DAILY", "pd-silver|0|" },
                    run.Query("SELECT policy_id, enabled, policy_description FROM policy_info ORDER BY policy_id"));
                Assert.Equal(new[] { "pd-gold|sched-1|DAILY|2024-03-01 00:00:00Z" },
                    run.Query("SELECT policy_id, schedule_id, schedule_type, effective_date FROM policy_schedule"));
                Assert.Equal(new[] { "pd-gold|db01", "pd-gold|vg-data", "pd-gold|web01", "pd-silver|app01" },
                    run.Query("SELECT policy_id, client_name FROM policy_client ORDER BY policy_id, client_name"));
                Assert.Equal(new[] { "101_vg-uuid-data|vg-data", "101_vm-uuid-db01|db01", "101_vm-uuid-web01|web01", "201_vm-uuid-app01|app01" },
                    run.Query("SELECT target_id, target_name FROM policy_target ORDER BY target_id"));
                Assert.Equal(new[] { "web01|10.0.0.11|10.0.1.11", "db01|10.0.0.12|", "app01||" },
                    run.Query("SELECT cmdb_backup_client_name, ip_address, ip_address2 FROM cmdb_client WHERE client_backupproduct = 'Nutanix' " +
                              "AND cmdb_backup_client_name NOT LIKE 'vg-%'"));
            }
        }

        /// <summary>
        /// A volume group's usage and capacity are the sums over its disks (ids matched ignoring case); its status is
        /// 3 when nothing is used, 1 when full, else 4; a group whose disks are unknown gives no record.
        /// </summary>
        [Fact]
        public void Media_inventory_holds_the_storage_pool_the_volume_groups_by_fill_and_the_snapshots()
        {
            using (var run = new LegacyRun("Nutanix"))
            {
                Assert.True(Run(run, "-mi", "https://127.0.0.1:" + run.Port, "secret") == 0, run.Output);
                Assert.Equal(new[] { "default-storage-pool|2199023255552|10995116277760" },
                    run.Query("SELECT poolname, bytecount, capacity FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "vg-data|53687091200|214748364800|4", "vg-full|1000|1000|1", "vg-new|0|5000|3" },
                    run.Query("SELECT volumename, bytecount, capacity, status FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[] { "app01|2048|", "web01|db01|vg-data|1073741824|1709863200000" },
                    run.Query("SELECT clientname, bytecount, expiration FROM media_image_inventory_record ORDER BY clientname"));
            }
        }
    }
}
