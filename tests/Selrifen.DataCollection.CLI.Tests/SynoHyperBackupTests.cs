using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Synology Hyper Backup (040) against HttpStub standing in for the DSM Web API
    /// (TestData/SynoHyperBackup): API info, login (sid cookie and SynoToken), then the Hyper Backup tasks.
    /// </summary>
    public class SynoHyperBackupTests
    {
        private static int Run(LegacyRun run, string task, string host, string password) =>
            run.Cli(task, "-s", "nas01", "-e", "SynoHyperBackup", "-from", "2024-03-01T00:00:00Z", "-to", "2024-03-02T00:00:00Z",
                "-properties", run.Properties(("SynologyBaseURL", host), ("UseSSL", "Yes"), ("APIPort", run.Port.ToString()),
                    ("UserName", "admin"), ("Password", password)));

        [Fact]
        public void Test_connection_logs_in_through_the_listed_auth_path_and_fails_on_a_wrong_password_or_no_host()
        {
            using (var run = new LegacyRun("SynoHyperBackup"))
            {
                Assert.True(Run(run, "-tc", "127.0.0.1", "secret") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", "127.0.0.1", "wrong"));
                Assert.Contains("400: No such account or incorrect password.", run.Output);

                Assert.Equal(1, Run(run, "-tc", "", "secret"));
                Assert.Contains("Test connection failed. 'API Hostname or IP' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// A data task gives a job per source folder or file (client: first path segment) and per package (client: the
        /// NAS); an entire-system task one job for the NAS; a LUN task one job for its LUN. A task still backing up is
        /// left for a later run. Failures carry the mapped Synology message, or a generic one for an unmapped code.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_source_of_each_finished_task()
        {
            using (var run = new LegacyRun("SynoHyperBackup"))
            {
                Assert.True(Run(run, "-b", "127.0.0.1", "secret") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "projects|/alpha|data|Incremental|Time 02:00 Interval: Daily|1709258400000|1800000|0|Backup task finished successfully.",
                    "homes|/bob/docs|data|Incremental|Time 02:00 Interval: Daily|1709258400000|1800000|0|Backup task finished successfully.",
                    "NAS01|SurveillanceStation|data|Incremental|Time 02:00 Interval: Daily|1709258400000|1800000|0|Backup task finished successfully.",
                    "NAS01|Entire System|entire_dsm|Full|Time 03:00 Interval: Weekdays|1709262000000|300000|1|" +
                        "Code 4402: You have run out of space. Please expand the volume on your Synology NAS. (volume1)",
                    "lun-vm01|LUN-VM01|lun|Incremental||1709265600000|600000|0|Backup task finished successfully.",
                    "media|/movie.mkv|data|Incremental|Time 05:30 Interval: Weekend|1709269200000|60000|1|Synology error 9999. No message found. USB device removed",
                }, run.Query(
                    "SELECT b.clientname, b.targetname, b.levelname, b.canonicallevel, b.schedulename, b.startdate, b.jobduration, e.errorcount, " +
                    "e.messagetext FROM backupjob b JOIN backupevent e ON e.jobkey = b.key ORDER BY b.startdate, b.targetname"));
                Assert.Equal(new[] { "homes|File Folder", "lun-vm01|LUN", "media|File Folder", "nas01|NAS", "projects|File Folder" },
                    run.Query("SELECT clientname, proprietary_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "1709269260000|7.2.2-72806" },
                    run.Query("SELECT (SELECT value FROM misc WHERE name = 'latestcompletiondate'), (SELECT value FROM misc WHERE name = 'serverversion')"));
            }
        }
    }
}
