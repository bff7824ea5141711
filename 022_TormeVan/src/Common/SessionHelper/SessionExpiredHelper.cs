using System;
using System.Globalization;
using System.Web;

namespace TormeVan.Common.SessionHelper
{
    /// <summary>
    /// Some fairly simple methods for tracking whether a user session has expired.
    /// The session start time is stored in a cookie. If the number of minutes that
    /// have elapsed since the cookie creation time exceed the session timeout
    /// (or the default), then assume the session has expired.
    /// </summary>
    public class SessionExpiredHelper
    {
        private const string SessionStartCookie = "starttime";
        private const string SessionStartCookiePath = "/";
        private const string SessionTimeoutPageName = "SessionTimeout.aspx";
        private const int DefaultSessionTimeoutMinutes = 20;

        public string SessionTimeoutPage
        {
            get { return SessionTimeoutPageName; }
        }

        public bool SessionHasExpired
        {
            get
            {
                // No cookie means no recorded start time, so the session is treated as not
                // expired.
                HttpCookie cookie = HttpContext.Current.Request.Cookies?[SessionStartCookie];
                if (cookie == null)
                    return false;

                // Defensive parse: if the cookie has been tampered with or is malformed,
                // treat it as absent rather than throwing on every page request.
                if (!DateTimeOffset.TryParseExact(cookie.Value, "o", CultureInfo.InvariantCulture,
                                                  DateTimeStyles.RoundtripKind, out DateTimeOffset starttimeOffset))
                {
                    global::Common.Log.Warn("SessionHasExpired: invalid starttime cookie format; ignoring timeout check for this request.");
                    return false;
                }

                // Falls back to 20 minutes when there is no session, and also when the timeout is
                // zero or negative. Example: started 10:00 UTC, timeout 20, expires after 10:20.
                int timeoutMinutes = HttpContext.Current?.Session?.Timeout ?? DefaultSessionTimeoutMinutes;
                if (timeoutMinutes <= 0)
                    timeoutMinutes = DefaultSessionTimeoutMinutes;
                TimeSpan sessionTimeout = TimeSpan.FromMinutes(timeoutMinutes);

                return (DateTimeOffset.UtcNow - starttimeOffset) > sessionTimeout;
            }
        }

        public void SetSessionCookie()
        {
            // Path "/" makes the cookie visible to every page, and clearing must use the same path
            // to overwrite it.
            HttpCookie cookie = new HttpCookie(SessionStartCookie, DateTimeOffset.UtcNow.ToString("o", CultureInfo.InvariantCulture))
            {
                Path = SessionStartCookiePath
            };
            // Marked Secure only for HTTPS requests so the cookie still works over plain HTTP.
            cookie.Secure = WebRequestHttps.IsHttpsRequest(HttpContext.Current.Request);
            HttpContext.Current.Response.Cookies.Add(cookie);
        }

        public void ClearSessionCookie()
        {
            ClearSessionCookieIfPresent();
        }

        /// <summary>
        /// Static so it can run without an instance; does nothing when there is no current
        /// response.
        /// </summary>
        public static void ClearSessionCookieIfPresent()
        {
            HttpResponse response = HttpContext.Current?.Response;
            if (response == null)
            {
                return;
            }

            HttpRequest request = HttpContext.Current?.Request;
            HttpCookie cookie = new HttpCookie(SessionStartCookie, string.Empty)
            {
                Path = SessionStartCookiePath,
                Expires = DateTime.Now.AddYears(-1)
            };
            cookie.Secure = WebRequestHttps.IsHttpsRequest(request);
            response.Cookies.Add(cookie);
        }
    }
}
