/*
 * Runs a PowerShell script in a separate process. The script is written to a uniquely named
 * temporary .ps1 file, which the given executable runs with -NoProfile -NonInteractive -File.
 * Standard output and error are read while the process runs. A nonzero exit code throws
 * InvalidOperationException with the extracted error text and a hint. Otherwise stdout is returned
 * and any stderr is logged as a warning. The temporary file is deleted in every case.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
	internal static class PowerShellProcessRunner
	{
		/// <summary>
		/// Goes two directory levels up. For example, "a/b/c/mod.psd1" gives "a/b". A null result
		/// or any exception yields an empty string.
		/// </summary>
		internal static string DerivConsolePath(string modulePath)
		{
			try
			{
				return Path.GetDirectoryName(Path.GetDirectoryName(modulePath)) ?? string.Empty;
			}
			catch
			{
				return string.Empty;
			}
		}

		internal static string ExecuteScript(
			string pwshPath,
			string scriptContent,
			IDictionary<string, string> envVars)
		{
			string tempScript = Path.Combine(Path.GetTempPath(), "veeam_ps_" + Guid.NewGuid().ToString("N") + ".ps1");
			try
			{
				// UTF-8 without a byte order mark.
				File.WriteAllText(tempScript, scriptContent, new UTF8Encoding(false));

				var psi = new ProcessStartInfo
				{
					FileName = pwshPath,
					Arguments = "-NoProfile -NonInteractive -File \"" + tempScript + "\"",
					RedirectStandardOutput = true,
					RedirectStandardError = true,
					UseShellExecute = false
				};
				if (envVars != null)
				{
					foreach (KeyValuePair<string, string> kv in envVars)
					{
						// The indexer adds the variable or overwrites an inherited one of the same
						// name.
						psi.EnvironmentVariables[kv.Key] = kv.Value;
					}
				}

				using (var process = Process.Start(psi))
				{
					if (process == null)
					{
						throw new InvalidOperationException("Veeam PS: failed to start PowerShell process '" + psi.FileName + "'.");
					}

					// Both pipes are drained while waiting for exit, so the child cannot block on
					// a full output buffer before it exits.
					Task<string> outTask = process.StandardOutput.ReadToEndAsync();
					Task<string> errTask = process.StandardError.ReadToEndAsync();
					Task waitTask = Task.Run(() => process.WaitForExit());

					Task.WhenAll(waitTask, outTask, errTask).GetAwaiter().GetResult();

					string stdout = outTask.Result;
					string stderr = errTask.Result;

					if (process.ExitCode != 0)
					{
						// Lines starting with DIAG| are logged before the throw, so timing printed
						// before a failure is kept.
						string[] preLines = stdout.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
						foreach (string pl in preLines)
						{
							string trimmed = pl.Trim();
							if (trimmed.StartsWith("DIAG|", StringComparison.OrdinalIgnoreCase))
							{
								Logger.LogDomInfo("Veeam PS timing (pre-failure): {0}", trimmed);
							}
						}

						string psError = PowerShellErrorFormatter.ExtractPsErrorMessage(stderr);
						string hint;
						// The first matching substring picks the hint, and the credentials hint
						// covers every other error.
						if (psError.IndexOf("out of date", StringComparison.OrdinalIgnoreCase) >= 0)
							hint = " - verify that the Veeam client and server are on the same version.";
						else if (psError.IndexOf("Identity service", StringComparison.OrdinalIgnoreCase) >= 0)
							hint = " - the Veeam Identity service may not be running on the backup server.";
						else
							hint = " - verify your server address and credentials.";

						throw new InvalidOperationException(psError + hint);
					}

					if (!string.IsNullOrWhiteSpace(stderr))
					{
						Logger.LogDomWarn("Veeam PS: stderr: {0}", PowerShellErrorFormatter.StripAnsi(stderr).Trim());
					}

					return stdout;
				}
			}
			finally
			{
				// Deletion errors are swallowed so they cannot replace the script's result or its
				// exception.
				try { if (File.Exists(tempScript)) File.Delete(tempScript); } catch { }
			}
		}
	}
}
