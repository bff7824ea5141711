/*
 * Exposes an IDictionary as IReadOnlyDictionary by forwarding every member to the wrapped
 * instance, which is stored without copying. Lookups, counts and enumeration therefore behave
 * exactly as the wrapped dictionary's do.
 */
#region

using System.Collections;
using System.Collections.Generic;

#endregion

namespace Common
{
    /// <summary>
    ///     <para>Wrap a dictionary in a read-only interface.</para>
    ///     <para>Warning: If the underlying dictionary is modified later, this wrapper will reflect the changed object.</para>
    /// </summary>
    public class ReadOnlyDictionaryWrapper<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        private readonly IDictionary<TKey, TValue> _dictionary;

        public TValue this[TKey key]
        {
            // A missing key throws from the wrapped dictionary, e.g. KeyNotFoundException for
            // Dictionary; TryGetValue avoids the exception.
            get { return _dictionary[key]; }
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public IEnumerable<TKey> Keys
        {
            get { return _dictionary.Keys; }
        }

        public IEnumerable<TValue> Values
        {
            get { return _dictionary.Values; }
        }

        public ReadOnlyDictionaryWrapper(IDictionary<TKey, TValue> dictionary)
        {
            // A null argument is stored as is, and every later member call then throws
            // NullReferenceException.
            _dictionary = dictionary;
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }
    }
}
