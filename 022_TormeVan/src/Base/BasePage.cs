/*
 * Runs early in every request of a page that derives from it. When the session has no container,
 * only requests whose path contains default.aspx start one, and a security denial during that
 * start turns into a sign-out and a redirect to the login page. It then redirects authenticated
 * default.aspx requests that carry an exportToken query value to a URL without it.
 */
namespace TormeVan.Base
{
    using System;
    using TormeVan.Common.SessionHelper;
    using global::Common;
    using SharedCommon.Constants;

    public class BasePage : System.Web.UI.Page
    {
        /// <summary>
        /// Expression-bodied, so it reads SessionHelper.Container on every access and the page
        /// keeps no copy.
        /// </summary>
        public SessionContainer SessionContainer => SessionHelper.Container;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (Context != null && Context.Session != null)
            {
                string requestPath = Context?.Request?.Path ?? "";

                // The path test below is a case-insensitive substring match, so any path
                // containing default.aspx qualifies; other pages go on with no container.
                if (Context.Session["SessionContainer"] == null) //Session has expired
                {
                    // Only default.aspx is allowed to start a new session.

                    if (requestPath.IndexOf("default.aspx", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        try
                        {
                            SessionHelper.InitializeSession(false);
                        }
                        catch (SecurityAccessDeniedException exc)
                        {
                            Log.Info($"BasePage.OnInit: SecurityAccessDeniedException redirecting to Login. {exc}");
                            System.Web.Security.FormsAuthentication.SignOut();
                            // Passing false and then calling CompleteRequest skips the rest of the
                            // pipeline without the abort exception that ending the response would
                            // throw.
                            Response.Redirect("~/Login.aspx?reason=accessdenied", false);
                            System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
                            return;
                        }
                    }
                }

                // Strip ?exportToken= from URL so it is not retained in address bar / bookmarks.
                if (requestPath.IndexOf("default.aspx", StringComparison.OrdinalIgnoreCase) >= 0 && Request.IsAuthenticated && !string.IsNullOrWhiteSpace(Request.QueryString["exportToken"]) &&
                    Common.DashboardExportUrlHelper.TryGetRedirectToStripExportToken(Request, out string redirectUrlWithoutExportToken))
                {
                    // Reached whether or not a session was just created here, as long as the
                    // denial path above did not return.
                    Response.Redirect(redirectUrlWithoutExportToken, false);
                    System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
                    return;
                }
            }
        }
    }
}
