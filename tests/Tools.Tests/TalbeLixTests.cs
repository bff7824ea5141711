using System;
using System.Collections.Generic;
using System.Data;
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

        // Each stored secret the key change re-encrypts, by its table's key, so the test can put back what it found.
        private const string Secrets = "SELECT 'socks_proxy_servers', socks_proxy_server_id, password FROM socks_proxy_servers UNION ALL " +
            "SELECT 'servers', server_id, pluginproperties FROM servers UNION ALL SELECT 'zticket_instance_api_connection', snow_instance_api_connection_id, password FROM zticket_instance_api_connection UNION ALL " +
            "SELECT 'zparams', zparam_id, paramvalue FROM zparams UNION ALL SELECT 'zuser', user_id, password FROM zuser UNION ALL SELECT 'license_metering', license_metering_id, license_key FROM license_metering";

        private static readonly Dictionary<string, string> SecretColumns = new Dictionary<string, string>
        {
            ["socks_proxy_servers"] = "password = @value WHERE socks_proxy_server_id", ["servers"] = "pluginproperties = @value WHERE server_id",
            ["zticket_instance_api_connection"] = "password = @value WHERE snow_instance_api_connection_id", ["zparams"] = "paramvalue = @value WHERE zparam_id",
            ["zuser"] = "password = @value WHERE user_id", ["license_metering"] = "license_key = @value WHERE license_metering_id",
        };

        [Fact]
        public void Saving_the_encryption_key_re_encrypts_the_stored_passwords_and_the_rules_are_applied_after()
        {
            string folder = ToolRunner.NewTempFolder();
            string newKey = "Key-" + Guid.NewGuid().ToString("N").Substring(0, 12), host = Common.Utils.GetFullyQualifiedLocalhostName();
            var before = new List<(string Table, int Id, string Value)>();
            using (var connection = new SqlConnection(ToolRunner.Database))
            {
                connection.Open();
                using (var reader = new SqlCommand(Secrets, connection).ExecuteReader())
                    while (reader.Read()) before.Add((reader.GetString(0), Convert.ToInt32(reader.GetValue(1)), reader.IsDBNull(2) ? null : reader.GetString(2)));
            }
            // This machine is the one installed host (the key is written to each host's registry, and only this one's can
            // be here); the others are set aside while the key changes.
            object switchedOn = AppServerRunner.Exec("SELECT paramvalue FROM zparams WHERE paramname = 'ConfigurableEncryptionKey' AND hostnode_id IS NULL", CommandType.Text);
            int lastKey = Convert.ToInt32(AppServerRunner.Exec("SELECT COALESCE(MAX(encryptionkey_id), 0) FROM encryptionkey_version", CommandType.Text));
            AppServerRunner.Exec("UPDATE zinstallations SET dusstatus = CONCAT('aside-', dusstatus) WHERE dusstatus <> 'disabled'", CommandType.Text);
            AppServerRunner.Exec("UPDATE zapplicationservers SET dusstatus = CONCAT('aside-', dusstatus) WHERE dusstatus <> 'disabled'", CommandType.Text);
            int appServer = AppServerRunner.Insert("INSERT INTO zapplicationservers (hostname, dusstatus) VALUES (@host, 'enabled')", ("@host", host));
            // A SOCKS proxy with a rule of a backup server, its password as the server keeps secrets (the "911rem" default key).
            Guid proxy = Guid.NewGuid();
            int proxyId = AppServerRunner.Insert("INSERT INTO socks_proxy_servers (guid, address, port, type, dns_resolution_type, authentication_type, username, password) " +
                "VALUES (@guid, '10.9.8.7', 1080, 1, 1, 1, 'socks', @password)", ("@guid", proxy.ToString()), ("@password", Common.Crypto.AESEncryption.Encrypt("Socks-Pass-1", "911rem")));
            int serverId = AppServerRunner.Insert("INSERT INTO servers (serverfqname, product_id) VALUES (@name, 0)", ("@name", "socks-" + proxy));
            int ruleId = AppServerRunner.Insert("INSERT INTO socks_rules (server_id, address, port_range_min, port_range_max) VALUES (@server, @name, 0, 65535)",
                ("@server", serverId), ("@name", "socks-" + proxy));
            AppServerRunner.Exec("INSERT INTO socks_rule_proxy_servers (rule_id, socks_proxy_server_id) VALUES (@rule, @proxy)", CommandType.Text, ("@rule", ruleId), ("@proxy", proxyId));
            try
            {
                using (var server = new AppServerRunner())
                {
                    // Stored with the key the server read from the registry under the new key's version (GetEncryptionKey).
                    Assert.Equal("", server.Call(c => c.SetEncryptionKey(newKey)) ?? "");
                    Assert.Equal(newKey, server.Call(c => c.GetEncryptionKey("911rem")));
                    string stored = (string)AppServerRunner.Exec("SELECT password FROM socks_proxy_servers WHERE socks_proxy_server_id = @id", CommandType.Text, ("@id", proxyId));
                    Assert.Equal("Socks-Pass-1", Common.Crypto.AESEncryption.Decrypt(stored, newKey, false));
                    Assert.Equal(stored, AppServerRunner.Exec("SELECT password FROM zrfx_socks_proxy_server WHERE socks_proxy_server_id = @id", CommandType.Text, ("@id", proxyId)));

                    // 101 then writes the proxy and its rule to the client's settings.
                    string settings = Path.Combine(folder, "client.cscp");
                    ToolRunner.WriteRegistryKey(server.RegistryRoot, @"SOFTWARE\Open Text\SOCKS Client",
                        ("SettingsFile", settings), ("InstallDir", Path.Combine(ToolRunner.ToolFolder("101_TalbeLix"), "OpenText")));
                    try
                    {
                        var (code, output) = ToolRunner.Run("101_TalbeLix", "TalbeLix.exe", "-1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                        Assert.True(code == 0, output);
                        Assert.Contains("ID=" + proxy.ToString("B").ToUpper(), File.ReadAllText(settings));
                    }
                    finally
                    {
                        foreach (var client in Process.GetProcessesByName("HumCSCConsole")) client.Kill();
                    }
                }
            }
            finally
            {
                // What the key change re-encrypted and switched on is put back: the other tests go on with the default keys.
                foreach (var (table, id, value) in before)
                    AppServerRunner.Exec("UPDATE " + table + " SET " + SecretColumns[table] + " = @id", CommandType.Text, ("@value", (object)value ?? DBNull.Value), ("@id", id));
                if (switchedOn == null) AppServerRunner.Exec("DELETE FROM zparams WHERE paramname = 'ConfigurableEncryptionKey'", CommandType.Text);
                else AppServerRunner.Exec("UPDATE zparams SET paramvalue = @value WHERE paramname = 'ConfigurableEncryptionKey' AND hostnode_id IS NULL", CommandType.Text, ("@value", switchedOn));
                AppServerRunner.Exec("DELETE FROM encryptionkey_version WHERE encryptionkey_id > @id", CommandType.Text, ("@id", lastKey));
                AppServerRunner.Exec("DELETE FROM zapplicationservers WHERE applicationserver_id = @id", CommandType.Text, ("@id", appServer));
                AppServerRunner.Exec("UPDATE zinstallations SET dusstatus = REPLACE(dusstatus, 'aside-', '') WHERE dusstatus LIKE 'aside-%'", CommandType.Text);
                AppServerRunner.Exec("UPDATE zapplicationservers SET dusstatus = REPLACE(dusstatus, 'aside-', '') WHERE dusstatus LIKE 'aside-%'", CommandType.Text);
                AppServerRunner.Exec("DELETE FROM socks_rule_proxy_servers WHERE rule_id = @id", CommandType.Text, ("@id", ruleId));
                AppServerRunner.Exec("DELETE FROM socks_rules WHERE rule_id = @id", CommandType.Text, ("@id", ruleId));
                AppServerRunner.Exec("DELETE FROM socks_proxy_servers WHERE socks_proxy_server_id = @id", CommandType.Text, ("@id", proxyId));
                AppServerRunner.Exec("DELETE FROM servers WHERE server_id = @id", CommandType.Text, ("@id", serverId));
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
