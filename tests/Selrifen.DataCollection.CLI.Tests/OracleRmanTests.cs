using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Oracle RMAN (139) through the ODP.NET stand-in (stubs/Oracle.ManagedDataAccess), whose
    /// "host:port/service" reaches a MariaDB database of the test's own holding the recovery catalog views as
    /// TestData/OracleRman/rcat.sql makes them. Snapshot dates are milliseconds since 1970 (the catalog clock is UTC here).
    /// </summary>
    public class OracleRmanTests
    {
        private const string Plugin = "Oracle RMAN", Server = "rcat01", User = "rman", Password = "Rman-pass-1";
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "OracleRman");

        /// <summary>A LocalRun with a fresh copy of rcat.sql under a name of its own, readable by the catalog user.</summary>
        private sealed class Catalog : IDisposable
        {
            public readonly LocalRun Run = new LocalRun();
            public readonly string Database = "rcat_" + Guid.NewGuid().ToString("N");

            public Catalog()
            {
                Run.MariaDb($"CREATE DATABASE `{Database}`; USE `{Database}`;\n" + File.ReadAllText(Path.Combine(Data, "rcat.sql")) + $@"
                    CREATE USER IF NOT EXISTS '{User}'@'127.0.0.1' IDENTIFIED BY '{Password}';
                    CREATE USER IF NOT EXISTS '{User}'@'localhost' IDENTIFIED BY '{Password}';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'127.0.0.1';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'localhost';");
            }

            public int Cli(string task, string user = User, string password = Password, params (string, string)[] more) =>
                Run.Cli(new[] { task, "-s", Server, "-e", Plugin, "-from", From, "-to", To, "-properties", Run.Properties(new[]
                {
                    ("CatalogHost", "127.0.0.1"), ("OracleListenerPort", "3306"), ("RecoveryCatalog", Database),
                    ("RecoveryUser", user), ("RecoveryPassword", password),
                }.Concat(more).ToArray()) });

            public void Dispose()
            {
                Run.MariaDb($"DROP DATABASE IF EXISTS `{Database}`;");
                Run.Dispose();
            }
        }

        [Fact]
        public void Test_connection_queries_the_catalog_output_and_fails_on_a_wrong_password()
        {
            using (var catalog = new Catalog())
            {
                Assert.True(catalog.Cli("-tc") == 0, catalog.Run.Output);
                Assert.Contains("testconnection of " + Plugin + " for " + Server + " succeeded.", catalog.Run.Output);

                Assert.Equal(1, catalog.Cli("-tc", password: "wrong"));
                Assert.Contains("Access denied for user 'rman'", catalog.Run.Output);
            }
        }

        /// <summary>
        /// The finished BACKUP commands ending in the window, one job per database (a PDB's backup sets put the job under
        /// the PDB, PDB$SEED left out): the level from the backup sets' incremental level or else the object type, files
        /// counted from the output (data files, control file, archive logs), the device type as media type, the latest
        /// KEEP_UNTIL as expiration. Output lines become job events; RMAN/ORA codes carry their error sets (RMAN-00571
        /// is ignored), and an RMAN error after the job finished is a server event. The running job and the day before
        /// are left out; a missing recovery user stops the run.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_finished_rman_commands_in_the_window_with_their_output_as_events()
        {
            using (var catalog = new Catalog())
            {
                Assert.True(catalog.Cli("-b") == 0, catalog.Run.Output);
                Assert.Equal(new[]
                {
                    "ORCL:SALES (2222222222)|DB INCR|incr0|Full|127.0.0.1|2222222222_100|1709254800000|1800000|10737418240|2147483648|3|1710466200000|DISK|Disk|0",
                    "ORCL (1234567890)|ARCHIVELOG|archivelog|Archival|127.0.0.1|1234567890_101|1709272800000|600000|52428800|-1|1||SBT_TAPE|Tape|1",
                }, catalog.Run.Query("SELECT clientname, targetname, levelname, canonicallevel, groupname, groupsession, startdate, jobduration, " +
                                     "bytecount, bytes_compressed, filecount, expirationdate, proprietarytype, canonicaltype, errorcount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "0|0|0|BOC_N0000|Starting backup at 01-MAR-24",
                    "1|0|0|BOC_N0000|archived log thread=1 sequence=42 RECID=40 STAMP=1162540800",
                    "2||0|RMAN-3009|RMAN-03009: failure of backup command on ORA_SBT_TAPE_1 channel at 03/01/2024 06:09:00",
                    "3|1|16384|ORA-19511|ORA-19511: non RMAN, but media manager or vendor specific failure",
                    "4|0|0|BOC_N0000|Finished backup at 01-MAR-24",
                }, catalog.Run.Query("SELECT e.ordinal, e.errorcount, e.errorset, e.proprietaryerrorcode, e.messagetext FROM backupevent e " +
                                     "JOIN backupjob b ON b.key = e.jobkey WHERE b.levelname = 'archivelog' ORDER BY e.ordinal"));
                Assert.Equal(7, catalog.Run.Query("SELECT e.ordinal FROM backupevent e JOIN backupjob b ON b.key = e.jobkey WHERE b.levelname = 'incr0'").Count);
                Assert.Equal(new[] { "1|4096|RMAN-6820|RMAN-06820: warning: failed to archive current log at primary database" },
                    catalog.Run.Query("SELECT errorcount, errorset, proprietaryerrorcode, messagetext FROM serverevent"));
                Assert.Equal(new[] { "latestcompletiondate|1709273400000" }, catalog.Run.Query("SELECT name, value FROM misc WHERE name = 'latestcompletiondate'"));

                Assert.Equal(1, catalog.Cli("-b", user: ""));
                Assert.Contains("CollectBackupException: 'Recovery user name' server property is empty", catalog.Run.Output);
            }
        }

        /// <summary>The commands still running and those ending after the window's start, with their in-progress status.</summary>
        [Fact]
        public void In_progress_jobs_hold_the_running_command_and_the_recent_ones_with_their_status()
        {
            using (var catalog = new Catalog())
            {
                Assert.True(catalog.Cli("-ip") == 0, catalog.Run.Output);
                Assert.Equal(new[]
                {
                    "ORCL (2222222222)|incr0|Full|10737418240|1709254800000|1800|SuccessIP",
                    "ORCL (1234567890)|archivelog|Archival|52428800|1709272800000|600|FailedIP",
                    "ORCL (1234567890)|full|Full|1073741824|1709330400000|0|Running",
                }, catalog.Run.Query("SELECT clientname, proprietarylevel, canonicallevel, bytecount, startdatetime, backupdurationseconds, status " +
                                     "FROM backupjob_inprogress ORDER BY startdatetime"));
            }
        }

        /// <summary>A list of target databases keeps the jobs of each database it names.</summary>
        [Fact]
        public void Target_databases_given_as_a_list_keep_the_jobs_of_each_listed_database()
        {
            using (var catalog = new Catalog())
            {
                Assert.True(catalog.Cli("-ip", more: new[] { ("TargetDatabaseInstances", "OTHER, ORCL") }) == 0, catalog.Run.Output);
                Assert.Equal(3, catalog.Run.Query("SELECT status FROM backupjob_inprogress").Count);
            }
        }

        /// <summary>
        /// With "Nonzero archive jobs always success" an archive log job that wrote data and met RMAN-06820 is a success
        /// (the event kept as information); with "Errors only" a job keeps only its events that carry an error.
        /// </summary>
        [Fact]
        public void Archive_jobs_with_data_count_as_successes_when_set_and_errors_only_keeps_the_error_events()
        {
            using (var catalog = new Catalog())
            {
                Assert.True(catalog.Cli("-b", more: new[] { ("nonZeroArchiveJobsAlwaysSuccess", "true"), ("BackupJobEvents", "ErrorsOnly") }) == 0,
                    catalog.Run.Output);
                Assert.Equal(new[] { "ORCL:SALES (2222222222)|0|0", "ORCL (1234567890)|0|0" },
                    catalog.Run.Query("SELECT clientname, errorcount, errorset FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "ORA-19511" }, catalog.Run.Query("SELECT proprietaryerrorcode FROM backupevent"));
                Assert.Equal(new[] { "0|0|RMAN-6820_info" }, catalog.Run.Query("SELECT errorcount, errorset, proprietaryerrorcode FROM serverevent"));
            }
        }
    }
}
