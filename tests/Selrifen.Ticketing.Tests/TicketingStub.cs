using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Common.Crypto;
using Entities;

namespace Selrifen.Ticketing.Tests
{
    /// <summary>
    /// A ticketing system's REST API for one test: HttpStub serving TestData/&lt;system&gt; over TLS on a free
    /// 127.0.0.1 port. Every stub of the run shares one self-signed certificate, trusted in a Mono store of this
    /// run only (XDG_CONFIG_HOME of this process points at a throwaway folder that cert-sync fills).
    /// </summary>
    public sealed class TicketingStub : IDisposable
    {
        /// <summary>The key the backends decrypt instance passwords with (GeneralSettingsDAL's default).</summary>
        public const string EncryptionKey = "911rem";

        private static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        private static readonly string Configuration = Path.GetFileName(TestDir);
        private static readonly string Root = FindRoot();
        private static readonly string Work = Path.Combine(Path.GetTempPath(), "ticketingstub-" + Guid.NewGuid().ToString("N"));
        private static readonly string Cert = Path.Combine(Work, "stub.crt");
        private static readonly object TrustGate = new object();
        private static bool _trusted;

        private readonly Process _stub;

        static TicketingStub()
        {
            Directory.CreateDirectory(Work);
            // Mono reads its user certificate store under XDG_CONFIG_HOME when TLS first runs, so it is set
            // before any request of this process.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Work, "config"));
            // Under Mono the first HttpUtility call (the backends build query strings with it) loads the encoder
            // from the web configuration, which swaps ConfigurationManager over to the web configuration system:
            // the DAL then no longer finds SelrifenDB in this assembly's .config. An encoder set beforehand keeps
            // the program's own configuration, as it is on .NET.
            System.Web.Util.HttpEncoder.Current = System.Web.Util.HttpEncoder.Default;
            EventHandler removeWork = (sender, e) =>
            {
                try { Directory.Delete(Work, true); } catch { }
            };
            AppDomain.CurrentDomain.DomainUnload += removeWork;
            AppDomain.CurrentDomain.ProcessExit += removeWork;
        }

        public int Port { get; }

        // Lines HttpStub printed for the requests it answered ("METHOD /path?query -> status").
        private readonly List<string> Requests = new List<string>();

        public TicketingStub(string system)
        {
            lock (TrustGate)
            {
                _stub = Start("dotnet", Path.Combine(Root, "stubs", "HttpStub", "bin", Configuration, "HttpStub.dll"),
                    "--folder", Path.Combine(TestDir, "TestData", system), "--https", "--cert", Cert);
                var listening = new TaskCompletionSource<string>();
                var errors = new System.Text.StringBuilder();
                // Plain reader threads: Mono's BeginOutputReadLine now and then delivers nothing for a new process.
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        string line;
                        while ((line = _stub.StandardOutput.ReadLine()) != null)
                        {
                            if (line.StartsWith("Listening on "))
                                listening.TrySetResult(line.Substring("Listening on ".Length));
                            else
                                lock (Requests) Requests.Add(line);
                        }
                    }
                    catch (Exception) { } // the stream is closed when the stub is disposed
                }) { IsBackground = true }.Start();
                new System.Threading.Thread(() =>
                {
                    try
                    {
                        string line;
                        while ((line = _stub.StandardError.ReadLine()) != null)
                            lock (errors) errors.AppendLine(line);
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
                if (!listening.Task.Wait(60000))
                {
                    string state = "exited: " + _stub.HasExited + "; errors: " + errors;
                    Dispose();
                    throw new InvalidOperationException("HttpStub did not start (" + state + ").");
                }
                Port = new Uri(listening.Task.Result).Port;
                if (!_trusted)
                {
                    using (var sync = Start("cert-sync", "--user", Cert))
                    {
                        sync.StandardOutput.ReadToEnd();
                        sync.WaitForExit();
                    }
                    _trusted = true;
                }
            }
        }

        /// <summary>
        /// How many answered requests start with the given text, once there are at least <paramref name="expected"/>
        /// (HttpStub's lines arrive a little after its answers) or 10 seconds have passed.
        /// </summary>
        public int Answered(string start, int expected)
        {
            var until = DateTime.UtcNow.AddSeconds(10);
            while (true)
            {
                int count;
                lock (Requests)
                    count = Requests.Count(r => r.StartsWith(start));
                if (count >= expected || DateTime.UtcNow > until)
                    return count;
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// An integration instance as the application server keeps it: the password AES-encrypted with the
        /// backends' key, the settings the user fills in for this system set by the caller.
        /// </summary>
        public static TicketingInstanceApiConnection Instance(int typeIntegration, string user, string password)
        {
            return new TicketingInstanceApiConnection
            {
                InstanceId = 1,
                DisplayName = "Test instance",
                TypeIntegration = typeIntegration,
                SyncWithIncidentSystem = 1,
                UserName = user,
                UserNameOpenIncident = user,
                Password = AESEncryption.Encrypt(password, EncryptionKey),
                IsHTTPS = true,
                DefaultImpact = 2,
                DefaultUrgency = 2,
                RetryRequest = 1,
                RetryInterval = 10,
                LastCheckDateTime = new DateTime(2024, 3, 1, 0, 0, 0, DateTimeKind.Utc),
            };
        }

        private static Process Start(string file, params string[] args)
        {
            var info = new ProcessStartInfo(file, string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Work,
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(Work, "config");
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
            _stub.WaitForExit(10000);
            _stub.Dispose();
        }
    }
}
