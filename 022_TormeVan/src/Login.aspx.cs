using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;

namespace TormeVan
{
    public partial class Login : Page
    {
        /// <summary>
        /// The Win32 logon failure code that LogonUser reports for a wrong password or unknown
        /// user; BtnLogin_Click maps it to the incorrect-credentials message.
        /// </summary>
        private const int Win32ErrorLogonFailure = 1326;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the first GET sets the info text; reason arrives with redirects such as
                // Logout's reason=logout and is matched regardless of case.
                string reason = Request.QueryString["reason"];

                if (!string.IsNullOrEmpty(reason) &&
                    reason.Equals("accessdenied", StringComparison.OrdinalIgnoreCase))
                {
                    LblInfo.Text = "Log in to Selrifen Enterprise with your Active Directory credentials.";
                    // Line breaks in the resource text are flattened to spaces so the label shows
                    // one line of text.
                    LblResult.Text = Resources.Exceptions.AccessDenied
                        .Replace("\r\n", " ")
                        .Replace("\n", " ")
                        .Trim();
                    return;
                }

                if (!string.IsNullOrEmpty(reason) &&
                    (reason.Equals("logout", StringComparison.OrdinalIgnoreCase) ||
                     reason.Equals("timeout", StringComparison.OrdinalIgnoreCase) ||
                     reason.Equals("sessionexpired", StringComparison.OrdinalIgnoreCase)))
                {
                    LblInfo.Text = "You have been logged out of Selrifen Enterprise. Log in again with your Active Directory credentials.";
                    return;
                }

