using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Common.Standard.BaseDAL
{
    /// <summary>
    /// Runs an action under a domain account (as RemoteWcfHelpers calls it).
    /// </summary>
    public static class Impersonation
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out SafeAccessTokenHandle phToken);

        public static void DoImpersonation(string domainName, string userName, string password, Action action)
        {
            SafeAccessTokenHandle token;
            if (!LogonUser(userName, domainName, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            using (token)
            {
                WindowsIdentity.RunImpersonated(token, action);
            }
        }
    }
}
