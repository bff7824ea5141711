using System;
using System.Data;
using Xunit;

namespace Tools.Tests
{
    public class RunAIServicesTests
    {
        // 048 asks the running server whether the Security Module is licensed before it starts a training; with no
        // licence holding it (none can be made here) it ends with 4, starts nothing, and leaves its refusal in the activity log.
        [Fact]
        public void RunAIServices_ends_with_4_when_the_security_module_is_not_licensed()
        {
            using (var server = new AppServerRunner())
            {
                object last = AppServerRunner.Exec("SELECT MAX(activity_id) FROM zactivitylog", CommandType.Text);
                var (code, output) = ToolRunner.Run("048_RunAIServices", "RunAIServices.exe", "AIBackupAnomalyTraining -1", 120000,
                    ("MONO_REGISTRY_PATH", server.RegistryRoot));
                Assert.True(code == 4, output + "\n--- server ---\n" + server.Output);
                Assert.Contains("The Security Module must be enabled in order to execute this service.", output);
                Assert.DoesNotContain("Launch AI", output);
                Assert.Equal(1, Convert.ToInt32(AppServerRunner.Exec("SELECT COUNT(*) FROM zactivitylog WHERE activity_id > @id AND messagetext LIKE " +
                    "'RunAIServices: The Security Module must be enabled%'", CommandType.Text, ("@id", last is DBNull ? 0 : last))));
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
