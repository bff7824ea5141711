using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The Talrono Phoenix plugins, PhoenixREST (072) and DorvaRen (007, a plugin of its own over 072's
    /// TalronoBasePlugin), run by the legacy start against HttpStub serving TestData/PhoenixREST: a client
    /// credentials token, then the report lists of each workload. The backup log asks the window less the 6
    /// backfill hours with the finished statuses; the VMware backups come in two pages (nextPageToken); the Oracle
    /// Store backups carry their subtype (incremental, log).
    /// </summary>
    public class PhoenixTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static string Properties(LegacyRun run, string clientId, string secret) =>
            run.Properties(("ApiClientId", clientId), ("ApiSecretKey", secret), ("ApiBaseEndpointUrl", "https://127.0.0.1:" + run.Port));

        [Theory]
        [InlineData("PhoenixREST")]
        [InlineData("DorvaRen")]
        public void Test_connection_passes_with_good_credentials_and_fails_on_a_wrong_secret_or_an_empty_client_id(string plugin)
        {
            using (var run = new LegacyRun("PhoenixREST"))
            {
                Assert.True(run.Cli("-tc", "-s", "phoenix", "-e", plugin, "-properties", Properties(run, "client-1", "secret-1")) == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "phoenix", "-e", plugin, "-properties", Properties(run, "client-1", "wrong")));
                Assert.Contains("TestConnectionException: Test connection failed. Talrono Phoenix REST API authorization failed.", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "phoenix", "-e", plugin, "-properties", Properties(run, "", "secret-1")));
                Assert.Contains("TestConnectionException: 'API Client Id' server property is empty.", run.Output);
            }
        }

        [Fact]
        public void Backup_log_holds_the_finished_jobs_of_every_page_with_levels_and_phoenix_error_codes()
        {
            using (var run = new LegacyRun("PhoenixREST"))
            {
                Assert.True(run.Cli("-b", "-s", "phoenix", "-e", "PhoenixREST", "-from", From, "-to", To,
                    "-properties", Properties(run, "client-1", "secret-1")) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "VMware_7001|vm-app01|Backup from VMware|Full|1709254800000|1200000|5242880|0|0",
                    "FileServer_5001|fs01|Backup from File Server|Full|1709258400000|1800000|1048576|0|0",
                    "VMware_7002|vm-db01|Backup from VMware|Full|1709262000000|2400000|1|2|4096",
                    "FileServer_5002|fs01|Backup from File Server|Full|1709265600000|300000|0|2|16",
                    "FileServer_5003|fs01|Restore from File Server|Restore|1709272800000|600000|2048|0|0",
                    "OraclePhoenixBackupStore_9001|ora01\\mnt1|Incremental Backup from Oracle Store|Incremental|1709280000000|600000|512|0|0",
                    "OraclePhoenixBackupStore_9002|ora01\\mnt1|Log Backup from Oracle Store|Transaction Log|1709283600000|60000|64|0|0",
                }, run.Query("SELECT key, clientname, levelname, canonicallevel, startdate, jobduration, bytecount, errorcount, errorset " +
                             "FROM backupjob ORDER BY startdate"));

                // A known Phoenix error code gives its description and solution, and its error set.
                Assert.Contains("FileServer_5002|PHOENIX4|ERROR MESSAGE: File /data/tmp.bin vanished ERROR DESCRIPTION: This error can occur if the file " +
                    "was present at the time of estimation however it got deleted before the Phoenix agent actually backs up the file. You can encounter " +
                    "this issue at the time of live backup of files and folders on Linux. ERROR SOLUTION: Try running the backup job again.",
                    run.Query("SELECT jobkey, proprietaryerrorcode, messagetext FROM backupevent WHERE errorcount = 1"));

                // Clients carry the organization of their jobs.
                Assert.Equal(new[] { "fs01|Acme", "ora01\\mnt1|Acme", "vm-app01|Globex" }, run.Query("SELECT clientname, contact FROM client ORDER BY clientname"));
            }
        }

        [Fact]
        public void DorvaRen_in_progress_jobs_are_the_queued_and_running_jobs()
        {
            using (var run = new LegacyRun("PhoenixREST"))
            {
                Assert.True(run.Cli("-ip", "-s", "phoenix", "-e", "DorvaRen", "-from", From, "-to", To,
                    "-properties", Properties(run, "client-1", "secret-1")) == 0, run.Output);

                Assert.Equal(new[] { "FileServer_5100|fs01|Daily|1709334000000|1024" },
                    run.Query("SELECT key, clientname, policyname, startdatetime, bytecount FROM backupjob_inprogress"));
            }
        }
    }
}
