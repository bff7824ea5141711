/*
 * Reads garbage collection runs from the Avamar database and turns each row into a SystemEvent.
 * GetInstance builds the source only when server, port, database and user name are all set, and
 * returns null otherwise or when construction throws. GetGarbageCollectorEventsSql formats both
 * bounds with DateTimeToUTCString, queries the v_gcstatus view through the inherited GetResult
 * under the garbage collector capture tag, and maps each row of the first table with
 * GetGarbageCollectionEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Selrifen.ManagedAPI;

namespace Avamar
{
	internal class SystemDataSource : AvamarDataSource, Avamar.Interfaces.ISystemDataSource
	{
		/// <summary>
		/// Constructors
		/// </summary>
		/// <param name="properties"></param>
		public SystemDataSource(AvamarProperties properties) : base(properties)
		{
		}

		/// <summary>
		/// Create a new data source connection
		/// </summary>
		/// <param name="properties">Avamar properties</param>
		/// <returns>Initialized data object</returns>
		public static SystemDataSource GetInstance(AvamarProperties properties)
		{
			// Stays null when any required setting is missing, so callers must check the result.
			SystemDataSource dataSource = null;

			if (properties != null && !String.IsNullOrEmpty(properties.Server) &&
				!String.IsNullOrEmpty(properties.Port) &&
				!String.IsNullOrEmpty(properties.Database) &&
				!String.IsNullOrEmpty(properties.UserName))
			{
				// Password is optional, so a null one becomes empty before the base constructor
				// sees it.
				properties.Password = properties.Password ?? String.Empty;

				try
				{
					dataSource = new SystemDataSource(properties);
				}
				catch (Exception ex)
				{
					dataSource = null;
					// Construction errors are logged and swallowed rather than thrown.
					Logger.LogDomError("Error while connecting to Avamar data base:'{0}'", ex.Message);
				}
			}

			return dataSource;
		}

		public IEnumerable<SystemEvent> GetGarbageCollectorEventsSql(DateTime startDate, DateTime endDate, string captureName)
		{
			string start = DateTimeToUTCString(startDate);
            string end = DateTimeToUTCString(endDate);

			// A run is kept only if it started at or after start and ended at or before end, so a
			// run straddling either bound is left out.
			string sql = $@"
                SELECT *
                FROM  v_gcstatus v
                WHERE
                    v.""start_time"" >= '{start}'
                    AND v.""end_time"" <= '{end}'
                ";

			Logger.LogInfo("Getting system events ...", new object[] { });

			var eventList = new List<SystemEvent>();

			DataSet eventData = GetResult(sql, Avamar.CaptureTags.GarbageCollectorEventsSql, captureName);

			int iCount = 0;

			// With no table or no rows, iCount stays 0 and an empty list is returned.
			if (eventData.Tables != null && eventData.Tables.Count > 0 )
			{
				DataRowCollection eventRows = eventData.Tables[0].Rows;

				if (eventRows != null && eventRows.Count > 0)
				{
					iCount = eventData.Tables[0].Rows.Count;

					foreach (DataRow row in eventData.Tables[0].Rows)
					{
						// Only a null row yields null here, and such rows are skipped.
						var evt = this.GetGarbageCollectionEvent(row);

						if (evt != null)
						{
							eventList.Add(evt);
						}
					}
				}
			}

			Logger.LogInfo("Number of system events returned is: {0}", iCount);

			return eventList;
		}

		/// <summary>
		/// Populate data object from a row
		/// </summary>
		/// <param name="row">Row data</param>
		/// <returns>initialized data object</returns>
		private SystemEvent GetGarbageCollectionEvent(DataRow row)
		{
			SystemEvent evt = null;

			try
			{
				if (row == null)
				{
					Logger.LogWarn("Unexpected null data row");
					return null;
				}

				evt = new SystemEvent();

                evt.EventId = (this.GetDBValue<Int64>(row, "gcstatusid")).ToString();
                evt.EventType = "GarbageCollection";
				// start_time becomes the event time, and a null conversion falls back to the
				// type's default.
				evt.EventTime = this.GetDateTime(row, "start_time").ToSelrifenDate().GetValueOrDefault();
				evt.EventAction = "Garbage Collection";
				// The remaining columns are packed into one key=value text, e.g. end_time='...'
				// elapsed_time=120 node_count=4 and so on.
				evt.EventMessage = $"end_time='{this.GetDateTime(row, "end_time")}'" +
					$" elapsed_time={this.GetDBValue<Int64>(row, "elapsed_time")}" +
                    $" node_count={this.GetDBValue<Int32>(row, "node_count")}" +
                    $" indexstripes_total={this.GetDBValue<Int32>(row, "indexstripes_total")}" +
                    $" indexstripes_processed={this.GetDBValue<Int32>(row, "indexstripes_processed")}" +
                    $" chunks_deleted={this.GetDBValue<Int32>(row, "chunks_deleted")}" +
                    $" bytes_recovered={this.GetDBValue<Int64>(row, "bytes_recovered")}" +
					$" passes={this.GetDBValue<Int32>(row, "passes")}";
				evt.EventSeverity = "INFORMATION";
				evt.EventStatus = GetDBStringValue(row, "result").ToString();

			}
			catch (Exception ex)
			{
				Logger.LogError("ERROR trying to convert system event: ", ex);
				// Rethrowing means one unconvertible row aborts the whole collection instead of
				// being skipped.
				throw;
			}

			return evt;
		}

	}
}
