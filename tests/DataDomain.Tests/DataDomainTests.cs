using System.IO;
using Xunit;

namespace DataDomain.Tests
{
    /// <summary>
    /// The DataDomain plugin (153 + 053) run by the legacy collection start: test connection over REST and SSH, backup
    /// log (replication histories) and media inventory (space, MTrees, compression) over SSH through DataDomainPlink.exe,
    /// the LordeTo service and plink against the appliance stand-in, and the plugin's own playback of saved CLI output.
    /// Device times are GMT (the default time zone); snapshot dates are milliseconds since 1970 (UTC).
    /// </summary>
    public class DataDomainTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static readonly (string, string)[] Ssh = { ("Username", "ddcli"), ("Password", "ddcli-pw") };

        private static int TestConnection(ApplianceRun run, params (string, string)[] properties) =>
            run.Cli("-tc", "-s", "127.0.0.1", "-e", "datadomain", "-properties", run.Properties(properties));

        [Fact]
        public void Test_connection_passes_over_REST_and_SSH_and_fails_on_a_wrong_password_or_a_stopped_LordeTo_service()
        {
            using (var run = new ApplianceRun())
            {
                run.StartRest();
                run.StartAppliance();
                run.StartLordeTo();
                (string, string)[] Rest(string password) => new[] { ("REST_Username", "sysadmin"), ("REST_Password", password),
                    ("ApiUrlPort", run.RestPort.ToString()), ("ApiMaxRetry", "1"), ("ApiRetryTimeOutSeconds", "0") };

                Assert.True(TestConnection(run, Concat(Rest("secret"), Ssh)) == 0, run.Output);
                Assert.Contains("Test connection successful!", run.Output);

                Assert.Equal(1, TestConnection(run, Concat(Rest("wrong"), Ssh)));
                Assert.Contains("TestConnectionException: REST Error: The given client credentials were not valid.", run.Output);

                Assert.Equal(1, TestConnection(run, ("Username", "ddcli"), ("Password", "wrong")));
                Assert.Contains("TestConnectionException: . SSH Error: Unable to connect to Data Domain server for unknown reasons. Please run CacheKey.bat", run.Output);

                run.StopLordeTo();
                Assert.Equal(1, TestConnection(run, Ssh));
                Assert.Contains("TestConnectionException: . SSH Error: Unable to connect to Data Domain server", run.Output);
            }
        }

        [Theory]
        [InlineData(null, null, "Please fill in the credentials for at least one Connection Method: SSH or REST API.")]
        [InlineData("Username", "ddcli", "Password (SSH) server property is empty.")]
        [InlineData("REST_Password", "secret", "User Name (REST API) server property is empty.")]
        public void Test_connection_without_a_whole_pair_of_credentials_fails_before_connecting(string id, string value, string message)
        {
            using (var run = new ApplianceRun())
            {
                Assert.Equal(1, id == null ? TestConnection(run) : TestConnection(run, (id, value)));
                Assert.Contains("TestConnectionException: " + message, run.Output);
            }
        }

