/*
 * Runs a named script phase through the capture gateway, which decides whether _send runs live or
 * a stored result is replayed. The elapsed time is logged either way, so replayed phases log close
 * to zero. AppendOutput copies the returned lines into a builder one per line and ignores a null
 * array.
 */
using System;
using System.Diagnostics;
using System.Text;
using Selrifen.ManagedAPI;

namespace Veeam.PowerShell
{
	internal sealed class PowerShellExecutionService
	{
		private readonly Func<string, string, bool, string[]> _send;
		private readonly PowerShellCaptureGateway _captureGateway;

		internal PowerShellExecutionService(
			Func<string, string, bool, string[]> send,
			PowerShellCaptureGateway captureGateway)
		{
			// Null dependencies are rejected at construction, so Send never has to check them.
			_send = send ?? throw new ArgumentNullException(nameof(send));
			_captureGateway = captureGateway ?? throw new ArgumentNullException(nameof(captureGateway));
		}

		internal string[] Send(string phase, string script, bool throwOnError = true)
		{
			Stopwatch phaseSw = Stopwatch.StartNew();
			string[] lines = _captureGateway.ExecutePhase(phase, () => _send(phase, script, throwOnError));
			phaseSw.Stop();
			Logger.LogDomInfo("Veeam PS: phase '{0}' done - {1:F0} s ({2:F1} min)", phase, phaseSw.Elapsed.TotalSeconds, phaseSw.Elapsed.TotalMinutes);
			return lines;
		}

		internal void AppendOutput(StringBuilder sb, string[] lines)
		{
			if (lines == null)
			{
				return;
			}

			foreach (string line in lines)
			{
				sb.AppendLine(line);
			}
		}
	}
}
