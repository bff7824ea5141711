// Stand-in for the ONTAP Manageability SDK's exceptions: a failed ZAPI call (NaException) and a rejected login
// (NaAuthException).
using System;

namespace NetApp.Manage
{
    public class NaException : Exception
    {
        public NaException(string message) : base(message) { }
        public NaException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class NaAuthException : NaException
    {
        public NaAuthException(string message) : base(message) { }
    }
}
