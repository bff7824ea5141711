using System.Collections.Generic;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Cohesity (111) against HttpStub standing in for a cluster's REST API
    /// (TestData/Cohesity): bearer login or API key, v1 public and internal lists, v2 protection groups and run details.
    /// Times in TestData are UTC microseconds; snapshot dates are milliseconds since 1970.
    /// </summary>
    public class CohesityTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, params (string, string)[] properties)
        {
            var all = new List<(string, string)> { ("ApiHostName", "127.0.0.1:" + run.Port) };
            all.AddRange(properties.Length > 0 ? properties : new[] { ("UserName", "admin"), ("Password", "secret"), ("Domain", "LOCAL") });
            return run.Cli(task, "-s", "cohesity-01", "-e", "Cohesity", "-from", From, "-to", To, "-properties", run.Properties(all.ToArray()));
        }

        [Fact]
        public void Test_connection_passes_with_a_login_or_an_api_key_and_fails_on_a_wrong_password()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.True(Run(run, "-tc", ("Authentication", "ApiKey"), ("ApiKey", "coh-key-1")) == 0, run.Output);

                Assert.Equal(1, Run(run, "-tc", ("UserName", "admin"), ("Password", "wrong"), ("Domain", "LOCAL")));
                Assert.Contains("TestConnectionException: Invalid username or password.", run.Output);
            }
        }

        /// <summary>
        /// A job per finished source (the running run left out), per SQL database (backupjobruns) and per replication or
        /// archive copy (the local copy never); a restore task as a Restore job. Levels from the run type; a run
        /// replicated in from a remote cluster is a replication write; expiration from the policy's days to keep.
        /// Messages classified by the plugin's table (a quiesce warning and a failure as group errors, a timeout as a
        /// timeout error). The v2 run details of the Physical Job name its drives as target and add its log lines.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_finished_sources_databases_copies_and_restores_of_the_window()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "5001_1|vm-app01|vm-web01|Incremental|Gold|1709258400000|1800000|1073741824|1710469800000",
                    "5001|vm-web01|vm-web01|Incremental|Gold|1709258460000|1140000|2147483648|1710469200000",
                    "7001|vm-web01|cohesity-dr|Replication Read|Gold|1709260500000|900000|805306368|1710469800000",
                    "7002|vm-web01|vm-web01|Incremental|Gold|1709262000000|600000|1024|1717210800000",
                    "5002|files01|files01|Full|Silver|1709265600000||0|",
                    "5003|vm-dr01|vm-dr01|Replication Write|Gold|1709269500000|900000|1048576|1710480000000",
                    "5005|sql01|sql01|Transaction Log|Gold|1709272800000|900000|104857600|1710483300000",
                    "5005_SalesDB|sql01|sql01|Transaction Log|Gold|1709272860000|240000|52428800|1710482700000",
                    "5005_HRDB|sql01|sql01|Transaction Log|Gold|1709273100000|300000|20971520|1710483000000",
                    "9101|vm-web01|vm-web01|Restore|Gold|1709276400000|900000|-1|",
                    "5006|phys01|C:, D:|Incremental|Silver|1709280000000|1800000|3221225472|",
                }, run.Query("SELECT key, clientname, targetname, canonicallevel, policyname, startdate, jobduration, bytecount, expirationdate " +
                             "FROM backupjob ORDER BY startdate, key"));
                Assert.Equal(new[]
                {
                    "5001|0|Job completed successfully.",
                    "5001_1|1|Unable to quiesce VM for app-consistent job; a crash-consistent snapshot was taken",
                    "5002|1|Failed to initialize the task state: agent on files01 is not reachable",
                    "5003|0|Job completed successfully.",
                    "5005|0|Job completed successfully.",
                    "5005_HRDB|1|Insufficient permissions in the host operating system to read HRDB_log.ldf",
                    "5005_SalesDB|0|Job completed successfully.",
                    "5006|0|Discovered local drive(s): C:\\, D:\\",
                    "5006|0|Backed up 1200 files from volume D:",
                    "7001|0|Job completed successfully.",
                    "7002|1|Timeout while communicating with the server",
                    "9101|0|Job completed successfully.",
                }, run.Query("SELECT jobkey, ifnull(errorcount, 0), messagetext FROM backupevent ORDER BY jobkey, ordinal"));
                Assert.Equal(new[] { "5001_1|256", "5002|256", "5005_HRDB|64", "7002|8192" },
                    run.Query("SELECT jobkey, errorset FROM backupevent WHERE errorcount = 1 ORDER BY jobkey"));
                // Only sources with a job in the window; the cluster's name as contact.
                Assert.Equal(new[]
                {
                    "vm-web01|VMware|Virtual Machine|cohesity-01", "vm-app01|VMware|Virtual Machine|cohesity-01",
                    "phys01|Windows|Physical Machine|cohesity-01", "files01|Linux|Physical Machine|cohesity-01", "sql01|SQL|Database|cohesity-01",
                }, run.Query("SELECT clientname, client_os, canonical_client_type, contact FROM client"));
                Assert.Equal(new[] { "vm-web01|4201-aaaa", "vm-app01|4201-bbbb", "vm-dr01|4201-dddd" }, run.Query("SELECT vm_name, uuid FROM vmachine"));
                Assert.Equal(new[] { "6.6.0d" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>A read that failed on a missing file, "File::Initialize() failed ...", is a group error by the plugin's table.</summary>
        [Fact]
        public void Backup_log_gives_a_read_of_a_missing_file_the_group_error_set()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(run.Cli("-b", "-s", "cohesity-01", "-e", "Cohesity", "-from", "2024-03-10T00:00:00Z", "-to", "2024-03-11T00:00:00Z",
                    "-properties", run.Properties(("ApiHostName", "127.0.0.1:" + run.Port), ("UserName", "admin"), ("Password", "secret"), ("Domain", "LOCAL"))) == 0, run.Output);
                Assert.Equal(new[] { "5007|256" }, run.Query("SELECT jobkey, errorset FROM backupevent WHERE errorcount = 1"));
            }
        }

        /// <summary>A VM "([item: ..., type: ...]) is using version ... which is not supported" is a group error by the plugin's table.</summary>
        [Fact]
        public void Backup_log_gives_a_vm_of_an_unsupported_version_the_group_error_set()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(run.Cli("-b", "-s", "cohesity-01", "-e", "Cohesity", "-from", "2024-03-12T00:00:00Z", "-to", "2024-03-13T00:00:00Z",
                    "-properties", run.Properties(("ApiHostName", "127.0.0.1:" + run.Port), ("UserName", "admin"), ("Password", "secret"), ("Domain", "LOCAL"))) == 0, run.Output);
                Assert.Equal(new[] { "5008|256" }, run.Query("SELECT jobkey, errorset FROM backupevent WHERE errorcount = 1"));
            }
        }

        [Fact]
        public void Backup_log_leaves_out_runs_replicated_in_from_a_remote_cluster_when_told_not_to_report_them()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(Run(run, "-b", ("UserName", "admin"), ("Password", "secret"), ("Domain", "LOCAL"), ("EnableV2RunDetails", "No"),
                    ("ReportReplicationDestinationJobs", "No")) == 0, run.Output);
                Assert.Empty(run.Query("SELECT key FROM backupjob WHERE canonicallevel = 'Replication Write'"));
                // Without v2 details every source of a run is named after its first source and gets no detail lines.
                Assert.Equal(new[] { "5006|phys01|" }, run.Query("SELECT b.key, b.targetname, e.messagetext FROM backupjob b " +
                                                                 "LEFT JOIN backupevent e ON e.jobkey = b.key WHERE b.key = '5006'"));
            }
        }

        /// <summary>With tenants, jobs, sources and runs are read for each tenant, acting for it (TestData/CohesityTenants).</summary>
        [Fact]
        public void Backup_log_of_a_multi_tenant_cluster_holds_the_runs_of_every_tenant()
        {
            using (var run = new LegacyRun("CohesityTenants"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[] { "6001|acme-vm01|Gold|Acme VMs", "7001|globex-fs01|Silver|Globex Files" },
                    run.Query("SELECT key, clientname, policyname, groupname FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "acme-vm01|VMware", "globex-fs01|Linux" }, run.Query("SELECT clientname, client_os FROM client ORDER BY clientname"));
            }
        }

        /// <summary>Every run, copy and restore task with its status mapped: kSuccess SuccessIP, kFailure FailedIP, kRunning Running.</summary>
        [Fact]
        public void In_progress_jobs_hold_every_run_copy_and_restore_with_its_mapped_status()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(Run(run, "-ip") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "5001|vm-web01|SuccessIP", "5001_1|vm-app01|Unknown", "5002|files01|FailedIP", "5003|vm-dr01|SuccessIP", "5004|vm-web01|Running",
                    "5005|sql01|SuccessIP", "5006|phys01|SuccessIP", "7001|vm-web01|", "7002|vm-web01|FailedIP", "9101|vm-web01|SuccessIP", "9102|files01|Running",
                }, run.Query("SELECT key, clientname, status FROM backupjob_inprogress ORDER BY key"));
            }
        }

        /// <summary>The cluster as pool, its first partition as volume (status 4: partly used), a view box per image.</summary>
        [Fact]
        public void Media_inventory_holds_the_cluster_its_partition_and_the_view_boxes()
        {
            using (var run = new LegacyRun("Cohesity"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "cohesity-01|21990232555520|109951162777600" },
                    run.Query("SELECT poolname, bytecount, capacity FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "P1|cohesity-01|21990232555520|109951162777600|4" },
                    run.Query("SELECT volumename, poolname, bytecount, capacity, status FROM media_volume_inventory_record"));
                Assert.Equal(new[] { "DefaultStorageDomain|17592186044416|cohesity-01", "ArchiveDomain|4398046511104|cohesity-01" },
                    run.Query("SELECT clientname, bytecount, poolname FROM media_image_inventory_record"));
                Assert.Equal(new[] { "DefaultStorageDomain|_subpool_", "ArchiveDomain|_subpool_" }, run.Query("SELECT clientname, tag FROM client"));
            }
        }
    }
}
