/*
 * Hooks the ASP.NET application and session lifecycle for the web UI. At construction it registers
 * the view classes. At start it sets up log4net and sends Trace output to Log. On each request it
 * rebuilds a claims principal from the Forms cookie, whose UserData carries "sid=<value>". If that
 * leaves the request anonymous, a dashboard PDF export token may be checked with the app server,
 * which then issues a short Forms cookie in the same format. Errors are sent to
 * ServerUnavailable.aspx or Error.aspx, and the static _IgnoredException lets a caller exempt one
 * exception. Session end clears the session's report folder and its role cache entry.
 */
using Common;
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using TormeVan.Factories;
using TormeVan.CommonUI;
using System.Threading;
using System.Diagnostics;
using System.Security.Principal;
using System.Net.NetworkInformation;
using TormeVan.Common.SessionHelper;
using System.ServiceModel;
using TormeVan.Security;
using AppServer.DataContracts;
using System.Security.Claims;
using System.Web.Security;
using log4net.Config;
using System.IO;
using TormeVan.Common;

namespace TormeVan
{
    /// <summary>
    /// Sends every Trace.Write and Trace.WriteLine call to Log.Info as its own entry, so a Write
    /// followed by a WriteLine produces two log entries rather than one line.
    /// </summary>
    public class WebUITraceListener : System.Diagnostics.TraceListener
    {
        public WebUITraceListener() : base("WebUITraceListener")
        {
        }

        public override sealed void Write(string message)
        {
            Log.Info(message);
        }

        public override sealed void WriteLine(string message)
        {
            Log.Info(message);
        }
    }

    public class Global : System.Web.HttpApplication
    {
        /// <summary>
        /// ASP.NET can create several HttpApplication instances, so this may run more than once;
        /// each run builds a new factory from the configured list and replaces the shared holder's
        /// ViewFactory.
        /// </summary>
        public Global()
        {
            // register all view classes
            var factory = new SelrifenViewFactory();
            var viewClassList = ApplicationConfiguration.Instance.GetFactoryList();
            factory.RegisterEntityList(viewClassList);
            SelrifenFactoriesHolder.Holder.ViewFactory = factory;

            // turn on AutoFlush on all existing trace output streams
            // (this doesn't affect output streams created in the future)
            System.Diagnostics.Trace.AutoFlush = true;
        }

        protected void Application_Start(object sender, EventArgs e)
        {
            // ConfigureAndWatch reloads the log4net settings whenever the config file changes.
            // Log.Logger is set before the trace listener is added, so the first Trace output
            // already reaches log4net.
            XmlConfigurator.ConfigureAndWatch(new FileInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "WebUILogger.config"));
            Log.Logger = new ILogAdapter(log4net.LogManager.GetLogger(typeof(Log)));

            var logger = new WebUITraceListener();
            // Trace.Listeners is shared by the whole AppDomain, so the listener catches Trace
            // output from all code, not just from this class.
            Trace.Listeners.Add(logger);
            Log.Info("Application_Start");

            // stamps the server sessions so expired session removal on application start isn't too aggressive by considering the server restart as the last activity of a session
            ApplicationColdStart.MarkApplicationStart();
        }

