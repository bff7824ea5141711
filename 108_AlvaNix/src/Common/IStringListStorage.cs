using System.Collections;
using System.Collections.Generic;

using AlvaNix.Common;

namespace AlvaNix.Common
{
	//------------------------------------------------------------------
	/// <summary>
	/// StringList storage that utilizes string
	/// </summary>
	//------------------------------------------------------------------
	public interface IStringListStorage : IEnumerable<string>
	{
		//--------------------------------------------------------------
		/// <summary>
		/// Returns true if this storage utilization is satisfactory
		/// </summary>
		/// <param name="owner">The TStringList initiating the 
		/// request</param>
		/// <returns>true/false</returns>
		//--------------------------------------------------------------
		bool MeetsRequirements(TStringList owner);

		//--------------------------------------------------------------
		/// <summary>
		/// Add a value and related value to the storage
		/// </summary>
		/// <param name="value">The value (text_to_find) to be stored</param>
		/// <param name="relatedValue">The related value (object) to be stored</param>
		//--------------------------------------------------------------
		void Add ( string value, object relatedValue			);

		//--------------------------------------------------------------
		/// <summary>
		/// Clear the storage
		/// </summary>
		//--------------------------------------------------------------
		void Clear ( 								);

		//--------------------------------------------------------------
		/// <summary>
		/// Count the number of entries in the storage
		/// </summary>
		/// <returns>The number of strings/objects stored</returns>
		//--------------------------------------------------------------
		int Count {get;}

		//--------------------------------------------------------------
		/// <summary>
		/// Find the index of a particular string
		/// </summary>
		/// <param name="value">The value to be found</param>
		/// <returns>The index on success, else -1</returns>
		//--------------------------------------------------------------
		int IndexOf(string value);

		//--------------------------------------------------------------
		/// <summary>
		/// Get the value associated with an index
		/// NOTE: May throw an exception if the index is out of bound
		/// </summary>
		/// <param name="idx">The index</param>
		/// <returns>The value associate with that index</returns>
		//--------------------------------------------------------------
		string GetString(int idx);

		//--------------------------------------------------------------
		/// <summary>
		/// Get a list enumerator for the object
		/// </summary>
		/// <returns>An enumeration of the objects that aren't null</returns>
		//--------------------------------------------------------------
		IEnumerable<object> GetObjects();
	}
}
