using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading.Tasks;

namespace DataProtector.Tests
{
    /// <summary>
    /// Legacy runs of the Data Protector plugin (132) against stand-ins of the cell manager: HttpStub serving
    /// TestData/Rest over TLS on a free 127.0.0.1 port (its certificate trusted in a Mono store of this run only) for
    /// the REST API, a PostgreSQL database of this run's own (TestData/idb.sql, on the local server at
    /// 127.0.0.1:5432) for the internal database, and an SSH server answering as the cell manager's command line
    /// (TestData/omni). The plugin is "Data Protector"; its snapshot folder is given in
    /// lower case and emptied before each run.
    /// </summary>
    public sealed class DataProtectorRun : IDisposable
    {
        public const string CellManager = "cm01", RestUser = "dpadmin", RestPassword = "dp-secret";
        public const string IdbUser = "selrifen_reader", IdbPassword = "reader-secret";

        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();

        private readonly Process _stub;
        private Process _sshd;
        private string _home;
        private readonly string _work = Path.Combine(Path.GetTempPath(), "dataprotectorrun-" + Guid.NewGuid().ToString("N"));
        private string _idb;

        public string Output { get; private set; }
        public int Port { get; }
        public string Snapshots => Path.Combine(_work, "snapshot");
        /// <summary>The LANG the CLI runs under (Mono takes its culture from it); unset, the runner's.</summary>
        public string Language { get; set; }

