/*
 * Logs a Windows account on through LogonUser and makes the calling thread act as that account
 * until disposed. GetWindowsIdentity splits off an optional domain, gets a token, wraps it in a
 * WindowsIdentity and closes the raw handle. The constructor impersonates that identity and
 * Dispose reverts it. Because the context is static, only one impersonation can be active per
 * process.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace DbCustomAction
{
    // http://www.pinvoke.net/default.aspx/advapi32.logonuser
    // http://www.codeproject.com/Tips/315844/How-to-Impersonate-a-User-in-a-Windows-Installer
    // http://msdn.microsoft.com/en-us/library/ms734698.aspx
    public class IdentityHelper : IDisposable
    {
        // obtains user token
        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        // closes open handels returned by LogonUser
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        extern static bool CloseHandle(IntPtr handle);

        /// <summary>
        /// This field is shared by all instances, and a non-null value blocks new constructor
        /// calls.
        /// </summary>
        private static WindowsImpersonationContext impersonationContext;

        public IdentityHelper(string userName, string password)
        {
            if (impersonationContext != null)
            {
                throw new ApplicationException("Impersonation already in progress. Release it before starting a new one.");
            }

            WindowsIdentity windowsIdentity = GetWindowsIdentity(userName, password);
            impersonationContext = windowsIdentity.Impersonate();
        }

        public static WindowsIdentity GetWindowsIdentity(string userName, string password)
        {
            const int LOGON32_PROVIDER_DEFAULT = 0;

            // Only support for basic authentication is needed
            const int LOGON32_LOGON_NETWORK_CLEARTEXT = 8;
            IntPtr tokenHandle = IntPtr.Zero;

            try
            {
                // Names that are empty or contain only whitespace are rejected too.
                if (string.IsNullOrWhiteSpace(userName))
                {
                    throw new ArgumentNullException("userName");
                }

                // check if user provided domain. 
                // Local users will be logged in against local DC

                string[] vals = userName.Split('\\');
                string domain = "";
                string pureUserName = userName;
                // For example "CORP\svc" gives domain "CORP" and user "svc". A name with no
                // backslash, or with two or more, is passed whole with an empty domain.
                if (vals.Length == 2)
                {
                    // user is in some domain
                    domain = vals[0];
                    pureUserName = vals[1];
                }

                // login user
                bool returnValue = LogonUser(pureUserName, domain, password, LOGON32_LOGON_NETWORK_CLEARTEXT, LOGON32_PROVIDER_DEFAULT, out tokenHandle);

                if (!returnValue)
                {
                    // GetLastWin32Error can report the failure code here because the import sets
                    // SetLastError = true.
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }

                return new WindowsIdentity(tokenHandle);
            }
            finally
            {
                // This runs on both success and failure, so the token handle is closed either way.
                if (tokenHandle != IntPtr.Zero)
                {
                    CloseHandle(tokenHandle);
                }
            }
        }

        public void Dispose()
        {
            // Reverts the thread's identity, then clears the shared field so a new instance can be
            // created.
            impersonationContext.Undo();
            impersonationContext = null;
        }
    }
}
