using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;

using System.Web;
using System.Web.Configuration;
using System.Web.Services;
using System.Web.SessionState;
using System.IO;
using System.Xml.Linq;

using Common;

using System.Web.Script.Serialization;
using System.Web.Caching;

using AppServer.DataContracts;
using System.Data.SQLite;
using System.Windows.Forms;
using Common.Enums;
using Entities.Reports;
using TormeVan.CommonUI;
using System.ServiceModel;
using TormeVan.PelroRix;
using AppServer.FaultContracts;
using Entities;
using SavedReport = global::Entities.Reports.SavedReport;

namespace TormeVan
{
	/// <summary>
	/// This JSON web service handles all the AJAX interactions from the client
	/// </summary>
	public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState, System.Web.SessionState.IRequiresSessionState
	{
        #region Error Mapping Maintenance functions

        [System.Web.Services.WebMethod]
        [HtmlMethod]
        public void ProcessErrorMapping(string id, string displayname,
                string proprietaryerrorcode, Guid windowGuid, Guid reportGuid,
				string instanceID, string oper)
        {
            // The SQLite connection is looked up per window, report and instance. If no cached
            // connection exists for instanceID, the request is silently ignored.
            Dictionary<string, KeyValuePair<System.Guid, SQLiteConnection>> cacheLite = Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);
            if (!cacheLite.ContainsKey(instanceID))
                return;

            SQLiteConnection conn = cacheLite[instanceID].Value;


            if (oper == "del")
            {
                //Set Criteria to NULL, so UI will update
                var status = new ReportStatus(conn);
                status.Criteria = null;

                using (var cmd = conn.CreateCommand())
                {
                    // The row is kept, and only its mapping columns are cleared.
                    cmd.CommandText = @"UPDATE reportData SET proprietaryerrorcode=NULL, product_id=NULL WHERE id=@id";
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                }
            }
            else
            {
                long count = 0;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = @"SELECT COUNT(*) FROM reportData WHERE
                    product_id=@product_id AND proprietaryerrorcode=@proprietaryerrorcode";
                    // Products is indexed by display name. An unknown display name fails here,
                    // before any row is touched.
                    cmd.Parameters.AddWithValue("@product_id", Products[displayname].ProductId);
                    cmd.Parameters.AddWithValue("@proprietaryerrorcode", proprietaryerrorcode);

                    count = (long)cmd.ExecuteScalar();
                }

                // The duplicate check runs for both add and edit. An edit that leaves the code and
                // product unchanged therefore finds its own row and is rejected.
                if (count > 0)
                    throw new ApplicationException("This error mapping already exists.");

                if (oper == "add")
                {
                    //Set Criteria to NULL, so UI will update
                    var status = new ReportStatus(conn);
                    status.Criteria = null;

                    // Need to pass in a unique id string into this thing, so 
                    // create one with the proprietaryerrorcode field
                    id = proprietaryerrorcode + "~" + Products[displayname].ProductId.ToString();

                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText =
                            "INSERT INTO reportData (id, product_id, displayname, proprietaryerrorcode) " +
                            @"VALUES(@id, @product_id, @displayname, @proprietaryerrorcode)";
                        cmd.Parameters.AddWithValue("@id", id);
                        cmd.Parameters.AddWithValue("@product_id", Products[displayname].ProductId);
                        cmd.Parameters.AddWithValue("@displayname", displayname);
                        cmd.Parameters.AddWithValue("@proprietaryerrorcode", proprietaryerrorcode);
                        cmd.ExecuteNonQuery();
                    }
                }
                else if (oper == "edit")
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = @"UPDATE reportData SET product_id=@product_id, displayname=@displayname,
                    proprietaryerrorcode=@proprietaryerrorcode WHERE id=@id";
                        cmd.Parameters.AddWithValue("@product_id", Products[displayname].ProductId);
                        cmd.Parameters.AddWithValue("@displayname", displayname);
                        cmd.Parameters.AddWithValue("@proprietaryerrorcode", proprietaryerrorcode);
                        cmd.Parameters.AddWithValue("@id", id);

