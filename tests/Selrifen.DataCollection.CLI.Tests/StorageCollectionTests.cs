using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security;
using System.Threading.Tasks;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The storage collection (-sc) as the command line starts it, for EMC Unity (HttpStub answering from
    /// TestData/EMCUnityStorage): a central database of its own (Database/*.sql on MariaDB behind a SQL Server stand-in
    /// of its own), and for remote mode the data mover API (027) with this host registered as a remote collector.
    /// </summary>
    public class StorageCollectionTests
    {
        private const string Server = "unity-1";

        [Fact]
        public void A_local_run_without_a_signed_licence_ends_at_the_licence_check_with_exit_code_1_and_writes_nothing()
        {
            using (var run = new Run())
            {
                run.AddServer(Server, "EMCUnity", run.UnityProperties("None"));

                Assert.Equal(1, run.Cli(remote: false, "-sc", "--server-name", Server, "--connector", "EMCUnity"));
                Assert.Contains("No valid license was found.", run.Output);
                // -rf loads a snapshot only in a local run, behind the same check.
                Assert.Equal(1, run.Cli(remote: false, "-sc", "--server-name", Server, "--connector", "EMCUnity", "-rf", "beupdate-1.db"));
                Assert.Contains("No valid license was found.", run.Output);

                Assert.Equal("0", run.Sql("SELECT COUNT(*) FROM storageunit").Single());
                Assert.Empty(run.Snapshots("snapshot"));
            }
        }

        [Fact]
        public void A_remote_run_reads_the_server_through_the_data_mover_api_and_uploads_the_snapshot_to_the_central_collectors_folder()
        {
            using (var run = new Run())
            {
                // Remote runs don't read the disabled flag: a disabled server is still collected.
                int serverId = run.AddServer(Server, "EMCUnity", run.UnityProperties("None"), disabled: true);
                run.StartDataMover();

                Assert.True(run.Cli(remote: true, "-sc", "--server-name", Server, "--connector", "EMCUnity") == 0, run.Output);

                string uploaded = run.Snapshots("cdc").Single();
                Assert.Equal($"cdc/EMCUnity/{Server}/storage", Path.GetDirectoryName(uploaded));
                Assert.Equal(new[] { $"800|500|{serverId}", $"1000|600|{serverId}" },
                    run.Sqlite(uploaded, "SELECT Capacity, Used, ServerId FROM StorageUnit ORDER BY Capacity"));
                Assert.Single(run.Snapshots("upload"), f => Path.GetFileName(f) == Path.GetFileName(uploaded));
                // The central collector is asked to load it: a Storage request naming the snapshot file.
                Assert.EndsWith(Path.GetFileName(uploaded), run.Sql(
                    "SELECT r.snapshotfile FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id WHERE t.commandtype = 'Storage'").Single());
            }
        }

        [Fact]
        public void A_remote_run_whose_snapshot_the_data_mover_api_cannot_take_fails_and_queues_no_request()
        {
            using (var run = new Run())
            {
                run.AddServer(Server, "EMCUnity", run.UnityProperties("None"));
                // The data mover API's upload folder is a file, so the upload is refused.
                File.WriteAllText(Path.Combine(run.Folder, "upload"), "");
                run.StartDataMover();

                Assert.Equal(1, run.Cli(remote: true, "-sc", "--server-name", Server, "--connector", "EMCUnity"));
                Assert.Contains("Failed to upload", run.Output);
                Assert.Empty(run.Sql("SELECT r.snapshotfile FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id WHERE t.commandtype = 'Storage'"));
            }
        }

        [Fact]
        public void A_captured_run_played_back_without_the_vendor_gives_the_same_rows()
        {
            using (var run = new Run())
            {
                run.AddServer(Server, "EMCUnity", run.UnityProperties("Capture"));
                run.StartDataMover();
                Assert.True(run.Cli(remote: true, "-sc", "--server-name", Server, "--connector", "EMCUnity") == 0, run.Output);
                string captured = run.Snapshots("cdc").Single();

                // Playback reads capture.db beside the snapshots; the capture run wrote a dated one.
                string capture = run.Snapshots("snapshot").Single(f => Path.GetFileName(f).StartsWith("capture-"));
                File.Move(Path.Combine(run.Folder, capture), Path.Combine(run.Folder, Path.GetDirectoryName(capture), "capture.db"));
                run.StopVendor();
                run.Sql($"UPDATE servers SET pluginproperties = '{run.UnityProperties("Playback")}' WHERE serverfqname = '{Server}'");
                Assert.True(run.Cli(remote: true, "-sc", "--server-name", Server, "--connector", "EMCUnity") == 0, run.Output);
                string played = run.Snapshots("cdc").Single(f => f != captured);

                const string units = "SELECT Capacity, Used, ObjectCount FROM StorageUnit ORDER BY Capacity";
                const string attributes = "SELECT Tier, Name, Value FROM StorageUnitAttribute ORDER BY Tier, Name, Value";
                Assert.Equal(2, run.Sqlite(captured, units).Count);
                Assert.Equal(run.Sqlite(captured, units), run.Sqlite(played, units));
                Assert.Equal(run.Sqlite(captured, attributes), run.Sqlite(played, attributes));
            }
        }

        [Fact]
        public void An_unknown_server_or_a_connector_without_storage_collection_ends_with_exit_code_1()
        {
            using (var run = new Run())
            {
                run.AddServer("vast-1", "VAST", "<PluginProperties/>");
                run.StartDataMover();

                Assert.Equal(1, run.Cli(remote: true, "-sc", "--server-name", "unity-9", "--connector", "EMCUnity"));
                Assert.Contains("An error has occurred.", run.Output);
                Assert.Equal(1, run.Cli(remote: true, "-sc", "--server-name", "vast-1", "--connector", "VAST"));
                Assert.Contains("Connector VAST does not implement IStorageCollector", run.Output);
                Assert.Empty(run.Snapshots("cdc"));
            }
        }

        /// <summary>
        /// One test's world: its folder, database, SQL Server stand-in, vendor stub, and (remote mode) data mover API
        /// and registry (Mono's, under the folder).
        /// </summary>
        private sealed class Run : IDisposable
        {
            private const string Secret = "rdc-secret-sc";
            private const string InstallationId = "5d0c3a8e-7b1f-4e62-9c4d-2a8f6e1b3c07";
            private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            private static readonly string Configuration = Path.GetFileName(TestDir);
            private static readonly string Root = FindRoot();

            private readonly string _database = "sc_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            private readonly List<Process> _processes = new List<Process>();
            private readonly Process _vendor;
            private readonly int _sqlPort;
            private readonly int _vendorPort;
            private int _dataMoverPort;

            public string Folder { get; } = Path.Combine(Path.GetTempPath(), "storagerun-" + Guid.NewGuid().ToString("N"));
            public string Output { get; private set; }

            public Run()
            {
                Directory.CreateDirectory(Path.Combine(Folder, "cli"));
                var env = new Dictionary<string, string> { ["SELRIFEN_DB"] = _database };
                if (Exec("bash", env, Path.Combine(Root, "Database", "create.sh")) != 0)
                    throw new InvalidOperationException("create.sh failed: " + Output);

                _sqlPort = LegacyRun.ClosedPort();
                Start("dotnet", "listening on", Path.Combine(Root, "stubs", "SqlServer", "bin", Configuration, "SqlServer.dll"),
                    "--port", _sqlPort.ToString(), "--mariadb", "Server=127.0.0.1;Port=3306");
                _vendor = Start("dotnet", "Listening on ", Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"),
                    "--folder", Path.Combine(TestDir, "TestData", "EMCUnityStorage"), "--port", (_vendorPort = LegacyRun.ClosedPort()).ToString());
            }

            /// <summary>The Unity server's properties as the central database keeps them (password encrypted).</summary>
            public string UnityProperties(string captureMode) => "<PluginProperties>" + string.Concat(new[]
            {
                ("Username", "admin"), ("Password", global::Common.Crypto.AESEncryption.Encrypt("secret", "unknown")),
                ("ApiHostnameOrIp", "127.0.0.1"), ("SSLCertificateInstalled", "no"), ("ApiUrlPort", _vendorPort.ToString()),
                ("ApiRetryTimeOutSeconds", "1"), ("ApiMaxRetry", "0"), ("ApiPageSize", "100"), ("ApiMaxParallelism", "2"),
                ("CaptureMode", captureMode),
            }.Select(p => $"<Property propid=\"{p.Item1}\" value=\"{SecurityElement.Escape(p.Item2)}\"/>")) + "</PluginProperties>";

            /// <summary>Adds the product (if new) and a server of it, collected by this host (node 2); returns its id.</summary>
            public int AddServer(string name, string product, string properties, bool disabled = false)
            {
                Sql($"INSERT IGNORE INTO backupproducts (product_id, productname) SELECT IFNULL(MAX(product_id), 0) + 1, '{product}' FROM backupproducts " +
                    $"WHERE NOT EXISTS (SELECT 1 FROM backupproducts WHERE productname = '{product}')");
                Sql("INSERT INTO servers (serverfqname, product_id, hostnode_id, timezone_id, pluginproperties, disable_all_collections) " +
                    $"SELECT '{name}', product_id, 2, 76, '{properties}', {(disabled ? 1 : 0)} FROM backupproducts WHERE productname = '{product}'");
                return int.Parse(Sql($"SELECT server_id FROM servers WHERE serverfqname = '{name}'").Single());
            }

            /// <summary>
            /// Starts the data mover API on this test's database, and registers this host with it as a remote collector
            /// (node 2, reporting to the central collector node 1, whose snapshot folder is Folder/cdc).
            /// </summary>
            public void StartDataMover()
            {
                var properties = IPGlobalProperties.GetIPGlobalProperties();
                string fqdn = string.IsNullOrWhiteSpace(properties.DomainName) ? properties.HostName : properties.HostName + "." + properties.DomainName;
                string secret = global::Common.Crypto.AESEncryption.Encrypt(Secret, global::Common.Crypto.AESEncryption.RdcSecreyKey, true);
                Sql("INSERT INTO zinstallations (hostnode_id, hostname) VALUES (1, 'cdc.storage-tests.example')");
                Sql("INSERT INTO zinstallations (hostnode_id, hostname, installation_guid, is_enabled, isrdc_hostnode, rdc_secret, central_hostnode_id) " +
                    $"VALUES (2, '{fqdn.Replace("'", "''")}', '{InstallationId}', 1, 1, '{secret}', 1)");
                Sql($"INSERT INTO zparams (paramname, paramvalue, hostnode_id) VALUES ('SnapshotDirectory', '{Path.Combine(Folder, "cdc")}', 1)");

                string dll = Path.Combine(Root, "027_SelrifenDataMoverApi", "bin", Configuration, "Selrifen.DataMover.Api.dll");
                _dataMoverPort = LegacyRun.ClosedPort();
                Start("dotnet", "Now listening on", new Dictionary<string, string>
                {
                    ["ConnectionStrings__CentralDatabase"] = $"Data Source=127.0.0.1,{_sqlPort};Initial Catalog={_database};User ID=sa;Password=Selrifen-1;Encrypt=False",
                    ["RDCFileUploadPath"] = Path.Combine(Folder, "upload"),
                    ["Urls"] = "http://127.0.0.1:" + _dataMoverPort,
                }, Path.GetDirectoryName(dll), dll);

                // The CLI reads DCS\Install through the registry configuration source (64-bit view), 042 through either view.
                string key = Path.Combine(Folder, "registry", "LocalMachine", "software", "wow6432node", "dalneno", "dcs", "install");
                Directory.CreateDirectory(key);
                File.WriteAllText(Path.Combine(key, "values.xml"), new System.Xml.Linq.XElement("values", new[]
                {
                    ("DatabaseProvider", "restsql"), ("RestUrl", "http://127.0.0.1:" + _dataMoverPort), ("RdcSecret", secret),
                    ("Location", Path.Combine(Folder, "rdc")),
                }.Select(v => new System.Xml.Linq.XElement("value", new System.Xml.Linq.XAttribute("name", v.Item1),
                    new System.Xml.Linq.XAttribute("type", "string"), v.Item2))).ToString());
            }

            public void StopVendor()
            {
                _vendor.Kill();
                _vendor.WaitForExit();
            }

            /// <summary>
            /// Runs the CLI from Folder/cli (snapshots under Folder/snapshot); a local run names the database with the
            /// --db-* options, a remote one finds the data mover API in the registry. Returns the exit code.
            /// </summary>
            public int Cli(bool remote, params string[] args)
            {
                var env = new Dictionary<string, string>
                {
                    ["RequestTimeoutInMinutes"] = "5",
                    ["SnapshotBasePath"] = Path.Combine(Folder, "snapshot"),
                    ["MONO_REGISTRY_PATH"] = Path.Combine(Folder, "registry"),
                };
                var database = remote ? new string[0] : new[] { "-S", "127.0.0.1," + _sqlPort, "-D", _database, "-U", "sa", "-P", "Selrifen-1" };
                return Exec("mono", env, new[] { Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration, "Selrifen.DataCollection.CLI.exe") }
                    .Concat(args).Concat(database).ToArray());
            }

            /// <summary>The rows of a query on this test's database, columns split by tabs.</summary>
            public List<string> Sql(string sql)
            {
                string file = Path.Combine(Folder, "query.sql");
                File.WriteAllText(file, sql + ";\n");
                if (Exec("sh", null, "-c", $"mariadb -N {_database} < \"{file}\"") != 0)
                    throw new InvalidOperationException("mariadb failed: " + Output);
                return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }

            /// <summary>The rows sqlite3 prints for the query on a snapshot (relative to Folder), columns split by '|'.</summary>
            public List<string> Sqlite(string file, string sql)
            {
                Exec("sqlite3", null, Path.Combine(Folder, file), sql);
                return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }

            /// <summary>The .db files under a folder of Folder, relative to Folder.</summary>
            public List<string> Snapshots(string folder)
            {
                string path = Path.Combine(Folder, folder);
                return Directory.Exists(path)
                    ? Directory.GetFiles(path, "*.db", SearchOption.AllDirectories).Select(f => f.Substring(Folder.Length + 1)).ToList()
                    : new List<string>();
            }

            private int Exec(string file, Dictionary<string, string> env, params string[] args)
            {
                using (var process = Process.Start(Info(file, env, Path.Combine(Folder, "cli"), args)))
                {
                    // Both streams are read aside, so that a run that does not end meets the timeout.
                    var error = process.StandardError.ReadToEndAsync();
                    var output = process.StandardOutput.ReadToEndAsync();
                    if (!process.WaitForExit(180000))
                    {
                        process.Kill();
                        throw new TimeoutException(file + " did not finish: " + output.Result + error.Result);
                    }
                    Output = output.Result + error.Result;
                    return process.ExitCode;
                }
            }

            private Process Start(string file, string ready, params string[] args) => Start(file, ready, null, Folder, args);

            private Process Start(string file, string ready, Dictionary<string, string> env, string folder, params string[] args)
            {
                var process = Process.Start(Info(file, env, folder, args));
                _processes.Add(process);
                var started = new TaskCompletionSource<bool>();
                LegacyRun.ReadLines(process, line => { if (line.Contains(ready)) started.TrySetResult(true); });
                if (!started.Task.Wait(60000))
                    throw new InvalidOperationException(file + " " + args.Last() + " did not start.");
                return process;
            }

            private static ProcessStartInfo Info(string file, Dictionary<string, string> env, string folder, string[] args)
            {
                var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    WorkingDirectory = folder,
                };
                lock (LegacyRun.EnvironmentLock)
                    foreach (var pair in env ?? new Dictionary<string, string>())
                        info.EnvironmentVariables[pair.Key] = pair.Value;
                return info;
            }

            private static string FindRoot()
            {
                for (var dir = new DirectoryInfo(TestDir); dir != null; dir = dir.Parent)
                    if (File.Exists(Path.Combine(dir.FullName, "Selrifen.sln")))
                        return dir.FullName;
                throw new DirectoryNotFoundException("Selrifen.sln not found above " + TestDir);
            }

            public void Dispose()
            {
                foreach (var process in _processes)
                {
                    if (!process.HasExited)
                        process.Kill();
                    process.Dispose();
                }
                Exec("sh", null, "-c", $"mariadb -e 'DROP DATABASE IF EXISTS `{_database}`'");
                Directory.Delete(Folder, true);
            }
        }
    }
}
