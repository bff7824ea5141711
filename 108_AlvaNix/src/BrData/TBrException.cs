using System;

namespace AlvaNix.BrData
{
    /// <summary>
    /// Exception caused by a Backup Exec problem that can be
    /// fixed by user action.
    /// </summary>
    public class TBrException : Exception
    {
        #region exception constructors

        /// <summary>
        /// For Backup Exec problems the user can fix; callers can tell these apart from other
        /// exceptions by type.
        /// </summary>
        public TBrException(string message)
            : base(message)
        {

        }

        public TBrException(string message, Exception innerException)
            : base(message, innerException)
        {

        }

        #endregion
    }
}
