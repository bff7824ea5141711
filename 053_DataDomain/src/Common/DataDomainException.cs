using System;
using System.Collections.Generic;
using System.Text;

namespace DataDomain.Common
{
    /// <summary>
    /// Represents an exception that occurs during communication with the Data Domain API.
    /// Includes details about the HTTP status code and response body.
    /// </summary>
    public class DataDomainException : Exception
    {
        private const int MaxResponseLength = 512;
        /// <summary>
        /// Gets the HTTP status code returned by the server response.
        /// </summary>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Gets the raw response content from the server.
        /// </summary>
        public string Response { get; private set; }

        /// <summary>
        /// Gets the HTTP response headers.
        /// </summary>
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDomainException"/> class with the specified response information.
        /// </summary>
        public DataDomainException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(FormatMessage(message, statusCode, response), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataDomainException"/> class for general exceptions,
        /// omitting status code and response if not available.
        /// </summary>
        /// <param name="message">The error message.</param>
        /// <param name="statusCode">The HTTP status code (optional).</param>
        /// <param name="response">The response content from the server (optional).</param>
        /// <param name="innerException">The underlying exception, if any.</param>
        public DataDomainException(string message, Exception innerException = null, int statusCode = 0, string response = null)
            : this(message, statusCode, response, new Dictionary<string, IEnumerable<string>>(), innerException)
        {
        }

        private static string GetSafeSubstring(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return text.Substring(0, Math.Min(text.Length, maxLength));
        }

        private static string FormatMessage(string message, int statusCode, string response)
        {
            var sb = new StringBuilder(message);
            if (statusCode != 0)
                sb.Append($"\n\nStatus: {statusCode}");
            if (!string.IsNullOrEmpty(response))
                sb.Append($"\nResponse: \n{GetSafeSubstring(response, MaxResponseLength)}");
            return sb.ToString();
        }

        public override string ToString()
        {
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    /// <summary>
    /// Represents an API exception that also carries a deserialized result.
    /// </summary>
    public class PowerProtectDMException<TResult> : DataDomainException
    {
        /// <summary>
        /// Gets the deserialized result associated with the response.
        /// </summary>
        public TResult Result { get; private set; }

        public PowerProtectDMException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
