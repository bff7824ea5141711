using System;
using System.Collections.Generic;

namespace NetAppSnapCenter.Api.Models
{
    /// <summary>
    /// Error carrying the HTTP status, the raw body and the headers of a failed SnapCenter call.
    /// </summary>
    public class SnapCenterException : Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// The message includes at most the first 512 characters of the response; the full body is kept in Response.
        /// </summary>
        public SnapCenterException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + (response == null ? "(null)" : response.Substring(0, Math.Min(response.Length, 512))), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}
