/*
 * Drops any thread impersonation so code runs as the process account, except when the current
 * identity is SYSTEM; disposing undoes it, so call Impersonate() inside a using block.
 */
namespace TormeVan.Common
{
    using System;
    using System.Security.Principal;

    /// <summary>
    /// Change execution context to another account
    /// </summary>
    public class AppPoolUserImpersonation : IDisposable
    {
        private readonly WindowsImpersonationContext context;

        public static AppPoolUserImpersonation Impersonate()
        {
            return new AppPoolUserImpersonation();
        }
        
        private AppPoolUserImpersonation()
        {
            WindowsIdentity current = WindowsIdentity.GetCurrent();
            if (!current.IsSystem)
            {
                context = WindowsIdentity.Impersonate(IntPtr.Zero);
            }
        }

        public void Dispose()
        {
            // Stays null when the identity was SYSTEM, leaving nothing to undo.
            if (context != null)
            {
                context.Undo();
            }
        }
    }
}
