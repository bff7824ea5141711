using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running JalveVo (080) against HttpStub standing in for the JalveVo API (TestData/JalveVo,
    /// Basic authentication admin / secret; the API address is the hidden property ApiUrl). Report dates without a
    /// zone are taken as they read; snapshot dates are milliseconds since 1970.
    /// </summary>
    public class JalveVoTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string password) =>
            run.Cli(task, "-s", "jalvevo", "-e", "JalveVo", "-from", From, "-to", To, "-properties",
                run.Properties(("UserName", "admin"), ("Password", password), ("ApiUrl", "https://127.0.0.1:" + run.Port)));

        [Fact]
        public void Test_connection_passes_with_good_credentials_and_fails_with_the_apis_message_on_a_wrong_password()
        {
            using (var run = new LegacyRun("JalveVo"))
            {
                Assert.True(Run(run, "-tc", "secret") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("TestConnectionException: Authorization has been denied for this request.", run.Output);
            }
        }

        /// <summary>
        /// Acme's history gives a job per backup of the window (fs01 on the appliance, db01 to the vault); db01's backup
        /// after the policy's last vault copy and fs01's backup before the window are left out; web01 has no policy, so
        /// its target is the policy name after " - ". db01's policy (2 errors, no vault copy for 30 days) adds a failed
        /// job, and the restore report a restore job. Globex's history record without a date skips Globex only.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_backups_of_the_window_a_job_per_failing_policy_and_the_restores()
        {
            using (var run = new LegacyRun("JalveVo"))
            {
                Assert.True(Run(run, "-b", "secret") == 0, run.Output);
                Assert.Contains("Customer Globex: The given key 'NormalizedBackupDate' was not present in the dictionary.", run.Output);
                Assert.Equal(new[]
                {
                    @"fs01|D:\Data|incremental|Incremental|Custom|Acme\Daily - D:\Data|1709258400000||1073741824|1200|Disk",
                    @"web01|C:|incremental|Incremental||Acme\System - C:|1709265600000||52428800|400|Disk",
                    @"db01|E:\SQL|continuous|Incremental|Daily|Acme\SQL - E:|1709272800000||262144000|3|Vault",
                    @"fs01||restore|Restore||Acme\Restore D:|1709294400000|45000|5242880||Disk",
                    @"db01|E:\SQL|continuous|Incremental|Daily|Acme\SQL - E:|1709323200000||||Vault",
                }, run.Query(
                    "SELECT clientname, targetname, levelname, canonicallevel, schedulename, groupname, startdate, jobduration, " +
                    "bytecount, filecount, proprietarytype FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    @"fs01D:\Data2024-03-01 02:00|0|SourceVault: vault-a",
                    @"fs01D:\Data2024-03-01 02:00|0|TargetVault: vault-b",
                    @"fs01D:\Data2024-03-01 02:00|0|Retention: 30 days",
                    @"fs01D:\Data2024-03-01 02:00|0|Request completed successfully.",
                    @"db01SQL - E:|2|There are 2 errors",
                }, run.Query("SELECT jobkey, errorcount, messagetext FROM backupevent WHERE jobkey LIKE 'fs01D%' OR errorcount > 0 ORDER BY jobkey DESC, ordinal"));
                Assert.Equal(new[] { "db01|Windows Server 2016|Bo Park Email: bo@acme.example", "fs01|Windows Server 2019|Ann Lee Email: ann@acme.example", "web01||" },
                    run.Query("SELECT clientname, client_os, contact FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "latestcompletiondate|1709272800000", "serverversion|8.10.1" },
                    run.Query("SELECT name, value FROM misc WHERE name IN ('serverversion', 'latestcompletiondate') ORDER BY name"));
            }
        }

        /// <summary>
        /// Two restores of fs01 in Acme's restore report (TestData/JalveVoRestores; the rest as TestData/JalveVo) are
        /// two restore jobs.
        /// </summary>
        [Fact]
        public void Backup_log_holds_every_restore_of_a_computer()
        {
            using (var run = new LegacyRun("JalveVoRestores"))
            {
                Assert.True(Run(run, "-b", "secret") == 0, run.Output);
                Assert.Equal(new[] { @"fs01|Acme\Restore D:|1709294400000|5242880", @"fs01|Acme\Restore E:|1709305200000|1048576" },
                    run.Query("SELECT clientname, groupname, startdate, bytecount FROM backupjob WHERE levelname = 'restore' ORDER BY startdate"));
            }
        }

        [Fact]
        public void Backup_log_with_an_empty_password_fails_before_calling_the_api()
        {
            using (var run = new LegacyRun("JalveVo"))
            {
                Assert.Equal(1, Run(run, "-b", ""));
                Assert.Contains("CollectBackupException: 'Password' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// Each appliance is a pool and a volume (megabytes to bytes, used = total - available); each customer policy an
        /// image of its client.
        /// </summary>
        [Fact]
        public void Media_inventory_holds_the_appliances_as_pools_and_volumes_and_the_policies_as_images()
        {
            using (var run = new LegacyRun("JalveVo"))
            {
                Assert.True(Run(run, "-mi", "secret") == 0, run.Output);
                Assert.Equal(new[] { "appliance-7|1610612736|2147483648|Disk" },
                    run.Query("SELECT poolname, bytecount, capacity, proprietarytype FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "appliance-7|appliance-7|1610612736|2147483648|4|jalvevo" },
                    run.Query("SELECT volumename, poolname, bytecount, capacity, status, mediaservername FROM media_volume_inventory_record"));
                Assert.Equal(new[] { @"db01|SQL - E:|262144000|524288000", @"fs01|Daily - D:\Data|1073741824|3221225472" },
                    run.Query("SELECT clientname, mediagroupname, bytecount, bytecountprecompression FROM media_image_inventory_record ORDER BY clientname"));
                Assert.Equal(new[] { "db01", "fs01" }, run.Query("SELECT clientname FROM client ORDER BY clientname"));
            }
        }
    }
}
