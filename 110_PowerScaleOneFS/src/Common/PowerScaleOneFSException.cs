using System;

namespace PowerScaleOneFS.Common
{
    /// <summary>
    /// A failure of a OneFS API call or of its answer; StatusCode is the HTTP status when one came back.
    /// </summary>
    public class PowerScaleOneFSException : Exception
    {
        public int StatusCode { get; }

        public PowerScaleOneFSException(string message)
            : base(message)
        {
        }

        public PowerScaleOneFSException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public PowerScaleOneFSException(string message, Exception innerException, int statusCode)
            : base(message, innerException)
        {
            StatusCode = statusCode;
        }
    }
}
