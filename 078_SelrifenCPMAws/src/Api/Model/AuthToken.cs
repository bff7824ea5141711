/*
 * Model types for the CPM API: token payloads, and an exception that carries an HTTP status,
 * response body and headers. The exception message appends the status and at most the first 512
 * characters of the response. The full body stays in Response and ToString prints it in full. The
 * generic subclass also keeps a deserialized result.
 */
using Newtonsoft.Json;
using System;

namespace Selrifen.CPMAws.Api.Model
{

    public class AuthToken
    {
        public string TokenType { get; set; }
        public string AccessToken { get; set; }
    }

    public class CPMAwsException : Exception
    {
        public int StatusCode { get; private set; }

        public string Response { get; private set; }

        public System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// A 2000-character response puts only its first 512 characters into the message. A null
        /// response throws NullReferenceException while the base message is being built.
        /// </summary>
        public CPMAwsException(string message, int statusCode, string response, System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        /// <summary>
        /// Uses an empty header dictionary, so Headers is never null on this path.
        /// </summary>
        public CPMAwsException(string message, int statusCode, string response, System.Exception innerException)
            : base(message + "\n\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>>();
        }

        /// <summary>
        /// Puts the full response ahead of the base text, which already holds the truncated copy.
        /// </summary>
        public override string ToString()
        {
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }

    public class CPMAwsException<TResult> : CPMAwsException
    {
        public TResult Result { get; private set; }

        public CPMAwsException(string message, int statusCode, string response, System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>> headers, TResult result, System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }
    }

    public class AccessTokenResponse
    {

        [JsonProperty("access")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh")]
        public string RefreshToken { get; set; }
    }
}
