/*
 * Decides whether a cached login session can still be reused, and defines the exception type that
 * carries an HTTP status, response body and headers for API errors. The repository uses both
 * together: a session that fails the check triggers a new login, while errors raised as this
 * exception pass through its retry loop without further attempts.
 */
namespace EMCUnity.Common
{
    using EMCUnity.Dto;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public static class Extensions
    {
        /// <summary>
        /// A session counts as valid only when the token exists, both the mod_sec_emc cookie and
        /// the CSRF token are non-blank, and the idle timeout measured from LastTokenUpdate has not
        /// yet run out; being an extension method, it can be called on a null token and then
        /// returns false.
        /// </summary>
        public static bool IsAuthorized(this LoginSessionInfoResponse _accessToken)
        {
            // Falls back to 3600 seconds only when there is no entry or content; a present content
            // without idleTimeout yields 0 and expires at once. Example: LastTokenUpdate 10:00 UTC
            // with idleTimeout 600 is valid until just before 10:10 UTC.
            int sessionTokenIdleTimeOutSeconds = _accessToken?.Entries?.FirstOrDefault()?.Content?.IdleTimeout ?? 3600; // 1 hour = 3,600 seconds.

            return _accessToken != null
                && !String.IsNullOrWhiteSpace(_accessToken.Cookies_MOD_SEC_EMC)
                && !String.IsNullOrWhiteSpace(_accessToken.Headers_EMC_CSRF_TOKEN)
                && _accessToken.LastTokenUpdate.AddSeconds(sessionTokenIdleTimeOutSeconds) > DateTime.UtcNow;
        }
    }

    public class EMCUnityException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        private const int MaxResponseLength = 512;

        /// <summary>
        /// The message shows at most 512 characters of the response while Response keeps the full
        /// body; null headers become an empty dictionary, so Headers is never null.
        /// </summary>
        public EMCUnityException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(FormatMessage(message, statusCode, response), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
        }

        /// <summary>
        /// A status of 0 adds no status line to the message, and a null or empty response adds no
        /// response section.
        /// </summary>
        public EMCUnityException(string message, Exception innerException = null, int statusCode = 0, string response = null)
            : this(message, statusCode, response, new Dictionary<string, IEnumerable<string>>(), innerException)
        {
        }

        private static string GetSafeSubstring(string text, int maxLength)
        {
            return string.IsNullOrEmpty(text) ? text : text.Substring(0, Math.Min(text.Length, maxLength));
        }

        private static string FormatMessage(string message, int statusCode, string response)
        {
            var builder = new System.Text.StringBuilder(message);

            if (statusCode != 0)
            {
                builder.Append(string.Format("\n\nStatus: {0}", statusCode));
            }

            if (!string.IsNullOrEmpty(response))
            {
                // Example: a 2000-character body contributes only its first 512 characters here.
                builder.Append("\nResponse: \n" + GetSafeSubstring(response, MaxResponseLength));
            }

            return builder.ToString();
        }

        public override string ToString()
        {
            // Puts the full response body ahead of the usual exception text, so logged output is
            // not limited to the truncated copy in Message.
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    /// <summary>
    /// Also carries the typed result that came with the failed response.
    /// </summary>
    public class EMCUnityException<TResult> : EMCUnityException
    {
        public TResult Result { get; private set; }

        public EMCUnityException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
