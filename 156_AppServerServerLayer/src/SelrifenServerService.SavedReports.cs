/*
 * Exposes saved reports, report sets, custom report types, some configuration parameters and
 * dashboard mailing as service operations. Each public method is guarded by a PrincipalPermission
 * demand that needs an authenticated caller in a named role, writes the caller's name to the log,
 * then forwards to a static BLL class. Most calls pass the caller's effective SID from
 * CallerIdentity and the security context from GetSecurityContext, so results can depend on who is
 * asking. Configuration getters fall back to fixed defaults when the stored value does not parse
 * as an integer. The mailing methods gather identity and report security context on the request
 * thread, queue the work on AsyncCallbackProcessor and return at once with a new Guid for that
 * job.
 */
using AppServer.BaseLayer;
using AppServer.Security;
using AppServer.ServerLayer.Audit;
using AppServer.ServerLayer.Security;
using BLL;
using Common;
using Common.AsyncCallbackProcessor;
using Common.DataCollectionCommands;
using Common.Enums;
using Common.Messaging;
using Common.Security;
using Entities;
using Entities.Configuration;
using Entities.Group;
using Entities.Reports;
using Entities.Security;
using Entities.Settings;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml.Serialization;
using BLL.Reports;
using System.Security.Permissions;
using Common.Reports;
using MachineLearning;
using Entities.UI;
using Entities.Security.ReportUtils;
using BLL.Mailing;
using BLL.Group;
using AppServer.DataContracts.SystemUtilities;
using System.Diagnostics;
using Entities.Metadata.AVGrid;
using AppServer.ServerLayer.General;
using Entities.Repository;

