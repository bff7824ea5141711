using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tools.Tests
{
    // 101 TalbeLix against the central database (SQL Server stand-in) and the OpenText SOCKS Client stand-ins.
    public class TalbeLixTests
    {
        private static string WriteClientSettings(string folder, Guid server, string ruleName)
        {
            string file = Path.Combine(folder, "import.cscp");
            File.WriteAllText(file, string.Join("\n",
                "[HumSocks - Servers - Server 1]", "Name=Proxy " + server, "ID=" + server.ToString("B").ToUpper(),
                "IPAddress=10.1.2.3", "Port=1080", "Type=1", "RemoteDNS=1", "AuthenticationType=0",
                "[HumSocks - Rules - Rule 1]", "Name=" + ruleName, "StartPort=0", "EndPort=65535",
                "ProxyServerID=" + server.ToString("B").ToUpper(), ""));
            return file;
        }

        [Fact]
        public void Import_adds_the_settings_files_servers_and_rules()
        {
            string folder = ToolRunner.NewTempFolder();
            Guid server = Guid.NewGuid();
            var (code, output) = ToolRunner.Run("101_TalbeLix", "TalbeLix.exe", "-1 -i " + WriteClientSettings(folder, server, "10.20.0.0/16"));
            Assert.True(code == 0, output);
            using (var connection = new SqlConnection(ToolRunner.Database))
            {
                connection.Open();
                var command = new SqlCommand("SELECT r.address, r.network, p.port FROM socks_rules r " +
                    "JOIN socks_rule_proxy_servers rp ON rp.rule_id = r.rule_id " +
                    "JOIN socks_proxy_servers p ON p.socks_proxy_server_id = rp.socks_proxy_server_id WHERE p.guid = @guid", connection);
                command.Parameters.AddWithValue("@guid", server);
                using (var reader = command.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal("10.20.0.0", reader.GetString(0));
                    Assert.Equal(16, Convert.ToInt32(reader.GetValue(1)));
                    Assert.Equal(1080, Convert.ToInt32(reader.GetValue(2)));
                }
            }
        }

        [Fact]
        public void Apply_writes_the_client_settings_and_restarts_the_client()
        {
            string folder = ToolRunner.NewTempFolder();
            Guid server = Guid.NewGuid();
            Assert.Equal(0, ToolRunner.Run("101_TalbeLix", "TalbeLix.exe", "-1 -i " + WriteClientSettings(folder, server, "backup-" + server)).ExitCode);

            string registry = Path.Combine(folder, "registry"), settings = Path.Combine(folder, "client.cscp");
            ToolRunner.WriteRegistryKey(registry, @"SOFTWARE\Open Text\SOCKS Client",
                ("SettingsFile", settings), ("InstallDir", Path.Combine(ToolRunner.ToolFolder("101_TalbeLix"), "OpenText")));
            try
            {
                var (code, output) = ToolRunner.Run("101_TalbeLix", "TalbeLix.exe", "-1", 120000, ("MONO_REGISTRY_PATH", registry));
                Assert.True(code == 0, output);
                string written = File.ReadAllText(settings);
                Assert.Contains("ID=" + server.ToString("B").ToUpper(), written);
                Assert.Contains("Name=backup-" + server + "\nStartPort=0\nEndPort=0\n", written);
                Assert.NotEmpty(Process.GetProcessesByName("HumCSCConsole"));
            }
            finally
            {
                foreach (var client in Process.GetProcessesByName("HumCSCConsole")) client.Kill();
            }
        }

        [Fact]
        public void A_request_id_that_is_no_number_ends_with_87()
        {
            var (code, output) = ToolRunner.Run("101_TalbeLix", "TalbeLix.exe", "first");
            Assert.Equal(87, code);
            Assert.Contains("Invalid request ID - first", output);
        }
    }
}
