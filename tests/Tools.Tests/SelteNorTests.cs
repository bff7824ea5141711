using System.Data;
using Xunit;

namespace Tools.Tests
{
    public class SelteNorTests
    {
        // 083's DCS metrics rollup (-d) through the running server: with PMDCSMetricsRollupEnabled False the server
        // answers Disabled, which the tool reports, ending with 0.
        [Fact]
        public void SelteNor_runs_the_dcs_metrics_rollup_on_the_running_server()
        {
            using (var server = new AppServerRunner())
            {
                AppServerRunner.Exec("INSERT INTO zparams (paramname, paramvalue) VALUES ('PMDCSMetricsRollupEnabled', 'False')", CommandType.Text);
                try
                {
                    var (code, output) = ToolRunner.Run("083_SelteNor", "SelteNor.exe", "-1 -d", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    Assert.Contains("DCS Metrics rollup is disabled and did not run.", output);
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM zparams WHERE paramname = 'PMDCSMetricsRollupEnabled'", CommandType.Text);
                }
            }
        }
    }
}
