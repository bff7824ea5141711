using System;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running GenericStorage (043: "S3 Compatible Storage" and its IONOS subclass) against HttpStub
    /// standing in for an S3-compatible endpoint: the served AWSSDK.S3 client lists the buckets at the Endpoint property
    /// (its ServiceURL). TestData/GenericStorage answers the bucket list, TestData/GenericStorageDenied refuses the key.
    /// </summary>
    public class GenericStorageTests
    {
        private static int Run(LegacyRun run, string plugin, string endpoint = null, string accountId = "acme")
        {
            // The AWS SDK takes its CA bundle from the environment the CLI inherits: without one it trusts the
            // certificates Mono trusts, the stub's among them.
            lock (LegacyRun.EnvironmentLock)
                Environment.SetEnvironmentVariable("AWS_CA_BUNDLE", null);
            return run.Cli("-tc", "-s", "s3", "-e", plugin, "-properties", run.Properties(("AccessKey", "AKIDEXAMPLE"), ("Secret", "secret-1"),
                ("AccountId", accountId), ("Endpoint", endpoint ?? "https://127.0.0.1:" + run.Port)));
        }

        [Fact]
        public void Test_connection_lists_the_buckets_for_both_products_and_fails_on_a_missing_account_or_a_protocol_less_endpoint()
        {
            using (var run = new LegacyRun("GenericStorage"))
            {
                Assert.True(Run(run, "S3 Compatible Storage") == 0, run.Output);
                Assert.Contains("testconnection of S3 Compatible Storage for s3 succeeded.", run.Output);
                Assert.True(Run(run, "IONOS") == 0, run.Output);

                Assert.Equal(1, Run(run, "S3 Compatible Storage", accountId: ""));
                Assert.Contains("TestConnectionException: Account Id server property is empty", run.Output);

                Assert.Equal(1, Run(run, "S3 Compatible Storage", endpoint: "127.0.0.1:" + run.Port));
                Assert.Contains("TestConnectionException: Endpoint does not contain http or https protocol", run.Output);
            }
        }

        [Fact]
        public void Test_connection_fails_with_the_endpoints_message_when_the_key_is_refused()
        {
            using (var run = new LegacyRun("GenericStorageDenied"))
            {
                Assert.Equal(1, Run(run, "S3 Compatible Storage"));
                Assert.Contains("TestConnectionException: The AWS Access Key Id you provided does not exist in our records.", run.Output);
            }
        }
    }
}
