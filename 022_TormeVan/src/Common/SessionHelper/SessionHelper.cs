/*
 * Builds a per-user SavedReportsContainer and keeps it in the ASP.NET session, creating it only
 * for authenticated requests. EnsureInitialized calls InitializeSession only when session state
 * exists and holds no container. InitializeSession first validates the user through CheckUser. It
 * then loads UI metadata, licenses and the date format, retrying once during the cold-start
 * window. It stores the new container, disposes the old one, and either refreshes the session
 * cookie or redirects a timed-out session to the login page. Most failures are recorded in the
 * container's exception list instead of propagating, so a page can still render.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Security;
using SharedCommon.Constants;
using Common;
using System.Threading;


namespace TormeVan.Common.SessionHelper
{
   public static class SessionHelper
    {
       /// <summary>
       /// Static, so one helper is shared by all requests and users; it is created lazily by the
       /// first InitializeSession call that gets past CheckUser.
       /// </summary>
       private static SessionExpiredHelper _sessionExpiredHelper;
       /// <summary>
       /// Wrapped in a BaseUIException by the cold-start loader whenever critical configuration
       /// cannot be loaded.
       /// </summary>
       private const string SessionInitRetryMessage =
           "The application is still initializing. Please retry in a few seconds.";
       /// <summary>
       /// Reads and writes the container under the session key "SessionContainer". Outside a
       /// request, or without session state, the getter returns null and the setter does nothing,
       /// so callers must handle a null container.
       /// </summary>
       public static SavedReportsContainer Container
       {
           get
           {
               var current = System.Web.HttpContext.Current;
               if (current == null)
               {
                   return null;
               }

               var session = current.Session;
               if (session == null)
               {
                   return null;
               }

               return session["SessionContainer"] as SavedReportsContainer;
           }
           private set
           {
               var current = System.Web.HttpContext.Current;
               if (current == null)
               {
                   return;
               }

               var session = current.Session;
               if (session == null)
               {
                   return;
               }

               session["SessionContainer"] = value;
           }
       }
       /// <summary>
       /// Null until InitializeSession has passed CheckUser at least once.
       /// </summary>
       public static SessionExpiredHelper ExpiredHelper
       {
           get { return _sessionExpiredHelper; }
       }
       /// <summary>
       /// Null when no container has been stored yet.
       /// </summary>
       public static SessionExceptionContainer ExceptionContainer
       {
           get
           {
               SavedReportsContainer c = Container;
               return c != null ? c.SessionExceptionContainer : null;
           }
       }

       /// <summary>
       /// Returns without touching the session unless the current request has an authenticated
       /// user. Each call replaces any existing container with a fresh one, so callers that only
       /// need a container once should go through EnsureInitialized.
       /// </summary>
       public static void InitializeSession(bool resetExpiration)
       {
           if (HttpContext.Current == null || HttpContext.Current.User == null || !HttpContext.Current.Request.IsAuthenticated)
               return;

            // Captured before any work, so that the old container can be disposed after
            // replacement, or put back by the catch block if the new one was never stored.
            var previousContainer = Container;
            try
            {
                CheckUser();
                if (_sessionExpiredHelper == null)
                {
                    _sessionExpiredHelper = new SessionExpiredHelper();
                }
                // The container is filled completely before it is stored, so the session never
                // holds a half-built one.
                var container = new SavedReportsContainer();
                UMPConfig umpConfiguration;
                string vpConnectDateFormat;
                // Throws a BaseUIException with the retry message if loading fails outside the
                // cold-start window, or fails twice within it; the catch block below then records
                // that exception.
                LoadCriticalSessionConfigurationWithColdStartRetry(out umpConfiguration, out vpConnectDateFormat);
                var imgLogo = ModuleLicenseUtil.GetProductLogo();
                // The product logo is handed to the browser as a site-wide cookie named imgLogo.
                var cookie = new HttpCookie("imgLogo", imgLogo);
                cookie.Path = "/";
                HttpContext.Current.Response.Cookies.Add(cookie);
	            container.VpConnectDateFormat = vpConnectDateFormat;
                // An empty or missing configured format falls back to "ISO". The value is then
                // upper-cased, so "iso" and "ISO" give the same key for the date-pattern lookups
                // in ApplicationConfiguration.
                if (String.IsNullOrEmpty(container.VpConnectDateFormat))
                {
                    container.VpConnectDateFormat = "ISO";
                }
                container.VpConnectDateFormat = container.VpConnectDateFormat.ToUpperInvariant();

                // The old container is disposed only after the new one has been stored, so
                // Container is never left pointing at a disposed object.
                UserConfig.Current.Configuration = umpConfiguration;
                Container = container;
                
                // Explicitly dispose previous container for faster cleanup
                if (previousContainer is IDisposable disposablePrevious)
                {
                    try { disposablePrevious.Dispose(); }
                    catch (Exception) { /* Ignore disposal errors */ }
                }

                //session is expired
                if (resetExpiration)
                {
                    // With resetExpiration set, the expiry check is skipped and the session cookie
                    // is simply refreshed.
                    ExpiredHelper.SetSessionCookie();
                } 
                else if (ExpiredHelper.SessionHasExpired)
                {
                    // The return path is the current path and query, or Default.aspx when the URL
                    // is unavailable. A path containing Login.aspx is replaced by Default.aspx so
                    // the user is not sent back to the login page. For example,
                    // /Reports/View.aspx?id=3 becomes ~/Reports/View.aspx?id=3, URL-encoded.
                    var returnUrl = HttpContext.Current.Request.Url?.PathAndQuery ?? "Default.aspx";
                    if (returnUrl.IndexOf("Login.aspx", StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        returnUrl = "Default.aspx";
                    }
                    var encodedReturnUrl = HttpContext.Current.Server.UrlEncode("~/" + returnUrl.TrimStart('/'));
                    // Redirect with endResponse false does not abort the thread; CompleteRequest
                    // then skips the remaining pipeline stages.
                    HttpContext.Current.Response.Redirect("~/Login.aspx?reason=timeout&ReturnUrl=" + encodedReturnUrl, false);

                    HttpContext.Current.ApplicationInstance.CompleteRequest();
                }
                else
                {
                    ExpiredHelper.SetSessionCookie();
                }
            }
            catch (Exception exc)
            {
                // Three kinds of error propagate to the caller: server-unavailable errors (unless
                // the request is already for ServerUnavailable.aspx), invalid UI metadata faults,
                // and access-denied errors. Every other exception is stored for later display.
                if (((ExceptionHelper.IsServerUnavailableException(exc))
                     && !HttpContext.Current.Request.Path.Contains("ServerUnavailable.aspx")) ||
                    (exc is System.ServiceModel.FaultException<AppServer.FaultContracts.InvalidUIXMLMetadataFault>) ||
                    (exc is global::Common.SecurityAccessDeniedException))
                {
                    throw;
                }

                // If the failure happened before the new container was stored, the previous
                // container is put back, or an empty one is created, so the exception has
                // somewhere to be registered.
                var container = Container;
                if (container == null)
                {
                    container = previousContainer ?? new SavedReportsContainer();
                    Container = container;
                }
                container.SessionExceptionContainer.RegisterException(exc);
            }
	   }

       /// <summary>
       /// Makes three remote calls: UI XML metadata, product licenses and the VpConnectDateFormat
       /// parameter. The metadata and licenses are deserialized together with the current session
       /// and request.
       /// </summary>
       private static void LoadCriticalSessionConfiguration(out UMPConfig config, out string vpConnectDateFormat)
       {
           var umpConfigData = ClientExecutorHolder.Holder.Client.GetUIXMLMetadata();
           var licenses = ClientExecutorHolder.Holder.Client.GetProductLicenses();
           config = UMPConfigurationManager.DeserializeUMPConfig(
               umpConfigData,
               licenses,
               HttpContext.Current.Session,
               HttpContext.Current.Request);

           vpConnectDateFormat = ClientExecutorHolder.Holder.Client.GetConfigParam(
               "VpConnectDateFormat",
               false);
       }

       /// <summary>
       /// Outside the cold-start window, any failure becomes a BaseUIException at once. Inside it,
       /// the load is retried once after 750 ms, and a second failure is wrapped the same way. The
       /// causing exception is kept as the inner exception.
       /// </summary>
       private static void LoadCriticalSessionConfigurationWithColdStartRetry(
           out UMPConfig config,
           out string vpConnectDateFormat)
       {
           try
           {
               LoadCriticalSessionConfiguration(out config, out vpConnectDateFormat);
           }
           catch (Exception firstException)
           {
               if (!ApplicationColdStart.IsWithinColdStartWindow())
               {
                   Log.Warn("InitializeSession: critical metadata/license/config load failed; deferring with retry state.");
                   throw new BaseUIException(SessionInitRetryMessage, firstException);
               }

               Log.Warn("InitializeSession: transient metadata/license/config failure during cold start; retrying once. " + firstException.Message);
               Thread.Sleep(750);

               try
               {
                   LoadCriticalSessionConfiguration(out config, out vpConnectDateFormat);
               }
               catch (Exception retryException)
               {
                   Log.Warn("InitializeSession: cold-start retry failed; deferring with retry state. " + retryException.Message);
                   throw new BaseUIException(SessionInitRetryMessage, retryException);
               }
           }
       }

       /// <summary>
       /// Inside the cold-start window, the recognition call is retried once after 750 ms when it
       /// returns false or throws, and the retry's result or exception is final. Outside the
       /// window, false is returned as is and exceptions are rethrown unchanged.
       /// </summary>
       private static bool FormsPrincipalRecognizedInSelrifenWithColdStartRetry(string sid, string name)
       {
           try
           {
               if (ClientExecutorHolder.Holder.Client.PrincipalRecognizedInSelrifen(sid, name))
               {
                   return true;
               }

               if (!ApplicationColdStart.IsWithinColdStartWindow())
               {
                   return false;
               }

               Log.Info("InitializeSession: cold-start retry PrincipalRecognizedInSelrifen after false result.");
               Thread.Sleep(750);
               return ClientExecutorHolder.Holder.Client.PrincipalRecognizedInSelrifen(sid, name);
           }
           catch (Exception ex)
           {
               if (!ApplicationColdStart.IsWithinColdStartWindow())
               {
                   throw;
               }

               Log.Warn("InitializeSession: cold-start retry PrincipalRecognizedInSelrifen after exception: " + ex.Message);
               Thread.Sleep(750);
               return ClientExecutorHolder.Holder.Client.PrincipalRecognizedInSelrifen(sid, name);
           }
       }

       /// <summary>
       /// Forms-authenticated users must have a SID and be recognized through
       /// PrincipalRecognizedInSelrifen, or access is denied. All other users are checked by their
       /// Windows identity against the server's user list.
       /// </summary>
       private static void CheckUser()
       {
           if (HttpContext.Current?.User?.Identity != null
               && string.Equals(HttpContext.Current.User.Identity.AuthenticationType, "Forms", StringComparison.OrdinalIgnoreCase))
           {
               var sidF = SelrifenIdentity.GetUserSid();
               var nameF = SelrifenIdentity.GetUserName();
               if (string.IsNullOrWhiteSpace(sidF))
               {
                   Log.Info("SecurityAccessDeniedException fired! (Forms: missing user SID — cannot validate against Selrifen/AD)");
                   throw new global::Common.SecurityAccessDeniedException();
               }

               if (!FormsPrincipalRecognizedInSelrifenWithColdStartRetry(sidF, nameF))
               {
                   Log.Info("SecurityAccessDeniedException fired! (Forms: PrincipalRecognizedInSelrifen / AD group membership)");
                   throw new global::Common.SecurityAccessDeniedException();
               }

               return;
           }

           // The identity comes from WindowsIdentity.GetCurrent, that is, the identity the current
           // thread runs under.
           var winIdentity = System.Security.Principal.WindowsIdentity.GetCurrent();
           var userList = ClientExecutorHolder.Holder.Client.GetUserList();
           var userEntity =
               userList.FirstOrDefault(
                   ue => ue.SID == winIdentity.User.Value);
           Log.Info(String.Format("Login: User SID \"{0}\"", winIdentity.User.Value));
           // An unknown user is registered through the first of their Windows groups that appears
           // in the user list. The user is added to that entry's Group with their email, and zones
           // are copied from the group's SID to the user's SID. If no group matches, nothing is
           // added and no access denial is raised.
           if (userEntity == null)
           {
               foreach (var group in winIdentity.Groups)
               {
                   Log.Info(String.Format("Login: Windows Group SID {0}", group.Value));
                   var groupEntity =
                       userList.FirstOrDefault(
                           ue => ue.SID == group.Value);
                   if (groupEntity != null)
                   {
                       Log.Info(String.Format("Login:Group found, SID: {0}, Name: {1}", groupEntity.SID, groupEntity.Name));
                       var groupName = groupEntity.Group;
                       var winUserEmail = GetUserEmail(winIdentity);
                       var userList1 = new[] { new AppServer.DataContracts.UserInfo { Name = winIdentity.Name, EMail = winUserEmail, Group = groupName, SID = winIdentity.User.Value, UserGroupID = groupEntity.ID } };

                       ClientExecutorHolder.Holder.Client.AddUsers(groupName, userList1);
                       ClientExecutorHolder.Holder.Client.CopyZonesBetweenUsers(group.Value, winIdentity.User.Value);
                       break;
                   }
               }
           }
           else if (userEntity.UserGroupID != null)
           {
               // A known user with a UserGroupID must still belong to that Windows group. The
               // group's SID is found by matching UserGroupID against the list's IDs and is
               // compared with each of the user's group SIDs; no match denies access. A known user
               // without a UserGroupID passes unchecked.
               var grpSid = userList.FirstOrDefault(ue => ue.ID == userEntity.UserGroupID)?.SID;
               var isGrpMember = false;
               foreach (var grp in winIdentity.Groups)
               {
                   isGrpMember = grp.Value == grpSid;
                   if (isGrpMember) break;
               }
               if (!isGrpMember)
               {
                   Log.Info("SecurityAccessDeniedException fired!");
                   throw new global::Common.SecurityAccessDeniedException();
               }
           }
       }


       /// <summary>
       /// Logs the error and returns null instead of throwing when the directory lookup fails.
       /// </summary>
       public static string GetUserEmail(System.Security.Principal.WindowsIdentity windowsIdentity)
       {
         
           try
           {
                return ClientExecutorHolder.Holder.Client.GetUserEmailFromActiveDirectory(windowsIdentity.Name, windowsIdentity.User.Value);
           }
           catch (Exception e)
           {
               Log.Error("Error getting user email.",e);
               return null;
           }

       }  

       /// <summary>
       /// Ensures the session container/license/config are initialized.
       /// </summary>
       public static void EnsureInitialized(bool resetExpiration)
       {
           var current = System.Web.HttpContext.Current;
           if (current == null || current.Session == null)
           {
               return;
           }

           // An existing container means the session is already set up, so the expiry check and
           // cookie refresh in InitializeSession are skipped as well.
           if (Container != null)
           {
               return;
           }

            InitializeSession(resetExpiration);
       }
    }
}