                        cmd.ExecuteNonQuery();
                    }
                else
                    throw new ApplicationException("Operation " + oper + " not supported");

            }


        }


		#endregion

		#region Ignore Backup functions

		[System.Web.Services.WebMethod()]
		[HtmlMethod()]
		public void ProcessIgnoreTargets(int id, string ignoreuntildatetime, Byte ignore, int assetid, Byte forever,
										 Guid windowGuid, Guid reportGuid, string instanceID)
		{
			Dictionary<string, KeyValuePair<System.Guid, SQLiteConnection>> cacheLite = Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);
			if (!cacheLite.ContainsKey(instanceID))
				return;
			SQLiteConnection conn = cacheLite[instanceID].Value;

			// The command is never disposed here.
			var cmd = conn.CreateCommand();
			DateTime untilDate;
			// Only an exact "MM/dd/yyyy" date is accepted, read with the invariant culture. Any
			// other text makes isdate false, and the stored date becomes NULL.
			bool isdate = DateTime.TryParseExact(ignoreuntildatetime, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out untilDate);

			// ignoreuntildatetime is NULL when the date fails to parse, when forever is 1 or when
			// ignore is 0. Otherwise it is written as a quoted 'yyyy-MM-dd' literal, so
			// "03/15/2024" is stored as '2024-03-15'. The update applies to every row of the
			// asset, not to a single id.
			cmd.CommandText = string.Format(@"
                UPDATE reportData SET ignoreuntildatetime={0}, ignore={1}, forever={2}
                WHERE asset_id={3}", !isdate || forever == 1 || ignore == 0 ? "NULL" : String.Format("'{0}'", untilDate.ToString("yyyy-MM-dd")), ignore, forever, assetid);

			cmd.ExecuteNonQuery();
		}

		#endregion

		#region Function for saved reports grid(Delete)

		/// <summary>
		/// Deletes the Saved Reports that match the selected rows from the grid state.
		/// </summary>
		/// <param name="grid">The grid from UI</param>
		/// <returns>Returns an error message in case any of the selected rows has depending Alerts.</returns>
		[System.Web.Services.WebMethod()]
		public string DeleteSavedReports(GridState grid)
		{
			var list = new List<int>();
			// Column ordinals are resolved once, on the first selected row, and reused for the
			// rest, since every row comes from the same query.
			int iId = -1, iCountAlerts = -1, iCountSchedules = -1, iIsTemplate = -1;
			bool foundTemplate = false;
			foreach (SQLiteDataReader r in GetSelectedRows(grid))
			{
				if (iId == -1)
				{
					iId = r.GetOrdinal("savedreport_id");
					iCountAlerts = r.GetOrdinal("Associated Alerts");
					iCountSchedules = r.GetOrdinal("Scheduled Configs");
					iIsTemplate = r.GetOrdinal("template");
				}
				// A single row with dependants aborts the whole request before anything is
				// deleted, including rows already collected.
				if (r.GetInt32(iCountAlerts) > 0)
					return "Could not delete saved report(s). If the report has associated alerts, please remove them first.";
				if (r.GetInt32(iCountSchedules) > 0)
					return "Could not delete saved report(s). If the report has associated scheduled report configurations, please remove them first.";
				// Rows whose template column is NULL are neither deleted nor counted as templates.
				if (!r.IsDBNull(iIsTemplate))
				{
					if (r.GetInt32(iIsTemplate) == 1)
						foundTemplate = true;
					else
						list.Add(r.GetInt32(iId));
				}
			}
			try
			{
				// Called even when the list is empty, for example when only templates were
				// selected.
				CommonUI.ClientExecutorHolder.Holder.Client.DeleteSavedReports(list.ToArray());
			}
			catch (Exception e)
			{
				return e.Message;
			}

			string message = "";
			// The template message is returned only when nothing else was deleted. A mix of
			// templates and ordinary reports returns an empty string.
			if (foundTemplate && list.Count() == 0)
				message = "Templates can not be deleted.";

			return message;
		}

		#endregion

		#region Functions for Custom Report grid
		/// <summary>
		/// Deletes the custom report types matching the selected rows in the grid state.
		/// </summary>
		/// <param name="grid">The grid from UI</param>
		/// <returns>Returns a warning message if the executive summary report or non custom reports are in the selection</returns>
		[System.Web.Services.WebMethod()]
		public string DeleteCustomReports(GridState grid)
		{
			var list = new List<int>();
			int iBaseType = -1, iType = -1, iId = -1;
			string type;
			bool foundNonCustomReport = false;
			foreach (SQLiteDataReader r in GetSelectedRows(grid))
			{
				if (iType == -1)
				{
					iType = r.GetOrdinal("Type");
					iBaseType = r.GetOrdinal("reportbasetype_id");
					iId = r.GetOrdinal("reportderivedtype_id");
				}
				type = r.GetString(iType);
				//only Custom reports can be deleted, base type has to be the custom report base type and type has to be "Custom SQL",
				//this check has to be aligned with the query used for the UI
				if (r.GetInt32(iBaseType) != Common.SessionHelper.SessionHelper.Container.CustomReportBaseTypeId.Id ||
					type != "Custom SQL")
					foundNonCustomReport = true;
				else
					list.Add(r.GetInt32(iId));//only add Custom Reports to delete
			}
			// if the executive summary report and any non custom report are selected, then send the warning message back
			if (foundNonCustomReport && list.Count() == 0)
				return "Warning: Delete custom reports did not delete Executive Summary template or non custom reports in selection.";
			string message = string.Empty;
			try
			{
				CommonUI.ClientExecutorHolder.Holder.Client.DeleteCustomReportTypes(list.ToArray());
			}
			catch (Exception e)
			{
				message = e.Message;
			}
			return message;
		}

		#endregion

		#region Functions for Alert Maintenance grid(Delete)

		/// <summary>
		/// Deletes the alerts from the alerts grid.
		/// </summary>
		/// <param name="grid">The grid from UI</param>
		[System.Web.Services.WebMethod()]
		public void DeleteAlerts(GridState grid)
		{
			int i = -1;
			foreach (SQLiteDataReader r in GetSelectedRows(grid))
			{
				if (i == -1)
					i = r.GetOrdinal("alertconfig_id");
				int id = r.GetInt32(i);
				// Each alert is deleted by its own service call. A failure part way through leaves
				// the earlier deletions in place.
				CommonUI.ClientExecutorHolder.Holder.Client.DeleteAlertConfigById(id);
			}
		}

		#endregion

		#region Rollup report & Upgrade Status functions

		[System.Web.Services.WebMethod()]
		public Dictionary<string, AppServer.DataContracts.CallbackInfo> GetAsyncCallbacksInfo(Guid[] guids)
		{
			Dictionary<string, AppServer.DataContracts.CallbackInfo> callbacksInfo =
				new Dictionary<string, AppServer.DataContracts.CallbackInfo>();
			foreach (Guid guid in guids)
			{
				// A guid that appears twice makes Dictionary.Add throw an ArgumentException.
				callbacksInfo.Add(guid.ToString(),
					CommonUI.ClientExecutorHolder.Holder.Client.GetCallbackInfo(guid));
			}
			return callbacksInfo;
		}

		#endregion

		#region SavedReports


		#region CheckIfCriteriaHasChanged
		[System.Web.Services.WebMethod()]
		public Boolean CheckIfCriteriaHasChanged(Guid windowGuid, Guid derivedReportGuid, string instanceID)
		{
			Boolean retIt = false;
			Dictionary<string, SavedReport> savedReports = Common.SessionHelper.SessionHelper.Container.GetSavedReports(windowGuid, derivedReportGuid);
			SavedReport savedReport = null;
			if (savedReports.ContainsKey(instanceID))
			{
				savedReport = savedReports[instanceID];
			}
			else
			{
				// The empty key acts as the fallback entry when instanceID has no saved report of
				// its own.
				if (savedReports.ContainsKey(string.Empty))
					savedReport = savedReports[string.Empty];
			}
			if (savedReport != null)
			{
				SavedReport serverSavedReport = CommonUI.ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(savedReport.savedreport_guid);
				if (serverSavedReport != null)
					retIt = !Controls.CriteriaFX.BaseCriteriaHolder.CompareCriteriaSets(savedReport.criteria, serverSavedReport.criteria);
			}
			return retIt;
		}
		#endregion

		#region GetCurrentSavedReport
		/// <summary>
		/// Calls directly into <see cref="GetLatestSavedReport(Guid, Guid, Guid, string)">GetLatestSavedReport(windowGuid, derivedReportGuid, derivedReportGuid, instanceID)</see>
		/// </summary>
		[System.Web.Services.WebMethod()]
		public global::Entities.Reports.SavedReport GetCurrentSavedReport(Guid windowGuid, Guid derivedReportGuid, string instanceID)
		{
			// The derived report guid is passed twice, because the third argument is only used for
			// logging.
			return GetLatestSavedReport(windowGuid, derivedReportGuid, derivedReportGuid, instanceID);
		}
		#endregion

		#region GetLatestSavedReport
		///<summary>
		///<para>
		///	Gets the <see cref="global::Entities.Reports.SavedReport">savedReport</see> cached in the session for the window and the "derivedReportGuid",
		///	looked up by "instanceID" or, failing that, by the empty key. Its reportderivedtype_id is set to the id of the report matching "derivedReportGuid".
		///	If no saved report is cached the returned result is <see langword="null"/>.
		///</para>
		///</summary>
		///<param name="windowGuid">Used to get the saved reports from the session.</param>
		///<param name="derivedReportGuid">The report whose saved reports are looked up.</param>
		///<param name="lastSavedDerivedReportGuid">Only used for logging.</param>
		///<param name="instanceID">The key of the saved report within the cached saved reports.</param>
		///<returns><see cref="global::Entities.Reports.SavedReport">Saved Report</see></returns>
		[System.Web.Services.WebMethod()]
		public global::Entities.Reports.SavedReport GetLatestSavedReport(Guid windowGuid, Guid derivedReportGuid, Guid lastSavedDerivedReportGuid, string instanceID)
		{
			var logger = global::Common.Logger.Instance;
			string logStatement = string.Format("winGuid:{0} derRepGuid:{1} lastSaveRepGuid:{2} instance:{3}", windowGuid, derivedReportGuid, lastSavedDerivedReportGuid, instanceID);

			IPerfMon pm = logger.StartTimer("GetLatestSavedReport " + logStatement);

			Report rep = logger.TimeFunction<Report>("GetLatestSavedReport => GetReportByGUID " + logStatement, () => { return CommonUI.ClientExecutorHolder.Holder.Client.GetReportByGUID(derivedReportGuid, false); });
			// A null instanceID is treated as the empty key, which then matches the fallback entry
			// directly.
			if (instanceID == null)
				instanceID = "";

			SavedReport savedReport = null;

			Dictionary<string, SavedReport> savedReports = logger.TimeFunction<Dictionary<string, SavedReport>>(
				"GetLatestSavedReport => GetSavedReports " + logStatement,
				() => { return Common.SessionHelper.SessionHelper.Container.GetSavedReports(windowGuid, derivedReportGuid); });

			if (savedReports.ContainsKey(instanceID))
			{
				savedReport = savedReports[instanceID];
			}
			else
			{
				if (savedReports.ContainsKey(string.Empty))
					savedReport = savedReports[string.Empty];
			}

			if (savedReport != null)
			{
				// The cached object itself is changed, so the new id also persists in the session
				// cache.
				savedReport.reportderivedtype_id = rep.Id;
			}

			pm.Stop();
			return savedReport;
		}

		#endregion
		/// <summary>
		/// The key is the prefix followed by the ASP.NET session id, so each session keeps its own
		/// entry in the application-wide HttpRuntime cache.
		/// </summary>
		private static string BuildMostPrivilegedRoleCacheKey(string sessionId)
		{
			return $"{MostPrivilegedRoleCacheKeyPrefix}{sessionId}";
		}

		private static global::Common.Enums.ERole GetCachedMostPrivilegedRole()
		{
			HttpSessionState session = HttpContext.Current?.Session;
			if (session == null || string.IsNullOrEmpty(session.SessionID))
			{
				// No session — call the service directly.
				return TormeVan.CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();
			}

			string key = BuildMostPrivilegedRoleCacheKey(session.SessionID);
			object cached = HttpRuntime.Cache.Get(key);
			// Only a boxed ERole counts as a hit. A missing or expired entry gives null and falls
			// through to the service call.
			if (cached is global::Common.Enums.ERole cachedRole)
			{
				return cachedRole;
			}

			global::Common.Enums.ERole role = TormeVan.CommonUI.ClientExecutorHolder.Holder.Client.GetMostPrivilegedRoleForCurrentUser();
			// Absolute 10-minute expiry with no sliding window. A changed role can therefore stay
			// stale for up to 10 minutes per session, unless InvalidateMostPrivilegedRoleCache
			// removes the entry sooner.
			HttpRuntime.Cache.Insert(
				key,
				role,
				null,
				DateTime.UtcNow.AddMinutes(CachedRoleMinutes),
				System.Web.Caching.Cache.NoSlidingExpiration);
			return role;
		}

		internal static void InvalidateMostPrivilegedRoleCache(string sessionId)
		{
			// A null or empty session id could never have been cached, because
			// GetCachedMostPrivilegedRole skips caching when the session id is empty.
			if (string.IsNullOrEmpty(sessionId)) return;
			// A failure to remove the entry is only logged as a warning, so the caller is never
			// interrupted.
			try
			{
				HttpRuntime.Cache.Remove(BuildMostPrivilegedRoleCacheKey(sessionId));
			}
			catch (Exception ex)
			{
				global::Common.Log.Warn("InvalidateMostPrivilegedRoleCache failed: " + ex.Message);
			}
		}

		[System.Web.Services.WebMethod()]
		/// <summary>
		/// Per-session cached get of the current user's most privileged role.  Backed by
		/// HttpRuntime.Cache keyed on the ASP.NET session ID with a 10-minute absolute expiration.
		/// Falls back to the service-proxy direct call if HttpContext.Session is unavailable.
		/// </summary>
		public global::Common.Enums.ERole GetMostPriviledgedRoleForCurrentUser()
		{
			return GetCachedMostPrivilegedRole();
		}

		private void FixDateCriteria(Dictionary<String, QueryCriteriaItem> criteria)
		{
			DateTime EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, 0);
			// Workaround for using DateTime conversions between WCF and ASMX
			// JavaScriptSerializer converts DateTime parameters to something WCF doesn't parse correctly on the server
			foreach (QueryCriteriaItem item in criteria.Values)
			{
				if (item.Values != null)
				{
					for (int i = 0; i < item.Values.Count; i++)
					{
						var val = item.Values[i];
						if (val != null && val.ToString().StartsWith("/Date("))
						{
							// Strips the leading "/Date(" (6 characters) and the trailing ")/".
							// For example, "/Date(86400000)/" yields 86400000 ms, which is
							// 1970-01-02 00:00 before the local-time conversion. A value with a
							// time-zone suffix such as "+0100" leaves the suffix in place, and
							// long.Parse will throw.
							long millis = long.Parse(val.ToString().Substring(6).Replace(")/", ""));
							// The epoch is built with an unspecified kind, so ToLocalTime treats
							// it as UTC and shifts it into the server's time zone.
							item.Values[i] = EPOCH.AddMilliseconds(millis).ToLocalTime();
						}
					}
				}
			}
		}



		[System.Web.Services.WebMethod()]
		public void RunScheduledActionNow(int lastRequestId, string commandType, int commandtype_id, string opType, int serviceCode, int schedulegroup_id, string dcs_name)
		{
			CommonUI.ClientExecutorHolder.Holder.Client.RunScheduledActionNow(lastRequestId, commandType, commandtype_id, opType, serviceCode, schedulegroup_id, dcs_name);
		}

		[System.Web.Services.WebMethod()]
		public bool IsReportTabularType(Guid reportGuid)
		{
			return CommonUI.ClientExecutorHolder.Holder.Client.IsReportTabularType(reportGuid);
		}

		/// <summary>
		/// Saves the report with the criteria of the window, updates the saved reports cached in the session,
		/// sets the global and private default flags and registers the saved report for the e-mail schedule.
		/// </summary>
		/// <param name="savedReport">The saved report to save.</param>
		/// <param name="windowGuid">The window the report criteria are taken from.</param>
		/// <param name="instanceID">The key of the saved report within the cached saved reports.</param>
		/// <param name="overwrite">Indicates whether the report should be overwritten or a new report created.</param>
		[System.Web.Services.WebMethod()]
		public KeyValuePair<int, EDBResult> SaveReportWithWindowGuid(global::Entities.Reports.SavedReport savedReport, Guid windowGuid, string instanceID, bool overwrite)
		{

			Guid derivedReportGuid = savedReport.reportderivedtype_guid;
			// The "overwrite" and "criteria" entries share this dictionary with the instance keys.
			Dictionary<string, SavedReport> cachedReports = Common.SessionHelper.SessionHelper.Container.GetSavedReports(windowGuid, (Guid)savedReport.reportderivedtype_guid);

			//After a save-as operation, the save_search script adds an overwrite element to the GetSavedReports dictionary to save the parent report mode and name that we use here
			//In save-as scenario keep original widget name to save the old report before creating the new report
			//In overwrite scenario use the latest changes made to the report
			if (overwrite)
			{
				// This read exists only to require the "overwrite" entry. If the entry is missing,
				// a KeyNotFoundException is thrown.
				var varOverWrite = cachedReports["overwrite"];
			}
			else
			{
				if (instanceID != null && cachedReports.ContainsKey(instanceID))
				{
					cachedReports["overwrite"] = cachedReports[instanceID];
					var reportmode = cachedReports[instanceID];
				}
				else
				{
					// When instanceID has no entry, "criteria" must be present, or a
					// KeyNotFoundException is thrown.
					cachedReports["overwrite"] = cachedReports["criteria"];
					var reportmode = cachedReports["criteria"];
				}
			}

			CopyCriteriaSelectorData(windowGuid, (Guid)derivedReportGuid);

			// The criteria always come from the window's current state and replace whatever the
			// client sent.
			Dictionary<string, QueryCriteriaItem> criteria = GetWindowReportCriteria(windowGuid, (Guid)savedReport.reportderivedtype_guid, instanceID, false);
			savedReport.criteria = criteria;
			FixDateCriteria(savedReport.criteria);
			// SaveReport passes Guid.Empty and null, so no session cache update is done for that
			// route.
			if (windowGuid != Guid.Empty && instanceID != null)
				Common.SessionHelper.SessionHelper.Container.AddUpdateSavedReport(windowGuid, (Guid)derivedReportGuid, savedReport, instanceID);

			KeyValuePair<int, EDBResult> response = new KeyValuePair<int, EDBResult>();
				response = CommonUI.ClientExecutorHolder.Holder.Client.SaveReport(savedReport, overwrite);
			// The default flags and the e-mail schedule are applied only after a successful save,
			// and they use the id the server returned.
			if (response.Value == EDBResult.Success)
			{
				if (savedReport.isGlobalDefault)
					CommonUI.ClientExecutorHolder.Holder.Client.SetGlobalReportAsDefault(response.Key);
				if (savedReport.isPrivateDefault)
					CommonUI.ClientExecutorHolder.Holder.Client.SetPrivateReportAsDefault(response.Key);

				SavedReport newSavedReport = CommonUI.ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(savedReport.savedreport_guid);
				// If the saved report can't be read back, a user without access gets an exception
				// even though the save itself succeeded.
				if (newSavedReport==null)
					throw new ApplicationException("Error: this user does not have access to this report: " + savedReport.savedreport_guid.ToString());
				// The server copy is given the window criteria that were just saved, so the
				// session cache matches what was stored.
				newSavedReport.criteria = savedReport.criteria;
				Common.SessionHelper.SessionHelper.Container.AddUpdateSavedReport(windowGuid, newSavedReport.reportderivedtype_guid, newSavedReport, instanceID);
				Common.SessionHelper.SessionHelper.Container.EmailScheduleContainer.SaveReportForEmailSchedule(
					newSavedReport.savedreport_id, newSavedReport.commandobject_id, Common.SessionHelper.SessionHelper.Container.EmailScheduleContainer.Ticket);
			}

			return response;
		}

		[System.Web.Services.WebMethod()]
		/// <summary>
		/// Calls directly into <see cref="SaveReportWithWindowGuid(SavedReport, Guid, string, bool)">SaveReportWithWindowGuid</see> passing <see cref="Guid.Empty"/> for the windowGuid and <see langword="null"/> for the instanceID
		/// </summary>
		public KeyValuePair<int, EDBResult> SaveReport(global::Entities.Reports.SavedReport savedReport, bool overwrite)
		{
			return SaveReportWithWindowGuid(savedReport, Guid.Empty, null, overwrite);
		}


		/// <summary>
		/// Brings back the saved report with the given guid.
		/// </summary>
		/// <param name="savedReportGuid">The guid of the saved report.</param>
		/// <returns><see cref="global::Entities.Reports.SavedReport">SavedReport</see></returns>
		[System.Web.Services.WebMethod()]
		public global::Entities.Reports.SavedReport GetSavedReportByGuid(Guid savedReportGuid)
		{
			return TormeVan.CommonUI.ClientExecutorHolder.Holder.Client.GetSavedReportByGuid(savedReportGuid);
		}

		/// <summary>
		/// Brings back the saved report with the given id.
		/// </summary>
		/// <param name="savedReportId">The id of the saved report.</param>
		/// <returns><see cref="global::Entities.Reports.SavedReport">SavedReport</see></returns>
		[System.Web.Services.WebMethod]
		public SavedReport GetSavedReportById(int savedReportId)
		{
			return CommonUI.ClientExecutorHolder.Holder.Client.GetSavedReportById(savedReportId);
		}

		/// <summary>
		/// <para>
		/// Resets the saved report name and description with the provided set.
		/// </para>
		/// </summary>
		/// <param name="savedReportId">
		/// <para>
		/// The id of the saved report.
		/// </para>
		/// </param>
		/// <param name="newReportName">
		/// <para>
		///	The new reportname brought in as a string
		/// </para>
		/// </param>
		/// <param name="newReportDescription">
		/// <para>
		///	The new report description brought in as a string.
		/// </para>
		/// </param>
		/// <returns>
		/// The result of the rename.
		/// </returns>
		[System.Web.Services.WebMethod()]
		public EDBResult RenameSavedReport(int savedReportId, string newReportName, string newReportDescription)
		{
			return TormeVan.CommonUI.ClientExecutorHolder.Holder.Client.RenameReport(savedReportId, newReportName, newReportDescription);
		}


		#endregion

		#region For Export Report to files

		[System.Web.Services.WebMethod()]
		[HtmlMethod()]
		public void ExportReport(Guid windowGuid, Guid derivedReportGuid, Guid cacheGuid, string instanceID, string fileType)
		{
			// The type is lowercased before validation, so "XLSX" and "xlsx" are treated alike.
			string tempFileType = fileType.ToLowerInvariant();
            if (!IsSupportedFileType(tempFileType))
            {
                global::Common.Log.Error(string.Format("Error: " + Resources.Texts.Error_FileTypeNotSupported, tempFileType));
                throw new ApplicationException(string.Format(Resources.Texts.Error_ReportNotExist, tempFileType));
            }

			// The binary prefix marks output that is written base64-encoded. The remainder after
			// the prefix is the real export type.
			bool isBinaryData = tempFileType.StartsWith(binaryFileTypePrefix);
			fileType = isBinaryData ? tempFileType.Substring(binaryFileTypePrefix.Length) : tempFileType;

            Stream stream;
            // An "mru" type bypasses the saved-report path and always produces a zip file.
            if (fileType.Contains("mru")) //exception for mru flag before rest of the file types
			{
                stream = CommonUI.ClientExecutorHolder.Holder.Client.ExportLicenseAndUsageRollup(fileType);
				fileType = "zip";
            }
            else
			{
                var savedReport = GetCurrentSavedReport(windowGuid, derivedReportGuid, instanceID);
                if (savedReport == null)
                {
                    global::Common.Log.Error(string.Format("Error:'{0}' for window guid: {1} and report guid: {2}",
                        Resources.Texts.Error_ReportNotExist, windowGuid.ToString(), derivedReportGuid.ToString()));
                    throw new ApplicationException(Resources.Texts.Error_ReportNotExist);
                }
                savedReport.cacheGuid = cacheGuid;
                SetCorrectDatesCriteria(savedReport, derivedReportGuid);

                SQLiteConnection conn = getReportCachedSQLiteConnection(windowGuid, derivedReportGuid, cacheGuid, instanceID);
                // With no cached connection, the server is asked to refresh the data.
                bool refreshData = (conn == null);

                var mappedSavedReport = parseSavedReportWCFtoEntities(savedReport);
                var addInfoReport = CommonUI.ClientExecutorHolder.Holder.Client.GetAdditionalInfoExportReport(savedReport, refreshData);
                var mappedAddInfoReport = parseToAdditionalInfoExportReportEntities(addInfoReport);

                // The export runs under the application-pool identity and returns to the caller's
                // identity when it is disposed.
                using (Common.AppPoolUserImpersonation.Impersonate())
                    stream = Selrifen.Reporting.ReportExporting.Export.ExportReportOrDashboard(new Entities.Reports.SavedReport[] { mappedSavedReport }, fileType, true, conn,
						mappedAddInfoReport, EReportDataActionType.Nothing);
            }

			//Core rollup report requires Licensed Company Name and Database Build Label in the zipfile name
			if (derivedReportGuid.ToString().ToLower() == "8FB8E891-4421-4EA3-BF10-1C10833978A9".ToLower())
            {
				string databaseBuildLabel = CommonUI.ClientExecutorHolder.Holder.Client.GetDatabaseBuildLabelString();
				string licensedCompanyName = CommonUI.ClientExecutorHolder.Holder.Client.GetConfigParam("LicensedCompanyName", false);

				//if file type is zip, then we need a different header to account for exceptions in the naming convention
				if (fileType == "zip")
				{
					WriteHeadersToResponse(tempFileType, fileType, string.Format("{0}_License_and_Metrics_Rollup_{1}", licensedCompanyName, databaseBuildLabel));
				}
				else
				{
					WriteHeadersToResponse(tempFileType, fileType, string.Format("{0}_License_Count_{1}", licensedCompanyName, databaseBuildLabel));
				}
            }
			else
			{
                WriteHeadersToResponse(tempFileType, fileType);
            }


            // The header uses the original type with its prefix, and the body encoding follows
            // isBinaryData.
            if (isBinaryData)
				WriteBase64DataToResponse(stream);
			else
				WriteDataToResponse(stream);
		}

		[System.Web.Services.WebMethod()]
		[HtmlMethod()]
		public void ExportReportExcel(Guid windowGuid, Guid derivedReportGuid, Guid cacheGuid, string instanceID)
		{
			string fileType = EFileType.XLSX.ToString();

			var savedReport = GetCurrentSavedReport(windowGuid, derivedReportGuid, instanceID);
			fileType.ToLowerInvariant();
			System.Web.HttpResponse response = HttpContext.Current.Response;
            if (savedReport == null)
            {
                global::Common.Log.Error(string.Format("Error:'{0}' for window guid: {1} and report guid: {2}",
                    Resources.Texts.Error_ReportNotExist, windowGuid.ToString(), derivedReportGuid.ToString()));
                throw new ApplicationException(Resources.Texts.Error_ReportNotExist);
            }

			savedReport.cacheGuid = cacheGuid;
			SetCorrectDatesCriteria(savedReport, derivedReportGuid);

			SQLiteConnection conn = getReportCachedSQLiteConnection(windowGuid, derivedReportGuid, cacheGuid, instanceID);
			bool refreshData = (conn == null);
			
			var mappedSavedReport = parseSavedReportWCFtoEntities(savedReport);
			var addInfoReport = CommonUI.ClientExecutorHolder.Holder.Client.GetAdditionalInfoExportReport(savedReport, refreshData);
			var mappedAddInfoReport = parseToAdditionalInfoExportReportEntities(addInfoReport);

			string base64 = Selrifen.Reporting.ReportExporting.Export.ExportReportOrDashboardAsBase64(new Entities.Reports.SavedReport[] { mappedSavedReport }, fileType, true, conn,
				mappedAddInfoReport, EReportDataActionType.Nothing);
			// For example, a report named "Daily" exported at 14:05 on 2024-03-15 gives
			// "Daily_2024-03-15_1405.xlsx".
			string fileName = string.Format("{0}_{1:yyyy-MM-dd}_{2:HHmm}.xlsx", savedReport.savedreport_name, DateTime.Today, DateTime.Now);

			response.Clear();
			response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
			response.AddHeader("Content-Disposition",
				string.Format("attachment; filename={0}", fileName));
			byte[] excelBinary = Convert.FromBase64String(base64);
			// The base64 string from the exporter is decoded here, and the bytes go through the
			// same writer as the plain exports.
			WriteDataToResponse(new MemoryStream(excelBinary));
			response.Flush();
			// response.End stops the request after the file has been sent.
			response.End();

		}

		[System.Web.Services.WebMethod()]
		[HtmlMethod()]
		public void ExportReportDetail(Guid windowGuid, Guid reportDetailGuid, Guid cacheGuid, string instanceID,
										string fileType, string includeJobMessageError = "0", string backupId = "0",
										string requestId = "")
		{
			string tempFileType = fileType.ToLowerInvariant();
            if (!IsSupportedFileType(tempFileType))
            {
                global::Common.Log.Error(string.Format("Error: " + Resources.Texts.Error_FileTypeNotSupported, tempFileType));
                throw new ApplicationException(string.Format(Resources.Texts.Error_ReportNotExist, tempFileType));
            }

            bool isBinaryData = tempFileType.StartsWith(binaryFileTypePrefix);
			fileType = isBinaryData ? tempFileType.Substring(binaryFileTypePrefix.Length) : tempFileType;

			Stream stream;
			
			var derivedReport = CommonUI.ClientExecutorHolder.Holder.Client.GetReportByGUID(reportDetailGuid, false);
			// Criteria are read from the window in detail mode, and no saved report is involved.
			var criteriaDetail = GetWindowReportCriteria(windowGuid, reportDetailGuid, instanceID, true);
			criteriaDetail = GetDetailJobMessagesCriteria(criteriaDetail, includeJobMessageError, backupId, requestId);

            SavedReport savedReport = new SavedReport()
			{
				includeCriteria = true,
				reportderivedtype_id = derivedReport.Id,
				criteria = criteriaDetail,
				savedreport_name = derivedReport.Name,
				reportderivedtype_guid = reportDetailGuid,
				ScheduleGroupId = 0,
				IsScheduleEnabled = true,
				SchedulePriority = ESchedulePriority.Normal
			};

            if (savedReport == null)
            {
                global::Common.Log.Error(string.Format("Error:'{0}' for window guid: {1} and report guid: {2}",
                    Resources.Texts.Error_ReportNotExist, windowGuid.ToString(), reportDetailGuid.ToString()));
                throw new ApplicationException(Resources.Texts.Error_ReportNotExist);
            }
			savedReport.cacheGuid = cacheGuid;

			SQLiteConnection conn = getReportCachedSQLiteConnection(windowGuid, reportDetailGuid, cacheGuid, instanceID);
			bool refreshData = (conn == null);

			var mappedSavedReport = parseSavedReportWCFtoEntities(savedReport);
			var addInfoReport = CommonUI.ClientExecutorHolder.Holder.Client.GetAdditionalInfoExportReport(savedReport, refreshData);
			var mappedAddInfoReport = parseToAdditionalInfoExportReportEntities(addInfoReport);

			// Only the "mru," prefix is removed. Detail exports never take the rollup path.
			fileType = fileType.Replace("mru,", "");//exception for mru flag before rest of the file types
			using (Common.AppPoolUserImpersonation.Impersonate())
            stream = Selrifen.Reporting.ReportExporting.Export.ExportReportOrDashboard(new Entities.Reports.SavedReport[] { mappedSavedReport }, fileType, true, conn,
						mappedAddInfoReport, EReportDataActionType.Nothing);


			WriteHeadersToResponse(tempFileType, fileType);

			if (isBinaryData)
				WriteBase64DataToResponse(stream);
			else
				WriteDataToResponse(stream);
		}

		[System.Web.Services.WebMethod()]
		[HtmlMethod()]
		public Dictionary<string, QueryCriteriaItem> GetDetailJobMessagesCriteria(Dictionary<string, QueryCriteriaItem> criteriaDetail, string includeJobMessageError,
																					string backupId, string requestId)
		{
			// With any value other than "1", the criteria are returned unchanged.
			if (!String.IsNullOrEmpty(includeJobMessageError) && includeJobMessageError == "1")
			{
				string incJobMessage = "IncludeJobMessages";
				string backupIDKey = "backup_id";
				string requestIDKey = "request_id";

				// Existing entries are removed first, so the Add calls below cannot throw on
				// duplicate keys.
				if (criteriaDetail.ContainsKey(incJobMessage))
				{
					criteriaDetail.Remove(incJobMessage);
				}

				// An old backup_id is replaced only when a new value is supplied. When backupId is
				// "0", the old entry is removed and nothing is added.
				if (criteriaDetail.ContainsKey(backupIDKey) && !string.IsNullOrEmpty(backupId))
				{
					criteriaDetail.Remove(backupIDKey);
				}
				if (criteriaDetail.ContainsKey(requestIDKey) && !string.IsNullOrEmpty(requestId))
				{
					criteriaDetail.Remove(requestIDKey);
				}

				var includejobMessage = new QueryCriteriaItem()
				{
					Name = incJobMessage,
					IsNegated = false,
					Values = new List<object> { 1 }
				};
				criteriaDetail.Add(incJobMessage, includejobMessage);

				// A non-numeric backupId or requestId makes long.Parse throw a FormatException.
				if (!String.IsNullOrEmpty(backupId) && (long.Parse(backupId) != 0))
				{
					var backupIDmessage = new QueryCriteriaItem()
					{
						Name = backupIDKey,
						IsNegated = false,
						Values = new List<object> { long.Parse(backupId) }
					};
					criteriaDetail.Add(backupIDKey, backupIDmessage);
				}

				if (!String.IsNullOrEmpty(requestId) && (long.Parse(requestId) != 0))
				{
					var requestIdMessage = new QueryCriteriaItem()
					{
						Name = requestIDKey,
						IsNegated = false,
						Values = new List<object> { long.Parse(requestId) }
					};
					criteriaDetail.Add(requestIDKey, requestIdMessage);
				}
			}
			return criteriaDetail;
		}

		[System.Web.Services.WebMethod()]
		[HtmlMethod()]
		public void ExportLicenseAndUsageRollup(string filetypes)
		{
			Stream stream = CommonUI.ClientExecutorHolder.Holder.Client.ExportLicenseAndUsageRollup(filetypes);
		   	WriteDataToResponse(stream);
		}

		#endregion
	}
}
