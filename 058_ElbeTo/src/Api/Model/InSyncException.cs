/*
 * Exception for failed API calls that keeps the HTTP status code, the full response body and the
 * headers. Its message appends the status and at most the first 512 characters of the response.
 * The generic subclass also carries a typed Result.
 */
using System;
using System.Collections.Generic;

namespace ElbeTo.Api.Model
{
    public class InSyncException : Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// response must be non-null, because its Length is read while the base message is built.
        /// For a 2000-character body, Message holds only the first 512 characters, while Response
        /// keeps all 2000.
        /// </summary>
        public InSyncException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        public InSyncException(string message, int statusCode, string response, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            // Uses an empty dictionary, so Headers is not null when this constructor is used.
            Headers = new Dictionary<string, IEnumerable<string>>();
        }

        public override string ToString()
        {
            // Puts the full response ahead of base.ToString(), which holds the message with the
            // truncated copy, the type and the stack trace.
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    public class InSyncException<TResult> : InSyncException
    {
        public TResult Result { get; private set; }

        public InSyncException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
