namespace Common
{
    /// <summary>
    /// Loads the value of key when the cache has none or its entry has expired.
    /// </summary>
    public delegate V RefreshMethod<K, V>(K key);

    /// <summary>
    /// Cache made by DataCache.Instance: reading a missing or expired key refreshes it.
    /// </summary>
    public interface IDataCache<K, V>
    {
        V this[K key] { get; set; }

        void Refresh(K key);
    }
}
