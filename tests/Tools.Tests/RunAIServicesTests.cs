using Xunit;

namespace Tools.Tests
{
    public class RunAIServicesTests
    {
        // 048 asks the running server whether the Security Module is licensed before it starts a training; with no
        // licence holding it (none can be made here) it ends with 4 and starts nothing.
        [Fact]
        public void RunAIServices_ends_with_4_when_the_security_module_is_not_licensed()
        {
            using (var server = new AppServerRunner())
            {
                var (code, output) = ToolRunner.Run("048_RunAIServices", "RunAIServices.exe", "AIBackupAnomalyTraining -1", 120000,
                    ("MONO_REGISTRY_PATH", server.RegistryRoot));
                Assert.True(code == 4, output + "\n--- server ---\n" + server.Output);
                Assert.Contains("The Security Module must be enabled in order to execute this service.", output);
                Assert.DoesNotContain("Launch AI", output);
            }
        }

        // 048 takes only its eight AI service names; any other ends with 87 before the database or server is used.
        [Fact]
        public void RunAIServices_ends_with_87_on_an_unknown_service_name()
        {
            var (code, output) = ToolRunner.Run("048_RunAIServices", "RunAIServices.exe", "AIBackupTraining -1");
            Assert.True(code == 87, output);
            Assert.Contains("Invalid Service Name - AIBackupTraining", output);
            Assert.DoesNotContain("Getting endpoint address", output);
        }
    }
}
