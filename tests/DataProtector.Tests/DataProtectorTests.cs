using System.Linq;
using Xunit;

namespace DataProtector.Tests
{
    /// <summary>
    /// The legacy start running Data Protector (132) on the cell manager's REST API (HttpStub, TestData/Rest) and on
    /// its internal database (PostgreSQL, TestData/idb.sql). Snapshot dates are milliseconds since 1970, shown as UTC.
    /// </summary>
    public class DataProtectorTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        /// <summary>
        /// The sessions of the window, asked for by the cell manager's days around it: a session the internal
        /// database details (omnidb through the CLI bridge) gives one job per object, with its client, object, size
        /// and times; a failed session's error (session-errors) is its event, with the error's object as target;
        /// its level is the session's mode. The running session 2024/03/01-3 and 2024/02/27-1, found outside the
        /// window and not yet collected, are left incomplete in the session cache and collected by the recheck that
        /// follows; the in-progress 2024/03/01-4 is no backup job, nor is an error of 2024/03/01-1 that names no session type.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_sessions_of_the_window_with_their_objects_and_errors()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-b", DataProtectorRun.CellManager, From, To, run.RestProperties()) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "2024/02/27-1_0|Unknown|fileserv01:/data|full|Full|0|1073741824|2024-02-27 01:00:00|1800000|Daily_FS|Daily_FS_FileSystem",
                    "2024/03/01-1_0|fileserv01|/data|full|Full|0|2147483648|2024-03-01 01:00:05|1775000|Daily_FS|Daily_FS_FileSystem",
                    "2024/03/01-2_0|Unknown|OB2BAR_SQL|incr|Incremental|1|0|2024-03-01 02:00:00|300000|finance|finance_MSSQL",
                    "2024/03/01-3_0|Unknown|fileserv01:/home|full|Full|0|536870912|2024-03-01 23:00:00||Weekly_FS|Weekly_FS_FileSystem",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, errorcount, bytecount, datetime(startdate / 1000, 'unixepoch'), " +
                    "jobduration, groupname, policyname FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "1|[Major] From: OB2BAR_SQL@sqlhost02 \"finance\"  Time: 3/1/2024 2:05:00 AM" },
                    run.Query("SELECT errorcount, messagetext FROM backupevent WHERE jobkey = '2024/03/01-2_0'").Take(1));
            }
        }

        /// <summary>
        /// In-progress jobs: the sessions in progress, and the runs the scheduler plans for the next days, keyed by
        /// specification, start and occurrence, with the specification's client.
        /// </summary>
        [Fact]
        public void In_progress_jobs_are_the_sessions_in_progress_and_the_scheduled_runs()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-ip", DataProtectorRun.CellManager, From, To, run.RestProperties()) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "|2024/03/01-4_0|Unknown|Oracle8 erp|2024-03-01 23:30:00|600",
                    "Daily full at 01:00|FileSystem Daily_FS_20240302_01_00_#1|Future|fileserv01|2024-03-02 01:00:00|0",
                    "Daily full at 01:00|FileSystem Daily_FS_20240303_01_00_#2|Future|fileserv01|2024-03-03 01:00:00|0",
                }, run.Query("SELECT CASE WHEN status = 'Future' THEN description ELSE '' END, key, status, CASE WHEN status = 'Future' THEN clientname ELSE targetname END, " +
                    "datetime(startdatetime / 1000, 'unixepoch'), backupdurationseconds FROM backupjob_inprogress ORDER BY key"));
            }
        }

        /// <summary>
        /// Media inventory from the REST API: pools with their used and total space, the volumes of the media list
        /// with their protection end, the images of the media written in the last 90 days, and the drives of each
        /// library.
        /// </summary>
        [Fact]
        public void Media_inventory_from_the_rest_api_holds_pools_volumes_images_and_drives()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-mi", DataProtectorRun.CellManager, null, null, run.RestProperties()) == 0, run.Output);
                Assert.Equal(new[] { "Default LTO|409600|3072000|Tape|LTO-Ultrium" },
                    run.Query("SELECT poolname, bytecount, capacity, canonicaltype, proprietarytype FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "[LTO001] Default LTO_1|Default LTO|409600|1536000|2024-03-31 01:30:00" },
                    run.Query("SELECT volumename, poolname, bytecount, capacity, datetime(allocationdate / 1000, 'unixepoch') FROM media_volume_inventory_record"));
                Assert.Equal(new[] { "fileserv01|Default LTO|Daily_FS_FileSystem|409600" },
                    run.Query("SELECT clientname, poolname, mediagroupname, bytecount FROM media_image_inventory_record"));
                Assert.Equal(new[] { "LIB1_DRV1|LIB1|cm01", "LIB1_DRV2|LIB1|cm01" },
                    run.Query("SELECT devicename, libraryname, mediaservername FROM media_device_inventory_record ORDER BY devicename"));
            }
        }

        /// <summary>
        /// Media inventory from the internal database: pools (used space of permanently protected media, the pool's
        /// media class for its type), cartridges, the image totals of each drive host, the drives of each library.
        /// </summary>
        [Fact]
        public void Media_inventory_from_the_internal_database_holds_its_pools_cartridges_and_drives()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-mi", "127.0.0.1", null, null, run.IdbProperties()) == 0, run.Output);
                Assert.Equal(new[] { "Default File|0|0|Disk|B2D_FILE", "Default LTO|409600000|3072000000|Tape|LTO-ULTRIUM" },
                    run.Query("SELECT poolname, bytecount, capacity, canonicaltype, proprietarytype FROM media_pool_inventory_record ORDER BY poolname"));
                Assert.Equal(new[] { "LTO001|LIB1|cm01|409600000|1536000000|2024-03-01 01:00:00", "LTO002|LIB1|cm01|0|1536000000|2024-02-29 01:00:00" },
                    run.Query("SELECT volumename, libraryname, mediaservername, bytecount, capacity, datetime(creationdate / 1000, 'unixepoch') FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[] { "LIB1_DRV1|LIB1|cm01", "LIB1_DRV2|LIB1|cm01" },
                    run.Query("SELECT devicename, libraryname, mediaservername FROM media_device_inventory_record ORDER BY devicename"));
            }
        }

        /// <summary>
        /// Policies from the REST API: one policy a specification (its name turned "name_type"), with its
        /// schedules, its client and target, and the clients the configuration server lists.
        /// </summary>
        [Fact]
        public void Policies_from_the_rest_api_are_the_specifications_with_their_schedules_and_clients()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-p", DataProtectorRun.CellManager, null, null, run.RestProperties()) == 0, run.Output);
                Assert.Equal(new[] { "Daily_FS_FileSystem|Backup|Daily full at 01:00", "finance_MSSQL|Backup|" },
                    run.Query("SELECT policy_name, policy_type, policy_description FROM policy_info ORDER BY policy_name"));
                Assert.Equal(new[] { "Daily_FS_FileSystem|Daily full at 01:00" },
                    run.Query("SELECT i.policy_name, s.schedule_name FROM policy_schedule s JOIN policy_info i ON i.policy_id = s.policy_id"));
                Assert.Equal(new[] { "Daily_FS_FileSystem|fileserv01", "finance_MSSQL|sqlhost02" },
                    run.Query("SELECT i.policy_name, c.client_name FROM policy_client c JOIN policy_info i ON i.policy_id = c.policy_id ORDER BY i.policy_name"));
                Assert.Equal(new[] { "fileserv01|gnu-x86_64-linux-5.14", "sqlhost02|microsoft i386 wNT-10.0-S" },
                    run.Query("SELECT clientname, client_os FROM client ORDER BY clientname"));
            }
        }

        /// <summary>
        /// Backup log from the cell manager's command line over SSH (plink): the sessions omnidb lists for the window
        /// and the seven days before it (the longest backup), each finished backup session as a session job that
        /// takes its messages (the lines of each joined, tabs as spaces, the last one too), plus one job per object
        /// omnirpt reports, with the object's mode as level, its size (kB), files, errors and protection end; the
        /// aborted restore is not collected. The version is omnicc's.
        /// </summary>
        [Fact]
        public void Backup_log_from_the_command_line_holds_the_sessions_and_their_objects()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-b", "127.0.0.1", From, To, run.CommandLineProperties()) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "2024/03/01-1_0|fileserv01|Daily_FS|other|Other|0|0|0|2024-03-01 01:00:05|1795000|",
                    "2024/03/01-1_1|fileserv01|/data|full|Full|1|2147483648|1200|2024-03-01 01:00:10|1710000|2024-03-31 01:28:40",
                    "2024/03/01-1_2|fileserv01|/home|full|Full|0|1073741824|300|2024-03-01 01:05:00|900000|2024-03-31 01:20:00",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, errorcount, bytecount, filecount, datetime(startdate / 1000, 'unixepoch'), " +
                    "jobduration, CASE WHEN expirationdate > 0 THEN datetime(expirationdate / 1000, 'unixepoch') ELSE '' END FROM backupjob ORDER BY key"));
                Assert.Equal(new[]
                {
                    "Backup session 2024/03/01-1 started.",
                    "fileserv01:/data/locked.db Cannot open: ([13] Permission denied) => not backed up.",
                    "Backup Statistics: Session Queuing Time (hours) 0.00 Completed Disk Agents 2 Failed Disk Agents 0",
                }, run.Query("SELECT messagetext FROM backupevent WHERE jobkey = '2024/03/01-1_0' ORDER BY eventdate"));
                Assert.Equal(new[] { "11.00.110" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>
        /// The command line is asked for the window with slashes in its dates whatever the culture the CLI runs under
        /// (German writes dates with dots).
        /// </summary>
        [Fact]
        public void Backup_log_from_the_command_line_asks_for_the_window_in_the_same_form_under_any_culture()
        {
            using (var run = new DataProtectorRun { Language = "de_DE.UTF-8" })
            {
                Assert.True(run.Cli("-b", "127.0.0.1", From, To, run.CommandLineProperties()) == 0, run.Output);
                Assert.Equal(new[] { "2024/03/01-1_0", "2024/03/01-1_1", "2024/03/01-1_2" }, run.Query("SELECT key FROM backupjob ORDER BY key"));
            }
        }

        /// <summary>
        /// Test connection signs in to the REST API for backups, policies and storage, opens the internal database
        /// when storage comes from there, and runs omnicc over SSH when backups come from the command line; each
        /// failure is reported.
        /// </summary>
        [Fact]
        public void Test_connection_signs_in_and_reports_a_refused_password_or_database_login()
        {
            using (var run = new DataProtectorRun())
            {
                Assert.True(run.Cli("-tc", DataProtectorRun.CellManager, null, null, run.RestProperties()) == 0, run.Output);
                Assert.Contains("hpdp: Storage test connection successful", run.Output);

                Assert.Equal(1, run.Cli("-tc", DataProtectorRun.CellManager, null, null, run.RestProperties(password: "wrong")));
                Assert.Contains("hpdp: Backup test connection error: HTTP status code: Unauthorized (401).", run.Output);
                Assert.Contains("hpdp: Policy test connection error: HTTP status code: Unauthorized (401).", run.Output);

                var idb = run.RestProperties().Concat(run.IdbProperties(password: "wrong")).ToArray();
                Assert.Equal(1, run.Cli("-tc", "127.0.0.1", null, null, idb));
                Assert.Contains("password authentication failed for user \"selrifen_reader\"", run.Output);

                Assert.True(run.Cli("-tc", "127.0.0.1", null, null, run.RestProperties().Concat(run.CommandLineProperties()).ToArray()) == 0, run.Output);
                Assert.Equal(1, run.Cli("-tc", "127.0.0.1", null, null, run.RestProperties().Concat(run.CommandLineProperties(password: "wrong")).ToArray()));
                Assert.Contains("Error found while accessing backup data:'Access to server 127.0.0.1 denied.", run.Output);
            }
        }
    }
}
