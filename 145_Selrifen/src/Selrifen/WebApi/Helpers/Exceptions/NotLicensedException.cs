/*
 * Signals that no valid license was found, with a fixed message.
 */
using System;

namespace Selrifen.WebApi.Helpers.Exceptions
{
    public class NotLicensedException : Exception
    {
        public NotLicensedException() : base("Valid license not found")
        {
        }
    }
}
