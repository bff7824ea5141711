using System;
using System.Collections.Generic;

namespace PowerProtectCSM.Common
{
    /// <summary>
    /// An unexpected HTTP status from the CSM API; the repository retries or rethrows by StatusCode.
    /// </summary>
    public class PowerProtectCSMException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        public PowerProtectCSMException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + ((response == null) ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }
    }
}
