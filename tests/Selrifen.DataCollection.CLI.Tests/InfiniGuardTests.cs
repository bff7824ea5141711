using System.Net;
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
        /// InfiniBox's product name makes the probe the system info instead of the DDE nodes (the stub knows no DDE nodes
        /// for it to succeed on without a session). InfiniBoxPlugin carries no [Plugin] name, so it is called in process;
        /// the stub's certificate is trusted for this call only.
        /// </summary>
        [Fact]
        public void InfiniBox_test_connection_probes_the_system_info()
        {
            using (var run = new LegacyRun("InfiniGuard"))
            {
                var plugin = new InfiniBox.InfiniBoxPlugin
                {
                    Server = "127.0.0.1", Username = "admin", Password = "secret-1", ApiUrlPort = run.Port,
                    ApiRequestTimeoutInSeconds = 60,
                };
                Assert.Equal(InfiniGuard.SystemType.InfiniBox, plugin.SystemType);
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => true;
                try
                {
                    plugin.TestConnection();
                }
                finally
                {
                    ServicePointManager.ServerCertificateValidationCallback = null;
                }
            }
        }
    }
}
