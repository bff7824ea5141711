using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running the Azure REST plugin (060) against HttpStub standing in for the Azure login,
    /// management and Log Analytics endpoints (TestData/AzureREST): one subscription of tenant-1 (sub-9 belongs to
    /// another tenant), one Recovery Services vault with two protected VMs, their jobs, disks and storage accounts.
    /// Snapshot dates are milliseconds since 1970 (UTC).
    /// </summary>
    public class AzureRestTests
    {
        private const string From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        private static string Properties(LegacyRun run, string secret = "secret", int? port = null, params (string, string)[] more)
        {
            string url = "https://127.0.0.1:" + (port ?? run.Port);
            var properties = new System.Collections.Generic.List<(string, string)>
            {
                ("TenantId", "tenant-1"), ("ClientId", "app-1"), ("ClientSecret", secret),
                ("LoginUrl", url + "/login"), ("AzureManagementUrl", url), ("LogAnalyticsUrl", url + "/loganalytics"),
                ("AzurePortalUrl", url + "/portal"), ("PrimaryDomain", "contoso.com"),
            };
            foreach (var (id, value) in more)
            {
                properties.RemoveAll(p => p.Item1 == id);
                properties.Add((id, value));
            }
            return run.Properties(properties.ToArray());
        }

        private static LegacyRun Collect(string task, params string[] window)
        {
            var run = new LegacyRun("AzureREST");
            var args = new System.Collections.Generic.List<string> { task, "-s", "azure-tenant", "-e", "AzureREST" };
            args.AddRange(window);
            args.AddRange(new[] { "-properties", Properties(run) });
            Assert.True(run.Cli(args.ToArray()) == 0, run.Output);
            return run;
        }

        [Fact]
        public void Test_connection_passes_with_the_client_secret_and_fails_on_a_wrong_one_an_empty_tenant_or_a_closed_port()
        {
            using (var run = new LegacyRun("AzureREST"))
            {
                Assert.True(run.Cli("-tc", "-s", "azure-tenant", "-e", "AzureREST", "-properties", Properties(run)) == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "azure-tenant", "-e", "AzureREST", "-properties", Properties(run, "wrong")));
                Assert.Contains("TestConnectionException: Azure REST API Authentication issue: HTTP status code: Unauthorized (401)", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "azure-tenant", "-e", "AzureREST", "-properties", Properties(run, more: new[] { ("TenantId", "") })));
                Assert.Contains("TestConnectionException: 'TenantId' server property is empty", run.Output);

                Assert.Equal(1, run.Cli("-tc", "-s", "azure-tenant", "-e", "AzureREST", "-properties", Properties(run, port: LegacyRun.ClosedPort())));
                Assert.Contains("TestConnectionException: Azure REST API Authentication issue: Unable to get data from Azure API endpoint", run.Output);
            }
        }

        [Fact]
        public void Single_subscription_mode_fails_on_a_subscription_the_tenant_does_not_have()
        {
            using (var run = new LegacyRun("AzureREST"))
            {
                Assert.Equal(1, run.Cli("-tc", "-s", "azure-tenant", "-e", "AzureREST", "-properties",
                    Properties(run, more: new[] { ("CollectionMode", "SingleSubscriptionCollection"), ("SubscriptionId", "sub-9") })));
                Assert.Contains("Incorrect Tenant Id/Subscription Id values or Subscription is not accessible", run.Output);
            }
        }

        [Fact]
        public void Backup_log_holds_the_finished_vault_backups_of_the_buffered_window_with_policy_schedule_and_retention()
        {
            using (var run = Collect("-b", "-from", From, "-to", To))
            {
                // Only tenant-1's subscription is collected; the in-progress and ConfigureBackup jobs are left out.
                Assert.Contains("A collection based on 1 subscription (s).", run.Output);
                Assert.Equal(new[]
                {
                    "vm-web01|web01.contoso.local|Azure virtual machine Backup|Full|Daily at 1|DailyPolicy|SimpleSchedulePolicy|1709254800000|1800000|2147483648|1711846800000|RSV: vault-1|RG: rg-backup",
                    "vm-db01|vm-db01|Azure virtual machine Backup|Full|Daily at 1|DailyPolicy|SimpleSchedulePolicy|1709258400000|300000|-1|1711850400000|RSV: vault-1|RG: rg-backup",
                }, run.Query("SELECT clientname, targetname, levelname, canonicallevel, schedulename, policyname, policytype, startdate, jobduration, " +
                             "bytecount, expirationdate, groupname, groupsession FROM backupjob ORDER BY startdate"));

                // The failed job's task and error detail, its code mapped to the canonical error set.
                Assert.Equal(new[]
                {
                    "1|Unknown|16384|Take Snapshot: Failed",
                    "1|AZR_400143|2|The VM is not in a state to take a backup. ERROR CODE: 400143  RECOMMENDED ACTION: Start the VM",
                }, run.Query("SELECT e.errorcount, e.proprietaryerrorcode, e.errorset, replace(e.messagetext, char(10), ' ') FROM backupevent e " +
                             "JOIN backupjob b ON b.key = e.jobkey WHERE b.clientname = 'vm-db01' AND e.errorcount > 0 ORDER BY e.ordinal"));
                Assert.Equal(new[] { "Backup Type|VM Image", "Encrypted|Yes", "Immutable|Yes" },
                    run.Query("SELECT DISTINCT x.columnname, x.columnvalue FROM backupjobextension x ORDER BY 1"));

                // Clients only of the jobs; the region extension of every VM seen.
                Assert.Equal(new[] { "vm-db01|Production|Cloud VM|Azure Virtual Machine", "vm-web01|Production|Cloud VM|Azure Virtual Machine" },
                    run.Query("SELECT clientname, contact, canonical_client_type, proprietary_client_type FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "vm-db01|Region|westeurope", "vm-idle01|Region|northeurope", "vm-web01|Region|westeurope" },
                    run.Query("SELECT clientName, columnName, columnValue FROM clientextension ORDER BY clientName"));
                Assert.Equal(new[] { "1709258700000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        [Fact]
        public void In_progress_jobs_are_the_vault_jobs_still_running_since_the_buffered_window_start()
        {
            using (var run = Collect("-ip", "-from", From, "-to", To))
            {
                Assert.Equal(new[] { "vm-web01|web01.contoso.local|job-3|1709334000000|Full" },
                    run.Query("SELECT clientname, targetname, description, startdatetime, canonicallevel FROM backupjob_inprogress"));
                Assert.Equal(new[] { "vm-web01" }, run.Query("SELECT clientname FROM client"));
            }
        }

        [Fact]
        public void Policy_collection_lists_the_protected_vms_file_shares_and_vm_resources_as_cmdb_clients()
        {
            using (var run = Collect("-p"))
            {
                // The BlobStorage account has no file shares to list; VM resources without backup are CMDB clients too.
                Assert.Equal(new[]
                {
                    "share-finance|share-finance_Production|Production",
                    "vm-db01|vm-db01_Production|Production",
                    "vm-idle01|vm-idle01_Production|Production",
                    "vm-web01|vm-web01_Production|Production",
                }, run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id, contact FROM cmdb_client ORDER BY 1"));
            }
        }

        [Fact]
        public void Media_inventory_holds_vault_pools_volumes_images_and_the_storage_account_containers()
        {
            using (var run = Collect("-mi"))
            {
                Assert.Equal(new[] { "vault-1_iaasvmcontainerv2;rg-app;vm-db01", "vault-1_iaasvmcontainerv2;rg-app;vm-web01" },
                    run.Query("SELECT poolname FROM media_pool_inventory_record ORDER BY poolname"));
                // vm-web01 reports its backup storage; vm-db01 has none, so its attached OS disk stands for it.
                Assert.Equal(new[]
                {
                    "iaasvmcontainerv2;rg-app;vm-db01_vm-db01_OsDisk|136365211648|136365211648|1705305600000",
                    "iaasvmcontainerv2;rg-app;vm-web01_vm-web01|53687091200|137438953472|1706749200000",
                }, run.Query("SELECT volumename, bytecount, capacity, creationdate FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[] { "vm-db01|136365211648|rg-backup", "vm-web01|53687091200|rg-backup" },
                    run.Query("SELECT clientname, bytecount, mediagroupname FROM media_image_inventory_record ORDER BY clientname"));
                Assert.Equal(new[]
                {
                    "backupsa01/sql-dumps|westeurope|tenant-1|1685620800000|BLOB",
                    "backupsa01/vm-exports|westeurope|tenant-1|1685620800000|BLOB",
                    "logsa01/insights-logs|northeurope|tenant-1|1688212800000|BLOB",
                }, run.Query("SELECT bucketname, region, accountid, bucketcreationdate, bucket_subtype FROM media_bucket_inventory ORDER BY bucketname"));
            }
        }
    }
}
