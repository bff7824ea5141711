using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running Google Cloud (142, "GcpNative") against HttpStub serving TestData/GoogleCloud: the
    /// served Google.Apis.Auth signs in with a service account key made here (a fresh RSA key; its token_uri is the
    /// stub's /token), and the API stand-ins (stubs/Google.Apis.Cloud) call the stub under the root the environment
    /// variable GOOGLE_APIS_STAND_IN names. One project, shop-prod; the window is 2024-03-01 (UTC), less the 6 backfill
    /// hours the plugin adds before it. Snapshot dates are milliseconds since 1970.
    /// </summary>
    public class GoogleCloudTests
    {
        private const string Plugin = "GcpNative", Server = "gcp01", From = "2024-03-01T00:00:00Z", To = "2024-03-02T00:00:00Z";

        /// <summary>A LegacyRun on TestData/GoogleCloud with a service account key file whose token_uri is the stub's.</summary>
        private sealed class Gcp : IDisposable
        {
            public readonly LegacyRun Run = new LegacyRun("GoogleCloud");
            private readonly string _folder = Path.Combine(Path.GetTempPath(), "gcpkey-" + Guid.NewGuid().ToString("N"));
            public readonly string KeyFile;

            public Gcp()
            {
                Directory.CreateDirectory(_folder);
                string pem = Path.Combine(_folder, "key.pem");
                using (var openssl = Process.Start(new ProcessStartInfo("openssl", $"genpkey -algorithm RSA -pkeyopt rsa_keygen_bits:2048 -out \"{pem}\"")
                       { UseShellExecute = false, RedirectStandardError = true }))
                {
                    openssl.StandardError.ReadToEnd();
                    openssl.WaitForExit();
                }
                KeyFile = Path.Combine(_folder, "shop-prod.json");
                File.WriteAllText(KeyFile, "{\"type\": \"service_account\", \"project_id\": \"shop-prod\", \"private_key_id\": \"k1\", " +
                    "\"private_key\": \"" + File.ReadAllText(pem).Replace("\n", "\\n") + "\", \"client_email\": \"collector@shop-prod.iam.gserviceaccount.com\", " +
                    $"\"client_id\": \"1\", \"token_uri\": \"https://127.0.0.1:{Run.Port}/token\"}}");
                lock (LegacyRun.EnvironmentLock)
                    Environment.SetEnvironmentVariable("GOOGLE_APIS_STAND_IN", $"https://127.0.0.1:{Run.Port}/");
            }

            public int Cli(string task, string keyFile = null, params (string, string)[] more) =>
                Run.Cli(new[] { task, "-s", Server, "-e", Plugin, "-from", From, "-to", To, "-properties",
                    Run.Properties(new[] { ("ServiceAccountKey", keyFile ?? KeyFile) }.Concat(more).ToArray()) });

            public void Dispose()
            {
                Run.Dispose();
                Directory.Delete(_folder, true);
            }
        }

        [Fact]
        public void Test_connection_lists_the_projects_with_the_service_account_and_fails_without_its_key_file()
        {
            using (var gcp = new Gcp())
            {
                Assert.True(gcp.Cli("-tc") == 0, gcp.Run.Output);
                Assert.Contains("testconnection of " + Plugin + " for " + Server + " succeeded.", gcp.Run.Output);

                Assert.Equal(1, gcp.Cli("-tc", gcp.KeyFile + ".missing"));
                Assert.Contains("Could not connect to backup server. Check network and credentials.", gcp.Run.Output);
            }
        }

        /// <summary>
        /// Every source's jobs in the window: the VM disk snapshots (scheduled ones incremental, with the schedule's
        /// retention as expiration; manual ones full and never expiring; the one still uploading and the one before the
        /// window left out; a snapshot not READY has an error), the Cloud SQL backup runs (the failed one with its error
        /// code and message), the Spanner backup operation, the GKE backups (manual or scheduled, the failed one with an
        /// error). Clients are those with jobs; the VM comes from the instance.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_snapshots_sql_runs_spanner_and_gke_backups_of_the_window()
        {
            using (var gcp = new Gcp())
            {
                Assert.True(gcp.Cli("-b") == 0, gcp.Run.Output);
                Assert.Equal(new[]
                {
                    "5001|web-1|web-1|incremental|Automated|daily-7|us|Compute Engine|1709258400000|1073741824|1709863200000|0",
                    "1709262000000_shop-prod/orders-db|shop-prod/orders-db|orders-db|Cloud Sql Backup|AUTOMATED|n/a|shop-prod|Cloud SQL|1709262000000|-1||0",
                    "1709265600000_shop-prod/orders-db|shop-prod/orders-db|orders-db|Cloud Sql Backup|ON_DEMAND|n/a|shop-prod|Cloud SQL|1709265600000|0||1",
                    "03/01/2024 05:00:00_projects/shop-prod/instances/catalog/backups/products-0301/operations/_auto_op_1|shop-prod/catalog/products|products|Spanner Backup|n/a|n/a|shop-prod/catalog|GOOGLE_STANDARD_SQL|1709269200000|2097152|1709874000000|0",
                    "9c1f7f5e-0001_projects/shop-prod/locations/us-central1/backupPlans/nightly/backups/b-0301|shop-prod/shop-gke|shop-gke|GKE Scheduled|nightly|nightly|shop-prod/nightly/us-central1|Kubernetes|1709272800000|52428800|1711864800000|0",
                    "9c1f7f5e-0002_projects/shop-prod/locations/us-central1/backupPlans/nightly/backups/b-0301-manual|shop-prod/shop-gke|shop-gke|GKE Manual|nightly|nightly|shop-prod/nightly/us-central1|Kubernetes|1709276400000|0|1711868400000|1",
                    "5002|data-1|data-1|full|Manual|Manual|us-central1|Compute Engine|1709285400000|0|253402300799999|1",
                }, gcp.Run.Query("SELECT key, clientname, targetname, levelname, policyname, schedulename, groupname, proprietarytype, startdate, bytecount, " +
                                 "expirationdate, errorcount FROM backupjob ORDER BY startdate"));
                Assert.Equal(new[]
                {
                    "orders-db|16384|INTERNAL_ERROR|Backup failed: storage quota exceeded",
                    "shop-gke|16384|BOC_N0000|Internal error occurred.",
                    "data-1|0|BOC_N0000|Request failed.",
                }, gcp.Run.Query("SELECT b.targetname, e.errorset, e.proprietaryerrorcode, e.messagetext FROM backupevent e JOIN backupjob b ON b.key = e.jobkey " +
                                 "WHERE e.errorcount > 0 ORDER BY b.startdate"));
                Assert.Equal(new[] { "data-1", "shop-prod/catalog/products", "shop-prod/orders-db", "shop-prod/shop-gke", "web-1|4410001" },
                    gcp.Run.Query("SELECT clientname || CASE WHEN vm_uuid IS NULL THEN '' ELSE '|' || vm_uuid END FROM client ORDER BY clientname"));
                Assert.Equal(new[] { "web-1|4410001|10.128.0.2" }, gcp.Run.Query("SELECT vm_name, uuid, primary_ip_address FROM vmachine"));
                Assert.Equal(new[] { "1709285400000" }, gcp.Run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>48 backfill hours reach back to the snapshot and the SQL run of 2024-02-28.</summary>
        [Fact]
        public void Backfill_hours_widen_the_window_back_from_its_start()
        {
            using (var gcp = new Gcp())
            {
                Assert.True(gcp.Cli("-b", null, ("BackfillHours", "48")) == 0, gcp.Run.Output);
                Assert.Equal(new[] { "5000|1709085600000", "1709089200000_shop-prod/orders-db|1709089200000" },
                    gcp.Run.Query("SELECT key, startdate FROM backupjob WHERE startdate < 1709251200000 ORDER BY startdate"));
            }
        }

        /// <summary>Each zone's disks as volumes (their provisioned size) and each bucket with the size and count of its objects.</summary>
        [Fact]
        public void Media_inventory_holds_the_disks_and_the_buckets_with_their_objects()
        {
            using (var gcp = new Gcp())
            {
                Assert.True(gcp.Cli("-mi") == 0, gcp.Run.Output);
                Assert.Equal(new[] { "data-1|107374182400|1685606400000|Shop Production", "web-1|21474836480|1673337600000|Shop Production" },
                    gcp.Run.Query("SELECT volumename, capacity, creationdate, mediaservername FROM media_volume_inventory_record ORDER BY volumename"));
                Assert.Equal(new[] { "shop-media|US|shop-prod|1682935200000|3500|2" },
                    gcp.Run.Query("SELECT bucketname, region, accountid, bucketcreationdate, size, objectcount FROM media_bucket_inventory"));
            }
        }

        /// <summary>The VMs, Cloud SQL instances, Spanner databases and GKE clusters as inventory clients.</summary>
        [Fact]
        public void Policy_holds_the_vms_sql_instances_spanner_databases_and_clusters_as_inventory_clients()
        {
            using (var gcp = new Gcp())
            {
                Assert.True(gcp.Cli("-p") == 0, gcp.Run.Output);
                Assert.Equal(new[]
                {
                    "shop-prod/catalog/products||",
                    "shop-prod/orders-db|CLOUD_SQL_INSTANCE|POSTGRES_15",
                    "shop-prod/shop-gke||1.29.1-gke.1589000",
                    "web-1|e2-medium|",
                }, gcp.Run.Query("SELECT cmdb_backup_client_name, client_os, client_os_version FROM cmdb_client ORDER BY cmdb_backup_client_name"));
            }
        }
    }
}
