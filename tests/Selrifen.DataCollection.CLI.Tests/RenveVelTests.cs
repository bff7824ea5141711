using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running RenveVel (073, PellaRa UDP) against the SQL Server stand-in, which hands on to a MariaDB
    /// database of the test's own holding the UDP console tables the plugin's queries read, as
    /// TestData/RenveVel/udp.sql makes them. Times are UTC; snapshot dates are milliseconds since 1970.
    /// </summary>
    public class RenveVelTests
    {
        private const string Server = "udp-console", User = "udp", Password = "Udp-pass-1";

        /// <summary>A LocalRun whose SQL Server stand-in reaches a fresh copy of udp.sql under a name of its own.</summary>
        private sealed class UdpDatabase : IDisposable
        {
            public readonly LocalRun Run = new LocalRun();
            public readonly string Database = "udp_" + Guid.NewGuid().ToString("N");
            public readonly int Port;

            public UdpDatabase()
            {
                Run.MariaDb($"CREATE DATABASE `{Database}`; USE `{Database}`;\n" +
                    File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "RenveVel", "udp.sql")) + $@"
                    CREATE USER IF NOT EXISTS '{User}'@'127.0.0.1' IDENTIFIED BY '{Password}';
                    GRANT ALL ON `{Database}`.* TO '{User}'@'127.0.0.1';");
                Port = Run.StartSqlServer();
            }

            /// <summary>Runs the task; the SQL server is the stand-in's address with no instance name.</summary>
            public int Cli(string task, string from, string to, string user = User, string password = Password) =>
                Run.Cli(task, "-s", Server, "-e", "RenveVel", "-from", from, "-to", to, "-properties", Run.Properties(
                    ("SQLServerName", "127.0.0.1," + Port), ("SQLInstance", ""), ("DatabaseName", Database),
                    ("SQLUsername", user), ("SQLPassword", password)));

            public void Dispose()
            {
                Run.MariaDb($"DROP DATABASE IF EXISTS `{Database}`;");
                Run.Dispose();
            }
        }

        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        [Fact]
        public void Test_connection_passes_on_a_udp_database_and_fails_on_a_wrong_password_an_empty_user_or_another_database()
        {
            using (var udp = new UdpDatabase())
            {
                Assert.True(udp.Cli("-tc", From, To) == 0, udp.Run.Output);
                Assert.Contains("Test connection successful.", udp.Run.Output);

                Assert.Equal(1, udp.Cli("-tc", From, To, password: "wrong"));
                Assert.Contains("TestConnectionException: Could not establish connection PellaRa UDP.", udp.Run.Output);
                Assert.Contains("SqlException: Login failed for user 'udp'.", udp.Run.Output);

                Assert.Equal(1, udp.Cli("-tc", From, To, user: ""));
                Assert.Contains("CollectBackupException: 'SQLUsername' property is empty.", udp.Run.Output);

                udp.Run.MariaDb($"DELETE FROM `{udp.Database}`.product_version;");
                Assert.Equal(1, udp.Cli("-tc", From, To));
                Assert.Contains("Exception: PellaRa UDP connection failed, please check if you are pointing to a valid PellaRa UDP database.", udp.Run.Output);
            }
        }

        /// <summary>
        /// The job runs ending in the window, mapped through their plan's policy where there is one: fs01's incremental
        /// and web01's host-based VM backup take the schedule of their backup method, the policy's volumes as target,
        /// its retention (7 days) for expiry and its destination type; the sizes left after compression and
        /// deduplication come from the job log. db01's failed backup has no policy: its group-less schedule is the node's
        /// description and its target the backup destination; its error log lines are errors with their UDP codes and
        /// documentation links, and the failure status ends it.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_jobs_ending_in_the_window_mapped_through_their_policies_and_logs()
        {
            using (var udp = new UdpDatabase())
            {
                Assert.True(udp.Cli("-b", From, To) == 0, udp.Run.Output);
                Assert.Equal(new[]
                {
                    @"JOBID=12, HISTID=102|db01|\\udp-console\DataStore01|Database server|0|Backup job|Full|1709258400000|1800000||10737418240|-1|-1||12",
                    "JOBID=13, HISTID=103|web01|C:, D:|Custom Full Job|3|Backup job for Host-Based VM Backup|Full|1709265600000|1200000|1709870400000|21474836480|-1|-1|Local disk or shared folder|100",
                    "JOBID=11, HISTID=101|fs01|C:, D:|Custom Incremental Job|0|Backup job|Full|1709330400000|600000|1709935200000|53687091200|644245094|536870912|Local disk or shared folder|11",
                }, udp.Run.Query(
                    "SELECT key, clientname, targetname, schedulename, levelcode, levelname, canonicallevel, startdate, jobduration, expirationdate, " +
                    "bytes_protected, bytes_compressed, bytes_postdedup, proprietarytype, groupsession FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "1|4096|UDP_10036|Error: The network is unavailable.",
                    "0|0|BOC_UDP0000|Please find more information about the error code '10114' at the following link: https://documentation.pellara.com/Pellara-UDP/Available/ErrorGuide/ENU/HTML/EMG/default.htm#Error_Message_10114.htm",
                    @"1|4096|UDP_10027|Warning: Unable to reach File share \\db01\backup.",
                    "0|0|BOC_UDP0000|We couldn't find documentation for the error code '99999'. Usually, in such cases, the error is treated as a 'Common Error or Warning Message.' Please visit the documentation link below for more information: https://documentation.pellara.com/Pellara-UDP/Available/ErrorGuide/ENU/HTML/EMG/default.htm#EMG/udp_intro_EM.htm",
                    "1|4096|BOC_UDP0004|The requested operation has failed with Status Failed",
                }, udp.Run.Query("SELECT errorcount, errorset, proprietaryerrorcode, messagetext FROM backupevent " +
                                 "WHERE jobkey = 'JOBID=12, HISTID=102' AND messagetext NOT LIKE '%started at%' AND messagetext NOT LIKE '%finished%at%' ORDER BY ordinal"));
                // The error log lines make the job's end an error of no error set.
                Assert.Equal(new[] { "1|0|BOC_UDP0000|Backup job: Finished with errors at" },
                    udp.Run.Query("SELECT errorcount, errorset, proprietaryerrorcode, substr(messagetext, 1, 35) FROM backupevent " +
                                  "WHERE jobkey = 'JOBID=12, HISTID=102' AND messagetext LIKE '%finished with errors%'"));
                Assert.Equal(new[] { "Backup Type|Backup job", "Encrypted|Yes" },
                    udp.Run.Query("SELECT columnname, columnvalue FROM backupjobextension WHERE jobkey = 'JOBID=11, HISTID=101' ORDER BY columnname"));
                Assert.Equal(new[] { "db01|Physical Machine", "fs01|Physical Machine", "web01|Virtual Machine" },
                    udp.Run.Query("SELECT clientname, canonical_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "9.2.6034" }, udp.Run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        [Fact]
        public void Backup_log_of_a_window_without_jobs_holds_the_sql_server_as_the_only_client()
        {
            using (var udp = new UdpDatabase())
            {
                Assert.True(udp.Cli("-b", "2024-03-05T00:00:00Z", "2024-03-06T00:00:00Z") == 0, udp.Run.Output);
                Assert.Empty(udp.Run.Query("SELECT key FROM backupjob"));
                Assert.Equal(new[] { "127.0.0.1," + udp.Port }, udp.Run.Query("SELECT clientname FROM client"));
            }
        }
    }
}
