using System;

namespace Selrifen.UI.BaseLayer
{
	/// <summary>Abstract class for Command Factory</summary>
	/// <remarks>
	/// <para>
	/// This class is used to implement the Factory pattern for creating instances
	/// of SelrifenCommandBase-derived objects.
	/// </para>
	/// <para>
	/// The CreateInstance() method is called with the name of the class to create 
	/// as a string.
	/// </para>
	/// </remarks>
	public abstract class SelrifenCommandFactory
	{
		/// <summary>CreateInstance returns a SelrifenCommandBase based on name string</summary>
		/// <param name="strCommandName">String with the name of the Command to create</param>
		/// <returns>Object of class SelrifenCommandBase or derived.</returns>
		public abstract SelrifenCommandBase CreateInstance(string strCommandName);
	} // class SelrifenCommandFactory
}