namespace AppServer.ServerLayer
{
    public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData
    {
        /// <summary>
        /// Returns all of the SavedReports available to a user
        /// </summary>
        /// <param name="user_id">ID of the user</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReport> GetAllSavedReportsForZUser(int user_id)
        {
            // A failed role demand raises a SecurityException before this line runs, so only
            // callers in the GetAllSavedReports role reach the log and the BLL call.
            Log.Debug(string.Format("GetAllSavedReportsForZUser called by {0}", UserName));

            // The requested user_id and the caller's own identity travel as separate arguments:
            // the caller's logical SID (not the effective SID used by most methods below), whether
            // IsAdmin() holds for the caller, and their security context.
            return SavedReportBLL.GetAllSavedReportsForZUser(user_id, CallerIdentity.GetLogicalUserSid(), IsAdmin(), GetSecurityContext());
        }

        /// <summary>
        /// Returns all of the report sets available to a user
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<ReportSet> GetAllReportSetsForZUser(int user_id)
        {
            Log.Debug(string.Format("GetAllReportSetsForZUser called by {0}", UserName));

            // Takes the same role and the same identity arguments as GetAllSavedReportsForZUser,
            // but returns report sets instead of saved reports.
            return ReportSetBLL.GetAllReportSetsForZUser(user_id, CallerIdentity.GetLogicalUserSid(), IsAdmin(), GetSecurityContext());
        }

        /// <summary>
        /// Returns 'ReportSets' for the corresponding ID passed.
        /// </summary>
        /// <returns>'ReportSets' object mapping the database entry of the corresponding ID passed</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public ReportSet GetReportSetById(int reportset_id)
        {
            Log.Debug(string.Format("GetReportSetById called by {0}", UserName));
            // Unlike its neighbours, this passes only the id with no caller SID or security
            // context, so the role demand is the only gate here.
            return ReportSetBLL.GetReportSetById(reportset_id);
        }
        /// <summary>
        /// Returns all the SavedReports available to a 'Report set'
        /// </summary>
        /// <returns>List of SavedReport' object mapping all the results from the db for the given user_id and reportset_id</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReport> GetAllSavedReportsByReportSetId(int reportset_id)
        {
            Log.Debug(string.Format("GetAllSavedReportsByReportSetId called by {0}", UserName));
            // Switches to the effective SID, where the two per-user listing methods above use the
            // logical SID.
            return SavedReportBLL.GetAllSavedReportsByReportSetId(reportset_id, CallerIdentity.GetEffectiveUserSid(), GetSecurityContext());
        }

        /// <summary>
        /// Returns all the SavedReports that were set to display on UI V5.4 available to a 'Report set'
        /// </summary>
        /// <returns>List of SavedReport' object mapping all the results from the db for the given user_id and reportset_id</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReport> GetAllV54SavedReportsByReportSetId(int reportset_id)
        {
            Log.Debug(string.Format("GetAllV54SavedReportsByReportSetId called by {0}", UserName));
            // Takes the same arguments as GetAllSavedReportsByReportSetId; choosing the V5.4
            // subset is left entirely to a separate BLL method.
            return SavedReportBLL.GetAllV54SavedReportsByReportSetId(reportset_id, CallerIdentity.GetEffectiveUserSid(), GetSecurityContext());
        }

        /// <summary>
        /// Gets all the available cached instances for a report.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<CachedReport> GetCachedReportInstances(int savedreport_id)
        {
            Log.Debug(string.Format("GetCachedReportInstances called by {0}", UserName));
            // Only the saved report id is forwarded, without any caller identity; compare
            // AddSavedReportCacheEntry, which adds the cache entries this lists.
            return SavedReportBLL.GetCachedReportInstances(savedreport_id);
        }


        /// <summary>
        /// The GetSavedReportById role also guards the lookups by command object id and the raw
        /// lookup below, so granting it opens all three.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportById")]
        public SavedReport GetSavedReportById(int savedreport_id)
        {
            Log.Debug(string.Format("GetSavedReportById called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.GetSavedReportById(savedreport_id, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportById")]
        public SavedReport GetSavedReportByCommandObjectId(int commandobject_id)
        {
            Log.Debug(string.Format("GetSavedReportByCommandObjectId called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Unlike GetSavedReportById, no security context is passed here, only the effective
            // SID.
            return SavedReportBLL.GetSavedReportByCommandObjectId(commandobject_id, userSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportById")]
        public SavedReportRaw GetSavedReportRawById(int savedreport_id)
        {
            Log.Debug(string.Format("GetSavedReportRawById called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Takes the same inputs as GetSavedReportById but asks the BLL for the SavedReportRaw
            // form of the record.
            return SavedReportBLL.GetSavedReportRawById(savedreport_id, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteSavedReports")]
        public EDBResult DeleteSavedReports(params int[] savedreport_ids)
        {
            Log.Debug(string.Format("DeleteSavedReports called by {0}", UserName));
            // The ids come last because a params array must be the final parameter; a call with no
            // ids forwards an empty array, and how that is handled is decided in the BLL.
            return SavedReportBLL.DeleteSavedReports(CallerIdentity.GetEffectiveUserSid(), GetSecurityContext(), savedreport_ids);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportByName")]
        public SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id)
        {
            Log.Debug(string.Format("GetSavedReportByName called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // The name alone is not the key: derivedreport_id is forwarded with it, so the same
            // name under two derived report ids is looked up separately.
            return SavedReportBLL.GetSavedReportByName(savedreport_name, derivedreport_id, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportByGuid")]
        public SavedReport GetSavedReportByGuid(Guid savedreport_guid)
        {
            Log.Debug(string.Format("GetSavedReportByGuid called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.GetSavedReportByGuid(savedreport_guid, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetDefaultSavedReportByTypeGUID")]
        public SavedReport GetDefaultSavedReportByTypeGUID(Guid reportderivedtype_guid)
        {
            // From here many lookups log at Info rather than Debug, so they still appear when the
            // log level is raised above Debug.
            Log.Info(string.Format("GetDefaultSavedReportByTypeGUID called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.GetDefaultSavedReportByTypeGUID(reportderivedtype_guid, userSid, GetSecurityContext());
        }

        /// <summary>
        /// Reuses the GetDefaultSavedReportByTypeGUID role but calls the BLL's
        /// GetDefaultTemplateByTypeGUID, so one role covers both the default report and the default
        /// template.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetDefaultSavedReportByTypeGUID")]
        public SavedReport GetDefaultTemplateByDerivedTypeGUID(Guid reportderivedtype_guid)
        {
            Log.Info(string.Format("GetDefaultTemplateByDerivedTypeGUID called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.GetDefaultTemplateByTypeGUID(reportderivedtype_guid, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetLastSavedReportByTypeGUID")]
        public SavedReport GetLastSavedReportByTypeGUID(Guid reportderivedtype_guid)
        {
            Log.Info(string.Format("GetLastSavedReportByTypeGUID called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Same role pattern and arguments as the default lookup; which saved report counts as
            // the last one is decided in the BLL.
            return SavedReportBLL.GetLastSavedReportByTypeGUID(reportderivedtype_guid, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportsByType")]
        public List<SavedReportRaw> GetSavedReportsByType(int reportderivedtype_id)
        {
            Log.Info(string.Format("GetSavedReportsByType called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Lookup by integer type id; the GUID variant below has a separate role, so a caller
            // can hold one without the other.
            return SavedReportBLL.GetSavedReportsByType(reportderivedtype_id, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportsByTypeGUID")]
        public List<SavedReportRaw> GetSavedReportsByTypeGUID(Guid reportderivedtype_guid)
        {
            Log.Info(string.Format("GetSavedReportsByTypeGUID called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Returns the raw form for every saved report of the given derived type GUID visible
            // under the caller's SID and context.
            return SavedReportBLL.GetSavedReportsByTypeGUID(reportderivedtype_guid, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveReport")]
        public KeyValuePair<int, EDBResult> SaveReport(SavedReport newReport, bool overwrite)
        {
            // newReport is read here for logging, so a null argument fails with a
            // NullReferenceException before the BLL is called.
            Log.Info(string.Format("SaveReport called by {0} | savedreport_id: {1} | savedreport_name: {2}", UserName, newReport.savedreport_id, newReport.savedreport_name));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // overwrite is passed straight through, and the result pairs an integer key with an
            // EDBResult outcome.
            var result = SavedReportBLL.SaveReport(
                newReport,
                userSid,
                GetSecurityContext(),
                overwrite);
            // The id slot shows result.Key, the key the BLL returned, and not
            // newReport.savedreport_id; format item {3}, the outcome, appears first in the text
            // but is filled by the fourth argument.
            Log.Info(string.Format("SaveReport result: {3} | called by {0} | savedreport_id: {1} | savedreport_name: {2}", UserName, result.Key, newReport.savedreport_name, result.Value.ToString()));
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RenameSavedReport")]
        public EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription)
        {
            Log.Info(string.Format("RenameSavedReport called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Rename passes only the SID, with no security context, unlike SaveReport.
            return SavedReportBLL.RenameSavedReport(savedReportId, newReportName, newDescription, userSid);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetGlobalReportAsDefault")]
        public void SetGlobalReportAsDefault(int savedReportId)
        {
            Log.Info(string.Format("SetGlobalReportAsDefault called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Both default setters call SetReportAsDefault; the third argument true marks this one
            // as the global variant, and SetPrivateReportAsDefault passes false.
            SavedReportBLL.SetReportAsDefault(savedReportId, userSid, true);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetPrivateReportAsDefault")]
        public void SetPrivateReportAsDefault(int savedReportId)
        {
            Log.Info(string.Format("SetPrivateReportAsDefault called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Same BLL call as SetGlobalReportAsDefault with false, guarded by its own role so
            // private and global defaults can be granted separately.
            SavedReportBLL.SetReportAsDefault(savedReportId, userSid, false);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public List<DataCollectorSettings> GetDataCollectorZParams()
        {
            Log.Debug(string.Format("GetDataCollectorZParams called by {0}", UserName));
            return ConfigParamBLL.GetDataCollectorZParams();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public int GetDataCollectorUpdateMinutesBeforeTimeout()
        {
            Log.Debug(string.Format("GetDataCollectorUpdateMinutesBeforeTimeout called by {0}", UserName));
            // Fallback used when the stored value is missing or not an integer. For example, a
            // stored "45" returns 45, and a null or "abc" value makes TryParse fail, so 120 is
            // returned. A stored "0" or negative number parses and is returned as is.
            int defaultTimeoutMinutes = 120;
            int retVal;
            // Reads the same key that SetDataCollectorUpdateMinutesBeforeTimeout writes, and
            // passes the same false flag, so the two round-trip.
            if (int.TryParse(GetConfigParam("UmpCommandMinutesBeforeTimeout", false), out retVal))
            {
                return retVal;
            }
            return defaultTimeoutMinutes;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public bool HaveDisasterRecoveryData()
        {
            Log.Debug(string.Format("HaveDisasterRecoveryData called by {0}", UserName));
            return ConfigParamBLL.HaveDisasterRecoveryData();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public int GetDataCollectorMaxChunkSize()
        {
            Log.Debug(string.Format("GetDataCollectorMaxChunkSize called by {0}", UserName));
            // Default chunk size in hours, returned when BackupCollectionChunkSizeHours is absent
            // or does not parse.
            const int DEFAULT_CHUNK_HOURS = 24;
            int retVal;
            // Same parse-or-default pattern as the timeout getter: "12" yields 12, while "" or
            // "12h" yields 24.
            return int.TryParse(GetConfigParam("BackupCollectionChunkSizeHours", false), out retVal) ? retVal : DEFAULT_CHUNK_HOURS;
        }




        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public SlaSettings GetSlaZParams()
        {
            Log.Debug(string.Format("GetSlaZParams called by {0}", UserName));
            // Built from constants on every call (1 day, 90 minutes), not read from configuration.
            return new SlaSettings
            {
                MaxDaysFirstCollection = 1,
                MinutesBetweenCalculations = 90
            };
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public string GetAppServerLogPath()
        {
            Log.Debug(string.Format("GetAppServerLogPath called by {0}", UserName));
            // The logger config is looked for next to the executing assembly, so moving the file
            // away from the service binaries changes what is read; the directory is also passed as
            // the second argument.
            string appServerDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            return LogConfigHelper.ReadLogPathFromFile(Path.Combine(appServerDirectory, "AppServerLogger.config"), appServerDirectory);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public string GetAppServerLogLevel()
        {
            Log.Debug(string.Format("GetAppServerLogLevel called by {0}", UserName));
            string appServerDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Reads the level from the same AppServerLogger.config that SetAppServerLogLevel
            // rewrites.
            return LogConfigHelper.ReadLogLevelFromFile(Path.Combine(appServerDirectory, "AppServerLogger.config"), appServerDirectory);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public void SetDataCollectorZParams(List<DataCollectorSettings> settings)
        {
            Log.Debug(string.Format("SetDataCollectorZParams called by {0}", UserName));
            // The whole settings list is handed to the BLL in one call.
            ConfigParamBLL.SetDataCollectorZParams(settings);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public void SetDataCollectorUpdateMinutesBeforeTimeout(int updateMinutesBeforeTimeout)
        {
            Log.Debug(string.Format("SetDataCollectorUpdateMinutesBeforeTimeout called by {0}", UserName));
            // Stored as the integer's string form under the key
            // GetDataCollectorUpdateMinutesBeforeTimeout parses, so any int written here reads
            // back unchanged.
            UpdateConfigParam("UmpCommandMinutesBeforeTimeout", updateMinutesBeforeTimeout.ToString(), false);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public void SetDataCollectorMaxChunkSizeHours(int maxChunkValueInt)
        {
            Log.Debug(string.Format("SetDataCollectorMaxChunkSizeHours called by {0}", UserName));
            // Writes the key read by GetDataCollectorMaxChunkSize; the value is not range-checked
            // here, so 0 or a negative number is stored as given.
            UpdateConfigParam("BackupCollectionChunkSizeHours", maxChunkValueInt.ToString(), false);
        }


        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public void SetSlaZParams(SlaSettings settings)
        {
            Log.Debug(string.Format("SetSlaZParams called by {0}", UserName));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public string SetAppServerLogPath(string newLogPath)
        {
            Log.Debug(string.Format("SetAppServerLogPath called by {0}", UserName));
            // Changing the path goes through ConfigParamBLL and returns its string, while changing
            // the level below rewrites the logger file directly in this class.
            return ConfigParamBLL.SetAppServerLogPath(newLogPath);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateConfigParam")]
        public string SetAppServerLogLevel(string newLogLevel)
        {
            Log.Debug(string.Format("SetAppServerLogLevel called by {0}", UserName));
            // Failures are reported through the return value and not thrown: an empty string means
            // the rewrite succeeded, and any other string is an error message for the caller.
            try
            {
                string appServerDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                LogConfigHelper.RewriteLogLevel(Path.Combine(appServerDirectory, "AppServerLogger.config"), newLogLevel);
                return string.Empty;
            }
            catch (Exception ex)
            {
                // The full exception, with its stack trace, goes only to the server log; the
                // caller gets just ex.Message in the returned text.
                Log.Error("SetAppServerLogLevel failed: " + ex.ToString());
                return string.Format("SetAppServerLogLevel failed due to {0}, check app server log for details.", ex.Message);
            }
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public AdminCustomSqlSettings GetAdminCustomSqlSettings()
        {
            Log.Debug(string.Format("GetAdminCustomSqlSettings called by {0}", UserName));
            // Read-only; guarded by the same GetConfigParam role as the other configuration
            // getters.
            return ConfigParamBLL.GetAdminCustomSqlSettings();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetPruningSettings")]
        public PruneSettings GetPruningSettings()
        {
            Log.Debug(string.Format("GetPruningSettings called by {0}", UserName));
            return ConfigParamBLL.GetPruningSettings();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetPruningSettings")]
        public void SetPruningSettings(PruneSettings rps)
        {
            // UserName is read once and used for both the log line and the BLL call, so the two
            // always carry the same name.
            string userName = UserName;
            Log.Debug(string.Format("SetPruningSettings called by {0}", userName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Unlike most setters here, both the SID and the plain user name are forwarded.
            ConfigParamBLL.SetPruningSettings(rps, userSid, userName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveReport")]
        public void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName)
        {
            Log.Debug(string.Format("AddSavedReportCacheEntry called by {0}", UserName));
            // Guarded by the SaveReport role; records a cache file name against a saved report,
            // which GetCachedReportInstances can later list.
            SavedReportBLL.AddSavedReportCacheEntry(savedreport_id, cacheFileName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSavedReportsByTypeGUID")]
        public List<SharedReportRaw> GetSharedReports()
        {
            Log.Info(string.Format("GetSharedReports called by {0}", UserName));
            // Gated by the GetSavedReportsByTypeGUID role, and no caller identity is passed, so
            // the result does not depend on the caller.
            return SharedReportBLL.GetSharedReports();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCustomReportTypesList")]
        public List<CustomReportTypeRaw> GetCustomReportTypesList()
        {
            Log.Info(string.Format("GetCustomReportTypesList called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Filtered by the caller's effective SID and security context, like the saved report
            // lookups.
            return CustomReportTypeBLL.GetCustomReportTypesList(userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCustomReportTypeById")]
        public CustomReportType GetCustomReportTypeById(int customreporttype_id)
        {
            Log.Info(string.Format("GetCustomReportTypeById called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Same identity arguments as the list call, for a single custom report type.
            return CustomReportTypeBLL.GetCustomReportTypeById(customreporttype_id, userSid, GetSecurityContext());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteCustomReportTypes")]
        public EDBResult DeleteCustomReportTypes(params int[] customreporttype_ids)
        {
            Log.Debug(string.Format("DeleteCustomReportTypes called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // As with DeleteSavedReports, the params ids come last and an empty call forwards an
            // empty array.
            return CustomReportTypeBLL.DeleteCustomReportTypes(userSid, GetSecurityContext(), customreporttype_ids);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveCustomReportType")]
        public KeyValuePair<int, EDBResult> SaveCustomReportType(CustomReportType newReport, bool overwrite)
        {
            Log.Info(string.Format("SaveCustomReportType called by {0}", UserName));
            string userSid = CallerIdentity.GetEffectiveUserSid();
            // Unlike SaveReport, this also passes the caller's user name next to the SID.
            var result = CustomReportTypeBLL.SaveCustomReportType(
                newReport, userSid,
                UserName,
                GetSecurityContext(),
                overwrite);
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveCustomReportType")]
        public int ReAssignSaveReportsOwner(int[] savedReportIds, int webUserId, int? accessSettings)
        {
            Log.Info(string.Format("ReAssignSaveReportsOwner called by {0}", UserName));
            // Guarded by the SaveCustomReportType role, not a saved report role; a null
            // accessSettings is forwarded unchanged, and the BLL's integer result is returned.
            return SavedReportBLL.ReAssignSaveReportsOwner(savedReportIds, webUserId, accessSettings);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveCustomReportType")]
        public UserEntity[] GetUserList()
        {
            Log.Info(string.Format("GetWebUsers called by {0}", UserName));
            // The BLL list is copied into an array for the return type.
            return GroupBLL.GetUserList().ToArray();
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetReportDataStream")]
        public string PopulateDynamicColumns(string sharedMetadataXml, string viewState, string groupBy, ColumnInfo[] columnList, Dictionary<string, QueryCriteriaItem> reportCriteria)
        {
            // Writes no log line and passes no caller identity; the final argument is always false
            // for calls made through this service.
            return ReportUtil.PopulateDynamicColumns(sharedMetadataXml, viewState, groupBy, columnList, reportCriteria, false);
        }

        #region Mailing
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailDashboard")]
        public Guid MailDashboard(string viewName, string messageBody, string fileTypes, bool includeReportURL, params string[] addresses)
        {
            // Every mailing method below follows one pattern: gather identity and context here,
            // queue the work, return a tracking Guid.
            Log.Debug(string.Format("MailDashboard called by {0}", UserName));

            // A new Guid per call, handed to ExecMethod and returned, so the caller's value and
            // the background job share one id.
            var processId = Guid.NewGuid();

            // The UI metadata XML is read on the request thread and passed to the job as a ready
            // string.
            var uiMetadataXml = this.GetUIXMLMetadata();

            // One security context object is used for the report security context, for the unzoned
            // visibility check, and is also passed to the job.
            var winIdentity = GetSecurityContext();

            var secContext = this.GetReportSecurityContext(winIdentity);

            // unzoned clients visibility
            bool unzonedVisibility = AreUnzonedClientsVisible(winIdentity);

            // The final argument fixes the action type to EReportDataActionType.SaveReport for
            // every dashboard mail sent this way.
            AsyncCallbackProcessor.Instance.ExecMethod(new MailDashboardAsyncDelegate(MailingBLL.MailDashboard),
                processId,
                viewName,
                uiMetadataXml,
                fileTypes,
                includeReportURL,
                addresses,
                messageBody,
                secContext,
                unzonedVisibility,
                winIdentity,
                EReportDataActionType.SaveReport);

            // Returns as soon as the job is queued; mailing is still running or not yet started.
            return processId;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailDashboardInfo")]
        public Guid MailDashboardInfo(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, params string[] addresses)
        {
            // Same flow as MailDashboard, but the dashboard arrives as a DashboardInfo, so no UI
            // metadata is read and no message body is sent.
            Log.Debug(string.Format("MailDashboardInfo called by {0}", UserName));

            var processId = Guid.NewGuid();

            var winIdentity = GetSecurityContext();

            var secContext = this.GetReportSecurityContext(winIdentity);

            // unzoned clients visibility
            bool unzonedVisibility = AreUnzonedClientsVisible(winIdentity);

            // Identity and visibility are computed before queuing, so the job uses the values
            // captured for this request.
            AsyncCallbackProcessor.Instance.ExecMethod(new MailDashboardInfoAsyncDelegate(MailingBLL.MailDashboardInfo),
                processId,
                dashboardInfo,
                fileTypes,
                includeReportURL,
                addresses,
                secContext,
                unzonedVisibility,
                winIdentity);

            // As with MailDashboard, the Guid is returned before the mail is sent.
            return processId;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailDashboardInfoDetailed")]
        public Guid MailDashboardInfoDetailed(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, params string[] addresses)
        {
            // Like MailDashboardInfo, but with a subject and message body, and it also carries the
            // WCF service security context into the job.
            Log.Debug(string.Format("MailDashboardInfoDetailed called by {0}", UserName));

            var processId = Guid.NewGuid();

            var winIdentity = GetSecurityContext();

            var secContext = this.GetReportSecurityContext(winIdentity);

            // unzoned clients visibility
            bool unzonedVisibility = AreUnzonedClientsVisible(winIdentity);

            // ServiceSecurityContext.Current belongs to the current WCF operation, so it is read
            // here on the request thread and captured by the lambda below.
            var serviceContext = ServiceSecurityContext.Current;

            // dashboardInfo is read here, so a null value throws before any job is queued; the
            // message is built once and captured by the lambda.
            EmailMessage Message = new EmailMessage(dashboardInfo.Title, subject, messageBody, fileTypes, includeReportURL, addresses);

            // The lambda ignores its subject, body, file type, URL flag and address parameters and
            // uses the captured Message instead; those values are still passed to ExecMethod to
            // fill the delegate's parameter list.
            MailDashboardInfoDetailedAsyncDelegate invokeDelegate = (dboardInfo, subj, msgBody, ftypes, reportUrl, addrs, reportSecContext, unzonedClientsVis, ident) =>
            {
                MailingBLL.MailDashboardInfoDetailed(dboardInfo, Message, reportSecContext, unzonedClientsVis, ident, serviceContext);
            };

            // The remaining parameters the lambda does use (dashboard info, report security
            // context, unzoned visibility, identity) come from this argument list.
            AsyncCallbackProcessor.Instance.ExecMethod(invokeDelegate,
                processId,
                dashboardInfo,
                subject,
                messageBody,
                fileTypes,
                includeReportURL,
                addresses,
                secContext,
                unzonedVisibility,
                winIdentity);

            return processId;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetDashboardEmailingSchedule")]
        public DashboardEmailingSchedule GetDashboardEmailingSchedule(string viewName)
        {
            Log.Debug(string.Format("GetDashboardEmailingSchedule called by {0}", UserName));

            // Runs synchronously, unlike the mail sends above, and takes the view name as the
            // lookup key.
            return MailingBLL.GetDashboardEmailingSchedule(viewName);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetDashboardEmailingSchedule")]
        public void SetDashboardEmailingSchedule(DashboardEmailingSchedule dashboardEmailingSchedule)
        {
            Log.Debug(string.Format("SetDashboardEmailingSchedule called by {0}", UserName));
            
            // Synchronous write of the schedule object passed in, guarded by a role separate from
            // the getter's.
            MailingBLL.SetDashboardEmailingSchedule(dashboardEmailingSchedule);
        }
        #endregion 

    }

}
