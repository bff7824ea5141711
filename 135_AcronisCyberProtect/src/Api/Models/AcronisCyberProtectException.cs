/*
 * Exception for failed API calls that keeps the HTTP status, the full response body and,
 * optionally, the response headers.
 */
using System;
using System.Collections.Generic;

namespace AcronisCyberProtect.Api.Models
{
    public class AcronisCyberProtectException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// The message includes the status and at most the first 512 characters of the response.
        /// For example, a 2,000-character body contributes 512 characters, and a null body shows
        /// (null). Response still holds the full text.
        /// </summary>
        public AcronisCyberProtectException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + ((response == null) ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        public AcronisCyberProtectException(string message, int statusCode, string response, Exception innerException)
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + ((response == null) ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            // Without headers an empty dictionary is stored, so Headers is never null after this
            // constructor.
            Headers = new Dictionary<string, IEnumerable<string>>();
        }

        /// <summary>
        /// Puts the full response text before the standard exception text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("HTTP Response: \n{0}\n{1}", Response, base.ToString());
        }
    }
}
