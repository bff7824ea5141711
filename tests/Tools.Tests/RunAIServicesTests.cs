using Xunit;

namespace Tools.Tests
{
    public class RunAIServicesTests
    {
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
