/*
 * Business layer for saved reports. It resolves the caller's most privileged role from a Windows
 * identity, passes the user SID and role to the data-access singletons, and turns raw database
 * rows into SavedReport objects. Conversion parses the stored criteria XML into a dictionary of
 * QueryCriteriaItem keyed by name plus an optional qualifier. It then fills schedule settings from
 * the command schedule of the report's command object. Saving runs the reverse path: transient
 * criteria are stripped, the criteria are serialized by MakeReportXML, the row is written, and on
 * success product-metrics criteria and an audit entry are recorded. MakeReportXML and
 * ParseReportXML share one XML layout, so a change to either must be mirrored in the other.
 */
using Common;
using Common.Constants;
using Common.Enums;
using DAL;
using DAL.ReportDAL;
using DAL.UserRoleDAL;
using Entities;
using Entities.Auditing;
using Entities.Reports;
using SharedCommon.Constants;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace BLL.Reports
{
	public class SavedReportBLL
	{
		/// <summary>
		/// Deletes every file directly inside cacheLocation whose last write time is at or before
		/// the retention cutoff, and logs one line per file. Failing to list the directory aborts
		/// with an ApplicationException. A failure on a single file is logged and the loop moves
		/// on, so one locked file does not stop the rest from being pruned.
		/// </summary>
		public static void PruneCacheFiles(string cacheType, string cacheLocation, int cacheRetentionDays)
		{
			Log.Info("PruneCacheFiles for " + cacheType + ":  " + cacheLocation);
			Log.Debug("--------------------------------------------------------------------------");

			TimeSpan timeSpan = new TimeSpan(cacheRetentionDays, 0, 0, 0);
			// The cutoff is local now minus the retention days, converted to UTC so it can be
			// compared with GetLastWriteTimeUtc. With cacheRetentionDays = 7, a file last written
			// eight days ago is deleted and one written six days ago is kept. With 0 days the
			// cutoff is the current moment, so nearly every existing file qualifies; a negative
			// value moves the cutoff into the future and prunes everything.
			DateTime dtPruneExpireTimeUtc = DateTime.Now.Subtract(timeSpan).ToUniversalTime();

			Log.Info("Date Expired = " + dtPruneExpireTimeUtc.ToString() + " UTC");
			Log.Debug("--------------------------------------------------------------------------");

			string[] cacheFiles = null;
			try
			{
				cacheFiles = System.IO.Directory.GetFiles(cacheLocation);
			}
			catch (Exception ex)
			{
				// The inner exception text is folded into the message, so callers see the
				// directory path and the underlying error together.
				throw new ApplicationException("Failed to open OBLADEX cache " + cacheLocation + ": " + ex.ToString());
			}

			try
			{
				foreach (string file in cacheFiles)
				{
					// If GetLastWriteTimeUtc throws, this default value (year 0001) is what the
					// debug line prints for the file.
					DateTime dtLastModifiedUtc = new DateTime();
					string action = "(ERROR)";

					try
					{
						// The label starts as "(ERROR)" and is cleared only once processing
						// begins. A file that is too new to delete is logged with an empty label,
						// a deleted one with "(PRUNED)", and a failure on either the time read or
						// the delete with "(FAILED TO DELETE)".
						action = "";
						dtLastModifiedUtc = System.IO.File.GetLastWriteTimeUtc(file);

						if (dtLastModifiedUtc <= dtPruneExpireTimeUtc)
						{
							System.IO.File.Delete(file);
							action = "(PRUNED)";
						}
					}
					catch (Exception ex)
					{
						Log.Error("PruneCacheFiles failed to delete cache file: " + ex.ToString());
						action = "(FAILED TO DELETE)";
					}

					Log.Debug(file + "\t" + dtLastModifiedUtc.ToString() + " UTC " + action);
				}
			}
			catch (Exception ex)
			{
				Log.Error("PruneCacheFiles failed to read cache: " + ex.ToString());
			}

			Log.Debug("--------------------------------------------------------------------------\n");
		}

		/// <summary>
		/// Lists the cache instances recorded for one saved report; the lookup and its result come
		/// entirely from CachedReportDAL.
		/// </summary>
		public static List<CachedReport> GetCachedReportInstances(int savedreport_id)
		{
			return CachedReportDAL.Instance.GetCachedReportInstances(savedreport_id);
		}

		/// <summary>
		/// Database-side counterpart to PruneCacheFiles: it prunes cache entry rows, not files on
		/// disk. The selection rule lives in CachedReportDAL.
		/// </summary>
		public static void PruneSavedReportCacheEntries()
		{
			CachedReportDAL.Instance.PruneSavedReportCacheEntries();
		}

		/// <summary>
		/// Records that cacheFileName holds cached output for the given saved report, so
		/// GetCachedReportInstances can return it later.
		/// </summary>
		public static void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName)
		{
			CachedReportDAL.Instance.AddSavedReportCacheEntry(savedreport_id, cacheFileName);
		}

        #region Favorite Saved Reports

        /// <summary>
        /// The favorite methods in this region are pass-throughs keyed by saved report id and user
        /// SID, with no role check here; any permission rule is applied in FavoriteSavedReportDAL.
        /// </summary>
        public static void AddSavedReportToFavorites(int savedReportId, string userSid)
        {
            FavoriteSavedReportDAL.Instance.AddSavedReportToFavorites(savedReportId, userSid);
        }

        public static void RemoveSavedReportFromFavorites(int savedReportId, string userSid)
        {
            FavoriteSavedReportDAL.Instance.RemoveSavedReportFromFavorites(savedReportId, userSid);
        }

        public static bool IsSavedReportFavorite(int savedReportId, string userSid)
        {
            return FavoriteSavedReportDAL.Instance.IsSavedReportFavorite(savedReportId, userSid);
        }

        /// <summary>
        /// Returns the user's favorites as DTOs straight from the data layer, without parsing
        /// criteria XML, so no SavedReport conversion happens here.
        /// </summary>
        public static List<FavoriteSavedReportDto> GetAllFavoritesSavedReports(string userSid)
        {
            return FavoriteSavedReportDAL.Instance.GetAllFavoritesSavedReports(userSid);
        }

        #endregion

        #region Saved Reports

        /// <summary>
        /// Unlike most lookups here, this returns raw rows without parsing their XML. Role
        /// resolution follows the pattern used throughout the class: the most privileged role for
        /// the identity is computed first and handed to the DAL along with userSid and isAdmin.
        /// </summary>
        public static List<SavedReportRaw> GetAllCustomTabularSavedReports(string userSid, bool isAdmin, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			return SavedReportDAL.Instance.GetAllCustomTabularSavedReports(userSid, isAdmin, role);
		}

		public static List<SavedReportRaw> GetAllSavedReports(string userSid, bool isAdmin, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			return SavedReportDAL.Instance.GetAllSavedReports(userSid, isAdmin, role);
		}

		public static List<SavedReportRaw> GetAllPublicSavedReports()
		{
			// for public resources, we pass nothing for userSid and Restricted User for the role
			return SavedReportDAL.Instance.GetAllSavedReports("", false, "Restricted User");
		}
		
		/// <summary>
		/// Each V54 row is converted with GetV54SavedReportByRawReport, which parses its XML and
		/// makes one schedule lookup per report. A list of n reports therefore costs n schedule
		/// queries after the initial fetch.
		/// </summary>
		public static List<SavedReport> GetAllV54SavedReports(string userSid, bool isAdmin, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			List<V54SavedReportRaw> savedReportsRaw = V54SavedReportDAL.Instance.GetAllV54SavedReports(userSid, isAdmin, role);

			List<SavedReport> savedReports = new List<SavedReport>();
			foreach(V54SavedReportRaw savedReportRaw in savedReportsRaw)
			{
				savedReports.Add(GetV54SavedReportByRawReport(savedReportRaw));
			}

			return savedReports;
		}

		/// <summary>
		/// Loads reports for the given user id, filtered by the caller's SID, admin flag and role.
		/// Each row is converted to a full SavedReport, and a row with malformed XML throws and
		/// aborts the whole list.
		/// </summary>
		public static List<SavedReport> GetAllSavedReportsForZUser(int user_id, string userSid, bool isAdmin, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			List<SavedReportRaw> savedReportsRaw = SavedReportDAL.Instance.GetAllSavedReportsForZUser(user_id, userSid, isAdmin, role);

			List<SavedReport> savedReports = new List<SavedReport>();
			foreach (SavedReportRaw savedReportRaw in savedReportsRaw)
			{
				savedReports.Add(GetSavedReportByRawReport(savedReportRaw));
			}

			return savedReports;
		}

		/// <summary>
		/// Same conversion path as GetAllSavedReportsForZUser, but filtered by report set. No
		/// isAdmin flag is passed, so visibility depends only on userSid and role.
		/// </summary>
		public static List<SavedReport> GetAllSavedReportsByReportSetId(int reportset_id, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			List<SavedReportRaw> savedReportsRaw = SavedReportDAL.Instance.GetAllSavedReportsByReportSetId(reportset_id, userSid, role);

			List<SavedReport> savedReports = new List<SavedReport>();
			foreach (SavedReportRaw savedReportRaw in savedReportsRaw)
			{
				savedReports.Add(GetSavedReportByRawReport(savedReportRaw));
			}

			return savedReports;
		}

		public static List<SavedReport> GetAllV54SavedReportsByReportSetId(int reportset_id, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			List<V54SavedReportRaw> savedReportsRaw = V54SavedReportDAL.Instance.GetAllV54SavedReportsByReportSetId(reportset_id, userSid, role);

			List<SavedReport> savedReports = new List<SavedReport>();
			foreach (V54SavedReportRaw savedReportRaw in savedReportsRaw)
			{
				savedReports.Add(GetV54SavedReportByRawReport(savedReportRaw));
			}

			return savedReports;
		}
	
		/// <summary>
		/// The caller's role is resolved and passed along so the DAL can decide which of the
		/// supplied reports this user may update.
		/// </summary>
		public static void UpdateV54SavedReports(List<SavedReport> savedReports, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);

			V54SavedReportDAL.Instance.UpadateV54SavedReports(savedReports, userSid, role);
		}

		/// <summary>
		/// Takes raw rows, so the caller must already have the XML in savedreport_xml; nothing is
		/// serialized here.
		/// </summary>
		public static void UpdateSavedReports(List<SavedReportRaw> savedReportsRaw, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);

			SavedReportDAL.Instance.UpdateSavedReports(savedReportsRaw, userSid, role);
		}

		/// <summary>
		/// Shared conversion step for most single and list lookups. A null row throws, then the
		/// constructor copies the row's columns and ParseReportXML fills criteria, annotation and
		/// email addresses. Schedule settings are then taken from the "BeReportGen" command
		/// schedule of the row's command object.
		/// </summary>
		private static SavedReport GetSavedReportByRawReport(SavedReportRaw savedReportRaw)
		{
			SavedReport savedReport;

			if (savedReportRaw == null)
			{
				throw new Exception("Unable to find saved report.");
			}

			savedReport = new SavedReport(savedReportRaw);
			// Throws if savedreport_xml is non-empty but not well-formed, so a corrupt row fails
			// here before the schedule lookup.
			ParseReportXML(savedReportRaw.savedreport_xml, ref savedReport);

            // If this is a scheduled report, populate schedule properties
            var schedule = CommandScheduleDAL.Instance.GetCommandSchedule(savedReportRaw.commandobject_id, "BeReportGen");
            if (schedule != null)
            {
                savedReport.IsScheduleEnabled = schedule.IsScheduleEnabled;
                savedReport.ScheduleGroupId = schedule.ScheduleGroupId;
                savedReport.SchedulePriority = schedule.SchedulePriority;
            }
            else
            {
                // Unscheduled reports keep the defaults
                savedReport.ScheduleGroupId = 0;  // 0 is the default for non scheduled
                savedReport.IsScheduleEnabled = true; // default to true
                savedReport.SchedulePriority = Common.Enums.ESchedulePriority.Normal; // For unscheduled reports
            }

            return savedReport;
		}

		/// <summary>
		/// Mirrors GetSavedReportByRawReport for the V54 row type. Both produce the same
		/// SavedReport shape, so a change to the schedule defaults or the parsing call should be
		/// made in both methods.
		/// </summary>
		private static SavedReport GetV54SavedReportByRawReport(V54SavedReportRaw savedReportRaw)
		{
			if (savedReportRaw == null)
			{
				throw new Exception("Unable to find saved report.");
			}

			SavedReport savedReport = new SavedReport(savedReportRaw);
			ParseReportXML(savedReportRaw.savedreport_xml, ref savedReport);


			// If this is a scheduled report, populate schedule properties
			var schedule = CommandScheduleDAL.Instance.GetCommandSchedule(savedReportRaw.commandobject_id, "BeReportGen");
			if (schedule != null)
			{
				savedReport.IsScheduleEnabled = schedule.IsScheduleEnabled;
				savedReport.ScheduleGroupId = schedule.ScheduleGroupId;
				savedReport.SchedulePriority = schedule.SchedulePriority;
			}
			else
			{
				// Unscheduled reports keep the defaults
				savedReport.ScheduleGroupId = 0;  // 0 is the default for non scheduled
				savedReport.IsScheduleEnabled = true; // default to true
				savedReport.SchedulePriority = Common.Enums.ESchedulePriority.Normal; // For unscheduled reports
			}

			return savedReport;
		}

		/// <summary>
		/// Both userSid and securityContext are optional. The role is still resolved from whatever
		/// identity is passed and sent to the DAL with a possibly null SID. A missing row throws
		/// with the id and user in the message, unlike the GUID and type lookups below, which
		/// return null.
		/// </summary>
		public static SavedReport GetSavedReportById(int savedreport_id, string userSid = null, System.Security.Principal.WindowsIdentity securityContext = null)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetSavedReportById(savedreport_id, userSid, role);

			if (savedReportRaw == null)
			{
				throw new Exception("Unable to find saved report id:" + savedreport_id + " for user:" + userSid);
			}

			return GetSavedReportByRawReport(savedReportRaw);
		}

		public static DataSet GetSavedReportByIdAsDataSet(int savedreport_id)
		{
			return SavedReportDAL.Instance.GetSavedReportByIdAsDataSet(savedreport_id);
		}

		/// <summary>
		/// Same lookup and same not-found exception as GetSavedReportById, but returns the row
		/// without XML parsing or schedule lookup.
		/// </summary>
		public static SavedReportRaw GetSavedReportRawById(int savedreport_id, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetSavedReportById(savedreport_id, userSid, role);

			if (savedReportRaw == null)
			{
				throw new Exception("Unable to find saved report id:" + savedreport_id + " for user:" + userSid);
			}

			return savedReportRaw;
		}
	
		/// <summary>
		/// params allows one or many ids in a single call; the EDBResult from the DAL reports the
		/// outcome for the batch.
		/// </summary>
		public static EDBResult DeleteSavedReports(string userSid, System.Security.Principal.WindowsIdentity securityContext, params int[] savedreport_ids)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);

			return SavedReportDAL.Instance.DeleteSavedReports(userSid, role, savedreport_ids);
		}

		/// <summary>
		/// No role is resolved here, only the optional SID is passed. A missing row reaches
		/// GetSavedReportByRawReport, which throws the generic "Unable to find saved report."
		/// message.
		/// </summary>
		public static SavedReport GetSavedReportByCommandObjectId(int commandobject_id, string userSid = null)
		{
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetSavedReportByCommandObjectId(commandobject_id, userSid);

			return GetSavedReportByRawReport(savedReportRaw);
		}

		/// <summary>
		/// The name is matched within one derived report id. A missing row throws from
		/// GetSavedReportByRawReport rather than returning null.
		/// </summary>
		public static SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetSavedReportByName(savedreport_name, derivedreport_id, userSid, role);

			return GetSavedReportByRawReport(savedReportRaw);
		}

		/// <summary>
		/// Returns null when no row matches the GUID, so callers must check the result instead of
		/// catching an exception.
		/// </summary>
		public static SavedReport GetSavedReportByGuid(Guid savedreport_guid, string userSid = null, System.Security.Principal.WindowsIdentity securityContext = null)
		{
			SavedReport savedReport = null;

			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetSavedReportByGuid(savedreport_guid, userSid, role);
			if (savedReportRaw != null)
			{
				savedReport = GetSavedReportByRawReport(savedReportRaw);
			}

			return savedReport;
		}

		/// <summary>
		/// Returns null when there is no default for this report type visible to the user and role.
		/// </summary>
		public static SavedReport GetDefaultSavedReportByTypeGUID(Guid reportderivedtype_guid, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetDefaultSavedReportByTypeGUID(reportderivedtype_guid, userSid, role);

			if (savedReportRaw == null)
			{
				return null;
			}

			return GetSavedReportByRawReport(savedReportRaw);
		}

		/// <summary>
		/// The template lookup is made by type GUID and user SID only, with no role. It returns
		/// null when nothing is found.
		/// </summary>
		public static SavedReport GetDefaultTemplateByTypeGUID(Guid reportderivedtype_guid, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetDefaultTemplateByTypeGUID(reportderivedtype_guid, userSid);

			if (savedReportRaw == null)
			{
				return null;
			}

			return GetSavedReportByRawReport(savedReportRaw);
		}

		/// <summary>
		/// Returns null when the user has no saved report of this type; otherwise the DAL's chosen
		/// row is fully converted.
		/// </summary>
		public static SavedReport GetLastSavedReportByTypeGUID(Guid reportderivedtype_guid, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			SavedReportRaw savedReportRaw = SavedReportDAL.Instance.GetLastSavedReportByTypeGUID(reportderivedtype_guid, userSid, role);

			if (savedReportRaw == null)
			{
				return null;
			}

			return GetSavedReportByRawReport(savedReportRaw);
		}

		public static List<SavedReportRaw> GetSavedReportsByType(int reportderivedtype_id, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);
			return SavedReportDAL.Instance.GetSavedReportsByType(reportderivedtype_id, userSid, role);
		}

		/// <summary>
		/// Resolves the role from the identity and delegates to the overload below. Callers that
		/// already hold a role string can call that overload directly and skip the group lookup.
		/// </summary>
		public static List<SavedReportRaw> GetSavedReportsByTypeGUID(Guid reportderivedtype_guid, string userSid, System.Security.Principal.WindowsIdentity securityContext)
		{
			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);

			return GetSavedReportsByTypeGUID(reportderivedtype_guid, userSid, role);
		}

		public static List<SavedReportRaw> GetSavedReportsByTypeGUID(Guid reportderivedtype_guid, string userSid, string role)
		{			
			return SavedReportDAL.Instance.GetSavedReportsByTypeGUID(reportderivedtype_guid, userSid, role);
		}

		/// <summary>
		/// Persists a SavedReport and returns the DAL's (id, result) pair. It mutates newReport:
		/// transient criteria are removed, health-check ViewState is rewritten, and on success
		/// savedreport_id and commandobject_id are set. A report without criteria is rejected
		/// before anything is written.
		/// </summary>
		public static KeyValuePair<int, EDBResult> SaveReport(SavedReport newReport, string userSid, System.Security.Principal.WindowsIdentity securityContext, bool overwrite)
		{
			if (newReport.criteria == null)
			{
				throw new Exception("The report you are trying to save is invalid.");
			}

			// remove the column grouping (otherwise future loads of this report will do a drill into this now static group)
			// remove the Sort By (since Sorting by the former column grouping does not make sense)
			// remove the Cache guid (because it is invalid across logins) - otherwise reports will not recalc
			// remove Group index, since we are saving the report it does not need to use the group cache file
			// remove FilterCondition, FilterValue, FilterCaseSensitive, since you shouldnt save a report in a filtered state
			// remove Paging info (StartRow, RowCount)
			string[] removeCriteriaNames = new string[] { "StartRow", "RowCount", "ColumnToSortBy", "ColumnToGroupBy", "CacheGuid", "GroupIndex", "FilterCondition", "FilterValue", "FilterCaseSensitive" };

			for (int i = 0; i < removeCriteriaNames.Length; i++)
			{
				// Dictionary.Remove returns false for an absent key, so criteria missing any of
				// these names pass through untouched.
				newReport.criteria.Remove(removeCriteriaNames[i]);
			}

			// Only the five health-check report types have Column nodes stripped from their
			// ViewState criterion before saving.
			if (ColumnNodesNeedToBeRemoved(newReport.reportderivedtype_guid))
			{
				RemoveColumnsFromViewStateCriteria(newReport.criteria);
			}

			string role = Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(securityContext);

			// need to check if we are overwriting a report so we can log an appropriate delta in the audit log
			SavedReportRaw newSavedReportRaw = null;
			SavedReportRaw originalSavedReportRaw = null;
			bool isOverWriteSave = false;
			// An id of 0 or below means a new report. For a positive id the existing row is loaded
			// twice. The second copy, originalSavedReportRaw, supplies the before-values for the
			// audit comparison after newSavedReportRaw has been overwritten below.
			if (newReport.savedreport_id > 0)
			{
				newSavedReportRaw = SavedReportDAL.Instance.GetSavedReportById(newReport.savedreport_id, userSid, role);
				originalSavedReportRaw = SavedReportDAL.Instance.GetSavedReportById(newReport.savedreport_id, userSid, role);
				// A positive id whose row is not visible to this user and role counts as a new
				// save, so it is audited as an Add.
				isOverWriteSave = originalSavedReportRaw != null; // boolean indicator for when to log change vs add in the audit log below
			}

			//if this is a new report, create a new rawSavedReport with params from the newReport
			if (newReport.savedreport_id == 0 || newSavedReportRaw == null)
			{
				newSavedReportRaw = new SavedReportRaw();
				newSavedReportRaw.datereportcreated = newReport.datereportcreated;
				newSavedReportRaw.reportderivedtype_id = newReport.reportderivedtype_id;
				newSavedReportRaw.savedreport_id = newReport.savedreport_id;
				newSavedReportRaw.savedreport_guid = newReport.savedreport_guid;
				newSavedReportRaw.is_template = newReport.isTemplate;
			}

			// set rawSavedReport valus from already defined newReport object
			newSavedReportRaw.access_settings = newReport.AccessSettings;
            //Added the lines below to support "global" default
            newSavedReportRaw.is_private_default = newReport.isPrivateDefault;
			newSavedReportRaw.is_global_default = newReport.isGlobalDefault;
			newSavedReportRaw.datereportupdated = newReport.datereportupdated;
			newSavedReportRaw.savedreport_name = newReport.savedreport_name;
			newSavedReportRaw.savedreport_description = newReport.savedreport_description;
			// The criteria, annotation and email addresses are serialized into one XML string
			// here. MakeReportXML throws if the annotation or email text is not a well-formed XML
			// fragment.
			newSavedReportRaw.savedreport_xml = MakeReportXML(newReport);
			newSavedReportRaw.is_hidden = newReport.isHidden;
			newSavedReportRaw.reportqualifiertype_id = newReport.reportqualifiertype_id;
            newSavedReportRaw.is_template = newReport.isTemplate;
			newSavedReportRaw.savedreport_description = newReport.savedreport_description;
			newSavedReportRaw.isAutosavedReport = newReport.isAutosavedReport;


			// overwrite is passed through, so whether an existing report of the same identity is
			// replaced is decided in the DAL. Anything other than Success skips the id copy,
			// metrics and audit steps and just returns the result.
			KeyValuePair<int, EDBResult> result = SavedReportDAL.Instance.SaveReport(newSavedReportRaw, userSid, role, overwrite);
			if (result.Value == EDBResult.Success) // new save or overwrite
			{
				//set the newReport params from the result of the save, they wont be set unless it was a new report save, so copy them from the new raw report object params always
				newReport.savedreport_id = newSavedReportRaw.savedreport_id;
				newReport.commandobject_id = newSavedReportRaw.commandobject_id;

				// A product-metrics record is stored for every successful save. Its hash is
				// computed over the report id, name and criteria formatted together, so the id
				// assigned by the save is part of the hashed content.
				Entities.ProductMetrics.SavedReportCriteria savedReportCriteria = new Entities.ProductMetrics.SavedReportCriteria();
				savedReportCriteria.CriteriaXML = ReportBLL.PrepareCriteria(newReport.criteria);
				string savedReportHashContent = String.Format("{0}{1}{2}", newReport.savedreport_id, newReport.savedreport_name, newReport.criteria);
				savedReportCriteria.CriteriaHash = ReportBLL.HashCriteria(savedReportHashContent);
				savedReportCriteria.SavedReportName = newReport.savedreport_name;
				
				BLL.ProductMetrics.SavedReportCriteriaBLL.AddSavedReportCriteria(savedReportCriteria);
				
				// add delta to the audit log list
				List<AuditLogChange> logChanges = new List<AuditLogChange>();
				// A new save logs every audited column with a null old value. The audit entity id
				// is 0 in both branches, so the entry identifies the report only through the
				// logged values.
				if (!isOverWriteSave)
				{
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.reportderivedtype_id", "Derived Type ID", newSavedReportRaw.reportderivedtype_id.ToString(), null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_name", "Saved Report Name", newSavedReportRaw.savedreport_name, null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_guid", "Saved Report GUID", newSavedReportRaw.savedreport_guid.ToString(), null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.access_settings", "Access settings", newSavedReportRaw.access_settings.ToString(), null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.is_hidden", "Is Hidden", newSavedReportRaw.is_hidden.ToString(), null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.is_template", "Is New Template", newSavedReportRaw.is_template.ToString(), null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.isAutosavedReport", "Is Autosaved", Utils.GetAuditNullableValue(newSavedReportRaw.isAutosavedReport), null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_description", "Description", newSavedReportRaw.savedreport_description, null));
					logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_xml", "Saved Report XML", Utils.FormatAuditLogXml(newSavedReportRaw.savedreport_xml), null));
					AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Add, EAuditLogEntityType.SavedReport, 0, logChanges);
				}
				else
				{
					
					// An overwrite logs only columns whose value changed, each with its new and
					// old value. Saving with no differences, for example resaving identical
					// criteria XML, adds no audit entry at all.
					if (newSavedReportRaw.savedreport_name != originalSavedReportRaw.savedreport_name)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_name", "Saved Report Name", newSavedReportRaw.savedreport_name, originalSavedReportRaw.savedreport_name));
					if (newSavedReportRaw.savedreport_guid != originalSavedReportRaw.savedreport_guid)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_guid", "Saved Report GUID", newSavedReportRaw.savedreport_guid.ToString(), originalSavedReportRaw.savedreport_guid.ToString()));
					if (newSavedReportRaw.access_settings != originalSavedReportRaw.access_settings)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.access_settings", "Access settings", newSavedReportRaw.access_settings.ToString(), originalSavedReportRaw.access_settings.ToString()));
					if (newSavedReportRaw.is_hidden != originalSavedReportRaw.is_hidden)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.is_hidden", "Is Hidden", newSavedReportRaw.is_hidden.ToString(), originalSavedReportRaw.is_hidden.ToString()));
					if (newSavedReportRaw.is_template != originalSavedReportRaw.is_template)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.is_template", "Is New Template", newSavedReportRaw.is_template.ToString(), originalSavedReportRaw.is_template.ToString()));
					if (newSavedReportRaw.isAutosavedReport != originalSavedReportRaw.isAutosavedReport)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.isAutosavedReport", "Is Autosaved", Utils.GetAuditNullableValue(newSavedReportRaw.isAutosavedReport), Utils.GetAuditNullableValue(originalSavedReportRaw.isAutosavedReport)));
					if (newSavedReportRaw.savedreport_description != originalSavedReportRaw.savedreport_description)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_description", "Description", newSavedReportRaw.savedreport_description, originalSavedReportRaw.savedreport_description));
					if (newSavedReportRaw.reportderivedtype_id != originalSavedReportRaw.reportderivedtype_id)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.reportderivedtype_id", "Derived Type ID", newSavedReportRaw.reportderivedtype_id.ToString(), originalSavedReportRaw.reportderivedtype_id.ToString()));
					if (newSavedReportRaw.savedreport_xml != originalSavedReportRaw.savedreport_xml)
						logChanges.Add(new AuditLogChange("dbo.zrfx_savedreport.savedreport_xml", "Saved Report XML", Utils.FormatAuditLogXml(newSavedReportRaw.savedreport_xml), Utils.FormatAuditLogXml(originalSavedReportRaw.savedreport_xml)));
					
					if(logChanges.Any())
						AuditLogBLL.AddAuditLogEntry(userSid, EAuditLogActionType.Change, EAuditLogEntityType.SavedReport, 0, logChanges);
				}
			}

			return result;
		}

		/// <summary>
		/// Name and description are changed directly in the DAL. This path does not write the audit
		/// delta or product metrics that SaveReport records.
		/// </summary>
		public static EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription, string userSid)
		{
			return SavedReportDAL.Instance.RenameSavedReport(savedReportId, newReportName, newDescription, userSid);
		}

		/// <summary>
		/// setGlobalDefault chooses between the global default and the user's private default; how
		/// existing defaults are cleared is decided by the DAL.
		/// </summary>
		public static void SetReportAsDefault(int savedReportId, string userSid, bool setGlobalDefault)
		{
			SavedReportDAL.Instance.SetReportAsDefault(savedReportId, userSid, setGlobalDefault);
		}

		/// <summary>
		/// Membership test against a fixed list of five health-check report GUIDs; any other type
		/// GUID returns false.
		/// </summary>
		private static bool ColumnNodesNeedToBeRemoved(Guid reportDerivedTypeGuid)
		{
			Guid[] healthCheckReports = { ReportGUIDs.HealthCheckJobTrends, ReportGUIDs.HealthCheckConsecutiveFailures,
				ReportGUIDs.HealthCheckDPMRecoveryPointStatus, ReportGUIDs.HealthCheckInProgressTrends, ReportGUIDs.HealthCheckFailureTrends};

			if (healthCheckReports.Contains(reportDerivedTypeGuid))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Only the first value of the "ViewState" criterion is rewritten, and it is replaced by
		/// the stripped XML string. Returns true when a rewrite happened, and false for null
		/// criteria, no ViewState key, or a ViewState item with no values.
		/// </summary>
		private static bool RemoveColumnsFromViewStateCriteria(Dictionary<string, QueryCriteriaItem> reportCriteria)
		{
			string viewStateKeyName = "ViewState";

			if (reportCriteria != null && reportCriteria.ContainsKey(viewStateKeyName))
			{
				var viewStateCriteria = reportCriteria[viewStateKeyName];
				if (viewStateCriteria != null && viewStateCriteria.Values != null && viewStateCriteria.Values.Count > 0)
				{
					// ToString is called on the stored value, so a non-string value is turned into
					// its text form before parsing; if that text is not XML, XElement.Parse
					// throws.
					viewStateCriteria.Values[0] = RemoveColumnNodes(viewStateCriteria.Values[0].ToString());
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Removes every Column element that is a direct child of the root, and returns the input
		/// unchanged when there are none or the string is empty. For example
		/// "&lt;V&gt;&lt;Column/&gt;&lt;Sort/&gt;&lt;/V&gt;" becomes "&lt;V&gt;&lt;Sort
		/// /&gt;&lt;/V&gt;", reformatted by XElement.ToString. Malformed XML throws.
		/// </summary>
		private static string RemoveColumnNodes(string viewState)
		{
			if (!String.IsNullOrEmpty(viewState))
			{
				XElement doc = XElement.Parse(viewState);
				IEnumerable<XElement> matchedColumnNodes = doc.XPathSelectElements("Column");
				if (matchedColumnNodes != null && matchedColumnNodes.Count() > 0)
				{
					// The matches are copied to an array first, so removing nodes does not change
					// the sequence being iterated.
					foreach (var columnNode in matchedColumnNodes.ToArray())
					{
						columnNode.Remove();
					}

					viewState = doc.ToString();
				}
			}

			return viewState;
		}

		/// <summary>
		/// Three-state read of a boolean attribute: null when the attribute is missing, true only
		/// when its value is "true" in any letter case. Any other text, such as "yes" or "1", gives
		/// false.
		/// </summary>
		private static bool? GetReportXmlBooleanAttribute(XmlAttributeCollection attributes, string name)
		{
			bool? value = null;
			if(attributes != null && !string.IsNullOrEmpty(name) && attributes[name] != null)
			{
				value = attributes[name].Value.ToLower() == "true";
			}

			return value;
		}

		/// <summary>
		/// Rebuilds the criteria dictionary from the layout written by MakeReportXML. Each Criteria
		/// element under the root's CriteriaSet supplies one value, and elements sharing a key
		/// accumulate into one QueryCriteriaItem. An empty string yields empty criteria and blank
		/// annotation and email text. Otherwise the Annotation and Email_addresses elements must
		/// both exist under the root.
		/// </summary>
		private static void ParseReportXML(string criteriaXML, ref SavedReport savedReport)
		{
			Dictionary<string, QueryCriteriaItem> criteria = new Dictionary<string, QueryCriteriaItem>();

			if (string.IsNullOrEmpty(criteriaXML))
			{
				savedReport.criteria = criteria;
				savedReport.annotation = "";
				savedReport.email_addresses = "";
			}
			else
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(criteriaXML);

				XmlNodeList xNodes = doc.SelectNodes("*/CriteriaSet/Criteria");
				foreach (XmlNode xNode in xNodes)
				{
					object objValue;
					// The Type attribute comes from the runtime type name that MakeReportXML
					// wrote. Only DateTime, Int32 and Boolean are converted back; every other
					// type, including a missing Type attribute, is kept as the raw string.
					switch (xNode.Attributes["Type"]?.Value)
					{
						case "DateTime":
							// Parsed with the invariant culture, matching the invariant format
							// used when writing, so reports load the same under any server
							// culture.
							objValue = DateTime.Parse(xNode.Attributes["Value"].Value, System.Globalization.CultureInfo.InvariantCulture);
							break;
						case "Int32":
							// Parsed with the current culture; a value that is not an integer
							// throws and aborts parsing of the whole report.
							objValue = System.Int32.Parse(xNode.Attributes["Value"].Value);
							break;
						case "Boolean":
							bool v = false;
							// An unparseable Boolean is traced and stored as false rather than
							// failing the load.
							if(!bool.TryParse(xNode.Attributes["Value"].Value, out v))
							{
								BllTrace.TraceLog("Unable to parse Boolean critieria: " + (xNode.Attributes["Value"].Value ?? "NULL VALUE"));
							}
							objValue = v;
							break;
						default:
							objValue = xNode.Attributes["Value"]?.Value;
							break;
					}

					// Only the default branch can produce null here, when the Value attribute is
					// absent; such an element is skipped entirely.
					if(objValue == null)
					{
						continue;
					}

					// Get Display Value
					String displayValue = String.Empty;
					if (xNode.Attributes["DisplayValue"] != null)
					{
						displayValue = xNode.Attributes["DisplayValue"].Value;
					}

					// Create a (qualified) key for the retrieved criteria item
					string key = xNode.Attributes["Name"].Value; // e.g. A_JobInstanceLog.RetryCount

					// Get Qualifier
					if (xNode.Attributes["Qualifier"] != null && !String.IsNullOrEmpty(xNode.Attributes["Qualifier"].Value))
					{
						// The qualifier makes separate dictionary entries for the same column.
						// Name "A_JobInstanceLog.RetryCount" with qualifier "Min" gives key
						// "A_JobInstanceLog.RetryCount.Min", while an empty qualifier leaves the
						// key as the bare name.
						key += '.' + xNode.Attributes["Qualifier"].Value; // e.g. A_JobInstanceLog.RetryCount.Min
					}
														
				 	// Retrieve the (qualified) criteria item (or create it if it doesn't exist)
					if (criteria.ContainsKey(key))
					{
						// A repeated key adds another value and display value to the existing
						// item. Three Criteria elements with the same name and qualifier thus form
						// one item with three Values. The flag attributes of the later elements
						// are not read; only the first element's flags apply.
						if (objValue != null) 
						{
							criteria[key].Values.Add(objValue);
							criteria[key].DisplayValues.Add(displayValue);
						}
					}
					else
					{
						QueryCriteriaItem queryCriteriaItem = new QueryCriteriaItem();
						queryCriteriaItem.Name = xNode.Attributes["Name"].Value;

						if (xNode.Attributes["Qualifier"] != null)
						{
							// An empty Qualifier attribute is still copied, so Qualifier becomes
							// an empty string rather than staying at the item's default.
							queryCriteriaItem.Qualifier = xNode.Attributes["Qualifier"].Value;
						}

                        if (objValue != null)
                        {
                            queryCriteriaItem.Values.Add(objValue);
                            queryCriteriaItem.DisplayValues.Add(displayValue);
                            
                        }
                        // IsNegated is set only when the attribute is present, so reports saved
                        // without it keep the item's default.
                        var isNegated = GetReportXmlBooleanAttribute(xNode.Attributes, "isNegated");
                        if (isNegated.HasValue)
                        {
                            queryCriteriaItem.IsNegated = isNegated.Value;
                        }

                        // Names listed in ReportConstants.csvTextFilterCriteria drive the
                        // fallbacks below. When the IsTextFilter or UseCsv attribute is absent,
                        // such names get true; any other name keeps the item's default.
                        bool isTextFilterCriteria = ReportConstants.csvTextFilterCriteria.Contains(queryCriteriaItem.Name);

                        var isTextFilter = GetReportXmlBooleanAttribute(xNode.Attributes, "IsTextFilter");
                        if (isTextFilter.HasValue)
                        {
	                        queryCriteriaItem.IsTextFilter = isTextFilter.Value;
                        }
		                else
		                {
			                // technically if its true, it means its a legacy deeper report so set whats it supposed to be
			                // For extra sanity sake, check if the column names contain certain keywords we look to use csv for
			                // this should never be falsely defaulted in
			                if (isTextFilterCriteria)
			                {
				                queryCriteriaItem.IsTextFilter = true;
			                }
		                }
                        
                        //We have to make sure that the isTextFilter flag does not display on old reports that have the UseCSV flag
                        var useCsv = GetReportXmlBooleanAttribute(xNode.Attributes, "UseCsv");
                        if (useCsv.HasValue)
                        {
	                        queryCriteriaItem.UseCsv = useCsv.Value;
                        }
                        else
                        {
	                        // for extra sanity check defaulting to true, if its a text filter criteria.
	                        // we use it for both spots, this is purely to maintin legacy behavior/references

	                        if (isTextFilterCriteria)
	                        {
		                        queryCriteriaItem.UseCsv = true;
	                        }
                        }

						// Added under the qualified key, while Name holds the unqualified name, so
						// MakeReportXML can write Name and Qualifier back separately.
						criteria.Add(key, queryCriteriaItem);
					}
				}

				XmlNode annotationNode = doc.SelectSingleNode("*/Annotation");
				XmlNode emailsNode = doc.SelectSingleNode("*/Email_addresses");

				savedReport.criteria = criteria;
				// Annotation keeps its inner markup, while the email list is read as plain text.
				// Both SelectSingleNode results are dereferenced without a check, so XML lacking
				// either element throws here.
				savedReport.annotation = annotationNode.InnerXml;
				savedReport.email_addresses = emailsNode.InnerText;
			} 
		}

		/// <summary>
		/// Serializes the report as a SavedReportData root holding a CriteriaSet, then Annotation
		/// and Email_addresses. Each non-null value of a criterion becomes its own Criteria
		/// element, so an item with two values is written as two elements that ParseReportXML later
		/// merges back by key.
		/// </summary>
		private static string MakeReportXML(SavedReport savedReport)
		{
			XmlDocument doc = new XmlDocument();

			XmlNode SavedReportData = doc.AppendChild(doc.CreateElement("SavedReportData"));
			XmlNode CriteriaSet = SavedReportData.AppendChild(doc.CreateElement("CriteriaSet"));

			foreach(KeyValuePair<string,QueryCriteriaItem> criteria_kvp in savedReport.criteria)
			{
				for(int i = 0; i < criteria_kvp.Value.Values.Count; i++)
				{
					if(criteria_kvp.Value.Values[i] == null)
					{
						continue;
					}

					XmlNode Criteria = CriteriaSet.AppendChild(doc.CreateElement("Criteria"));	
					
					// The runtime type name, such as "Int32", "DateTime", "Boolean" or "String",
					// is what ParseReportXML switches on. A value of any other type is written via
					// ToString and reads back as a string.
					string type = criteria_kvp.Value.Values[i].GetType().Name;
					string value = null;
					// An item with an empty Name falls back to its dictionary key, which may
					// already include a qualifier.
					string name = string.IsNullOrEmpty(criteria_kvp.Value.Name) ? criteria_kvp.Key : criteria_kvp.Value.Name;

					Criteria.Attributes.Append(doc.CreateAttribute("Type")).Value = type;
					Criteria.Attributes.Append(doc.CreateAttribute("Name")).Value = name;
					Criteria.Attributes.Append(doc.CreateAttribute("Qualifier")).Value = criteria_kvp.Value.Qualifier;


					if (type == "DateTime")
					{
						// Invariant formatting pairs with the invariant parse in ParseReportXML;
						// current-culture text could fail to parse or be read with a different day
						// and month order.
						value = ((DateTime)criteria_kvp.Value.Values[i]).ToString(System.Globalization.CultureInfo.InvariantCulture);
					}
					else
					{
						value = criteria_kvp.Value.Values[i].ToString();
					}
					Criteria.Attributes.Append(doc.CreateAttribute("Value")).Value = value;

					// A DisplayValue is written only when one exists at the same index. When the
					// list is null, the lifted comparison is false and the attribute is omitted;
					// on reload it becomes an empty string.
					if (i < criteria_kvp.Value.DisplayValues?.Count)
					{
						Criteria.Attributes.Append(doc.CreateAttribute("DisplayValue")).Value = criteria_kvp.Value.DisplayValues[i];
					}

                    // All three flags are written on every element, so on reload ParseReportXML
                    // uses these stored values and never falls back to its text-filter defaults.
                    Criteria.Attributes.Append(doc.CreateAttribute("isNegated")).Value = criteria_kvp.Value.IsNegated?"true":"false";
                    //We have to make sure that the isTextFilter flag does not display on old reports that have the UseCSV flag
                    Criteria.Attributes.Append(doc.CreateAttribute("IsTextFilter")).Value = criteria_kvp.Value.IsTextFilter ? "true" : "false";
                    Criteria.Attributes.Append(doc.CreateAttribute("UseCsv")).Value = criteria_kvp.Value.UseCsv ? "true" : "false";
                }
			}

			XmlNode annotationNode = SavedReportData.AppendChild(doc.CreateElement("Annotation"));
			// Assigned as InnerXml, so annotation markup is kept as child nodes; text that is not
			// a well-formed XML fragment throws.
			annotationNode.InnerXml = savedReport.annotation;

			XmlNode emailsNode = SavedReportData.AppendChild(doc.CreateElement("Email_addresses"));
			// Also assigned as InnerXml, although ParseReportXML reads this element back with
			// InnerText.
			emailsNode.InnerXml = savedReport.email_addresses;

			// Only the root element's markup is returned, without an XML declaration; this is the
			// string stored in savedreport_xml.
			return doc.DocumentElement.OuterXml;
		}

		/// <summary>
		/// Hands the listed reports to the given web user, and passes accessSettings through
		/// unchanged, null included. Returns the DAL's integer result.
		/// </summary>
		public static int ReAssignSaveReportsOwner(int[] saveReportIds, int webUserId, int? accessSettings)
		{
			return SavedReportDAL.Instance.ReAssignSaveReportsOwner(saveReportIds, webUserId, accessSettings);
		}

		#endregion

    }
}
