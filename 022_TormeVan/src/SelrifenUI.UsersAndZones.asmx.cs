/*
 * Web methods behind the user, report-access, zone, schedule, server and price-list screens. Most
 * grid actions read the rows selected in a GridState through GetSelectedRows, pull ids from named
 * columns and pass them to ClientExecutorHolder.Holder.Client, which does the actual work. Two
 * methods also work on the session's cached SQLite report data: DeleteZones reads it to find
 * affected report ids, and RenameErrorCategory rewrites it in place. Name checks are done here
 * before any client call, and most of these rejections come back as negative codes or EDBResult
 * values instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using System.Text.RegularExpressions;
using SharedCommon.Constants;
using AppServer.DataContracts;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.DTO;
using TormeVan.Security;

namespace TormeVan
{
	public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState, IRequiresSessionState
	{
		/// <summary>
		/// Adds the selected grid users to groupName in a single client call. Rows whose Group
		/// already equals groupName (ignoring case) are skipped, and so is the calling user's own
		/// SID, so nobody can move themselves. With no selection, the client is still called with
		/// an empty array.
		/// </summary>
		[WebMethod]
		public void AddUsers(string groupName, GridState grid)
		{
			List<UserInfo> users = new List<UserInfo>();

			// -1 marks "ordinals not resolved yet"; they are looked up once from the first row and
			// reused for the rest.
			int groupIdx = -1;
			int idIdx = -1;
			int sidIdx = -1;
			int nameIdx = -1;
			int emailIdx = -1;

			foreach (DbDataReader reader in GetSelectedRows(grid))
			{
				if (groupIdx == -1)
				{
					groupIdx = reader.GetOrdinal("Group");
					idIdx = reader.GetOrdinal("UserID");
					sidIdx = reader.GetOrdinal("SID");
					nameIdx = reader.GetOrdinal("Name");
					emailIdx = reader.GetOrdinal("EMail");
				}

				UserInfo info = new UserInfo();
				// A null Group becomes "", which never matches a real group name, so such users
				// are always added.
				info.Group = reader.IsDBNull(groupIdx) ? "" : reader.GetString(groupIdx);

				if (string.Compare(info.Group, groupName, StringComparison.OrdinalIgnoreCase) != 0)
				{
					info.Group = groupName;
					info.EMail = reader.IsDBNull(emailIdx) ? null : reader.GetString(emailIdx);
					info.ID = reader.IsDBNull(idIdx) ? 0 : reader.GetInt32(idIdx);
					info.Name = reader.IsDBNull(nameIdx) ? null : reader.GetString(nameIdx);
					info.SID = reader.IsDBNull(sidIdx) ? null : reader.GetString(sidIdx);

					if (info.SID != SelrifenIdentity.GetUserSid())
						users.Add(info);
				}
			}

			ClientExecutorHolder.Holder.Client.AddUsers(groupName, users.ToArray());
		}

		[WebMethod]
		public Dictionary<string, string> GetDisallowedReports(string groupName)
		{
			// Report keys are sent to the browser as strings; SetDisallowedReports parses them
			// back into Guids.
			return ClientExecutorHolder.Holder.Client.GetDisallowedReports(RolesConstants.GroupMappings[groupName]).ToDictionary(
				pair => pair.Key.ToString(), pair => pair.Value);
		}

		[WebMethod]
		public void SetDisallowedReports(string groupName, Dictionary<string, string> disallowedReports)
		{
			// new Guid throws FormatException if any key is not a GUID string, so nothing is saved
			// in that case.
			var reports = disallowedReports.ToDictionary(pair => new Guid(pair.Key), pair => pair.Value);
			ClientExecutorHolder.Holder.Client.SetDisallowedReports(RolesConstants.GroupMappings[groupName], reports);
		}


		[WebMethod]
		public AvailableReportsDTO[] GetAvailableReports(string groupName)
		{

			// Lists the roles whose actions this group may see. Example: "Operator" gets every
			// mapping key except "Administrator"; "Standard User" and "Restricted User" also lose
			// "Operator"; any other group keeps all keys.
			List<string> groupFilter(string groupNameFilter) {
				var list = RolesConstants.GroupMappings.Keys.ToList();
				if (groupNameFilter == "Standard User" || groupNameFilter == "Restricted User")
				{
					list.Remove("Administrator");
					list.Remove("Operator");
				}
				else if (groupNameFilter == "Operator")
					list.Remove("Administrator");
				return list;
			}

			// Keyed by the action's first parameter value, so when the same report appears in
			// several spaces only the first action found is kept.
			var attachedReports = new Dictionary<string, Action>();

			UMPConfig config = UserConfig.Current.Configuration;
			int count = UMPConfigurationManager.SpacesCount(config);
			for (int n = 0; n < count; ++n)
				foreach (Action action in UMPConfigurationManager.GetSpaceByIndex(n, config).Actions)
					if (!(action.Params == null) && !attachedReports.ContainsKey(action.Params[0].Value) &&
					    action.Role != "Protected" && (groupFilter(groupName).Contains(action.Role)))
						attachedReports.Add(action.Params[0].Value, action);
			// Guid.Parse rewrites the key in standard GUID form and throws if an attached action's
			// parameter is not a GUID.
			return attachedReports.Select(x => new AvailableReportsDTO()
				{
					ReportGuid = Guid.Parse(x.Value.Params[0].Value).ToString(),
					Name = x.Value.Name,
					Title = x.Value.Title
				}
			).ToArray();
		}

		/// <summary>
		/// Splits the assignments by type and sends each bucket in its own call, even when it is
		/// empty. Only the Include call passes true as the last argument. Entries of any other type
		/// are ignored.
		/// </summary>
		[WebMethod]
		public void AssignZonesToUsers(string userSid, UserZoneAssignmentInfo[] userZoneAssignmentInfo)
		{
			List<int> includeAssignments = new List<int>();
			List<int> excludeAssignments = new List<int>();
			List<int> includeAllAssignments = new List<int>();

			foreach (var assignmentInfo in userZoneAssignmentInfo)
			{
				if (assignmentInfo.AssignmentType == EUserZoneAssignmentType.Include)
				{
					includeAssignments.Add(assignmentInfo.ZoneId);
				}
				if (assignmentInfo.AssignmentType == EUserZoneAssignmentType.Exclude)
				{
					excludeAssignments.Add(assignmentInfo.ZoneId);
				}
				if (assignmentInfo.AssignmentType == EUserZoneAssignmentType.IncludeAll)
				{
					includeAllAssignments.Add(assignmentInfo.ZoneId);
				}
			}

			ClientExecutorHolder.Holder.Client.UpdateUserZoneAssignment(userSid, includeAssignments.ToArray(), EUserZoneAssignmentType.Include, true);
			ClientExecutorHolder.Holder.Client.UpdateUserZoneAssignment(userSid, excludeAssignments.ToArray(), EUserZoneAssignmentType.Exclude, false);
			ClientExecutorHolder.Holder.Client.UpdateUserZoneAssignment(userSid, includeAllAssignments.ToArray(), EUserZoneAssignmentType.IncludeAll, false);
		}

		[WebMethod]
		public Zone[] GetUserZoneAssignment(string userSid)
		{
			// Returns null when the user is not found or has no zones.
			AppServer.DataContracts.UserInfo userEntity = ClientExecutorHolder.Holder.Client.GetUserBySidNoCache(userSid);
			return userEntity?.Zones?.ToArray();
		}

		[WebMethod]
		[RequestObject]
		public EmailResponse GetEmailAddresses(EmailRequest request)
		{
			// Auto-complete lookup: at most 10 addresses that start with the typed text, ignoring
			// case, in the order GetUserList returns them. Users with blank addresses are left
			// out.
			return new EmailResponse
			{
				emails = ClientExecutorHolder.Holder.Client.GetUserList()
				.Where(user => !String.IsNullOrWhiteSpace(user.EMail) && user.EMail.StartsWith(request.inputTerm, StringComparison.InvariantCultureIgnoreCase))
				.Select(user => user.EMail)
				.Take(10)
				.ToList()
			};
		}

		[WebMethod]
		public UserEntity[] GetUsers()
		{
			// Users without a group are not returned.
			return ClientExecutorHolder.Holder.Client.GetUserList().Where(user => !String.IsNullOrEmpty(user.Group)).ToArray();
		}
		
		/// <summary>
		/// Maps the client's integer result to a success flag and a message. 0 is success, and the
		/// three listed negative codes are errors. All other values count as success with a
		/// warning.
		/// </summary>
		[WebMethod]
		public KeyValuePair<bool, string> ReassignReportOwner(int[] savedReportIds, int webUserId)
		{
			const int SystemAssignmentException = -201;
			const int InvalidDestUserException = -200;
			const int InvalidParamsException = -100;
			
			// Warnings are -512 plus flag bits. Example: -509 is 0xFFFFFE03 as an int.
			// Sign-extended to long and masked, it gives 0xFFFFFE00, so it is a warning with flags
			// 1 and 2 set.
			const long WarningMask = 0xFFFFFF00;
			const long WarningCode = 0xFFFFFE00;
			const int GlobalDefaultReportsWarning = 1;
			const int NameDuplicationWarning = 2;
			const int RestrictedUserWarning = 4;

			int result = ClientExecutorHolder.Holder.Client.ReAssignSaveReportsOwner(savedReportIds, webUserId, null);

			switch (result)
			{
				case 0:
					return new KeyValuePair<bool, string>(true, null);
				case InvalidParamsException:
					return new KeyValuePair<bool, string>(false, "Selected user is not valid.");
				case InvalidDestUserException:
					return new KeyValuePair<bool, string>(false, "Selected access setting is not valid.");
				case SystemAssignmentException:
					return new KeyValuePair<bool, string>(false, "Selected access setting is not valid for the specified user.");
					// Warnings
				default:
					if ((result & WarningMask) == WarningCode)
					{
						// Only the first matching flag is reported, in this order. So -509 yields
						// just the global-default-reports message.
						if ((result & GlobalDefaultReportsWarning) != 0)
							return new KeyValuePair<bool, string>(true, "Access was not changed on global default reports.");
						if ((result & NameDuplicationWarning) != 0)
							return new KeyValuePair<bool, string>(true, "Access was not changed on reports that would generate a duplicate name.");
						if ((result & RestrictedUserWarning) != 0)
							return new KeyValuePair<bool, string>(true, "User was not changed on reports that the user is not allowed access to.");
					}
					// Reached for any other value, including -512 with no flag bits set.
					return new KeyValuePair<bool, string>(true, string.Format("Unexpected warning code: {0}", result));
			}
		}


		#region Zone Code

		[WebMethod]
		[HtmlMethod]
		public string GetZoneTypesDropDownHtml()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<select>");
			var list = ClientExecutorHolder.Holder.Client.GetZoneTypes();
			foreach (AppServer.DataContracts.ZoneType li in list)
			{
				// The option value is the zone type ID, and only the name is HTML-encoded.
				sb.AppendFormat("<option value='{0}'>{1}</option>", li.ID, HttpUtility.HtmlEncode(li.Name));
			}

			sb.Append("</select>");

			return sb.ToString();
		}

		[WebMethod]
		public Zone GetZoneById(int zoneID) {
			return ClientExecutorHolder.Holder.Client.GetZoneById(zoneID);
		}

		[WebMethod]
		public AppServer.DataContracts.ZoneType GetZoneTypeById(int zoneTypeID) {
			// First throws InvalidOperationException when no zone type has this ID.
			return ClientExecutorHolder.Holder.Client.GetZoneTypes().First(x => x.ID == zoneTypeID);
		}

		[WebMethod]
		public List<AppServer.DataContracts.ZoneType> GetZoneTypes() {
			return ClientExecutorHolder.Holder.Client.GetZoneTypes().ToList();
		}

		[WebMethod]
		public List<Zone> GetZonesByZoneType(int zoneTypeID, bool immediateChildrenOnly) {
			return ClientExecutorHolder.Holder.Client.GetZonesByZoneType(zoneTypeID, immediateChildrenOnly).ToList();
		}

		[WebMethod]
		public Dictionary<string, int> GetClientCountZonesByZoneType(int zoneTypeID) {
			return ClientExecutorHolder.Holder.Client.GetClientCountZonesByZoneType(zoneTypeID);
		}

		#endregion 

		/// <summary>
		/// Caches the backup products on this service instance on first use, keyed by DisplayName.
		/// ToDictionary throws ArgumentException if two products share a display name.
		/// </summary>
		private Dictionary<string, BackupProduct> Products
		{
			get
			{
				if (this._products == null)
				{
					// Without a session the getter returns null and caches nothing, so a later
					// call tries the client again.
					if (HttpContext.Current.Session == null)
						return null;
					this._products = ClientExecutorHolder.Holder.Client.GetBackupProductList().ToDictionary(
						x => x.DisplayName);
				}
				return this._products;
			}
		}

		[WebMethod]
		[HtmlMethod]
		public string GetBackupProducts()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("<select>");
			foreach (var product in Products.Values)
			{
				// The encoded display name is used as both the value and the text, matching the
				// keys of Products.
				sb.AppendFormat("<option value='{0}'>{0}</option>", HttpUtility.HtmlEncode(product.DisplayName));
			}
			sb.Append("</select>");

			return sb.ToString();
		}

		[WebMethod]
		public BackupProduct[] GetBackupProductList()
		{
			return ClientExecutorHolder.Holder.Client.GetBackupProductList();
		}

		/// <summary>
		/// An empty or blank name returns UpdateFailed. A name over 255 characters or with
		/// restricted characters returns InsertFailed. Otherwise the type is added with MaxDepth
		/// fixed at 25, and OK is returned without checking the client's result.
		/// </summary>
		[WebMethod]
		public EDBResult AddZoneType(string zoneTypeName, string zoneTypeDesc, int cardinality)
		{
			if (string.IsNullOrWhiteSpace(zoneTypeName))
			{
				return EDBResult.UpdateFailed;
			}

			if (zoneTypeName.Length > 255 || HasRestrictedZoneCharacters(zoneTypeName))
			{
				return EDBResult.InsertFailed;
			}

			ClientExecutorHolder.Holder.Client.AddZoneType(new AppServer.DataContracts.ZoneType
			{
				Name = zoneTypeName,
				Description = zoneTypeDesc,
				MaxDepth = 25,
				Cardinality = cardinality
			});

			return EDBResult.OK;
		}

		/// <summary>
		/// Returns the new zone ID, or a negative code: -1 blank name, -2 over 255 characters, -3
		/// restricted characters, -4 the client insert did not return OK.
		/// </summary>
		[WebMethod]
		public int AddZone(string zoneName, string zoneDesc, int zone_id, int zonetype_id)
		{
			if (string.IsNullOrWhiteSpace(zoneName))
			{
				return -1;
			}

			if (zoneName.Length > 255)
			{
				return -2;
			}

			if (HasRestrictedZoneCharacters(zoneName))
			{
				return -3;
			}

			Zone zo = new Zone
			{
				Description = zoneDesc,
				Name = zoneName,
				TypeId = zonetype_id,
				ParentId = zone_id == 0 ? null : (int?)zone_id
			};

			// AddZone takes zo by ref, so zo.ID holds the new ID once the call returns.
			if (ClientExecutorHolder.Holder.Client.AddZone(ref zo) != EDBResult.OK)
			{
				return -4;
			}

			return zo.ID;
		}

		/// <summary>
		/// zoneId 0 means the grid row is a zone type, not a zone. In that case typeId selects the
		/// type to rename, and the 255-character and full-name checks do not apply. Returns 0 on
		/// success, or the same -1 to -3 codes as AddZone, plus -4 when the new full name exceeds
		/// 1023 characters.
		/// </summary>
		[WebMethod]
		public int UpdateZone(int zoneId, string newZoneName, string newZoneDesc, string zoneFqName, int parentId, int typeId, int cardinality)
		{
			if (string.IsNullOrWhiteSpace(newZoneName))
			{
				return -1;
			}

			if (newZoneName.Length > 255 && zoneId != 0)
			{
				return -2;
			}

			if (HasRestrictedZoneCharacters(newZoneName))
			{
				return -3;
			}

			if (zoneId == 0)
			{
				ClientExecutorHolder.Holder.Client.UpdateZoneType(new AppServer.DataContracts.ZoneType
				{
					ID = typeId,
					Name = newZoneName,
					Description = newZoneDesc,
					Cardinality = cardinality
				});
			}
			else
			{
				// Replaces the last backslash segment of the full name. Example: "Region\East"
				// renamed to "West" gives "Region\West". When there is no backslash, the whole old
				// name is kept as the prefix.
				int index = zoneFqName.LastIndexOf('\\');
				string newFqName = index > -1 ? zoneFqName.Substring(0, index) : zoneFqName;
				newFqName = newFqName + "\\" + newZoneName;

				if (newFqName.Length > 1023 && zoneId != 0)
				{
					return -4;
				}

				ClientExecutorHolder.Holder.Client.UpdateZone(new Zone
				{
					ID = zoneId,
					Name = newZoneName,
					Description = newZoneDesc,
					FqName = newFqName,
					ParentId = parentId,
					TypeId = typeId
				});
			}

			return 0;
		}

		/// <summary>
		/// Deletes each selected zone, or each zone type when zone_id is 0. It returns the cached
		/// report ids whose zone name starts with that row's sfqzonename. Nothing is deleted unless
		/// the grid's instance is cached and its cacheGuid matches the cached connection.
		/// </summary>
		[WebMethod]
		public string[] DeleteZones(GridState grid)
		{
			List<string> reportIds = new List<string>();
			var reportCache = Common.SessionHelper.SessionHelper.Container.ReportCacheLite(grid.windowGuid, grid.reportGuid);
			if (reportCache.ContainsKey(grid.instanceID))
			{
				KeyValuePair<Guid, System.Data.SQLite.SQLiteConnection> conn = reportCache[grid.instanceID];
				if (conn.Key == grid.cacheGuid)
				{
					System.Data.SQLite.SQLiteCommand cmd = conn.Value.CreateCommand();
					// Each selected row is deleted through the client before its report ids are
					// read from the cache.
					foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
					{
						int zoneID = row.GetInt32(row.GetOrdinal("zone_id"));
						if (zoneID == 0)
						{
							int zonetypeId = row.GetInt32(row.GetOrdinal("zonetype_id"));
							ClientExecutorHolder.Holder.Client.DeleteZoneType(zonetypeId);
						}
						else
						{
							ClientExecutorHolder.Holder.Client.DeleteZone(zoneID);
						}

						string szonename = row.GetString(row.GetOrdinal("sfqzonename"));

						// The trailing % makes this a prefix match, so reports on child zones are
						// included too. DISTINCT applies only per row, so the returned array can
						// hold the same id more than once.
						cmd.CommandText = "SELECT DISTINCT id FROM reportdata WHERE sfqzonename like @zonename";
						cmd.Parameters.Clear();
						cmd.Parameters.AddWithValue("@zonename", szonename + "%");
						var r = cmd.ExecuteReader();

						while (r.Read())
						{
							reportIds.Add(r.GetString(r.GetOrdinal("id")));
						}

						// The command is reused for every row, so its reader is closed before the
						// next row runs a query.
						r.Close();
					}
				}
			}
			return reportIds.ToArray();
		}

		[WebMethod]
		public int AddorUpdateAllZoneType(AppServer.DataContracts.ZoneType zoneType, Zone[] zonesToInsert, Zone[] zonesToUpdate, int[] zonesToDelete) {
			if (zoneType == null) {
				throw new Exception("Input data is empty, please set it.");
			}

			ClientExecutorHolder.Holder.Client.AddorUpdateAllZoneType(zoneType, zonesToInsert, zonesToUpdate, zonesToDelete);

			return 0;
		}

		[WebMethod]
		public void DeleteServers(GridState grid)
		{
			// Server ids are collected first and deleted in a single call; schedules, scheduled
			// reports and price lists below are handled one call per row.
			List<int> serverIDs = new List<int>();
			foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
			{
				int serverID = row.GetInt32(row.GetOrdinal("server_id"));
				serverIDs.Add(serverID);
			}
			ClientExecutorHolder.Holder.Client.DeleteServers(serverIDs.ToArray());
		}

		[WebMethod]
		public void DeleteSchedules(GridState grid)
		{
			foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
			{
				int scheduleID = row.GetInt32(row.GetOrdinal("schedule_id"));
				ClientExecutorHolder.Holder.Client.DeleteScheduleGroup(scheduleID);
			}
		}

		[WebMethod]
		public PauseResumeScheduleResult PauseResumeAllSchedules()
		{
			return ClientExecutorHolder.Holder.Client.PauseResumeAllSchedules();
		}

		[WebMethod]
		public SchedulesStatusResult ShowHidePauseAllSchedulesMessage()
		{
			bool areSchedulesPaused = false;
			// Only administrators and operators see the paused state; for any other role
			// AreSchedulesPaused stays false.
			ERole role = GetCachedMostPrivilegedRole();
			if (role == ERole.Administrator || role == ERole.Operator)
			{
				// A missing or unparsable config value counts as not paused.
				if (!Boolean.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("PauseAllSchedules", false), out areSchedulesPaused))
				{
					areSchedulesPaused = false;
				}
			}
			return new SchedulesStatusResult
			{
				AreLicensesExpired = ModuleLicenseUtil.CachedLicensesAreExpired,
				AreSchedulesPaused = areSchedulesPaused
			};
		}

		[WebMethod]
		public SchedulesStatusResult IsSchedulesPaused()
		{
			bool areSchedulesPaused = false;
			if (!Boolean.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("PauseAllSchedules", false), out areSchedulesPaused))
			{
				areSchedulesPaused = false;
			}
			return new SchedulesStatusResult
			{
				AreSchedulesPaused = areSchedulesPaused,
				AreLicensesExpired = ModuleLicenseUtil.CachedLicensesAreExpired
			};
		}

		[WebMethod]
		public bool PauseAllSchedules()
		{
			return ModuleLicenseUtil.PauseAllSchedules();
		}

		[WebMethod]
		public void DeleteScheduledReports(GridState grid)
		{
			foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
			{
				int commandObjectId = row.GetInt32(row.GetOrdinal("commandobject_id"));
				ClientExecutorHolder.Holder.Client.DeleteEmailingSchedule(commandObjectId);
			}
		}

		[WebMethod]
		public void RunScheduledReports(GridState grid)
		{
			foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
			{
				int commandObjectId = row.GetInt32(row.GetOrdinal("commandobject_id"));
				ClientExecutorHolder.Holder.Client.RunScheduledReport(commandObjectId);
			}
		}

		[WebMethod]
		public bool IsPriceListAssigned(GridState grid)
		{
			List<int> ids = new List<int>();
			foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
			{
				int id = row.GetInt32(row.GetOrdinal("Id"));
				// Ids of 0 or less are left out of the check, while DeletePriceLists below does
				// not filter them.
				if (id > 0)
				{
					ids.Add(id);
				}
			}
			return ClientExecutorHolder.Holder.Client.IsPriceListAssigned(ids.ToArray());
		}

		[WebMethod]
		public void DeletePriceLists(GridState grid)
		{
			foreach (System.Data.SQLite.SQLiteDataReader row in GetSelectedRows(grid))
			{
				int priceListId = row.GetInt32(row.GetOrdinal("Id"));
				ClientExecutorHolder.Holder.Client.DeletePriceList(priceListId);
			}
		}

		/// <summary>
		/// Renames an error category only in the session's cached report data. It returns without
		/// doing anything when the instance is not cached. It throws ApplicationException when
		/// another category already uses the name.
		/// </summary>
		[WebMethod]
		[HtmlMethod]
		public void RenameErrorCategory(int id, string categoryname, Guid windowGuid, Guid reportGuid, string instanceID)
		{
			var reportCache = Common.SessionHelper.SessionHelper.Container.ReportCacheLite(windowGuid, reportGuid);
			if (!reportCache.ContainsKey(instanceID))
				return;
			DbCommand cmd = reportCache[instanceID].Value.CreateCommand();
			DbParameter nameParameter = cmd.CreateParameter();
			nameParameter.ParameterName = "@categoryname";
			nameParameter.Value = categoryname;
			// The single @categoryname parameter is added once and serves both the COUNT and the
			// UPDATE.
			cmd.Parameters.Add(nameParameter);
			cmd.CommandText = string.Format("SELECT COUNT(*) FROM reportData WHERE categoryname=@categoryname AND errorcategory!={0}", id);
			// SQLite returns COUNT(*) as a 64-bit integer, so the result is cast to long.
			if ((long)cmd.ExecuteScalar() > 0)
				throw new ApplicationException(string.Format("Category '{0}' already exists.", categoryname));
			cmd.CommandText = string.Format("UPDATE reportData SET categoryname=@categoryname WHERE errorcategory={0}", id);
			cmd.ExecuteNonQuery();
		}
	}
}
