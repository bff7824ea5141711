using System.Web;
using System.Web.SessionState;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// A page parameter that, once given in the request (query string or form), is kept in the session for
    /// the requests after it.
    /// </summary>
    public static class HttpUtil
    {
        public static string GetParameter(string name, HttpSessionState session, HttpRequest request)
        {
            string value = request?[name];
            if (value != null)
            {
                if (session != null)
                    session[name] = value;
                return value;
            }
            return session?[name] as string ?? string.Empty;
        }
    }
}
