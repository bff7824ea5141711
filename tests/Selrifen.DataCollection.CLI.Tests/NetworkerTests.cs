using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running NetWorker (099) in its REST API mode (NetWorkerVersion "Rest API") against HttpStub
    /// standing in for the NetWorker REST API v3 (TestData/Networker, basic authentication). Times in TestData are
    /// UTC.
    /// </summary>
    public class NetworkerTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string password = "secret", int? port = null) =>
            run.Cli(task, "-s", "127.0.0.1", "-e", "NetWorker", "-from", From, "-to", To, "-properties", run.Properties(
                ("NetWorkerVersion", "Rest API"), ("ApiUsername", "admin"), ("ApiPassword", password),
                ("ApiWebUIPort", (port ?? run.Port).ToString()), ("PlaybackCapture", "false")));

        [Fact]
        public void Test_connection_reads_the_pools_and_fails_on_a_wrong_password_or_a_closed_port()
        {
            using (var run = new LegacyRun("Networker"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("NetWorker: REST API answered with 2 pools.", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: "wrong"));
                Assert.Contains("TestConnectionException: Could not connect to the NetWorker server: The HTTP status code of the response was not expected. URL: pools. Response (401)", run.Output);

                Assert.Equal(1, Run(run, "-tc", port: LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: Could not connect to the NetWorker server:", run.Output);
            }
        }

        /// <summary>
        /// Save jobs that ended in the window become backup jobs (the workflow job does not): level, group, policy,
        /// action and retention are read from the save command, the media type from the pool. The job still active
        /// in the window is cached as incomplete and, finished when it is looked up again, is collected by the recheck.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_finished_save_jobs_and_the_rechecked_unfinished_one()
        {
            using (var run = new LegacyRun("Networker"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Contains("RecheckUnfinishedTargetItemsStrategy we still have 0 incomplete jobs on Networker.", run.Output);
                Assert.Equal(new[]
                {
                    "job-101|fs01.example.com|/data|incr|Incremental|Data Domain|Filesystems|Gold|backup|1709287260000|1200000|1048576000|120|1711879260000",
                    "job-102|db01.example.com|/var/lib/db|full|Full|Data Domain|Filesystems|Gold|backup|1709287500000|300000|0|0|1711879500000",
                    "job-103|fs01.example.com|/home|incr|Incremental|Data Domain|Filesystems|Gold|backup|1709287920000|1800000|512000000|30|1711879920000",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, canonicaltype, groupname, policyname, schedulename, " +
                             "startdate, jobduration, bytecount, filecount, expirationdate FROM backupjob ORDER BY key"));
                Assert.Equal(new[]
                {
                    "job-102|0|0|Job Indications: save: unable to read /var/lib/db: Permission denied",
                    "job-102|1|16384|Job failed with exit code: 1 and completion status: Failed",
                }, run.Query("SELECT jobkey, errorcount, errorset, messagetext FROM backupevent WHERE jobkey = 'job-102' ORDER BY ordinal"));
            }
        }

        [Fact]
        public void Policy_holds_the_protection_policies_with_a_schedule_per_action_activity_and_their_group_clients()
        {
            using (var run = new LegacyRun("Networker"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "Gold|Gold protection|Backup|1" }, run.Query("SELECT policy_name, policy_description, policy_type, enabled FROM policy_info"));
                Assert.Equal(new[] { "Filesystems:backup:full", "Filesystems:backup:incr" },
                    run.Query("SELECT schedule_name FROM policy_schedule ORDER BY schedule_name"));
                Assert.Equal(new[] { "db01.example.com|/var/lib/db", "fs01.example.com|/data, /home" },
                    run.Query("SELECT c.client_name, t.target_name FROM policy_client c JOIN policy_target t ON t.client_id = c.client_id ORDER BY c.client_name"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_pools_volumes_and_devices()
        {
            using (var run = new LegacyRun("Networker"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "DataDomain|250000000000|Data Domain", "Default|800000000|adv_file" },
                    run.Query("SELECT poolname, bytecount, canonicaltype FROM media_pool_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { "dd01.example.com.001|DataDomain|dd01|1709289000000", "default.001|Default|nw01|1708425000000" },
                    run.Query("SELECT volumename, poolname, libraryname, allocationdate FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[] { "rd=nw01:dd01_dev1|Data Domain" }, run.Query("SELECT devicename, typename FROM media_device_inventory_record"));
            }
        }
    }

    /// <summary>
    /// The legacy start running NetWorker (099) in its classic modes: "9.x GST Database" reads the backup log from the
    /// NMC GST database (PostgreSQL, a database of the test's own loaded from TestData/NetworkerGst/gst.sql), and
    /// "9.x Savegroup Log" reads the server configuration and protection policies through nsradmin/nsrpolicy,
    /// played back from the .out files of TestData/NetworkerGst (PlaybackCapture, PlaybackPath).
    /// </summary>
    public class NetworkerGstTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z", Server = "nw01.example.com";

        private static int Run(LocalRun run, string task, string version, string playback, PostgresDatabase db, string password = PostgresDatabase.Password) =>
            run.Cli(task, "-s", Server, "-e", "networker", "-from", From, "-to", To, "-properties", run.Properties(
                ("NetWorkerVersion", version), ("PlaybackCapture", "true"), ("PlaybackPath", playback),
                ("GSTDatabaseServer", "127.0.0.1"), ("GSTDatabaseName", db.Name), ("GSTDatabaseUserName", PostgresDatabase.User),
                ("GSTDatabaseUserPassword", password), ("GSTSelectServer", Server)));

        /// <summary>A playback folder of the test's own holding the nsradmin/nsrpolicy outputs (the plugin writes beside them).</summary>
        private static string Playback()
        {
            string folder = Path.Combine(Path.GetTempPath(), "networker-playback-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "NetworkerGst"), "*.out"))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            return folder;
        }

        private static string Script => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "NetworkerGst", "gst.sql");

        [Fact]
        public void Test_connection_opens_the_GST_database_or_reads_the_server_config_and_fails_on_a_wrong_password()
        {
            string playback = Playback();
            try
            {
                using (var db = new PostgresDatabase("lgto_gst", Script))
                using (var run = new LocalRun())
                {
                    Assert.True(Run(run, "-tc", "9.x GST Database", playback, db) == 0, run.Output);

                    Assert.Equal(1, Run(run, "-tc", "9.x GST Database", playback, db, "wrong"));
                    Assert.Contains("TestConnectionException: Could not connect to the NetWorker server: 28P01: password authentication failed", run.Output);

                    Assert.True(Run(run, "-tc", "9.x Savegroup Log", playback, db) == 0, run.Output);
                }
            }
            finally { Directory.Delete(playback, true); }
        }

        /// <summary>
        /// Save sets of the window's workflow actions, manual saves and recover jobs become backup jobs; the action of
        /// Feb 27 lies before the window. Errors of the failed save set count on its job.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_action_save_sets_manual_saves_and_recovers_of_the_GST_database()
        {
            string playback = Playback();
            try
            {
                using (var db = new PostgresDatabase("lgto_gst", Script))
                using (var run = new LocalRun())
                {
                    Assert.True(Run(run, "-b", "9.x GST Database", playback, db) == 0, run.Output);
                    Assert.Equal(new[]
                    {
                        "00001|fs01.example.com|/data|Incr|Incremental|Data Domain|Filesystems|Gold|backup|1709287200000|1800000|1048576000|120|0",
                        "00002|db01.example.com|/var/lib/db|Full|Full|Data Domain|Filesystems|Gold|backup|1709287200000|1800000|0|0|2",
                        "00003|fs01.example.com|/etc|Manual|Manual|Disk|[manual_group]|[manual_policy]|[manual_action]|1709301600000|120000|10485760|40|0",
                        "00004|fs01.example.com|/data/report.txt|Restore|Restore|Disk|[restore_group]|[restore_policy]|[restore_action]|1709308800000|300000|4096|1|0",
                    }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, canonicaltype, groupname, policyname, schedulename, " +
                                 "startdate, jobduration, bytecount, filecount, errorcount FROM backupjob ORDER BY key"));
                }
            }
            finally { Directory.Delete(playback, true); }
        }

        /// <summary>The GST columns may be null: a recover job without a status and a manual save without a size are still jobs.</summary>
        [Fact]
        public void Backup_log_keeps_the_GST_rows_with_no_status_or_no_save_set_size()
        {
            string playback = Playback();
            string script = Path.Combine(playback, "gst-nulls.sql");
            File.WriteAllText(script, File.ReadAllText(Script) +
                "UPDATE gst_recover_job SET status = NULL;\nUPDATE gst_manual_saveset SET save_set_size = NULL;\n");
            try
            {
                using (var db = new PostgresDatabase("lgto_gst", script))
                using (var run = new LocalRun())
                {
                    Assert.True(Run(run, "-b", "9.x GST Database", playback, db) == 0, run.Output);
                    Assert.Equal(new[] { "00003|fs01.example.com|/etc", "00004|fs01.example.com|/data/report.txt" },
                        run.Query("SELECT key, clientname, targetname FROM backupjob WHERE key IN ('00003', '00004') ORDER BY key"));
                }
            }
            finally { Directory.Delete(playback, true); }
        }

        [Fact]
        public void Media_inventory_holds_the_protection_policy_its_action_schedule_and_clients_read_through_nsrpolicy()
        {
            string playback = Playback();
            try
            {
                using (var db = new PostgresDatabase("lgto_gst", Script))
                using (var run = new LocalRun())
                {
                    Assert.True(Run(run, "-mi", "9.x Savegroup Log", playback, db) == 0, run.Output);
                    Assert.Contains("Reporting 1 policies, 1 schedules and 2 policy clients", run.Output);
                    Assert.Equal(new[] { "Gold|Gold protection|backup|1" }, run.Query("SELECT policy_name, policy_description, policy_type, enabled FROM policy_info"));
                    Assert.Equal(new[] { "Filesystems:backup|Nightly file system backup" }, run.Query("SELECT schedule_name, description FROM policy_schedule"));
                    Assert.Equal(new[] { "db01.example.com", "fs01.example.com" }, run.Query("SELECT client_name FROM policy_client ORDER BY client_name"));
                }
            }
            finally { Directory.Delete(playback, true); }
        }

        /// <summary>A file that can't be opened for lack of permission is a file permission error, not the bare "Permission denied" one.</summary>
        [Fact]
        public void A_file_that_cannot_be_opened_for_lack_of_permission_is_a_file_permission_error()
        {
            Networker.ErrorParser.ParseError(null, "save: cannot open /var/lib/db/data.db: Permission denied", out long count, out long set, out string code);
            Assert.Equal("NSR_E109|1|64", code + "|" + count + "|" + set);
        }

        /// <summary>A NOTES save set line gives the job the size it reports.</summary>
        [Fact]
        public void A_notes_save_set_line_gives_the_job_its_size()
        {
            var job = new Selrifen.ManagedAPI.BackupJob { Key = "00001", ByteCount = -1 };
            var parser = new Networker.SaveSetParser();
            parser.Parse(parser.GetMessages(job, "notes01: NOTES:mail/ nsrnotesv: Files: 12 Skipped: 0 Size: 2 MB"));
            Assert.Equal(2097152, job.ByteCount);
        }

        /// <summary>A policy whose nsrpolicy display gives no output is passed over; the policies after it are read.</summary>
        [Fact]
        public void Media_inventory_passes_over_a_policy_whose_display_gives_no_output()
        {
            string playback = Playback();
            File.WriteAllText(Path.Combine(playback, "NsrPolicies.out"), "Bronze\nGold\n");
            File.WriteAllText(Path.Combine(playback, "NsrPolicy_Bronze.out"), "");
            try
            {
                using (var db = new PostgresDatabase("lgto_gst", Script))
                using (var run = new LocalRun())
                {
                    Assert.True(Run(run, "-mi", "9.x Savegroup Log", playback, db) == 0, run.Output);
                    Assert.Equal(new[] { "Gold|Gold protection|backup|1" }, run.Query("SELECT policy_name, policy_description, policy_type, enabled FROM policy_info"));
                }
            }
            finally { Directory.Delete(playback, true); }
        }
    }
}
