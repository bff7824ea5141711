using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Microsoft.Win32.SafeHandles;

namespace Common
{
    /// <summary>
    /// Acts as a Windows account for the life of the object (a using block): the calling thread
    /// uses DOMAIN\user's credentials for network access (UNC shares) until Dispose. Without a user
    /// name nothing is impersonated and the thread keeps its own identity.
    /// </summary>
    public class Impersonation : IDisposable
    {
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword,
            int dwLogonType, int dwLogonProvider, out SafeAccessTokenHandle phToken);

        private readonly SafeAccessTokenHandle _token;
        private readonly WindowsImpersonationContext _context;

        public Impersonation(string domain, string userName, string password)
        {
            if (string.IsNullOrEmpty(userName))
                return;
            if (!LogonUser(userName, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out _token))
                throw new Win32Exception(Marshal.GetLastWin32Error());
            _context = WindowsIdentity.Impersonate(_token.DangerousGetHandle());
        }

        public void Dispose()
        {
            _context?.Undo();
            _context?.Dispose();
            _token?.Dispose();
        }
    }
}
