using System.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Rubrik (102) against HttpStub standing in for a CDM cluster (TestData/Rubrik): the v1 API
    /// under /api/v1, the internal API under /api/internal, and the Rubrik Security Cloud's cluster-token call. The
    /// cluster holds one host, one SLA domain (Gold) and one VM (vm-web01) whose events of 2024-03-01 are the backup log.
    /// </summary>
    public class RubrikTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static readonly (string, string)[] Basic = { ("Authentication", "Basic"), ("UserName", "admin"), ("Password", "secret") };

        private static int Run(LegacyRun run, string task, string from, string to, params (string, string)[] properties) =>
            run.Cli(task, "-s", "127.0.0.1:" + run.Port, "-e", "Rubrik", "-from", from, "-to", to, "-properties", run.Properties(properties));

        private static int Run(LegacyRun run, string task, params (string, string)[] properties) => Run(run, task, From, To, properties);

        /// <summary>
        /// Each authentication type signs in its own way before reading /cluster/me: Basic sends the password, Bearer first
        /// opens a session with it, ApiToken sends the token, an RSC service account first gets a cluster token from the
        /// security cloud. A wrong credential ends in the cluster's (or the cloud's) 401; an empty one fails before any call.
        /// </summary>
        [Theory]
        [InlineData("Basic", "Password", "secret", "wrong", "'Password' server property is empty")]
        [InlineData("Bearer", "Password", "secret", "wrong", "'Password' server property is empty")]
        [InlineData("ApiToken", "ApiToken", "api-token-1", "bad", "'ApiToken' property is empty")]
        [InlineData("RSCServiceAccount", "ClientSecret", "s3cret", "bad", "'Client Secret' property is empty")]
        public void Test_connection_signs_in_by_the_authentication_type_and_fails_on_a_wrong_or_empty_credential(
            string authentication, string credential, string good, string wrong, string empty)
        {
            using (var run = new LegacyRun("Rubrik"))
            {
                (string, string)[] With(string value) => new[]
                {
                    ("Authentication", authentication), ("UserName", "admin"), ("RSCHostname", "127.0.0.1:" + run.Port),
                    ("ClusterUUID", "c0ffee00-1111-2222-3333-444455556666"), ("ClientId", "svc-1"), (credential, value),
                };

                Assert.True(Run(run, "-tc", With(good)) == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", With(wrong)));
                Assert.Contains("TestConnectionException: The HTTP status code of the response was not expected (401).", run.Output);

                Assert.Equal(1, Run(run, "-tc", With("")));
                Assert.Contains("TestConnectionException: " + empty, run.Output);
            }
        }

        /// <summary>
        /// A job per finished event series of the VM's events in the window (backup events in two pages, the second
        /// asked after the first page's cursor): level Full or Incremental by the series' first-full flag, Archival,
        /// Replication Write and Restore by the event type. The running series is left out, and so is the one whose
        /// snapshot is still downloading (cloud state 4). A failed backup without a snapshot keeps its event's time and
        /// the SLA's retention. Messages come from the series: a text in the plugin's table gives its error set (the
        /// permissions failure, a software error), else the status does (Failure: file I/O); an error in a series that
        /// completed its backup is kept with no error set. Clients are the cluster's hosts; the VM is stored with its
        /// address.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_finished_event_series_of_the_window_with_its_level_and_messages()
        {
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-b", Basic) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "es-1|vm-web01|vm-web01|Full|Full|0|Gold|VM|1709287260000|240000|2147483648|0|1711879500000",
                    "es-4|vm-web01|vm-web01|Replication|Replication Write|3|Gold|VM|1709290800000|1800000|536870912|16|1711879500000",
                    "es-2|vm-web01|vm-web01|Incremental|Incremental|4|Gold|VM|1709301600000|180000||4096|1711893780000",
                    "es-3|vm-web01|vm-web01|Archive|Archival|5|Gold|VM|1709308800000|1200000|1073741824|0|1711879500000",
                    "es-5|vm-web01|vm-web01|Restore|Restore|100|Gold|VM|1709323800000|300000|2147483648|0|1711879500000",
                }, run.Query("SELECT key, clientname, targetname, levelname, canonicallevel, levelcode, policyname, groupsession, startdate, " +
                             "jobduration, bytecount, errorset, expirationdate FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "es-1||0|BOCRUBRIK_00|Queued backup of vm-web01", "es-1||0|BOCRUBRIK_00|Started backup of vm-web01",
                    "es-1|1|0|BOCRUBRIK_00|Could not quiesce vm-web01; retrying", "es-1||0|BOCRUBRIK_00|Completed backup of vm-web01",
                    "es-4||0|BOCRUBRIK_00|Started replication of vm-web01 snapshot",
                    "es-4|1|16|BOCRUBRIK_01|Replication to rubrik-dr01 interrupted",
                    "es-4||0|BOCRUBRIK_00|Replicated vm-web01 snapshot to rubrik-dr01",
                    "es-2||0|BOCRUBRIK_00|Started backup of vm-web01",
                    "es-2|1|4096|BOCRUBRIK_01|Failed backup of vm-web01. Reason: Insufficient permissions in the host operating system",
                }, run.Query("SELECT jobkey, errorcount, errorset, proprietaryerrorcode, messagetext FROM backupevent " +
                             "WHERE jobkey IN ('es-1', 'es-2', 'es-4') ORDER BY eventdate"));
                Assert.Equal(new[] { "db01.corp|db01.corp (Default)|Windows Server 2019|8.1.2" },
                    run.Query("SELECT clientname, clientdescription, client_os, client_version FROM client"));
                Assert.Equal(new[] { "vm-web01|VirtualMachine:::vm-1|10.0.0.21" }, run.Query("SELECT vm_name, uuid, primary_ip_address FROM vmachine"));
                Assert.Equal(new[] { "8.1.2" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "1709324100000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>
        /// The events are asked for the window; with the 48-hour delta on, from 48 hours before its start. For the window of
        /// 2024-03-03 that reaches the backup of 2024-03-01; without it the window holds no events, and the run still
        /// succeeds with no jobs and the window's start as latest completion date.
        /// </summary>
        [Fact]
        public void Backup_log_window_reaches_48_hours_back_with_the_delta_on_and_no_events_give_no_jobs()
        {
            const string from = "2024-03-03T00:00:00Z", to = "2024-03-04T00:00:00Z";
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-b", from, to, Basic.Concat(new[] { ("DateWindowIntervalDelta", "On") }).ToArray()) == 0, run.Output);
                Assert.Equal(new[] { "es-1|Full|1709287260000" }, run.Query("SELECT key, levelname, startdate FROM backupjob"));
            }
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-b", from, to, Basic) == 0, run.Output);
                Assert.Empty(run.Query("SELECT key FROM backupjob"));
                Assert.Equal(new[] { "1709424000000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>A read that failed on a missing file, "File::Initialize() failed ...", is a file I/O error by the plugin's table.</summary>
        [Fact]
        public void Backup_log_gives_a_read_of_a_missing_file_the_file_io_error_set()
        {
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-b", "2024-03-05T00:00:00Z", "2024-03-06T00:00:00Z", Basic) == 0, run.Output);
                Assert.Equal(new[] { "es-8|16" }, run.Query("SELECT jobkey, errorset FROM backupevent WHERE errorcount = 1"));
            }
        }

        /// <summary>A VM "([item: ..., type: ...]) is using version ... which is not supported" is a software error by the plugin's table.</summary>
        [Fact]
        public void Backup_log_gives_a_vm_of_an_unsupported_version_the_software_error_set()
        {
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-b", "2024-03-07T00:00:00Z", "2024-03-08T00:00:00Z", Basic) == 0, run.Output);
                Assert.Equal(new[] { "es-9|4096" }, run.Query("SELECT jobkey, errorset FROM backupevent WHERE errorcount = 1"));
            }
        }

        /// <summary>
        /// A pool and a volume for the cluster (used and total from its system storage; the volume named after the SLA
        /// domains' used-storage stat), an image per SLA domain with its used bytes and an expiration of the domain's
        /// retention after the stat's update; a client per SLA domain.
        /// </summary>
        [Fact]
        public void Media_inventory_holds_the_cluster_storage_and_an_image_per_sla_domain()
        {
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-mi", Basic) == 0, run.Output);
                string server = "127.0.0.1:" + run.Port;
                Assert.Equal(new[] { "rubrik-cl01|75161927680|109951162777600|Storage Domain|Data Domain" },
                    run.Query("SELECT poolname, bytecount, capacity, typename, canonicaltype FROM media_pool_inventory_record"));
                Assert.Equal(new[] { $"Used Storage|rubrik-cl01|{server}|75161927680|109951162777600|1709294400000" },
                    run.Query("SELECT volumename, poolname, mediaservername, bytecount, capacity, allocationdate FROM media_volume_inventory_record"));
                Assert.Equal(new[] { $"Gold|Gold|rubrik-cl01|{server}|53687091200|1711886400000" },
                    run.Query("SELECT clientname, mediagroupname, poolname, mediaservername, bytecount, expiration FROM media_image_inventory_record"));
                Assert.Equal(new[] { "Gold|Gold (sla-gold)|sla-gold" }, run.Query("SELECT clientname, clientdescription, vm_uuid FROM client"));
                Assert.Equal(new[] { "8.1.2" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>A cluster version with a part of two digits (9.10.2-p1-31415) is stored whole.</summary>
        [Fact]
        public void Media_inventory_stores_a_cluster_version_with_a_part_of_two_digits()
        {
            using (var run = new LegacyRun("Rubrik"))
            {
                Assert.True(Run(run, "-mi", ("Authentication", "ApiToken"), ("ApiToken", "api-token-10")) == 0, run.Output);
                Assert.Equal(new[] { "9.10.2" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }
    }
}
