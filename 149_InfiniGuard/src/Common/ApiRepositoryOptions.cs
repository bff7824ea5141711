/*
 * Holds the connection, credential and retry settings for the API repository, and turns the
 * configured host into a base URL. The constructor sets strings to empty and numbers to defaults:
 * port 443, a 30-second retry wait, 5 retries and a 1-minute request timeout. An instance made
 * without an initializer is therefore usable.
 */
using System;

namespace InfiniGuard.Common
{
    public class ApiRepositoryOptions
    {
        public SystemType SystemType { get; set; }

        public string ApiUrl { get; set; }
        public int ApiUrlPort { get; set; }

        // === Credentials / session ===
        public string Username { get; set; }
        public string Password { get; set; }

        // === Plugin performance / resilience ===
        public int ApiRetryTimeOutSeconds { get; set; }
        public int ApiMaxRetry { get; set; }

        public int ApiRequestTimeoutInMinutes { get; set; }

        public ApiRepositoryOptions()
        {
            ApiUrl = string.Empty;
            Username = string.Empty;
            Password = string.Empty;

            ApiUrlPort = 443;
            ApiRetryTimeOutSeconds = 30;
            ApiMaxRetry = 5;
            ApiRequestTimeoutInMinutes = 1;
        }

        /// <summary>
        /// Build the final base URL (scheme + host + port)
        /// </summary>
        public string BuildBaseUrl()
        {
            if (!string.IsNullOrEmpty(ApiUrl) && ApiUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                return ApiUrl.TrimEnd('/');

            string host = ApiUrl;
            if (string.IsNullOrEmpty(host))
                host = "localhost";

            string baseUrl = "https://" + host.TrimEnd('/');

            if (ApiUrlPort > 0)
                baseUrl += ":" + ApiUrlPort.ToString();

            return baseUrl;
        }
    }
}
