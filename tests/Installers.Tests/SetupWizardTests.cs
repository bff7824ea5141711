using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using InstallerBootStrapper;
using InstallerBootStrapper.Helpers;
using Microsoft.Win32;
using Xunit;

namespace Installers.Tests
{
    /// <summary>
    /// The setup's two stages under Xvfb (build-and-test.sh runs the tests in xvfb-run): the font step (117) installs
    /// the Barlow fonts and hands on to the setup wizard (090), whose prerequisite check reports what is missing.
    /// </summary>
    public class SetupWizardTests
    {
        private static string Output(string part) => Path.Combine(ProgramRun.Root, part, "bin", ProgramRun.Configuration);

        /// <summary>A process's command line, read from /proc ("" once it has gone).</summary>
        private static string CommandLine(int pid)
        {
            try { return File.ReadAllText($"/proc/{pid}/cmdline").Replace('\0', ' '); }
            catch (Exception) { return ""; }
        }

        private static string WorkingDirectory(int pid)
        {
            try { return Mono.Unix.UnixPath.ReadLink($"/proc/{pid}/cwd"); }
            catch (Exception) { return ""; }
        }

        /// <summary>The process running the program named in the folder given (Mono starts it by its relative name).</summary>
        private static int FindProcess(string program, string workingDirectory) =>
            Directory.GetDirectories("/proc").Select(d => int.TryParse(Path.GetFileName(d), out var pid) ? pid : 0)
                .FirstOrDefault(pid => pid > 0 && CommandLine(pid).Contains(program) && WorkingDirectory(pid) == workingDirectory);

        [Fact]
        public void Font_step_installs_the_fonts_then_starts_the_wizard_and_ends_with_it()
        {
            string work = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N"));
            string media = Path.Combine(work, "media");
            string home = Path.Combine(work, "home");
            // The setup media: the wizard's files, and the font files (any TrueType font on this machine stands in).
            Directory.CreateDirectory(Path.Combine(media, "Resources/Fonts"));
            foreach (var file in Directory.GetFiles(Output("090_InstallerBootStrapper")))
                File.Copy(file, Path.Combine(media, Path.GetFileName(file)));
            string ttf = Directory.GetFiles("/usr/share/fonts", "*.ttf", SearchOption.AllDirectories).First();
            File.Copy(ttf, Path.Combine(media, "Resources/Fonts/Barlow-Regular.ttf"));
            File.Copy(ttf, Path.Combine(media, "Resources/Fonts/Barlow-Medium.ttf"));
            Directory.CreateDirectory(Path.Combine(home, ".fonts")); // the user's fonts folder
            const string fontsKey = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts";
            using (var key = Registry.LocalMachine.CreateSubKey(fontsKey))
            {
                key.DeleteValue("Barlow Regular (TrueType)", false);
                key.DeleteValue("Barlow Medium (TrueType)", false);
            }
            var environment = new Dictionary<string, string>
            {
                ["HOME"] = home, ["TEMP"] = work, ["LANG"] = "en_US.UTF-8", ["MONO_IOMAP"] = "all",
            };

            using (var run = new ProgramRun(Path.Combine(Output("117_InstallerAddBarlowFont"), "InstallerAddBarlowFont.exe"), "", media, environment))
            {
                int wizardPid = 0;
                Assert.True(ProgramRun.WaitFor(() => (wizardPid = FindProcess("InstallerBootStrapper.exe", media)) != 0), run.Output);
                // The wizard stays up (its window open) and the font step waits for it.
                System.Threading.Thread.Sleep(3000);
                Assert.Contains("InstallerBootStrapper.exe", CommandLine(wizardPid));
                Assert.NotEqual(0, FindProcess("InstallerAddBarlowFont.exe", media));
                System.Diagnostics.Process.GetProcessById(wizardPid).Kill();
                run.WaitForExit();
            }
            Assert.True(File.Exists(Path.Combine(home, ".fonts/Barlow-Regular.ttf")));
            Assert.True(File.Exists(Path.Combine(home, ".fonts/Barlow-Medium.ttf")));
            using (var key = Registry.LocalMachine.OpenSubKey(fontsKey))
            {
                Assert.Equal("Barlow-Regular.ttf", key.GetValue("Barlow Regular (TrueType)"));
                Assert.Equal("Barlow-Medium.ttf", key.GetValue("Barlow Medium (TrueType)"));
            }
        }

        [Fact]
        public void Prerequisite_check_reports_a_missing_prerequisite_and_stops_when_the_user_cancels()
        {
            string work = Path.Combine(Path.GetTempPath(), "setup-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(work);
            Environment.SetEnvironmentVariable("TEMP", work);
            string warning = null;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<WarningForm>().FirstOrDefault(f => f.Visible);
                if (form == null) return;
                warning = form.Controls.Find("warningMessageLabel", true)[0].Text;
                ((Button)form.Controls.Find("cancelButton", true)[0]).PerformClick();
            };
            timer.Start();
            bool passed = new ApplicationServerPrerequisites().CheckAndInstall();
            timer.Stop();

            Assert.False(passed);
            Assert.Equal(".NET Framework 4.8 was/were not detected. Proceed anyway?", warning);
            string log = File.ReadAllText(Path.Combine(work, "SelrifenInstallerBootStrapper.log"));
            Assert.Contains("Checking for Application Server prerequisites", log);
            Assert.Contains("Prerequisite .NET Framework 4.8 check failed", log);
            Assert.Contains("User rejected the warning (Cancel Button)", log);
        }
    }
}
