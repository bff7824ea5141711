using System;

namespace Common.Enums
{
	/// <summary>
	/// Which files an export to the database writes: the HTML page, the CSV data, or both (flags).
	/// </summary>
	[Flags]
	public enum EAltaVexExportType
	{
		htm = 1,
		csv = 2,
	}
}
