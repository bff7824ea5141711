using System.Security.Claims;
using System.Security.Principal;

using AppServer.Security;

namespace AppServer.ServerLayer
{
    /// <summary>
    /// Principal used when Selrifen* custom headers are present. Roles are checked against the
    /// user identified by the name and primary sid claims.
    /// </summary>
    internal sealed class SelrifenClaimsPrincipal : IPrincipal
    {
        private readonly ClaimsIdentity _identity;

        public SelrifenClaimsPrincipal(ClaimsIdentity identity)
        {
            if (identity == null)
                throw new System.ArgumentNullException(nameof(identity));
            _identity = identity;
        }

        public IIdentity Identity => _identity;

        public bool IsInRole(string role)
        {
            var username = _identity.Name;
            var sidClaim = _identity.FindFirst(ClaimTypes.PrimarySid);
            var sid = sidClaim != null ? sidClaim.Value : null;
            if (string.IsNullOrWhiteSpace(username) || string.IsNullOrWhiteSpace(sid))
                return false;

            var user = SecurityManager.Instance.GetUser(username, sid);
            if (user == null)
                return false;

            return user.IsOperationAuthorized(role);
        }
    }
}
