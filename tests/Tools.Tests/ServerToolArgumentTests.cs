using Xunit;

namespace Tools.Tests
{
    // The application server's triggers 129, 018, 146 and 019 take one request ID (-1 for none); anything else ends with 87
    // before the server is looked for.
    public class ServerToolArgumentTests
    {
        [Theory]
        [InlineData("129_UpdateBackuplogSummary", "PrUpdateLogsSummary.exe")]
        [InlineData("018_VmClientMapping", "VmClientMapping.exe")]
        [InlineData("146_PrPrune", "DbPrune.exe")]
        [InlineData("019_CydeTra", "CydeTra.exe")]
        public void A_request_id_that_is_not_a_number_ends_with_87(string part, string exe)
        {
            var (code, output) = ToolRunner.Run(part, exe, "latest");
            Assert.True(code == 87, output);
            Assert.Contains("Invalid request ID - latest", output);
            Assert.DoesNotContain("Getting endpoint address", output);
        }

        // 035 needs its host node (-h) as well as a task, server and engine.
        [Fact]
        public void RenraVo_without_a_host_node_ends_with_87()
        {
            var (code, output) = ToolRunner.Run("035_RenraVo", "RenraVo.exe", "-b -s srv1 -e eng1");
            Assert.True(code == 87, output);
            Assert.Contains("Invalid arguments", output);
            Assert.DoesNotContain("Getting endpoint address", output);
        }
    }
}
