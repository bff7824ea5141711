using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tools.Tests
{
    // 148 FennoVio with the msiexec.exe and sc.exe stand-ins (stubs/WindowsCommands) first on PATH and its
    // settings in Mono's file-store registry; the install location holds its log folder, as an installed one does.
    public class FennoVioTests
    {
        private static (int, string) RunFennoVio(string folder)
        {
            string registry = Path.Combine(folder, "registry"), location = Path.Combine(folder, "install");
            ToolRunner.WriteRegistryKey(registry, @"SOFTWARE\DalneNo\InstallerService\Install",
                ("Location", location), ("ServiceAccount", "svc-installer"), ("Password", "AES-V2secret"));
            ToolRunner.WriteRegistryKey(registry, @"SOFTWARE\DalneNo\InstallerService\Options",
                ("CentralDCSUrl", "http://127.0.0.1:7127"), ("PollDBIntervalSeconds", "5"));
            Directory.CreateDirectory(Path.Combine(location, "log"));
            return ToolRunner.Run("148_FennoVio", "FennoVio.exe", "", 120000,
                ("MONO_REGISTRY_PATH", registry), ("SC_STANDIN_DIR", Path.Combine(folder, "services")),
                ("WINDOWS_STANDIN_LOG", Path.Combine(folder, "windows-standins.log")),
                ("PATH", Path.Combine(ToolRunner.RepoRoot, "stubs", "WindowsCommands") + ":" + Environment.GetEnvironmentVariable("PATH")));
        }

        [Fact]
        public void Installs_the_newest_package_then_sets_the_service_automatic_and_starts_it()
        {
            string folder = ToolRunner.NewTempFolder();
            string package = Path.Combine(folder, "install", "package", "2.1", "InstallerServiceSetup.msi");
            Directory.CreateDirectory(Path.GetDirectoryName(package));
            File.WriteAllText(package, "msi");

            var (code, output) = RunFennoVio(folder);

            Assert.True(code == 0, output);
            Assert.Contains("Installer Service upgrade completed with exit code 0", output);
            Assert.DoesNotContain("AES-V2secret", output);
            string log = File.ReadAllText(Directory.GetFiles(Path.Combine(folder, "install", "log"), "InstallerServiceUpgrade.*.log").Single());
            Assert.Contains("Property: INSTALLER_SERVICE_POLL_DB_INTERVAL_SECONDS=5000", log);
            Assert.Contains("msiexec /i " + package + " /passive", File.ReadAllText(Path.Combine(folder, "windows-standins.log")));
            Assert.Equal(new[] { "start=auto", "state=RUNNING" },
                File.ReadAllLines(Path.Combine(folder, "services", "SelrifenInstallerService.state")));
        }

        [Fact]
        public void Without_a_packages_folder_runs_no_installer()
        {
            string folder = ToolRunner.NewTempFolder();
            var (code, output) = RunFennoVio(folder);
            Assert.Equal(0, code);
            Assert.Contains("Could not find Installer Service packages folder: " + Path.Combine(folder, "install", "package"), output);
            Assert.False(File.Exists(Path.Combine(folder, "windows-standins.log")));
            Assert.False(Directory.Exists(Path.Combine(folder, "services")));
        }
    }
}