        public DataProtectorRun()
        {
            Directory.CreateDirectory(_work);
            string cert = Path.Combine(_work, "stub.crt");
            _stub = Start("dotnet", Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"),
                "--folder", Path.Combine(TestDir, "TestData", "Rest"), "--https", "--cert", cert);
            var listening = new TaskCompletionSource<string>();
            _stub.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("Listening on "))
                    listening.TrySetResult(e.Data.Substring("Listening on ".Length));
            };
            _stub.ErrorDataReceived += (sender, e) => { };
            _stub.BeginOutputReadLine();
            _stub.BeginErrorReadLine();
            if (!listening.Task.Wait(60000))
            {
                Dispose();
                throw new InvalidOperationException("HttpStub did not start.");
            }
            Port = new Uri(listening.Task.Result).Port;
            Run("cert-sync", "--user", cert);
        }

        /// <summary>The REST API of the cell manager at the stub, signed in with this password.</summary>
        public (string, string)[] RestProperties(string password = RestPassword) => new[]
        {
            ("BackupUpdateMode", "Rest API"), ("PolicyUpdateMode", "Rest API"), ("StorageUpdateMode", "Rest API"),
            ("RestAPIBaseEndpointURL", $"https://127.0.0.1:{Port}/"), ("RestAPIUserName", RestUser), ("RestAPIPassword", password),
            ("CellManagerName", CellManager),
        };

        /// <summary>
        /// Creates the internal database (TestData/idb.sql) under a name of this run's own, owned by the login role
        /// (made when missing); returns the properties that point the plugin at it (its host is the run's server).
        /// </summary>
        public (string, string)[] IdbProperties(string password = IdbPassword)
        {
            if (_idb == null)
            {
                _idb = "dpidb_" + Guid.NewGuid().ToString("N").Substring(0, 8);
                Superuser($"DO $$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = '{IdbUser}') THEN CREATE ROLE {IdbUser} LOGIN PASSWORD '{IdbPassword}'; END IF; END $$;");
                Superuser($"CREATE DATABASE {_idb} OWNER {IdbUser};");
                if (Run("sh", "-c", $"PGPASSWORD={IdbPassword} psql -h 127.0.0.1 -p 5432 -U {IdbUser} -d {_idb} -q -v ON_ERROR_STOP=1 -f \"{Path.Combine(TestDir, "TestData", "idb.sql")}\"") != 0)
                    throw new InvalidOperationException("psql failed: " + Output);
            }
            return new[]
            {
                ("StorageUpdateMode", "Database"), ("PostgresUserName", IdbUser), ("PostgresPassword", password),
                ("PostgresDatabasePort", "5432"), ("PostgresDatabaseName", _idb),
            };
        }

        /// <summary>
        /// The cell manager's command line over SSH: the appliance stand-in stubs/DataDomainCli (Debian's OpenSSH server
        /// on a free 127.0.0.1 port whose forced command answers each command with the file named after it, here from
        /// TestData/omni) as user ddcli. The CLI then runs with its HOME, where plink finds the server's host key and
        /// the proxy to its port, and where Mono's registry lists that key among PuTTY's SshHostKeys, as the plugin
        /// checks before it runs plink in batch mode. Returns the properties of the server-command mode.
        /// </summary>
        public (string, string)[] CommandLineProperties(string password = "ddcli-pw")
        {
            if (_sshd == null)
            {
                string stubs = Path.Combine(Root, "stubs", "DataDomainCli");
                if (Run("sh", Path.Combine(stubs, "setup.sh")) != 0)
                    throw new InvalidOperationException("stubs/DataDomainCli/setup.sh (run as root) failed: " + Output);
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                string state = Path.Combine(_work, "cellmanager");
                _sshd = Start("sh", Path.Combine(stubs, "start.sh"), port.ToString(), Path.Combine(TestDir, "TestData", "omni"), state);
                var listening = new TaskCompletionSource<bool>();
                _sshd.ErrorDataReceived += (sender, e) =>
                {
                    if (e.Data != null && e.Data.Contains("Server listening on "))
                        listening.TrySetResult(true);
                };
                _sshd.OutputDataReceived += (sender, e) => { };
                _sshd.BeginOutputReadLine();
                _sshd.BeginErrorReadLine();
                if (!listening.Task.Wait(60000))
                    throw new InvalidOperationException("The SSH stand-in did not start.");
                _home = Path.Combine(state, "home");
                string hostKey = File.ReadAllText(Path.Combine(_home, ".putty", "sshhostkeys")).Trim().Split(' ')[1];
                string registry = Path.Combine(_home, ".mono", "registry", "CurrentUser", "software", "simontatham", "putty", "sshhostkeys");
                Directory.CreateDirectory(registry);
                File.WriteAllText(Path.Combine(registry, "values.xml"), $"<values><value name=\"rsa2@22:127.0.0.1\" type=\"string\">{hostKey}</value></values>");
            }
            return new[]
            {
                ("BackupUpdateMode", "Server Command"), ("ServerCommandsPath", "/opt/omni/bin"),
                ("ServerCommandsUserName", "ddcli"), ("ServerCommandsUserPassword", password),
            };
        }

        /// <summary>Runs the CLI: task, server, window (when given), these server properties; returns its exit code.</summary>
        public int Cli(string task, string server, string from, string to, params (string Id, string Value)[] properties)
        {
            string file = Path.Combine(_work, "properties-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<PluginProperties>" + string.Concat(properties.Select(p =>
                $"<Property propid=\"{SecurityElement.Escape(p.Id)}\" value=\"{SecurityElement.Escape(p.Value)}\"/>")) + "</PluginProperties>");
            if (Directory.Exists(Snapshots))
                Directory.Delete(Snapshots, true);
            var args = new List<string> { Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration, "Selrifen.DataCollection.CLI.exe"),
                task, "-s", server, "-e", "data protector", "-properties", file, "-snapshotdir", Snapshots };
            if (from != null)
                args.AddRange(new[] { "-from", from, "-to", to });
            return Run("mono", args.ToArray());
        }

        /// <summary>The rows sqlite3 prints for the query on the last run's snapshot, columns split by '|'.</summary>
        public List<string> Query(string sql)
        {
            string snapshot = Directory.GetFiles(Snapshots, "beupdate-*.db", SearchOption.AllDirectories).Single();
            Run("sqlite3", snapshot, sql);
            return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private void Superuser(string command)
        {
            if (Run("runuser", "-u", "postgres", "--", "psql", "-p", "5432", "-q", "-v", "ON_ERROR_STOP=1", "-c", command) != 0)
                throw new InvalidOperationException("psql failed: " + Output);
        }

        private int Run(string file, params string[] args)
        {
            using (var process = Start(file, args))
            {
                var error = process.StandardError.ReadToEndAsync();
                Output = process.StandardOutput.ReadToEnd() + error.Result;
                if (!process.WaitForExit(300000))
                {
                    process.Kill();
                    throw new TimeoutException(file + " did not finish: " + Output);
                }
                return process.ExitCode;
            }
        }

        private Process Start(string file, params string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = _work,
            };
            // Mono keeps its trusted certificates under this folder: the stub's certificate is trusted for this run only.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(_work, "config");
            if (_home != null && file == "mono")
                info.EnvironmentVariables["HOME"] = _home;
            if (Language != null && file == "mono")
                info.EnvironmentVariables["LANG"] = Language;
            return Process.Start(info);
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
            if (!_stub.HasExited)
                _stub.Kill();
            // Its output read to its end before its streams close (see PelveVelMetallic's MetallicRun).
            _stub.WaitForExit();
            _stub.Dispose();
            if (_sshd != null && !_sshd.HasExited)
                _sshd.Kill();
            _sshd?.Dispose();
            if (_idb != null)
                Superuser($"DROP DATABASE IF EXISTS {_idb};");
            Directory.Delete(_work, true);
        }
    }
}
