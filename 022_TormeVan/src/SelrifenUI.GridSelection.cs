/*
 * Web methods that work against a per-session cached SQLite copy of report data, looked up by
 * window, report and instance and used only when the caller's cacheGuid matches the cached key.
 * Row selection lives in the __sel column of reportData. ApplySelectionToView rewrites the
 * report's result view so it returns only rows with __sel = 1, and GetSelectedRows streams those
 * rows to callers such as GetZonesForDelete and DeleteUsers. MapCriteria fills a detail report's
 * criteria from the master's rows, a drilldown or a parent row, following the report's
 * RelationsXml mapping. The action methods parse parameters from XML or from JSON grid state,
 * filter them by module license and hand them to CommandExecutor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Globalization;
using System.Web.Services;
using System.Web.Script.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Data.Common;
using System.Reflection;
using System.Linq;
using System.Data.SQLite;
using System.Text;
using Common;
using Common.Extensions;
using SharedCommon;
using SharedCommon.Constants;
using TormeVan.PelroRix;
using AppServer.DataContracts;
using Newtonsoft.Json;
using TormeVan.Common.SessionHelper;
using TormeVan.DTO;
using TormeVan.Security;
using TormeVan.CommonUI;
using TormeVan.Controls.CriteriaControls;

namespace TormeVan
{
	public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
	{
		/// <summary>
		/// Turns a grid select query into an UPDATE that sets __sel to select. The text before the
		/// first FROM is replaced by an UPDATE whose IN subquery reuses the FROM/JOIN text. With a
		/// reportDataIndex join, the filter is by __reportdataId; otherwise nothing is filtered and
		/// every row in the FROM is updated. Example: rowIds ["12","x","40"] become "WHERE
		/// rd.__reportdataId in (12, 40)", with "x" dropped by the TryParse filter.
		/// </summary>
		private string GenerateSingleSelectionUpdateQuery(string query, List<string> rowIds, int select)
		{
			// replace min-max row params to include all records
			query = query.Replace("WHERE   ((@minRow IS NULL) OR (ri.index_id >= @minRow))", "");
			// These two strings must match the view text exactly, spacing included, or the window
			// bounds stay in the subquery.
			query = query.Replace("AND     ((@maxRow IS NULL) OR (ri.index_id <= @maxRow))", "");

			// The {1} slot in the format below takes this still-empty value.
			string where = "";

			if(query.Contains("reportDataIndex"))
			{
				// Only ids that parse as long are spliced into the SQL text.
				IEnumerable<string> numericRowIds = rowIds.Where(id => { long rowId; return long.TryParse(id, out rowId); });
				// The grid's row ids are the rows' __reportdataId (GetGridRows); an index_id is a row's place in an index
				// that each sort fills again, counting on.
				where = String.Format("WHERE {1} rd.__reportdataId in ({0})\n ORDER ", String.Join(", ", numericRowIds), where);
			} else
			{
				where = "ORDER ";
			}

			//update by row Id instead of use window criteria, there is no need to get all rows from grid and update, just update current rows Id
			string[] queryData = query.Split(new string[] { "FROM" }, StringSplitOptions.RemoveEmptyEntries);
			// Keeps the original FROM/JOIN clauses so the subquery selects the same rows the grid
			// shows.
			queryData[1] = $"UPDATE reportData SET __sel = {select} WHERE reportData.__reportdataId IN (SELECT rd.__reportdataId FROM " + queryData[1]; //replace firs select with update
			// Needs an ORDER clause after FROM; the second piece is the text that follows the
			// first ORDER.
			queryData = queryData[1].Split(new string[] { "ORDER" }, StringSplitOptions.RemoveEmptyEntries);
			// The filter goes just before ORDER, and ")" closes the IN subquery opened above.
			queryData[1] = $"{where}" + queryData[1] + ");";

			query = String.Join("\n",queryData);

			return query;
		}
		/// <summary>
		/// Returns an empty array when the cache entry is missing or its guid differs. For each
		/// selected row, collects every distinct fqzonename whose sfqzonename starts with that
		/// row's name, so zones under it are included. Matches from different selected rows are not
		/// merged, so a name can appear more than once.
		/// </summary>
		[WebMethod]
		public string[] GetZonesForDelete(GridState grid)
		{
			Log.Info($"GetZonesForDelete for {grid.reportGuid.ToString()}");
			List<string> zoneIds = new List<string>();

			var reportCache = SessionHelper.Container.ReportCacheLite(grid.windowGuid,grid.reportGuid);
			if ( reportCache.ContainsKey(grid.instanceID))
			{
				var cache = reportCache[grid.instanceID];
				if(cache.Key == grid.cacheGuid)
				{
					// One command is reused for every selected row, so its parameters are cleared
					// before each run.
					SQLiteCommand dataCommand = cache.Value.CreateCommand(); // connection fixed to cached report data

					foreach (SQLiteDataReader record in GetSelectedRows(grid))
					{
						string zoneName = record.GetString(record.GetOrdinal("sfqzonename"));
						dataCommand.CommandText = "SELECT DISTINCT fqzonename FROM reportdata WHERE sfqzonename like @zonePattern ORDER BY sfqzonename";
						dataCommand.Parameters.Clear();
						// The trailing % makes this a prefix match; SQLite LIKE ignores ASCII case
						// by default.
						dataCommand.Parameters.AddWithValue("@zonePattern", zoneName + "%");
						SQLiteDataReader relReader = dataCommand.ExecuteReader();
						while (relReader.Read())
						{
							zoneIds.Add(relReader.GetString(relReader.GetOrdinal("fqzonename")));
						}
						relReader.Close();
					}
				}
			}

			return zoneIds.ToArray();
		}

		/// <summary>
		/// Deletes the given zones' records from the cached data only when the cache entry exists
		/// and its guid matches; otherwise nothing happens.
		/// </summary>
		[WebMethod]
		public void UpdateReportWithDelete(Guid windowGuid, Guid reportGuid, string instanceID, Guid cacheGuid, string[] zoneIds)
		{
			Log.Info($"UpdateReportWithDelete for {reportGuid.ToString()}");
            var reportCache = SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);
			if (reportCache.ContainsKey(instanceID))
			{
				var cache = reportCache[instanceID];
				if(cache.Key == cacheGuid)
				{
					SQLiteConnection dataset = cache.Value;
					Utils.DeleteReportRecords(dataset, zoneIds);
				}
			}
		}

		/// <summary>
		/// Adds one record to the cached data under the same cache-guid check as
		/// UpdateReportWithDelete.
		/// </summary>
		[WebMethod]
		public void UpdateReport(Guid windowGuid, Guid reportGuid, string instanceID, Guid cacheGuid, object[] record)
		{
			Log.Info($"UpdateReport for {reportGuid.ToString()}");
            var reportCache = SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);
			if (reportCache.ContainsKey(instanceID))
			{
				var cache = reportCache[instanceID];
				if(cache.Key == cacheGuid)
				{
					Utils.AddReportRecord(cache.Value, record);
				}
			}
		}

		/// <summary>
		/// Builds and registers the detail report's criteria for a master/detail link. It reads the
		/// master's rows from the selection, a drilldown filter, the parent row or a chart tooltip.
		/// Constant and drilldown values come from the RelationsXml mapping, column values from
		/// rows, plus an optional zone from a grouped parent row, the copied source criteria and
		/// the view state.
		/// </summary>
		[WebMethod]
		public void MapCriteria(Guid windowGuid, Guid masterGuid, string masterInstanceID, Guid cacheGuid, Guid detailGuid, string detailInstanceID, string selection, string mastersidx, string mastersord, GridFilterWebUi masterfilters, GroupByParams group, string drilldownCol, Dictionary<string,string> parentRow, bool useSqlite = false)
		{
			Dictionary<string, QueryCriteriaItem> criteria = GetWindowReportCriteria(windowGuid, masterGuid, masterInstanceID);
            SQLiteConnection dataset = ObtainReportDataSet(windowGuid, masterGuid, masterInstanceID, cacheGuid, criteria, false, new string[] { "0", "" });
			

			// With useSqlite, the result view is cut down to selected rows. Otherwise the master's
			// full select query runs with both row bounds null, so no window applies.
			SQLiteCommand dataCommand = useSqlite ? dataset.GetResultViewCommand() : dataset.CreateCommand(); // connection fixed to cached report data

            global::Common.ReportStatus status = new global::Common.ReportStatus(dataset);

            if (useSqlite)
            {
                ApplySelectionToView(dataCommand);
			}
			else
			{ 
	            dataCommand.CommandType = System.Data.CommandType.Text;
				dataCommand.CommandText = status.SelectQuery;
				dataCommand.Parameters.Add(new SQLiteParameter("@minRow", null));
				dataCommand.Parameters.Add(new SQLiteParameter("@maxRow", null));
				// selection is a comma list of __reportdataId values; each is converted to an int
				// and back before it goes into SQL.
				if (!String.IsNullOrWhiteSpace(selection))
				{
					// if string version of this: selection = "0,93..." it will be ","+selection+"," and this will need
					// searching "...,93,...." which will also match "138,93"
					string selectedIndices = selection.Split(',').Select(str => Utils.ToNullableInt(str).Value.ToString()).ToSeries(",");
					dataCommand.CommandText = String.Format("SELECT * FROM ({0}) AS rd WHERE rd.{1} IN ({2})", status.SelectQuery, "__reportdataId", selectedIndices);
				}
			}
			// The detail criteria are registered under detailGuid and detailInstanceID here and
			// filled in below.
			QueryCriteriaWrapper detail = new QueryCriteriaWrapper();
			SetWindowReportCriteria(windowGuid, detailGuid, detailInstanceID, detail);

			XmlDocument xmlSharedMetadata = new XmlDocument();
			SQLiteCommand drillCmnd = null; 

            // The "!" and "$" cases do the same work: each column with a drilldownDataset builds a
            // drill command, and the last such column is the one used.
            if (drilldownCol == "!")
            {
                xmlSharedMetadata.LoadXml(ClientExecutorHolder.Holder.Client.GetReportByGUID(masterGuid, false).SharedMetadataXml /*get metadata*/);

                foreach (XmlNode node in xmlSharedMetadata.SelectNodes("root/AdditionalSettings/ColumnsSettings/Column"))
				{
                    if (node.Attributes["drilldownDataset"] != null)
                    {
			            drillCmnd = Utils.GetDrillDownViewCommand(dataset, masterfilters, new string[] { node.Attributes["name"].Value, node.Attributes["drilldownDataset"].Value },parentRow);
                    }
                }
            }
            else if (drilldownCol == "$")
            {
                xmlSharedMetadata.LoadXml(ClientExecutorHolder.Holder.Client.GetReportByGUID(masterGuid, false).SharedMetadataXml);
                foreach (XmlNode node in xmlSharedMetadata.SelectNodes("root/AdditionalSettings/ColumnsSettings/Column"))
                {
                    if (node.Attributes["drilldownDataset"] != null)
                    {
                        drillCmnd = Utils.GetDrillDownViewCommand(dataset, masterfilters, new string[] { node.Attributes["name"].Value, node.Attributes["drilldownDataset"].Value},parentRow);
                    }
                }
            } else if(drilldownCol == "chartTooltip")
            {
                Utils.AddOrUpdate(detail, criteria);

                return;
            }

            // A drilldown replaces any selection filter from above with the master filters,
            // aliased as rd.
            if (drillCmnd != null)
            {
	            string drillDownFilter = (masterfilters == null ? (string)null : masterfilters.ToString("rd"));
				if (!String.IsNullOrWhiteSpace(drillDownFilter))
				{
					dataCommand.CommandText = String.Format("SELECT * FROM ({0}) AS rd WHERE {1}", status.SelectQuery, drillDownFilter);
                }
            }

			xmlSharedMetadata.LoadXml(ClientExecutorHolder.Holder.Client.GetReportByGUID(masterGuid, false).RelationsXml);
			// translate lower-cases the stored GUID so it matches detailGuid whatever its case. A
			// RelatedReport for detailGuid must exist, because mapping is used without a null
			// check.
			XmlNode mapping = xmlSharedMetadata.SelectSingleNode("//RelatedReport[translate(@GUID, 'ABCDEF', 'abcdef')='" + detailGuid.ToString().ToLowerInvariant() + "']");
			XmlNodeList list = mapping.SelectNodes("CriteriaMapping/SourceData");
			// Constant entries add a fixed value with its Type. DrillDownColumn entries add
			// drilldownCol itself.
			foreach (XmlNode dataNode in list)
			{
				if (dataNode.Attributes["Constant"] != null)
				{
					var val = dataNode.Attributes["Constant"].Value;
					var type = dataNode.Attributes["Type"].Value;
					var criteriaName = dataNode.ParentNode.Attributes["CriteriaName"].Value;
					detail.AddValue(criteriaName, val, type);
				}
				else if (dataNode.Attributes["DrillDownColumn"] != null)
				{
					var criteriaName = dataNode.ParentNode.Attributes["CriteriaName"].Value;
					var drilldownColumn = dataNode.Attributes["DrillDownColumn"].Value;

					DateTime dt;
					// The DrillDownColumn attribute is the date format. If drilldownCol matches it
					// exactly, a DateTime is added; otherwise the raw text is added, with the Type
					// attribute when present.
					if (DateTime.TryParseExact(drilldownCol, drilldownColumn, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
					{
						detail.AddValue(criteriaName, dt);
					}
					else
					{
						XmlAttribute typeAttribute = dataNode.Attributes["Type"];
						if (typeAttribute != null)
						{
							detail.AddValue(criteriaName, drilldownCol, typeAttribute.Value);
						}
						else
						{
							detail.AddValue(criteriaName, drilldownCol);
						}
					}
				}
			}


			// A HashSet per criteria name drops repeated values from many rows.
			Dictionary<string, HashSet<object>> detailValues = new Dictionary<string, HashSet<object>>();
			list = mapping.SelectNodes("CriteriaMapping/SourceData[@ColumnName]");
			if (list.Count > 0)
			{
				// When a parent row is given, its values are used directly; FindAnnotations always
				// queries instead.
				if (parentRow != null && detailGuid != ReportGUIDs.FindAnnotations)
				{
					//collect row values instead of run select query on report database
					foreach (XmlNode dataNode in list)
					{
						string columnName = dataNode.Attributes["ColumnName"].Value;
						string criteriaName = dataNode.ParentNode.Attributes["CriteriaName"].Value;

						if (parentRow.ContainsKey(columnName))
						{
							object value = parentRow[columnName];
							if (value != null && !String.IsNullOrEmpty(value.ToString()))
							{
								if (!detailValues.ContainsKey(criteriaName))
								{
									detailValues[criteriaName] = new HashSet<object>();
								}

								long actionId;
								// Numeric text is stored as long, so "42" and "042" both become
								// 42L and count once.
								if (long.TryParse(value.ToString(),out actionId))
								{
									detailValues[criteriaName].Add(actionId);
								} else
								{
									detailValues[criteriaName].Add(value);
								}
							}
						}
					}
				} else { 
					// The drill command, when one was built, takes precedence over the master
					// query.
					using (SQLiteDataReader reader = (drillCmnd != null ? drillCmnd : dataCommand).ExecuteReader())
					while (reader.Read())
					{
						foreach (XmlNode dataNode in list)
						{
							string columnName = dataNode.Attributes["ColumnName"].Value;
							int i = reader.GetOrdinal(columnName);
							// Mapped columns whose ordinal is negative are skipped.
							if (i < 0) continue;
							string criteriaName = dataNode.ParentNode.Attributes["CriteriaName"].Value;
							object value = reader.GetValue(i);
							if (value is DBNull) continue;

							if (!detailValues.ContainsKey(criteriaName))
							{
								detailValues[criteriaName] = new HashSet<object>();
							}

							DateTime dt;
							// DateTime columns are parsed back to DateTime so the detail gets
							// typed values.
							if (reader.GetFieldType(i) == typeof(DateTime) && DateTime.TryParse(value.ToString(), out dt))
							{
								detailValues[criteriaName].Add(dt);
							}
							else
							{
								detailValues[criteriaName].Add(value);
							}
						}
					}
				}
			}

			foreach (string key in detailValues.Keys)
			{
				// Values enter the list in HashSet order, which need not follow row order.
				detail[key] = new QueryCriteriaItem { Name = key, Values = new List<object>(detailValues[key].ToArray()) };
			}

            // In a grouped view, a parent-row key ending in "Zones" gives a zone criterion unless
            // BackupClients was already mapped.
            if (parentRow != null && parentRow.Any() && criteria.ContainsKey("GroupBy"))
            {
                string key = parentRow.Keys.FirstOrDefault(k => k.EndsWith("Zones"));
                if (!string.IsNullOrEmpty(key) && !detailValues.ContainsKey("BackupClients"))
                {
                    string zoneName = parentRow[key];
                    string[] zoneNameParts = zoneName.Split('\\');

					string zoneTenant = string.Empty;
					string zone = string.Empty;
                    // A bare zone takes its tenant from the key. Example: key "North Zones" with
                    // value "Z1" gives tenant "North" and lookup name "North\Z1". A value
                    // "North\Z1" splits into the same two parts, and any parts after the second
                    // are ignored.
                    if (zoneNameParts.Count() == 1)
                    {
						zoneTenant = key.Replace(" Zones", string.Empty); /*key=Zones by client*/
						zone = zoneNameParts[0];
						zoneName = zoneTenant + "\\" + zone; 
                    }
					else
					{
						zoneTenant = zoneNameParts[0];
						zone = zoneNameParts[1];
					}

                    Zone z = ClientExecutorHolder.Holder.Client.GetZoneByName(zoneName);
                    // A zone with ID 0 is treated as not found.
                    if (z != null && z.ID != 0)
                    {
						QueryCriteriaItem zoneItem = new QueryCriteriaItem();
						zoneItem.DisplayValues = new List<string> { zone }; //short zone name as display=title
						zoneItem.Values = new List<object> { z.ID };
						zoneItem.Name = "Zones";
						zoneItem.Qualifier = zoneTenant;

                        detail.Add("Zones." + zoneTenant, zoneItem);
                    }
                }
            }

            // Source criteria are copied from the master only when the detail does not already
            // hold that name.
            list = mapping.SelectNodes("CriteriaMapping/SourceCriteria/@CriteriaName");
			foreach (XmlNode dataNode in list)
			{
				if (criteria.ContainsKey(dataNode.Value) && !detail.ContainsKey(dataNode.Value))
				{
					detail.Add(dataNode.Value, criteria[dataNode.Value]);
				}
			}

			if (criteria.ContainsKey("ViewStateDetail"))
			{
				// The master's ViewStateDetail values become the detail's ViewState.
				detail["ViewState"] = new QueryCriteriaItem { Name = "ViewState", Values = criteria["ViewStateDetail"].Values };
			}
		}

		/// <summary>
		/// Keys of selection are row numbers as text. An exact key is selected when its value is
		/// above 0. Otherwise each key with start &gt; 0 is a range of value rows. Example:
		/// {"10":5} selects rows 10 through 14, and row 15 is not selected. A key "0" never forms a
		/// range. Any non-numeric key makes int.Parse throw.
		/// </summary>
		public static bool IsSelected(int rowNum, Dictionary<string, int> selection)
		{
			var key = rowNum.ToString();
			if (selection.ContainsKey(key))
			{
				return (selection[key] > 0);
			}
			foreach (var s in selection.Keys)
			{
				var start = int.Parse(s);
				if (
					(start > 0) &&
					(rowNum > start) &&
					(rowNum < start + selection[s])
					)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Rows whose first column is __reportdataId take their Id from column 0 and Sel from
		/// column 1, with cells from column 2. Other readers number rows from idStart: 100 gives
		/// 100, 101, 102. The body runs lazily, so the reader is opened on first enumeration and
		/// closed only once every row has been read.
		/// </summary>
		private static IEnumerable<GridRow> GetGridRows(long idStart, SQLiteCommand command)
		{
			SQLiteDataReader reader = command.ExecuteReader();
			if (reader.FieldCount > 0 && reader.GetName(0) == "__reportdataId")
			{
				while (reader.Read())
				{
					long? reportDataId = (long?)reader.GetValue(0);
					long? recordSel = (long?)reader.GetValue(1);
					
					GridRow row = new GridRow
					{
						d = new GridRow.RecordData(){ Id = reportDataId.Value, Sel = recordSel },
					};

					row.Cell = GetGridCells(reader, 2).ToArray();
					yield return row;
				}
			}
			else
			{ 
				long id = idStart;
				while (reader.Read())
				{
					GridRow row = new GridRow
					{
						d = new GridRow.RecordData(){ Id = id++ },
					};

					row.Cell = GetGridCells(reader).ToArray();
					yield return row;
				}
			}

			reader.Close();
		}

		/// <summary>
		/// Yields one formatted cell per column from idxFirst, read as the caller walks the current
		/// row.
		/// </summary>
		private static IEnumerable<string> GetGridCells(SQLiteDataReader reader, int idxFirst = 0)
		{
			for (int idx = idxFirst; idx < reader.FieldCount; idx++)
			{
				string cell = GetGridCell(reader.GetValue(idx),reader.IsDBNull(idx));
				yield return cell;
			}
		}

		/// <summary>
		/// Null and DBNull become "". DateTime values go through FormatDateTimeValue on their
		/// ToString text. Everything else uses ToString.
		/// </summary>
		public static string GetGridCell(object value, bool isNull)
		{
			String cell = null;
			if (isNull || value == null)
			{
				cell = "";
			}
			else if (typeof(DateTime).IsAssignableFrom(value.GetType()))
			{
				cell = FormatDateTimeValue(value.ToString());
			}
			else
			{
				cell = value.ToString();
			}
			return cell;
		}

		/// <summary>
		/// Matches the name ignoring case. It must run before dispatch, because CommandExecutor
		/// uses action.Command.
		/// </summary>
		private void FixActionCommandForRunServerManualUpdates(Action action)
		{
			// update for SERVER MANUAL UPDATES only
			if (action != null && string.Compare(action.Name, UpdateTypeUtil.ServerManualUpdatesName, true) == 0)
			{
				action.Command = "RunUpdates";
			}
		}

		/// <summary>
		/// Parameters are parsed before the command is changed and before license filtering. When
		/// the license status cannot be loaded, the action is logged and not dispatched.
		/// </summary>
		[WebMethod]
		public void RunServerAction(string serializedAction, string actionParams)
		{
			var action = UMPConfigurationManager.DeserializeAnAction(serializedAction);
			var parsed = ParseActionParams(action, actionParams);
			FixActionCommandForRunServerManualUpdates(action);

			// Apply module license filtering before dispatch
			var moduleStatus = GetModuleLicenseStatusInternal();
			if (moduleStatus.LicenseStatusLoadFailed)
			{
				Log.Warn("RunServerAction skipped: license status unavailable.");
				return;
			}
			parsed = Common.LicenseFeatureWebMethodUtil.FilterByLicense(parsed, moduleStatus);
			CommandExecutor.Execute(action.Command, parsed);
		}

		/// <summary>
		/// Returns 0 without running anything when the license status fails to load or the audit
		/// module is off; otherwise it returns what RunUpdate returns.
		/// </summary>
		[WebMethod]
		public int RunPolicyUpdate(int serverId)
		{
			var moduleStatus = GetModuleLicenseStatusInternal();
			if (moduleStatus.LicenseStatusLoadFailed)
			{
				Log.Warn("RunPolicyUpdate skipped: license status unavailable.");
				return 0;
			}
			return moduleStatus.IsAuditModuleEnabled ? ClientExecutorHolder.Holder.Client.RunUpdate(serverId, "PolicyUpdate", null, null, null) : 0;
		}

		/// <summary>
		/// Sends a single id and picks that id's status out of the result.
		/// </summary>
		[WebMethod]
		public KeyValuePair<string, string> CheckRequestStatus(int requestId)
		{
			return ClientExecutorHolder.Holder.Client.CheckServerConnectionStatus(new int[] { requestId })[requestId];
		}

		/// <summary>
		/// A newline in serverName means several servers. Example: "a\nb" splits into 2 parts and
		/// is skipped, and so is "a\n".
		/// </summary>
		[WebMethod]
		public void AddZonesRules(int productId,string serverName,string[] tenants)
		{
			if (String.IsNullOrWhiteSpace(serverName))
			{
				return;
			}

			if (serverName.Split('\n').Length > 1)
			{
				Logger.Instance.Info("Skipping add zones rules for more than 1 server '" + serverName + "' per product");
				return;
			}

			ClientExecutorHolder.Holder.Client.AddZonesRules(productId, serverName, tenants);
		}
		/// <summary>
		/// Lists the time zones known to the host running this service.
		/// </summary>
		[WebMethod]
		public List<TimeZoneInfo> GetTimeZones()
		{
			return TimeZoneInfo.GetSystemTimeZones().ToList();
		}

		/// <summary>
		/// Parses parameters as RunServerAction does, without the command change or license
		/// filtering.
		/// </summary>
		[WebMethod]
		public bool IsDateRangeNeededForUpdate(string serializedAction, string actionParams)
		{
			var action = UMPConfigurationManager.DeserializeAnAction(serializedAction);
			var parsed = ParseActionParams(action, actionParams);

			return UpdateTypeUtil.IsDateRangeNeededForUpdate(parsed);
		}

		/// <summary>
		/// Uses a creator that wraps each XML Row node in a SelrifenEventParam.
		/// </summary>
		public static List<SelrifenEventParam> ParseActionParams(Action action, string actionParams)
		{
			return ParseActionParams(action,actionParams,new SelrifenEventParamCreator((XmlNode node) => {
				return new SelrifenEventParam(node);
			}));
		}
		/// <summary>
		/// Returns null for empty params or a null parser. Text starting with "{" is JSON grid
		/// state and ignores parser; anything else is XML, parsed from the Row children of the root
		/// element.
		/// </summary>
		public static List<SelrifenEventParam> ParseActionParams(Action action, string actionParams, SelrifenEventParamCreator parser)
		{
			if (String.IsNullOrEmpty(actionParams) || parser == null)
				return null;

			if (!actionParams.StartsWith("{", StringComparison.Ordinal))
			{
				List<SelrifenEventParam> data = new List<SelrifenEventParam>();
				XmlDocument parameters = new XmlDocument();
				parameters.LoadXml(actionParams);
				foreach (XmlNode row in parameters.SelectNodes("*/Row"))
				{
				    data.Add(parser(row));
				}
				return data;
			}

			return GetParamsFromJSONString(action, actionParams);
		}

		/// <summary>
		/// Returns null when the action declares no Params, and an empty list when the view has no
		/// query. Otherwise it makes one entry per selected row, filled from each param's ViewField
		/// column under the param's Name. DBNull values leave that name out.
		/// </summary>
		private static List<SelrifenEventParam> GetParamsFromJSONString(Action action, string actionParams)
		{
			if ((action == null) || (action.Params == null) || (action.Params.Length == 0))
			{
				return null;
			}

			List<SelrifenEventParam> data = new List<SelrifenEventParam>();

			JavaScriptSerializer js = new JavaScriptSerializer();
			GridState grid = js.Deserialize<GridState>(actionParams);
			var criteria = GetWindowReportCriteria(grid.windowGuid, grid.reportGuid, grid.instanceID);
			SQLiteConnection dataset = ObtainReportDataSet(grid.windowGuid, grid.reportGuid, grid.instanceID, grid.cacheGuid, criteria, false, new string[] { "0", "" });
			SQLiteCommand view = dataset.GetResultViewCommand(); // connection fixed to cached report data
			if (String.IsNullOrWhiteSpace(view.CommandText))
			{
				return data;
			}

			int minSelected = GetMinSelectedRow(dataset,view);

			ApplySelectionToView(view);

			int rowNum = minSelected;
			using (SQLiteDataReader record = view.ExecuteReader())
			while (record.Read())
			{
				SelrifenEventParam parameters = new SelrifenEventParam();
				foreach (Param param in action.Params)
				{
					if (!String.IsNullOrEmpty(param.ViewField))
					{
						object value = record.GetValue(record.GetOrdinal(param.ViewField));
						if (value is DBNull)
							continue;
						parameters.Parameters[param.Name] = value.ToString();
					}
				}
				data.Add(parameters);
				rowNum++;
			}

			return data;
		}

		/// <summary>
		/// Finds the smallest index_id among selected rows. With no selection, MIN returns NULL,
		/// GetInt32 fails on it, and the catch leaves 0.
		/// </summary>
		private static int GetMinSelectedRow(SQLiteConnection dataset, SQLiteCommand view)
		{
			int minRow = 0;
			SQLiteCommand dataCommand = dataset.CreateCommand(); // connection fixed to cached report data
			dataCommand.CommandType = System.Data.CommandType.Text;
			dataCommand.CommandText = "SELECT min(index_id) [min] FROM reportDataIndex    ri JOIN reportData         rd ON rd.__reportdataId = ri.__reportdataId WHERE __sel = 1 ORDER BY index_id"; // get minRow for current dataset
			using (SQLiteDataReader record = dataCommand.ExecuteReader())
			{
				if (record.Read()) //only MIN row is nedded
				{
					int i = record.GetOrdinal("min");
					try
					{
						minRow = record.GetInt32(i);
					}
					catch { /*nothing to do, no selected rows*/}
				}
			}

			return minRow;
		}

		/* update view to only SELECTED rows */
		private static void ApplySelectionToView(SQLiteCommand view)
		{
			string[] queryData = view.CommandText.
				Replace("WHERE   ((@minRow IS NULL) OR (ri.index_id >= @minRow))", ""). //replace min-max row params to include all records
				Replace("AND     ((@maxRow IS NULL) OR (ri.index_id <= @maxRow))", "").Split(new string[] { "ORDER" }, StringSplitOptions.RemoveEmptyEntries);
			queryData[1] = $"WHERE __sel == 1\n ORDER {queryData[1]}";
			view.CommandText = String.Join("\n", queryData);
		}


		/// <summary>
		/// Yields the same reader object for every row, so a caller must read its fields before
		/// moving on and must not keep it. Nothing runs until enumeration starts.
		/// </summary>
		public static IEnumerable<SQLiteDataReader> GetSelectedRows(GridState grid)
		{
			ClientExecutorHolder.Holder.Client.GetReportByGUID(grid.reportGuid, false);
			var criteria = GetWindowReportCriteria(grid.windowGuid, grid.reportGuid, grid.instanceID);
			SQLiteConnection dataset = ObtainReportDataSet(grid.windowGuid, grid.reportGuid, grid.instanceID, grid.cacheGuid, criteria, false, new string[] { "0", "" });
			SQLiteCommand view = dataset.GetResultViewCommand(); // connection fixed to cached report data
			ApplySelectionToView(view);

			// The reader is closed once every row has been read; a caller that stops early, such as
			// First(), still reads the row it holds, so the reader stays open then.
			SQLiteDataReader reader = view.ExecuteReader();

			while (reader.Read())
			{
				yield return reader;
			}
			reader.Close();
		}

		/// <summary>
		/// Same as the GridState overload, with the identifiers passed one by one.
		/// </summary>
		public static IEnumerable<SQLiteDataReader> GetSelectedRows(Guid windowGuid, Guid reportGuid, string instanceID, Guid cacheGuid)
		{
			ClientExecutorHolder.Holder.Client.GetReportByGUID(reportGuid, false);
			var criteria = GetWindowReportCriteria(windowGuid, reportGuid, instanceID);
			SQLiteConnection dataset = ObtainReportDataSet(windowGuid, reportGuid, instanceID, cacheGuid, criteria, false, new string[] { "0", "" });
			SQLiteCommand view = dataset.GetResultViewCommand(); // connection fixed to cached report data
			ApplySelectionToView(view);

			// Closed once every row has been read, as above.
			SQLiteDataReader reader = view.ExecuteReader();
			while (reader.Read())
			{
				yield return reader;
			}
			reader.Close();
		}

		[WebMethod]
		public UserInfo[] FindUsers(string filter)
		{
			return ClientExecutorHolder.Holder.Client.FindUsers(filter, null, null);
		}

		/// <summary>
		/// The caller's own SID is left out, and the remaining users are sent to the group
		/// together, even when none remain.
		/// </summary>
		[WebMethod]
		public void AddUsersToGroup(string groupName, AddUserDTO[] users)
		{
			List<UserInfo> userInfos = new List<UserInfo>();

			foreach (AddUserDTO user in users)
			{
				if (user.SID != SelrifenIdentity.GetUserSid())
				{
					UserInfo userInfo = new UserInfo
					{
						Group = groupName,
						EMail = user.EMail,
						Name = user.Name,
						SID = user.SID
					};
					userInfos.Add(userInfo);
				}
			}

			ClientExecutorHolder.Holder.Client.AddUsers(groupName, userInfos.ToArray());
		}

		/// <summary>
		/// The current user is never removed; their SID is also passed as the acting user.
		/// </summary>
		[WebMethod]
		public void RemoveUsersFromGroup(string groupName, string action, string[] sids)
		{
			var userSid = SelrifenIdentity.GetUserSid();
			var sidsWithoutCurrent = sids.Where(x => x != userSid).ToArray();
			ClientExecutorHolder.Holder.Client.RemoveUsers(userSid, action, groupName, sidsWithoutCurrent);
		}

		/// <summary>
		/// Collects usersid from each selected row, skipping non-string values and the current
		/// user. The window criteria must hold a "UserGroup" entry; its first value names the
		/// group.
		/// </summary>
		[WebMethod]
		public void DeleteUsers(GridState grid, string action)
		{
			string currentUserSid = SelrifenIdentity.GetUserSid();
			List<string> userSids = new List<string>();

			foreach (SQLiteDataReader record in GetSelectedRows(grid))
			{
				var i = record.GetOrdinal("usersid");
				var value = record.GetValue(i);
				if (!(value is string))
					continue;
				string tmpSid = value as string;
				if (tmpSid == currentUserSid) // exclude current user
					continue;
				userSids.Add(tmpSid);

			}
			string userGroup = (string)GetWindowReportCriteria(grid.windowGuid, grid.reportGuid, grid.instanceID)["UserGroup"].Values[0];
			ClientExecutorHolder.Holder.Client.RemoveUsers(currentUserSid, action, userGroup, userSids.ToArray());
		}
	}
}
