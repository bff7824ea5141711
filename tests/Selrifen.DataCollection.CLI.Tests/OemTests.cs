using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Oracle Enterprise Manager (041) on its repository: the tables of
    /// TestData/OEM/repository.sql in the local MariaDB, read through the Oracle client stand-in
    /// (stubs/Oracle.ManagedDataAccess). The server's time zone is GMT, so repository times are UTC.
    /// </summary>
    public class OemTests
    {
        private static (LocalRun, string) Repository()
        {
            var run = new LocalRun();
            return (run, run.MariaDbDatabase(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "OEM", "repository.sql")), "oemrep"));
        }

        private static int Run(LocalRun run, string database, string task, string password = "oem-secret", string port = "3306") =>
            run.Cli(task, "-s", "127.0.0.1", "-e", "oem", "-from", "2024-03-01T00:00:00Z", "-to", "2024-03-02T00:00:00Z", "-properties",
                run.Properties(("RepositorySID", database), ("RepositoryUser", "sysman"), ("RepositoryPassword", password), ("OracleListenerPort", port)));

        [Fact]
        public void Test_connection_reads_the_repository_version_and_fails_on_a_wrong_password_or_a_closed_port()
        {
            var (run, database) = Repository();
            using (run)
            {
                Assert.True(Run(run, database, "-tc") == 0, run.Output);
                Assert.Contains("OEM: Backup test connection successful", run.Output);

                Assert.Equal(1, Run(run, database, "-tc", password: "wrong"));
                Assert.Contains("Access denied for user 'sysman'", run.Output);

                Assert.Equal(1, Run(run, database, "-tc", port: LegacyRun.ClosedPort().ToString()));
                Assert.Contains("Unable to connect to any of the specified MySQL hosts.", run.Output);
            }
        }

        /// <summary>
        /// Finished backup jobs of the window (one without an end time by its start) and completed RMAN sessions; the
        /// level comes from the job description, else from the session's input type; a failed job without output gets a
        /// failure event; the media type comes from the session's device.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_finished_backup_jobs_and_completed_sessions_of_the_window()
        {
            var (run, database) = Repository();
            using (run)
            {
                Assert.True(Run(run, database, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "dbhost01.example.com|ORCL|full|Full|BACKUP_ORCL_FULL|1709254800000|1800000|0||File",
                    "dbhost01.example.com|ORCL|archivelog|Archival|BACKUP_ORCL_ARCH|1709258400000|300000|0||File",
                    "dbhost02.example.com|SALESDB|incr|Incremental|BACKUP_SALES_INCR|1709262000000|600000|0||File",
                    "dbhost02.example.com|SALESDB|nightly export|Other|BACKUP_SALES_EXPORT|1709265600000|0|0||File",
                    "dbhost02.example.com|SALESDB|incr|Incremental|4711|1709272800000|1200000|10737418240|1711951200000|Tape",
                    "dbhost01.example.com|ORCL|archivelog|Archival|4712|1709276400000|60000|536870912||Disk",
                }, run.Query("SELECT clientname, targetname, levelname, canonicallevel, COALESCE(groupname, groupsession), startdate, jobduration, " +
                             "bytecount, expirationdate, canonicaltype FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "BACKUP_ORCL_ARCH|1|16384|Backup Failed" },
                    run.Query("SELECT b.groupname, e.errorcount, e.errorset, e.messagetext FROM backupevent e JOIN backupjob b ON b.key = e.jobkey " +
                              "WHERE e.errorcount > 0"));
                Assert.Equal(new[] { "13.5.0.0.0|1709276460000" },
                    run.Query("SELECT (SELECT value FROM misc WHERE name = 'serverversion'), (SELECT value FROM misc WHERE name = 'latestcompletiondate')"));
            }
        }

        /// <summary>Jobs and sessions ended since the window's start or not finished, with their in-progress status.</summary>
        [Fact]
        public void In_progress_jobs_hold_the_running_and_recently_ended_jobs_and_sessions_with_their_status()
        {
            var (run, database) = Repository();
            using (run)
            {
                Assert.True(Run(run, database, "-ip") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "BACKUP_ORCL_FULL|full|1709254800000|SuccessIP",
                    "BACKUP_ORCL_ARCH|archivelog|1709258400000|FailedIP",
                    "BACKUP_SALES_INCR|incr|1709262000000|FailedIP",
                    "|backup|1709272800000|SuccessIP",
                    "|backup|1709276400000|SuccessIP",
                    "|backup|1709280000000|FailedIP",
                    "BACKUP_ORCL_FULL|full|1709334000000|Running",
                    "|backup|1709335800000|Running",
                }, run.Query("SELECT groupname, proprietarylevel, startdatetime, status FROM backupjob_inprogress ORDER BY startdatetime"));
            }
        }
    }
}
