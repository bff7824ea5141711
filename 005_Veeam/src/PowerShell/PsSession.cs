using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
    /// <summary>
    /// Manages one long-running pwsh subprocess that keeps any Connect-VBRServer
    /// session alive across multiple commands.
    ///
    /// Stdin: Commands are written to pwsh's stdin, which pwsh reads because it is
    ///        started with "-Command -".
    /// Stdout: Each command ends with the session sentinel on its own stdout line;
    ///         we read lines until we see it, capturing output for that phase.
    /// Stderr: Drained on a background thread and included in error messages.
    /// </summary>
    internal sealed class PsSession : IDisposable
    {
        /// <summary>
        /// Embedded at the start of "progress" stdout lines emitted by PS helpers.
        /// </summary>
        const string ProgressPrefix = "MIPROG|";

        static readonly Regex AnsiPattern = new Regex(@"\x1B\[[\d;]*[a-zA-Z]", RegexOptions.Compiled);
        readonly Process _process;
        readonly StreamWriter _stdin;
        readonly BlockingCollection<string> _stdoutQueue;
        readonly StringBuilder _stderrBuf;
        readonly string _sentinel;
        bool _disposed;

        /// <param name="pwshPath">Full path to pwsh.exe (PS 7+). Must not be null/empty.</param>
        /// <param name="envVars">Environment variables to inject into the pwsh process.</param>
        internal PsSession(string pwshPath, IDictionary<string, string> envVars)
        {
            // A fresh GUID per session makes the end marker effectively impossible to collide with
            // real script output, so a phase ends only on this exact line.
            _sentinel = "__VEEAM_" + Guid.NewGuid().ToString("N") + "__";
            // Bounded so a phase that floods stdout makes the reader thread block on Add until
            // Send drains lines, instead of growing memory without limit.
            _stdoutQueue = new BlockingCollection<string>(boundedCapacity: 4096);
            _stderrBuf = new StringBuilder();

            var psi = new ProcessStartInfo
            {
                FileName = pwshPath,
                // -Command with no further argument makes pwsh read commands from
                // its own stdin, so our StreamWriter writes go directly to pwsh.
                Arguments = "-NoProfile -NonInteractive -Command -",
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };

            if (envVars != null)
                foreach (var kv in envVars)
                    psi.EnvironmentVariables[kv.Key] = kv.Value;

            _process = Process.Start(psi);
            if (_process == null)
                throw new InvalidOperationException(
                    $"Veeam PS: failed to start PowerShell process '{psi.FileName}'.");

            _stdin = _process.StandardInput;

            // Drain stdout to queue on a background thread so reads from the
            // main thread block efficiently via BlockingCollection.
            var stdoutStream = _process.StandardOutput;
            Task.Run(() =>
            {
                try
                {
                    string line;
                    while ((line = stdoutStream.ReadLine()) != null)
                        _stdoutQueue.Add(line);
                }
                finally
                {
                    // Marks the queue complete on EOF or a read failure, which lets Send stop
                    // waiting once no more lines can arrive.
                    _stdoutQueue.CompleteAdding();
                }
            });

            // Accumulate stderr for richer error messages.
            _process.ErrorDataReceived += (_, e) =>
            {
                if (e.Data != null)
                    lock (_stderrBuf) _stderrBuf.AppendLine(e.Data);
            };
            _process.BeginErrorReadLine();
        }

        // ── Public API ────────────────────────────────────────────────────────

        /// <summary>
        /// Sends a PowerShell command to the long-lived pwsh process and returns the stdout
        /// it produced (sentinel-bounded). Throws on PHASE_ERR or when the process exits.
        /// Base64 encoding prevents JSON or special characters from breaking the shell nesting.
        /// </summary>
        internal string[] Send(string phaseName, string command, bool throwOnError = true)
        {
            // PowerShell decodes the payload with Unicode (UTF-16LE), so the bytes must be encoded
            // with the same encoding here.
            var encoded  = Convert.ToBase64String(Encoding.Unicode.GetBytes(command));
            // Doubles single quotes because the phase name is placed inside a single-quoted
            // PowerShell string literal in the catch block.
            var safePhase = phaseName.Replace("'", "''");

            // The ; separator runs [Console]::Out.Flush() inside the PS process
            // so the streaming queue is handed over before the main thread reads.
            var psLine =
                "try { Invoke-Expression ([Text.Encoding]::Unicode.GetString(" +
                $"[Convert]::FromBase64String('{encoded}'))) }}" +
                " catch { [Console]::Out.WriteLine('PHASE_ERR|" + safePhase + "|' + $_.Exception.Message); [Console]::Out.Flush() };" +
                $" [Console]::Out.WriteLine('{_sentinel}'); [Console]::Out.Flush()";

            _stdin.WriteLine(psLine);
            _stdin.Flush();

            var lines = new List<string>();
            string line;

            while (true)
            {
                // Polls with a 250 ms timeout rather than blocking forever so a pwsh exit without
                // a sentinel is noticed; a blocking Take would hang when the process dies
                // mid-phase.
                if (_stdoutQueue.TryTake(out line, 250))
                {
                    if (line == _sentinel)
                        return FinishPhase(phaseName, lines, throwOnError);

                    // Progress lines are both logged and kept in the returned output; callers must
                    // skip lines with the progress prefix themselves.
                    TryLogProgressLine(phaseName, line);
                    lines.Add(line);
                    continue;
                }

                // No queued lines at the moment. If the process is gone, drain any
                // final queued output below; otherwise keep waiting.
                if (_process.HasExited)
                    break;

                if (_stdoutQueue.IsCompleted)
                    break;
            }

            // Drain any remaining buffered output (sentinel may have arrived just now).
            while (_stdoutQueue.TryTake(out line, 0))
            {
                if (line == _sentinel)
                    return FinishPhase(phaseName, lines, throwOnError);

                TryLogProgressLine(phaseName, line);
                lines.Add(line);
            }

            // Reaching here means the stream ended without the sentinel, so the phase never
            // finished.
            var err = DrainStderr();
            throw new InvalidOperationException(
                $"Veeam PS process exited during phase '{phaseName}'." +
                (string.IsNullOrEmpty(err) ? "" : " " +
                    ExtractPsErrorMessage(err)));
        }

        static string[] FinishPhase(string phaseName, List<string> lines, bool throwOnError)
        {
            // Only the first PHASE_ERR line counts; the catch block writes at most one per phase.
            var phaseErr = lines.FirstOrDefault(l => l.StartsWith("PHASE_ERR|", StringComparison.Ordinal));
            if (phaseErr != null)
            {
                // Limits the split to 3 parts so a message containing '|' stays whole;
                // "PHASE_ERR|load|a|b" gives parts[2] = "a|b".
                var parts = phaseErr.Split(new[] { '|' }, 3);
                var errMsg = parts.Length >= 3 ? parts[2] : phaseErr;

                if (throwOnError)
                    throw new InvalidOperationException(BuildPhaseError(phaseName, errMsg));

                Logger.LogDomWarn("Veeam PS phase '{0}' non-fatal: {1}", phaseName, errMsg);
                // In non-fatal mode the marker line is dropped so callers parsing the output see
                // only the script's own lines.
                lines.RemoveAll(l => l.StartsWith("PHASE_ERR|", StringComparison.Ordinal));
            }
            return lines.ToArray();
        }

        static void TryLogProgressLine(string phaseName, string line)
        {
            if (string.IsNullOrWhiteSpace(line)) return;
            if (!line.StartsWith(ProgressPrefix, StringComparison.Ordinal)) return;
            // Limits the split to 8 parts so the last field keeps any further '|' characters, e.g.
            // an error message; 7 parts is enough when that field is absent.
            var parts5 = line.Split(new[] { '|' }, 8);
            if (parts5.Length < 7)
            {
                Logger.LogDomInfo("Veeam PS progress: phase '{0}' raw='{1}'", phaseName, line);
                return;
            }

            var kind  = parts5[1];
            var stage = parts5[2];

            var idx  = parts5[3];
            var cnt  = parts5[4];
            var id   = parts5[5];
            var nm   = parts5[6];
            var bc   = parts5.Length >= 8 ? parts5[7] : string.Empty;

            // Kinds and stages that are not recognised fall through to the raw log line at the
            // end.
            if (string.Equals(kind, "restore_points", StringComparison.OrdinalIgnoreCase))
            {
                switch (stage)
                {
                    case "backup_start":
                        Logger.LogDomInfo("Veeam PS progress: phase '{0}' backup {1}/{2} start. Id={3}, Name={4}.",
                            phaseName, idx, cnt, id, nm);
                        return;

                    case "backup_done":
                        Logger.LogDomInfo("Veeam PS progress: phase '{0}' backup {1}/{2} done. Id={3}, Name={4}, RestorePoints={5}.",
                            phaseName, idx, cnt, id, nm, bc);
                        return;

                    case "backup_fail":
                        Logger.LogDomInfo("Veeam PS progress: phase '{0}' backup {1}/{2} failed. Id={3}, Name={4}, Error={5}.",
                            phaseName, idx, cnt, id, nm, bc);
                        return;
                }
            }

            if (string.Equals(kind, "init_helpers", StringComparison.OrdinalIgnoreCase))
            {
                switch (stage)
                {
                    case "chunk_start":
                        // For helper chunks the id field holds the chunk name and the last field
                        // holds the detail.
                        Logger.LogDomInfo("Veeam PS progress: phase '{0}' helper chunk {1}/{2} start. Name={3}.",
                            phaseName, idx, cnt, id);
                        return;

                    case "chunk_done":
                        Logger.LogDomInfo("Veeam PS progress: phase '{0}' helper chunk {1}/{2} done. Name={3}, Detail={4}.",
                            phaseName, idx, cnt, id, bc);
                        return;
                }
            }

            Logger.LogDomInfo("Veeam PS progress: phase '{0}' raw='{1}'", phaseName, line);
        }

        static string BuildPhaseError(string phaseName, string msg)
        {
            string hint = string.Empty;
            if (msg.IndexOf("out of date", StringComparison.OrdinalIgnoreCase) >= 0)
                hint = " - verify that the Veeam client and server are on the same version.";
            else if (msg.IndexOf("Identity service", StringComparison.OrdinalIgnoreCase) >= 0)
                hint = " - the Veeam Identity service may not be running.";

            return $"Veeam PS phase '{phaseName}': {msg}{hint}";
        }

        /// <summary>
        /// Colour escape codes are removed so they do not reach log messages.
        /// </summary>
        static string StripAnsi(string s)
            => string.IsNullOrEmpty(s) ? s : AnsiPattern.Replace(s, string.Empty);

        static string ExtractPsErrorMessage(string stderr)
        {
            if (string.IsNullOrWhiteSpace(stderr))
                return "Unknown PowerShell error";

            var cleaned = StripAnsi(stderr);
            // Takes the last non-empty line that starts with "| ", skipping lines made only of '~'
            // characters.
            var pipeLine = cleaned
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(l => l.Trim())
                .Where(l => l.StartsWith("| "))
                .Select(l => l.Substring(2).Trim())
                .Where(l => !string.IsNullOrWhiteSpace(l) && !l.All(c => c == '~'))
                .LastOrDefault();

            // Falls back to the last non-blank stderr line when no "| " line exists.
            if (string.IsNullOrWhiteSpace(pipeLine))
                pipeLine = cleaned
                    .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .LastOrDefault(l => !string.IsNullOrWhiteSpace(l)) ?? "Unknown PowerShell error";

            // Removes a leading "Veeam PS error: " unless nothing would be left after it.
            if (pipeLine.StartsWith("Veeam PS error: ", StringComparison.OrdinalIgnoreCase))
            {
                var inner = pipeLine.Substring("Veeam PS error: ".Length);
                if (!string.IsNullOrWhiteSpace(inner))
                    pipeLine = inner;
            }
            return pipeLine;
        }

        string DrainStderr()
        {
            // Locked because ErrorDataReceived appends to the buffer from another thread; clearing
            // it keeps stderr from one failure out of the next message.
            lock (_stderrBuf)
            {
                var result = _stderrBuf.ToString();
                _stderrBuf.Clear();
                return result.Trim();
            }
        }

        // ── IDisposable ───────────────────────────────────────────────────────

        public void Dispose()
        {
            // Makes repeated Dispose calls do nothing.
            if (_disposed) return;
            _disposed = true;

            try
            {
                // Disconnect errors are caught inside PowerShell so that "exit 0" still runs and
                // the process ends on its own.
                var disconnectEncoded = Convert.ToBase64String(
                    Encoding.Unicode.GetBytes("try { Disconnect-VBRServer } catch {}"));
                _stdin.WriteLine(
                    "Invoke-Expression ([Text.Encoding]::Unicode.GetString(" +
                    $"[Convert]::FromBase64String('{disconnectEncoded}'))); exit 0");
                _stdin.Flush();
            }
            catch { /* process may already be gone */ }

            // Allows up to 10 seconds for the disconnect and exit, then kills pwsh so Dispose
            // cannot hang.
            try { _process.WaitForExit(10_000); } catch { }
            try { if (!_process.HasExited) _process.Kill(); } catch { }

            _process.Dispose();
        }
    }
}
