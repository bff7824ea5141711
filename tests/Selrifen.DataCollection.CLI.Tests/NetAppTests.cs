using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running NetApp (133 + 092) in its REST API mode against HttpStub standing in for the ONTAP
    /// REST API (TestData/NetApp, basic authentication). Times in TestData are UTC.
    /// </summary>
    public class NetAppTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string password = "secret", int? port = null) =>
            run.Cli(task, "-s", "127.0.0.1:" + (port ?? run.Port), "-e", "NetApp", "-from", From, "-to", To, "-properties", run.Properties(
                ("DataCollectionSourceType", "RestAPI"), ("RestApiUsername", "admin"), ("RestApiPassword", password), ("AccessMethod", "HTTPS")));

        [Fact]
        public void Test_connection_reads_the_cluster_software_and_fails_on_a_wrong_password_or_a_closed_port()
        {
            using (var run = new LegacyRun("NetApp"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("testconnection of NetApp", run.Output);

                Assert.Equal(1, Run(run, "-tc", password: "wrong"));
                Assert.Contains("TestConnectionException: HTTP status code: Unauthorized (401).", run.Output);

                Assert.Equal(1, Run(run, "-tc", port: LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: ", run.Output);
            }
        }

        /// <summary>
        /// Each finished snapmirror transfer is a job from its end time less its duration (a transfer without a
        /// duration, or of none, is left out); an async policy is incremental, any other type full; a policy
        /// retention gives the expiration; a transfer error is an event. Each volume snapshot is a full job of no
        /// duration with its volume's policy schedule.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_snapmirror_transfers_and_the_volume_snapshots()
        {
            using (var run = new LegacyRun("NetApp"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "t-21|svm-src|svm-vault|XDPDefault|daily|vault|Full|1709258400000|600000|2147483648|1711850400000",
                    "snap-1_vol-1|svm-src|vol_app|default|hourly|Full|Full|1709283900000|0|52428800|1709370300000",
                    "t-11|svm-src|svm-dst|MirrorAllSnapshots|hourly|async|Incremental|1709287200000|300000|1073741824|253402300799999",
                    "snap-2_vol-1|svm-src|vol_app|default|hourly|Full|Full|1709287500000|0|10485760|",
                    "t-12|svm-src|svm-dst|MirrorAllSnapshots|hourly|async|Incremental|1709290800000|90000|0|253402300799999",
                }, run.Query("SELECT key, clientname, targetname, policyname, schedulename, levelname, canonicallevel, startdate, " +
                             "jobduration, bytecount, expirationdate FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "t-12|1|128|13303812|Transfer aborted: destination volume is offline" },
                    run.Query("SELECT jobkey, errorcount, errorset, proprietaryerrorcode, messagetext FROM backupevent"));
                Assert.Equal(new[] { "9.13.1" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_disks_aggregates_and_snapshots()
        {
            using (var run = new LegacyRun("NetApp"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "1.0.0|cluster1-01|cluster1|ssd", "1.0.1|cluster1-02|cluster1|ssd" },
                    run.Query("SELECT devicename, libraryname, mediaservername, typename FROM media_device_inventory_record ORDER BY devicename"));
                Assert.Equal(new[] { "aggr1|549755813888|2199023255552|Disk", "aggr2|0|1099511627776|Disk" },
                    run.Query("SELECT poolname, bytecount, capacity, canonicaltype FROM media_pool_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { "svm-src|aggr1|52428800", "svm-src|aggr1|10485760" },
                    run.Query("SELECT clientname, poolname, bytecount FROM media_image_inventory_record ORDER BY bytecount DESC"));
                Assert.Equal(new[] { "svm-src" }, run.Query("SELECT clientname FROM client"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_volumes_with_their_aggregates()
        {
            using (var run = new LegacyRun("NetApp"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "aggr1/vol_app|aggr1|32212254720|107374182400", "aggr2/vol_app_dr|aggr2|0|107374182400" },
                    run.Query("SELECT volumename, poolname, bytecount, capacity FROM media_volume_inventory_record ORDER BY volumename"));
            }
        }

        /// <summary>
        /// A clustered filer's logs (downloaded over SPI, and the output of the SSH commands) can't be had here: the job
        /// plays back a capture of them (TestData/NetAppPlayback), put where playback reads it, the snapshot's folder.
        /// Each Start..End operation of the 9.x log is a job named after its snapmirror_show.out relationship (an
        /// unhealthy one adds an error event, a Failure its message); each snapshot_show.out snapshot is a job.
        /// </summary>
        [Fact]
        public void Backup_log_of_a_clustered_filer_plays_back_its_captured_logs()
        {
            using (var run = new LegacyRun("NetApp"))
            {
                string[] args = { "-b", "-s", "cluster1", "-e", "netapp", "-from", From, "-to", To, "-properties", run.Properties(("CaptureMode", "Playback")) };
                Assert.Equal(1, run.Cli(args));
                Assert.Contains("CheckCaptureFile failure", run.Output);

                string folder = Path.GetDirectoryName(run.Snapshot());
                File.Delete(run.Snapshot());
                string capture = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "NetAppPlayback");
                File.Copy(Path.Combine(capture, "netapp.zip"), Path.Combine(folder, "netapp.zip"));
                File.Copy(Path.Combine(capture, "capture.db"), Path.Combine(folder, "capture.db"));
                Assert.True(run.Cli(args) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "svm-src|vol_app|Unknown|hourly|snapshot-copy|Full|1709283900000|0|98304|1709370300000",
                    "svm-src|vol_app|MirrorAllSnapshots|hourly|XDP|Other|1709287200000|300000|1048576|",
                    "svm-src|vol_db|XDPDefault|daily|vault|Full|1709290800000|120000|0|",
                }, run.Query("SELECT clientname, targetname, policyname, schedulename, levelname, canonicallevel, startdate, jobduration, " +
                             "bytecount, expirationdate FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "op-2|1|Unhealthy reason: Transfer failed.", "op-2|1|Transfer failed: destination is offline" },
                    run.Query("SELECT jobkey, errorcount, messagetext FROM backupevent WHERE errorcount > 0 ORDER BY ordinal"));
                Assert.Equal(new[] { "9.11.1|1709290920000" },
                    run.Query("SELECT (SELECT value FROM misc WHERE name = 'serverversion'), (SELECT value FROM misc WHERE name = 'latestcompletiondate')"));
            }
        }
    }
}
