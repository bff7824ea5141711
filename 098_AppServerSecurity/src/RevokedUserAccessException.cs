using System;

namespace AppServer.Security
{
    /// <summary>
    /// Server throw this exception when user is removed from security system (e.g. deleted Active Directory object or user group)
    /// and the user tries to get access to a resource.
    /// </summary>
    public class RevokedUserAccessException : Exception
    {
        /// <summary>
        /// Carries only a message, and User throws it when neither the user nor any of the user's
        /// domain groups is found in the user table.
        /// </summary>
        public RevokedUserAccessException(string message)
            : base(message)
        { }
    }
}
