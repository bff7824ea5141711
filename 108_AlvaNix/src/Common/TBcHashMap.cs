using System.Collections.Generic;
using System.Linq;

namespace AlvaNix.Common
{
	/// <summary>
	/// Keyed store over a dictionary; subclasses reach the dictionary as _hashData.
	/// </summary>
	public class TBcHashMap<TKey, TValue> : IBcHashMap<TKey, TValue>
	{
		protected Dictionary<TKey, TValue> _hashData = new Dictionary<TKey, TValue>();

		public void Clear() { _hashData.Clear(); }
		public bool Delete(TKey key) { return _hashData.Remove(key); }
		public bool Exists(TKey key) { return _hashData.ContainsKey(key); }
		public List<TKey> GetKeys() { return _hashData.Keys.ToList(); }
		public TValue GetValue(TKey key) { TValue value; return _hashData.TryGetValue(key, out value) ? value : default(TValue); }
		public bool IsEmpty() { return _hashData.Count == 0; }
		public void Put(TKey key, TValue item) { _hashData[key] = item; }
		public int Size() { return _hashData.Count; }
	}
}
