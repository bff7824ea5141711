using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// One storage collection (-sc) as the command line makes it, in remote mode (DatabaseProvider=restsql; a local
    /// run first needs a signed licence in the central database, which is not here): the Container1 queries go to
    /// the data mover API, played by HttpStub from TestData/Storage/DataMover, which answers the server's properties
    /// given to Cli; the vendor is HttpStub serving TestData/Storage/&lt;vendor&gt; on a free 127.0.0.1 port. The
    /// collector finds the data mover through Mono's registry (DCS\Install: RestUrl, RdcSecret, Location) in a
    /// folder of this run. The snapshot stays under the run's SnapshotBasePath.
    /// </summary>
    public sealed class StorageRun : IDisposable
    {
        public const string ServerName = "S";

        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();

        private readonly string _work = Path.Combine(Path.GetTempPath(), "storagerun-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> _processes = new List<Process>();
        private readonly string _dataMover;

        /// <summary>The vendor stand-in's port (0 without one).</summary>
        public int Port { get; }
        public string Output { get; private set; }

        /// <summary>Environment of the CLI run besides the settings this class gives.</summary>
        public Dictionary<string, string> Environment { get; } = new Dictionary<string, string>();

        public StorageRun(string vendor)
        {
            Directory.CreateDirectory(_work);
            _dataMover = Path.Combine(_work, "datamover");
            Directory.CreateDirectory(_dataMover);
            foreach (string file in Directory.GetFiles(Path.Combine(TestDir, "TestData", "Storage", "DataMover")))
                File.Copy(file, Path.Combine(_dataMover, Path.GetFileName(file)));
            int dataMoverPort = StartHttpStub(_dataMover);
            if (vendor != null)
                Port = StartHttpStub(Path.Combine(TestDir, "TestData", "Storage", vendor));

            // The collector's registration secret, AES-encrypted with the RDC key as the installer writes it.
            WriteRegistryKey(@"SOFTWARE\DalneNo\DCS\Install",
                ("RestUrl", "http://127.0.0.1:" + dataMoverPort),
                ("RdcSecret", Common.Crypto.AESEncryption.Encrypt("rdc-secret", Common.Crypto.AESEncryption.RdcSecreyKey, true)),
                ("Location", Path.Combine(_work, "collector")));
        }

        /// <summary>
        /// Starts the SSH stand-in (stubs/DataDomainCli: Debian's OpenSSH server whose user ddcli, password ddcli-pw,
        /// gets each command's answer from the file of TestData/Storage/&lt;folder&gt; named after it) on 127.0.0.1:22,
        /// the port SSH.NET's clients of the connectors always use.
        /// </summary>
        public void StartSshStandIn(string folder)
        {
            using (var setup = Start("sh", new[] { Path.Combine(Root, "stubs", "DataDomainCli", "setup.sh") }))
            {
                string output = setup.StandardOutput.ReadToEnd() + setup.StandardError.ReadToEnd();
                setup.WaitForExit();
                if (setup.ExitCode != 0)
                    throw new InvalidOperationException("stubs/DataDomainCli/setup.sh (run as root) failed: " + output);
            }
            var sshd = Start("sh", new[] { Path.Combine(Root, "stubs", "DataDomainCli", "start.sh"), "22",
                Path.Combine(TestDir, "TestData", "Storage", folder), Path.Combine(_work, "sshd") });
            var listening = new TaskCompletionSource<bool>();
            LegacyRun.ReadLines(sshd, line => { if (line.Contains("Server listening")) listening.TrySetResult(true); });
            if (!listening.Task.Wait(30000))
                throw new InvalidOperationException("The SSH stand-in did not start (is port 22 taken?).");
        }

        /// <summary>A plugin password as the central database keeps it: AES-encrypted with the "unknown" passphrase.</summary>
        public static string Encrypted(string value) => Common.Crypto.AESEncryption.Encrypt(value, "unknown", true);

        /// <summary>
        /// Runs "-sc --server-name S --connector CONNECTOR" with the server's plugin properties answered by the data
        /// mover stand-in; returns the exit code.
        /// </summary>
        public int Cli(string connector, params (string Id, string Value)[] properties)
        {
            string xml = "<PluginProperties>" + string.Concat(properties.Select(p =>
                $"<Property propid=\"{SecurityElement.Escape(p.Id)}\" value=\"{SecurityElement.Escape(p.Value)}\"/>")) + "</PluginProperties>";
            File.WriteAllText(Path.Combine(_dataMover, "properties.txt"),
                "PluginProperties\u001FZoneInfoName\u001FTimeZoneName\u001FStandardBias\u001FTimeZoneDotNetName\n" +
                xml + "\u001FGMT\u001FGMT Standard Time\u001F0\u001FUTC\n");

            string exe = Path.Combine(Root, "003_SelrifenDataCollectionCLI", "bin", Configuration, "Selrifen.DataCollection.CLI.exe");
            var info = new ProcessStartInfo("mono", $"\"{exe}\" -sc --server-name {ServerName} --connector \"{connector}\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = _work,
            };
            lock (LegacyRun.EnvironmentLock)
                info.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(_work, "registry");
            info.EnvironmentVariables["DatabaseProvider"] = "restsql";
            info.EnvironmentVariables["SnapshotBasePath"] = Path.Combine(_work, "snapshot");
            info.EnvironmentVariables["RequestTimeoutInMinutes"] = "60";
            info.EnvironmentVariables["MaxNumberOfParallelCollections"] = "4";
            foreach (var variable in Environment)
                info.EnvironmentVariables[variable.Key] = variable.Value;
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                Output = process.StandardOutput.ReadToEnd() + error.Result;
                if (!process.WaitForExit(240000))
                {
                    process.Kill();
                    throw new TimeoutException("The CLI did not finish: " + Output);
                }
                return process.ExitCode;
            }
        }

        /// <summary>The snapshot's storage units, "Capacity|Used|ObjectCount|Storage Type|Storage Name", in name order.</summary>
        public List<string> Units() => Query(
            "SELECT u.Capacity, u.Used, u.ObjectCount, " +
            "(SELECT Value FROM StorageUnitAttribute a WHERE a.StorageUnitKey = u.StorageUnitKey AND a.Name = 'Storage Type'), " +
            "(SELECT Value FROM StorageUnitAttribute a WHERE a.StorageUnitKey = u.StorageUnitKey AND a.Name = 'Storage Name') AS name " +
            "FROM StorageUnit u ORDER BY name, u.Capacity");

        /// <summary>The rows sqlite3 prints for the query on the run's snapshot, columns split by '|'.</summary>
        public List<string> Query(string sql)
        {
            string snapshot = Directory.GetFiles(Path.Combine(_work, "snapshot"), "beupdate-*.db", SearchOption.AllDirectories).Single();
            using (var process = Start("sqlite3", new[] { snapshot, sql }))
            {
                string rows = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return rows.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
        }

        private int StartHttpStub(string folder)
        {
            var stub = Start("dotnet", new[] { Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"), "--folder", folder });
            var listening = new TaskCompletionSource<string>();
            LegacyRun.ReadLines(stub, line =>
            {
                if (line.StartsWith("Listening on "))
                    listening.TrySetResult(line.Substring("Listening on ".Length));
            });
            if (!listening.Task.Wait(60000))
                throw new InvalidOperationException("HttpStub did not start.");
            return new Uri(listening.Task.Result).Port;
        }

        // A key of Mono's file-store registry (MONO_REGISTRY_PATH): values.xml in the key's folder, the path in lower case.
        private void WriteRegistryKey(string hklmPath, params (string Name, string Value)[] values)
        {
            string dir = Path.Combine(new[] { _work, "registry", "LocalMachine" }.Concat(hklmPath.ToLowerInvariant().Split('\\')).ToArray());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), new XElement("values", values.Select(v =>
                new XElement("value", new XAttribute("name", v.Name), new XAttribute("type", "string"), v.Value))).ToString());
        }

        private Process Start(string file, string[] args)
        {
            var process = Process.Start(new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = _work,
            });
            _processes.Add(process);
            return process;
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
                try
                {
                    if (!process.HasExited)
                        process.Kill();
                }
                catch (InvalidOperationException) { }
                process.Dispose();
            }
            try { Directory.Delete(_work, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        }
    }
}
