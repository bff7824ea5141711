/*
 * Signs the user out, clears server and browser state, then redirects to Login.aspx with
 * reason=logout. The session id is read before the session is abandoned, because the role cache is
 * invalidated by that id afterwards. Each step from the connection close on has its own try block,
 * so a failure is logged and the later steps still run.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;

using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using TormeVan.Security;

namespace TormeVan
{
    public partial class Logout : Page
    {
        /// <summary>
        /// Same masking as the login page but blank input gives (unknown), e.g. abcd gives a*** and
        /// administrator gives ad*********or.
        /// </summary>
        private static string MaskIdentityForLog(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "(unknown)";
            }

            string t = value.Trim();
            if (t.Length <= 2)
            {
                return new string('*', t.Length);
            }

            if (t.Length <= 4)
            {
                return t.Substring(0, 1) + new string('*', t.Length - 1);
            }

            return t.Substring(0, 2) + new string('*', t.Length - 4) + t.Substring(t.Length - 2);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Read before anything is cleared, falling back to the authenticated principal's name,
            // so both log lines name the same user.
            string logUser = SelrifenIdentity.GetUserName();
            if (string.IsNullOrWhiteSpace(logUser) && User?.Identity?.IsAuthenticated == true)
            {
                logUser = User.Identity.Name;
            }

            global::Common.Log.Info("Logout.aspx: sign-out requested for " + MaskIdentityForLog(logUser));

            try
            {
                ClientExecutorHolder.Holder.CloseConnection();
            }
            catch (Exception ex)
            {
                global::Common.Log.Warn("Logout.aspx: CloseConnection failed (continuing). " + ex.Message);
            }

            // Not in a try block, so an exception here stops the sign-out before the session is
            // cleared.
            UserConfig.Current.Reports = null;

            string sessionIdForCache = null;
            try
            {
                sessionIdForCache = Session?.SessionID;
            }
            catch (Exception ex)
            {
                global::Common.Log.Warn("Logout.aspx: failed to read SessionID for cache cleanup (continuing). " + ex.Message);
            }

            try
            {
                if (Session != null)
                {
                    Session.Clear();
                    Session.Abandon();
                }
            }
            catch (Exception ex)
            {
                global::Common.Log.Error("Logout.aspx: Session.Clear/Abandon failed (continuing).", ex);
            }

            try
            {
                // Drop role caches keyed by the ending session id.
                SelrifenUI.InvalidateMostPrivilegedRoleCache(sessionIdForCache);
            }
            catch (Exception ex)
            {
                global::Common.Log.Warn("Logout.aspx: InvalidateMostPrivilegedRoleCache failed (continuing). " + ex.Message);
            }

            try
            {
                FormsAuthentication.SignOut();

                // Besides SignOut, an empty forms cookie dated a day back in UTC is added with the
                // forms path, so the browser drops it.
                HttpCookie authExpiredCookie = new HttpCookie(FormsAuthentication.FormsCookieName, string.Empty)
                {
                    Expires = DateTime.UtcNow.AddDays(-1),
                    Path = FormsAuthentication.FormsCookiePath,
                    Secure = WebRequestHttps.IsHttpsRequest(Request)
                };
                Response.Cookies.Add(authExpiredCookie);
            }
            catch (Exception ex)
            {
                global::Common.Log.Error("Logout.aspx: Forms sign-out failed (continuing).", ex);
            }

            try
            {
                // Path / only matches a session cookie set at the root; SignInWithSid on the login
                // page reuses the old cookie's own path instead.
                HttpCookie sessionExpiredCookie = new HttpCookie("ASP.NET_SessionId", string.Empty)
                {
                    Expires = DateTime.UtcNow.AddDays(-1),
                    Path = "/",
                    Secure = WebRequestHttps.IsHttpsRequest(Request)
                };
                Response.Cookies.Add(sessionExpiredCookie);
            }
            catch (Exception ex)
            {
                global::Common.Log.Error("Logout.aspx: session cookie expire failed (continuing).", ex);
            }

            try
            {
                SessionExpiredHelper.ClearSessionCookieIfPresent();
            }
            catch (Exception ex)
            {
                // Log, but do not abort sign-out.
                global::Common.Log.Error("Logout.aspx: ClearSessionCookie failed (continuing).", ex);
            }

            global::Common.Log.Info("Logout.aspx: sign-out completed for " + MaskIdentityForLog(logUser));

            // The redirect does not end the request; CompleteRequest skips the remaining pipeline
            // events, and Login.aspx shows its logged-out text for reason=logout.
            Response.Redirect("~/Login.aspx?reason=logout", false);
            Context.ApplicationInstance.CompleteRequest();
        }
    }
}
