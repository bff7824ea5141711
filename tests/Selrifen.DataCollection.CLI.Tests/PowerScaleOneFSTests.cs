using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running PowerScaleOneFS (079 + 110) test connection against HttpStub standing in for the
    /// OneFS platform API (TestData/PowerScaleOneFS): session login, the latest API version, then the cluster
    /// configuration, which must list nodes. The server is the API host; the API port is the hidden ApiUrlPort.
    /// (Its storage collection belongs to the new command line, -sc.)
    /// </summary>
    public class PowerScaleOneFSTests
    {
        private static int TestConnection(LegacyRun run, string user, string password) =>
            run.Cli("-tc", "-s", "127.0.0.1", "-e", "PowerScaleOneFS", "-properties",
                run.Properties(("Username", user), ("Password", password), ("ApiUrlPort", run.Port.ToString())));

        [Fact]
        public void Test_connection_passes_on_a_cluster_with_nodes_and_fails_on_a_wrong_password_no_nodes_or_no_user_name()
        {
            using (var run = new LegacyRun("PowerScaleOneFS"))
            {
                Assert.True(TestConnection(run, "admin", "secret") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, TestConnection(run, "admin", "wrong"));
                Assert.Contains("TestConnectionException: The given client credentials were not valid.", run.Output);

                Assert.Equal(1, TestConnection(run, "fresh", "secret"));
                Assert.Contains("TestConnectionException: API did not return any Cluster Devices/Nodes.", run.Output);

                Assert.Equal(1, TestConnection(run, "", "secret"));
                Assert.Contains("TestConnectionException: 'User name' server property is empty", run.Output);
            }
        }
    }
}
