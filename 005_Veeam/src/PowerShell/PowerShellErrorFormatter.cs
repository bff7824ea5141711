/*
 * Reduces PowerShell stderr to one short error message. ANSI escape codes are removed first. The
 * last non-blank line marked with a leading "| " is preferred over the last non-blank line
 * overall, and a leading "Veeam PS error: " is dropped, ignoring case.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Veeam.PowerShell
{
    internal static class PowerShellErrorFormatter
    {
        /// <summary>
        /// Matches CSI sequences such as ESC[31m: digits and semicolons, then one letter.
        /// </summary>
        private static readonly Regex AnsiPattern = new Regex(@"\x1B\[[\d;]*[a-zA-Z]", RegexOptions.Compiled);

        internal static string StripAnsi(string s)
        {
            return string.IsNullOrEmpty(s) ? s : AnsiPattern.Replace(s, string.Empty);
        }

        internal static string ExtractPsErrorMessage(string stderr)
        {
            if (string.IsNullOrWhiteSpace(stderr))
                return "Unknown PowerShell error";

            // Errors written with Write-Error may carry ANSI color codes,
            // which would confuse the parsing below, so they are stripped first.
            stderr = StripAnsi(stderr);

            // Example: "| Job not found" followed by "| ~~~~~" gives "Job not found", because
            // lines made only of tildes are skipped.
            var highlightedLine = stderr
                .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim())
                .Where(line => line.StartsWith("| "))
                .Select(line => line.Substring(2).Trim())
                .Where(line => !string.IsNullOrWhiteSpace(line) && !line.All(c => c == '~'))
                .LastOrDefault();

            var message = highlightedLine
                ?? stderr
                    .Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                    .LastOrDefault(line => !string.IsNullOrWhiteSpace(line))
                ?? "Unknown PowerShell error";

            const string veeamPsErrorPrefix = "Veeam PS error: ";
            if (message.StartsWith(veeamPsErrorPrefix, StringComparison.OrdinalIgnoreCase))
                message = message.Substring(veeamPsErrorPrefix.Length).Trim();

            // Input of exactly "Veeam PS error: " still ends in the generic text.
            return string.IsNullOrWhiteSpace(message)
                ? "Unknown PowerShell error"
                : message;
        }
    }
}
