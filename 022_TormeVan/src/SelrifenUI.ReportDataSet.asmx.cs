using Common;
using Common.Extensions;
using log4net.Repository.Hierarchy;
using System.Linq;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using TormeVan.PelroRix;
using TormeVan.Common;
using TormeVan.Common.SessionHelper;
using TormeVan.CommonUI;
using static System.MSChart;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using SessionHelper = TormeVan.Common.SessionHelper.SessionHelper;
using System.ServiceModel.Channels;
using log4net.Core;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.Xml.Serialization;
using TormeVan;
using System.Drawing.Imaging;
using System.Data.Common;
using System.Runtime.Remoting.Messaging;
using System.Security.AccessControl;
using System.ComponentModel;
using System.Data;
using System.Drawing.Drawing2D;
using System.Collections.Concurrent;
using System.ServiceModel.Configuration;

namespace TormeVan
{
	public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState
	{
#if ROWS_TO_READ_TWIN
		// Twin of SelrifenUI.CriteriaLookupsAndMenu.cs's RowsToReadBeforeRendering (appSetting RowsToReadBeforeRendering, default 200), which is built.
		/// <summary>
		/// The maximum rows to read before deciding sending content from local temporary database to the UI
		/// </summary>
		private static int RowsToReadBeforeRendering
		{
			get
			{
				return global::Common.Utils.DefaultRowsToReadBeforeRendering;
			}
		}
#endif


		[WebMethod]
		public static void SetWindowReportCriteria(Guid windowGuid, Guid derivedReportGuid, string instanceID, Dictionary<string, QueryCriteriaItem> criteria, bool addCriteria = false)
        {
			// Pre-process to check for qualified values and look up integer value
			foreach (var criteriaWithQualifier in criteria.Where(kvp => !string.IsNullOrEmpty(kvp.Value.Qualifier) && !kvp.Key.Contains(".")).ToList())
			{
				string[] qualifiers = ClientExecutorHolder.Holder.Client.GetCriteriaQualifiers(criteriaWithQualifier.Key);

				// store for each qualifier one lookup item
				Dictionary<string, List<LookupItem>> qualifierValues = new Dictionary<string, List<LookupItem>>();
				foreach (string qualifier in qualifiers)
				{
					qualifierValues[criteriaWithQualifier.Key + "." + qualifier] = ClientExecutorHolder.Holder.Client.GetCriteriaLookupItems(criteriaWithQualifier.Key, qualifier, "", new Dictionary<string, QueryCriteriaItem>()).ToList();
				}

				// revert qulifierValue
				Dictionary<int, string> idQualifierValue = new Dictionary<int, string>();
				foreach (string qualifiedName in qualifierValues.Keys)
				{
					foreach (LookupItem item in qualifierValues[qualifiedName])
					{
						// an item can be part of multiple qualifiers
						idQualifierValue[item.Id] = qualifiedName;
					}
				}

				foreach (object _value in criteriaWithQualifier.Value.Values)
				{
					// Only int values that appear in some qualifier's lookup are moved into a
					// qualified criterion. Other values stay on the base criterion.
					if (_value is int && idQualifierValue.ContainsKey((int)_value))
					{
						var id = (int)_value;
						var qualifiedName = idQualifierValue[id];

						LookupItem item = null;
						// The first id for a qualified name creates its criterion with the base
						// criterion's negation and text-filter flags. Later ids are appended. If
						// no lookup item matches, the display value is empty.
						if (!criteria.ContainsKey(qualifiedName))
						{
							// to create it a criteria see what the name would be
							string name = string.Empty;
							item = FindItemWithQualifiedNameAndId(qualifierValues, qualifiedName, id);
							if (item != null)
							{
								name = item.Name;
							}
							criteria.Add(qualifiedName, new QueryCriteriaItem
							{
								Name = qualifiedName.Split('.')[0],
								Qualifier = qualifiedName.Split('.')[1],
								IsNegated = criteriaWithQualifier.Value.IsNegated,
								IsTextFilter = criteriaWithQualifier.Value.IsTextFilter,
								DisplayValues = new List<string> { name },
								Values = new List<object> { id }
							});
						}
						else
						{
							// append to existing values
							List<object> values2 = criteria[qualifiedName].Values.ToList();
							values2.Add(id);
							criteria[qualifiedName].Values = new List<object>(values2.ToArray());

							item = FindItemWithQualifiedNameAndId(qualifierValues, qualifiedName, id);
							if (item != null)
							{
								List<string> disValues = criteria[qualifiedName].DisplayValues.ToList();
								disValues.Add(item.Name);
								criteria[qualifiedName].DisplayValues = new List<string>(disValues.ToArray());
							}
						}
					}
				}

				// Once any qualified criterion such as "Key.Qualifier" exists, the unqualified
				// base entry is removed so values are not filtered twice.
				if (criteria.Keys.Any(key => key.Contains(criteriaWithQualifier.Key + ".")))
				{
					// remove qualifier value
					criteria.Remove(criteriaWithQualifier.Key);
				}
			}

			// Convert date criteria back to DateTime unless they are still in the serialized "/Date(" form.
			foreach (var item in criteria.Where(criteriaItem => criteriaItem.Key == "FromDatetime" || criteriaItem.Key == "ToDatetime"))
			{
				if ((item.Value.Values != null && item.Value.Values.Count > 0))
				{
					// Values still in the serialized "/Date(" form are left as strings. Any other
					// form is parsed into a DateTime and throws if it cannot be parsed.
					if (!item.Value.Values[0].ToString().StartsWith("/Date(", StringComparison.InvariantCultureIgnoreCase))
					{
						item.Value.Values[0] = DateTime.Parse(item.Value.Values[0].ToString());
					}
				}
			}

			// Handle collection status type conversion -- integer values are stored as strings.
			foreach (var item in criteria.Where(criteriaItem => criteriaItem.Key == "CollectionStatus"))
			{
				if (item.Value == null)
					continue;

				if (item.Value.Values != null)
				{
					for (int index = 0; index < item.Value.Values.Count; index++)
					{
						var value = item.Value.Values[index];

						// if the value is still of type int, convert it to a string, else leave as-is
						if (String.Compare(value.GetType().Name, "Int32", ignoreCase: true) == 0)
						{
							item.Value.Values[index] = value.ToString();
						}
					}
				}
			}

			SavedReport userReport = SessionHelper.Container.GetSavedReport(windowGuid, derivedReportGuid);
			if (userReport == null)
			{
				// A window with no stored report gets a new one with a fresh guid, normal
				// priority, schedule group 0 and empty criteria.
				userReport = new SavedReport();
				userReport.savedreport_guid = Guid.NewGuid();
				userReport.ScheduleGroupId = 0;
				userReport.IsScheduleEnabled = true;
				userReport.SchedulePriority = ESchedulePriority.Normal;
				userReport.reportderivedtype_guid = derivedReportGuid;
				userReport.criteria = new Dictionary<string, QueryCriteriaItem>();
			}

			// With addCriteria set, the given criteria are merged into the existing ones and the
			// others are kept. Otherwise the given set replaces them all.
			if (addCriteria)
			{
				// When addCriteria is true, only update type criteria that are specified.
				global::Common.Utils.AddOrUpdate(userReport.criteria, criteria);
			}
			else
			{
				// When addCriteria is false, replace all criteria with specified criteria.
				userReport.criteria = criteria;
			}

			SessionHelper.Container.AddUpdateSavedReport(windowGuid, derivedReportGuid, userReport, instanceID);
			// clear the cached chart data
			SessionHelper.Container.ClearCachedChartDataSet(windowGuid, instanceID);
		}

		[WebMethod]
		public void ClearCriteria(Guid windowGuid, Guid derivedReportGuid)
		{
			SessionHelper.Container.ClearSavedReports(windowGuid, derivedReportGuid);

			// The window is reset to the report's default template. A report type without one is
			// an error.
			SavedReport report = ClientExecutorHolder.Holder.Client.GetDefaultTemplateByDerivedTypeGUID(derivedReportGuid);
			if (report == null)
			{
				throw new ApplicationException("Internal Error in ClearCriteria: No default template defined for this report, but default template required.");
			}
			SessionHelper.Container.AddUpdateSavedReport(windowGuid, derivedReportGuid, report);
		}

		[WebMethod]
		public static bool CancelReport(Guid windowGuid, Guid reportGuid, string instanceID)
		{
			// Make a copy of the selector data of the windowGuid to the report 
			// guid so all charts created with the current criteria are 
			// also cancelled
			CopyCriteriaSelectorData(windowGuid, reportGuid);

			bool reportCancelled = false;
			try
			{
				Dictionary<string, HashSet<Guid>> reportOperationsLite = SessionHelper.Container.ReportOperationsLite(windowGuid, reportGuid);
				if (string.IsNullOrEmpty(instanceID))
				{
					return false;
				}
				bool isAChart = false;

				if (reportOperationsLite.Keys == null)
				{
					return false;
				}
				string[] keysToCheck = reportOperationsLite.Keys.ToArray();
				HashSet<Guid> reportsWithOperations = null;
				foreach (string key in keysToCheck)
				{
					// Any key containing "Chart" takes precedence over instanceID. If several
					// match, the last one enumerated is used.
					if (key.Contains("Chart"))
					{
						reportsWithOperations = reportOperationsLite[key];
						isAChart = true;
					}
				}
				if (!isAChart)
				{
					if (reportOperationsLite.ContainsKey(instanceID))
					{
						reportsWithOperations = reportOperationsLite[instanceID];
					}
					else
					{
						return false;
					}
				}
				if (reportsWithOperations == null)
				{
					return false;
				}
				Guid[] operations = null;
				// Snapshot and clear under the lock so each operation id is cancelled once.
				// Clearing also lets the running ObtainReportDataSet or GetChart see that it was
				// cancelled.
				lock (reportsWithOperations)
				{
					operations = reportsWithOperations.ToArray();
					reportsWithOperations.Clear();
				}

				foreach (Guid operationId in operations)
				{
					reportCancelled |= UserConfig.Current.Reports.CancelReport(operationId);
				}
			}
			catch (Exception ex)
			{
				Log.Error("Error occurred during report cancellation: " + ex.ToString());
			}

			return reportCancelled;
		}

		public static SQLiteConnection ObtainReportDataSet(Guid windowGuid, Guid reportGuid, string instanceID, Guid cacheGuid, Dictionary<string, QueryCriteriaItem> criteria = null, bool readAllRowsBeforeRendering = false, string[] savedReport = null)
		{
			Log.Info(string.Format("ObtainReportDataSet for {0}", reportGuid.ToString()));
			SQLiteConnection sqliteConn = null;
			SQLiteConnection altSqliteConn = null;
			var cache = SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);
			if (cache.ContainsKey(instanceID))
			{
				//Getting the key/value pair
				var cacheEntry = cache[instanceID];

				// A matching cacheGuid means the cached data still fits the request. A null
				// criteria means the caller only wants whatever is cached, so the entry is reused
				// without starting a new query.
				if (cacheEntry.Key == cacheGuid || criteria == null)
				{
					sqliteConn = cacheEntry.Value;
				}
				else
				{
					//Cancelling previous cached entry and creating new query
					altSqliteConn = cacheEntry.Value;
					// A different cacheGuid means the criteria changed, so the running load is
					// cancelled and its entry dropped. Its connection is kept in altSqliteConn
					// only to copy state from it.
					CancelReport(windowGuid, reportGuid, instanceID);
					cache.Remove(instanceID);
				}
			}

			if (sqliteConn != null)
			{
				// A cache is reusable only if all three tables exist. Anything fewer, for example
				// 2, is treated as corrupt and the cache is rebuilt.
				var sourceTables = sqliteConn.ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE type='table' AND name IN ('reportData','reportDataIndex','reportStatus')");
				if (sourceTables != null && (long)sourceTables == 3)
				{
					return sqliteConn;
				}
				else
				{
					Log.Warn("SQLite cache database is invalid, resetting.");
					sqliteConn.Close();
					sqliteConn = sqliteConn.DisposeObject();
				}
			}
			// With no criteria there is nothing to query. The result is null, or the connection
			// that was just reset, which is also null.
			if (criteria == null)
				return sqliteConn;

			// Start to process a new report
			Guid operationId = Guid.NewGuid();

			Dictionary<string, HashSet<Guid>> reportsWithOperations = SessionHelper.Container.ReportOperationsLite(windowGuid, reportGuid);
			
			lock (reportsWithOperations)
			{
				if (!reportsWithOperations.ContainsKey(instanceID))
				{
					reportsWithOperations[instanceID] = new HashSet<Guid>();
				}

				reportsWithOperations[instanceID].Add(operationId);
			}

			// This is the same set object that CancelReport clears under its lock. The finally
			// block relies on that: if this operation's id is gone, the run was cancelled and the
			// connection is dropped rather than cached.
			HashSet<Guid> windowSessionReportExecutions = reportsWithOperations[instanceID]; // keep local copy for comparison in finally

			try
			{
				string cacheFilePath = "";
				sqliteConn = global::Common.Utils.CreateReportDataSet(cacheFilePath);
				if (altSqliteConn != null)
				{
					// carry over the expanded groups of the replaced cache
					sqliteConn.LoadTable(altSqliteConn, "expandedGroups");
				}


				Stream reportDataStream = UserConfig.Current.Reports.GetReportDataStream(reportGuid, criteria, operationId, savedReport);

				// Read the first rows (or ALL rows if requested) into the local cache (Sqlite db),
				// and read the rest of the rows in the background so rendering can start early.
				BinaryReader databaseStream = new BinaryReader(reportDataStream);
				// Passing int.MaxValue makes the first read take the whole stream, so the
				// background reader below is never queued and the report is marked completed
				// before returning.
				var numRowsToyRead = (readAllRowsBeforeRendering)? int.MaxValue : RowsToReadBeforeRendering;
				// A true result means the stream was consumed within the row limit. False means
				// rows remain, and they are read on a thread-pool thread while the caller renders
				// from the partial cache.
				if (global::Common.Utils.ReadDatabaseFromStream(databaseStream, sqliteConn, numRowsToyRead, out byte[] colTypes))
				{
					using (SQLiteCommand AddRec = sqliteConn.CreateCommand())
					{
						AddRec.CommandText = "UPDATE reportStatus SET status = @status, totalRecords = (SELECT COUNT(*) FROM reportData);";
						AddRec.Parameters.Add(new SQLiteParameter("@status", (int)global::Common.ReportStatus.LoadStatuses.Completed));
						AddRec.ExecuteNonQuery();
					}
				}
				else
				{
					// The reader and the connection are captured by the lambda. The stream is
					// closed only when the background read ends, in its finally.
					ThreadPool.QueueUserWorkItem((state) =>
					{
						try
						{
							global::Common.Utils.ReadReportRecords(databaseStream, sqliteConn, colTypes, int.MaxValue);
							using (SQLiteCommand AddRec = sqliteConn.CreateCommand())
							{
								AddRec.CommandText = "UPDATE reportStatus SET status = @status, totalRecords = (SELECT COUNT(*) FROM reportData);";
								AddRec.Parameters.Add(new SQLiteParameter("@status", (int)global::Common.ReportStatus.LoadStatuses.Completed));
								AddRec.ExecuteNonQuery();
							}
						}
						catch (InvalidOperationException)
						{
							//do nothing
						}
						catch (Exception ex)
						{
							Log.Error(string.Format("Fatal exception: {0}", ex.Message));
						}
						finally
						{
							try
							{
								databaseStream.Close();
							}
							catch { }
						}
					});
				}
			}
			catch (InvalidOperationException)
			{
				return null;
			}
			catch (Exception ex)
			{
				// A fault whose message contains "Operation cancelled by user" is a normal cancel,
				// so it is logged at info level and yields null.
				if (ex is System.ServiceModel.FaultException && ex.Message.Contains("Operation cancelled by user"))
				{
					Log.Info(string.Format("ObtainReportDataSet cancelled for {0}.", reportGuid.ToString()));
					sqliteConn = null;
					return sqliteConn;
				}
				else if (ex.Message.Contains("colCount is zero"))
				{
					Log.Error(String.Format("Empty Dataset for: {0}.", reportGuid.ToString()));
					sqliteConn = null;
					return sqliteConn;
				}
				else
				{
					Log.Error(string.Format("Fatal exception: {0}", ex.Message));
					try
					{
						using (SQLiteCommand errorCommand = sqliteConn.CreateCommand())
						{
							errorCommand.CommandType = System.Data.CommandType.Text;
							// Other failures are written into the cache as a one-column Error
							// table with status Error, so the screen can show the message instead
							// of data.
							errorCommand.CommandText = @"
                            CREATE TABLE reportData ([Error] text); INSERT INTO reportdata VALUES (@Message);
                            UPDATE reportStatus SET status = @status, totalRecords = (SELECT COUNT(*) FROM reportData);
                        ";
							errorCommand.Parameters.Add(new SQLiteParameter("@Message", ex.Message));
							errorCommand.Parameters.Add(new SQLiteParameter("@status", (int)global::Common.ReportStatus.LoadStatuses.Error));
							errorCommand.ExecuteNonQuery();
						}
					}
					catch (InvalidOperationException)
					{
						sqliteConn = null;
					}
					catch (Exception eee)
					{
						Log.Error(string.Format("Fatal exception: {0}", eee.Message));
						sqliteConn = null;
					}
				}
			}
			finally
			{
				lock (windowSessionReportExecutions)
				{
					// we are just checking that we did not cancelled the executions
					// for some reason
					if (!reportsWithOperations[instanceID].Contains(operationId))
					{
						sqliteConn = null;
					}
				}
			}

			if (sqliteConn != null)
			{
				//setting the cached entry with the new sqliteconn
				cache[instanceID] = new KeyValuePair<Guid, SQLiteConnection>(cacheGuid, sqliteConn);
			}
			return sqliteConn;
		}


