using Xunit;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// The legacy start running EMC Unity's test connection (020) against HttpStub standing in for the Unity REST API
    /// (TestData/EMCUnity). Its storage run belongs to the storage collection (-sc), not to the legacy start.
    /// </summary>
    public class EMCUnityTests
    {
        private static int TestConnection(LegacyRun run, string user, string password) =>
            run.Cli("-tc", "-s", "127.0.0.1", "-e", "EMCUnity", "-properties",
                run.Properties(("Username", user), ("Password", password), ("ApiUrlPort", run.Port.ToString())));

        [Fact]
        public void Test_connection_reads_the_system_with_the_session_token_and_fails_on_a_refused_login_an_empty_system_or_no_user()
        {
            using (var run = new LegacyRun("EMCUnity"))
            {
                Assert.True(TestConnection(run, "admin", "secret") == 0, run.Output);
                Assert.Contains("Test connection successful.", run.Output);

                Assert.Equal(1, TestConnection(run, "admin", "wrong"));
                Assert.Contains("TestConnectionException: The given client credentials were not valid.", run.Output);

                Assert.Equal(1, TestConnection(run, "fresh", "secret"));
                Assert.Contains("TestConnectionException: API did not return any System Information.", run.Output);

                Assert.Equal(1, TestConnection(run, "", "secret"));
                Assert.Contains("TestConnectionException: User Name server property is empty", run.Output);
            }
        }
    }
}
