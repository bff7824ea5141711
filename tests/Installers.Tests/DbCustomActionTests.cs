using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Xunit;

namespace Installers.Tests
{
    /// <summary>
    /// The MSI's custom actions (074) called as Windows Installer calls them: each entry in its own process
    /// (stubs/WindowsInstallerHost, the custom-action server's stand-in) with the session properties the MSI
    /// gives it, against the SQL Server stand-in and Mono's registry in a folder of the test's own.
    /// </summary>
    public class DbCustomActionTests
    {
        // The SQL Server stand-in and the database: APPSERVER_TEST_SQL="host,port;database" names others, as for AppServer.Tests.
        private static readonly string[] Sql = (Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen").Split(';');
        private static readonly string Database = $"Data Source={Sql[0]};Initial Catalog={Sql[1]};User ID=sa;Password=Selrifen-1;Encrypt=False";

        private static string HostExe => Path.Combine(ProgramRun.Root, "stubs/WindowsInstallerHost/bin", ProgramRun.Configuration, "WindowsInstallerHost.exe");
        private static string CustomActionDll => Path.Combine(ProgramRun.Root, "074_DbCustomAction/bin", ProgramRun.Configuration, "DbCustomAction.dll");

        /// <summary>Runs one custom action; gives its result and the session's properties after it.</summary>
        private static (string result, Dictionary<string, string> session) Run(string work, string entry, params string[] properties)
        {
            var environment = new Dictionary<string, string>
            {
                ["MONO_REGISTRY_PATH"] = Path.Combine(work, "registry"),
                ["MONO_IOMAP"] = "all",
                ["TEMP"] = work,
            };
            using (var run = new ProgramRun(HostExe, string.Join(" ", new[] { CustomActionDll, entry }.Concat(properties).Select(a => "\"" + a + "\"")), work, environment))
            {
                int exitCode = run.WaitForExit();
                var session = run.Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Contains("="))
                    .Select(l => l.Split(new[] { '=' }, 2)).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.Last()[1]);
                Assert.True(session.ContainsKey("ActionResult"), "exit code " + exitCode + ", output: " + run.Output);
                return (session["ActionResult"], session);
            }
        }

