/*
 * Names the rejected field in its message: a field X gives "Field 'X' is invalid."
 */
using System;

namespace Selrifen.WebApi.Helpers.Exceptions
{
    public class InvalidPasswordFieldException : Exception
    {
        public InvalidPasswordFieldException(string passwordField) : base($"Field '{passwordField}' is invalid.")
        {
        }
    }
}
