/*
 * Describes a failed HTTP call. It keeps the status code, the full response body and the headers,
 * but the message carries only the first 512 characters of the body.
 */
using System;
using System.Collections.Generic;

namespace Nutanix.Api.Models
{
    public class NutanixException : Exception
    {
        /// <summary>
        /// Gets the HTTP status code.
        /// </summary>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Gets the response value.
        /// </summary>
        public string Response { get; private set; }

        public Dictionary<string, System.Collections.Generic.IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// Message becomes message + "\nStatus: " + code + "\nResponse: \n" + body. A
        /// 2000-character body contributes its first 512 characters, a 40-character body all 40,
        /// and a null body the text (null).
        /// </summary>
        public NutanixException(string message, int statusCode, string response, Dictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException) 
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + (response == null ? "(null)" : response.Substring(0, response.Length >= 512 ? 512 : response.Length)), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        /// <summary>
        /// Without headers, Headers gets a new empty dictionary, so it is never null through this
        /// constructor.
        /// </summary>
        public NutanixException(string message, int statusCode, string response, System.Exception innerException)
            : this(message, statusCode, response, new Dictionary<string, System.Collections.Generic.IEnumerable<string>>(), innerException)
        {
        }

        /// <summary>
        /// Prepends the full Response, which may be longer than the copy inside the message, to the
        /// base text with type, message and stack trace.
        /// </summary>
        public override string ToString()
        {
            return string.Format("HTTP Response: \n{0}\n{1}", Response, base.ToString());
        }
    }
}
