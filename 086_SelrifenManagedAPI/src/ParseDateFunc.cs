using System;

namespace Selrifen.ManagedAPI
{
	/// <summary>
	/// The function signature used to parse a date/time from a string.
	/// </summary>
	/// <param name="line">The full line to be parsed.</param>
	/// <param name="skip">true if the dateTime could not be found.<br />Set to true if not found.</param>
	/// <returns>Should return DateTime.Now if skip == true.</returns>
	public delegate DateTime ParseDateFunc(string line, out bool skip);
}
