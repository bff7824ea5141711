/*
 * Signals a failed authentication, with a fixed message and no inner exception.
 */
using System;

namespace Selrifen.WebApi.Helpers.Exceptions
{
    public class AuthenticationNotSuccessfulException : Exception
    {
        public AuthenticationNotSuccessfulException() : base("Authentication not successful.")
        {
        }
    }
}
