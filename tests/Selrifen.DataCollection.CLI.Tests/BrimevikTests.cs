using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running BRIMEVIK (137) against HttpStub standing in for its REST API (TestData/BRIMEVIK): Basic
    /// auth, two pages of policies, the VMs (a deleted one skipped), their backups in the window, the job details those
    /// backups name, and the storage targets. The server is 127.0.0.1 and the Port property the stub's port.
    /// </summary>
    public class BrimevikTests
    {
        private static int Run(LegacyRun run, string task, string password = "secret-1", string from = "2024-03-01T00:00:00Z") =>
            run.Cli(task, "-s", "127.0.0.1", "-e", "BRIMEVIK", "-from", from, "-to", "2024-03-02T00:00:00Z", "-properties",
                run.Properties(("UserName", "admin"), ("Password", password), ("Port", run.Port.ToString())));

        [Fact]
        public void Test_connection_passes_with_the_right_credentials_and_fails_on_a_wrong_password_or_an_empty_one()
        {
            using (var run = new LegacyRun("BRIMEVIK"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: "wrong"));
                Assert.Contains("TestConnectionException: StatusCode: 401", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: ""));
                Assert.Contains("TestConnectionException: 'Password' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// A job per job detail a backup of the window names (backup and copy; the executing one left out): sizes and
        /// expiry from the backup, level from its type, policy and schedule from the policy of the VM's protection group
        /// (Silver from the second page), target from the original VM or the task name, a media operation per target
        /// (the copy's by its copy type), an error event for the failed sub-job with the code of the job's type; the
        /// latest completion date is the latest backup's modified time.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_completed_job_detail_of_the_vms_backups_with_policies_of_both_pages()
        {
            using (var run = new LegacyRun("BRIMEVIK"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "web01|web01|Gold|Gold: daily, kept 30 days|full|Full|1709287200000|1800000|5368709120|1711929600000|j-1",
                    "web01|web01's|Gold|Gold: daily, kept 30 days|full|Full|1709289200000|1600000|5368709120|1711929600000|j-2",
                    "db01|db01|Silver|Silver: weekly|incremental|Incremental|1709301600000|3600000|0||j-3",
                }, run.Query("SELECT clientname, targetname, policyname, schedulename, levelname, canonicallevel, startdate, jobduration, " +
                             "bytecount, expirationdate, groupsession FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "j-1|NFS-1|WRITE", "j-2|AZ-1|COPY", "j-3|NFS-1|WRITE" },
                    run.Query("SELECT jobkey, devicename, operation FROM mediaoperation ORDER BY jobkey"));
                Assert.Equal(new[] { "j-3|1|4096|HYC_0015|ERROR: Transfer - Target NFS-1 is full - Transfer failed. error type: INCREMENTAL_BACKUP" },
                    run.Query("SELECT jobkey, errorcount, errorset, proprietaryerrorcode, messagetext FROM backupevent WHERE errorcount > 0"));
                Assert.Equal(new[] { "web01|Gold|Ubuntu 22.04|VMWARE", "db01|Silver|Unknown|NUTANIX" },
                    run.Query("SELECT clientname, clientdescription, client_os, proprietary_client_type FROM client"));
                Assert.Equal(new[] { "serverversion|4.9.0", "latestcompletiondate|1709305200000" },
                    run.Query("SELECT name, value FROM misc WHERE name IN ('serverversion', 'latestcompletiondate')"));
            }
        }

        /// <summary>The backups are asked for with the run's window as finishTime filters: another window has none.</summary>
        [Fact]
        public void Backup_log_of_a_window_without_backups_is_empty()
        {
            using (var run = new LegacyRun("BRIMEVIK"))
            {
                Assert.True(Run(run, "-b", from: "2024-03-01T00:00:01Z") == 0, run.Output);
                Assert.Equal(new[] { "0" }, run.Query("SELECT COUNT(*) FROM backupjob"));
                Assert.Equal(new string[0], run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>A differential backup's job gets the canonical level Differential.</summary>
        [Fact]
        public void Backup_log_gives_a_differential_backup_the_canonical_level_differential()
        {
            using (var run = new LegacyRun("BRIMEVIK"))
            {
                Assert.True(Run(run, "-b", from: "2024-03-01T12:00:00Z") == 0, run.Output);
                Assert.Equal(new[] { "j-5|differential|Differential" }, run.Query("SELECT groupsession, levelname, canonicallevel FROM backupjob"));
            }
        }

        /// <summary>A pool and a volume per target: used bytes are total minus free (or what is known), type by target type, status 4 when active.</summary>
        [Fact]
        public void Media_inventory_holds_a_pool_and_a_volume_per_target()
        {
            using (var run = new LegacyRun("BRIMEVIK"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "NFS-1|6597069766656|10995116277760|Disk|NFS", "AZ-1|1099511627776||Azure Cloud|AZURE" },
                    run.Query("SELECT poolname, bytecount, capacity, canonicaltype, proprietarytype FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "NFS-1|127.0.0.1|4|1690000000000", "AZ-1|127.0.0.1|0|1695000000000" },
                    run.Query("SELECT volumename, mediaservername, status, creationdate FROM media_volume_inventory_record"));
            }
        }
    }
}