        [Fact]
        public void Backup_log_holds_the_MTree_and_file_replications_of_the_window()
        {
            using (var run = new ApplianceRun())
            {
                run.StartAppliance();
                run.StartLordeTo();
                int exit = run.Cli("-b", "-s", "127.0.0.1", "-e", "datadomain", "-from", From, "-to", To, "-properties", run.Properties(Ssh));
                Assert.True(exit == 0, run.Output);

                // Read side when the source host is this server, write side otherwise; the MTree row with no post-comp
                // figure is a failed replication, dated by its own time, with no bytes.
                Assert.Equal(new[]
                {
                    "127.0.0.1|/data/col1/backup|Mtree Replication Source|Replication Read|1709271900000|1073741824|268435456|0|0|",
                    "127.0.0.1|/data/col1/boost/db01/full_001|File Replication Source|Replication Read|1709277300000|209715200|52428800|0|0|1",
                    "127.0.0.1|/data/col1/offsite|Mtree Replication Destination|Replication Write|1709281800000|2147483648|1073741824|0|0|",
                    "127.0.0.1|/data/col1/backup|Mtree Replication Source|Replication Read|1709316000000|0||1|4096|",
                    "127.0.0.1|/data/col1/boost/db02/log_007|File Replication Destination|Replication Write|1709325600000|8388608||1|1024|1",
                }, run.Query("backup", "SELECT clientname, targetname, levelname, canonicallevel, startdate, bytecount, bytes_postdedup, " +
                    "errorcount, errorset, filecount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "1|4096|1709316000000|replication failed" },
                    run.Query("backup", "SELECT errorcount, errorset, eventdate, messagetext FROM backupevent"));
                Assert.Equal(new[] { "latestcompletiondate|1709325600000", "serverplatform|DD6900", "serverversion|7.4.0.5-671629" },
                    run.Query("backup", "SELECT name, value FROM misc WHERE name IN ('serverversion', 'serverplatform', 'latestcompletiondate') ORDER BY name"));
            }
        }

        [Fact]
        public void Backup_log_playback_keeps_two_file_replications_that_complete_in_the_same_second()
        {
            using (var run = new ApplianceRun())
            {
                string saved = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TestData", "playback", "backup");
                int exit = run.Cli("-b", "-s", "dd01", "-e", "datadomain", "-from", From, "-to", To, "-properties", run.Properties(
                    ("PlaybackCapture", "true"), ("PlaybackPath", saved)));
                Assert.True(exit == 0, run.Output);

                Assert.Equal(new[] { "/data/col1/boost/db01/full_001|209715200", "/data/col1/boost/db01/log_002|8388608" },
                    run.Query("backup", "SELECT targetname, bytecount FROM backupjob ORDER BY targetname"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_data_volume_and_one_record_per_MTree()
        {
            using (var run = new ApplianceRun())
            {
                run.StartAppliance();
                run.StartLordeTo();
                int exit = run.Cli("-mi", "-s", "127.0.0.1", "-e", "datadomain", "-properties", run.Properties(Ssh));
                Assert.True(exit == 0, run.Output);

                // GiB figures of "filesys show space" in bytes; a used share above 0% marks the volume full (1).
                Assert.Equal(new[] { "/data|127.0.0.1|10995116277760|4398046511104|13421772800|17592186044416|1" },
                    run.Query("mediainventory", "SELECT volumename, mediaservername, capacity, bytecount, bytescleanable, " +
                        "bytecountprecompression, status FROM media_volume_inventory_record"));
                // One server-owned record per MTree from its compression summary; an MTree with no files has no figures.
                Assert.Equal(new[]
                {
                    "/data/col1/backup|127.0.0.1|1250|3309272301568|4398046511104|13194139533312|10737418240",
                    "/data/col1/backup-repl|127.0.0.1|||||",
                }, run.Query("mediainventory", "SELECT mediagroupname, clientname, filecount, bytecount, bytecountdedup, " +
                    "bytecountprecompression, bytecountmetadata FROM media_image_inventory_record ORDER BY mediagroupname"));
            }
        }

        [Fact]
        public void Media_inventory_playback_with_file_data_groups_files_by_client_and_gives_unmatched_MTrees_to_the_server()
        {
            using (var run = new ApplianceRun())
            {
                string saved = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TestData", "playback", "media");
                int exit = run.Cli("-mi", "-s", "dd01", "-e", "datadomain", "-properties", run.Properties(("PlaybackCapture", "true"),
                    ("PlaybackPath", saved), ("GetFileDataInMtree", "true"), ("IncludeFileSystemData", "true")));
                Assert.True(exit == 0, run.Output);

                // 0% used: the volume is in use (4), not full.
                Assert.Equal(new[] { "/data|4" }, run.Query("mediainventory", "SELECT volumename, status FROM media_volume_inventory_record"));
                // Files named <client>_<number>_... add up per client; a file without that pattern gives its MTree to the server.
                Assert.Equal(new[]
                {
                    "/data/col1/archive|dd01|1|538968064|1073741824|2147483648|2097152",
                    "/data/col1/backup|db01|2|148504576|294649856|1178599424|1179648",
                    "/data/col1/backup|web01|1|67633152|134217728|536870912|524288",
                }, run.Query("mediainventory", "SELECT mediagroupname, clientname, filecount, bytecount, bytecountdedup, " +
                    "bytecountprecompression, bytecountmetadata FROM media_image_inventory_record ORDER BY mediagroupname, clientname"));
                Assert.Equal(new[]
                {
                    "/data/col1/archive/2023/ledger.tar|1700000000000|538968064",
                    "/data/col1/backup/db01_1709280000_full.bak|1709280000000|135266304",
                    "/data/col1/backup/db01_1709366400_incr.bak|1709366400000|13238272",
                    "/data/col1/backup/web01_1709280000_full.bak|1709280000000|67633152",
                }, run.Query("mediainventory", "SELECT filename, filecreatedate, bytecount FROM media_dd_files ORDER BY filename"));
            }
        }

        private static (string, string)[] Concat((string, string)[] a, (string, string)[] b)
        {
            var all = new (string, string)[a.Length + b.Length];
            a.CopyTo(all, 0);
            b.CopyTo(all, a.Length);
            return all;
        }
    }
}
