/*
 * Contract for gathering garbage collection system events within a date range.
 */
using Selrifen.ManagedAPI;
using System;
using System.Collections.Generic;


namespace Avamar.Interfaces
{
	internal interface ISystemDataCollector
	{
		IEnumerable<SystemEvent> CollectGarbageCollectorEvents(DateTime startDate, DateTime endDate, string captureName);
	}
}
