using System;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using Common;

namespace TormeVan.Security {

    /// <summary>
    /// The SelrifenHeaderEndpointBehavior class is specifically applied to the
    /// WCF client used by the Selrifen UI
    /// This allows all messages sent to the WCF service to have special headers
    /// used by the wcf service to determine HTTP Execution Context and emulate
    /// impersonation of the current user.
    /// </summary>
    public sealed class SelrifenHeaderEndpointBehavior : System.ServiceModel.Description.IEndpointBehavior {

        /// <summary>
        /// Add all message inspectors needed for the Selrifen WCF service.
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="clientRuntime"></param>
        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime) {
            // Every outgoing call made through the client gets the user name and SID headers; the
            // inspector has no per-call state.
            clientRuntime.MessageInspectors.Add(new SelrifenHeaderMessageInspector());
        }

        /// <summary>
        /// No binding parameters, dispatch behaviour or validation are needed; this behaviour only
        /// affects the client side.
        /// </summary>
        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters) {
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher) {
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint) {
        }
    }

    /// <summary>
    /// This class is a WCF Message Inspector - this is used to inspect the message
    /// exchange between the Selrifen Client and Service.  The purpose of this class is
    /// to save the current HTTP Context identity and pass it to the Selrifen service.
    /// In the case that a log-on page is used for Forms Authentication then this is the
    /// only information know on the client for the current user.
    /// The security context established here will be used to communicate to the WCF service
    /// and used to impersonate the user when performing operations that should be performed
    /// as the user.
    /// </summary>
    internal sealed class SelrifenHeaderMessageInspector : System.ServiceModel.Dispatcher.IClientMessageInspector {
        

    /// <summary>
    /// Returns null as correlation state because AfterReceiveReply does nothing with the reply.
    /// </summary>
    public object BeforeSendRequest(ref System.ServiceModel.Channels.Message request, System.ServiceModel.IClientChannel channel) {

            HttpContext ctx = HttpContext.Current;
            // Unauthenticated or out-of-request calls (no HttpContext) go out without identity
            // headers rather than failing here.
            if (ctx == null || ctx.User == null || ctx.User.Identity == null || !ctx.User.Identity.IsAuthenticated) {
                return null;
            }

            // The principal may or may not be claims-based, so the identity is taken from either
            // the principal or the raw identity.
            ClaimsPrincipal cp = ctx.User as ClaimsPrincipal;
            ClaimsIdentity claims = (cp?.Identity as ClaimsIdentity) ?? (ctx.User.Identity as ClaimsIdentity);

            string name = ctx.User.Identity.Name;

            // The SID is looked up on the principal first, then on the identity, using the
            // standard primary SID claim type.
            string sid = cp?.FindFirst("http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid")?.Value
                         ?? claims?.FindFirst("http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid")?.Value;

            // An authenticated user without both a name and a SID must not reach the service
            // unlabelled, so the call is refused outright.
            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(sid)) {
                Log.Info("SelrifenHeaderMessageInspector: authenticated user missing name or PrimarySid; cannot add WCF auth headers.");
                throw new SecurityAccessDeniedException();
            }

            // Both headers share one namespace; the service side is expected to read them by these
            // exact names. They replace the site's own account, which the transport identity's stand-in
            // (stubs/WcfClientIdentity) names for calls without a signed-in user.
            request.Headers.RemoveAll("SelrifenUser", "urn:selrifen:auth");
            request.Headers.RemoveAll("SelrifenSid", "urn:selrifen:auth");
            request.Headers.Add(
                System.ServiceModel.Channels.MessageHeader.CreateHeader(
                    "SelrifenUser",
                    "urn:selrifen:auth",
                    name));

            request.Headers.Add(
                System.ServiceModel.Channels.MessageHeader.CreateHeader(
                    "SelrifenSid",
                    "urn:selrifen:auth",
                    sid));
            return null;
    }

        public void AfterReceiveReply(ref System.ServiceModel.Channels.Message reply, object correlationState) {
    }
}

    public static class SelrifenIdentity {

        /// <summary>
        /// Forms logins carry no Windows token, so the process identity must not stand in for the
        /// user.
        /// </summary>
        private static bool IsFormsAuthenticationContext() {
            var id = HttpContext.Current?.User?.Identity;
            return id != null
                   && string.Equals(id.AuthenticationType, "Forms", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Order matters: an authenticated web user wins; under Forms with no user, null is
        /// returned; otherwise the Windows identity of the running process is used.
        /// </summary>
        public static string GetUserName() {
            IPrincipal p = HttpContext.Current?.User;
            if (p?.Identity?.IsAuthenticated == true) {
                return p.Identity.Name;
            }
            if (IsFormsAuthenticationContext()) {
                return null;
            }
            var wi = WindowsIdentity.GetCurrent();
            return wi?.Name;
        }

        /// <summary>
        /// Mirrors GetUserName: claims first, null under Forms, and the process Windows SID only as
        /// a last resort.
        /// </summary>
        public static string GetUserSid() {
            var cp = HttpContext.Current?.User as ClaimsPrincipal;
            var fromClaims = cp?.FindFirst("http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid")?.Value;
            if (!string.IsNullOrWhiteSpace(fromClaims)) {
                return fromClaims;
            }
            if (IsFormsAuthenticationContext()) {
                return null;
            }
            WindowsIdentity wi = WindowsIdentity.GetCurrent();
            return wi?.User != null ? wi.User.Value : null;
        }
    }
}