        protected void Session_Start(object sender, EventArgs e)
        {
            Log.Info("Session_Start");
            try
            {
                // On success the license bar is enabled below; only a
                // SecurityAccessDeniedException is handled here, and any other exception leaves
                // this handler.
                SessionHelper.InitializeSession(false);
            }
            catch (SecurityAccessDeniedException ex)
            {
                Log.Info($"Session_Start: SecurityAccessDeniedException — redirecting to Login (friendly message). {ex}");
                // Signing out clears the Forms cookie. Redirect with endResponse false, followed
                // by CompleteRequest, skips the rest of the pipeline without aborting the thread,
                // and the return keeps the license bar off.
                FormsAuthentication.SignOut();
                Response.Redirect("~/Login.aspx?reason=accessdenied", false);
                HttpContext.Current.ApplicationInstance.CompleteRequest();
                return;
            }
            MainMaster.IsLicenseBarEnabled = true;
        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {
        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {
            // Runs at the end of every request, including requests that failed, so the per-request
            // connection is not kept past the request.
            ClientExecutorHolder.CloseRequestConnection();
        }

        /// <summary>
        /// With no cookie, or a ticket that is null or expired, User is left as is, so the
        /// export-token check in PostAuthenticateRequest may still apply.
        /// </summary>
        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
            var cookie = Request.Cookies[FormsAuthentication.FormsCookieName];
            if (cookie == null)
                return;

            var ticket = FormsAuthentication.Decrypt(cookie.Value);
            if (ticket == null || ticket.Expired)
                return;

            string name = ticket.Name;
            string sid = null;
            // The prefix match ignores case, so UserData "SID=abc" gives sid "abc"; any other
            // UserData leaves sid null, and the user is signed out below.
            if (!string.IsNullOrWhiteSpace(ticket.UserData) &&
                ticket.UserData.StartsWith("sid=", StringComparison.OrdinalIgnoreCase))
                sid = ticket.UserData.Substring("sid=".Length);

            if (string.IsNullOrWhiteSpace(name) || string.IsNullOrWhiteSpace(sid))
            {
                Log.Info("AuthenticateRequest: Forms ticket missing user name or sid in UserData; signing out.");
                FormsAuthentication.SignOut();
                return;
            }

            // A non-empty authentication type makes IsAuthenticated true; the name claim type is
            // the default NameClaimType, so Identity.Name returns the user name.
            var claims = new ClaimsIdentity("Forms");
            claims.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", name));
            claims.AddClaim(new Claim("http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid", sid));

            var principal = new ClaimsPrincipal(claims);
            HttpContext.Current.User = principal;
            // Setting both HttpContext.User and Thread.CurrentPrincipal means code that reads
            // either one sees the same identity.
            Thread.CurrentPrincipal = principal;
        }

        protected void Application_PostAuthenticateRequest(object sender, EventArgs e)
        {
            // The boolean result is only used for control flow inside the method and is dropped
            // here.
            TryAuthenticateDashboardExportToken();
        }

        /// <summary>
        /// Returns true only when it installs a new principal. Checks run in order: an already
        /// authenticated user, a missing token, a request other than the bootstrap one, the service
        /// call, then the validation fields. Any failed check returns false and leaves the request
        /// as it was.
        /// </summary>
        private bool TryAuthenticateDashboardExportToken()
        {
            // Read before the authentication check only so that a token ignored for an already
            // signed-in user can be logged.
            bool hadExportTokenQuery = !string.IsNullOrWhiteSpace(Request.QueryString["exportToken"]);

            if (HttpContext.Current.User != null &&
                HttpContext.Current.User.Identity != null &&
                HttpContext.Current.User.Identity.IsAuthenticated)
            {
                if (hadExportTokenQuery)
                {
                    Log.Info("PostAuthenticateRequest: skip — already authenticated; exportToken not applied. User=" +
                        HttpContext.Current.User.Identity.Name);
                }
                return false;
            }

            var exportToken = Request.QueryString["exportToken"];
            if (string.IsNullOrWhiteSpace(exportToken))
                return false;

            if (!IsDashboardPdfExportBootstrapRequest(Request, out var rejectDetail))
            {
                Log.Info("PostAuthenticateRequest: skip — not dashboard PDF bootstrap. " + rejectDetail);
                return false;
            }

            DashboardExportTokenValidationResult validation = null;
            PelroRix.Server1Client client = null;
            try
            {
                // A new client is built for each token, from the endpoint name in appSettings; the
                // finally block closes it on every path, including the returns inside the catch
                // blocks.
                client = new PelroRix.Server1Client(ConfigurationManager.AppSettings["EndpointConfigurationName"]);
                WcfClientConfigurer.EnsureHeadersBehavior(client);
                client.Open();
                validation = client.ValidateDashboardExportToken(exportToken);
            }
            catch (FaultException<AppServer.FaultContracts.UnauthorizedFault> fuEx)
            {
                Log.Error("PostAuthenticateRequest: ValidateDashboardExportToken fault: " + fuEx.Message);
                return false;
            }
            catch (CommunicationException cEx)
            {
                Log.Error("PostAuthenticateRequest: ValidateDashboardExportToken communication error: " + cEx.Message);
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("PostAuthenticateRequest: ValidateDashboardExportToken failed: " + ex.Message);
                return false;
            }
            finally
            {
                CloseOrAbortServiceClient(client);
            }

            // Both a null result and Success false are rejected; only the second case has an
            // ErrorMessage to log.
            if (validation == null || !validation.Success)
            {
                Log.Error("PostAuthenticateRequest: invalid exportToken: " + (validation == null ? "null" : validation.ErrorMessage));
                return false;
            }

            if (string.IsNullOrWhiteSpace(validation.UserName) || string.IsNullOrWhiteSpace(validation.Sid))
            {
                Log.Error("PostAuthenticateRequest: exportToken validated but UserName or Sid is missing.");
                return false;
            }

            // Builds the same two claims as the cookie path in Application_AuthenticateRequest, so
            // requests authenticated either way look the same to later code.
            var claims = new ClaimsIdentity("Forms");
            claims.AddClaim(new Claim("http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name", validation.UserName));
            claims.AddClaim(new Claim(
                "http://schemas.microsoft.com/ws/2008/06/identity/claims/primarysid",
                validation.Sid));

            var principal = new ClaimsPrincipal(claims);
            HttpContext.Current.User = principal;
            Thread.CurrentPrincipal = principal;
            // Later requests carry this cookie and are authenticated in
            // Application_AuthenticateRequest, so they need no exportToken.
            IssueFormsCookie(validation.UserName, validation.Sid);
            Log.Info("PostAuthenticateRequest: exportToken accepted; Forms identity issued for " + validation.UserName);
            return true;
        }

        /// <summary>
        /// Close is a graceful shutdown, but a faulted channel has to be aborted instead. If Close
        /// throws a communication or timeout error the client is aborted. Any other error also
        /// leads to an abort, and an exception thrown by that abort is suppressed.
        /// </summary>
        private static void CloseOrAbortServiceClient(ICommunicationObject client)
        {
            if (client == null)
                return;
            try
            {
                if (client.State == CommunicationState.Faulted)
                    client.Abort();
                else
                    client.Close();
            }
            catch (CommunicationException)
            {
                client.Abort();
            }
            catch (TimeoutException)
            {
                client.Abort();
            }
            catch
            {
                try
                {
                    client.Abort();
                }
                catch
                {
                    // ignore
                }
            }
        }

        /// <summary>
        /// Require dashboardPdfExport=1 and the Default document (not an arbitrary ?exportToken on WebResource or other pages).
        /// </summary>
        private static bool IsDashboardPdfExportBootstrapRequest(HttpRequest request, out string rejectDetail)
        {
            // rejectDetail is filled only to explain a rejection in the log; on success it stays
            // null.
            rejectDetail = null;
            if (request == null)
            {
                rejectDetail = "request is null.";
                return false;
            }

            var path = request.Path ?? string.Empty;
            // For example, Path "/app/default.ASPX" gives "default.ASPX", which passes because the
            // comparison ignores case.
            var fileName = GetPathFileName(path);
            if (!string.Equals(fileName, "Default.aspx", StringComparison.OrdinalIgnoreCase))
            {
                rejectDetail = "path=" + path + ", fileName=" + fileName + " (expected Default.aspx).";
                return false;
            }

            var flag = request.QueryString["dashboardPdfExport"];
            if (string.IsNullOrWhiteSpace(flag))
            {
                rejectDetail = "path=" + path + ", dashboardPdfExport is missing or empty.";
                return false;
            }

            // The flag is trimmed and then compared exactly, so " 1 " passes but "true" or "01"
            // are rejected.
            if (!string.Equals(flag.Trim(), "1", StringComparison.Ordinal))
            {
                rejectDetail = "path=" + path + ", dashboardPdfExport=" + flag.Trim() + " (expected 1).";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the text after the last '/': "/a/Default.aspx" gives "Default.aspx", "/a/" gives
        /// "", and a path with no slash is returned whole.
        /// </summary>
        private static string GetPathFileName(string path)
        {
            if (string.IsNullOrEmpty(path))
                return string.Empty;
            var lastSep = path.LastIndexOf('/');
            if (lastSep < 0)
                return path;
            return path.Substring(lastSep + 1);
        }

        private static void IssueFormsCookie(string userName, string sid)
        {
            var context = HttpContext.Current;
            // Without a current context no cookie is written, but the caller has already set the
            // principal for this request.
            if (context == null)
                return;

            // The ticket lasts five minutes from issue and is not persistent, so the cookie ends
            // with the browser session; its UserData uses the "sid=" format that
            // Application_AuthenticateRequest parses.
            var ticket = new FormsAuthenticationTicket(
                version: 1,
                name: userName,
                issueDate: DateTime.Now,
                expiration: DateTime.Now.AddMinutes(5),
                isPersistent: false,
                userData: "sid=" + sid,
                cookiePath: FormsAuthentication.FormsCookiePath);
            var encrypted = FormsAuthentication.Encrypt(ticket);
            // HttpOnly keeps scripts from reading the cookie; Secure is set only when the request
            // came over HTTPS.
            var cookie = new HttpCookie(FormsAuthentication.FormsCookieName, encrypted)
            {
                // Cross-tab browser downloads are fine without SameSite=None.
                // Forcing None on plain HTTP deployments makes Chrome reject the cookie.
                HttpOnly = true,
                Secure = WebRequestHttps.IsHttpsRequest(context.Request)
            };
            context.Response.Cookies.Add(cookie);
        }

        /// <summary>
        /// One static slot shared by all requests and threads. Each call replaces the previous
        /// value, and Application_Error clears it after a match or after handling an error.
        /// </summary>
        private static Exception _IgnoredException;
        public static void RegisterIgnoredException(Exception ex)
        {
            _IgnoredException = ex;
        }

        /// <summary>
        /// Logs each error. A chain that contains the registered exception ends handling with no
        /// transfer, and a server-unavailable chain redirects to ServerUnavailable.aspx; all other
        /// errors transfer to Error.aspx.
        /// </summary>
        protected void Application_Error(object sender, EventArgs e)
        {
            try
            {
                Log.Error("Processing unhandled exception in Global.Application_Error");
                if (HttpContext.Current.AllErrors.Count() > 0)
                {
                    foreach (Exception ex in HttpContext.Current.AllErrors)
                    {
                        Log.Error(ex);

                        if (_IgnoredException != null)
                        {
                            // The predicate compares references, so only that same exception
                            // object, found anywhere in the chain that FindException searches,
                            // counts as a match.
                            if (ExceptionHelper.FindException(ex, candidate => candidate == _IgnoredException) != null)
                            {
                                _IgnoredException = null;
                                return;
                            }
                        }

                        var exception = ExceptionHelper.FindServerUnavailableException(ex);
                        if (exception != null)
                        {
                            // An unsupported-version fault adds unsupported_db_ver=true and the
                            // fault message, URL-encoded, to the query string.
                            if (exception is FaultException<AppServer.FaultContracts.UnsupportedVersionFault>)
                            {
                                HttpContext.Current.Response.Redirect
                                    ("~/ServerUnavailable.aspx?unsupported_db_ver=true&error_message=" +
                                     Server.UrlEncode(exception.Message));
                            }
                            else
                            {
                                // chsql=true is added only when the fault is a SQLServerFault
                                // whose Detail.IsAdmin is true; every other server-unavailable
                                // case redirects with no query string.
                                bool changeSqlPasswordAdmin = exception is FaultException<AppServer.FaultContracts.SQLServerFault> &&
                                    (exception as FaultException<AppServer.FaultContracts.SQLServerFault>).Detail.IsAdmin;
                                HttpContext.Current.Response.Redirect("~/ServerUnavailable.aspx" + (changeSqlPasswordAdmin ? "?chsql=true" : ""));
                            }
                            return;
                        }
                    }
                }
                // The slot is cleared even when no error matched it, so a registration lasts for
                // at most one error.
                _IgnoredException = null;
                Server.Transfer("~/Error.aspx");

            }

            catch (Exception ee)
            {
                if (ee != null && ee.Message != null && ee.StackTrace != null)
                {
                    Log.Error("Application_Error: Exception while handling error.\n"
                                              + ee.Message + "\nTrace: "
                                              + ee.StackTrace);
                }
                // If handling the error throws, the exception is logged when it has a message and
                // a stack trace, and the request still goes to Error.aspx.
                Server.Transfer("~/Error.aspx");
            }

        }

        protected void Session_End(object sender, EventArgs e)
        {
            // Capture session id before members go away — HttpContext.Current may be unavailable during Session_End and causes ArgumentNullException.
            string sessionIdForExportCache = null;
            try
            {
                // The session ID is read first from HttpContext and then from the Session
                // property; each attempt is wrapped so that a failure leaves the ID null.
                var sid = HttpContext.Current?.Session?.SessionID;
                if (sid == null)
                {
                    try { sid = Session?.SessionID; } catch { }
                }
                sessionIdForExportCache = sid;
            }
            catch { }

            if (HttpContext.Current == null)
            {
                Log.Info("Skipped deleting report cache because HttpContext.Current is null. Possibly the session has expired");
            }
            else
            {
                try
                {
                    // Removes %TEMP%\Reports\<sessionId>. Any failure is only logged, and session
                    // end goes on.
                    Directory.Delete(Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "Reports\\" + HttpContext.Current.Session.SessionID));
                }
                catch (Exception)
                {
                    Log.Error("Session_End: Couldn't delete file cache for " + HttpContext.Current.Session.SessionID);
                }
            }

            try
            {
                // Runs whether or not a context was present, with the ID captured earlier, which
                // may be null.
                SelrifenUI.InvalidateMostPrivilegedRoleCache(sessionIdForExportCache);
            }
            catch (Exception ex)
            {
                Log.Warn("Session_End: InvalidateMostPrivilegedRoleCache failed (continuing). " + ex.Message);
            }
            Log.Info("Session_End");
        }

        protected void Application_End(object sender, EventArgs e)
        {
            Log.Info("Application_End");
        }
    }
}
