/*
 * Exception for failed Helios API calls that keeps the HTTP status, full response body and
 * headers. The message embeds the status and at most the first 512 characters of the body, while
 * ToString prepends the complete body. Null headers become an empty dictionary.
 */
using System;
using System.Collections.Generic;

namespace CohesityHelios.Common
{
    public class CohesityHeliosException : Exception
    {
        private const int MaxResponseLength = 512;

        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        public CohesityHeliosException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers,
            Exception innerException)
            : base(string.Format("{0}\n\nStatus: {1}\nResponse: \n{2}", message, statusCode, GetSafeSubstring(response, MaxResponseLength)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
        }

        public CohesityHeliosException(string message, int statusCode, string response, Exception innerException)
            : this(message, statusCode, response, new Dictionary<string, IEnumerable<string>>(), innerException)
        {
        }

        /// <summary>
        /// Null or empty text is returned unchanged; otherwise the text is cut to maxLength
        /// characters.
        /// </summary>
        private static string GetSafeSubstring(string text, int maxLength)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            return text.Substring(0, Math.Min(text.Length, maxLength));
        }

        public override string ToString()
        {
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }
}
