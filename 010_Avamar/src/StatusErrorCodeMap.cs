using System.Collections.Generic;
using DbLinq.Data.Linq;

namespace Avamar
{
	internal partial class StatusErrorCodeMap
	{
		private readonly LookupStatusErrorCode UnrecognizedCode;
		private readonly IDictionary<string, LookupStatusErrorCode> map;
		private static StatusErrorCodeMap singleton;

		public static StatusErrorCodeMap GetInstance()
		{
			// Returns the shared instance without creating it, so the result is null until
			// singleton is assigned.
			return singleton;
		}
	}
}
