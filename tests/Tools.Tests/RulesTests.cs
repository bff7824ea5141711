using Xunit;

namespace Tools.Tests
{
    public class RulesTests
    {
        // 107 refuses a command type other than -incr/-incrAll/-reapply/-reapplyAll with 87 before it looks for the
        // application server.
        [Fact]
        public void Rules_ends_with_87_on_an_unknown_command_type()
        {
            var (code, output) = ToolRunner.Run("107_Rules", "Rules.exe", "-apply -1");
            Assert.True(code == 87, output);
            Assert.Contains("Invalid commandtype -apply", output);
            Assert.DoesNotContain("Getting endpoint address", output);
        }
    }
}
