using System;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Npgsql;

namespace Avamar
{
	/// <summary>
	/// Collection of common string tags used to identify the data capture cals for capturing RD data.
	/// </summary>
	public static class CaptureTags
	{
		/// <summary>
		/// Query string tags. These are used with switch statments and are simpler to maintain
		/// if all values are documented here as opposed to being inline with their caputre calls.
		/// </summary>
		public const string CompletedJobs = "CompletedJobsTag";
		public const string GetProductVersion = "GetProductVersionTag";
		public const string BackupClients = "BackupClientsTag";
		public const string ServerVersions = "ServerVersionsTag";
		public const string TestConnection = "TestConnectionTag";
		public const string CapacityInfo = "CapacityInfoTag";
		public const string MediaInventoryClients = "MediaInventoryClientsTag";
		public const string PolicyInfos = "PolicyInfosTag";
		public const string PolicyClients = "PolicyClientsTag";
		public const string ScheduleOptions = "ScheduleOptionsTag";
		public const string Schedules = "SchedulesTag";
		public const string Retentions = "RetentionsTag";
		public const string Datasets = "DatasetsTag";
		/// <summary>
		/// The tag value "GBEventsTag" differs from the constant name; code that switches on tags
		/// compares this string.
		/// </summary>
		public const string GarbageCollectorEventsSql = "GBEventsTag";

		/// <summary>
		/// These used to Identify capture types.
		/// </summary>
		public const string CompletedJobsCapture = "CompletedJobsCapture";
		public const string PolicyCapture = "PolicyCapture";
		public const string MediaInventoryCapture = "MediaInventoryCapture";
		public const string SystemEventsCapture = "SystemEventsCapture";
		/// <summary>
		/// NoCapture is one of the capture type values, separate from the query tags above.
		/// </summary>
		public const string NoCapture = "NoCapture";
	}

	/// <summary>
	/// Data sources must be disposable so that callers can release the database connection.
	/// </summary>
	internal interface IBackupProductDataSource : IDisposable
	{
		bool TestConnection();
		string GetProductVersion(string captureName);
	}
}
