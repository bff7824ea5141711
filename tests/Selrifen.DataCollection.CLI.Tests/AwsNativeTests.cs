using System;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running AwsNative (049) against HttpStub standing in for AWS (TestData/AwsNative): the real SDK
    /// clients (STS, EC2, S3, DynamoDB) and the stood-in ones (stubs/AWSSDK.Services: RDS, AWS Backup, CloudWatch, ...)
    /// reach it through the SDK's own endpoint setting AWS_ENDPOINT_URL. One account (123456789012), one region
    /// (us-east-1, chosen through CollectInAllRegions/RegionsToCollect). Snapshot dates are milliseconds since 1970 (UTC).
    /// It shares AWS_ENDPOINT_URL with the other classes that set it, so it runs apart from them.
    /// </summary>
    [Collection("AWS_ENDPOINT_URL")]
    public class AwsNativeTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string accessKey, int port, string regions = "us-east-1")
        {
            // The AWS SDK reads its endpoint and CA bundle from the environment the CLI inherits from this process: the
            // bundle setting is left out so the stand-in's certificate is checked against Mono's store, where the run
            // trusts it; instance metadata (a non-local address) is never asked.
            lock (LegacyRun.EnvironmentLock)
            {
                Environment.SetEnvironmentVariable("AWS_ENDPOINT_URL", "https://127.0.0.1:" + port);
                Environment.SetEnvironmentVariable("AWS_CA_BUNDLE", null);
                Environment.SetEnvironmentVariable("AWS_EC2_METADATA_DISABLED", "true");
            }
            return run.Cli(task, "-s", "aws1", "-e", "AwsNative", "-from", From, "-to", To, "-properties", run.Properties(
                ("AccessType", "UserAccess"), ("AccessKeyID", accessKey), ("SecretAccessKey", "secret"),
                ("CollectInAllRegions", "Yes"), ("RegionsToCollect", regions)));
        }

        [Fact]
        public void Test_connection_passes_with_keys_and_fails_on_an_empty_key_or_a_closed_port()
        {
            using (var run = new LegacyRun("AwsNative"))
            {
                Assert.True(Run(run, "-tc", "AKIDTEST", run.Port) == 0, run.Output);
                Assert.Contains("Test connection successful", run.Output);

                Assert.Equal(1, Run(run, "-tc", "", run.Port));
                Assert.Contains("TestConnectionException: 'Access key ID' server property is empty", run.Output);

                Assert.Equal(1, Run(run, "-tc", "AKIDTEST", LegacyRun.ClosedPort()));
                Assert.Contains("TestConnectionException: No access for: us-east-1 - EC2, FileSystems, RDS, Redshift", run.Output);
            }
        }

        /// <summary>
        /// The EBS snapshot of the window (the one of March 2nd is outside it) and the finished AWS Backup jobs of both
        /// ListBackupJobs pages; the running job is left out, the failed one carries its status message as an error, the
        /// plan's rule gives the RDS job its policy, schedule and 35-day expiry.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_snapshots_and_finished_aws_backup_jobs_of_the_window()
        {
            using (var run = new LegacyRun("AwsNative"))
            {
                Assert.True(Run(run, "-b", "AKIDTEST", run.Port) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "bj-rds-0301|orders-db|postgres 15.4|Full|1709269200000|1200000|21474836480|1712293200000|daily-35|daily",
                    "bj-efs-0301|fs-0files|fs-0files|Full|1709272800000|60000|0||Automated|Automated",
                    "snap-0web01a|web01|web01-root|Full|1709287200000|0|8589934592|253402300799999|Manual|Manual",
                }, run.Query("SELECT key, clientname, targetname, canonicallevel, startdate, jobduration, bytes_protected, expirationdate, " +
                    "policyname, schedulename FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "bj-efs-0301|1|Insufficient privileges to perform this action.",
                    "bj-rds-0301|0|Request completed successfully.",
                    "snap-0web01a|0|nightly web01",
                    "snap-0web01a|0|Request completed successfully.",
                }, run.Query("SELECT jobkey, errorcount, messagetext FROM backupevent ORDER BY jobkey, ordinal"));
                Assert.Equal(new[] { "web01|prod-account - 123456789012_US East (N. Virginia)|Cloud VM|Amazon EC2 Instance" },
                    run.Query("SELECT clientname, contact, canonical_client_type, proprietary_client_type FROM client WHERE clientname = 'web01'"));
            }
        }

        /// <summary>In-progress runs take every snapshot from the window's start on and every AWS Backup job, running ones included.</summary>
        [Fact]
        public void In_progress_jobs_hold_the_running_backup_job_beside_the_finished_ones()
        {
            using (var run = new LegacyRun("AwsNative"))
            {
                Assert.True(Run(run, "-ip", "AKIDTEST", run.Port) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "bj-rds-0301|orders-db|SuccessIP",
                    "bj-efs-0301|fs-0files|FailedIP",
                    "snap-0web01a|web01|SuccessIP",
                    "bj-rds-running|orders-db|Running",
                    "snap-0web01b|web01|SuccessIP",
                }, run.Query("SELECT key, clientname, status FROM backupjob_inprogress ORDER BY startdatetime"));
            }
        }

        [Fact]
        public void Media_inventory_holds_the_snapshot_the_volume_and_the_bucket_with_its_objects()
        {
            using (var run = new LegacyRun("AwsNative"))
            {
                Assert.True(Run(run, "-mi", "AKIDTEST", run.Port) == 0, run.Output);
                Assert.Contains("snap-0web01a|web01|web01-root|EBS|1709287200000|8589934592",
                    run.Query("SELECT snapshotid, clientname, volumename, proprietarytype, startdate, bytecount FROM media_snapshot_inventory"));
                Assert.Equal(new[] { "web01-root|8589934592|8589934592" },
                    run.Query("SELECT volumename, bytecount, capacity FROM media_volume_inventory_record"));
                Assert.Equal(new[] { "app-logs|US East (N. Virginia)|123456789012|3145728|2" },
                    run.Query("SELECT bucketname, region, accountid, size, objectcount FROM media_bucket_inventory"));
            }
        }

        /// <summary>
        /// A bucket whose location is refused (TestData/AwsNativeLockedBucket) sends the bucket listing on to the next
        /// region, which lists app-logs again: it is measured once.
        /// </summary>
        [Fact]
        public void Media_inventory_holds_a_bucket_once_when_the_next_region_lists_the_buckets_again()
        {
            using (var run = new LegacyRun("AwsNativeLockedBucket"))
            {
                Assert.True(Run(run, "-mi", "AKIDTEST", run.Port, "us-east-1\nus-west-2") == 0, run.Output);
                Assert.Equal(new[] { "app-logs|US East (N. Virginia)|3145728|2" },
                    run.Query("SELECT bucketname, region, size, objectcount FROM media_bucket_inventory"));
            }
        }

        [Fact]
        public void Policy_holds_the_instance_bucket_and_database_as_cmdb_clients_of_the_account()
        {
            using (var run = new LegacyRun("AwsNative"))
            {
                Assert.True(Run(run, "-p", "AKIDTEST", run.Port) == 0, run.Output);
                Assert.Equal(new[] { "app-logs|1|123456789012", "orders-db|1|123456789012", "web01|1|123456789012" },
                    run.Query("SELECT cmdb_backup_client_name, backup_required, cmdb_account FROM cmdb_client ORDER BY cmdb_backup_client_name"));
            }
        }
    }
}
