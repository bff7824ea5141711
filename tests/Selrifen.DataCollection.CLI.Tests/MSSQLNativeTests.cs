using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running MSSQL (052 MSSQLNative) against the SQL Server stand-in (stubs/SqlServer over the local
    /// MariaDB), which holds msdb as TestData/MSSQL/msdb.sql makes it.
    /// </summary>
    public class MSSQLNativeTests
    {
        [Fact]
        public void Test_connection_logs_in_to_msdb_and_fails_on_a_wrong_password()
        {
            using (var run = new LocalRun())
            {
                run.MariaDb(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "MSSQL", "msdb.sql")));
                int port = run.StartSqlServer();
                Func<string, int> testConnection = password => run.Cli("-tc", "-s", "sql01", "-e", "MSSQL", "-properties", run.Properties(
                    ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("DatabaseAuthentication", "SQL"),
                    ("Username", "collector"), ("Password", password)));

                Assert.True(testConnection("sql-secret") == 0, run.Output);
                Assert.Contains("MSSQL: Finished testing connection, connected.", run.Output);

                Assert.Equal(1, testConnection("wrong"));
                Assert.Contains("SqlException: Login failed for user 'collector'.", run.Output);
            }
        }

        [Fact]
        public void Backup_log_maps_backups_restores_and_the_failed_backup_of_this_server_in_the_window()
        {
            using (var run = Start(out var properties))
            {
                Assert.True(run.Cli("-b", "-s", "sql01", "-e", "MSSQL", "-from", "2024-03-01T00:00:00Z", "-to", "2024-03-02T00:00:00Z", "-properties", properties) == 0, run.Output);

                Assert.Equal(new[]
                {
                    "1709265600000_|Inventory|Database|Full|4096|",
                    @"1_a1|Sales|Database|Full|0|D:\Data\Sales.mdf",
                    @"1_a2|Sales|Database|Full|0|L:\Log\Sales_log.ldf",
                    "2_|Sales|Log|Transaction Log|0|",
                    @"3_1|HR|Restore Database|Restore|0|D:\Backup\HR_diff.bak",
                }, run.Query("SELECT key, clientname, levelname, canonicallevel, errorset, targetname FROM backupjob ORDER BY key"));
                Assert.Equal(new[] { "HR", "Sales" }, run.Query("SELECT clientname FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "latestcompletiondate|1709272860000", "serverversion|15.0.4138.2" },
                    run.Query("SELECT name, value FROM misc WHERE name IN ('serverversion', 'latestcompletiondate') ORDER BY name"));
            }
        }

        [Fact]
        public void Backup_log_takes_a_backup_written_to_a_permanent_disk_device()
        {
            using (var run = Start(out var properties))
            {
                run.MariaDb("UPDATE msdb.backupmediafamily SET device_type = 102 WHERE media_set_id = 12;");
                Assert.True(run.Cli("-b", "-s", "sql01", "-e", "MSSQL", "-from", "2024-03-01T00:00:00Z", "-to", "2024-03-02T00:00:00Z", "-properties", properties) == 0, run.Output);

                Assert.Equal(new[] { "2_|A permanent backup device" }, run.Query("SELECT key, canonicaltype FROM backupjob WHERE key = '2_'"));
            }
        }

        [Fact]
        public void Policy_lists_every_database_but_tempdb_as_a_cmdb_client_needing_backup()
        {
            using (var run = Start(out var properties))
            {
                Assert.True(run.Cli("-p", "-s", "sql01", "-e", "MSSQL", "-properties", properties) == 0, run.Output);

                Assert.Equal(new[] { "HR|HR|1", "Sales|Sales|1", "master|master|1", "model|model|1", "msdb|msdb|1" },
                    run.Query("SELECT cmdb_backup_client_name, clientnickname, backup_required FROM cmdb_client ORDER BY cmdb_backup_client_name"));
            }
        }

        private static LocalRun Start(out string properties)
        {
            var run = new LocalRun();
            run.MariaDb(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "MSSQL", "msdb.sql")));
            int port = run.StartSqlServer();
            properties = run.Properties(("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + port), ("DatabaseAuthentication", "SQL"),
                ("Username", "collector"), ("Password", "sql-secret"));
            return run;
        }
    }
}
