/*
 * Holds the retry count and delay for PowerShell phases and decides whether a failed bootstrap
 * phase may be retried. The phase name is read from the exception message. Retries are allowed
 * only for timeouts or certain process and connect failures, within the attempt limit. The
 * constructor replaces negative arguments with the defaults.
 */
using System;
using System.Text.RegularExpressions;

namespace Veeam.PowerShell
{
	public sealed class PowerShellExecutionPolicy
	{
		public const int DefaultRetryCount = 3;
		public const int DefaultRetryDelaySeconds = 15;

		/// <summary>
		/// Captures the first single-quoted name after "phase". IgnoreCase lets "Phase" match as
		/// well.
		/// </summary>
		private static readonly Regex PhaseNamePattern = new Regex(
			"phase '([^']+)'",
			RegexOptions.IgnoreCase | RegexOptions.Compiled);

		public PowerShellExecutionPolicy(int retryCount = DefaultRetryCount, int retryDelaySeconds = DefaultRetryDelaySeconds)
		{
			// For example, -1 becomes 3. Zero is kept, and ShouldRetryBootstrapPhase then refuses
			// any attemptNumber of zero or more.
			int normalizedRetryCount = retryCount >= 0 ? retryCount : DefaultRetryCount;
			int normalizedRetryDelaySeconds = retryDelaySeconds >= 0 ? retryDelaySeconds : DefaultRetryDelaySeconds;

			RetryCount = normalizedRetryCount;
			// 15 seconds gives 15000 ms. checked makes a value above 2147483 seconds throw
			// OverflowException instead of wrapping.
			RetryDelayMs = checked(normalizedRetryDelaySeconds * 1000);
		}

		internal int RetryCount { get; }

		internal int RetryDelayMs { get; }

		/// <summary>
		/// phaseName is set even when the method returns false, so callers can log it. Example:
		/// with RetryCount 3, attempt 1 and an InvalidOperationException whose message contains
		/// "process exited during phase 'import.modules'", the phase starts with "import" and the
		/// method returns true. At attempt 3 it returns false.
		/// </summary>
		internal bool ShouldRetryBootstrapPhase(Exception exception, int attemptNumber, out string phaseName)
		{
			phaseName = TryGetPhaseName(exception);
			if (attemptNumber >= RetryCount || string.IsNullOrWhiteSpace(phaseName))
			{
				return false;
			}

			if (!IsBootstrapPhase(phaseName))
			{
				return false;
			}

			if (exception is TimeoutException)
			{
				return true;
			}

			if (exception is InvalidOperationException)
			{
				string message = exception.Message ?? string.Empty;
				if (message.IndexOf("process exited during phase", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return true;
				}

				// This generic phase-failure text leads to a retry only for an exact connect phase
				// name, not for prefixed names such as "connect.extra".
				if (IsConnectPhase(phaseName) && message.IndexOf("Veeam PS phase", StringComparison.OrdinalIgnoreCase) >= 0)
				{
					return true;
				}
			}

			return false;
		}

		private static string TryGetPhaseName(Exception exception)
		{
			if (exception == null || string.IsNullOrWhiteSpace(exception.Message))
			{
				return null;
			}

			Match match = PhaseNamePattern.Match(exception.Message);
			return match.Success ? match.Groups[1].Value : null;
		}

		/// <summary>
		/// A prefix match, so names such as "initialize" or "connect.retry" count as bootstrap
		/// phases too.
		/// </summary>
		private static bool IsBootstrapPhase(string phaseName)
		{
			return phaseName.StartsWith("init", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("import", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("connect", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("policy.init", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("policy.import", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("policy.connect", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("media.init", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("media.import", StringComparison.OrdinalIgnoreCase)
				|| phaseName.StartsWith("media.connect", StringComparison.OrdinalIgnoreCase);
		}

		private static bool IsConnectPhase(string phaseName)
		{
			return string.Equals(phaseName, "connect", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(phaseName, "policy.connect", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(phaseName, "media.connect", StringComparison.OrdinalIgnoreCase);
		}
	}
}
