using System.Web;

namespace TormeVan.CommonUI
{
    /// <summary>
    /// Holds the signed-in user's connection to the application server (MiddleTier) for the life of the
    /// session; CloseConnection drops it so the next call opens a new one (sign-in, sign-out).
    /// </summary>
    public class ClientExecutorHolder
    {
        private const string SessionKey = "ClientExecutorHolder";
        private static readonly object _lock = new object();

        private MiddleTier _client;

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
                    if (_client == null)
                        _client = new MiddleTier();
                    return _client;
                }
            }
        }

        public void CloseConnection()
        {
            MiddleTier client;
            lock (this)
            {
                client = _client;
                _client = null;
            }
            client?.Dispose();
        }
    }
}
