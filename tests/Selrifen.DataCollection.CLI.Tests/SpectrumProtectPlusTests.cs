using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running SpectrumProtectPlus (127) against HttpStub standing in for the SPP server
    /// (TestData/SpectrumProtectPlus: session login, jobs, sessions, SLA policies, paged job logs, hypervisors,
    /// application search) and, for the occupancy, its vSnap API on port 8900 (TestData/SpectrumProtectPlusVSnap).
    /// Times in TestData are UTC milliseconds.
    /// </summary>
    public class SpectrumProtectPlusTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string server, params (string, string)[] properties) =>
            run.Cli(task, "-s", server, "-e", "SpectrumProtectPlus", "-from", From, "-to", To, "-properties", run.Properties(properties));

        private static int Run(LegacyRun run, string task, string password = "secret") =>
            Run(run, task, "127.0.0.1:" + run.Port, ("UserName", "admin"), ("Password", password));

        [Fact]
        public void Test_connection_passes_on_a_session_login_and_fails_with_the_server_error_on_a_wrong_password()
        {
            using (var run = new LegacyRun("SpectrumProtectPlus"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("TestConnectionException: AuthenticationException: Invalid username or password.", run.Output);
            }
        }

        [Fact]
        public void Test_connection_fails_with_the_status_on_a_login_error_without_a_body()
        {
            using (var run = new LegacyRun("SpectrumProtectPlus"))
            {
                Assert.Equal(1, Run(run, "-tc", "busy"));
                Assert.Contains("TestConnectionException: 503: Service Unavailable", run.Output);
            }
        }

        /// <summary>
        /// The sessions of the window (not the one of Feb 28, not the running one) become jobs split by what their logs
        /// name: a job per VM (from "Backing up VM (..)", the INCREMENTAL_BACKUP_VM parameters, "vm .. failed"), levels
        /// and sizes from the lines naming it, over both log pages; a job per SQL server ("[server] ..."), its databases
        /// as target. ERROR lines count as errors, except a code mapped to "unknown" (CTGGF0078); a skipped VM is set 2.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_vm_and_sql_server_named_in_the_session_logs_of_the_window()
        {
            using (var run = new LegacyRun("SpectrumProtectPlus"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "1709258400101_vm-app01|vm-app01|vmware|Incremental|Gold|Daily DAILY 1|1709258580000|420000|",
                    "1709258400101_vm-db01|vm-db01|vmware|Unknown|Gold|Daily DAILY 1|1709259660000|0|",
                    "1709258400101_vm-web01|vm-web01|vmware|Incremental|Gold|Daily DAILY 1|1709258460000|1140000|2684354560",
                    "1709269200102_sql01|sql01|SalesDB|Full|Silver|Hourly HOURLY 4|1709269230000|450000|1610612736",
                    "1709269200102_sql02|sql02|HRDB|Unknown|Silver|Hourly HOURLY 4|1709269320000|840000|",
                }, run.Query("SELECT key, clientname, targetname, canonicallevel, policyname, schedulename, startdate, jobduration, bytecount " +
                             "FROM backupjob ORDER BY key"));
                Assert.Equal(new[]
                {
                    "1709258400101_vm-app01|1|16384|CTGGA2399", "1709258400101_vm-db01|1|2|CTGGA2390",
                    "1709269200102_sql02|0|0|CTGGF0078", "1709269200102_sql02|1|16384|CTGGA2699",
                }, run.Query("SELECT jobkey, errorcount, errorset, proprietaryerrorcode FROM backupevent WHERE messagetext LIKE '%fail%' " +
                             "OR messagetext LIKE '%Unable%' ORDER BY jobkey, ordinal"));
                Assert.Equal(new[] { "10.1.15" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
                Assert.Equal(new[] { "1709270400000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
                Assert.Contains("not_available", run.Query("SELECT clientname FROM client"));
            }
        }

        [Fact]
        public void In_progress_jobs_hold_the_running_sessions_of_running_jobs()
        {
            using (var run = new LegacyRun("SpectrumProtectPlus"))
            {
                Assert.True(Run(run, "-ip") == 0, run.Output);
                Assert.Equal(new[] { "1709334000102|not_available|sql|Running|1709334000000|Silver" },
                    run.Query("SELECT key, clientname, targetname, status, startdatetime, policyname FROM backupjob_inprogress"));
            }
        }

        /// <summary>SLA policies with their schedules; the VMs and databases protected by each (by SLA name) as clients and targets.</summary>
        [Fact]
        public void Policy_holds_the_sla_policies_with_their_schedules_vms_and_databases()
        {
            using (var run = new LegacyRun("SpectrumProtectPlus"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "2101|Gold|protection REPLICATION", "2102|Silver|protection REPLICATION" },
                    run.Query("SELECT policy_id, policy_name, policy_type FROM policy_info ORDER BY policy_id"));
                Assert.Equal(new[] { "2101|sp-1_Daily|Daily DAILY 1|DAILY|2024-01-01 02:00:00Z", "2102|sp-2_Hourly|Hourly HOURLY 4|HOURLY|2024-01-01 00:00:00Z" },
                    run.Query("SELECT policy_id, schedule_id, schedule_name, schedule_type, effective_date FROM policy_schedule ORDER BY policy_id"));
                Assert.Equal(new[] { "2101|ora01|oracle", "2101|vm-app01|vmware", "2101|vm-web01|vmware", "2102|sql01|sql", "2102|sql02|sql", "2102|vm-app01|vmware" },
                    run.Query("SELECT policy_id, client_name, client_platform FROM policy_client ORDER BY policy_id, client_name"));
                Assert.Equal(new[] { "sql01|SalesDB", "sql02|HRDB", "ora01|ORCL" }, run.Query("SELECT client_id, target_name FROM policy_target"));
            }
        }

        /// <summary>
        /// Each vSnap pool (named after its server) with its dedup and compression sizes, the first disk of the group
        /// matching its type as volume (status 4 when ONLINE, else 0), and an image; then the same for each partner.
        /// </summary>
        [Fact]
        public void Media_inventory_holds_the_pools_of_the_vsnap_and_of_its_partner()
        {
            using (var run = new LegacyRun("SpectrumProtectPlusVSnap"))
            using (var vSnap = VSnapStub.Start(run))
            {
                Assert.True(Run(run, "-mi", "127.0.0.1", ("UserName", "admin"), ("Password", "secret"),
                    ("vSnapUserName", "vsnapadmin"), ("vSnapPassword", "vsnap-secret")) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "127.0.0.1 primary|1099511627776|10995116277760|5497558138880|2199023255552|1099511627776",
                    "127.0.0.1 archive|0|2199023255552|0||0",
                    "localhost replica|549755813888|5497558138880|1649267441664|549755813888|549755813888",
                }, run.Query("SELECT poolname, bytecount, capacity, bytes_backed_up, bytes_postdedup, bytes_compressed FROM media_pool_inventory_record"));
                Assert.Equal(new[] { "sdb|127.0.0.1 primary|127.0.0.1|4", "sde|127.0.0.1 archive|127.0.0.1|0", "sdf|localhost replica|localhost|4" },
                    run.Query("SELECT volumename, poolname, mediaservername, status FROM media_volume_inventory_record"));
                Assert.Equal(new[] { "127.0.0.1|localhost|localhost replica|549755813888" },
                    run.Query("SELECT clientname, mediagroupname, poolname, bytecount FROM media_image_inventory_record WHERE mediagroupname = 'localhost'"));
            }
        }

        /// <summary>
        /// HttpStub on 127.0.0.1:8900, where the plugin looks for the vSnap API of server 127.0.0.1, serving the same
        /// folder with the certificate the run already trusts.
        /// </summary>
        private sealed class VSnapStub : IDisposable
        {
            private Process _process;

            public static VSnapStub Start(LegacyRun run)
            {
                string work = Path.GetDirectoryName(run.Properties());
                string testDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
                var root = new DirectoryInfo(testDir);
                while (!File.Exists(Path.Combine(root.FullName, "Selrifen.sln")))
                    root = root.Parent;
                string stub = Path.Combine(root.FullName, "stubs", "HttpStub", "bin", Path.GetFileName(testDir), "HttpStub.dll");
                var info = new ProcessStartInfo("dotnet", $"\"{stub}\" --folder \"{Path.Combine(testDir, "TestData", "SpectrumProtectPlusVSnap")}\" " +
                                                          $"--https --cert \"{Path.Combine(work, "stub.crt")}\" --port 8900")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                var result = new VSnapStub { _process = Process.Start(info) };
                var listening = new TaskCompletionSource<bool>();
                LegacyRun.ReadLines(result._process, line => { if (line.StartsWith("Listening on ")) listening.TrySetResult(true); });
                if (!listening.Task.Wait(60000))
                {
                    result.Dispose();
                    throw new InvalidOperationException("HttpStub did not start on port 8900.");
                }
                return result;
            }

            public void Dispose()
            {
                if (!_process.HasExited)
                    _process.Kill();
                _process.Dispose();
            }
        }
    }
}
