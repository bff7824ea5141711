using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

using Microsoft.Win32.SafeHandles;

using Selrifen.ManagedAPI.Extensions;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Runs the given action once inside the constructor, either under a logon token or directly.
    /// RunImpersonated restores the thread's identity when the action ends; Dispose only releases the
    /// logon token.
    /// </summary>
    public class Impersonation : IDisposable
    {
        private SafeAccessTokenHandle _logonToken = null;
        private bool _disposed = false;

        public WindowsIdentity Identity { get; private set; }

        [DllImport("advapi32.dll", SetLastError = true)]
        static extern bool RevertToSelf();

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        public static extern bool LogonUser(
            string lpszUsername,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            out SafeAccessTokenHandle phToken);

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool CloseHandle(IntPtr handle);

        public Impersonation(string userName, string password, Action action)
            : this(userName, password, true, action)
        {
        }

        readonly Object _lockObject = new Object();

        public Impersonation(string userName, string password, bool impersonate, Action action)
        {
            Identity = null;

            if (impersonate)
            {
                // The part before the first backslash in userName is the domain, or empty when
                // there is none. The part after it is the account name.
                var domainName = userName.BeforeFirst("\\", string.Empty);
                // 8 = LOGON32_LOGON_NEW_CREDENTIALS
                // This logon type lets the caller specify new credentials for outbound connections.
                // https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-logonusera
                if (!LogonUser(userName.AfterFirst("\\"), domainName, password, 8, 0, out _logonToken))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // RunImpersonated restores the previous identity when the action returns or
                // throws.
                WindowsIdentity.RunImpersonated(_logonToken, action);
            }
            else
            {
                action();
            }
        }
        /// <summary>
        /// Same as the constructor above, but the caller chooses the LogonUser logon type.
        /// </summary>
        public Impersonation(string userName, string password, bool impersonate, Action action, int logonType)
        {
            Identity = null;

            if (impersonate)
            {
                var domainName = userName.BeforeFirst("\\", string.Empty);
                // https://learn.microsoft.com/en-us/windows/win32/api/winbase/nf-winbase-logonusera
                if (!LogonUser(userName.AfterFirst("\\"), domainName, password, logonType, 0, out _logonToken))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                WindowsIdentity.RunImpersonated(_logonToken, action);
            }
            else
            {
                action();
            }
        }

        ~Impersonation()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A double-checked lock makes the logon token be released at most once, from Dispose; the
        /// finalizer leaves it to the token's own finalizer.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                lock (_lockObject)
                {
                    if (!_disposed)
                    {
                        _disposed = true;
                        if (disposing && _logonToken != null)
                            _logonToken.Dispose();
                    }
                }
            }
        }
    }
}
