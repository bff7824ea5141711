using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Renvinex (081) against HttpStub standing in for the Renvinex OData service
    /// (TestData/Renvinex): basic authentication on the service's challenge; the routes answer only the exact
    /// $filter/$skip/$top queries the plugin's LINQ makes. Times in TestData are UTC.
    /// </summary>
    public class RenvinexTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static int Run(LegacyRun run, string task, string user = "backup-admin", string secret = "secret-key") =>
            run.Cli(task, "-s", "renvinex", "-e", "Renvinex", "-from", From, "-to", To, "-properties", run.Properties(
                ("UserName", user), ("ApiSecretKey", secret), ("DataCenterUrl", "https://127.0.0.1:" + run.Port + "/api/odata"),
                ("Tenants", "Acme"), ("RetryCount", "1")));

        [Fact]
        public void Test_connection_reads_the_first_accounts_and_fails_on_a_wrong_secret_or_an_empty_user()
        {
            using (var run = new LegacyRun("Renvinex"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "-tc", secret: "wrong"));
                Assert.Contains("TestConnectionException: An error occurred while processing this request.", run.Output);
                Assert.Contains("Authorization has been denied for this request.", run.Output);

                Assert.Equal(1, Run(run, "-tc", user: ""));
                Assert.Contains("TestConnectionException: 'User Name' server property is empty.", run.Output);
            }
        }

        /// <summary>
        /// Only the accounts of the selected tenant (Acme, over two pages of accounts) count. The window, widened by
        /// 12 hours each side, goes to the service as the backups' and analyses' $filter (backups paged by 100 until
        /// an empty page), and narrows the restores here: the February restore and the Globex ones are left out.
        /// A failed analysis or restore has an error event.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_backups_failed_analyses_and_restores_of_the_selected_tenant()
        {
            using (var run = new LegacyRun("Renvinex"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "acme-fs01|Backup|Full|Backup|Acme|1709258400000|1800000|536870912|1073741824|-1",
                    "acme-sql01|Backup|Full|Backup|Acme|1709262000000|1200000|-1|-1|-1",
                    "acme-fs01|Restore|Restore|Restore|Acme|1709305200000|600000|1048576|1048576|12",
                    "acme-sql01|Restore|Restore|Restore|Acme|1709308800000|300000|-1|-1|-1",
                }, run.Query("SELECT clientname, levelname, canonicallevel, canonicaltype, groupname, startdate, jobduration, bytecount, " +
                             "bytes_protected, filecount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[] { "acme-sql01|Backup|512|Backup failed: VSS snapshot error", "acme-sql01|Restore|512|Restore failed" },
                    run.Query("SELECT b.clientname, b.canonicaltype, e.errorset, e.messagetext FROM backupevent e JOIN backupjob b ON b.key = e.jobkey " +
                              "WHERE e.errorcount > 0 ORDER BY b.startdate"));
                Assert.Equal(new[] { "acme-fs01|File server|Acme", "acme-sql01|SQL server|Acme" },
                    run.Query("SELECT clientname, clientdescription, contact FROM client ORDER BY clientname"));
            }
        }

        [Fact]
        public void Policy_holds_every_tenant_as_an_option_of_the_tenant_list()
        {
            using (var run = new LegacyRun("Renvinex"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "company|tenantList|1" }, run.Query("SELECT policy_id, policy_name, enabled FROM policy_info"));
                Assert.Equal(new[] { "company|1|Acme", "company|2|Globex" },
                    run.Query("SELECT policy_id, option_name, option_value FROM policy_info_options ORDER BY option_name"));
            }
        }
    }
}
