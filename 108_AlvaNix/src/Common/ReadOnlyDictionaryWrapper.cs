/*
 * Read-only view over a dictionary that converts each value from TInValue to TOutValue on read by
 * casting through object. Because of that cast, only reference conversions and unboxing apply, not
 * user-defined conversions. The wrapper keeps a reference to the dictionary, so later changes to
 * it show through.
 */
using System.Linq;
using System.Collections.Generic;

namespace AlvaNix.Common
{
    // Implement readonly dictionary<TOut> on top of another dictionary<TIn>
    // Assumes enough commonality between TOut and TIn.
    public class ReadOnlyDictionaryWrapper<TKey, TInValue, TOutValue> : IReadOnlyDictionary<TKey, TOutValue>
    {
        /// <summary>
        /// Held by reference; the wrapper never writes to it.
        /// </summary>
        IDictionary<TKey, TInValue> _dictionary;

        public ReadOnlyDictionaryWrapper(IDictionary<TKey, TInValue> dictionary)
        {
            _dictionary = dictionary;
        }

        public TOutValue this[TKey key]
        {
            // Throws InvalidCastException when the stored value is not a TOutValue.
            get { return (TOutValue)(object)_dictionary[key]; }
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public IEnumerable<TKey> Keys
        {
            get { return _dictionary.Keys; }
        }

        public IEnumerable<TOutValue> Values
        {
            // The whole collection is cast at once. This cast succeeds through covariance when
            // both value types are reference types and TInValue converts to TOutValue by
            // reference; otherwise it can throw InvalidCastException.
            get { return (IEnumerable<TOutValue>)_dictionary.Values; }
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public IEnumerator<KeyValuePair<TKey, TOutValue>> GetEnumerator()
        {
            // Casts lazily, one pair at a time, as the enumerator advances.
            return _dictionary
                .Select(kvp => new KeyValuePair<TKey, TOutValue>(kvp.Key, (TOutValue)(object)kvp.Value))
                .GetEnumerator();
        }

        /// <summary>
        /// value stays default(TOutValue) when the key is missing; a found value that is not a
        /// TOutValue throws InvalidCastException.
        /// </summary>
        public bool TryGetValue(TKey key, out TOutValue value)
        {
            value = default(TOutValue);
            TInValue valueIn;
            bool bFound = _dictionary.TryGetValue(key, out valueIn);

            if (bFound)
            {
                value = (TOutValue)(object)valueIn;
            }

            return bFound;
        }

        #region IEnumerable Members
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator yields the inner dictionary's uncast pairs, not
            // KeyValuePair<TKey, TOutValue>.
            return _dictionary.GetEnumerator();
        }

        #endregion
    }
}
