namespace PelveVel.RestApi.Api.Models
{
    using PelveVel.RestApi.Common;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An exception that's thrown when the Api returns a non-success status code.
    /// </summary>
    public class PelveVelException : Exception
    {
        /// <summary>
        /// Http status code from the response.
        /// </summary>
        /// <value>Http status code.</value>
        public int StatusCode { get; private set; }

        /// <summary>
        /// Response data.
        /// </summary>
        /// <value>Response Data</value>
        public string Response { get; private set; }

        /// <summary>
        /// Response Headers.
        /// </summary>
        /// <value>Response Headers</value>
        public Dictionary<string, IEnumerable<string>> Headers { get; private set; }

        /// <summary>
        /// Construct the <see cref="PelveVelException"/>.
        /// </summary>
        /// <param name="message">The error message (required).</param>
        /// <param name="statusCode">HttpStatus Code.</param>
        /// <param name="response">Response Text.</param>
        /// <param name="headers">Response Headers.</param>
        /// <param name="innerException">Inner Exception</param>
        public PelveVelException(string message, int statusCode, string response, System.Collections.Generic.Dictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException = null)
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            // The message body is truncated, but the full response text is kept here for callers
            // that need all of it.
            StatusCode = statusCode;
            Response = response;
            // The caller's header dictionary is stored as is, not copied.
            Headers = headers;
        }

        /// <summary>
        /// Construct the <see cref="PelveVelException"/>.
        /// </summary>
        /// <param name="message">The error message (required).</param>
        /// <param name="statusCode">HttpStatus Code.</param>
        /// <param name="response">Response Text.</param>
        /// <param name="innerException">Inner Exception</param>
        public PelveVelException(string message, int statusCode, string response, System.Exception innerException)
            : base(message + "\nStatus: " + statusCode + "\nResponse: \n" + response.Substring(0, response.Length >= 512 ? 512 : response.Length), innerException)
        {
            StatusCode = statusCode;
            Response = response;
            // An empty header map means callers can read Headers without checking for null.
            Headers = new Dictionary<string, IEnumerable<string>>();
        }

        /// <summary>
        /// Provides a string representation of the exception.
        /// </summary>
        public override string ToString()
        {
            // The complete response comes first, then the base text, which repeats only the first
            // 512 characters. For example, a 2000-character body appears in full here and as 512
            // characters in the message.
            return string.Format(
                "HTTP Response: \n{0}\n{1}",
                Response,
                base.ToString());
        }
    }
}