                LblInfo.Text = "Log in to Selrifen Enterprise with your Active Directory credentials.";
            }
        }

        protected void BtnLogin_Click(object sender, EventArgs e)
        {
            LblResult.Text = string.Empty;

            // The user name is trimmed but the password is passed exactly as typed; a
            // whitespace-only password is still rejected below.
            string inputUser = TxtUser.Text?.Trim();
            string password = TxtPassword.Text;

            if (string.IsNullOrWhiteSpace(inputUser) || string.IsNullOrWhiteSpace(password))
            {
                LblResult.Text = "Missing username or password.";
                return;
            }

            try
            {
                string domainUser;
                // Throws Win32Exception when LogonUser fails, which the outer catch turns into a
                // message.
                string sidString = WinLogon.ValidateAndGetSid(inputUser, password, out domainUser);

                // An empty SID or name after a successful logon is shown to the user as wrong
                // credentials.
                if (string.IsNullOrWhiteSpace(sidString) || string.IsNullOrWhiteSpace(domainUser))
                {
                    global::Common.Log.Warn("Login: empty SID or canonical after successful Win32 logon. "
                        + BuildLoginAttemptContext(inputUser, domainUser));
                    LblResult.Text = "Username or password is incorrect";
                    return;
                }

                bool isUserAuthenticated = false;
                try
                {
                    // Service failures are caught here so they are logged with the canonical name,
                    // which the outer catch does not have.
                    isUserAuthenticated = ClientExecutorHolder.Holder.Client.PrincipalRecognizedInSelrifen(sidString, domainUser);
                }
                catch (Exception ex)
                {
                    global::Common.Log.Error("Login: PrincipalRecognizedInSelrifen failed; "
                        + BuildLoginAttemptContext(inputUser, domainUser), ex);
                    if (ExceptionHelper.FindServerUnavailableException(ex) != null)
                    {
                        // Selrifen Service host unavailable or PelroRix not running
                        LblResult.Text = Resources.Texts.ServerUnavailable_HeaderText;
                        return;
                    }

                    LblResult.Text = Resources.Texts.Login_SignInCouldNotComplete;
                    return;
                }

                // Uses the same text as a wrong password, so both cases look alike to the user.
                if (!isUserAuthenticated)
                {
                    global::Common.Log.Warn("Login: principal not recognized in Selrifen (AD OK). "
                        + BuildLoginAttemptContext(inputUser, domainUser));
                    LblResult.Text = "Username or password is incorrect";
                    return;
                }

                global::Common.Log.Info("Login: principal recognized; continuing sign-in. "
                    + BuildLoginAttemptContext(inputUser, domainUser));

                // Runs only after both checks pass; cached reports and the client connection are
                // reset after the new session and ticket are set.
                SignInWithSid(domainUser, sidString);

                SessionExpiredHelper.ClearSessionCookieIfPresent();
                ClientExecutorHolder.Holder.CloseConnection();
                UserConfig.Current.Reports = null;

                string returnUrl = Request.QueryString["ReturnUrl"];
                // LegacyReturnHash is a hidden field posted with the form;
                // NormalizeLegacyReturnHash returns null unless its value starts with #&&.
                string safeHash = NormalizeLegacyReturnHash(LegacyReturnHash?.Value);

                if (!string.IsNullOrWhiteSpace(returnUrl) && UrlIsLocalToHost(returnUrl))
                {
                    if (!string.IsNullOrWhiteSpace(safeHash) && IsRootLikeReturnUrl(returnUrl))
                    {
                        RedirectWithoutThreadAbort("~/Default.aspx" + safeHash);
                    }
                    else
                    {
                        RedirectWithoutThreadAbort(returnUrl);
                    }
                    return;
                }

                if (!string.IsNullOrWhiteSpace(safeHash))
                {
                    RedirectWithoutThreadAbort("~/Default.aspx" + safeHash);
                    return;
                }

                // Default target when neither a local ReturnUrl nor a usable hash was posted.
                RedirectWithoutThreadAbort("~/Default.aspx#&&TargetView=NewDashboard");
            }
            catch (Exception ex)
            {
                // The server-unavailable check comes first, so such a cause wins over the Win32
                // check below.
                if (ExceptionHelper.FindServerUnavailableException(ex) != null)
                {
                    global::Common.Log.Warn("Login: server unavailable during sign-in. "
                        + BuildLoginAttemptContext(inputUser));
                    LblResult.Text = Resources.Texts.ServerUnavailable_HeaderText;
                    return;
                }

                // Only error 1326 counts as bad credentials; other Win32 codes fall to the generic
                // message.
                if (ex is Win32Exception win32 && win32.NativeErrorCode == Win32ErrorLogonFailure)
                {
                    global::Common.Log.Info("Login: Win32 logon failure (bad credentials or unknown user). "
                        + BuildLoginAttemptContext(inputUser));
                    LblResult.Text = "Username or password is incorrect";
                }
                else
                {
                    global::Common.Log.Error("Login: unexpected error during sign-in; "
                        + BuildLoginAttemptContext(inputUser), ex);
                    LblResult.Text = Resources.Texts.Login_SignInCouldNotComplete;
                }
            }
        }

        protected void BtnLogin_ServerClick(object sender, EventArgs e)
        {
            // Gives a server-click event the same handling as the click handler.
            BtnLogin_Click(sender, e);
        }

        /// <summary>
        /// Redirects without ending the response through Thread.Abort, which pollutes the event log.
        /// </summary>
        private void RedirectWithoutThreadAbort(string url)
        {
            // false leaves the response running; CompleteRequest then skips the rest of the
            // pipeline, but page code after the call still runs, so callers return right after.
            Response.Redirect(url, false);
            Context.ApplicationInstance.CompleteRequest();
        }

        /// <summary>
        /// True only for same-application paths (prevents open-redirect via absolute URLs or protocol-relative URLs).
        /// </summary>
        private static bool UrlIsLocalToHost(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                return false;
            }

            return (url[0] == '/' && (url.Length == 1 || (url[1] != '/' && url[1] != '\\'))) ||
                   (url.Length > 1 && url[0] == '~' && url[1] == '/');
        }

        /// <summary>
        /// When ReturnUrl is just the application root, combine it with the client legacy hash if present.
        /// </summary>
        private static bool IsRootLikeReturnUrl(string returnUrl)
        {
            if (string.IsNullOrWhiteSpace(returnUrl))
            {
                return false;
            }

            return string.Equals(returnUrl, "/", StringComparison.Ordinal) ||
                   string.Equals(returnUrl, "~/", StringComparison.Ordinal) ||
                   string.Equals(returnUrl, "/Default.aspx", StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(returnUrl, "~/Default.aspx", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Accepts values like #&&TargetView=Gantt and #&&TargetView=ReportDetail&&Id=498. Returns null if the value is unsafe.
        /// </summary>
        private static string NormalizeLegacyReturnHash(string hashValue)
        {
            if (string.IsNullOrWhiteSpace(hashValue))
            {
                return null;
            }

            // Example: "  #&&TargetView=Gantt " becomes "#&&TargetView=Gantt" and
            // "#TargetView=Gantt" gives null; past the prefix the content is not checked, only cut
            // to 2048 characters.
            string trimmed = hashValue.Trim();
            if (!trimmed.StartsWith("#&&", StringComparison.Ordinal))
            {
                return null;
            }

            if (trimmed.Length > 2048)
            {
                return trimmed.Substring(0, 2048);
            }

            return trimmed;
        }

        /// <summary>
        /// Shortens a username or email for log lines (GDPR-friendlier than full identifiers in files).
        /// </summary>
        private static string MaskForLog(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return "(empty)";
            }

            // Keeps at most the first two and last two characters: ab gives **, abcd gives a***,
            // and administrator (13 characters) gives ad*********or with 9 stars.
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

        private static string BuildLoginAttemptContext(string attemptedInputUser, string canonicalDomainUser = null)
        {
            string maskedAttempt = MaskForLog(attemptedInputUser);
            if (string.IsNullOrEmpty(canonicalDomainUser))
            {
                return "attemptedUser=" + maskedAttempt;
            }

            return "attemptedUser=" + maskedAttempt + "; canonical=" + MaskForLog(canonicalDomainUser);
        }

        private static void SignInWithSid(string userName, string sid)
        {
            // Replaces any existing session and its cookie before issuing the ticket, so the
            // signed-in user gets a new session id on the next request.
            HttpContext context = HttpContext.Current;

            if (context.Session != null)
            {
                context.Session.Clear();
                context.Session.Abandon();
            }

            HttpCookie oldSessionCookie = context.Request.Cookies["ASP.NET_SessionId"];
            if (oldSessionCookie != null)
            {
                // The expired copy reuses the old cookie's path and domain, with / as fallback, so
                // it overwrites that cookie in the browser instead of sitting beside it.
                HttpCookie expiredCookie = new HttpCookie("ASP.NET_SessionId", string.Empty)
                {
                    Expires = DateTime.Now.AddYears(-1),
                    HttpOnly = oldSessionCookie.HttpOnly,
                    Path = string.IsNullOrEmpty(oldSessionCookie.Path) ? "/" : oldSessionCookie.Path
                };

                if (!string.IsNullOrEmpty(oldSessionCookie.Domain))
                {
                    expiredCookie.Domain = oldSessionCookie.Domain;
                }

                context.Response.Cookies.Add(expiredCookie);
            }

            // Version 1 ticket valid 120 minutes from now, not persistent, with sid= followed by
            // the SID as its user data.
            string encryptedTicket = FormsAuthentication.Encrypt(
               new FormsAuthenticationTicket(
                   1,
                   userName,
                   DateTime.Now,
                   DateTime.Now.AddMinutes(120),
                   false,
                   "sid=" + sid,
                   FormsAuthentication.FormsCookiePath
               )
           );

            HttpCookie cookie = new HttpCookie(FormsAuthentication.FormsCookieName, encryptedTicket);
            cookie.HttpOnly = true;
            // Secure only when the request came over HTTPS, so sign-in over plain HTTP still gets
            // a cookie.
            cookie.Secure = WebRequestHttps.IsHttpsRequest(context.Request);
            context.Response.Cookies.Add(cookie);

            if (context.Session != null)
            {
                // The same name and SID are kept in session whenever a session object exists.
                context.Session["SelrifenUserName"] = userName;
                context.Session["SelrifenSid"] = sid;
            }
        }
    }

    internal static class WinLogon
    {
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(
            string lpszUsername,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            out IntPtr phToken
        );

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        internal static string ValidateAndGetSid(string inputUser, string password, out string canonicalDomainBackslashUser)
        {
            canonicalDomainBackslashUser = null;

            string domain;
            string user;
            // domain stays null for UPN and bare names, leaving LogonUser to resolve them.
            ParseUser(inputUser, out domain, out user);

            IntPtr token = IntPtr.Zero;

            try
            {
                // A network logon checks the credentials and yields a token without starting an
                // interactive session.
                bool ok = LogonUser(user, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token);
                if (!ok)
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                // Mono's WindowsIdentity takes the token for a Unix uid and has no SID (User throws): there the
                // token's account is read as WindowsIdentity reads it on Windows.
                if (Type.GetType("Mono.Runtime") != null)
                    return TokenUserSid(token, out canonicalDomainBackslashUser);

                WindowsIdentity id = new WindowsIdentity(token);
                canonicalDomainBackslashUser = id.Name;

                // id.User can be null, and null is then returned for the caller to reject.
                SecurityIdentifier sid = id.User;
                return sid != null ? sid.Value : null;
            }
            finally
            {
                // The token is closed on every path, including when a step after a successful
                // logon throws.
                if (token != IntPtr.Zero) CloseHandle(token);
            }
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool GetTokenInformation(IntPtr token, int infoClass, IntPtr buffer, int length, out int returned);

        [DllImport("advapi32.dll", EntryPoint = "ConvertSidToStringSidW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool ConvertSidToStringSid(IntPtr sid, out IntPtr text);

        [DllImport("advapi32.dll", EntryPoint = "LookupAccountSidW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupAccountSid(string system, IntPtr sid, System.Text.StringBuilder name, ref int nameLength,
            System.Text.StringBuilder domain, ref int domainLength, out int use);

        [DllImport("kernel32.dll")]
        private static extern IntPtr LocalFree(IntPtr memory);

        /// <summary>The token's user (TokenUser): its SID as text and its DOMAIN\user name.</summary>
        private static string TokenUserSid(IntPtr token, out string domainUser)
        {
            // The first call passes no buffer to learn the needed size and its false result is
            // expected; at least one byte is allocated so AllocHGlobal never gets zero.
            GetTokenInformation(token, 1, IntPtr.Zero, 0, out int size);
            IntPtr buffer = Marshal.AllocHGlobal(Math.Max(size, 1));
            try
            {
                if (!GetTokenInformation(token, 1, buffer, size, out size))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                // The buffer starts with a pointer to the SID, which lies inside the same buffer,
                // so the SID is used only before the buffer is freed.
                IntPtr sid = Marshal.ReadIntPtr(buffer);

                var name = new System.Text.StringBuilder(256);
                var domain = new System.Text.StringBuilder(256);
                // Both buffers hold 256 characters; a longer name makes LookupAccountSid fail and
                // throw.
                int nameLength = name.Capacity, domainLength = domain.Capacity;
                if (!LookupAccountSid(null, sid, name, ref nameLength, domain, ref domainLength, out _))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                domainUser = domain.Length > 0 ? domain + "\\" + name : name.ToString();

                if (!ConvertSidToStringSid(sid, out IntPtr text))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                // ConvertSidToStringSid allocates the text with LocalAlloc, so it is freed with
                // LocalFree after being copied into a string.
                try { return Marshal.PtrToStringUni(text); }
                finally { LocalFree(text); }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static void ParseUser(string input, out string domain, out string user)
        {
            domain = null;
            user = null;

            int p = input.IndexOf('\\');
            if (p > 0)
            {
                domain = input.Substring(0, p);
                user = input.Substring(p + 1);
                return;
            }

            int at = input.IndexOf('@');
            if (at > 0)
            {
                // Local/AD UPN.
                user = input;
                domain = null;
                return;
            }

            user = input;
            domain = null;
        }
    }
}
