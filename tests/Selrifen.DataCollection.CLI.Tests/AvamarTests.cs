using System;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The Avamar plugin (010) run by the legacy start against PostgreSQL holding the mcdb views it reads
    /// (TestData/Avamar/mcdb.sql). The backup log widens the window to 3 days before and 2 after; the
    /// activity of 2024-02-20 stays outside it, and the "Capacity Report" activity is no job.
    /// </summary>
    public class AvamarTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static readonly string Script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", "Avamar", "mcdb.sql");

        private static string Properties(LocalRun run, PostgresDatabase db, string password, int port) =>
            run.Properties(("Port", port.ToString()), ("Database", db.Name), ("uid", PostgresDatabase.User), ("pwd", password));

        private static void Collect(LocalRun run, PostgresDatabase db, string task)
        {
            int exit = run.Cli(task, "-s", "127.0.0.1", "-e", "Avamar", "-from", From, "-to", To,
                "-properties", Properties(run, db, PostgresDatabase.Password, PostgresDatabase.Port));
            Assert.True(exit == 0, run.Output);
        }

        [Fact]
        public void Test_connection_passes_with_good_credentials_and_fails_on_a_wrong_password_or_a_closed_port()
        {
            using (var db = new PostgresDatabase("mcdb", Script))
            using (var run = new LocalRun())
            {
                Assert.True(run.Cli("-tc", "-s", "127.0.0.1", "-e", "Avamar", "-properties", Properties(run, db, PostgresDatabase.Password, PostgresDatabase.Port)) == 0, run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "127.0.0.1", "-e", "Avamar", "-properties", Properties(run, db, "wrong", PostgresDatabase.Port)));
                Assert.Contains("PostgresException: 28P01: password authentication failed", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "127.0.0.1", "-e", "Avamar", "-properties", Properties(run, db, PostgresDatabase.Password, LegacyRun.ClosedPort())));
                Assert.Contains("Connection refused", run.Output);
            }
        }

        [Fact]
        public void Backup_log_holds_the_activities_and_replications_of_the_widened_window_with_their_status_codes()
        {
            using (var db = new PostgresDatabase("mcdb", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-b");

                Assert.Equal(new[]
                {
                    "9170925300001|web01.corp|/var/www|Incremental|2|/Daily|1709258400000|1800000|1048576|1711850400000|Disk|0|0",
                    "9170925300002|db01.corp|C:\\Data|Incremental|2|/Daily|1709265600000|3600000|0|1711857600000|Data Domain|1|4096",
                    "9170925300010|web01.corp|Replication Source /clients|Replication Read|13|Unavailable|1709272800000|1200000|524288|0|Disk|0|0",
                }, run.Query("SELECT key, clientname, targetname, canonicallevel, levelcode, schedulename, startdate, jobduration, bytecount, " +
                             "expirationdate, canonicaltype, errorcount, errorset FROM backupjob ORDER BY startdate"));

                // The status code and a non-zero error code each give an event; an unknown code is reported as such.
                Assert.Equal(new[]
                {
                    "9170925300002|9|16384|10007|Unrecognized status code.",
                    "9170925300002|10|4096|30999|Activity failed - client error(s).",
                }, run.Query("SELECT jobkey, ordinal, errorset, proprietaryerrorcode, messagetext FROM backupevent WHERE errorcount = 1 ORDER BY ordinal"));

                Assert.Equal(new[] { "19.4.0-124" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "1709274000000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>A job's extended backup type is the value of its dataset's brtype command, else Full.</summary>
        [Fact]
        public void Backup_log_gives_a_job_the_backup_type_of_its_dataset_command()
        {
            using (var db = new PostgresDatabase("mcdb", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-b");

                Assert.Equal(new[] { "9170925300001|incremental", "9170925300002|Full" },
                    run.Query("SELECT jobkey, columnvalue FROM backupjobextension WHERE columnname = 'Backup Type' ORDER BY jobkey"));
            }
        }

        [Fact]
        public void Policy_holds_the_groups_with_their_members_schedules_retention_and_dataset()
        {
            using (var db = new PostgresDatabase("mcdb", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-p");

                Assert.Equal(new[] { "/Nightly|Backup|1", "/clients/Repl|Replicate|0" },
                    run.Query("SELECT policy_id, policy_type, enabled FROM policy_info ORDER BY policy_id"));
                Assert.Equal(new[] { "/Nightly|db01.corp", "/Nightly|web01.corp", "/clients/Repl|web01.corp" },
                    run.Query("SELECT policy_id, client_id FROM policy_client ORDER BY policy_id, client_id"));
                Assert.Equal(new[] { "/Nightly|/Daily|daily", "/clients/Repl|/Weekly|weekly" },
                    run.Query("SELECT policy_id, schedule_id, schedule_type FROM policy_schedule ORDER BY policy_id"));
                Assert.Equal(new[] { "Dataset name|/Linux Dataset", "Exclude_002|/var/tmp (Linux File System)", "Include_001|/var/www (Linux File System)", "Retention period|30 days" },
                    run.Query("SELECT option_name, option_value FROM policy_info_options WHERE policy_id = '/Nightly' ORDER BY option_name"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_latest_node_and_data_domain_capacity_and_the_clients_bytes()
        {
            using (var db = new PostgresDatabase("mcdb", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-mi");

                Assert.Equal(new[] { "NODE_0|Avamar Node|4294967296000|1717986918400", "dd01.corp|Data Domain|1073741824000|536870912000" },
                    run.Query("SELECT poolname, typename, capacity, bytecount FROM media_pool_inventory_record ORDER BY poolname"));
                // One record a client version: web01's older agent doesn't multiply the rows.
                Assert.Equal(new[] { "web01.corp|NODE_0|2048", "web01.corp|NODE_0|1052672" },
                    run.Query("SELECT clientname, poolname, bytecount FROM media_image_inventory_record ORDER BY bytecount"));
            }
        }

        [Fact]
        public void System_events_are_the_garbage_collections_of_the_window()
        {
            using (var db = new PostgresDatabase("mcdb", Script))
            using (var run = new LocalRun())
            {
                Collect(run, db, "-se");

                Assert.Equal(new[] { "41|GarbageCollection|1709280000000|OK" },
                    run.Query("SELECT event_id, event_type, event_time, event_status FROM system_event"));
            }
        }
    }
}
