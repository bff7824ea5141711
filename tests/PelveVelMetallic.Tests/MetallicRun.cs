using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;

namespace PelveVelMetallic.Tests
{
    /// <summary>
    /// Legacy runs of the PelveVel Metallic plugin (125): HttpStub serving TestData/Rest over TLS on a free 127.0.0.1
    /// port (its certificate trusted in a Mono store of this run only) for the REST data source, a folder of report
    /// files for the other, and the CLI exe run under Mono. Each run starts with an empty snapshot folder (lower case).
    /// </summary>
    public sealed class MetallicRun : IDisposable
    {
        public const string Server = "metallic";

        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();

        private readonly Process _stub;
        private readonly string _work = Path.Combine(Path.GetTempPath(), "metallicrun-" + Guid.NewGuid().ToString("N"));

        public string Output { get; private set; }
        public int Port { get; }
        public string Snapshots => Path.Combine(_work, "snapshot");

        public MetallicRun()
        {
            Directory.CreateDirectory(_work);
            string cert = Path.Combine(_work, "stub.crt");
            _stub = Start("dotnet", Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"),
                "--folder", Path.Combine(TestDir, "TestData", "Rest"), "--https", "--cert", cert);
            var listening = new TaskCompletionSource<string>();
            var printed = new System.Text.StringBuilder();
            _stub.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null)
                    lock (printed) printed.AppendLine(e.Data);
                if (e.Data != null && e.Data.StartsWith("Listening on "))
                    listening.TrySetResult(e.Data.Substring("Listening on ".Length));
            };
            _stub.ErrorDataReceived += (sender, e) => { if (e.Data != null) lock (printed) printed.AppendLine(e.Data); };
            _stub.BeginOutputReadLine();
            _stub.BeginErrorReadLine();
            if (!listening.Task.Wait(60000))
            {
                // Whether it ended, else what it runs (a child that never reached dotnet still shows the runner's command), and what it printed.
                string state = _stub.HasExited ? "exited with " + _stub.ExitCode : "running: " + File.ReadAllText("/proc/" + _stub.Id + "/cmdline").Replace('\0', ' ');
                Dispose();
                throw new InvalidOperationException("HttpStub did not start (" + state + "):\n" + printed);
            }
            Port = new Uri(listening.Task.Result).Port;
            Run("cert-sync", "--user", cert);
        }

        /// <summary>The REST data source at the stub, with these tokens, pages of three jobs and one second between retries.</summary>
        public (string, string)[] RestProperties(string accessToken = "access-1", string refreshToken = "refresh-1") => new[]
        {
            ("RestApiHostName", "https://127.0.0.1"), ("RestApiPort", Port.ToString()), ("AccessToken", accessToken),
            ("RefreshToken", refreshToken), ("RestApiPageSize", "3"), ("RestApiRetryWaitTime", "1"),
        };

        /// <summary>A new folder of this run holding these files of TestData/Reports; returns its path.</summary>
        public string ReportFolder(params string[] files)
        {
            string folder = Path.Combine(_work, "reports-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            foreach (string file in files)
                File.Copy(Path.Combine(TestDir, "TestData", "Reports", file), Path.Combine(folder, file));
            return folder;
        }

        /// <summary>Runs the CLI: task, server, plugin, window (when given), these server properties; returns its exit code.</summary>
        public int Cli(string task, string from, string to, params (string Id, string Value)[] properties)
        {
            string file = Path.Combine(_work, "properties-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<PluginProperties>" + string.Concat(properties.Select(p =>
                $"<Property propid=\"{SecurityElement.Escape(p.Id)}\" value=\"{SecurityElement.Escape(p.Value)}\"/>")) + "</PluginProperties>");
            if (Directory.Exists(Snapshots))
                Directory.Delete(Snapshots, true);
            var args = new List<string> { Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration, "Selrifen.DataCollection.CLI.exe"),
                task, "-s", Server, "-e", "pelvevelmetallic", "-properties", file, "-snapshotdir", Snapshots };
            if (from != null)
                args.AddRange(new[] { "-from", from, "-to", to });
            return Run("mono", args.ToArray());
        }

        /// <summary>The file of this name in the task folder of the last run (the plugin's working folder).</summary>
        public string TaskFile(string task, string name) => Path.Combine(Snapshots, "pelvevelmetallic", Server, task, name);

        /// <summary>The rows sqlite3 prints for the query on the last run's snapshot, columns split by '|'.</summary>
        public List<string> Query(string sql)
        {
            string snapshot = Directory.GetFiles(Snapshots, "beupdate-*.db", SearchOption.AllDirectories).Single();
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

        private Process Start(string file, params string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = _work,
            };
            // Mono keeps its trusted certificates under this folder: the stub's certificate is trusted for this run only.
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
            // Its output is read to its end before its streams close: while the last stub's readers were still at work on
            // closed streams, a new stub's first line was now and then never handed on (the stub up and listening).
            _stub.WaitForExit();
            _stub.Dispose();
            Directory.Delete(_work, true);
        }
    }
}