		[WebMethod]
		public static string GetChart(Guid windowGuid, Guid derivedReportGuid, string instanceID, Guid cacheGuid,
			bool readAllRowsBeforeRendering,
				ChartType type, int height, int width, int dpi, string tooltipText, string yAxisFormat, String labelText,
				string colorMapping, string styleMapping, bool hasDrilldown, string chartContainerID, bool isResizeEvent)
		{
			Log.Info(string.Format("GetChart for {0}", derivedReportGuid.ToString()));
			string sqlExceptionMsg = "";
			SQLiteConnection sqliteConn = null;

			// Make a copy of the selector data of the windowGuid to the report guid
			CopyCriteriaSelectorData(windowGuid, derivedReportGuid);

			// Check and load reports from cache
			var cache = SessionHelper.Container.ReportCacheLite(windowGuid, derivedReportGuid);

			// Get the current saved report id and name

			string[] savedReport = new string[2] { "0", "" };
			var savedReports = SessionHelper.Container.GetSavedReports(windowGuid, derivedReportGuid);
			// With no saved report for this instance, "0" and an empty name are sent as the saved
			// report id and name.
			if (instanceID != null && savedReports.ContainsKey(instanceID))
			{
				savedReport[0] = savedReports[instanceID].savedreport_id.ToString();
				savedReport[1] = savedReports[instanceID].savedreport_name;
			}
			if (instanceID == null)
				return "";

			if (cache.ContainsKey(instanceID))
			{
				lock (cache)
				{
					try
					{
						//Getting the key/value pair
						var cacheEntry = cache[instanceID];

						if (cacheEntry.Key == cacheGuid)
						{
							sqliteConn = cacheEntry.Value;
						}
						else
						{
							// A stale cacheGuid cancels the running load and evicts the entry, and
							// a new load starts below.
							CancelReport(windowGuid, derivedReportGuid, instanceID);
							cache.Remove(instanceID);
						}
					}
					catch (KeyNotFoundException)
					{
						return "";
					}
				}
			}

			var criteria = GetWindowReportCriteria(windowGuid, derivedReportGuid, instanceID, true);

			// Start to process a new report
			Guid operationId = Guid.NewGuid();

			Dictionary<string, HashSet<Guid>> reportsWithOperations = SessionHelper.Container.ReportOperationsLite(windowGuid, derivedReportGuid);

			lock (reportsWithOperations)
			{
				if (!reportsWithOperations.ContainsKey(instanceID))
				{
					reportsWithOperations[instanceID] = new HashSet<Guid>();
				}

				reportsWithOperations[instanceID].Add(operationId);
			}

			HashSet<Guid> windowSessionReportExecutions = reportsWithOperations[instanceID]; // keep local copy for comparison in finally

			// On a resize with chart data already cached, no query is run and the chart is
			// rendered again from the cached data.
			if (!isResizeEvent || !SessionHelper.Container.HasCachedChartDataSet(windowGuid, instanceID, derivedReportGuid))
			{
				try
				{
					string cacheFilePath = "";
					sqliteConn = global::Common.Utils.CreateReportDataSet(cacheFilePath);
					Stream reportDataStream = UserConfig.Current.Reports.GetReportDataStream(derivedReportGuid, criteria, operationId, savedReport);

					BinaryReader databaseStream = new BinaryReader(reportDataStream);
					var numRowsToyRead = (readAllRowsBeforeRendering) ? int.MaxValue : RowsToReadBeforeRendering;
					// read up to 'numRowsToyRead' rows; the remaining rows are read in the background
					if (!global::Common.Utils.ReadDatabaseFromStream(databaseStream, sqliteConn, numRowsToyRead, out byte[] colTypes))
					{
						ThreadPool.QueueUserWorkItem((state) =>
						{
							try
							{
								// Asynchronously read the rest of the records until the end of the stream is reached.
								global::Common.Utils.ReadReportRecords(databaseStream, sqliteConn, colTypes, int.MaxValue);
								SQLiteCommand AddRec = sqliteConn.CreateCommand();
								AddRec.CommandText = "UPDATE reportStatus SET status = @status, totalRecords = (SELECT COUNT(*) FROM reportData);";
								AddRec.Parameters.Add(new SQLiteParameter("@status", (int)global::Common.ReportStatus.LoadStatuses.Completed));
								AddRec.ExecuteNonQuery();
							}
							catch (InvalidOperationException)
							{
								//do nothing
							}
							catch (Exception ex)
							{
								Log.Error(string.Format("Fatal exception: {0}", ex.Message));
							}
							finally
							{
								try
								{
									databaseStream.Close();
								}
								catch { }
							}
						});
					}
				}
				catch (InvalidOperationException e)
				{
					sqlExceptionMsg = e.Message;
					Log.Error(string.Format("GetChart exception: {0}", sqlExceptionMsg));
					return RenderNoDataChart(height, width);
				}
				catch (Exception ex)
				{
					if (ex is System.ServiceModel.FaultException && ex.Message.Contains("Operation cancelled by user"))
					{
						Log.Info(string.Format("GetChart cancelled for {0}.", derivedReportGuid.ToString()));
						sqliteConn = null;
						sqlExceptionMsg = ex.Message;
					}
					Log.Error(string.Format("Fatal exception: {0}", ex.Message));
					try
					{
						var sqlCmd = sqliteConn.CreateCommand();
						// This records the error message in the cache without setting
						// reportStatus, unlike ObtainReportDataSet.
						sqlCmd.CommandText = "CREATE TABLE reportData ([Error] text); INSERT INTO reportdata VALUES (@Message)";
						sqlCmd.Parameters.Add(new SQLiteParameter("@Message", ex.Message));
						sqlCmd.ExecuteNonQuery();
					}
					catch (InvalidOperationException e)
					{
						sqliteConn = null;
						sqlExceptionMsg = e.Message;
					}
					catch (Exception eee)
					{
						Log.Error(string.Format("Fatal exception: {0}", eee.Message));
						sqliteConn = null;
					}
				}
				finally
				{
					lock (windowSessionReportExecutions)
					{
						// we are just checking that we did not cancelled the executions
						// for some reason
						if (!reportsWithOperations[instanceID].Contains(operationId))
						{
							sqliteConn = null;
						}
					}
				}
			}
			if (sqliteConn != null)
			{
				lock (cache)
				{
					//setting the cached entry with the new sqliteconn
					cache[instanceID] = new KeyValuePair<Guid, SQLiteConnection>(cacheGuid, sqliteConn);
				}
			}

			MSChart chart = null;

			var measurementUnit = GetMeasurementUnit(criteria);
			// Chart rendering is serialized across all requests by a shared lock.
			lock (SessionContainer.ChartRenderLock)
			{
				chart = RenderChart(windowGuid, instanceID, derivedReportGuid, sqliteConn, criteria, type, height, width, dpi, tooltipText, yAxisFormat, labelText, colorMapping, styleMapping, hasDrilldown, chartContainerID, isResizeEvent, measurementUnit);
			}

			if (!string.IsNullOrEmpty(sqlExceptionMsg))
			{
				Log.Error(string.Format("GetChart exception: {0}", sqlExceptionMsg));
			}


			if (savedReports.ContainsKey(instanceID))
			{
				SavedReport rpt = savedReports[instanceID];

				// The audit uses whichever operation id the set yields first. Nothing is recorded
				// if a cancel has emptied the set.
				if (reportsWithOperations.ContainsKey(instanceID) && reportsWithOperations[instanceID].Count > 0)
				{
					operationId = reportsWithOperations[instanceID].First();
					// Call the WCF for audit
					try
					{
						ClientExecutorHolder.Holder.Client.SetReportDataCriteriaSavedReport(rpt.savedreport_id, rpt.reportderivedtype_guid, operationId);
					}
					catch (Exception ex)

					{
						Log.Warn(string.Format("Failed to update criteria saved report information with exception: {0}", ex.Message));
					}
				}
			}
			// render the output
			return RenderChartHtml(chart);
		}
	}
}
