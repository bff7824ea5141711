using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Threading;
using System.Threading.Tasks;

namespace DataDomain.Tests
{
    /// <summary>
    /// Legacy runs of the DataDomain plugin as the command line makes them, with what its jobs reach: HttpStub for the
    /// REST API (TestData/rest, TLS, its certificate trusted in a Mono store of this run only), the appliance stand-in (stubs/DataDomainCli: Debian's sshd answering as the DD
    /// CLI from TestData/ddcli) and the LordeTo service (002) that runs plink for DataDomainPlink.exe (065). Each on a
    /// free 127.0.0.1 port: LordeTo runs from a copy of its folder and the CLI from a folder holding DataDomainPlink.exe
    /// (the plugin starts it by file name, which Mono looks up in the working folder), both configs pointed at that port.
    /// Paths are lower case.
    /// </summary>
    public sealed class ApplianceRun : IDisposable
    {
        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();
        private static readonly string CliDir = Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration);

        private readonly string _work = Path.Combine(Path.GetTempPath(), "datadomainrun-" + Guid.NewGuid().ToString("N"));
        private readonly string _cliWork;
        private readonly List<Process> _servers = new List<Process>();
        private Process _lordeTo;

        public int RestPort { get; private set; }
        public int ServicePort { get; } = FreePort();
        public string Output { get; private set; }
        public string Snapshots => Path.Combine(_work, "snapshot");

        public ApplianceRun()
        {
            _cliWork = Path.Combine(_work, "cli");
            Directory.CreateDirectory(_cliWork);
            foreach (string file in new[] { "DataDomainPlink.exe", "DataDomainPlink.exe.config" })
                File.Copy(Path.Combine(CliDir, file), Path.Combine(_cliWork, file));
            PointAtService(Path.Combine(_cliWork, "DataDomainPlink.exe.config"));
        }

        /// <summary>HttpStub serving TestData/rest over TLS.</summary>
        public void StartRest()
        {
            var stub = Start("dotnet", _work, null, Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"),
                "--folder", Path.Combine(TestDir, "TestData", "rest"), "--https", "--cert", Path.Combine(_work, "stub.crt"));
            RestPort = new Uri(WaitForLine(stub, "Listening on ").Substring("Listening on ".Length)).Port;
            Run("cert-sync", "--user", Path.Combine(_work, "stub.crt"));
        }

        /// <summary>The appliance stand-in: sshd on a free port answering as the DD CLI from TestData/ddcli.</summary>
        public void StartAppliance()
        {
            string stubs = Path.Combine(Root, "stubs", "DataDomainCli");
            if (Run("sh", Path.Combine(stubs, "setup.sh")) != 0)
                throw new InvalidOperationException("stubs/DataDomainCli/setup.sh (run as root) failed: " + Output);
            int port = FreePort();
            var sshd = Start("sh", _work, null, Path.Combine(stubs, "start.sh"), port.ToString(), Path.Combine(TestDir, "TestData", "ddcli"),
                Path.Combine(_work, "appliance"));
            WaitForLine(sshd, "Server listening on ");
        }

        /// <summary>LordeTo.exe /console from a copy of its folder, with plink as the "plink.exe" it runs and the appliance's HOME.</summary>
        public void StartLordeTo()
        {
            string folder = Path.Combine(_work, "lordeto");
            Directory.CreateDirectory(folder);
            foreach (string file in Directory.GetFiles(Path.Combine(Root, "002_LordeTo", "bin", Configuration)))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            PointAtService(Path.Combine(folder, "LordeTo.exe.config"));
            // The service starts "\"plink.exe\"" (quotes included) from its folder; Mono takes that name literally.
            if (Run("ln", "-s", "/usr/bin/plink", Path.Combine(folder, "\"plink.exe\"")) != 0)
                throw new InvalidOperationException("ln failed: " + Output);
            _lordeTo = Start("mono", folder, Path.Combine(_work, "appliance", "home"), Path.Combine(folder, "LordeTo.exe"), "/console");
            WaitForLine(_lordeTo, "Service is started as console");
        }

        /// <summary>Ends the LordeTo service as its console does: a line on its input.</summary>
        public void StopLordeTo()
        {
            _lordeTo.StandardInput.WriteLine();
            if (!_lordeTo.WaitForExit(30000))
                _lordeTo.Kill();
            _servers.Remove(_lordeTo);
        }

        /// <summary>Writes the server properties file (the XML the central database keeps) and returns its path.</summary>
        public string Properties(params (string Id, string Value)[] properties)
        {
            string file = Path.Combine(_work, "properties-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(file, "<PluginProperties>" + string.Concat(properties.Select(p =>
                $"<Property propid=\"{SecurityElement.Escape(p.Id)}\" value=\"{SecurityElement.Escape(p.Value)}\"/>")) + "</PluginProperties>");
            return file;
        }

        /// <summary>Runs the CLI (from the folder holding DataDomainPlink.exe) with these arguments plus the snapshot folder.</summary>
        public int Cli(params string[] args) =>
            RunIn(_cliWork, "mono", new[] { Path.Combine(CliDir, "Selrifen.DataCollection.CLI.exe") }.Concat(args).Concat(new[] { "-snapshotdir", Snapshots }).ToArray());

        /// <summary>The rows sqlite3 prints for the query on the snapshot of the task, columns split by '|'.</summary>
        public List<string> Query(string task, string sql)
        {
            string snapshot = Directory.GetFiles(Snapshots, "beupdate-*.db", SearchOption.AllDirectories)
                .Single(f => Path.GetFileName(Path.GetDirectoryName(f)) == task);
            Run("sqlite3", snapshot, sql);
            return Output.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private void PointAtService(string config) =>
            File.WriteAllText(config, File.ReadAllText(config).Replace("127.0.0.1:8006", "127.0.0.1:" + ServicePort));

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private int Run(string file, params string[] args) => RunIn(_work, file, args);

        private int RunIn(string folder, string file, params string[] args)
        {
            using (var process = Start(file, folder, null, args, track: false))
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

        private Process Start(string file, string folder, string home, params string[] args) => Start(file, folder, home, args, track: true);

        private Process Start(string file, string folder, string home, string[] args, bool track)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardInput = track,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = folder,
            };
            if (home != null)
                info.EnvironmentVariables["HOME"] = home;
            // Mono's HttpClient trusts what its store under this folder holds: the stub's certificate, for this run only.
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(_work, "config");
            var process = Process.Start(info);
            if (track)
                _servers.Add(process);
            return process;
        }

        /// <summary>Waits until the server prints a line starting with (or, for sshd's log, holding) the text; returns it.</summary>
        private string WaitForLine(Process server, string text)
        {
            var seen = new TaskCompletionSource<string>();
            var lines = new List<string>();
            // Reader threads of their own: under Mono, BeginOutputReadLine now and then delivers no line at all.
            foreach (var reader in new[] { server.StandardOutput, server.StandardError })
                new System.Threading.Thread(() =>
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        lock (lines)
                            lines.Add(line);
                        if (line.Contains(text))
                            seen.TrySetResult(line.Substring(line.IndexOf(text)));
                    }
                }) { IsBackground = true }.Start();
            if (!seen.Task.Wait(60000))
                throw new InvalidOperationException($"{server.StartInfo.FileName} {server.StartInfo.Arguments} did not start: " + string.Join("\n", lines));
            return seen.Task.Result;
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
            if (_lordeTo != null && _servers.Contains(_lordeTo))
                StopLordeTo();
            foreach (var server in _servers)
            {
                if (!server.HasExited)
                    server.Kill();
                server.Dispose();
            }
            Directory.Delete(_work, true);
        }
    }
}
