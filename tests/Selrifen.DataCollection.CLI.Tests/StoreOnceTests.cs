using System.IO;
using System.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running StoreOnce (100) against HttpStub standing in for a gen3 appliance (TestData/StoreOnce:
    /// d2dservices with Basic auth) and a gen4 one (TestData/StoreOnceGen4: token login, REST JSON and XML). The server
    /// name is the appliance's address. Appliance times carry no zone: the plugin reads them in the server's time zone.
    /// </summary>
    public class StoreOnceTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private const string JobsQuery =
            "SELECT key, clientname, targetname, description, groupname, levelname, canonicallevel, startdate, jobduration, bytecount, " +
            "bytes_postdedup FROM backupjob ORDER BY startdate";

        private const string EventsQuery = "SELECT jobkey, errorcount, messagetext FROM backupevent ORDER BY eventdate, ordinal";

        private static int Run(LegacyRun run, string task, params (string, string)[] properties) =>
            run.Cli(task, "-s", "127.0.0.1:" + run.Port, "-e", "StoreOnce", "-from", From, "-to", To, "-properties", run.Properties(properties));

        private static int Run(LegacyRun run, string task, string password) =>
            Run(run, task, ("UserName", "admin"), ("Password", password));

        /// <summary>
        /// A gen3 appliance that refuses the Basic probe sends the plugin to the gen4 login, whose refusal is the
        /// failure shown; an empty password fails before any call.
        /// </summary>
        [Theory]
        [InlineData("StoreOnce", "Authentication failed")]
        [InlineData("StoreOnceGen4", "{\"error\":\"invalid_grant\",\"error_description\":\"Invalid user credentials\"}")]
        public void Test_connection_passes_with_good_credentials_and_fails_on_a_wrong_or_empty_password(string appliance, string failure)
        {
            using (var run = new LegacyRun(appliance))
            {
                Assert.True(Run(run, "-tc", "secret") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("TestConnectionException: " + failure, run.Output);

                Assert.Equal(1, Run(run, "-tc", ""));
                Assert.Contains("TestConnectionException: 'Password' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// Outbound copies of set 1 store 0 and inbound copies of set 2 store 1 (duplicate "storeCopyJob" keys in one
        /// answer); the running copy and the one that ended before the window are left out; only "Completed" is clean.
        /// </summary>
        [Fact]
        public void Gen3_backup_log_holds_the_finished_copy_jobs_of_the_window_in_both_directions()
        {
            using (var run = new LegacyRun("StoreOnce"))
            {
                Assert.True(Run(run, "-b", "secret") == 0, run.Output);
                string server = "127.0.0.1:" + run.Port;
                Assert.Equal(new[]
                {
                    $"101|{server}|StoreA(1)|db01-full|RMAN|Copy Source|Replication Read|1709258400000|600000|1073741824|104857600",
                    $"102|{server}|StoreA(1)|web01-incr|Veeam|Copy Source|Replication Read|1709269200000|90000|0|0",
                    $"201|{server}|StoreB(2)|fs01-full|DataProtector|Copy Destination|Replication Write|1709287200000|1200000|536870912|53687091",
                }, run.Query(JobsQuery));
                Assert.Equal(new[]
                {
                    "101|0|Copy to DRStore", "101|0|Copy Completed", "102|0|Copy to DRStore", "102|1|Copy Failed",
                    "201|0|Copy from RemoteStore", "201|0|Copy Completed",
                }, run.Query(EventsQuery));
                Assert.Equal(new[] { "3.18.2-1901.1" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "1709288400000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>
        /// Outbound stores 0 and 1, inbound store 0, read in UTC-5 (custom zone, bias 300): the pending copy is left out,
        /// and so is the copy ending 21:00 local, which is after the window in UTC.
        /// </summary>
        [Fact]
        public void Gen4_backup_log_holds_the_finished_copy_jobs_of_the_window_read_in_the_server_time_zone()
        {
            using (var run = new LegacyRun("StoreOnceGen4"))
            {
                Assert.True(Run(run, "-b", ("UserName", "admin"), ("Password", "secret"), ("TimeZoneName", "custom"), ("StandardBias", "300")) == 0,
                    run.Output);
                string server = "127.0.0.1:" + run.Port;
                Assert.Equal(new[]
                {
                    $"{server}|CatStore1|vm-web01|Veeam|Copy Source|Replication Read|1709280005000|1800000|2147483648|214748364",
                    $"{server}|CatStore2|db02-arch|RMAN|Copy Source|Replication Read|1709298000000|300000|1048576|524288",
                    $"{server}|CatStore1|fs02-full|NetWorker|Copy Destination|Replication Write|1709312400000|900000|805306368|80530636",
                }, run.Query(JobsQuery).Select(row => row.Substring(row.IndexOf('|') + 1)));
                Assert.Equal(new[] { "0|Copy to DRCat", "0|Copy Completed", "0|Copy to DRCat", "1|Copy Cancelled", "0|Copy from RemoteCat", "0|Copy Completed" },
                    run.Query(EventsQuery).Select(row => row.Substring(row.IndexOf('|') + 1)));
                Assert.Equal(new[] { "4.3.4-2212.3" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "1709313300000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>
        /// A volume per service set (cleanable = capacity - disk - free); an image per VTL library, NAS share and catalyst
        /// store, stores named with their service set.
        /// </summary>
        [Fact]
        public void Gen3_media_inventory_holds_the_service_sets_libraries_shares_and_stores()
        {
            using (var run = new LegacyRun("StoreOnce"))
            {
                Assert.True(Run(run, "-mi", "secret") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "Set1|1099511627776|10995116277760|6597069766656|1099511627776|4",
                    "Set2|549755813888|5497558138880|2199023255552|549755813888|4",
                }, run.Query("SELECT volumename, bytecount, capacity, bytecountprecompression, bytescleanable, status " +
                             "FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[]
                {
                    "VTL01|VTL01|21474836480|107374182400|12",
                    "NASShare01|NASShare01|10737418240|32212254720|340",
                    "StoreA(1)|StoreA|3221225472|32212254720|25",
                    "StoreB(1)|StoreB|1073741824|5368709120|7",
                    "StoreA(2)|StoreA|2147483648|4294967296|3",
                }, run.Query("SELECT clientname, mediagroupname, bytecount, bytecountprecompression, filecount FROM media_image_inventory_record"));
                Assert.Equal(5, run.Query("SELECT clientname FROM client").Count);
            }
        }

        /// <summary>One volume for the appliance from the dashboard; an image per XML member (a size that is no number stays empty).</summary>
        [Fact]
        public void Gen4_media_inventory_holds_the_appliance_libraries_and_stores()
        {
            using (var run = new LegacyRun("StoreOnceGen4"))
            {
                Assert.True(Run(run, "-mi", "secret") == 0, run.Output);
                Assert.Equal(new[] { "2199023255552|10995116277760|21990232555520|2199023255552|4" },
                    run.Query("SELECT bytecount, capacity, bytecountprecompression, bytescleanable, status FROM media_volume_inventory_record"));
                Assert.Equal(new[]
                {
                    "VTL-A|42949672960|214748364800|",
                    "VTL-B||1073741824|",
                    "CatStore1|107374182400|1073741824000|420",
                    "CatStore2|5368709120|21474836480|15",
                }, run.Query("SELECT clientname, bytecount, bytecountprecompression, filecount FROM media_image_inventory_record"));
            }
        }

        /// <summary>
        /// Capture mode writes the appliance's answers to a folder beside the snapshot and submits nothing; playback
        /// needs no credentials and keeps every finished copy, whatever the window.
        /// </summary>
        [Fact]
        public void Gen3_capture_then_playback_gives_the_finished_copy_jobs_without_the_window()
        {
            using (var run = new LegacyRun("StoreOnce"))
            {
                Assert.True(Run(run, "-b", ("UserName", "admin"), ("Password", "secret"), ("CaptureMode", "Capture")) == 0, run.Output);
                string snapshot = run.Snapshot();
                Assert.Empty(run.Query("SELECT key FROM backupjob"));
                string capture = Directory.GetDirectories(Path.GetDirectoryName(snapshot)).Single();
                File.Delete(snapshot);

                Assert.True(run.Cli("-b", "-s", "appliance1", "-e", "StoreOnce", "-from", "2024-04-01T00:00:00Z", "-to", "2024-04-02T00:00:00Z",
                    "-properties", run.Properties(("CaptureMode", "Playback"), ("PlaybackPath", capture))) == 0, run.Output);
                Assert.Equal(new[] { "101|appliance1|StoreA(1)", "102|appliance1|StoreA(1)", "104|appliance1|StoreA(1)", "201|appliance1|StoreB(2)" },
                    run.Query("SELECT key, clientname, targetname FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "3.18.2-1901.1" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }
    }
}
