/*
 * Declares a generic key-to-value map contract with put, lookup, delete, key listing and size.
 */
using System.Collections.Generic;

namespace AlvaNix.Common
{
	public interface IBcHashMap<TKey, TValue>
	{
		void Clear ( );
		bool Delete ( TKey key );
		bool Exists ( TKey key );
		List<TKey> GetKeys ( );
		TValue GetValue ( TKey key );
		bool IsEmpty ( );
		void Put ( TKey key, TValue item );
		int Size ( );
	}
}
