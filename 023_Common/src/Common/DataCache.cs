namespace Common
{
    using System;
    using System.Collections.Generic;

    public static class DataCache
    {
        /// <summary>
        /// timeoutSeconds is how long an entry stays fresh.
        /// </summary>
        public static IDataCache<K, V> Instance<K, V>(RefreshMethod<K, V> refresh, int timeoutSeconds = 60)
        {
            return new DataCache<K, V>(refresh, timeoutSeconds);
        }
    }

    internal class DataCache<K, V> : Dictionary<K, Tuple<V, DateTime>>, IDataCache<K, V>
    {
        private readonly int _expirationWindow;
        protected readonly RefreshMethod<K, V> RefreshMethod;
        // Concurrent calls read one cache (e.g. the application server's static config params): the dictionary is read and
        // written under this lock, which a refresh (a database call) doesn't hold.
        private readonly object _lock = new object();

        public int ExpirationWindow { get { return this._expirationWindow; } }
        /// <summary>
        /// Computed at each write, so an entry lives ExpirationWindow seconds from when it was
        /// stored, in local time.
        /// </summary>
        protected DateTime Timestamp { get { return DateTime.Now.AddSeconds(ExpirationWindow); } }

        public DataCache(RefreshMethod<K, V> refresh, int expirationWindow)
        {
            this.RefreshMethod = refresh;
            this._expirationWindow = expirationWindow;
        }

        /// <summary>
        /// Hides the Dictionary indexer; reads through a Dictionary reference bypass expiry and
        /// refresh.
        /// </summary>
        public new V this[K key]
        {
            get
            {
                Tuple<V, DateTime> entry;
                lock (_lock)
                    if (TryGetValue(key, out entry) && entry.Item2 >= DateTime.Now)
                        return entry.Item1;

                // Add/renew an entry if the key does not exist or the timestamp has expired. The refresh runs on the
                // reading thread; any exception from it reaches the caller and leaves the old entry in place.
                V value = RefreshMethod.Invoke(key);
                this[key] = value;
                return value;
            }
            set
            {
                lock (_lock)
                    base[key] = new Tuple<V, DateTime>(value, Timestamp);
            }

        }

        /// <summary>
        /// Reloads regardless of expiry.
        /// </summary>
        public void Refresh(K key)
        {
            this[key] = RefreshMethod.Invoke(key);
        }
    }
}
