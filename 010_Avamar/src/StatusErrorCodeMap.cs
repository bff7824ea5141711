using System.Collections.Generic;
using DbLinq.Data.Linq;

namespace Avamar
{
	internal partial class StatusErrorCodeMap
	{
		public static StatusErrorCodeMap GetInstance()
		{
			// The shared instance, created with the class (StatusErrorCodeMap.Lookup.cs).
			return singleton;
		}
	}
}
