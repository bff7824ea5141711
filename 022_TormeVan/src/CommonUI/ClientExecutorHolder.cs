using System.Web;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Holds the signed-in user's connection to the application server (MiddleTier) for the life of the
    /// session; CloseConnection drops it so the next call opens a new one (sign-in, sign-out). A request thread
    /// has its own: Mono's WCF client doesn't match a net.tcp channel's replies to its requests, so the
    /// session's requests running at once (the page's web methods) took each other's replies on a shared one.
    /// </summary>
    public class ClientExecutorHolder
    {
        private const string SessionKey = "ClientExecutorHolder";
        private static readonly object _lock = new object();

        private readonly System.Collections.Generic.Dictionary<int, MiddleTier> _clients = new System.Collections.Generic.Dictionary<int, MiddleTier>();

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
                lock (this)
                {
                    int thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
                    if (!_clients.TryGetValue(thread, out MiddleTier client))
                        _clients[thread] = client = new MiddleTier(System.Linq.Enumerable.FirstOrDefault(_clients.Values));
                    return client;
                }
            }
        }

        public void CloseConnection()
        {
            MiddleTier[] clients;
            lock (this)
            {
                clients = new MiddleTier[_clients.Count];
                _clients.Values.CopyTo(clients, 0);
                _clients.Clear();
            }
            foreach (MiddleTier client in clients)
                client.Dispose();
        }
    }
}
