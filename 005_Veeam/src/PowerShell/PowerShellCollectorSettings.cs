/*
 * Turns raw retry settings into a PowerShellExecutionPolicy, using 3 retries and a 15-second delay
 * when a value is blank, non-numeric or negative.
 */
namespace Veeam.PowerShell
{
    internal static class PowerShellCollectorSettings
    {
        internal static PowerShellExecutionPolicy CreateExecutionPolicy(string retryCount, string retryDelaySeconds)
        {
            int parsedRetryCount = ParseNonNegativeSetting(retryCount, 3);
            int parsedRetryDelaySeconds = ParseNonNegativeSetting(retryDelaySeconds, 15);

            return new PowerShellExecutionPolicy(parsedRetryCount, parsedRetryDelaySeconds);
        }

        /// <summary>
        /// Zero is accepted, so "0" gives 0, while "-1" or "abc" gives the default.
        /// </summary>
        private static int ParseNonNegativeSetting(string rawValue, int defaultValue)
        {
            int parsedValue;
            return !string.IsNullOrWhiteSpace(rawValue)
                && int.TryParse(rawValue, out parsedValue)
                && parsedValue >= 0
                    ? parsedValue
                    : defaultValue;
        }
    }
}
