using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Installers.Tests
{
    /// <summary>
    /// The data mover API setup bootstrapper (025) from its start, against the stand-ins of the Windows commands
    /// it runs (stubs/WindowsCommands: cmd.exe, IIS's appcmd, msiexec), which record each call.
    /// </summary>
    public class DataMoverApiSetupTests
    {
        private static string BootstrapExe => Path.Combine(ProgramRun.Root,
            "025_SelrifenDataMoverApiSetupBootstr/bin", ProgramRun.Configuration, "Selrifen.DataMover.Api.Setup.Bootstrap.exe");

        /// <summary>The setup media (the MSI and the two libraries beside the bootstrapper) and the stand-ins' settings.</summary>
        private static (string media, string log, Dictionary<string, string> environment) Setup()
        {
            string work = Path.Combine(Path.GetTempPath(), "datamover-setup-" + Guid.NewGuid().ToString("N"));
            string media = Path.Combine(work, "media");
            Directory.CreateDirectory(media);
            foreach (var file in new[] { "Selrifen.DataMover.Api.Setup.msi", "DAL.Standard.dll", "Entities.Standard.dll" })
                File.WriteAllText(Path.Combine(media, file), file);
            string stubs = Path.Combine(ProgramRun.Root, "stubs/WindowsCommands");
            string log = Path.Combine(work, "standins.log");
            return (media, log, new Dictionary<string, string>
            {
                ["PATH"] = stubs + ":" + Environment.GetEnvironmentVariable("PATH"),
                ["WinDir"] = Path.Combine(stubs, "Windows"),
                ["WINDOWS_STANDIN_LOG"] = log,
                ["IIS_STANDIN_SITES"] = Path.Combine(work, "sites"),
                ["TEMP"] = work,
            });
        }

        [Fact]
        public void Install_stops_the_site_runs_the_msi_with_the_options_copies_the_libraries_and_starts_the_site()
        {
            var (media, log, environment) = Setup();
            string folder = Path.Combine(Path.GetDirectoryName(media), "Data Mover Api");

            using (var run = new ProgramRun(BootstrapExe, $"install -q dm.example.com -p 8443 -d \"{folder}\" -u svc -m CORP -w secret", media, environment))
            {
                run.WaitForExit();
                Assert.Contains("Install finished. Exit code:0", run.Output);
            }
            Assert.Equal(new[]
            {
                "appcmd stop site /site.name:Selrifen DataMover Api/ -> 0",
                $"msiexec /i Selrifen.DataMover.Api.Setup.msi  /qn /l*v {Path.GetDirectoryName(media)}/Selrifen.DataMover.Api.Setup.Install.log  INSTALLFOLDER={folder} " +
                "IIS_HOST_NAME=dm.example.com TCP_PORT_NUMBER=8443 APP_POOL_USER=svc APP_POOL_DOMAIN=CORP APP_POOL_PASSWORD=******** -> 0",
                "appcmd stop site /site.name:Selrifen DataMover Api/ -> 0",
                "appcmd start site /site.name:Selrifen DataMover Api/ -> 0",
            }, File.ReadAllLines(log));
            Assert.True(File.Exists(Path.Combine(folder, "DAL.Standard.dll")) && File.Exists(Path.Combine(folder, "Entities.Standard.dll")));
            string bootstrapLog = File.ReadAllText(Path.Combine(Path.GetDirectoryName(media), "Selrifen.DataMover.Api.Setup.Bootstrap.Install.log "));
            Assert.Contains("APP_POOL_PASSWORD=\"********\"", bootstrapLog);
            Assert.DoesNotContain("secret", bootstrapLog);
        }

        [Fact]
        public void Install_without_a_folder_leaves_it_to_the_msi_and_starts_the_site_again()
        {
            var (media, log, environment) = Setup();

            using (var run = new ProgramRun(BootstrapExe, "install -q dm.example.com -p 8443 -u svc -m CORP -w secret", media, environment))
            {
                run.WaitForExit();
                Assert.Contains("Install finished. Exit code:0", run.Output);
            }
            Assert.Equal("appcmd start site /site.name:Selrifen DataMover Api/ -> 0", File.ReadAllLines(log)[3]);
        }

        [Fact]
        public void Install_without_the_host_is_refused_by_the_parser_and_runs_nothing()
        {
            var (media, log, environment) = Setup();

            using (var run = new ProgramRun(BootstrapExe, "install -p 8443 -u svc", media, environment))
            {
                run.WaitForExit();
                Assert.Contains("FQDN is not provided", run.Output);
                Assert.DoesNotContain("Install finished", run.Output);
            }
            Assert.False(File.Exists(log));
        }
    }
}
