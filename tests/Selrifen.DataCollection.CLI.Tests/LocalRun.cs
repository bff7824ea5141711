using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// One legacy run of a plugin whose host is a database: the local MariaDB (root over its socket, as
    /// Database/create.sh uses it), reached directly or through the SQL Server stand-in (stubs/SqlServer), or a
    /// capture played back from the snapshot folder. Names given to MariaDB and to the snapshot folder are lower
    /// case.
    /// </summary>
    public sealed class LocalRun : IDisposable
    {
        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();

        private readonly string _work = Path.Combine(Path.GetTempPath(), "localrun-" + Guid.NewGuid().ToString("N"));
        private Process _sqlServer;
        private readonly List<string> _databases = new List<string>();

        public string Output { get; private set; }

        public LocalRun()
        {
            Directory.CreateDirectory(_work);
        }

        /// <summary>The folder a run of this plugin task for this server writes its snapshot to, and reads captures from.</summary>
        public string TaskFolder(string plugin, string server, string task)
        {
            string folder = Path.Combine(_work, "snapshot", plugin.ToLowerInvariant(), server.ToLowerInvariant(), task);
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Runs the SQL (a script) as MariaDB's root; throws with MariaDB's message when it fails.</summary>
        public void MariaDb(string sql)
        {
            string file = Path.Combine(_work, "script-" + Guid.NewGuid().ToString("N") + ".sql");
            File.WriteAllText(file, sql);
            if (Run("sh", "-c", "mariadb < \"" + file + "\"") != 0)
                throw new InvalidOperationException("mariadb failed: " + Output);
        }

        /// <summary>
        /// Runs a script that creates the database it names, under a name of this run's own (runs side by side don't
        /// meet); the database is dropped at Dispose. Returns the name.
        /// </summary>
        public string MariaDbDatabase(string script, string name)
        {
            string own = name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            MariaDb(script.Replace(name, own));
            _databases.Add(own);
            return own;
        }

        /// <summary>Starts the SQL Server stand-in on a free 127.0.0.1 port, handing on to the local MariaDB; returns the port.</summary>
        public int StartSqlServer()
        {
            int port = LegacyRun.ClosedPort();
            _sqlServer = Start("dotnet", new[] { Path.Combine(Root, "stubs", "SqlServer", "bin", Configuration, "SqlServer.dll"),
                "--port", port.ToString(), "--mariadb", "Server=127.0.0.1;Port=3306" });
            var listening = new TaskCompletionSource<bool>();
            LegacyRun.ReadLines(_sqlServer, line => { if (line.Contains("listening on")) listening.TrySetResult(true); });
            if (!listening.Task.Wait(60000))
                throw new InvalidOperationException("The SQL Server stand-in did not start.");
            return port;
        }

        /// <summary>Writes the server properties file (the XML the central database keeps) and returns its path.</summary>
        public string Properties(params (string Id, string Value)[] properties)
        {
            string file = Path.Combine(_work, "properties-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<PluginProperties>" + string.Concat(properties.Select(p =>
                $"<Property propid=\"{SecurityElement.Escape(p.Id)}\" value=\"{SecurityElement.Escape(p.Value)}\"/>")) + "</PluginProperties>");
            return file;
        }

        /// <summary>Runs the CLI with these arguments plus the snapshot folder; returns its exit code.</summary>
        public int Cli(params string[] args)
        {
            string exe = Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration, "Selrifen.DataCollection.CLI.exe");
            return Run("mono", new[] { exe }.Concat(args).Concat(new[] { "-snapshotdir", Path.Combine(_work, "snapshot") }).ToArray());
        }

        /// <summary>The rows sqlite3 prints for the query on the run's snapshot, columns split by '|'.</summary>
        public List<string> Query(string sql)
        {
            string snapshot = Directory.GetFiles(Path.Combine(_work, "snapshot"), "beupdate-*.db", SearchOption.AllDirectories).Single();
            Run("sqlite3", snapshot, sql);
            return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private int Run(string file, params string[] args)
        {
            using (var process = Start(file, args))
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

        private Process Start(string file, string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = _work,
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
            _sqlServer?.Dispose();
            foreach (string database in _databases)
                MariaDb("DROP DATABASE IF EXISTS `" + database + "`;");
            Directory.Delete(_work, true);
        }
    }
}
