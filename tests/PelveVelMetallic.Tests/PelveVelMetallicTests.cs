using System.IO;
using System.Linq;
using Xunit;

namespace PelveVelMetallic.Tests
{
    /// <summary>
    /// The legacy start running PelveVel Metallic (125) on its two data sources: the REST API (HttpStub with
    /// TestData/Rest) and the CSV job reports saved into a folder (TestData/Reports). Snapshot dates are milliseconds
    /// since 1970, shown here as UTC.
    /// </summary>
    public class PelveVelMetallicTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private const string Jobs = "SELECT key, clientname, targetname, levelname, canonicallevel, levelcode, errorcount, errorset, bytecount, " +
            "filecount, datetime(startdate / 1000, 'unixepoch'), jobduration, policyname, schedulename FROM backupjob ORDER BY key";

        /// <summary>
        /// The finished jobs of the window, read in pages of three: client (display name, else subclient), subclient,
        /// level (the job type for a restore; a level not in the table is "Other"), sizes, policy and schedule; a
        /// failed job's reason is its error event, a status with "error" in it is an error itself. The clients carry
        /// their company and application type; the version is the CommServe's.
        /// </summary>
        [Fact]
        public void Backup_log_reads_the_jobs_of_the_window_page_by_page_with_their_details()
        {
            using (var run = new MetallicRun())
            {
                Assert.True(run.Cli("-b", From, To, run.RestProperties().Append(("GetServerVersion", "Yes")).ToArray()) == 0, run.Output);
                Assert.Contains("5 records of 5 mined", run.Output);

                Assert.Equal(new[]
                {
                    "1001|fileserv01|default|Full|Full|0|0|0|2147483648|1200|2024-03-01 01:00:00|1800000|SP-Gold|Daily 1AM",
                    "1002|sqlhost02|FINANCE|Incremental|Incremental|1|1|16384|0|0|2024-03-01 02:00:00|600000|Server Plan Silver|Server Plan Silver",
                    "1003|vms|vms|Synthetic Full|Full|3|1|16384|1073741824|300|2024-03-01 03:00:00|2700000||",
                    "1004|fileserv01|default|Restore|Restore|4|0|0|524288000|42|2024-03-01 04:00:00|1200000|Server Plan Gold|Server Plan Gold",
                    "1005|o365-acme|OneDrive|Application Log|Other|100|0|0|3145728|900|2024-03-01 05:00:00|2400000|O365 Plan|O365 Plan",
                }, run.Query(Jobs));
                Assert.Equal(new[] { "1001|2024-03-31 01:00:00", "1003|", "1004|" },
                    run.Query("SELECT key, datetime(expirationdate / 1000, 'unixepoch') FROM backupjob WHERE key IN ('1001', '1003', '1004') ORDER BY key"));
                Assert.Equal(new[]
                {
                    "1002|1|16384|Failed to connect to the client [sqlhost02]",
                    "1002|0|0|Job completed with status \"Failed\"",
                    "1003|1|16384|Job completed with status \"Completed w/ one or more errors\"",
                }, run.Query("SELECT jobkey, errorcount, errorset, messagetext FROM backupevent WHERE jobkey IN ('1002', '1003') ORDER BY jobkey, errorcount DESC"));
                Assert.Equal(new[]
                {
                    "fileserv01|Acme|Windows File System|Windows File System",
                    "o365-acme|Acme|Office 365|Office 365",
                    "sqlhost02|Acme|SQL Server|SQL Server",
                    "vms|Acme|Virtual Server|Virtual Server",
                }, run.Query("SELECT clientname, contact, canonical_client_type, proprietary_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "11.32.45" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>
        /// With endpoint data on, an Office 365 OneDrive job becomes one job per user included in the backup, keyed by
        /// job and user; a user among the job's failed items fails with the item's reason. The other jobs stay once.
        /// </summary>
        [Fact]
        public void Endpoint_data_splits_a_OneDrive_job_into_its_users_and_fails_the_failed_ones()
        {
            using (var run = new MetallicRun())
            {
                Assert.True(run.Cli("-b", From, To, run.RestProperties().Append(("CollectEndpointData", "Yes")).ToArray()) == 0, run.Output);

                Assert.Equal(new[] { "1001", "1002", "1003", "1004", "1005_alice@acme.com|alice@acme.com|OneDrive Account|0", "1005_bob@acme.com|bob@acme.com|OneDrive Account|1" },
                    run.Query("SELECT key, clientname, targetname, errorcount FROM backupjob ORDER BY key").Select(r => r.StartsWith("1005") ? r : r.Split('|')[0]));
                Assert.Equal(new[] { "User mailbox quota exceeded", "Job completed with status \"Failed\"" },
                    run.Query("SELECT messagetext FROM backupevent WHERE jobkey = '1005_bob@acme.com' ORDER BY errorcount DESC"));
                Assert.Equal(new[] { "alice@acme.com|Endpoint|OneDrive Account", "bob@acme.com|Endpoint|OneDrive Account" },
                    run.Query("SELECT clientname, canonical_client_type, proprietary_client_type FROM client WHERE clientname LIKE '%@%' ORDER BY clientname"));
            }
        }

        [Fact]
        public void In_progress_jobs_are_running_or_pending_when_queued()
        {
            using (var run = new MetallicRun())
            {
                Assert.True(run.Cli("-ip", null, null, run.RestProperties()) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "2001|Running|fileserv01|default|Incremental|2024-03-01 23:30:00",
                    "2002|Pending|sqlhost02|FINANCE|Full|2024-03-01 23:50:00",
                }, run.Query("SELECT key, status, clientname, targetname, proprietarylevel, datetime(startdatetime / 1000, 'unixepoch') FROM backupjob_inprogress ORDER BY key"));
            }
        }

        /// <summary>
        /// A refused access token is renewed with the refresh token and the renewed pair kept, encrypted, in the token
        /// file; when the renewal is refused the token file is deleted and the run fails.
        /// </summary>
        [Fact]
        public void An_expired_access_token_is_renewed_and_kept_and_a_refused_renewal_deletes_the_token()
        {
            using (var run = new MetallicRun())
            {
                Assert.True(run.Cli("-b", From, To, run.RestProperties(accessToken: "expired-1")) == 0, run.Output);
                Assert.Contains("Pelvevel Metallic authorization token renewed successfully.", run.Output);
                Assert.Equal(5, run.Query("SELECT key FROM backupjob").Count);
                string token = File.ReadAllText(run.TaskFile("backup", "AccessToken.json"));
                Assert.Contains("\"tokenExpiryTimestamp\":1709340000", token);
                Assert.DoesNotContain("access-1", token);
                Assert.DoesNotContain("refresh-2", token);

                Assert.Equal(1, run.Cli("-b", From, To, run.RestProperties(accessToken: "expired-1", refreshToken: "revoked-1")));
                Assert.Contains("Token was deleted due to explicit token error. A new token needs to be created.", run.Output);
                Assert.False(File.Exists(run.TaskFile("backup", "AccessToken.json")));
            }
        }

        [Fact]
        public void A_window_without_jobs_and_a_missing_token_end_as_the_plugin_says()
        {
            using (var run = new MetallicRun())
            {
                Assert.True(run.Cli("-b", "2024-02-29T00:00:00Z", From, run.RestProperties()) == 0, run.Output);
                Assert.Contains("0 backup jobs found", run.Output);
                Assert.Empty(run.Query("SELECT key FROM backupjob"));

                Assert.Equal(1, run.Cli("-b", From, To, run.RestProperties(accessToken: "")));
                Assert.Contains("CollectBackupException: Access Token server property is required", run.Output);
            }
        }

        [Fact]
        public void Test_connection_reads_the_version_or_a_minute_of_jobs_and_fails_on_a_refused_token()
        {
            using (var run = new MetallicRun())
            {
                Assert.True(run.Cli("-tc", null, null, run.RestProperties().Append(("GetServerVersion", "Yes")).ToArray()) == 0, run.Output);
                Assert.Contains("GET CommServ", run.Output);
                Assert.True(run.Cli("-tc", null, null, run.RestProperties()) == 0, run.Output);
                Assert.Contains("POST Jobs", run.Output);

                Assert.Equal(1, run.Cli("-tc", null, null, run.RestProperties(accessToken: "expired-1", refreshToken: "revoked-1")));
                Assert.Contains("TestConnectionException: Test connectiond failed. Token was deleted due to explicit token error.", run.Output);
            }
        }

        /// <summary>
        /// Report files: the Backup and Restore reports of the input folder give the jobs ending in the window,
        /// widened by a day before it (3004); running jobs (3003) and older ones (3005) are left out; times are the
        /// server's; a failure reason holding a comma is read whole. The reports move to the Processed folder; a file
        /// of another kind stays where it is.
        /// </summary>
        [Fact]
        public void Report_files_give_the_backup_and_restore_jobs_of_the_window_and_move_to_processed()
        {
            using (var run = new MetallicRun())
            {
                string folder = run.ReportFolder("Backup_20240301.csv", "Restore_20240301.csv", "Summary_20240301.csv");
                Assert.True(run.Cli("-b", From, To, ("DataSource", "Report Files"), ("InputFilesFolder", folder)) == 0, run.Output);
                Assert.Contains("Could not determing file type for \"" + Path.Combine(folder, "Summary_20240301.csv") + "\", skipping it..", run.Output);

                Assert.Equal(new[]
                {
                    "3001|fileserv01|default|Full|Full|0|0|0|2147483648|1200|2024-03-01 01:00:00|1800000|SP-Gold|SP-Gold",
                    "3002|sqlhost02|FINANCE|Incremental|Incremental|1|1|16384|0|0|2024-03-01 02:00:00|600000|SP-Silver|SP-Silver",
                    "3004|vmhost01|web01|Incremental|Incremental|1|0|0|536870912|80|2024-02-29 12:00:00|900000|SP-Gold|SP-Gold",
                    "4001|fileserv01|fileserv01|Restore|Restore|4|0|0|1610612736|42|2024-03-01 04:00:00|1200000|SP-Gold|SP-Gold",
                }, run.Query(Jobs));
                Assert.Equal(new[] { "3001|2024-03-31 00:00:00|", "3002||", "3004|9999-12-31 23:59:59|4210a8e2-77f1-4c3b-9d3e-0c5b2f1a9e11", "4001||" },
                    run.Query("SELECT key, datetime(expirationdate / 1000, 'unixepoch'), vm_instance_uuid FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "Failed to connect, client offline", "Job completed with status \"Failed\"" },
                    run.Query("SELECT messagetext FROM backupevent WHERE jobkey = '3002' ORDER BY errorcount DESC"));
                Assert.Equal(new[] { "Backup_20240301.csv", "Restore_20240301.csv" },
                    Directory.GetFiles(Path.Combine(folder, "Processed")).Select(Path.GetFileName).OrderBy(f => f));
                Assert.Equal(new[] { "Summary_20240301.csv" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            }
        }

        /// <summary>A restore without an end time, on a server five hours behind UTC, ends at its start: 04:00 there is 09:00 UTC.</summary>
        [Fact]
        public void A_restore_without_end_time_ends_at_its_start_on_a_server_behind_UTC()
        {
            using (var run = new MetallicRun())
            {
                string folder = run.ReportFolder("Restore_NoEndTime.csv");
                Assert.True(run.Cli("-b", From, To, ("DataSource", "Report Files"), ("InputFilesFolder", folder),
                    ("TimeZoneName", "custom"), ("StandardBias", "300")) == 0, run.Output);
                Assert.Equal(new[] { "4002|2024-03-01 09:00:00|0" },
                    run.Query("SELECT key, datetime(startdate / 1000, 'unixepoch'), jobduration FROM backupjob"));
            }
        }

        [Fact]
        public void Report_files_fail_on_an_empty_folder_without_Outlook_and_on_a_user_without_password()
        {
            using (var run = new MetallicRun())
            {
                string folder = run.ReportFolder();
                Assert.Equal(1, run.Cli("-b", From, To, ("DataSource", "Report Files"), ("InputFilesFolder", folder)));
                Assert.Contains("CollectBackupException: Outlook is not running. No files found in \"Input Files Folder\" (" + folder + ")", run.Output);

                Assert.Equal(1, run.Cli("-tc", null, null, ("DataSource", "Report Files"), ("InputFilesFolder", folder), ("UserName", "reports")));
                Assert.Contains("TestConnectionException: Test connectiond failed. Password server property is required", run.Output);
                Assert.True(run.Cli("-tc", null, null, ("DataSource", "Report Files"), ("InputFilesFolder", folder)) == 0, run.Output);
                Assert.True(Directory.Exists(Path.Combine(folder, "Processed")));
            }
        }
    }
}