        private static object Scalar(string sql, string value)
        {
            using (var connection = new SqlConnection(Database))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                command.Parameters.AddWithValue("@value", value);
                return command.ExecuteScalar();
            }
        }

        private static void WriteRegistryKey(string work, string key, Dictionary<string, string> values)
        {
            string folder = Path.Combine(work, "registry/LocalMachine", key.ToLowerInvariant());
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "values.xml"), "<values>" + string.Concat(values.Select(v =>
                $"<value name=\"{v.Key}\" type=\"string\">{System.Security.SecurityElement.Escape(v.Value)}</value>")) + "</values>");
        }

        /// <summary>The database page's login (the wizard's properties).</summary>
        private static string[] Login(string host) => new[] { "IS_SQL_DB_AUTHENTICATION=1", "IS_SQLSERVER_SERVER=" + Sql[0],
            "IS_SQLSERVER_DATABASE=" + Sql[1], "IS_SQLSERVER_USERNAME=sa", "IS_SQLSERVER_PASSWORD=Selrifen-1", "BE_LOCALFQDN=" + host };

        /// <summary>
        /// A working folder with Mono's registry in it. A 32-bit custom action sees SOFTWARE\WOW6432Node\DalneNo and
        /// SOFTWARE\DalneNo as one key (Windows' registry redirection): in Mono's file store, a link.
        /// </summary>
        private static string NewWork()
        {
            string work = Path.Combine(Path.GetTempPath(), "custom-actions-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(work, "registry/LocalMachine/software/dalneno"));
            Directory.CreateDirectory(Path.Combine(work, "registry/LocalMachine/software/wow6432node"));
            Assert.Equal(0, Mono.Unix.Native.Syscall.symlink("../dalneno", Path.Combine(work, "registry/LocalMachine/software/wow6432node/dalneno")));
            return work;
        }

        private static readonly string[] MetadataScripts =
        {
            "metadata_ui", "metadata_criteria", "metadata_basetypes", "metadata_derivedreports", "dr_metadata_reports",
            "metadata_savedreports", "metadata_associations", "metadata_obladex", "metadata_criteria_paged",
            "ExecutiveSummary", "CustomSQL_LogStatusLast7Days", "CustomSQL_LogStatusWithDateRangeCriteria",
        };

        [Fact]
        public void A_collector_install_checks_the_database_saves_its_settings_upgrades_the_schema_and_stamps_the_host()
        {
            string work = NewWork();
            string marker = "ca-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string host = marker + ".test";
            string installationGuid = Guid.NewGuid().ToString();
            // The install media's scripts (run from the working folder): brschema.sql leaves a row, brupgrade.sql
            // brings the schema to the installer's version and leaves a row, each metadata script leaves a row.
            File.WriteAllText(Path.Combine(work, "brupgrade.sql"),
                "UPDATE zschemamods SET id = '26.2.05', description = 'Database is compatible with B_ version 26.2.05' WHERE description LIKE 'Database is compatible with B_ version%'\nGO\n" +
                $"INSERT INTO zschemamods (id, description, time) VALUES ('{marker}', 'brupgrade.sql', 1)\nGO\n");
            File.WriteAllText(Path.Combine(work, "brschema.sql"), $"INSERT INTO zschemamods (id, description, time) VALUES ('{marker}', 'brschema.sql', 1)\nGO\n");
            foreach (var script in MetadataScripts)
                File.WriteAllText(Path.Combine(work, script + ".sql"), $"INSERT INTO zschemamods (id, description, time) VALUES ('{marker}', '{script}.sql', 1)\n");
            Scalar("UPDATE zschemamods SET id = @value WHERE description LIKE 'Database is compatible with B_ version%'", "26.1.00");
            try
            {
                var login = Login(host);

                // Database check (the wizard's "next" on the database page).
                var (result, session) = Run(work, "DcsCheckDbExist", login);
                Assert.Equal("Success", result);
                Assert.Equal("true", session["BEDBEXISTS"]);
                string encryptedPassword = session["IS_ENCRYPTED_PASSWORD"];
                Assert.StartsWith("AES", encryptedPassword);
                (result, session) = Run(work, "DcsCheckDbVersion", login);
                Assert.Equal("Success", result);
                Assert.Equal("26|1|0", session["BEDBEXISTS_MAJVER"] + "|" + session["BEDBEXISTS_MINVER"] + "|" + session["BEDBEXISTS_MINMINVER"]);
                Assert.Equal("false", session["BE_FQDNINZINSTALLS"]);

                // Registry settings: the MSI's Registry table writes the collector's keys, the action keeps them as
                // the install settings the later actions (and upgrades) read.
                WriteRegistryKey(work, "software/dalneno/dcs/install", new Dictionary<string, string>
                {
                    ["Location"] = work, ["SqlAuthType"] = "1", ["DbAuthType"] = "1", ["ServerName"] = Sql[0],
                    ["DatabaseName"] = Sql[1], ["UserName"] = "sa", ["UserPassword"] = encryptedPassword, ["LocalHostName"] = host,
                });
                WriteRegistryKey(work, "software/dalneno/datacollection/install", new Dictionary<string, string>
                {
                    ["InstallationGUID"] = installationGuid, ["LocalHostName"] = host,
                });
                (result, _) = Run(work, "PersistDataCollectionInstallSettings");
                Assert.Equal("Success", result);
                string settings = File.ReadAllText(Path.Combine(work, "registry/LocalMachine/software/dalneno/datacollection/install/values.xml"));
                Assert.Contains("name=\"Settings\"", settings);
                Assert.Contains($"&quot;SqlServer&quot;:&quot;{Sql[0]}&quot;", settings);

                // Create (BEDBEXISTS 0): brschema.sql, then every metadata script; upgrade (1): brupgrade.sql, then the
                // same metadata scripts, in one transaction.
                var install = new[] { "MASTER_DCS=1", "IS_SQLSERVER_AUTHENTICATION=1", "IS_SQL_DB_AUTHENTICATION=1",
                    "BE_SQLSERVER_SERVER=" + Sql[0], "IS_SQLSERVER_DATABASE=" + Sql[1], "IS_SQLSERVER_USERNAME=sa",
                    "IS_ENCRYPTED_PASSWORD=" + encryptedPassword, "INSTALLDIR=" + work };
                (result, _) = Run(work, "RunDbSql", install.Concat(new[] { "BEDBEXISTS=0" }).ToArray());
                Assert.Equal("Success", result);
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zschemamods WHERE id = @value AND description = 'brschema.sql'", marker)));
                Assert.Equal("26.1.00", Scalar("SELECT id FROM zschemamods WHERE description LIKE 'Database is compatible with B_ version%' AND @value IS NOT NULL", "x"));
                (result, _) = Run(work, "RunDbSql", install.Concat(new[] { "BEDBEXISTS=1" }).ToArray());
                Assert.Equal("Success", result);
                Assert.Equal("26.2.05", Scalar("SELECT id FROM zschemamods WHERE description LIKE 'Database is compatible with B_ version%' AND @value IS NOT NULL", "x"));
                Assert.Equal(2 + 2 * MetadataScripts.Length, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zschemamods WHERE id = @value", marker)));

                // Stamp: the host's zinstallations row, from the settings kept in the registry.
                (result, _) = Run(work, "InstallStampDatabase");
                Assert.Equal("Success", result);
                Assert.Equal(installationGuid, Scalar("SELECT installation_guid FROM zinstallations WHERE hostname = @value", host)?.ToString());
            }
            finally
            {
                Scalar("UPDATE zschemamods SET id = '26.2.05' WHERE description LIKE 'Database is compatible with B_ version%' AND @value IS NOT NULL", "x");
                Scalar("DELETE FROM zschemamods WHERE id = @value", marker);
                Scalar("DELETE FROM zinstallations WHERE hostname = @value", host);
            }
        }

        [Fact]
        public void After_the_install_the_host_takes_its_guid_command_types_folders_and_a_metering_key_in_one_transaction()
        {
            string work = NewWork();
            string marker = "guid-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string host = marker + ".test";
            string dcsGuid = Guid.NewGuid().ToString(), dataCollectionGuid = Guid.NewGuid().ToString();
            const string OfHost = "JOIN zinstallations i ON i.hostnode_id = h.hostnode_id JOIN zcommandtypes t ON t.commandtype_id = h.commandtype_id WHERE i.hostname = @value";
            object packages = Scalar("SELECT paramvalue FROM zparams WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL AND @value IS NOT NULL", "x");
            // A stamped host (InstallStampDatabase) on a database with no metering key yet.
            Scalar("INSERT INTO zinstallations (hostname, dusstatus, dusnotification) VALUES (@value, 'enabled', '0')", host);
            Scalar("DELETE FROM license_metering WHERE @value IS NOT NULL", "x");
            try
            {
                var (result, session) = Run(work, "DcsCheckDbExist", Login(host));
                Assert.Equal("Success", result);
                WriteRegistryKey(work, "software/dalneno/dcs/install", new Dictionary<string, string>
                {
                    ["Location"] = work, ["SqlAuthType"] = "1", ["DbAuthType"] = "1", ["ServerName"] = Sql[0], ["DatabaseName"] = Sql[1],
                    ["UserName"] = "sa", ["UserPassword"] = session["IS_ENCRYPTED_PASSWORD"], ["LocalHostName"] = host,
                });
                WriteRegistryKey(work, "software/dalneno/dcs/options", new Dictionary<string, string> { ["InstallationGUID"] = dcsGuid });
                WriteRegistryKey(work, "software/dalneno/datacollection/install", new Dictionary<string, string>
                {
                    ["InstallationGUID"] = dataCollectionGuid, ["LocalHostName"] = host,
                });
                (result, _) = Run(work, "PersistDataCollectionInstallSettings");
                Assert.Equal("Success", result);

                // After a failed upgrade (a zschemamods step with time 0) the batch throws: the action fails and its
                // transaction leaves nothing, not even the metering key it wrote first.
                Scalar("INSERT INTO zschemamods (id, description, time) VALUES (@value, 'failed step', 0)", marker);
                (result, _) = Run(work, "ForceGuidWiX");
                Assert.Equal("Failure", result);
                Assert.Equal(DBNull.Value, Scalar("SELECT installation_guid FROM zinstallations WHERE hostname = @value", host));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM license_metering WHERE @value IS NOT NULL", "x")));
                Assert.Equal(0, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zcommandhosts h " + OfHost, host)));
                Scalar("DELETE FROM zschemamods WHERE id = @value", marker);

                // ForceGuid: the connection and GUID from the DCS keys, the password as CustomActionData.
                (result, _) = Run(work, "ForceGuid", "CustomActionData=Selrifen-1");
                Assert.Equal("Success", result);
                Assert.Equal(dcsGuid, Scalar("SELECT installation_guid FROM zinstallations WHERE hostname = @value", host)?.ToString());
                Assert.Equal(10, Convert.ToInt32(Scalar("SELECT h.concurrent_requests FROM zcommandhostconcurrency h " + OfHost + " AND t.commandtype = 'BackupActivity'", host)));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT h.concurrent_requests FROM zcommandhostconcurrency h " + OfHost + " AND t.commandtype = 'PolicyUpdate'", host)));
                int commandTypes = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zcommandhosts h " + OfHost, host));
                Assert.Equal(3, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zcommandhosts h " + OfHost + " AND t.commandtype IN ('Storage', 'BoSupStorage', 'SystemEvents')", host)));
                Assert.Equal(commandTypes, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zcommandhostconcurrency h " + OfHost, host)));
                Assert.StartsWith(work, Scalar("SELECT p.paramvalue FROM zparams p JOIN zinstallations i ON i.hostnode_id = p.hostnode_id WHERE p.paramname = 'SnapshotDirectory' AND i.hostname = @value", host) as string);
                Assert.StartsWith("AES", Scalar("SELECT license_key FROM license_metering WHERE description = @value", "initial key") as string);

                // ForceGuidWiX: the GUID of the data collection keys and the settings the install kept; run again, it
                // adds nothing and keeps the metering key.
                (result, _) = Run(work, "ForceGuidWiX");
                Assert.Equal("Success", result);
                Assert.Equal(dataCollectionGuid, Scalar("SELECT installation_guid FROM zinstallations WHERE hostname = @value", host)?.ToString());
                Assert.Equal(commandTypes, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zcommandhosts h " + OfHost, host)));
                Assert.Equal(commandTypes, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM zcommandhostconcurrency h " + OfHost, host)));
                Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM license_metering WHERE @value IS NOT NULL", "x")));
            }
            finally
            {
                Scalar("DELETE FROM zschemamods WHERE id = @value", marker);
                Scalar("DELETE FROM license_metering WHERE @value IS NOT NULL", "x");
                foreach (var table in new[] { "zcommandhosts", "zcommandhostconcurrency", "zparams" })
                    Scalar($"DELETE FROM {table} WHERE hostnode_id IN (SELECT hostnode_id FROM zinstallations WHERE hostname = @value)", host);
                Scalar("DELETE FROM zinstallations WHERE hostname = @value", host);
                if (packages == null) Scalar("DELETE FROM zparams WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL AND @value IS NOT NULL", "x");
                else Scalar("UPDATE zparams SET paramvalue = @value WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL", packages.ToString());
            }
        }

        [Fact]
        public void Before_an_upgrade_the_setup_tells_the_collectors_to_stop_through_the_database()
        {
            string marker = "stop-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string master = marker + "-a.test", other = marker + "-b.test";
            foreach (string host in new[] { master, other })
                Scalar("INSERT INTO zinstallations (hostname, dusstatus, dusnotification) VALUES (@value, 'enabled', '0')", host);
            try
            {
                // As the setup's step that stops the collectors (090 UpgradeMasterDcs) calls 074's helper.
                var settings = DbCustomAction.DbUtils.DatabaseConnectionSettings.GetInstance("1", "1", null, Sql[0], "", Sql[1], null, null, null, "sa", "Selrifen-1");
                var helper = DbCustomAction.DbUtils.DbHelper.GetInstance(settings, false, out string error);
                Assert.True(helper != null, error);

                Assert.True(helper.ShutdownDCS(master.ToUpperInvariant(), true));
                Assert.Equal("ShutdownForUpgrade", Scalar("SELECT dusnotification FROM zinstallations WHERE hostname = @value", master));
                Assert.Equal("0", Scalar("SELECT dusnotification FROM zinstallations WHERE hostname = @value", other));
                // No host named: every collector.
                Assert.True(helper.ShutdownDCS(null, false));
                Assert.Equal("Shutdown", Scalar("SELECT dusnotification FROM zinstallations WHERE hostname = @value", other));
            }
            finally
            {
                Scalar("DELETE FROM zinstallations WHERE hostname LIKE @value", marker + "%");
            }
        }
    }
}
