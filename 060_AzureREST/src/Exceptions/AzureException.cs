using System;
using System.Collections.Generic;

namespace AzureREST.Exceptions
{
    /// <summary>
    /// A final, non-retried failure of an Azure REST call: the HTTP status, the response body and the
    /// response headers travel with the message.
    /// </summary>
    public class AzureException : Exception
    {
        public int StatusCode { get; }
        public string ResponseContent { get; }
        public Dictionary<string, IEnumerable<string>> Headers { get; }

        public AzureException(string message, int statusCode, string responseContent, Dictionary<string, IEnumerable<string>> headers)
            : base(message)
        {
            StatusCode = statusCode;
            ResponseContent = responseContent;
            Headers = headers;
        }
    }
}
