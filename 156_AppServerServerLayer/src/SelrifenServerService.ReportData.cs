/*
 * Exposes report, alert, dashboard, image and saved-report operations of the server service as
 * thin entry points that log the caller and hand the work to business-layer classes. Most methods
 * carry a declarative PrincipalPermission demand, so an unauthenticated caller, or one outside the
 * named role, gets a SecurityException before the method body runs. Methods without that attribute
 * have no role check in this file. Report-data methods share one sequence: build the caller's
 * security context, derive the report security context from it, decide whether unzoned clients are
 * visible, then pass all three to the business layer. Per-user operations pass the effective user
 * SID from CallerIdentity, and two lookups are kept in _cacheHelper for 30 minutes.
 */
using AppServer.BaseLayer;
using AppServer.DataContracts;
using BLL;
using BLL.Dashboard;
using BLL.Dashboard.ScheduleDashboard;
using BLL.Dashboard.ScheduleDashboard.ManageSetup;
using BLL.ProductMetrics;
using BLL.Reports;
using Common;
using Common.Enums;
using Common.Security;
using Entities;
using Entities.Dashboards;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.ServiceModel;

namespace AppServer.ServerLayer
{
    public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData
    {
        /// <summary>
        /// Deletes an alert configuration, passing the caller's effective SID along with the id.
        /// The role demand is evaluated before the debug log line runs, so rejected calls are not
        /// logged here.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "DeleteAlertConfigById")]
        public int DeleteAlertConfigById(int alertconfig_id)
        {
            Common.Log.Debug(string.Format("DeleteAlertConfigById called by {0}", UserName));
            string sid = CallerIdentity.GetEffectiveUserSid();
            return AlertConfigBLL.DeleteAlertConfigById(alertconfig_id, sid);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetFiredAlerts")]
        public List<Alert> GetFiredAlerts()
        {
            Common.Log.Debug(string.Format("GetFiredAlerts called by {0}", UserName));
            // Fired alerts are requested for the caller's effective SID, which is resolved on each
            // call rather than taken from an argument.
            return AlertsBLL.GetFiredAlerts(CallerIdentity.GetEffectiveUserSid());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetFiredAlertsByConfigId")]
        public List<Alert> GetFiredAlertsByConfigId(int alertconfig_id)
        {
            Common.Log.Debug(string.Format("GetFiredAlerts called by {0}", UserName));
            // The configuration id is passed together with the caller's SID, so both reach
            // AlertsBLL on every call.
            string sid = CallerIdentity.GetEffectiveUserSid();
            return AlertsBLL.GetFiredAlertsByConfigId(alertconfig_id, sid);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "AddAlert")]
        public Alert AddAlert(Alert alert)
        {
            Common.Log.Debug(string.Format("AddAlert called by {0}", UserName));
            // The caller's SID goes with the new alert, and the result is the Alert returned by
            // AlertsBLL.AddAlert rather than the argument object.
            string sid = CallerIdentity.GetEffectiveUserSid();
            return AlertsBLL.AddAlert(alert, sid);
        }

        /// <summary>
        /// Guarded by the SaveReport role rather than a role named after this method; the custom
        /// view string is forwarded unchanged.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "SaveReport")]
        public void SetCustomViewForReporting(string customView)
        {
            Common.Log.Debug(string.Format("SetCustomViewForReporting called by {0}", UserName));
            ReportBLL.SetCustomerViewForReporting(customView);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetRequestsByServerIdAndCommandType")]
        public List<Request> GetRequestsByServerIdAndCommandType(int serverId, string commandType)
        {
            // serverId is formatted explicitly and commandType is logged as given; a null
            // commandType prints as an empty string in the log.
            Common.Log.Debug(string.Format("GetRequestsByServerIdAndCommandType({0}, {1}) called by {2}", serverId.ToString(), commandType, UserName));
            return RequestBLL.GetRequestsByServerIdAndCommandType(serverId, commandType);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetRequestById")]
        public Request GetRequestById(int requestId)
        {
            Common.Log.Debug(string.Format("GetRequestById called by {0}", UserName));
            return RequestBLL.GetRequestById(requestId);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetFieldsWithDisplayNames")]
        public Dictionary<string, string> GetFieldsWithDisplayNames(string typename)
        {
            Common.Log.Debug(string.Format("GetFieldsWithDisplayNames called by {0}", UserName));
            // typename is forwarded unchanged to FieldInformationBLL, which builds the returned
            // string-to-string dictionary.
            return FieldInformationBLL.GetFieldsWithDisplayNames(typename);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetUserErrorCategories")]
        public Dictionary<int, string> GetUserErrorCategories()
        {
            Common.Log.Debug(string.Format("GetUserErrorCategories called by {0}", UserName));
            return ConfigParamBLL.GetUserErrorCategories();
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetUserErrorMappings")]
        public Dictionary<int, List<KeyValuePair<int, string>>> GetUserErrorMappings()
        {
            Common.Log.Debug(string.Format("GetUserErrorMappings called by {0}", UserName));
            // Each entry maps a category id to a list of int/string pairs exactly as
            // ConfigParamBLL returns them; nothing is reshaped here.
            return ConfigParamBLL.GetUserErrorMappings();
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "DeleteUserErrorMapping")]
        public void DeleteUserErrorMapping(int categoryId, int productId, string errorCode)
        {
            // The user name is read into a local only for logging; the identity handed to
            // ConfigParamBLL is the effective SID, not this name.
            string user = UserName;
            Common.Log.Debug(string.Format("DeleteUserErrorMapping called by {0}", user));
            ConfigParamBLL.DeleteUserErrorMapping(categoryId, productId, errorCode, CallerIdentity.GetEffectiveUserSid());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "UpdateUserErrorMapping")]
        public void UpdateUserErrorMapping(int categoryId, int newProductId, int? oldProductId, string newErrorCode, string oldErrorCode)
        {
            string user = UserName;
            Common.Log.Debug(string.Format("UpdateUserErrorMapping called by {0}", user));
            // oldProductId is nullable and is forwarded as-is, so a null reaches ConfigParamBLL
            // unchanged alongside both error codes and the caller's SID.
            ConfigParamBLL.UpdateUserErrorMapping(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode, CallerIdentity.GetEffectiveUserSid());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "UpdateUserErrorCategory")]
        public void UpdateUserErrorCategory(int categoryId, string categoryName)
        {
            string user = UserName;
            Common.Log.Debug(string.Format("UpdateUserErrorCategory called by {0}", user));
            // The category name is forwarded unchanged together with the caller's effective SID.
            ConfigParamBLL.UpdateUserErrorCategory(categoryId, categoryName, CallerIdentity.GetEffectiveUserSid());
        }


        /// <summary>
        /// All three image methods, including SetImage which writes, demand the GetConfigParam
        /// role. Any caller allowed to read configuration can therefore also replace images.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public Dictionary<string,string> GetAllActiveImages()
        {
            Common.Log.Debug(string.Format("GetImage called by {0}", UserName));
            return ImageBLL.GetAllActiveImages();
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public string GetImage(string name, bool factoryDefault)
        {
            Common.Log.Debug(string.Format("GetImage called by {0}", UserName));
            // factoryDefault is forwarded to ImageBLL.GetImage, and the result comes back as a
            // string.
            return ImageBLL.GetImage(name, factoryDefault);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetConfigParam")]
        public void SetImage(string name, string base64File)
        {
            Common.Log.Debug(string.Format("SetImage called by {0}", UserName));
            // The base64File string is forwarded unchanged to ImageBLL.SetImage; no validation
            // happens at this layer.
            ImageBLL.SetImage(name, base64File);
        }

        /// <summary>
        /// Emails the license and usage rollup to the configured feedback recipient and reports the
        /// outcome as an ERunMetricsResult; there is no role demand. requestId is used only to
        /// record a failure message against the product-metrics request.
        /// </summary>
        public ERunMetricsResult EmailLicenseAndUsageRollupNoAddress(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription)
        {
            bool isTelemetryEnabled = false;
            // bool.TryParse reports whether the setting parsed, and isTelemetryEnabled holds the
            // parsed value. For example, "True" parses to true and the method continues, while
            // "false" parses and returns TelemetryDisabled. An empty, null or non-boolean value
            // such as "yes" fails to parse and returns NotRun.
            bool telemetry = bool.TryParse(ConfigParamBLL.GetConfigParam("PMTelemetryEnabled", false), out isTelemetryEnabled);
            if (telemetry == true)
            {
                if (isTelemetryEnabled == false)
                {
                    return ERunMetricsResult.TelemetryDisabled;
                }
            }
            else 
            {
                return ERunMetricsResult.NotRun;
            }
            // Only the recipient lookup and the send are inside the try. An exception while
            // reading PMTelemetryEnabled above propagates to the caller instead of becoming
            // NotRun.
            try
            {
                string feedbackRecEmail = ConfigParamBLL.GetConfigParam("FeedbackRecipientEmail", false);
                // Empty subject and message body strings are passed, so ReportBLL decides what
                // they contain.
                EmailLicenseAndUsageRollup(filetypes, feedbackRecEmail, includeCriteria, includeReportDescription, string.Empty, string.Empty);
            }
            catch (Exception ex)
            {
                // The message carries only ex.Message, not the stack trace. It is written both to
                // the error log and to the product-metrics message log under requestId before
                // NotRun is returned.
                string errorMsg = @"Exception when running EmailLicenseAndUsageRollupNoAddress with error:" + ex.Message + Environment.NewLine;
                Common.Log.Error(errorMsg);
                LogProductMetricsMessageBLL.LogProductMetricsMessage(requestId, errorMsg);
                return ERunMetricsResult.NotRun;
            }
            // Success is returned only when EmailLicenseAndUsageRollup completes without throwing.
            return ERunMetricsResult.Success;
        }

        public void EmailLicenseAndUsageRollup(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody)
        {
            // auth must be obtained first, because the report security context and the export
            // metadata are both derived from it.
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            // ServiceSecurityContext.Current is read here on the request thread and passed along
            // explicitly; it is null when the request carries no security context.
            var context = ServiceSecurityContext.Current;
            var additionalInfoExportReport = ReportBLL.GetAdditionalInfoExportReport(auth, reportSecurityCtx);
            // No role demand guards this method in this file, and the addresses string goes to
            // ReportBLL unchanged.
            ReportBLL.EmailLicenseAndUsageRollup(filetypes, addresses, includeCriteria, includeReportDescription, reportSecurityCtx, auth, context, subject, messageBody, additionalInfoExportReport);
        }

        /// <summary>
        /// Builds the same security inputs as EmailLicenseAndUsageRollup, in the same order, but
        /// returns the export as a Stream instead of emailing it.
        /// </summary>
        public Stream ExportLicenseAndUsageRollup(string filetypes)
        {
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            var context = ServiceSecurityContext.Current;
            var additionalInfoExportReport = ReportBLL.GetAdditionalInfoExportReport(auth, reportSecurityCtx);

            return ReportBLL.ExportLicenseAndUsageRollup(filetypes, reportSecurityCtx, auth, context, additionalInfoExportReport);
        }
        #region REPORT METHODS

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportListByReportTypeId")]
        public List<Report> GetReportListByReportTypeId(int reportTypeId)
        {
            Common.Log.Debug(string.Format("GetReportListByReportTypeId called by {0}", UserName));
            // reportTypeId is forwarded as-is, and no security context is passed with it.
            return ReportBLL.GetReportListByReportTypeId(reportTypeId);
        }

        public DashboardDTO GetDashboardCustomizationDTO(string sid, string role, int id)
        {
            Log.Debug(string.Format("GetDashboardDTO called by {0}", UserName));
            // The report-type list comes through the 30-minute cache in
            // GetDashboardCustomizationsReportTypesWithSavedReportsRelated, so it can reflect
            // saved reports as they stood when that cache entry was filled. sid and role come from
            // the arguments, not from CallerIdentity.
            List<ReportTypeDTO> reports = GetDashboardCustomizationsReportTypesWithSavedReportsRelated(sid, role, id);            
            return DashboardCustomizationBLL.GetDashboardCustomizationDTO(sid, id, reports);
            
        }

        public List<DashboardCustomizationDefault> GetDashboardCustomizationDefault()
        {
            // Has no logging and no role demand; returns the default customization list straight
            // from the business layer.
            return DashboardCustomizationBLL.GetDashboardCustomizationDefault();
        }

        public ResponseDefault RemoveDashboardCustomization(int id)
        {
            Log.Debug(string.Format("RemoveDashboardCustomization called by {0}", UserName));
            // The id is forwarded without a role demand; the ResponseDefault from the business
            // layer is returned unchanged.
            return DashboardCustomizationBLL.RemoveDashboardCustomization(id);
        }
        public List<DashboardCustomization> GetDashboardCustomizationList(string sid, string rolename)
        {
            Log.Debug(string.Format("GetDashboardCustomizationList called by {0}", UserName));
            // sid and rolename come from the arguments rather than from the caller's identity.
            return DashboardCustomizationBLL.GetAllDashboardsCustomization(sid, rolename);
        }


        public DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinition(string sid,string rolename)
        {           
            // Returns the business-layer response directly, without logging.
            return DashboardCustomizationBLL.GetAllDashboardsCustomizationWithDefaultDefinition(sid, rolename);
        }

        public SetDashboardCustomizationResponse SetDashboardCustomization(DashboardDTO dashboardDTO)
        {
            Log.Debug(String.Format("SetDashboardCustomization called by {0}", UserName));
            // dashboardDTO and its Dashboard must be non-null, because Sid, Rolename and
            // DashboardSettingsId are read before the business layer is called; a null throws
            // NullReferenceException here.
            List<ReportTypeDTO> reports = GetDashboardCustomizationsReportTypesWithSavedReportsRelated(dashboardDTO.Sid, dashboardDTO.Rolename, dashboardDTO.Dashboard.DashboardSettingsId);
            var response =DashboardCustomizationBLL.SetDashboardCustomization(dashboardDTO, reports);
            return response;
        }

        public List<ReportTypeDTO> GetDashboardCustomizationsReportTypesWithSavedReportsRelated(string sid,string rolename,int idDashboard)
        {
            // A null sid or rolename becomes empty, so null and "" share one cache entry. Example:
            // sid "abc", rolename null and idDashboard 7 give the key
            // DashboardCustomReportTypes_SavedReports_abc__7.
            string cacheKey = $"DashboardCustomReportTypes_SavedReports_{(sid ?? string.Empty)}_{(rolename ?? string.Empty)}_{idDashboard}";

            var reportTypesList = _cacheHelper.GetFromCache<List<ReportTypeDTO>>(cacheKey);          
            // A null from the cache counts as a miss. The list is then loaded from ReportBLL and
            // stored with an absolute expiry 1800 seconds (30 minutes) from now, so later calls
            // with the same key reuse it until then.
            if (reportTypesList == null)
            {
                 reportTypesList = ReportBLL.GetDashboardCustomizationsReportTypesWithSavedReportsRelated(sid,rolename,idDashboard);
                _cacheHelper.AddToCache(cacheKey, reportTypesList, DateTimeOffset.Now.AddSeconds(1800));
            }
            return reportTypesList;
        }

        public bool IsReportTabularType(Guid reportGuid)
        {
            return ReportBLL.IsReportTabularType(reportGuid);
        }



        #region REPORT GET METHODS
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportListByDashboardName")]
        public List<Report> GetReportListByDashboardName(string name)
        {
            Common.Log.Debug(string.Format("GetReportListByDashboardName called by {0}", UserName));
            // Unlike the neighbouring report lookups, this one passes the caller's security
            // context to ReportBLL along with the dashboard name.
            return ReportBLL.GetReportListByDashboardName(name, GetSecurityContext());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportDerivedTypes")]
        public List<Report> GetReportDerivedTypes()
        {
            Common.Log.Debug(string.Format("GetReportDerivedTypes called by {0}", UserName));
            return ReportBLL.GetReportDerivedTypes();
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportByGUID")]
        public Report GetReportByGUID(Guid reportGUID)
        {
            Common.Log.Debug(string.Format("GetReportByGUID called by {0}", UserName));
            // The GUID is forwarded as-is, without the caller's security context.
            return ReportBLL.GetReportByGUID(reportGUID);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportById")]
        public Report GetReportById(int reportId)
        {
            Common.Log.Debug(string.Format("GetReportById called by {0}", UserName));
            // The id is forwarded as-is, without the caller's security context.
            return ReportBLL.GetReportById(reportId);
        }
        #endregion

        #region REPORTBASETYPE METHODS
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllReportBaseTypes")]
        public List<ReportBaseType> GetAllReportBaseTypes()
        {
            Common.Log.Debug(string.Format("GetAllReportBaseTypes called by {0}", UserName));
            return ReportBaseTypeBLL.GetAllReportBaseTypes();
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportBaseTypeById")]
        public ReportBaseType GetReportBaseTypeById(int reportTypeId)
        {
            Common.Log.Debug(string.Format("GetReportBaseTypeById called by {0}", UserName));
            // The id is forwarded to ReportBaseTypeBLL without caching or a security context.
            return ReportBaseTypeBLL.GetReportBaseTypeById(reportTypeId);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportBaseTypeByGUID")]
        public ReportBaseType GetReportBaseTypeByGUID(Guid reportGUID)
        {
            Common.Log.Debug(string.Format("GetReportBaseTypeByGUID called by {0}", UserName));
            return ReportBaseTypeBLL.GetReportBaseTypeByGUID(reportGUID);
        }
        #endregion

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetErrorSets")]
        public Dictionary<int, string> GetErrorSets()
        {
            Common.Log.Debug(string.Format("GetErrorSets called by {0}", UserName));
            // One fixed key is shared by every caller, so all users see the same cached error sets
            // for up to 30 minutes.
            string cacheName = "ERRORSETS";

            var errorsets = _cacheHelper.GetFromCache<Dictionary<int, string>>(cacheName);
            // On a miss the sets are loaded and cached for 1800 seconds; a hit is logged at info
            // level instead.
            if (errorsets == null)
            {
                errorsets = ReportAuxiliaryBLL.GetErrorSets();
                _cacheHelper.AddToCache(cacheName, errorsets, DateTimeOffset.Now.AddSeconds(1800));
            }
            else
                Common.Log.Info("GetErrorSets > using cache");

            return errorsets;
        }

       

        /// <summary>
        /// Builds a timestamp string for the saved report's own time zone. The zone name and the
        /// zone id are both derived from savedRep.criteria and then combined by
        /// TimeZoneBLL.CurrentTimeStamp.
        /// </summary>
        private string CurrentTimeStampForSavedReport(SavedReport savedRep, bool includeLocalTimeZone)
        {
            var timeZoneName = TimeZoneBLL.TimeZoneName(savedRep.criteria, false);
            var timeZoneId = TimeZoneBLL.GetTimeZoneID(savedRep.criteria);
            return TimeZoneBLL.CurrentTimeStamp(timeZoneName, timeZoneId);
        }

        #region GET REPORTDATA
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public ReportData GetReportData(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria)
        {
            Log.Info(string.Format("GetReportData called by {0}", UserName));
            // The three security inputs are built in this order because GetReportSecurityContext
            // and AreUnzonedClientsVisible both depend on auth. The same sequence repeats in the
            // report-data methods below.
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
            // null is passed as the second argument of ReportBLL.GetData, and the criteria
            // dictionary is forwarded as received.
            ReportData reportData = ReportBLL.GetData(reportGUID, null, criteria, showUnassigned, reportSecurityCtx, auth);
            return reportData;
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public Dictionary<string, QueryCriteriaItem> GetReportCriteriaDates(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria)
        {
            Log.Info(string.Format("GetReportCriteriaDates called by {0}", UserName));
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
            // Returns the criteria dictionary produced by ReportBLL.GetReportCriteriaDates, built
            // from the same security inputs as GetReportData.
            Dictionary<string, QueryCriteriaItem> reportDateCriteria =  ReportBLL.GetReportCriteriaDates(reportGUID, null, criteria, showUnassigned, reportSecurityCtx, auth);
            return reportDateCriteria;
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public DataSet TransformBarDataSet(DataSet unprocessedData, Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria)
        {
            Common.Log.Debug(string.Format("TransformBarDataSet called by {0}", UserName));
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
            // The caller supplies unprocessedData. The returned DataSet is whatever
            // ReportBLL.TransformBarDataSet produces from it, the report GUID, the criteria and
            // the security inputs.
            var transformedBarDataSet = ReportBLL.TransformBarDataSet(unprocessedData, reportGUID, criteria, showUnassigned, reportSecurityCtx, auth);
            return transformedBarDataSet;
        }


        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public ReportGroups GetReportGroups(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria)
        {
            Common.Log.Debug(string.Format("GetReportGroups called by {0}", UserName));
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
            // Groups are read through ReportBLL.GetCachedReportGroups, which receives the report
            // GUID, the criteria and all three security inputs.
            var reportGroups = ReportBLL.GetCachedReportGroups(reportGUID, criteria, showUnassigned, reportSecurityCtx, auth);
            return reportGroups;
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public List<int> GetReportAnnotations(Guid cacheGuid)
        {
            Common.Log.Debug(string.Format("GetReportAnnotations called by {0}", UserName));
            // Only cacheGuid is used and no security context is built, so this returns whatever
            // ReportBLL holds for that GUID.
            var reportAnnotations = ReportBLL.GetCachedReportAnnotations(cacheGuid);
            return reportAnnotations;
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public List<string> GetReportSlaImpacts(Guid cacheGuid)
        {
            Common.Log.Debug(string.Format("GetReportSlaImpacts called by {0}", UserName));
            // As with annotations, the lookup is keyed only by cacheGuid, with no security inputs.
            var reportSlaImpacts = ReportBLL.GetCachedReportSlaImpacts(cacheGuid);
            return reportSlaImpacts;
        }
        #endregion

        #region SF METHODS
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetSFDataStream")]
        public Dictionary<string, QueryCriteriaItem> ProcessCriteria(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria)
        {
            // Guarded by the GetSFDataStream role and not logged; returns the criteria as
            // processed by ReportBLL.ProcessCriteria with the standard security inputs.
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
            return ReportBLL.ProcessCriteria(reportGuid, criteria, showUnassigned, reportSecurityCtx, auth);
        }


        #endregion

        public string GetDashboardCustomizationReportData(SavedReport savedReport)
        {
            Log.Info(string.Format("GetDashboardCustomizationReportData called by {0}", UserName));
            // Has no role demand in this file. It builds the standard security inputs and returns
            // the saved report's data as the string produced by
            // DashboardCustomizationReportDataBLL.
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
            return DashboardCustomizationReportDataBLL.GetReportData(savedReport, showUnassigned, reportSecurityCtx, auth);

        }
        #region GET REPORTDATA HIGHCHART
        public bool IsGoogleChromeInstalledOnTheServer()
        {
            // Delegates the check to ManageGoogleChromeBLL, with no role demand or logging.
            return ManageGoogleChromeBLL.IsGoogleChromeInstalledOnTheServer();
        }
        public ResponseDefault ScheduleDashboard(DashboardScheduleRequestDTO request)
        {
            // request.sid is overwritten with the caller's effective SID before scheduling, so any
            // sid set by the client is replaced. request must be non-null for this assignment.
            string arpsUserSid = CallerIdentity.GetEffectiveUserSid();
            request.sid = arpsUserSid;
            var result =ScheduleDashboardBLL.ScheduleDashboard(request, arpsUserSid); 
            
            return result;
        }

        public DashboardScheduleRequestDTO GetScheduleInformation( int idDashboard, string sid)
        {
            // The lookup uses the caller's effective SID from CallerIdentity as the user key.
            return ScheduleDashboardBLL.GetScheduleInformation( idDashboard, CallerIdentity.GetEffectiveUserSid());
        }

        public void RemoveDashboardToSchedule(int idDashboard, string sid)
        {
            // Removal is keyed by the dashboard id and the caller's effective SID from
            // CallerIdentity.
            DashboardCustomizationScheduleBLL.RemoveDashboardToSchedule(idDashboard, CallerIdentity.GetEffectiveUserSid());
        }


        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetReportData")]
        public string GetHighChartsData(SavedReport savedReport)
        {
            Log.Info(string.Format("GetHighChartsData called by {0}", UserName));
            // Uses the standard security inputs; HighChartsBLL receives the saved report itself
            // and returns the chart data as a string.
            var auth = GetSecurityContext();
            var reportSecurityCtx = GetReportSecurityContext(auth);
            bool showUnassigned = AreUnzonedClientsVisible(auth);
                        
            Report currentReport = ReportBLL.GetReportById(savedReport.reportderivedtype_id);

            return BLL.HighChartsBLL.GetHighChartsData(savedReport, showUnassigned, reportSecurityCtx, auth);

        }
        #endregion

        #endregion REPORT METHODS

        #region FAVORITES METHODS
        /// <summary>
        /// All four favorites methods demand the GetAllSavedReports role and pass the caller's
        /// effective SID along with the saved report id.
        /// </summary>
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public void AddSavedReportToFavorites(int savedReportId)
        {
            Common.Log.Debug(string.Format("AddSavedReportToFavorites called by {0}", UserName));
            var sid = CallerIdentity.GetEffectiveUserSid();
            SavedReportBLL.AddSavedReportToFavorites(savedReportId, sid);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public void RemoveSavedReportFromFavorites(int savedReportId)
        {
            Common.Log.Debug(string.Format("RemoveSavedReportFromFavorites called by {0}", UserName));
            string sid = CallerIdentity.GetEffectiveUserSid();
            SavedReportBLL.RemoveSavedReportFromFavorites(savedReportId, sid);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public bool IsSavedReportFavorite(int savedReportId)
        {
            // No debug logging here; returns the business layer's answer for this caller's SID.
            var sid = CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.IsSavedReportFavorite(savedReportId, sid);
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<FavoriteSavedReportDto> GetAllFavoritesSavedReports()
        {
            Log.Debug(String.Format("GetAllFavoritesSavedReports called by {0}", UserName));
            var sid = CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.GetAllFavoritesSavedReports(sid);
        }
        #endregion

        #region SAVED REPORT METHODS
        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReportRaw> GetAllCustomTabularSavedReports()
        {
            Log.Debug(String.Format("GetAllCustomTabularSavedReports called by {0}", UserName));
            // The caller's SID, the IsAdmin() result and the security context are all passed,
            // giving SavedReportBLL the caller's identity, admin flag and access context together.
            var sid = CallerIdentity.GetEffectiveUserSid();
            CallerIdentity.GetEffectiveUserSid();
            return SavedReportBLL.GetAllCustomTabularSavedReports(sid, IsAdmin(), GetSecurityContext());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReport> GetAllV54SavedReports()
        {
            Log.Debug(String.Format("GetAllV54SavedReports called by {0}", UserName));
            // Same inputs as GetAllCustomTabularSavedReports, with the SID read inline.
            return SavedReportBLL.GetAllV54SavedReports(CallerIdentity.GetEffectiveUserSid(), IsAdmin(), GetSecurityContext());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public void UpdateV54SavedReports(List<SavedReport> savedReports)
        {
            // Writes are guarded by the same GetAllSavedReports role as the reads; the list is
            // forwarded with the caller's SID and security context.
            Log.Debug(String.Format("UpdateV54SavedReports called by {0}", UserName));
            string sid = CallerIdentity.GetEffectiveUserSid();
            SavedReportBLL.UpdateV54SavedReports(savedReports, sid, GetSecurityContext());
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public void UpdateSavedReports(List<SavedReportRaw> savedReportsRaw)
        {
            Log.Debug(String.Format("UpdateSavedReports called by {0}", UserName));
            string sid = CallerIdentity.GetEffectiveUserSid();
            // The raw saved-report list is forwarded unchanged with the caller's SID and security
            // context.
            SavedReportBLL.UpdateSavedReports(savedReportsRaw, sid, GetSecurityContext());

        }


        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReportRaw> GetAllSavedReports()
        {
            Log.Debug(String.Format("GetAllSavedReports called by {0}", UserName));
            string sid = CallerIdentity.GetEffectiveUserSid();
            // The caller's SID, admin flag and security context are passed together, as in the
            // other saved-report reads.
            return SavedReportBLL.GetAllSavedReports(sid, IsAdmin(), GetSecurityContext());            
        }

        [System.Security.Permissions.PrincipalPermission(System.Security.Permissions.SecurityAction.Demand, Authenticated = true, Role = "GetAllSavedReports")]
        public List<SavedReportRaw> GetAllPublicSavedReports()
        {
            Log.Debug(String.Format("GetAllPublicSavedReports called by {0}", UserName));
            // No caller identity or admin flag is passed, so the result does not vary by caller at
            // this layer.
            return SavedReportBLL.GetAllPublicSavedReports();
        }

        #endregion SAVED REPORT METHODS
    }
}
