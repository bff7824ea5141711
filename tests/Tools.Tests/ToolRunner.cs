using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Tools.Tests
{
    // Starts a tool's exe under mono from its own bin folder (as README does) and collects its output.
    internal static class ToolRunner
    {
        // The test assembly's folder (tests/Tools.Tests/bin/<Configuration>): the tests run in the runner's AppDomain
        // (xunit.runner.json), whose base folder is the runner's.
        public static string TestFolder => Path.GetDirectoryName(typeof(ToolRunner).Assembly.Location);

        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(TestFolder);
                while (dir != null && !File.Exists(Path.Combine(dir.FullName, "Selrifen.sln"))) dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string Configuration =>
            new DirectoryInfo(TestFolder).Name;

        public static string ToolFolder(string part) => Path.Combine(RepoRoot, part, "bin", Configuration);

        // The central database as the tools' configs name it (the SQL Server stand-in), with the plain password;
        // APPSERVER_TEST_SQL names another "host,port;database", as for AppServer.Tests (the application-server tools
        // follow it through the registry; 101, which reads its .exe.config's SelrifenDB, does not).
        public static readonly string DataSource = (Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen").Split(';')[0];
        public static readonly string DatabaseName = (Environment.GetEnvironmentVariable("APPSERVER_TEST_SQL") ?? "127.0.0.1,1433;Selrifen").Split(';')[1];
        public static readonly string Database = "Data Source=" + DataSource + ";Initial Catalog=" + DatabaseName + ";User ID=sa;Password=Selrifen-1;Encrypt=False";

        public static string NewTempFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tools-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // Writes a key of Mono's file-store registry under root (MONO_REGISTRY_PATH): values.xml in the key's
        // folder, the key path in lower case.
        public static void WriteRegistryKey(string root, string hklmPath, params (string Name, string Value)[] values)
        {
            string dir = Path.Combine(new[] { root, "LocalMachine" }.Concat(hklmPath.ToLowerInvariant().Split('\\')).ToArray());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "values.xml"), new System.Xml.Linq.XElement("values",
                values.Select(v => new System.Xml.Linq.XElement("value", new System.Xml.Linq.XAttribute("name", v.Name),
                    new System.Xml.Linq.XAttribute("type", "string"), v.Value))).ToString());
        }

        public static (int ExitCode, string Output) Run(string part, string exe, string arguments, int timeoutMs = 120000,
            params (string Name, string Value)[] environment) => RunIn(ToolFolder(part), exe, arguments, timeoutMs, environment);

        // The same from another folder (a copy of a tool's bin folder with its own .exe.config).
        public static (int ExitCode, string Output) RunIn(string folder, string exe, string arguments, int timeoutMs = 120000,
            params (string Name, string Value)[] environment)
        {
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                RedirectStandardInput = true,
            };
            psi.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var (name, value) in environment) psi.EnvironmentVariables[name] = value;
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Close();
                // Both streams are read aside, so that a tool that does not end meets the timeout.
                var err = p.StandardError.ReadToEndAsync();
                var output = p.StandardOutput.ReadToEndAsync();
                if (!p.WaitForExit(timeoutMs)) { p.Kill(); throw new TimeoutException(exe + " did not end"); }
                return (p.ExitCode, output.Result + err.Result);
            }
        }
    }
}
