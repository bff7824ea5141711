using System.Data;
using Xunit;

namespace Tools.Tests
{
    public class VmClientMappingTests
    {
        // 018 through the running server, on a backup server that matches exact and short names (options 1 + 2): a
        // client named as a VM and one whose name before the first dot is a VM's get that VM; another gets none.
        [Fact]
        public void VmClientMapping_gives_clients_the_vms_their_names_match()
        {
            using (var server = new AppServerRunner())
            {
                int backupServer = AppServerRunner.Insert("INSERT INTO servers (serverfqname, product_id, vm_name_match_option) VALUES ('toolsvm-bk01', 0, 3)");
                int db = AppServerRunner.Insert("INSERT INTO clients (server_id, clientfqname) VALUES (@s, 'toolsvm-db01.corp.local')", ("@s", backupServer));
                int app = AppServerRunner.Insert("INSERT INTO clients (server_id, clientfqname) VALUES (@s, 'toolsvm-app02')", ("@s", backupServer));
                int other = AppServerRunner.Insert("INSERT INTO clients (server_id, clientfqname) VALUES (@s, 'toolsvm-web03')", ("@s", backupServer));
                int vmApp = AppServerRunner.Insert("INSERT INTO vmachines (vm_name) VALUES ('toolsvm-app02')");
                int vmDb = AppServerRunner.Insert("INSERT INTO vmachines (vm_name) VALUES ('toolsvm-db01')");
                try
                {
                    var (code, output) = ToolRunner.Run("018_VmClientMapping", "VmClientMapping.exe", "-1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Equal(vmDb, AppServerRunner.Exec("SELECT vm_id FROM clients WHERE client_id = @c", CommandType.Text, ("@c", db)));
                    Assert.Equal(vmApp, AppServerRunner.Exec("SELECT vm_id FROM clients WHERE client_id = @c", CommandType.Text, ("@c", app)));
                    Assert.Equal(System.DBNull.Value, AppServerRunner.Exec("SELECT vm_id FROM clients WHERE client_id = @c", CommandType.Text, ("@c", other)));
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM clients WHERE server_id = @s; DELETE FROM servers WHERE server_id = @s; DELETE FROM vmachines WHERE vm_id IN (@a, @d)",
                        CommandType.Text, ("@s", backupServer), ("@a", vmApp), ("@d", vmDb));
                }
            }
        }
    }
}
