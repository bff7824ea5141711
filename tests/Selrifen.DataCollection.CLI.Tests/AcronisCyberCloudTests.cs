using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running AcronisCyberCloud (104) against HttpStub standing in for the Acronis account and task
    /// manager API (TestData/AcronisCyberCloud): client-credentials token, the tenant tree below t-root, two pages of
    /// activities, users, groups and tenants. Times in TestData are UTC; snapshot dates are milliseconds since 1970.
    /// </summary>
    public class AcronisCyberCloudTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string tenant = "t-root", string secret = "secret-1", params (string, string)[] more)
        {
            var properties = new System.Collections.Generic.List<(string, string)>
            {
                ("TenantUuid", tenant), ("ApiClientId", "client-1"), ("ApiSecretKey", secret), ("DataCenterUrl", "https://127.0.0.1:" + run.Port),
            };
            properties.AddRange(more);
            return run.Cli(task, "-s", "acronis", "-e", "AcronisCyberCloud", "-from", From, "-to", To, "-properties", run.Properties(properties.ToArray()));
        }

        [Fact]
        public void Test_connection_passes_for_a_known_tenant_and_fails_on_a_wrong_secret_or_an_unknown_tenant()
        {
            using (var run = new LegacyRun("AcronisCyberCloud"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", secret: "wrong"));
                Assert.Contains("TestConnectionException: Test connection failed. The HTTP status code of the response was not expected (401).", run.Output);

                Assert.Equal(1, Run(run, "-tc", tenant: "t-unknown"));
                Assert.Contains("TestConnectionException: Test connection failed. Tenant detail not available or not accessible.", run.Output);
            }
        }

        /// <summary>
        /// A job per archive name of each machine activity completed in the window widened by the default 24 hours look
        /// back (fs01's of Feb 29 in, of Feb 28 out); levels from the context's BackupType; discovery and endpoint
        /// activities left out; an error's code gives its error set and message code; a warning's message is added
        /// without an error. Contacts: the tenant of the user's group, or the tenant of the user's uuid.
        /// </summary>
        [Fact]
        public void Backup_log_holds_a_job_per_archive_of_the_machine_activities_of_both_pages_with_tenant_contacts()
        {
            using (var run = new LegacyRun("AcronisCyberCloud"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "fs01|fs01-files|Files|Differential|1709236800000|3600000|536870912|5368709120|task-5",
                    "vm-web01|vm-web01-C|Daily VMs|Incremental|1709258400000|1800000|1073741824|10737418240|task-1",
                    "vm-web01|vm-web01-D|Daily VMs|Incremental|1709258400000|1800000|1073741824|10737418240|task-1",
                    "db01|db01-archive|DB Full|Full|1709265600000|300000|||task-2",
                }, run.Query("SELECT clientname, targetname, policyname, levelname, startdate, jobduration, bytecount, bytes_protected, groupsession " +
                             "FROM backupjob ORDER BY startdate, targetname"));
                Assert.Equal(new[]
                {
                    "fs01|0|BOCW_ACC0005|Database instance is offline",
                    "vm-web01|0|0|Backup completed with status ok",
                    "vm-web01|0|0|Backup completed with status ok",
                    "db01|1|BOC_ACC0007|Access to C:\\data was denied",
                }, run.Query("SELECT b.clientname, e.errorcount, e.proprietaryerrorcode, e.messagetext FROM backupevent e JOIN backupjob b ON b.key = e.jobkey " +
                             "ORDER BY e.eventdate, b.targetname"));
                Assert.Equal(new[] { "vm-web01|alice|Customer One", "db01|bob|Customer Two", "fs01|alice|Customer One" },
                    run.Query("SELECT clientname, clientdescription, contact FROM client"));
                Assert.Equal(new[] { "v1" }, run.Query("SELECT value FROM misc WHERE name = 'serverversion'"));
            }
        }

        /// <summary>With endpoints collected and no look back: the endpoint activity is an incremental job of its resource; fs01's of Feb 29 is out.</summary>
        [Fact]
        public void Backup_log_with_endpoints_and_no_look_back_holds_the_endpoint_job_and_only_the_window()
        {
            using (var run = new LegacyRun("AcronisCyberCloud"))
            {
                Assert.True(Run(run, "-b", more: new[] { ("CollectEndpoints", "Yes"), ("ActivityLookBack", "Hours0") }) == 0, run.Output);
                Assert.Equal(new[]
                {
                    "vm-web01|vm-web01-C|Incremental", "vm-web01|vm-web01-D|Incremental", "db01|db01-archive|Full", "LAPTOP-7|carol | LAPTOP-7|Incremental",
                }, run.Query("SELECT clientname, targetname, levelname FROM backupjob ORDER BY startdate, targetname"));
                Assert.Contains("LAPTOP-7|Endpoint|Workstation", run.Query("SELECT clientname, canonical_client_type, proprietary_client_type FROM client"));
            }
        }

        /// <summary>The tenant tree walked from t-root (t-cust2's children forbidden) becomes the options of the "company" policy.</summary>
        [Fact]
        public void Policy_holds_every_tenant_of_the_tree_as_an_option_of_the_company_policy()
        {
            using (var run = new LegacyRun("AcronisCyberCloud"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "company|tenantList|1" }, run.Query("SELECT policy_id, policy_name, enabled FROM policy_info"));
                Assert.Equal(new[] { "company|t-root|Acme MSP", "company|t-cust1|Customer One", "company|t-cust2|Customer Two" },
                    run.Query("SELECT policy_id, option_name, option_value FROM policy_info_options"));
            }
        }
    }
}
