using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DPM.Items;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running DPM (028). Its test connection opens the DPM database through the SQL Server
    /// stand-in (stubs/SqlServer over the local MariaDB). Its backup queries (T-SQL cursors, OPENXML) can't run on
    /// the stand-in, so the backup log plays back a capture made from TestData/DPM/capture.json: the rows DPM's
    /// queries return, loaded by the plugin's own items.
    /// </summary>
    public class DpmTests
    {
        [Fact]
        public void Test_connection_logs_in_to_the_dpm_database_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                run.MariaDb(@"CREATE DATABASE IF NOT EXISTS dpmdb;
CREATE USER IF NOT EXISTS 'dpmreader'@'localhost' IDENTIFIED BY 'dpm-secret';
CREATE USER IF NOT EXISTS 'dpmreader'@'127.0.0.1' IDENTIFIED BY 'dpm-secret';
GRANT SELECT ON dpmdb.* TO 'dpmreader'@'localhost';
GRANT SELECT ON dpmdb.* TO 'dpmreader'@'127.0.0.1';");
                int port = run.StartSqlServer();
                Func<string, int> testConnection = password => run.Cli("-tc", "-s", "dpm01", "-e", "dpm", "-properties", run.Properties(
                    ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("SQLDB", "dpmdb"), ("DatabaseAuthentication", "SQL"),
                    ("SQLUserName", "dpmreader"), ("SQLPassword", password)));

                Assert.True(testConnection("dpm-secret") == 0, run.Output);
                Assert.Contains("testconnection of dpm for dpm01 succeeded.", run.Output);

                Assert.Equal(1, testConnection("wrong"));
                Assert.Contains("Exception: Login failed for user dpmreader.", run.Output);
            }
        }

        /// <summary>
        /// Disk and tape jobs take their level from the job type (a disk recovery point is reported as "Recovery Point",
        /// Differential); a tape task gives one job however many tapes it wrote, with its first tape as media; a job
        /// flagged for the cloud is followed by its Archival copy; a failed job carries its error and its failed state, each counted once;
        /// a group's job without a protected size takes the size of the group's job before it.
        /// </summary>
        [Fact]
        public void Backup_log_plays_back_the_disk_tape_and_restore_jobs_of_a_capture()
        {
            using (var run = new LocalRun())
            {
                WriteCapture(run.TaskFolder("dpm", "dpm01", "backup"));
                int exit = run.Cli("-b", "-s", "dpm01", "-e", "dpm", "-from", "2024-03-01T00:00:00Z", "-to", "2024-03-02T00:00:00Z",
                    "-properties", run.Properties(("capture", "Playback")));
                Assert.True(exit == 0, run.Output);

                Assert.Equal(new[]
                {
                    @"0|fs01.contoso.local|D:\|Synchronization|Incremental|PG-Files|1709258400000|600000|1048576|5368709120",
                    @"1|sql01.contoso.local|SALES|Synchronization|Incremental|PG-SQL|1709262000000|60000|65536|2147483648",
                    @"2|sql01.contoso.local|SALES|Recovery Point|Differential|PG-SQL|1709265600000|1200000|0|2147483648",
                    @"3|sql01.contoso.local|SALES|Archival|Archival|PG-SQL|1709265600000|1200000|0|2147483648",
                    @"4|fs01.contoso.local|D:\|Tape Backup|Archival|PG-Files|1709269200000|3600000|10737418240|",
                    @"5|fs01.contoso.local|D:\|Disk Restore|Restore|PG-Files|1709276400000|300000|4096|5368709120",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, groupname, startdate, jobduration, bytecount, " +
                             "bytes_protected FROM backupjob ORDER BY CAST(key AS INTEGER)"));
                Assert.Equal(new[]
                {
                    "No DPM error message found for the error code reported.|30111",
                    "The VSS application writer or the VSS provider is in a bad state.|30111",
                    "Job state indicates failure|FTL",
                }, run.Query("SELECT messagetext, proprietaryerrorcode FROM backupevent WHERE jobkey = '2' ORDER BY ordinal"));
                Assert.Equal(new[] { "2|3", "3|3" }, run.Query("SELECT key, errorcount FROM backupjob WHERE key IN ('2', '3') ORDER BY key"));
                Assert.Equal(3, run.Query("SELECT messagetext FROM backupevent WHERE jobkey = '3'").Count);
                Assert.Equal(new[] { "4|A00001L7|Drive1|Tape Library 1|dpm01|10737418240" },
                    run.Query("SELECT jobkey, volumename, devicename, libraryname, mediaservername, bytecount FROM mediaoperation"));
                Assert.Equal(new[] { "fs01.contoso.local\\D:" }, run.Query("SELECT groupsession FROM backupjob WHERE key = '5'"));

                // A live run (no playback) checks the server properties first.
                Assert.Equal(1, run.Cli("-b", "-s", "dpm01", "-e", "dpm", "-properties", run.Properties()));
                Assert.Contains("Error: 'SQL Server Name' server property is empty", run.Output);
            }
        }

        /// <summary>The capture of a backup run: each query's rows loaded by DiskItem or TapeItem, in the order Run reads them.</summary>
        private static void WriteCapture(string folder)
        {
            var rows = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "DPM", "capture.json")));
            PluginCapture.Write(folder, "DPM", "26A34414", "CompletedJobsCapture",
                ("SelectDiskBackups", Items<DiskItem>(rows["SelectDiskBackups"])),
                ("SelectTapeBackups", Items<TapeItem>(rows["SelectTapeBackups"])),
                ("SelectDiskRecPoints", Items<DiskItem>(rows["SelectDiskRecPoints"])),
                ("SelectOnlineRecPoints", Items<DiskItem>(rows["SelectOnlineRecPoints"])),
                ("SelectTapeRecPoints", Items<TapeItem>(rows["SelectTapeRecPoints"])),
                ("SelectDiskRestores", Items<DiskItem>(rows["SelectDiskRestores"])),
                ("SelectTapeRestores", Items<TapeItem>(rows["SelectTapeRestores"])));
        }

        private static List<T> Items<T>(JToken rows) where T : Item, new()
        {
            var table = new DataTable();
            foreach (var name in rows.Children<JObject>().SelectMany(r => r.Properties()).Select(p => p.Name).Distinct())
                table.Columns.Add(name, typeof(object));
            var items = new List<T>();
            foreach (JObject row in rows.Children<JObject>())
            {
                var dataRow = table.NewRow();
                foreach (var property in row.Properties())
                    dataRow[property.Name] = ((JValue)property.Value).Value ?? DBNull.Value;
                table.Rows.Add(dataRow);
                var item = new T();
                item.Load(dataRow);
                items.Add(item);
            }
            return items;
        }
    }
}
