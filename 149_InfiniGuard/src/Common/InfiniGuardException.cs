/*
 * Carries HTTP failure details (status code, response body and headers) alongside the message, and
 * a generic subclass adds a typed result. Both constructors lead into the full one, whose base
 * call builds the message through FormatMessage before any property is set. The short constructor
 * supplies an empty header dictionary, and a null header argument is also replaced by an empty
 * one, so Headers is never null.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace InfiniGuard.Common
{
    public class InfiniGuardException : Exception
    {
        private const int MaxResponseLength = 512;
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        // Full constructor (primary)
        public InfiniGuardException(
            string message,
            int statusCode,
            string response,
            Dictionary<string, IEnumerable<string>> headers,
            Exception innerException)
            : base(FormatMessage(message, statusCode, response), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
        }

        // Easier constructor with defaults
        public InfiniGuardException(
            string message,
            Exception innerException = null,
            int statusCode = 0,
            string response = null)
            : this(message, statusCode, response, new Dictionary<string, IEnumerable<string>>(), innerException)
        {
        }

        // Safe substring
        private static string GetSafeSubstring(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text)) return text;
            return text.Substring(0, Math.Min(text.Length, maxLength));
        }

        /// <summary>
        /// Example: message "Login failed", status 401 and a 2000-character body give "Login
        /// failed", a blank line and "Status: 401", then "Response:" on its own line followed by
        /// the first 512 body characters. A status of 0 and a null or empty body are left out.
        /// </summary>
        private static string FormatMessage(string message, int statusCode, string response)
        {

            var sb = new StringBuilder(message ?? string.Empty);

            if (statusCode != 0)
                sb.Append(Environment.NewLine).Append(Environment.NewLine).Append("Status: ").Append(statusCode);

            if (!string.IsNullOrEmpty(response))
                sb.Append(Environment.NewLine).Append("Response: ").Append(Environment.NewLine).Append(GetSafeSubstring(response, MaxResponseLength));

            return sb.ToString();
        }

        public override string ToString()
        {
            // Unlike Message, this prints the full, untruncated Response before the standard
            // exception text.
            return $"HTTP Response: \n\n{Response}\n\n{base.ToString()}";
        }
    }
   
    /// <summary>
    /// Result holds a typed payload next to the HTTP details; ApiRepository passes default for it.
    /// </summary>
    public class InfiniGuardDMException<TResult> : InfiniGuardException
    {
        public TResult Result { get; private set; }

        public InfiniGuardDMException(
            string message,
            int statusCode,
            string response,
            Dictionary<string, IEnumerable<string>> headers,
            TResult result,
            Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
