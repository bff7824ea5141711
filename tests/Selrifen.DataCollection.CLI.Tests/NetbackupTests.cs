using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The NetBackup REST plugin (006, engine "Netbackup") run by the legacy start against HttpStub serving
    /// TestData/Netbackup: login, then the /netbackup/ resources its NetbackupRestService asks. Jobs come in
    /// pages of 2 (JobsPageSize), so the backup run reads two pages; the job filter carries the window.
    /// </summary>
    public class NetbackupTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static string Properties(LegacyRun run, string password, int port) =>
            run.Properties(("UserName", "admin"), ("Password", password), ("RestApiPort", port.ToString()), ("JobsPageSize", "2"));

        private static LegacyRun Collect(string task)
        {
            var run = new LegacyRun("Netbackup");
            int exit = run.Cli(task, "-s", "127.0.0.1", "-e", "Netbackup", "-from", From, "-to", To, "-properties", Properties(run, "secret", run.Port));
            Assert.True(exit == 0, run.Output);
            return run;
        }

        [Fact]
        public void Test_connection_passes_with_good_credentials_and_fails_on_a_wrong_password_or_a_closed_port()
        {
            using (var run = new LegacyRun("Netbackup"))
            {
                Assert.True(run.Cli("-tc", "-s", "127.0.0.1", "-e", "Netbackup", "-properties", Properties(run, "secret", run.Port)) == 0, run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "127.0.0.1", "-e", "Netbackup", "-properties", Properties(run, "wrong", run.Port)));
                Assert.Contains("ApplicationException: {\"errorCode\":8000,\"errorMessage\":\"User authentication failed.\"}", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "127.0.0.1", "-e", "Netbackup", "-properties", Properties(run, "secret", LegacyRun.ClosedPort())));
                Assert.Contains("Connection refused", run.Output);
            }
        }

        [Fact]
        public void Backup_log_holds_the_jobs_of_both_pages_with_levels_storage_retention_and_status_messages()
        {
            using (var run = Collect("-b"))
            {
                Assert.Equal(new[]
                {
                    "101|client01.corp.local|C:\\Data|Full Backup|Full|1709287200000|1800000|1073741824|1710496800000|Data Domain|0|0",
                    "102|client02.corp.local|D:\\Projects|Incr Backup|Incremental|1709291100000|60000|0|1710500700000|Data Domain|1|2048",
                    "103|vm-web01|ALL_LOCAL_DRIVES|Full Backup|Full|1709294400000|1200000|2147483648|1711972800000|Data Domain|0|0",
                    "104|client01.corp.local|C:\\Users|Full Backup|Full|1709298000000|60000|1048576|1710507600000|Data Domain|2|4",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, startdate, jobduration, bytecount, " +
                             "expirationdate, canonicaltype, errorcount, errorset FROM backupjob ORDER BY key"));

                // A known status code gives its text and error set; a try log line naming a busy file replaces it.
                Assert.Equal(new[]
                {
                    "102|58|2048|can't connect to client",
                    "104|32|4|WRN - can't open file: C:\\Users\\a\\NTUSER.DAT (WIN32 32: The process cannot access the file because it is being used by another process. )",
                }, run.Query("SELECT jobkey, proprietaryerrorcode, errorset, messagetext FROM backupevent WHERE errorcount = 1 ORDER BY jobkey"));

                Assert.Equal(new[] { "101|@aaaab|1073741824", "103|@aaaac|2147483648" },
                    run.Query("SELECT jobkey, volumename, bytecount FROM mediaoperation ORDER BY jobkey"));
                Assert.Equal(new[] { "client01.corp.local|10.1", "nbu01.corp.local|10.2", "vm-web01|" },
                    run.Query("SELECT clientname, client_version FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "vm-web01|5003a1b2-c3d4-e5f6-0718-293a4b5c6d7e" }, run.Query("SELECT vm_name, uuid FROM vmachine"));
                Assert.Equal(new[] { "10.2" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void Backup_log_stops_on_an_empty_password()
        {
            using (var run = new LegacyRun("Netbackup"))
            {
                Assert.Equal(1, run.Cli("-b", "-s", "127.0.0.1", "-e", "Netbackup", "-from", From, "-to", To,
                    "-properties", run.Properties(("UserName", "admin"), ("RestApiPort", run.Port.ToString()))));
                Assert.Contains("ApplicationException: 'Password' server property is empty", run.Output);
            }
        }

        [Fact]
        public void In_progress_jobs_are_the_jobs_not_done_running_or_queued()
        {
            using (var run = Collect("-ip"))
            {
                Assert.Equal(new[]
                {
                    "201|client01.corp.local|C:\\Data|Running|1709331000000|600|536870912",
                    "202|client02.corp.local|Unknown|Queued|1709331300000|0|0",
                }, run.Query("SELECT key, clientname, targetname, status, startdatetime, queueddurationseconds, bytecount FROM backupjob_inprogress ORDER BY key"));
            }
        }

        [Fact]
        public void Media_inventory_holds_storage_units_disk_pool_volumes_and_image_fragments()
        {
            using (var run = Collect("-mi"))
            {
                Assert.Equal(new[] { "dp-msdp1|PureDisk|Disk|5497558138880|1099511627776", "stu-dd1|DataDomain|Data Domain|10995116277760|2199023255552" },
                    run.Query("SELECT poolname, typename, canonicaltype, capacity, bytecount FROM media_pool_inventory_record ORDER BY poolname"));
                // Each volume of a disk pool is kept.
                Assert.Equal(new[] { "dp-msdp1|@aaaab|5497558138880|1099511627776", "dp-msdp1|@aaaad|1099511627776|549755813888", "stu-dd1|stu-dd1|10995116277760|2199023255552" },
                    run.Query("SELECT poolname, volumename, capacity, bytecount FROM media_volume_inventory_record ORDER BY poolname, volumename"));
                Assert.Equal(new[] { "client01.corp.local|fs-daily|dp-msdp1|1073741824", "vm-web01|vm-weekly|dp-msdp1|2147483648", "vm-web01|vm-weekly|stu-dd1|1048576" },
                    run.Query("SELECT clientname, mediagroupname, poolname, bytecount FROM media_image_inventory_record ORDER BY clientname, bytecount DESC"));
            }
        }

        [Fact]
        public void Policy_holds_each_policy_with_its_clients_schedules_windows_and_lifecycle()
        {
            using (var run = Collect("-p"))
            {
                Assert.Equal(new[] { "fs-daily|Standard|yes|Unlimited|C:\\Data,", "D:\\Projects", "vm-weekly|VMware|no|4|ALL_LOCAL_DRIVES" },
                    run.Query("SELECT policyname, policy_type, active, max_jobs_policy, filelist FROM nbu_policy_info ORDER BY policyname"));
                Assert.Equal(new[] { "client01.corp.local|fs-daily", "client02.corp.local|fs-daily", "vm-web01|vm-weekly" },
                    run.Query("SELECT clientname, policyname FROM nbu_policy_client ORDER BY clientname"));
                Assert.Equal(new[] { "fs-daily|daily-full|1|72000|93600", "fs-daily|daily-full|2|72000|93600", "vm-weekly|weekly|7|3600|10800" },
                    run.Query("SELECT policyname, schedulename, dayofweek, open, close FROM nbu_policy_schedule_window ORDER BY policyname, dayofweek"));
                Assert.Equal(new[] { "slp-gold|stu-dd1|1" }, run.Query("SELECT name, storage_unit, retention_period FROM nbu_policy_storagelifecycle"));
            }
        }

        [Fact]
        public void System_events_are_the_audit_records_of_the_window()
        {
            using (var run = Collect("-se"))
            {
                Assert.Equal(new[]
                {
                    "POLICY|1709290800000|admin@CORP|MODIFY|Policy fs-daily was modified",
                    "Reason: Added client02",
                    "LOGIN|1709298000000|admin|SUCCESS|User admin logged in",
                }, run.Query("SELECT event_type, event_time, event_user, event_action, event_message FROM system_event ORDER BY event_time"));
            }
        }
    }
}
