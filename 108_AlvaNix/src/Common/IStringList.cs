/*
 * Declares a string list that enumerates its strings, adds them singly, in batches or with a
 * related object, finds them, and reads them through a TextReader.
 */
using System.Collections.Generic;
using System.IO;

namespace AlvaNix.Common
{
	//------------------------------------------------------------------
	/// <summary>
	/// A list of strings with optional related objects
	/// </summary>
	//------------------------------------------------------------------
	public interface IStringList : IEnumerable<string>
	{
		int Add ( params string[] value						);
		int AddStrings ( IEnumerable<string> strings		);
		int AddObject ( string value, object relatedValue	);
		void Clear (										);
		int Count {get;}
		int Find ( string value								);
		TextReader GetTextReader (							);
	}
}
