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
        private const string Database = "Data Source=127.0.0.1,1433;Initial Catalog=Selrifen;User ID=sa;Password=Selrifen-1;Encrypt=False";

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
                run.WaitForExit();
                var session = run.Output.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Contains("="))
                    .Select(l => l.Split(new[] { '=' }, 2)).GroupBy(p => p[0]).ToDictionary(g => g.Key, g => g.Last()[1]);
                Assert.True(session.ContainsKey("ActionResult"), run.Output);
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

        private static readonly string[] MetadataScripts =
        {
            "metadata_ui", "metadata_criteria", "metadata_basetypes", "metadata_derivedreports", "dr_metadata_reports",
            "metadata_savedreports", "metadata_associations", "metadata_obladex", "metadata_criteria_paged",
            "ExecutiveSummary", "CustomSQL_LogStatusLast7Days", "CustomSQL_LogStatusWithDateRangeCriteria",
        };

        [Fact]
        public void A_collector_install_checks_the_database_saves_its_settings_upgrades_the_schema_and_stamps_the_host()
        {
            string work = Path.Combine(Path.GetTempPath(), "custom-actions-" + Guid.NewGuid().ToString("N"));
            string marker = "ca-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string host = marker + ".test";
            string installationGuid = Guid.NewGuid().ToString();
            Directory.CreateDirectory(work);
            // A 32-bit custom action sees SOFTWARE\WOW6432Node\DalneNo and SOFTWARE\DalneNo as one key (Windows'
            // registry redirection): in Mono's file store, a link.
            Directory.CreateDirectory(Path.Combine(work, "registry/LocalMachine/software/dalneno"));
            Directory.CreateDirectory(Path.Combine(work, "registry/LocalMachine/software/wow6432node"));
            Assert.Equal(0, Mono.Unix.Native.Syscall.symlink("../dalneno", Path.Combine(work, "registry/LocalMachine/software/wow6432node/dalneno")));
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
                var login = new[] { "IS_SQL_DB_AUTHENTICATION=1", "IS_SQLSERVER_SERVER=127.0.0.1,1433", "IS_SQLSERVER_DATABASE=Selrifen",
                    "IS_SQLSERVER_USERNAME=sa", "IS_SQLSERVER_PASSWORD=Selrifen-1", "BE_LOCALFQDN=" + host };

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
                    ["Location"] = work, ["SqlAuthType"] = "1", ["DbAuthType"] = "1", ["ServerName"] = "127.0.0.1,1433",
                    ["DatabaseName"] = "Selrifen", ["UserName"] = "sa", ["UserPassword"] = encryptedPassword, ["LocalHostName"] = host,
                });
                WriteRegistryKey(work, "software/dalneno/datacollection/install", new Dictionary<string, string>
                {
                    ["InstallationGUID"] = installationGuid, ["LocalHostName"] = host,
                });
                (result, _) = Run(work, "PersistDataCollectionInstallSettings");
                Assert.Equal("Success", result);
                string settings = File.ReadAllText(Path.Combine(work, "registry/LocalMachine/software/dalneno/datacollection/install/values.xml"));
                Assert.Contains("name=\"Settings\"", settings);
                Assert.Contains("&quot;SqlServer&quot;:&quot;127.0.0.1,1433&quot;", settings);

                // Create (BEDBEXISTS 0): brschema.sql, then every metadata script; upgrade (1): brupgrade.sql, then the
                // same metadata scripts, in one transaction.
                var install = new[] { "MASTER_DCS=1", "IS_SQLSERVER_AUTHENTICATION=1", "IS_SQL_DB_AUTHENTICATION=1",
                    "BE_SQLSERVER_SERVER=127.0.0.1,1433", "IS_SQLSERVER_DATABASE=Selrifen", "IS_SQLSERVER_USERNAME=sa",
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
        public void Before_an_upgrade_the_setup_tells_the_collectors_to_stop_through_the_database()
        {
            string marker = "stop-" + Guid.NewGuid().ToString("N").Substring(0, 12);
            string master = marker + "-a.test", other = marker + "-b.test";
            foreach (string host in new[] { master, other })
                Scalar("INSERT INTO zinstallations (hostname, dusstatus, dusnotification) VALUES (@value, 'enabled', '0')", host);
            try
            {
                // As the setup's step that stops the collectors (090 UpgradeMasterDcs) calls 074's helper.
                var settings = DbCustomAction.DbUtils.DatabaseConnectionSettings.GetInstance("1", "1", null, "127.0.0.1,1433", "", "Selrifen", null, null, null, "sa", "Selrifen-1");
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
