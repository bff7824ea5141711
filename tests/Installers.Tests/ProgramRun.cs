using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Installers.Tests
{
    /// <summary>A program of the product started under Mono from its own output folder, its output collected.</summary>
    internal sealed class ProgramRun : IDisposable
    {
        private readonly Process _process;
        private readonly StringBuilder _output = new StringBuilder();

        /// <summary>The checkout's root (the test runs from tests/Installers.Tests/bin/&lt;configuration&gt;).</summary>
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));

        public static string Configuration => new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')).Name;

        public ProgramRun(string exe, string arguments, string workingDirectory = null, IDictionary<string, string> environment = null)
        {
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workingDirectory ?? Path.GetDirectoryName(exe),
            };
            if (environment != null)
                foreach (var pair in environment) start.EnvironmentVariables[pair.Key] = pair.Value;
            _process = new Process { StartInfo = start };
            _process.OutputDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.ErrorDataReceived += (s, e) => { lock (_output) _output.AppendLine(e.Data); };
            _process.Start();
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        public string Output { get { lock (_output) return _output.ToString(); } }

        /// <summary>Waits until the condition holds, up to the time given; returns whether it held.</summary>
        public static bool WaitFor(Func<bool> condition, int seconds = 60)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Thread.Sleep(250);
            }
            return true;
        }

        public int WaitForExit()
        {
            if (!_process.WaitForExit(120000)) throw new TimeoutException(Output);
            _process.WaitForExit();
            return _process.ExitCode;
        }

        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
            _process.Dispose();
        }
    }
}
