using System;
using System.Diagnostics;
using System.IO;

namespace Tools.Tests
{
    // Starts a tool's exe under mono from its own bin folder (as README does) and collects its output.
    internal static class ToolRunner
    {
        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Selrifen.sln"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string Configuration =>
            new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\')).Name;

        public static string ToolFolder(string part) => Path.Combine(RepoRoot, part, "bin", Configuration);

        public static (int ExitCode, string Output) Run(string part, string exe, string arguments, int timeoutMs = 120000)
        {
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                WorkingDirectory = ToolFolder(part),
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Close();
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe + " did not end"); }
                return (p.ExitCode, output + err.Result);
            }
        }
    }
}
