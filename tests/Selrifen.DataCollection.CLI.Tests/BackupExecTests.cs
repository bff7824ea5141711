using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running BackupExec (077) against the SQL Server stand-in, which hands on to a MariaDB database
    /// of the test's own holding the Backup Exec database (BEDB) as TestData/BackupExec/bedb.sql makes it. The job logs
    /// (XML files on the media server's share, reached through Windows networking) and the media queries can't be
    /// had here: those runs play back captures (TestData/BackupExec/captures, and a capture of the backup log run whose
    /// job logs are TestData/BackupExec/joblogs). BEDB times are taken as they read; snapshot dates are milliseconds
    /// since 1970.
    /// </summary>
    public class BackupExecTests
    {
        private const string Plugin = "backupexec2012", Server = "mediasrv01", User = "bex", Password = "Bex-pass-1";
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";
        private static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "BackupExec");

        /// <summary>A LocalRun whose SQL Server stand-in reaches a fresh copy of bedb.sql under a name of its own.</summary>
        private sealed class Bedb : IDisposable
        {
            public readonly LocalRun Run = new LocalRun();
            public readonly string Database = "bedb_" + Guid.NewGuid().ToString("N");
            public readonly int Port;

            public Bedb()
            {
                Run.MariaDb($"CREATE DATABASE `{Database}`; USE `{Database}`;\n" + File.ReadAllText(Path.Combine(Data, "bedb.sql")) + $@"
                    CREATE USER IF NOT EXISTS '{User}'@'127.0.0.1' IDENTIFIED BY '{Password}';
                    CREATE USER IF NOT EXISTS '{User}'@'localhost' IDENTIFIED BY '{Password}';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'127.0.0.1';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'localhost';");
                Port = Run.StartSqlServer();
            }

            public int Cli(string task, string password = Password, params (string, string)[] more) =>
                Run.Cli(new[] { task, "-s", Server, "-e", Plugin, "-from", From, "-to", To, "-properties", Run.Properties(new[]
                {
                    ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + Port), ("SQLDatabase", Database), ("SQLUsername", User),
                    ("SQLPassword", password), ("IgnoreXmlLogFiles", "true"),
                }.Concat(more).ToArray()) });

            public void Dispose()
            {
                Run.MariaDb($"DROP DATABASE IF EXISTS `{Database}`;");
                Run.Dispose();
            }
        }

        /// <summary>Removes the snapshots of the runs so far, so that Query reads the next run's.</summary>
        private static void ClearSnapshots(LocalRun run, string task)
        {
            foreach (string file in Directory.GetFiles(run.TaskFolder(Plugin, Server, task), "beupdate-*.db"))
                File.Delete(file);
        }

        private static void Sqlite(string database, string sql)
        {
            using (var process = Process.Start(new ProcessStartInfo("sqlite3", "\"" + database + "\"")
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardError = true,
            }))
            {
                process.StandardInput.Write(sql);
                process.StandardInput.Close();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                Assert.True(process.ExitCode == 0, error);
            }
        }

        [Fact]
        public void Test_connection_logs_in_to_bedb_and_fails_on_a_wrong_sql_password()
        {
            using (var bedb = new Bedb())
            {
                Assert.True(bedb.Cli("-tc") == 0, bedb.Run.Output);
                Assert.Contains("testconnection of " + Plugin + " for " + Server + " succeeded.", bedb.Run.Output);

                Assert.Equal(1, bedb.Cli("-tc", "wrong"));
                Assert.Contains("Exception: Failed to connect to SQL server:Login failed for user 'bex'.", bedb.Run.Output);
            }
        }

        /// <summary>
        /// The job history details ending in the window, one job each: fs01's full backup to tape (its repeated detail row
        /// and the run that found nothing to do left out), db01's failed incremental (its final error without a known
        /// text gets the code in hex and the category's error set), the VM web01 (client from the VMware resource name)
        /// and a restore. The run still going is skipped, the media written to is an operation of its job, and BE_MP
        /// is the server version.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_jobs_ending_in_the_window_with_their_errors_and_media_operations()
        {
            using (var bedb = new Bedb())
            {
                Assert.True(bedb.Cli("-b") == 0, bedb.Run.Output);
                Assert.Contains("Skipping job in progress with start time:03/01/2024 22:00:00", bedb.Run.Output);
                Assert.Equal(new[]
                {
                    "20000000-0000-0000-0000-000000000012|fs01|C:|Full|Nightly Files|1709254800000|1800000|1073741824|1073741824|2147483648|1709861400000|LTO-6|Tape",
                    "20000000-0000-0000-0000-000000000002|db01|E:|Incremental|SQL Weekly|1709262000000|540000|104857600|104857600|104857600|1709348940000|Backup-to-disk folder|Disk",
                    @"20000000-0000-0000-0000-000000000003|web01|VMVCB::\\vc01\VCGuestVm\(DC)dc1(DC)\vm\web01|Full|Nightly Files|1709269200000|1200000|5368709120|10737418240|53687091200|1710480000000|Backup-to-disk folder|Disk",
                    "20000000-0000-0000-0000-000000000004|fs01|C:|Restore||1709294400000|300000|5242880|5242880|5242880|1709294700000|LTO-6|Tape",
                }, bedb.Run.Query(
                    "SELECT key, clientname, targetname, levelname, policyname, startdate, jobduration, bytecount, bytes_backed_up, " +
                    "bytes_protected, expirationdate, proprietarytype, canonicaltype FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "20000000-0000-0000-0000-000000000002|1|64|E0008488|A failure occurred querying the Writer status.",
                    "20000000-0000-0000-0000-000000000002|1|4096|BEX_E321|Job completion status: Failed",
                    "20000000-0000-0000-0000-000000000012|0|0|BOC_N0000|Job completion status: Success",
                    "20000000-0000-0000-0000-000000000012|0|0|BOC_N0000|1073741824 bytes written to media 'TAPE0001' (device = 'Tape drive 0001', library='Robotic library 0001')",
                }, bedb.Run.Query("SELECT jobkey, errorcount, errorset, proprietaryerrorcode, messagetext FROM backupevent " +
                                  "WHERE jobkey LIKE '%0002' OR jobkey LIKE '%0012' ORDER BY jobkey, ordinal"));
                Assert.Equal(new[] { "20000000-0000-0000-0000-000000000012|TAPE0001|Tape drive 0001|Robotic library 0001|MEDIASRV01|1073741824|Write" },
                    bedb.Run.Query("SELECT jobkey, volumename, devicename, libraryname, mediaservername, bytecount, operation FROM mediaoperation"));
                Assert.Equal(new[] { "db01", "fs01", "web01" }, bedb.Run.Query("SELECT clientname FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "latestcompletiondate|1709294700000", "serverversion|22.1" },
                    bedb.Run.Query("SELECT name, value FROM misc WHERE name IN ('serverversion', 'latestcompletiondate') ORDER BY name"));
            }
        }

        [Fact]
        public void A_run_in_progress_at_one_collection_is_collected_by_the_next_once_done_though_it_ended_in_the_earlier_window()
        {
            using (var bedb = new Bedb())
            {
                Assert.True(bedb.Cli("-b") == 0, bedb.Run.Output);
                Assert.Empty(bedb.Run.Query("SELECT key FROM backupjob WHERE key LIKE '%0005'"));
                ClearSnapshots(bedb.Run, "backup");

                bedb.Run.MariaDb($@"USE `{bedb.Database}`;
                    UPDATE JobHistorySummary SET FinalJobStatus = 2, IsJobActive = 0 WHERE JobHistoryID = '10000000-0000-0000-0000-000000000005';
                    UPDATE JobHistoryDetail SET JobStatus = 2 WHERE JobHistoryID = '10000000-0000-0000-0000-000000000005';");
                Assert.True(bedb.Run.Cli("-b", "-s", Server, "-e", Plugin, "-from", "2024-03-02T00:00:00Z", "-to", "2024-03-03T00:00:00Z",
                    "-properties", bedb.Run.Properties(("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + bedb.Port), ("SQLDatabase", bedb.Database),
                        ("SQLUsername", User), ("SQLPassword", Password), ("IgnoreXmlLogFiles", "true"))) == 0, bedb.Run.Output);
                Assert.Equal(new[] { "20000000-0000-0000-0000-000000000005|fs01|1709330400000" },
                    bedb.Run.Query("SELECT key, clientname, startdate FROM backupjob"));
            }
        }

        /// <summary>
        /// A capture of the backup log run with the job logs it couldn't read put in: played back, each job gets the
        /// messages of its set in its log (from the NewLine before it), a restore those of the restore, and the
        /// conversion of a machine to a virtual one becomes a job of its own. Messages are typed by their tag or text.
        /// </summary>
        [Fact]
        public void Backup_log_played_back_from_a_capture_holds_the_messages_of_the_job_logs()
        {
            using (var bedb = new Bedb())
            {
                Assert.True(bedb.Cli("-b", Password, ("CaptureMode", "Capture")) == 0, bedb.Run.Output);
                ClearSnapshots(bedb.Run, "backup");

                XNamespace ns = "http://schemas.datacontract.org/2004/07/BackupExec", z = "http://schemas.microsoft.com/2003/10/Serialization/";
                var logs = new XElement(ns + "ArrayOfJobLog", new XAttribute(XNamespace.Xmlns + "z", z),
                    Directory.GetFiles(Path.Combine(Data, "joblogs")).Select(file => new XElement(ns + "JobLog",
                        new XElement(ns + "JobLogFileName", Path.GetFileName(file)),
                        new XElement(ns + "JobLogText", File.ReadAllText(file)))));
                Sqlite(Path.Combine(bedb.Run.TaskFolder(Plugin, Server, "backup"), "JobsCapture.db"),
                    "UPDATE captureData SET data = '" + logs.ToString(SaveOptions.DisableFormatting).Replace("'", "''") + "' WHERE tag = 'JobLogsTag';");

                Assert.True(bedb.Run.Cli("-b", "-s", Server, "-e", Plugin, "-from", From, "-to", To,
                    "-properties", bedb.Run.Properties(("CaptureMode", "Playback"))) == 0, bedb.Run.Output);
                Assert.Equal(new[]
                {
                    "Full|fs01|0|0|Drive Name: Tape drive 0001",
                    "Full|fs01|0|0|Media Label: TAPE0001",
                    @"Full|fs01|0|0|\\fs01\C:",
                    @"Full|fs01|1|64|Access denied to file C:\pagefile.sys.",
                    "Full|fs01|0|0|3 items were skipped.",
                    "Full|fs01|0|0|Job completion status: Success",
                    "Full|fs01|0|0|1073741824 bytes written to media 'TAPE0001' (device = 'Tape drive 0001', library='Robotic library 0001')",
                    @"Full|web01|0|0|VMVCB::\\vc01\VCGuestVm\(DC)dc1(DC)\vm\web01",
                    "Full|web01|0|0|Backup set #3 on storage media #1",
                    "Full|web01|0|0|Job completion status: Success",
                    "Restore|fs01|0|0|Restore set: \\\\fs01\\C:",
                    "Restore|fs01|0|0|10 files restored.",
                    "Restore|fs01|0|0|Job completion status: Success",
                    "VM Conversion|vc01|0|0|Source Physical machine name: web01",
                    "VM Conversion|vc01|0|0|Conversion type: Full",
                    "VM Conversion|vc01|0|0|Destination virtual machine name: web01-standby",
                    "VM Conversion|vc01|0|0|Target datastore name: datastore2",
                    "VM Conversion|vc01|0|0|The conversion to a virtual machine completed.",
                    "VM Conversion|vc01|0|0|Job completion status: Success",
                }, bedb.Run.Query(
                    "SELECT b.levelname, b.clientname, e.errorcount, e.errorset, e.messagetext FROM backupjob b JOIN backupevent e ON e.jobkey = b.key " +
                    "WHERE b.levelname <> 'Incremental' ORDER BY b.levelname, b.clientname, e.ordinal"));
            }
        }

        /// <summary>
        /// The policies but the built-in one; a schedule per task definition whose schedule data reads (the
        /// incremental's doesn't), with a copy to the job's media set, and the conversion to virtual the full's options
        /// ask for; the servers of the policies' jobs; their selections, a resource excluded in part marked "(Partial)"
        /// and one excluded whole left out.
        /// </summary>
        [Fact]
        public void Policy_holds_the_policies_schedules_copies_clients_and_selected_targets()
        {
            using (var bedb = new Bedb())
            {
                Assert.True(bedb.Cli("-p") == 0, bedb.Run.Output);
                Assert.Equal(new[] { "b0000000-0000-0000-0000-000000000001|Nightly Files|Standard", "b0000000-0000-0000-0000-000000000002|SQL Weekly|Rotation" },
                    bedb.Run.Query("SELECT policy_id, policy_name, policy_type FROM policy_info ORDER BY policy_name"));
                Assert.Equal(new[]
                {
                    "Convert To Virtual|Snapshot|After backup|Convert Physical To Virtual|Keep Data for 1 Week|168",
                    "Nightly Files-Full|Full|Daily|Every day at 22:00|Keep Data for 1 Week|168",
                    "SQL Weekly-Duplicate|Duplicate|Weekly|Sundays at 06:00|Keep Data for 4 Weeks|672",
                }, bedb.Run.Query("SELECT s.schedule_name, s.canonical_level, s.schedule_type, s.description, c.residence, c.retention_units " +
                                  "FROM policy_schedule s JOIN policy_copy c ON c.schedule_id = s.schedule_id ORDER BY s.schedule_name"));
                Assert.Equal(new[]
                {
                    "b0000000-0000-0000-0000-000000000001~fs01|Windows Server 2019",
                    "b0000000-0000-0000-0000-000000000001~web01|VMware vCenter 8.0",
                    "b0000000-0000-0000-0000-000000000002~db01|Windows Server 2016",
                }, bedb.Run.Query("SELECT client_id, client_platform FROM policy_client ORDER BY client_id"));
                Assert.Equal(new[]
                {
                    @"b0000000-0000-0000-0000-000000000001~fs01|C:\Data",
                    @"b0000000-0000-0000-0000-000000000001~web01|VMVCB::\\vc01\VCGuestVm\(DC)dc1(DC)\vm\web01",
                    "b0000000-0000-0000-0000-000000000002~db01|E: (Partial)",
                }, bedb.Run.Query("SELECT client_id, target_name FROM policy_target ORDER BY client_id"));
            }
        }

        /// <summary>Plays back TestData/BackupExec/captures/&lt;name&gt;.sql (and the empty default capture) for the task.</summary>
        private static void PlaceCapture(LocalRun run, string task, string name)
        {
            string folder = run.TaskFolder(Plugin, Server, task);
            foreach (string capture in new[] { "capture", name })
                Sqlite(Path.Combine(folder, capture + ".db"), File.ReadAllText(Path.Combine(Data, "captures", capture + ".sql")));
        }

        [Fact]
        public void Media_inventory_played_back_holds_the_devices_pools_volumes_and_images_with_repeated_volume_names_numbered()
        {
            using (var run = new LocalRun())
            {
                PlaceCapture(run, "mediainventory", "MediaInventoryCapture");
                Assert.True(run.Cli("-mi", "-s", Server, "-e", Plugin, "-properties", run.Properties(("CaptureMode", "Playback"))) == 0, run.Output);
                Assert.Equal(new[] { "Disk storage 0001||1|Backup-to-disk folder", "Tape drive 0001|Robotic library 0001|0|LTO-6" },
                    run.Query("SELECT devicename, libraryname, status, typename FROM media_device_inventory_record ORDER BY devicename"));
                Assert.Equal(new[] { "Keep Data for 1 Week|2147483648|3221225472|Tape", "Scratch Media|3221225472|3221225472|Tape" },
                    run.Query("SELECT poolname, bytecount, capacity, canonicaltype FROM media_pool_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { "TAPE0001|3|4", "TAPE0002|0|1", "TAPE0002-0|5|3", "TAPE0002-1|6|3" },
                    run.Query("SELECT volumename, slotnumber, status FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[] { "fs01|Keep Data for 1 Week|1073741824|1709861400000" },
                    run.Query("SELECT clientname, poolname, bytecount, expiration FROM media_image_inventory_record"));
            }
        }

        [Fact]
        public void Media_activity_played_back_holds_the_mounts_and_sets_the_mount_completion_date_to_the_window_end()
        {
            using (var run = new LocalRun())
            {
                PlaceCapture(run, "mediaop", "MediaActivityCapture");
                Assert.True(run.Cli("-mo", "-s", Server, "-e", Plugin, "-from", From, "-to", To,
                    "-properties", run.Properties(("CaptureMode", "Playback"))) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "TAPE0001|Tape drive 0001|Robotic library 0001|1709254740000|1709256660000",
                    "TAPE0001|Tape drive 0001|Robotic library 0001|1709294340000|1709294700000",
                }, run.Query("SELECT volumename, devicename, libraryname, mountdate, unmountdate FROM media_mount ORDER BY mountdate"));
                Assert.Equal(new[] { "1709337600000" }, run.Query("SELECT value FROM misc WHERE name = 'mountlatestcompletiondate'"));
            }
        }
    }
}
