/*
 * Keeps only the message of the most recently registered exception; HasException treats a null or
 * empty message as no exception, and Clear resets it.
 */
using System;

namespace TormeVan.Common.SessionHelper
{
    public class SessionExceptionContainer
    {
        private string _exceptionMessage = null;

        public bool HasException
        {
            get
            {
                return !String.IsNullOrEmpty(_exceptionMessage);
            }
        }

        public string ExceptionMessage
        {
            get
            {
                return _exceptionMessage;
            }
        }

        public void RegisterException(Exception ex)
        {
            // The exception's type and stack trace are dropped, and each new registration
            // overwrites the previous message.
            string sMessage = ex.Message;
            _exceptionMessage = sMessage;
        }

        public void Clear()
        {
            _exceptionMessage = null;
        }
    }
}
