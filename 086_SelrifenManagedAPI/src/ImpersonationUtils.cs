using System;
using System.Security.Principal;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// A thread can be running with either the user's account or with an impersonation.
    /// If the original thread was running under the User's account it will not affect secutiry,
    /// But if it was running under an impersonation account before an it tyrned back to original user's account,
    /// then DCOM and network action will fail. Using these functions will allow get back the original user's
    /// impersonation token after an action has been completed. Sample usage:
    /// 
    /// ImpersonationUtils.RunAsOriginalIdentity(() => {datasourceProgress(PubEnum.ProgressState.Info, 0, numSearches);});
    /// 
    /// </summary>
    public static class ImpersonationUtils
    {
        /// <summary>
        /// Inistalize once the properties.
        /// Remember to initialize before you do impersonations. In general Microsoft reccomends that your impersonation
        /// code is wrappped in a using, that will specify when it works.
        /// </summary>
        public static void Initialize(WindowsIdentity originalIdentity)
        {
            // Each call replaces any identity stored earlier.
            OriginalWindowsIdentity = originalIdentity;
        }

        /// <summary>
        /// Inistalize once the properties from the running context.
        /// Remember to initialize before you do impersonations. In general Microsoft reccomends that your impersonation
        /// code is wrappped in a using, that will specify when it works.
        /// </summary>
        public static void InitializeDefault()
        {
            Initialize(WindowsIdentity.GetCurrent());
        }

        private static WindowsIdentity OriginalWindowsIdentity { get; set; }

        /// <summary>
        /// Indicates that an identity is equivalent to the original one that would run a thread
        /// </summary>
        private static bool IsOriginalWindowsIdentity(WindowsIdentity identity)
        {

            // Without an Initialize call, the identity of the first caller that reaches this check
            // becomes the original.
            if (OriginalWindowsIdentity == null) { InitializeDefault(); }

            // Compares the account names (DOMAIN\user), not the tokens: Mono's WindowsIdentity has no User SID.
            return identity.Name == OriginalWindowsIdentity.Name;
        }

        /// <summary>
        /// Runs an action as the original running thread identity (i.e. the user knows as current user)
        /// this method exists because if a thread was initialized with a different identity than the 
        /// original autentication user, this method will bring back to the original context even if the
        /// thread comes from a different context
        /// 
        /// </summary>
        public static void RunAsOriginalIdentity(Action action)
        {
            if (!IsOriginalWindowsIdentity(WindowsIdentity.GetCurrent())) {
                // The original token is borrowed for this call only. The current identity comes
                // back when the action ends.
                WindowsIdentity.RunImpersonated(OriginalWindowsIdentity.AccessToken, action); 
            }
            else {
                action();
            }
        }
    }
}
