/*
 * Exception for a response body that reports an invalid or unexpected token, a late renewal, or a
 * disabled account.
 */
using System;

namespace PelveVel.RestApi.Common
{
    public class InvalidTokenException : ApplicationException
    {
        public InvalidTokenException()
        {
        }

        public InvalidTokenException(string message)
            : base(message)
        {
        }

        public InvalidTokenException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
