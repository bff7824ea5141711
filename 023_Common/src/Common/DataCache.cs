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
                // Add/renew an entry if the key does not exist or the timestamp has expired
                if (!this.ContainsKey(key) || base[key].Item2 < DateTime.Now)
                {
                    // The refresh runs on the reading thread with no locking. Any exception from
                    // it reaches the caller and leaves the old entry in place.
                    this[key] = RefreshMethod.Invoke(key);
                }

                return base[key].Item1;
            }
            set
            {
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
