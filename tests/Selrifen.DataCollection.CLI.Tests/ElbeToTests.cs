using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running the Talrono inSync plugin (058 ElbeTo) against HttpStub standing in for the inSync
    /// API (TestData/ElbeTo): two users (two pages), two devices, the last successful endpoint backups and two pages
    /// of events. Snapshot dates are milliseconds since 1970 (UTC).
    /// </summary>
    public class ElbeToTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static string Properties(LegacyRun run, string secret = "secret", string clientId = "app-1", string zeroByteAsError = "No") =>
            run.Properties(("ApiClientId", clientId), ("ApiSecretKey", secret), ("ApiBaseUrl", "https://127.0.0.1:" + run.Port),
                ("HandleZeroByteSuccessfulJobsAsError", zeroByteAsError));

        private static LegacyRun CollectBackupLog(string zeroByteAsError = "No")
        {
            var run = new LegacyRun("ElbeTo");
            Assert.True(run.Cli("-b", "-s", "insync", "-e", "ElbeTo", "-from", From, "-to", To, "-properties", Properties(run, zeroByteAsError: zeroByteAsError)) == 0, run.Output);
            return run;
        }

        [Fact]
        public void Test_connection_reads_every_endpoint_and_fails_on_a_wrong_secret_or_an_empty_client_id()
        {
            using (var run = new LegacyRun("ElbeTo"))
            {
                Assert.True(run.Cli("-tc", "-s", "insync", "-e", "ElbeTo", "-properties", Properties(run)) == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "insync", "-e", "ElbeTo", "-properties", Properties(run, "wrong")));
                Assert.Contains("TestConnectionException: Test connection failed. The HTTP status code of the response was not expected (401).", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "insync", "-e", "ElbeTo", "-properties", Properties(run, clientId: "")));
                Assert.Contains("TestConnectionException: 'API Client Id' server property is empty", run.Output);
            }
        }

        [Fact]
        public void Backup_log_holds_the_backup_events_of_the_window_and_a_day_before_with_the_last_endpoint_backup_timing()
        {
            using (var run = CollectBackupLog())
            {
                // The restore event and the backup of 27 February are left out; anna's latest backup takes the
                // start, duration and bytes of her device's last successful endpoint backup.
                Assert.Equal(new[]
                {
                    "anna|LAPTOP-ANNA|Default Profile|Full|Endpoint Backup|1709197200000|1000|1048576",
                    "anna|LAPTOP-ANNA|Default Profile|Full|Endpoint Backup|1709286900000|600000|60000000",
                    "ben|DESKTOP-BEN|Default Profile|Full|Endpoint Backup|1709290800000|-999999000|2048",
                    "KIOSK-01|KIOSK-01|Kiosk Profile|Full|Endpoint Backup|1709294400000|1000|0",
                }, run.Query("SELECT clientname, targetname, policyname, canonicallevel, proprietarytype, startdate, jobduration, bytecount " +
                             "FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "anna|0|Backed up completed with status Success",
                    "anna|0|Backed up completed with status Success",
                    "ben|1|Backed up with Errors.",
                    "KIOSK-01|0|Backed up completed with status Success",
                }, run.Query("SELECT b.clientname, e.errorcount, e.messagetext FROM backupevent e JOIN backupjob b ON b.key = e.jobkey ORDER BY b.startdate"));

                // Users, devices, and the device an event names that the device list lacks.
                Assert.Equal(new[] { "DESKTOP-BEN|macOS", "KIOSK-01|Windows", "LAPTOP-ANNA|Windows", "anna|", "ben|" },
                    run.Query("SELECT clientname, client_os FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "v1" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void A_successful_backup_of_no_bytes_is_an_error_only_when_the_setting_asks_for_it()
        {
            using (var run = CollectBackupLog("Yes"))
            {
                Assert.Equal(new[] { "1|Backed up with no data." },
                    run.Query("SELECT e.errorcount, e.messagetext FROM backupevent e JOIN backupjob b ON b.key = e.jobkey WHERE b.clientname = 'KIOSK-01'"));
            }
        }
    }
}
