using System.Web;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Holds the signed-in user's connection to the application server (MiddleTier); CloseConnection drops it so
    /// the next call opens a new one (sign-in, sign-out), and the request's end closes it (Global.asax). A request
    /// has its own: Mono's WCF client doesn't match a net.tcp channel's replies to its requests, so the session's
    /// requests running at once (the page's web methods) took each other's replies on a shared one; and one closed
    /// only by another request closed the connections of the session's requests still using them, and left those
    /// of its web methods' requests open on the application server (whose Mono dispatcher accepts no connection
    /// while 64 are open, so the next sign-in waited until one idled out).
    /// </summary>
    public class ClientExecutorHolder
    {
        private const string SessionKey = "ClientExecutorHolder";
        private static readonly object _lock = new object();

        private const string RequestKey = "ClientExecutorHolder.Client";

        /// <summary>The session's holder, created on first use; null outside a request with a session.</summary>
        public static ClientExecutorHolder Holder
        {
            get
            {
                var session = HttpContext.Current?.Session;
                if (session == null)
                    return null;
                lock (_lock)
                {
                    var holder = session[SessionKey] as ClientExecutorHolder;
                    if (holder == null)
                    {
                        holder = new ClientExecutorHolder();
                        session[SessionKey] = holder;
                    }
                    return holder;
                }
            }
        }

        public MiddleTier Client
        {
            get
            {
                var items = HttpContext.Current.Items;
                if (!(items[RequestKey] is MiddleTier client))
                    items[RequestKey] = client = new MiddleTier();
                return client;
            }
        }

        public void CloseConnection() => CloseRequestConnection();

        /// <summary>Closes the current request's connection, if it opened one.</summary>
        public static void CloseRequestConnection()
        {
            var items = HttpContext.Current?.Items;
            var client = items?[RequestKey] as MiddleTier;
            if (client == null)
                return;
            items.Remove(RequestKey);
            client.Dispose();
        }
    }
}
