/*
 * Exception type with the three usual constructors: no arguments, a message, or a message with an
 * inner exception. It adds no members of its own.
 */
#region

using System;

#endregion

namespace Common
{
    public class SecurityAccessDeniedException : Exception
    {
        #region Constructors and Destructors

        public SecurityAccessDeniedException()
        {
        }

        public SecurityAccessDeniedException(string message)
            : base(message)
        {
        }

        public SecurityAccessDeniedException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
