using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The vCenter the plugin reaches at https://&lt;server&gt;/sdk/vimService (vim25 SOAP, through stubs/Vim25) and
    /// https://&lt;server&gt;/api/ (tagging REST), port 443, any certificate accepted; the server name is also
    /// looked up in DNS, so it can't carry a port: HttpStub serving TestData/vCenter on 127.0.0.1:443.
    /// </summary>
    public sealed class VCenterStub : IDisposable
    {
        private readonly Process _stub;
        private readonly string _work = Path.Combine(Path.GetTempPath(), "vcenterstub-" + Guid.NewGuid().ToString("N"));

        public VCenterStub()
        {
            string testDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            var root = new DirectoryInfo(testDir);
            while (!File.Exists(Path.Combine(root.FullName, "Selrifen.sln")))
                root = root.Parent;
            Directory.CreateDirectory(_work);
            string stub = Path.Combine(root.FullName, "stubs", "HttpStub", "bin", Path.GetFileName(testDir), "HttpStub.dll");
            _stub = Process.Start(new ProcessStartInfo("dotnet",
                $"\"{stub}\" --folder \"{Path.Combine(testDir, "TestData", "vCenter")}\" --port 443 --https --cert \"{Path.Combine(_work, "vcenter.crt")}\"")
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
            if (!_stub.HasExited)
                _stub.Kill();
            _stub.WaitForExit();
            _stub.Dispose();
            Directory.Delete(_work, true);
        }
    }

    /// <summary>
    /// The legacy start running the vCenter plugin (136) against the stand-in above: datacenter DC1 with host esx01,
    /// cluster Cluster1, datastore ds1, network "VM Network", IP pool pool1 and VM web01 (one snapshot, tagged
    /// Backup: Gold); two CreateSnapshot_Task tasks completed on 1 March 2024. In the collection of CPMAwsTests,
    /// whose appliance stand-in also listens on 127.0.0.1:443, so the two never run at once.
    /// </summary>
    [Collection("AWS_ENDPOINT_URL")]
    public class VCenterTests : IClassFixture<VCenterStub>
    {
        private static int Run(LegacyRun run, string task, string password = "secret",
            string from = "2024-03-01T00:00:00Z", string to = "2024-03-02T00:00:00Z") =>
            run.Cli(task, "-s", "127.0.0.1", "-e", "vCenter", "-from", from, "-to", to, "-properties", run.Properties(
                ("Username", "administrator@vsphere.local"), ("Password", password)));

        [Fact]
        public void Test_connection_logs_in_to_the_session_manager()
        {
            using (var run = new LegacyRun("vCenter"))
            {
                Assert.True(Run(run, "-tc") == 0, run.Output);

                Assert.Equal(1, Run(run, "-tc", "wrong"));
                Assert.Contains("SoapException: Cannot complete login due to an incorrect user name or password.", run.Output);
            }
        }

        /// <summary>
        /// The successful snapshot task is sized and named by its snapshot's file; the failed one, whose message is a
        /// known quiesce failure, gets VCR_E002. The task collector is read page by page until an empty page.
        /// </summary>
        [Fact]
        public void Backup_log_holds_the_snapshot_tasks_of_the_window()
        {
            using (var run = new LegacyRun("vCenter"))
            {
                Assert.True(Run(run, "-b") == 0, run.Output);
                Assert.Equal(new[]
                {
                    "0|web01|DC1|[ds1] web01/web01-Snapshot1.vmsn|Snapshot|1709254801000|30000|1073741824|0",
                    "1|web01|DC1|web01|Snapshot|1709258402000|10000|0|1",
                }, run.Query("SELECT key, clientname, groupname, targetname, levelname, startdate, jobduration, bytecount, errorcount " +
                             "FROM backupjob ORDER BY key"));
                Assert.Equal(new[]
                {
                    "0|BOC_N0000|Task completed successfully",
                    "1|VCR_E002|An error occurred while saving the snapshot: Failed to quiesce the virtual machine.",
                }, run.Query("SELECT jobkey, proprietaryerrorcode, messagetext FROM backupevent ORDER BY jobkey"));
                Assert.Equal(new[] { "task-101|2|VSPHERE.LOCAL\\Administrator|1|snapshot-50", "task-102|3|Nightly snapshot|3|" },
                    run.Query("SELECT task_key, task_state, task_owner_name, task_owner_type, result_key FROM vtask ORDER BY task_key"));
                Assert.Equal(new[] { "web01|5003a1b2-c3d4-e5f6-a7b8-c9d0e1f2a3b4" }, run.Query("SELECT clientname, vm_uuid FROM client"));
                Assert.Equal(new[] { "web01|Backup|Gold|1" }, run.Query("SELECT clientname, tag_key, tag_value, resource_type FROM client_tag"));
                Assert.Equal(new[] { "1709258412000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        [Fact]
        public void Backup_log_of_a_window_without_tasks_keeps_its_start_as_latest_completion()
        {
            using (var run = new LegacyRun("vCenter"))
            {
                Assert.True(Run(run, "-b", from: "2024-04-01T00:00:00Z", to: "2024-04-02T00:00:00Z") == 0, run.Output);
                Assert.Equal(new[] { "0|0" }, run.Query("SELECT (SELECT count(*) FROM backupjob), (SELECT count(*) FROM vtask)"));
                Assert.Equal(new[] { "1711929600000" }, run.Query("SELECT value FROM misc WHERE name = 'latestcompletiondate'"));
            }
        }

        /// <summary>
        /// Datastore names get their datacenter; an IP range "start#count" ends count - 1 addresses on; devices are
        /// typed by their exact vim25 type (VirtualDisk 3, VirtualVmxnet3 27), disk capacity in bytes, normal shares 1000.
        /// </summary>
        [Fact]
        public void Media_inventory_holds_the_datacenter_hierarchy()
        {
            using (var run = new LegacyRun("vCenter"))
            {
                Assert.True(Run(run, "-mi") == 0, run.Output);
                Assert.Equal(new[] { "domain-c7|Cluster1|datacenter-2|1|3" },
                    run.Query("SELECT cluster_key, cluster_name, datacenter_key, hosts_num, swap_placement FROM vcluster"));
                Assert.Equal(new[] { "host-30|esx01.example.local|PowerEdge R650|64" },
                    run.Query("SELECT host_key, host_name, host_model, cpu_num_threads FROM vhost"));
                Assert.Equal(new[] { "vm-40|web01|host-30|10.0.0.41" }, run.Query("SELECT vm_key, vm_name, host_key, primary_ip_address FROM vmachine"));
                Assert.Equal(new[] { "datastore-10|ds1 [DC1]|vmfs|536870912000" },
                    run.Query("SELECT datastore_key, datastore_name, datastore_type, space_total FROM vdatastore"));
                Assert.Equal(new[] { "10.0.0.100#10|10.0.0.100|10.0.0.109" }, run.Query("SELECT range_key, start_address, end_address FROM viprange"));
                Assert.Equal(new[] { "2000|3|42949672960|1000|", "4000|27|||00:50:56:a1:b2:c3" },
                    run.Query("SELECT device_id, device_type, capacity, device_shares, mac_address FROM vdevice ORDER BY device_id"));
                Assert.Equal(new[] { "snapshot-50|7|nightly" }, run.Query("SELECT vmsnap_id, file_id, vmsnap_name FROM vmsnapshot"));
                Assert.Equal(new[] { "network-20|host-30" }, run.Query("SELECT network_key, host_key FROM vhost_network"));
            }
        }

        [Fact]
        public void Policy_makes_cmdb_clients_of_the_vms_with_their_tags()
        {
            using (var run = new LegacyRun("vCenter"))
            {
                Assert.True(Run(run, "-p") == 0, run.Output);
                Assert.Equal(new[] { "web01|5003a1b2-c3d4-e5f6-a7b8-c9d0e1f2a3b4|linuxGuest|10.0.0.41|VMware VM" },
                    run.Query("SELECT cmdb_backup_client_name, cmdb_client_record_id, client_os, ip_address, client_resourcetype FROM cmdb_client"));
                Assert.Equal(new[] { "web01|Backup|Gold|2" }, run.Query("SELECT clientname, tag_key, tag_value, resource_type FROM client_tag"));
            }
        }
    }
}
