/*
 * Exceptions for failed API calls that keep the HTTP status code, the full response body and the
 * response headers. Generic subclasses also carry a typed result for forbidden and bad-request
 * cases. Both base constructors build the message from the given text, the status and at most the
 * first 512 characters of the body, while Response keeps the whole body.
 */
using System;
using System.Collections.Generic;

namespace AcronisCyberCloud.Api.Model
{
	public class AcronisException : Exception
	{
        public int StatusCode { get; private set; }
        public string Response { get; private set; }
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// response must be non-null because its Length is read while the message is built; a
        /// 2000-character body contributes only its first 512 characters to Message.
        /// </summary>
        public AcronisException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        public AcronisException(string message, int statusCode, string response, Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            // Without a headers argument an empty dictionary is stored, so this constructor never
            // leaves Headers null.
            Headers = new Dictionary<string, IEnumerable<string>>();
        }

        public override string ToString()
        {
            // The full response is placed before base.ToString(), whose message already holds the
            // shortened copy, so the start of the body appears twice.
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    public class AcronisForbiddenException<TResult> : AcronisException
    {
        /// <summary>
        /// Typed value supplied by the thrower; status, body and headers pass through to the
        /// headers-taking base constructor.
        /// </summary>
        public TResult Result { get; private set; }

        public AcronisForbiddenException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }

    public class AcronisBadRequestException<TResult> : AcronisException
    {
        /// <summary>
        /// Same shape as the forbidden variant; only the exception type tells the two cases apart.
        /// </summary>
        public TResult Result { get; private set; }

        public AcronisBadRequestException(string message, int statusCode, string response, Dictionary<string, IEnumerable<string>> headers, TResult result, Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }
}
