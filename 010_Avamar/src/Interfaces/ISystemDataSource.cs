/*
 * Contract for fetching garbage collection system events from the database by range.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;


namespace Avamar.Interfaces
{
	internal interface ISystemDataSource
	{
		IEnumerable<SystemEvent> GetGarbageCollectorEventsSql(DateTime start, DateTime end, string captureName);
	}
}
