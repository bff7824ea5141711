using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading.Tasks;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// One legacy run as the command line makes it: HttpStub serving TestData/&lt;plugin&gt; over TLS on a free
    /// 127.0.0.1 port (its certificate trusted in a Mono store of this run only), and the CLI exe run under Mono.
    /// </summary>
    public sealed class LegacyRun : IDisposable
    {
        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();
        /// <summary>The test classes run side by side: Mono's copy of the environment for a child process breaks when a
        /// test sets a variable meanwhile, so both happen under this lock.</summary>
        internal static readonly object EnvironmentLock = new object();

        private readonly Process _stub;
        private readonly string _work = Path.Combine(Path.GetTempPath(), "legacyrun-" + Guid.NewGuid().ToString("N"));

        public int Port { get; }
        public string Output { get; private set; }

        public LegacyRun(string plugin)
        {
            Directory.CreateDirectory(_work);
            string cert = Path.Combine(_work, "stub.crt");
            _stub = Start("dotnet", new[] { Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"),
                "--folder", Path.Combine(TestDir, "TestData", plugin), "--https", "--cert", cert });
            var listening = new TaskCompletionSource<string>();
            ReadLines(_stub, line =>
            {
                if (line.StartsWith("Listening on "))
                    listening.TrySetResult(line.Substring("Listening on ".Length));
            });
            if (!listening.Task.Wait(60000))
            {
                Dispose();
                throw new InvalidOperationException("HttpStub did not start.");
            }
            Port = new Uri(listening.Task.Result).Port;
            Run("cert-sync", "--user", cert);
        }

        /// <summary>
        /// Hands each line a started process writes (standard output and error) to onLine, on reader threads of
        /// its own: under Mono, BeginOutputReadLine now and then delivers no line at all.
        /// </summary>
        public static void ReadLines(Process process, Action<string> onLine)
        {
            foreach (var reader in new[] { process.StandardOutput, process.StandardError })
                new System.Threading.Thread(() =>
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                        onLine(line);
                }) { IsBackground = true }.Start();
        }

        /// <summary>A 127.0.0.1 port nothing listens on.</summary>
        public static int ClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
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

        public string Snapshot() =>
            Directory.GetFiles(Path.Combine(_work, "snapshot"), "beupdate-*.db", SearchOption.AllDirectories).Single();

        /// <summary>The rows sqlite3 prints for the query, columns split by '|'.</summary>
        public List<string> Query(string sql)
        {
            Run("sqlite3", Snapshot(), sql);
            return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private int Run(string file, params string[] args)
        {
            using (var process = Start(file, args))
            {
                var error = process.StandardError.ReadToEndAsync();
                Output = process.StandardOutput.ReadToEnd() + error.Result;
                if (!process.WaitForExit(180000))
                {
                    process.Kill();
                    throw new TimeoutException(file + " did not finish: " + Output);
                }
                return process.ExitCode;
            }
        }

        private Process Start(string file, string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = _work,
            };
            // Mono keeps its trusted certificates under this folder: the stub's certificate is trusted for this run only.
            lock (EnvironmentLock)
                info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(_work, "config");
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
            _stub.Dispose();
            Directory.Delete(_work, true);
        }
    }
}
