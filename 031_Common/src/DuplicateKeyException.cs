/*
 * Exception type carrying a message and an optional inner exception; it adds nothing beyond the
 * two base constructors.
 */
#region

using System;
using System.Net.Http;

#endregion

namespace Common
{
    public class DuplicateKeyException : Exception
    {
        #region Constructors and Destructors

        public DuplicateKeyException(string message)
            : base(message)
        {
        }

        public DuplicateKeyException(string message, Exception inner)
            : base(message, inner)
        {
        }

        #endregion
    }
}
