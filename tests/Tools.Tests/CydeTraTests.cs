using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Tools.Tests
{
    public class CydeTraTests
    {
        // 019 on an Azure install (registry DalneNoCloud InstallType): it takes a token and posts a usage event to the
        // marketplace (HttpStub answering as it, TestData/Marketplace, named by the appSettings MarketplaceApiUrl and
        // AzureTokenUrlFormat of a copy of the tool), then the running server records a successful metering status.
        [Fact]
        public void CydeTra_reports_usage_to_the_marketplace_and_records_the_status()
        {
            string folder = ToolRunner.NewTempFolder();
            var stub = Process.Start(new ProcessStartInfo("dotnet", "\"" + Path.Combine(ToolRunner.RepoRoot, "stubs", "HttpStub", "bin", ToolRunner.Configuration, "HttpStub.dll") +
                "\" --folder \"" + Path.Combine(ToolRunner.TestFolder, "TestData", "Marketplace") + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            var stubOutput = new System.Text.StringBuilder();
            var listening = new TaskCompletionSource<string>();
            stub.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                lock (stubOutput) stubOutput.AppendLine(e.Data);
                if (e.Data.StartsWith("Listening on ")) listening.TrySetResult(e.Data.Substring("Listening on ".Length).TrimEnd('/'));
            };
            stub.BeginOutputReadLine();
            try
            {
                Assert.True(listening.Task.Wait(60000), "HttpStub did not start");
                string tool = Path.Combine(folder, "tool");
                AppServerRunner.CopyFolder(ToolRunner.ToolFolder("019_CydeTra"), tool);
                string config = Path.Combine(tool, "CydeTra.exe.config");
                string text = File.ReadAllText(config);
                int at = text.IndexOf("<configuration>", text.IndexOf("-->"), StringComparison.Ordinal) + "<configuration>".Length;
                File.WriteAllText(config, text.Insert(at, "<appSettings><add key=\"MarketplaceApiUrl\" value=\"" + listening.Task.Result + "/\" />" +
                    "<add key=\"AzureTokenUrlFormat\" value=\"" + listening.Task.Result + "/{0}/oauth2/token\" /></appSettings>"));
                using (var server = new AppServerRunner())
                {
                    ToolRunner.WriteRegistryKey(server.RegistryRoot, @"SOFTWARE\WOW6432Node\DalneNoCloud", ("InstallType", "Azure"));
                    object last = AppServerRunner.Exec("SELECT MAX(meteringstatus_id) FROM zmeteringstatus", CommandType.Text);
                    int before = last is DBNull ? 0 : Convert.ToInt32(last);
                    try
                    {
                        var (code, output) = ToolRunner.RunIn(tool, "CydeTra.exe", "-1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                        Assert.True(code == 0, output + "\n--- stand-in ---\n" + stubOutput + "\n--- server ---\n" + server.Output);
                        Assert.Contains("Meter sent with status:OK", output);
                        lock (stubOutput) Assert.Contains("POST /api/usageEvent?api-version=2018-08-31 -> 200", stubOutput.ToString());
                        Assert.Equal("0 0", AppServerRunner.Exec("SELECT CONCAT(status, ' ', consecutivefailures) FROM zmeteringstatus WHERE meteringstatus_id > @id",
                            CommandType.Text, ("@id", before)));
                    }
                    finally
                    {
                        AppServerRunner.Exec("DELETE FROM zmeteringstatus WHERE meteringstatus_id > @id", CommandType.Text, ("@id", before));
                    }
                }
            }
            finally
            {
                if (!stub.HasExited) stub.Kill();
                Directory.Delete(folder, true);
            }
        }

        // 019 on an install that isn't Azure's (no InstallType): it turns the Azure meter schedule off through the running
        // server and ends 1.
        [Fact]
        public void CydeTra_disables_the_meter_schedule_on_an_install_not_metered_by_azure()
        {
            const string group = "UPDATE zschedulegroups SET enabledyesno = @on WHERE groupname = 'Azure Metering'";
            AppServerRunner.Exec(group, CommandType.Text, ("@on", true));
            using (var server = new AppServerRunner())
            {
                try
                {
                    var (code, output) = ToolRunner.Run("019_CydeTra", "CydeTra.exe", "-1", 120000, ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 1, output + "\n--- server ---\n" + server.Output);
                    Assert.Contains("Not set for cloud metering", output);
                    Assert.Equal(false, AppServerRunner.Exec("SELECT enabledyesno FROM zschedulegroups WHERE groupname = 'Azure Metering'", CommandType.Text));
                }
                finally
                {
                    AppServerRunner.Exec(group, CommandType.Text, ("@on", true));
                }
            }
        }
    }
}
