using System.Collections.Generic;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The storage collection (-sc) of each connector through the CLI's start: the server's properties come from
    /// the central database (through the data mover stand-in), 013's factory builds the connector's plugin, and the
    /// connector's handler turns the vendor stand-in's answers (TestData/Storage/&lt;vendor&gt;) into the storage
    /// units of the snapshot, each listed as "Capacity|Used|ObjectCount|Storage Type|Storage Name".
    /// </summary>
    public class StorageConnectorTests
    {
        private static readonly string Secret = StorageRun.Encrypted("secret");

        private static List<string> Collect(StorageRun run, string connector, params (string Id, string Value)[] properties)
        {
            Assert.True(run.Cli(connector, properties) == 0, run.Output);
            return run.Units();
        }

        [Fact]
        public void EMCUnity_collects_the_system_and_its_pool()
        {
            using (var run = new StorageRun("EMCUnity"))
            {
                var units = Collect(run, "EMCUnity", ("Username", "admin"), ("Password", Secret), ("ApiHostnameOrIp", "127.0.0.1"),
                    ("SSLCertificateInstalled", "no"), ("ApiUrlPort", run.Port.ToString()), ("ApiRetryTimeOutSeconds", "1"),
                    ("ApiMaxRetry", "1"), ("ApiPageSize", "100"), ("ApiMaxParallelism", "2"), ("CaptureMode", "None"));
                Assert.Equal(new[] { "800|500|-1|Storage Pool|pool_1", "1000|600|-1|System|unity-a" }, units);
            }
        }

        [Fact]
        public void DataDomain_collects_the_appliance_and_its_mtree()
        {
            using (var run = new StorageRun("DataDomain"))
            {
                var units = Collect(run, "DataDomain", ("Username", "sysadmin"), ("Password", Secret), ("REST_Username", "sysadmin"),
                    ("REST_Password", Secret), ("ApiHostnameOrIp", "127.0.0.1"), ("SSLCertificateInstalled", "no"),
                    ("ApiUrlPort", run.Port.ToString()), ("ApiRetryTimeOutSeconds", "1"), ("ApiMaxRetry", "1"), ("ApiPageSize", "100"),
                    ("ApiMaxParallelism", "2"), ("PlaybackCapture", "no"), ("PlaybackPath", ""), ("CaptureSourceData", "no"),
                    ("PruneCacheAfter", "0"), ("SecurityProtocol", "DefaultTLS_1_2"));
                Assert.Equal(new[] { "-1|1250|-1|MTree|/data/col1/backup", "9000|3000|-1|Appliance|dd-a" }, units);
            }
        }

        [Fact]
        public void InfiniGuard_collects_the_system_its_dde_node_and_app()
        {
            using (var run = new StorageRun("InfiniGuard"))
            {
                var units = Collect(run, "InfiniGuard", ("Username", "admin"), ("Password", Secret), ("ApiUrl", "http://127.0.0.1"),
                    ("ApiUrlPort", run.Port.ToString()), ("ApiMaxRetry", "0"), ("ApiRetryTimeOutSeconds", "1"), ("CaptureMode", "None"));
                Assert.Equal(new[] { "50000|20000|4|DDE App|Standby", "50000|20000|4|DDE Node|dde-1", "50000|20000|0|System|iguard-a" }, units);
            }
        }

        [Fact]
        public void InfiniBox_collects_the_system_and_its_pool()
        {
            using (var run = new StorageRun("InfiniBox"))
            {
                var units = Collect(run, "InfiniBox", ("Username", "admin"), ("Password", Secret), ("ApiUrl", "http://127.0.0.1"),
                    ("ApiUrlPort", run.Port.ToString()), ("ApiMaxRetry", "0"), ("ApiRetryTimeOutSeconds", "1"), ("CaptureMode", "None"));
                Assert.Equal(new[] { "100000|60000|0|System|ibox-a", "80000|30000|0|Pool|pool-a" }, units);
            }
        }

        /// <summary>Pages that report no counts: a short or empty page is the last one.</summary>
        [Fact]
        public void InfiniBox_pages_without_counts_end_at_a_short_page()
        {
            using (var run = new StorageRun("InfiniBoxNoCounts"))
            {
                var units = Collect(run, "InfiniBox", ("Username", "admin"), ("Password", Secret), ("ApiUrl", "http://127.0.0.1"),
                    ("ApiUrlPort", run.Port.ToString()), ("ApiMaxRetry", "0"), ("ApiRetryTimeOutSeconds", "1"), ("CaptureMode", "None"));
                Assert.Equal(new[] { "100000|60000|0|System|ibox-a", "80000|30000|0|Pool|pool-a" }, units);
            }
        }

        [Fact]
        public void PowerScaleOneFS_over_the_platform_API_collects_the_cluster_and_its_node_pool()
        {
            using (var run = new StorageRun("PowerScaleOneFS"))
            {
                var units = Collect(run, "PowerScaleOneFS", ("Username", "admin"), ("Password", Secret), ("ApiUrl", "http://127.0.0.1"),
                    ("ApiUrlPort", run.Port.ToString()), ("ApiMaxRetry", "0"), ("ApiRetryTimeOutSeconds", "1"), ("ApiVersion", "16"),
                    ("CollectionMethod", "RestAPI"), ("CaptureMode", "None"));
                Assert.Equal(new[] { "500000|201000|-1|Cluster|onefs01", "450000|180000|-1|Storage Pool|pool-1" }, units);
            }
        }

        [Fact]
        public void PowerScaleOneFS_over_SSH_collects_the_cluster_its_nodes_and_its_pool()
        {
            using (var run = new StorageRun(null))
            {
                run.StartSshStandIn("PowerScaleOneFSSsh");
                var units = Collect(run, "PowerScaleOneFS", ("Username", "ddcli"), ("Password", StorageRun.Encrypted("ddcli-pw")),
                    ("ApiUrl", "127.0.0.1"), ("ApiUrlPort", "22"), ("ApiMaxRetry", "0"), ("ApiRetryTimeOutSeconds", "1"), ("ApiVersion", ""),
                    ("CollectionMethod", "SSH"), ("FolderDepthLevel", "Zero"), ("SshCommandTimeoutSeconds", "30"), ("CaptureMode", "None"));
                Assert.Equal(new[] { "5497558138880|2199023255552|-1|Node|1", "5497558138880|2199023255552|-1|Node|2",
                    "8796093022208|3298534883328|-1|Cluster|onefs01", "8796093022208|3298534883328|-1|Storage Pool|pool-1" }, units);
            }
        }

        [Fact]
        public void NetApp_collects_the_cluster_its_aggregate_and_its_volume()
        {
            using (var run = new StorageRun("NetApp"))
            {
                var units = Collect(run, "NetApp", ("RestApiUsername", "admin"), ("RestApiPassword", Secret), ("AccessMethod", "HTTP"),
                    ("ServerBaseEndpointUrl", "http://127.0.0.1:" + run.Port), ("RequestTimeoutInMinutes", "1"), ("ApiMaxRetry", "0"),
                    ("ApiRetryTimeOutSeconds", "1"), ("ApiMaxParallelism", "2"), ("ApiPageSize", "100"), ("CaptureMode", "None"),
                    ("ArchivePath", ""));
                Assert.Equal(new[] { "800000|250000|-1|Aggregate|aggr1", "900000|300000|-1|Cluster|ontap-a", "100000|40000|1234|Volume|vol1" }, units);
            }
        }

        [Fact]
        public void Cohesity_collects_the_cluster_its_protection_group_and_storage_domain()
        {
            using (var run = new StorageRun("Cohesity"))
            {
                var units = Collect(run, "Cohesity", ("UserName", "admin"), ("Password", Secret), ("Domain", "LOCAL"),
                    ("Authentication", "Session"), ("ApiKey", ""), ("ApiHostName", "http://127.0.0.1:" + run.Port), ("CaptureMode", "None"),
                    ("ArchivePath", ""), ("SecurityProtocol", "Default: TLS 1.2"));
                Assert.Equal(new[] { "-1|700|0|Storage Domain|DefaultStorageDomain", "10000|4000|0|Cluster|cohesity-a",
                    "-1|300|0|Protection Group: VMware|pg-1" }, units);
            }
        }

        [Fact]
        public void AzureREST_collects_the_storage_accounts_of_the_tenants_subscriptions()
        {
            using (var run = new StorageRun("AzureREST"))
            {
                string url = "http://127.0.0.1:" + run.Port;
                var units = Collect(run, "AzureREST", ("TenantId", "tenant-1"), ("ClientId", "client-1"), ("ClientSecret", Secret),
                    ("CollectionMode", "MultipleSubscriptionCollection"), ("CaptureMode", "None"), ("SecondsRetryWaitForCommon", "1"),
                    ("RetryCount", "0"), ("BackfillHours", "0"), ("LogAnalyticsCollectionFailure", "Fail"), ("CollectTags", "No"),
                    ("SkipFailedApiEndpointsWithWarnings", "No"), ("RsvDataSource", "AzureNativeAPI"), ("LoginUrl", url),
                    ("AzureManagementUrl", url), ("StorageContainerDetails", "No"));
                Assert.Equal(new[] { "-1|-1|-1|Storage Account|acct1" }, units);
            }
        }

        [Fact]
        public void AwsNative_collects_the_account_and_its_bucket_with_a_collection_summary()
        {
            using (var run = new StorageRun("AwsNative"))
            {
                run.Environment["AWS_ENDPOINT_URL"] = "http://127.0.0.1:" + run.Port;
                run.Environment["AWS_EC2_METADATA_DISABLED"] = "true";
                var units = Collect(run, "AwsNative", ("AccessType", "IAM User access"), ("AccessKeyID", StorageRun.Encrypted("AKIAEXAMPLE")),
                    ("SecretAccessKey", Secret), ("OrganizationUnitListType", ""), ("CollectCurrentAccount", "Yes"),
                    ("QuickEvaluationEnabled", "No"), ("CommitSnapshot", "Yes"), ("CollectTags", "No"), ("CollectInAllRegions", "No"),
                    ("RegionsToCollect", "us-east-1"), ("CollectBuckets", "Yes"), ("CreateDataCollectionSummary", "Yes"),
                    ("NewDataMappingEnabled", "Yes"), ("OrgAccountsValidationMode", ""), ("CollectCosts", ""), ("CollectCostsLookBack", ""),
                    ("CaptureMode", "None"), ("ArchiveSelection", ""), ("ArchivePath", ""));
                Assert.Equal(new[] { "-1|734003200|42|S3 Bucket|app-logs", "-1|734003200|42| AWS Account|prod-account" }, units);
                Assert.Equal(new[] { "|123456789012|prod-account|Success", "us-east-1|123456789012|prod-account|Success" },
                    run.Query("SELECT region, account_id, account_alias, collection_status FROM requestextension_datacollectionsummary ORDER BY region"));
            }
        }

        private static (string Id, string Value)[] S3Properties(StorageRun run) => new[]
        {
            ("AccessKey", StorageRun.Encrypted("AKIAEXAMPLE")), ("Secret", Secret), ("AccountId", "acct-1"),
            ("Endpoint", "http://127.0.0.1:" + run.Port), ("CaptureMode", "None"),
        };

        [Fact]
        public void S3_compatible_storage_collects_the_account_and_its_buckets_an_empty_one_too()
        {
            using (var run = new StorageRun("S3"))
            {
                var units = Collect(run, "S3 Compatible Storage", S3Properties(run));
                Assert.Equal(new[] { "-1|4000|2|Account|acct-1", "-1|4000|2|Bucket|bucket-a", "-1|0|0|Bucket|bucket-b" }, units);
            }
        }

        [Fact]
        public void IONOS_collects_its_buckets_through_the_S3_compatible_connector()
        {
            using (var run = new StorageRun("S3"))
            {
                var units = Collect(run, "IONOS", S3Properties(run));
                Assert.Equal(new[] { "-1|4000|2|Account|acct-1", "-1|4000|2|Bucket|bucket-a", "-1|0|0|Bucket|bucket-b" }, units);
            }
        }
    }
}
