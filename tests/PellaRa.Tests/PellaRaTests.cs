using System;
using Xunit;

namespace PellaRa.Tests
{
    /// <summary>
    /// The legacy start running PellaRa (109): its backup log dumps the catalog with PellaRaSql.exe (123) into a
    /// SQLite snapshot of asdb.db3 and mines that, or plays back such a snapshot. One class: the catalog's database
    /// names are fixed, so its runs go one after another.
    /// </summary>
    public class PellaRaTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private const string Jobs = "SELECT key, clientname, targetname, levelname, errorcount, errorset, bytecount, filecount, " +
            "datetime(startdate / 1000, 'unixepoch'), group_id, groupname, datetime(expirationdate / 1000, 'unixepoch') FROM backupjob ORDER BY key";

        /// <summary>
        /// The jobs ending in the window (server time GMT): each session of astpses is a job with its client (the node),
        /// target (the backup source), sizes, level from its method, its status as an ARC_N event and its tape write;
        /// the restore 103 has no session and is built from its log lines, its level from the job type, with no expiry.
        /// 105 is grouped under its rotation job 100; type-8 log records and the error map give the errors; the log
        /// line of the still active job 106 is a server event; the version is the tier-1 host's.
        /// </summary>
        [Fact]
        public void Backup_log_dumps_the_catalog_with_PellaRaSql_and_holds_its_sessions_logs_and_tape_writes()
        {
            using (var run = new PellaRaRun())
            {
                run.StartCatalog();
                Assert.True(run.Cli("-b", From, To, run.SqlProperties()) == 0, run.Output);
                Assert.Contains("PellaRa: PellaRa data captured to", run.Output);

                Assert.Equal(new[]
                {
                    "101_1|fileserv01|C:\\Data|Full|0|0|2097152|120|2024-03-01 01:01:00|101|Nightly Files|2024-03-01 01:01:00",
                    "102_1|sqlhost02|MSSQL\\FINANCE|Backup Agent - Database (Full)|2|4112|0|0|2024-03-01 02:01:00|102|SQL Agent|2024-03-01 02:01:00",
                    "103_1|finsrv03|E:\\Finance|Restore|0|0|0|0|2024-03-01 03:05:00|103|Restore Finance|",
                    "104_1|fileserv01|C:\\Data|Full|0|0|4194304|300|2024-03-01 20:01:00|104|Evening Files|2024-03-01 20:01:00",
                    "105_1|web01|D:\\inetpub|Incremental|1|512|1048576|40|2024-03-01 04:01:00|100|Weekly Rotation|2024-03-01 04:01:00",
                }, run.Query(Jobs));
                Assert.Equal(new[]
                {
                    "101_1|ARC_N0001|0|ARC_N0001 Operation completed successfully",
                    "102_1|ARC_N0003|4096|ARC_N0003 Operation failed",
                    "102_1|E3530|16|E3530 Failed to login to database",
                    "104_1|ARC_N0001|0|ARC_N0001 Operation completed successfully",
                    "105_1|ARC_N0001|0|ARC_N0001 Operation completed successfully",
                    "105_1|W3851|512|W3851 Media is full",
                }, run.Query("SELECT jobkey, proprietaryerrorcode, errorset, messagetext FROM backupevent " +
                    "WHERE proprietaryerrorcode <> 'BOC_N0000' ORDER BY jobkey, messagetext"));
                Assert.Equal(new[] { "101_1|TAPE001|W|2150400", "104_1|TAPE001|W|4300800", "105_1|TAPE002|W|1126400" },
                    run.Query("SELECT jobkey, volumename, operation, bytecount FROM mediaoperation ORDER BY jobkey"));
                Assert.Equal(new[] { "Tape engine is waiting for media|2024-03-01 05:00:00" },
                    run.Query("SELECT messagetext, datetime(eventdate / 1000, 'unixepoch') FROM serverevent"));
                Assert.Equal(new[] { "16.5.1234" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>
        /// The catalog keeps the server's local times: with the server 5 hours behind UTC (bias 300) the window is
        /// moved to local time for the dump and the jobs' times back to UTC, so 104 (local 21:00, 02:00 UTC the next
        /// day) falls out and 107 (local 23:30 the day before, 04:30 UTC) comes in.
        /// </summary>
        [Fact]
        public void Catalog_times_are_the_servers_local_times_the_window_and_the_snapshot_are_utc()
        {
            using (var run = new PellaRaRun())
            {
                run.StartCatalog();
                var properties = run.SqlProperties();
                Array.Resize(ref properties, properties.Length + 2);
                properties[properties.Length - 2] = ("TimeZoneName", "custom");
                properties[properties.Length - 1] = ("StandardBias", "300");
                Assert.True(run.Cli("-b", From, To, properties) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "101_1|2024-03-01 06:01:00|2024-03-01 06:00:00",
                    "102_1|2024-03-01 07:01:00|2024-03-01 07:00:00",
                    "103_1|2024-03-01 08:05:00|2024-03-01 08:00:00",
                    "105_1|2024-03-01 09:01:00|2024-02-29 15:00:00",
                    "107_1|2024-03-01 03:00:00|2024-03-01 03:00:00",
                }, run.Query("SELECT key, datetime(startdate / 1000, 'unixepoch'), datetime(groupdate / 1000, 'unixepoch') FROM backupjob ORDER BY key"));
            }
        }

        [Fact]
        public void A_wrong_sql_password_ends_the_run_as_a_failed_connection_to_the_sql_engine()
        {
            using (var run = new PellaRaRun())
            {
                run.StartCatalog();
                Assert.Equal(1, run.Cli("-b", From, To, run.SqlProperties("wrong")));
                Assert.Contains("PellaRaSql.exe Failed: System.Exception: Failed to open connection to SQL engine", run.Output);
            }
        }

        [Fact]
        public void Test_connection_is_not_implemented_by_the_plugin()
        {
            using (var run = new PellaRaRun())
            {
                Assert.Equal(1, run.Cli("-tc", From, To));
                Assert.Contains("PellaRa: Managed TestConnection not implemented", run.Output);
            }
        }

        /// <summary>
        /// Playback mines a snapshot dumped before: jobs still active (status 0) and of types 18 and 46 are no backup
        /// jobs (their log lines become server events); a backup expires after the Expiration setting, a restore never.
        /// A capture path that isn't a .db3 file is refused.
        /// </summary>
        [Fact]
        public void Playback_mines_a_captured_snapshot_with_the_expiration_setting_and_refuses_other_files()
        {
            using (var run = new PellaRaRun())
            {
                string capture = run.Capture("capture");
                Assert.True(run.Cli("-b", From, To, ("PlaybackCapture", "true"), ("PlaybackPath", capture), ("Expiration", "1 Week")) == 0, run.Output);
                Assert.Contains("PellaRa: Playing back capture in " + capture, run.Output);
                Assert.Equal(new[]
                {
                    "201_1|fileserv01|C:\\Data|Full|0|0|2097152|120|2024-03-01 01:01:00|201|Nightly Files|2024-03-08 01:01:00",
                    "202_1|finsrv03|E:\\Finance|Restore|0|0|0|0|2024-03-01 02:05:00|202|Restore Finance|",
                }, run.Query(Jobs));
                Assert.Equal(new[] { "Database pruning started", "Tape engine is waiting for media" },
                    run.Query("SELECT messagetext FROM serverevent ORDER BY messagetext"));

                Assert.Equal(1, run.Cli("-b", From, To, ("PlaybackCapture", "true"), ("PlaybackPath", capture + ".bak")));
                Assert.Contains("Capture file " + capture + ".bak is not a valid PellaRa12 database snapshot", run.Output);
            }
        }
    }
}
