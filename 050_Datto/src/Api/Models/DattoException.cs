/*
 * Exception for a failed HTTP call that keeps the status code, the full response body and the
 * headers, while its message holds at most the first 512 characters of the body.
 */
using System;
using System.Collections.Generic;

namespace Datto.Api.Models
{
    public class DattoException : Exception
    {
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// The message joins text, status and the first 512 characters of the body; for a
        /// 2000-character body the message holds 512 and Response holds all 2000. The response
        /// argument must not be null because its Length is read here.
        /// </summary>
        public DattoException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException = null) :
            base(message + "\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        /// <summary>
        /// Same message rule, but Headers is set to an empty dictionary rather than left null.
        /// </summary>
        public DattoException(string message, int statusCode, string response, Exception innerException) :
            base(message + "\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = new Dictionary<string, IEnumerable<string>>();
        }

        /// <summary>
        /// Puts the full response body before the base text, which holds the shortened message and
        /// the stack trace.
        /// </summary>
        public override string ToString()
        {
            return string.Format("HTTP Response: \n{0}\n{1}", Response, base.ToString());
        }
    }
}
