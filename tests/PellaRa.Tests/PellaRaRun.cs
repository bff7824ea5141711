using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading.Tasks;

namespace PellaRa.Tests
{
    /// <summary>
    /// Legacy runs of the PellaRa plugin as an installation makes them: the CLI run from its own folder, where the
    /// plugin finds PellaRaSql.exe and the snapshot template asdb.db3. The PellaRa catalog is TestData/asdb.sql in the
    /// local MariaDB (its database names are those the dump's SQL spells, so one catalog at a time), reached through
    /// the SQL Server stand-in on a free 127.0.0.1 port. The snapshot folder is lower case.
    /// </summary>
    public sealed class PellaRaRun : IDisposable
    {
        public const string Server = "arcsrv01", SqlUser = "pellara", SqlPassword = "Pella-pass-1";

        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();
        private static readonly string CliDir = Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration);

        private readonly string _work = Path.Combine(Path.GetTempPath(), "pellararun-" + Guid.NewGuid().ToString("N"));
        private Process _sqlServer;
        private bool _catalog;

        public string Output { get; private set; }
        public int SqlPort { get; private set; }
        public string Snapshots => Path.Combine(_work, "snapshot");

        public PellaRaRun()
        {
            Directory.CreateDirectory(_work);
        }

        /// <summary>Creates the catalog (TestData/asdb.sql) with a SQL login for the dump, and starts the SQL Server stand-in.</summary>
        public void StartCatalog()
        {
            MariaDb(File.ReadAllText(Path.Combine(TestDir, "TestData", "asdb.sql")) + $@"
                CREATE USER IF NOT EXISTS '{SqlUser}'@'127.0.0.1' IDENTIFIED BY '{SqlPassword}';
                GRANT ALL ON asdb.* TO '{SqlUser}'@'127.0.0.1';
                GRANT ALL ON ASDB.* TO '{SqlUser}'@'127.0.0.1';");
            _catalog = true;
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            SqlPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _sqlServer = Start("dotnet", _work, Path.Combine(Root, "stubs", "SqlServer", "bin", Configuration, "SqlServer.dll"),
                "--port", SqlPort.ToString(), "--mariadb", "Server=127.0.0.1;Port=3306");
            var listening = new TaskCompletionSource<bool>();
            _sqlServer.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.Contains("listening on"))
                    listening.TrySetResult(true);
            };
            _sqlServer.ErrorDataReceived += (sender, e) => { };
            _sqlServer.BeginOutputReadLine();
            _sqlServer.BeginErrorReadLine();
            if (!listening.Task.Wait(60000))
                throw new InvalidOperationException("The SQL Server stand-in did not start.");
        }

        /// <summary>The properties that point the plugin at the stand-in: server 127.0.0.1, the port as its instance, a SQL login.</summary>
        public (string, string)[] SqlProperties(string password = SqlPassword) => new[]
        {
            ("SQLServerName", "127.0.0.1"), ("SQLInstance", "," + SqlPort), ("DatabaseAuthentication", "SQL"),
            ("SQLUsername", SqlUser), ("SQLPassword", password),
        };

        /// <summary>A capture to play back: the CLI's template asdb.db3 filled by the SQLite script TestData/&lt;name&gt;.sql.</summary>
        public string Capture(string name)
        {
            string file = Path.Combine(_work, name + ".db3");
            File.Copy(Path.Combine(CliDir, "asdb.db3"), file);
            if (Run(_work, "sh", "-c", $"sqlite3 \"{file}\" < \"{Path.Combine(TestDir, "TestData", name + ".sql")}\"") != 0)
                throw new InvalidOperationException("sqlite3 failed: " + Output);
            return file;
        }

        /// <summary>Runs the CLI from its folder: task, server, plugin, window, these server properties; returns its exit code.</summary>
        public int Cli(string task, string from, string to, params (string Id, string Value)[] properties)
        {
            string file = Path.Combine(_work, "properties-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<PluginProperties>" + string.Concat(properties.Select(p =>
                $"<Property propid=\"{SecurityElement.Escape(p.Id)}\" value=\"{SecurityElement.Escape(p.Value)}\"/>")) + "</PluginProperties>");
            if (Directory.Exists(Snapshots))
                Directory.Delete(Snapshots, true);
            return Run(CliDir, "mono", Path.Combine(CliDir, "Selrifen.DataCollection.CLI.exe"), task, "-s", Server, "-e", "pellara",
                "-from", from, "-to", to, "-properties", file, "-snapshotdir", Snapshots);
        }

        /// <summary>The rows sqlite3 prints for the query on the run's snapshot, columns split by '|'.</summary>
        public List<string> Query(string sql)
        {
            string snapshot = Directory.GetFiles(Snapshots, "beupdate-*.db", SearchOption.AllDirectories).Single();
            Run(_work, "sqlite3", snapshot, sql);
            return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private void MariaDb(string sql)
        {
            string file = Path.Combine(_work, "script-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(file, sql);
            if (Run(_work, "sh", "-c", "mariadb < \"" + file + "\"") != 0)
                throw new InvalidOperationException("mariadb failed: " + Output);
        }

        private int Run(string dir, string file, params string[] args)
        {
            using (var process = Start(file, dir, args))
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

        private static Process Start(string file, string dir, params string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = dir,
            };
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
            if (_sqlServer != null && !_sqlServer.HasExited)
                _sqlServer.Kill();
            // Its output read to its end before its streams close (see PelveVelMetallic's MetallicRun).
            _sqlServer?.WaitForExit();
            _sqlServer?.Dispose();
            if (_catalog)
                MariaDb("DROP DATABASE IF EXISTS asdb; DROP DATABASE IF EXISTS ASDB;");
            Directory.Delete(_work, true);
        }
    }
}
