using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// InfiniGuard (149) and InfiniBox (068, its subclass) against HttpStub standing in for the Infinidat REST API
    /// (TestData/InfiniGuard): login sets the JSESSIONID cookie the later GETs must carry (without it the stub answers 401).
    /// Their only job is the test connection; storage is collected by the storage collection's connectors.
    /// </summary>
    public class InfiniGuardTests
    {
        private static int Run(LegacyRun run, string password) =>
            run.Cli("-tc", "-s", "127.0.0.1", "-e", "InfiniGuard", "-properties",
                run.Properties(("Username", "admin"), ("Password", password), ("ApiUrlPort", run.Port.ToString())));

        /// <summary>InfiniGuard logs in on the server's port and probes the DDE nodes with the session cookie.</summary>
        [Fact]
        public void Test_connection_reads_the_dde_nodes_after_login_and_fails_on_a_wrong_or_empty_password()
        {
            using (var run = new LegacyRun("InfiniGuard"))
            {
                Assert.True(Run(run, "secret-1") == 0, run.Output);
                Assert.Contains("ApiRepository.GetDdeNodesAsync - got a 200 response", run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, Run(run, "wrong"));
                Assert.Contains("TestConnectionException: ApiRepository.LoginAsync - login failed. Status: Unauthorized.", run.Output);

                Assert.Equal(1, Run(run, ""));
                Assert.Contains("TestConnectionException: 'Password' server property is empty", run.Output);
            }
        }

        /// <summary>
        /// InfiniBox's product name makes the probe the system info instead of the DDE nodes. InfiniBoxPlugin carries no
        /// [Plugin] name for the legacy start to find, so it is called in process, against the stub over plain HTTP (an
        /// http:// API URL keeps its scheme).
        /// </summary>
        [Fact]
        public void InfiniBox_test_connection_probes_the_system_info()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
            string root = dir;
            while (!File.Exists(Path.Combine(root, "Selrifen.sln")))
                root = Path.GetDirectoryName(root);
            var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(root, "stubs", "HttpStub", "bin", Path.GetFileName(dir), "HttpStub.dll") +
                "\" --folder \"" + Path.Combine(dir, "TestData", "InfiniGuard") + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true,
            };
            using (var stub = Process.Start(info))
            {
                try
                {
                    string line;
                    while ((line = stub.StandardOutput.ReadLine()) != null && !line.StartsWith("Listening on "))
                    {
                    }
                    Assert.NotNull(line);
                    var plugin = new InfiniBox.InfiniBoxPlugin
                    {
                        ApiUrl = line.Substring("Listening on ".Length), Username = "admin", Password = "secret-1", ApiRequestTimeoutInSeconds = 60,
                    };
                    Assert.Equal(InfiniGuard.SystemType.InfiniBox, plugin.SystemType);
                    plugin.TestConnection();
                    // Waited for, so the finally block doesn't kill a process that is already gone.
                    stub.Kill();
                    stub.WaitForExit();
                    Assert.Contains("GET /api/rest/system?fields=name,serial_number,version -> 200", stub.StandardOutput.ReadToEnd());
                }
                finally
                {
                    if (!stub.HasExited)
                        stub.Kill();
                }
            }
        }
    }
}
