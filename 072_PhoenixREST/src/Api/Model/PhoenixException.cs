using System;
using System.Collections.Generic;

namespace PhoenixREST.Api.Model
{
    /// <summary>
    /// A Phoenix REST reply with an error status: the status code, the response text and headers.
    /// </summary>
    public class PhoenixException : Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// The message carries at most the first 512 characters of the response; Response keeps it
        /// whole.
        /// </summary>
        public PhoenixException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}
