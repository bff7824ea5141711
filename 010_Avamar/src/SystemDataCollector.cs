using System;
using System.Collections.Generic;
using Avamar.Interfaces;

using Selrifen.ManagedAPI;


namespace Avamar
{
	/// <summary>
	/// System Event Collector for Avamar
	/// </summary>
	class SystemDataCollector : ISystemDataCollector
	{
		private SystemDataSource DataSource { get; set; }
		private DateTime StartTime { get; set; }
		private DateTime EndTime { get; set; }
		private TimeZoneInfo TimeZone { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="backupDataSource">Initialized data source object</param>
		/// <param name="startDateTime">Collection start time</param>
		/// <param name="endDateTime">Collection end time</param>
		/// <param name="aTimeZone">Datasource timezone</param>
		public SystemDataCollector(SystemDataSource backupDataSource, DateTime startDateTime, DateTime endDateTime, TimeZoneInfo aTimeZone)
		{
			// The data source is stored as given, so a null one only fails later, when events are
			// collected.
			DataSource = backupDataSource;
			StartTime = startDateTime;
			EndTime = endDateTime;
			TimeZone = aTimeZone;
		}


		/// <summary>
		/// The start and end passed here are used for the query; the StartTime and EndTime given to
		/// the constructor are not read by this method.
		/// </summary>
		public IEnumerable<SystemEvent> CollectGarbageCollectorEvents(DateTime startDate, DateTime endDate, string captureName)
		{
			return DataSource.GetGarbageCollectorEventsSql(startDate, endDate, captureName);
		}
	}
}
