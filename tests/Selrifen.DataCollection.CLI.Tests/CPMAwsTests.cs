using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The CPM appliance the plugin reaches at https://&lt;server&gt;/api/ (port 443, its certificate checked):
    /// HttpStub serving TestData/CPMAws on 127.0.0.1:443 for the tests of this class, with the certificate of the
    /// run's own stub, which the run trusts.
    /// </summary>
    public sealed class CpmApplianceStub : IDisposable
    {
        private Process _stub;
        private string _cert;

        /// <summary>Serves the appliance with the run's certificate (HttpStub reuses its files), restarting it for a new run.</summary>
        public void ServeFor(LegacyRun run)
        {
            string cert = Path.Combine(Path.GetDirectoryName(run.Properties()), "stub.crt");
            if (cert == _cert)
                return;
            Dispose();
            _cert = cert;
            string testDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            var root = new DirectoryInfo(testDir);
            while (!File.Exists(Path.Combine(root.FullName, "Selrifen.sln")))
                root = root.Parent;
            string stub = Path.Combine(root.FullName, "stubs", "HttpStub", "bin", Path.GetFileName(testDir), "HttpStub.dll");
            _stub = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{stub}\" --folder \"{Path.Combine(testDir, "TestData", "CPMAws")}\" --port 443 --https --cert \"{cert}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            var listening = new TaskCompletionSource<bool>();
            LegacyRun.ReadLines(_stub, line => { if (line.StartsWith("Listening on ")) listening.TrySetResult(true); });
            if (!listening.Task.Wait(60000))
                throw new InvalidOperationException("HttpStub did not start on 127.0.0.1:443.");
        }

        public void Dispose()
        {
            if (_stub == null)
                return;
            if (!_stub.HasExited)
                _stub.Kill();
            _stub.WaitForExit();
            _stub.Dispose();
            _stub = null;
        }
    }

    /// <summary>
    /// The legacy start running the CPM for AWS plugin (078) against the CPM appliance stand-in above and, for AWS
    /// (EC2 and DynamoDB through the SDK, RDS and EFS through stubs/AWSSDK.Services), the run's own HttpStub reached
    /// through the SDK's endpoint setting AWS_ENDPOINT_URL; one region (us-east-1). Snapshot dates are milliseconds
    /// since 1970 (UTC).
    /// </summary>
    [Collection("AWS_ENDPOINT_URL")]
    public class CPMAwsTests : IClassFixture<CpmApplianceStub>
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";
        private readonly CpmApplianceStub _appliance;

        public CPMAwsTests(CpmApplianceStub appliance) => _appliance = appliance;

        private int Run(LegacyRun run, string task, string apiKey = "cpm-key-1", int? awsPort = null, string from = From, string to = To)
        {
            _appliance.ServeFor(run);
            lock (LegacyRun.EnvironmentLock)
            {
                Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", "https://127.0.0.1:" + (awsPort ?? run.Port));
                Environment.SetEnvironmentVariable("AWS_CA_BUNDLE", null);
                Environment.SetEnvironmentVariable("AWS_EC2_METADATA_DISABLED", "true");
            }
            return run.Cli(task, "-s", "127.0.0.1", "-e", "CPMAws", "-from", from, "-to", to, "-properties", run.Properties(
                ("APIKey", apiKey), ("AccessKeyID", "AKIDTEST"), ("SecretAccessKey", "secret"),
                ("CollectInAllRegions", "Yes"), ("RegionsToCollect", "us-east-1")));
        }

        [Fact]
        public void Test_connection_checks_the_api_key_and_the_aws_regions()
        {
            using (var run = new LegacyRun("CPMAws"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("TestConnectionException: Incorrect credentials", run.Output);

                Assert.Equal(1, Run(run, "-tc", ""));
                Assert.Contains("TestConnectionException: 'APIKey' server property is empty", run.Output);

                Assert.Equal(1, Run(run, "-tc", awsPort: LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: US East (N. Virginia):False", run.Output);
            }
        }

        /// <summary>
        /// The window reaches back the two look-back days: the backup of 20 February is left out, the running one too.
        /// The EBS snapshot is sized from EC2 (8 GiB), the failed backup without snapshots is a job of its own, the
        /// recovery a Restore job.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_finished_snapshots_backups_and_recoveries_of_the_window()
        {
            using (var run = new LegacyRun("CPMAws"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "snap-0web01a|web01|daily-ec2|Daily at 01:00|Full|EBS|prod-account|1709254800000|900000|8589934592|1709859600000",
                    "701|i-0web01restored|daily-ec2|daily-ec2|Restore|Instance|prod-account|1709254800000|15000000|-1|",
                    "502|db-servers||Nightly|Full|AWS Cloud|prod-account|1709258400000|180000|-1|",
                }, run.Query("SELECT key, clientname, policyname, schedulename, canonicallevel, proprietarytype, groupname, startdate, " +
                             "jobduration, bytecount, expirationdate FROM backupjob ORDER BY startdate, key DESC"));
                Assert.Equal(new[] { "502|1|8192|Timeout while communicating with the server" },
                    run.Query("SELECT jobkey, errorcount, errorset, messagetext FROM backupevent WHERE errorcount > 0"));
                Assert.Equal(new[] { "db-servers", "i-0web01restored", "web01" }, run.Query("SELECT clientname FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "web01|i-0web01" }, run.Query("SELECT vm_name, uuid FROM vmachine"));
            }
        }

        /// <summary>
        /// The backup of 1 April protects an EFS file system listed on the region's second page of file systems (the
        /// first page's NextMarker): its job is sized from it (3 GiB).
        /// </summary>
        [Fact]
        public void Backup_log_sizes_an_efs_backup_from_a_later_page_of_the_file_systems()
        {
            using (var run = new LegacyRun("CPMAws"))
            {
                Assert.True(Run(run, "-b", from: "2024-04-01T00:00:00Z", to: "2024-04-02T00:00:00Z") == 0, run.Output);
                Assert.Equal(new[] { "fsbackup-0shared2|shared2|3221225472" }, run.Query("SELECT key, clientname, bytecount FROM backupjob"));
            }
        }

        /// <summary>A read that failed on a missing file, "File::Initialize() failed ...", is a file I/O error by the plugin's table.</summary>
        [Fact]
        public void Backup_log_gives_a_read_of_a_missing_file_the_file_io_error_set()
        {
            using (var run = new LegacyRun("CPMAws"))
            {
                Assert.True(Run(run, "-b", from: "2024-05-01T00:00:00Z", to: "2024-05-02T00:00:00Z") == 0, run.Output);
                Assert.Equal(new[] { "505|16" }, run.Query("SELECT jobkey, errorset FROM backupevent WHERE errorcount = 1"));
            }
        }

        [Fact]
        public void In_progress_jobs_are_the_unfinished_snapshots_of_running_backups()
        {
            using (var run = new LegacyRun("CPMAws"))
            {
                Assert.True(Run(run, "-ip") == 0, run.Output);
                Assert.Equal(new[] { "snap-0web01c|web01|daily-ec2|1709334000000" },
                    run.Query("SELECT key, clientname, policyname, startdatetime FROM backupjob_inprogress"));
            }
        }
    }
}
