namespace AlvaNix.Common
{
	/// <summary>
	/// String-to-string map.
	/// </summary>
	public interface IJclStrStrMap : IBcHashMap<string, string>
	{
	}
}
