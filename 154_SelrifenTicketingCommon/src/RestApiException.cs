using System;
using System.Collections.Generic;

namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     A ticketing REST API answered with a failure status: carries the status code, the
    ///     response text the backend built and the response headers.
    /// </summary>
    public class RestApiException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        public RestApiException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException = null)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response, innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}
