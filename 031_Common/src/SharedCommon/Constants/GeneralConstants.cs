/*
 * Holds shared constants: a string whose value is its own name, and a table mapping browser names
 * to integers.
 */
using System;
using System.Collections.Generic;

namespace SharedCommon.Constants
{
	public static class GeneralConstants
	{
		public const String CustomizableDashboardControl = nameof(CustomizableDashboardControl);
		/// <summary>
		/// Keys use the default case-sensitive comparer, so a lookup must match the exact spelling.
		/// </summary>
		public static readonly Dictionary<String, Int32> SupportedBrowsers = new Dictionary<String, Int32>()
		{
			{ "IE", 9 },
			{ "InternetExplorer", 11 },
			{ "Firefox", 26 },
			{ "Chrome", 31 },
			{ "Safari", 0 }
		};
	}
}
