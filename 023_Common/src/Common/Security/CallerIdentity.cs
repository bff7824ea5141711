using System.Security.Claims;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading;

namespace Common.Security
{
    /// <summary>
    /// Who an application-server call acts for. A gateway (web UI, web API) names its user in the
    /// SelrifenUser/SelrifenSid message headers; the server's authorization policy then puts a
    /// claims identity with that name and SID on Thread.CurrentPrincipal: that is the logical user.
    /// Without it the Windows caller of the WCF call is the user.
    /// </summary>
    public static class CallerIdentity
    {
        private static ClaimsIdentity GetLogicalIdentity()
        {
            // A Windows identity is a claims identity too; it is the caller, not a logical user.
            ClaimsIdentity identity = Thread.CurrentPrincipal?.Identity as ClaimsIdentity;
            return identity is WindowsIdentity ? null : identity;
        }

        /// <summary>The SID named by the gateway headers, or null when the call carries none.</summary>
        public static string GetLogicalUserSid()
        {
            return GetLogicalIdentity()?.FindFirst(ClaimTypes.PrimarySid)?.Value;
        }

        /// <summary>The logical user's SID, else the Windows caller's SID (null outside a call).</summary>
        public static string GetEffectiveUserSid()
        {
            return GetLogicalUserSid() ?? ServiceSecurityContext.Current?.WindowsIdentity?.User?.Value;
        }

        /// <summary>The logical user's name, else the Windows caller's name (null outside a call).</summary>
        public static string GetEffectiveUserName()
        {
            string name = GetLogicalIdentity()?.FindFirst(ClaimTypes.Name)?.Value;
            if (!string.IsNullOrEmpty(name))
                return name;
            string windowsName = ServiceSecurityContext.Current?.WindowsIdentity?.Name;
            return string.IsNullOrEmpty(windowsName) ? null : windowsName;
        }
    }
}
