/*
 * Declares item contracts identified by a string key or by an integer ordinal.
 */
namespace AlvaNix.Common
{
	public interface IBcKeyedItem : IUnknown
	{
		string GetKey ( );
	}

	public interface IBcOrdinalItem : IUnknown
	{
		int GetOrdinalCode ( );
	}
}
