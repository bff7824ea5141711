/*
 * Exposes service operations that mostly log the caller's name and hand the call to static
 * business-layer classes, covering ticketing, support tools, AWS and Azure metering schedules,
 * customer support tickets, tags, audit entries, machine-learning feedback and AI runs; several
 * also pass CallerIdentity.GetEffectiveUserSid() so the business layer can attribute the change to
 * a user. Role checks come from PrincipalPermission attributes, which are evaluated against the
 * thread's current principal, and when that principal is a CustomPrincipal its IsInRole asks
 * SecurityManager for a user built from a Windows token or a PrimarySid claim.
 * CustomServiceAuthorizationManager grants every call at WCF's own authorization step, so the
 * attributes decide access. ErrorHandlerBehaviorAttribute creates one error handler and adds it to
 * each channel dispatcher of the host.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;
using AppServer.BaseLayer;
using AppServer.DataContracts;
using BLL;
using BLL.MachineLearning;
using Common;
using Common.Enums;
using Common.Security;
using DAL;
using Entities;
using Entities.AwsMetering;
using Entities.MachineLearning;
using Entities.Reports;
using Entities.Tag;
using TicketingSystem = Entities.TicketingSystem;
using Selrifen.MachineLearning.Services;
using AppServer.ServerLayer.Interfaces;
#endregion

namespace AppServer.ServerLayer {
	public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData {

        #region Ticketing



        /// <summary>
        /// The demand runs before the body: the thread principal must be authenticated and its
        /// IsInRole("AddServers") must return true, otherwise a SecurityException is thrown and
        /// nothing is deleted.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public void DeleteTicketingInstances(List<int> ids) {
			Log.Debug(string.Format("DeleteTicketingInstances called by {0}", UserName));

			// The caller's effective SID goes with the ids so the business layer can record who
			// deleted the instances.
			TicketingIncidentBLL.DeleteTicketingInstances(ids, CallerIdentity.GetEffectiveUserSid());
		}

        /// <summary>
        /// Unlike the delete above, this read carries no role demand and returns the business
        /// layer's list unchanged.
        /// </summary>
        public List<TicketingIncidentCustomField> GetCustomIncidentFieldsForAlertConfig(AlertConfig alertConfig) {
			Log.Debug(string.Format("GetCustomIncidentFieldsForAlertConfig called by {0}", UserName));

			return TicketingIncidentBLL.GetCustomIncidentFieldsForAlertConfig(alertConfig);
		}

		/// <summary>
		/// Forwards directly, with no log line and no role demand.
		/// </summary>
		public void UmpSetCustomFieldAssignmentsByAlertConfig(List<TicketingIncidentCustomField> customFields, int alertconfigId) {
			TicketingIncidentBLL.UmpSetCustomFieldAssignmentsByAlertConfig(customFields, alertconfigId);
		}

        public List<TicketingTableFieldLabelName> GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance) {
			Log.Debug(string.Format("GetIncidentFieldsForInstance called by {0}", UserName));

			return TicketingIncidentBLL.GetIncidentFieldsForInstance(instance);
		}

        /// <summary>
        /// This and the three lookups after it each take one ticketing instance connection and
        /// return the business layer's list for it as is.
        /// </summary>
        public List<TicketingSystem.IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance) {
			Log.Debug(string.Format("GetImpacts called by {0}", UserName));

			return TicketingIncidentBLL.GetIncidentImpacts(instance);
		}

		public List<TicketingSystem.IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance) {
			Log.Debug(string.Format("GetUrgencies called by {0}", UserName));

			return TicketingIncidentBLL.GetIncidentUrgencies(instance);
		}
		public List<TicketingSystem.IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance) {
			Log.Debug(string.Format("GetUrgencies called by {0}", UserName));

			return TicketingIncidentBLL.GetIncidentStates(instance);
		}
		public List<TicketingSystem.IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance) {
			Log.Debug(string.Format("GetUrgencies called by {0}", UserName));

			return TicketingIncidentBLL.GetIncidentResolutionCodes(instance);
		}

		#endregion

		#region Selrifen Support

		/// <summary>
		/// The commandtype argument is only written to the log; the business layer gets the other
		/// values in its own order, with requestId placed before engineName.
		/// </summary>
		public int LaunchRenraVoForExe(string commandtype, string taskType, string serverName, string engineName, MemoryStream ms, int requestId, string error) {
			Log.Debug(string.Format("LaunchRenraVoForExe({0} {1}) called by {2}", commandtype, requestId, UserName));

			// Runs before the RenraVo task, so if this check throws, the synchronous run never
			// starts.
			CheckProductVersion(true);

			return RenraVoBLL.RunRenraVoSynchronous(taskType, serverName, requestId, engineName, ms, error);
		}

		/// <summary>
		/// No log line or role demand; the stream is returned exactly as the business layer built
		/// it.
		/// </summary>
		public Stream GetSelectedDebugFiles(List<string> debugFiles) {
			return RenraVoBLL.GetSelectedDebugFiles(debugFiles);
		}

		/// <summary>
		/// Name, encryption flag and host node id are passed straight through, and the setting's
		/// value comes back as a string.
		/// </summary>
		public string GetConfigParamForSupport(string name, bool isEncrypted, int hostnodeId) {
			return ConfigParamBLL.GetConfigParam(name, isEncrypted, hostnodeId);
		}

		#endregion

		#region AWS

		/// <summary>
		/// Disables the AWS Metering Schedule
		/// </summary>
		/// <returns>EDBResult</returns>
		public EDBResult DisableAwsMeterSchedule()
		{
			Log.Debug(string.Format("AddAwsMeteringStatus called by {0}", UserName));
			// The business layer's EDBResult is returned unchanged, so callers compare it with
			// EDBResult values themselves.
			return ScheduleGroupBLL.DisableAwsMeterSchedule();
		}

		
		/// <summary>
		/// Gets the latest AWS Metering Status
		/// </summary>
		/// <returns>AwsMeteringStatus</returns>
		public AwsMeteringStatus GetLastestAwsMeteringStatus()
		{
			Log.Debug(string.Format("AddAwsMeteringStatus called by {0}", UserName));
			return BLL.AwsMetering.AwsMeteringBLL.GetLastestAwsMeteringStatus();
		}

		/// <summary>
		/// Gets the License Usage
		/// </summary>
		/// <returns></returns>
		public int GetLicenseUsage()
		{
			Log.Debug(string.Format("GetLicenseUsage called by {0}", UserName));
			// Returns the business layer's count of licenses in use.
			return LicenseBLL.GetInUseLicenseCount();
		}

		/// <summary>
		/// Create a new Awsmetering Status
		/// </summary>
		/// <param name="startDatetime">Start Date time UTC</param>
		/// <param name="startDatetimeLocal">Start Date time Local</param>
		/// <param name="requestId">Optional Request Id</param>
		/// <param name="status">Int32 status</param>
		/// <param name="message">string message</param>
		/// <param name="consecutiveFailures">int conscutive failures</param>
		/// <param name="meteredKey">string metered key</param>
		/// <returns>EDBResult</returns>
		public EDBResult AddAwsMeteringStatus(DateTime startDatetime, DateTime startDatetimeLocal, int? requestId, int status, string message, int consecutiveFailures, string meteredKey)
		{
			Log.Debug(string.Format("AddAwsMeteringStatus called by {0}", UserName));
			// requestId is nullable and may be passed as null; every other argument goes through
			// in the order the parameters are declared.
			return BLL.AwsMetering.AwsMeteringBLL.AddAwsMeteringStatus(
				startDatetime,
				startDatetimeLocal,
				requestId, 
				status,
				message,								  
				consecutiveFailures, 
				meteredKey);
		}

		/// <summary>
		/// Schedule a new Aws Metering Import
		/// </summary>
		/// <returns>true if the request was scheduled</returns>
		public bool ScheduleAwsMeteringRequest()
		{
			Log.Debug(string.Format("ScheduleAwsMeteringRequest called by {0}", UserName));
			// Filled by the out parameter of the scheduling call below.
			int requestId;
			// Both conditions must hold: Success with requestId 0 returns false, and any
			// non-Success result returns false whatever the id.
			return BLL.AwsMetering.AwsMeteringBLL.ScheduleAwsMeteringRequest(out requestId) == EDBResult.Success && requestId > 0;
		}
		#endregion

        #region VM Vclient Mapping

		public int LaunchVmClientMapping(int requestId) {
			Log.Debug(string.Format("LaunchVmClientMapping({0}) called by {1}", requestId, UserName));

			// Same order as the RenraVo launch: the version check comes first, then the mapping
			// runs for the given request.
			CheckProductVersion(true);
			
			return BLL.VmClientMapping.VmClientMappingBLL.MapClientToVM(requestId);
		}


		#endregion

		#region Selrifen Azure Import

		/// <summary>
		/// Disables the Azure Meter Schedule
		/// </summary>
		/// <returns>EDBResult</returns>
		public EDBResult DisableAzureMeterSchedule() {
			Log.Debug(string.Format("DisableAzureMeterSchedule called by {0}", UserName));
			// Returns the schedule layer's EDBResult unchanged.
			return ScheduleGroupBLL.DisableAzureMeterSchedule();
		}

		#endregion

		#region Customer Support Tickets

		/// <summary>
		/// Every operation in this region demands the "AddServers" role, the same one the ticketing
		/// delete uses.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public int SaveSupportTicket(SupportTicket supportTicket) {
			Log.Debug(string.Format("SaveSupportTicket called by {0}", UserName));

			// Returns whatever int the business layer's Save yields.
			return BLL.CustomerSupportTickets.SupportTicketBLL.Save(supportTicket);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public void CreateCaseInSalesforce(int supportTicketId) {
			Log.Debug(string.Format("CreateCaseInSalesforce called by {0}", UserName));

			// Works only from the stored ticket id, so the ticket must already have been saved.
			BLL.CustomerSupportTickets.SupportTicketBLL.CreateCaseInSalesforce(supportTicketId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public SalesforceAccountUsersInfo GetAccountUsersInfo() {
			Log.Debug(string.Format("CreateCaseInSalesforce called by {0}", UserName));

			return BLL.CustomerSupportTickets.SupportTicketBLL.GetAccountUsersInfo();
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public void UploadSupportTicketAttachmentsToSalesforce(int supportTicketId) {
			Log.Debug(string.Format("UploadTicketAttachmentsToSalesforce called by {0}", UserName));

			// Also keyed by ticket id, so it needs a ticket saved earlier.
			BLL.CustomerSupportTickets.SupportTicketBLL.UploadSupportTicketAttachmentsToSalesforce(supportTicketId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public void CreateCaseInSalesforceFromEmail(int supportTicketId) {
			Log.Debug(string.Format("CreateCaseInSalesforceFromEmail called by {0}", UserName));

			BLL.CustomerSupportTickets.SupportTicketBLL.CreateCaseInSalesforceFromEmail(supportTicketId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddServers")]
		public SupportTicket GetSupportTicketById(int supportTicketId) {
			Log.Debug(string.Format("GetSupportTicketById called by {0}", UserName));

			return BLL.CustomerSupportTickets.SupportTicketBLL.GetSupportTicketById(supportTicketId);
		}
		#endregion



		#region Tag

		/// <summary>
		/// Every tag operation below demands the "RuleEditor" role.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public AdminTagReportEntity GetAdminTagReport() {
			Log.Debug(string.Format("GetAdminTagReport called by {0}", UserName));

			return BLL.Tag.AdminTagReportBLL.GetAdminTagReport();
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public DataContracts.Tag GetTagById(long id) {
			Log.Debug(string.Format("GetTagById called by {0}", UserName));

			return BLL.Tag.TagBLL.GetTagById(id);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public DataContracts.Tag GetTagByKey(string key) {
			Log.Debug(string.Format("GetTagByKey called by {0}",UserName));

			return BLL.Tag.TagBLL.GetTagByKey(key);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public void AddManualTag(DataContracts.Tag tag) {
			Log.Debug(string.Format("AddManualTag called by {0}",UserName));

			// The caller's SID is passed with the tag so the business layer can record who added
			// it; the delete and zoning update below do the same.
			BLL.Tag.TagBLL.Add(tag, CallerIdentity.GetEffectiveUserSid());
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public void DeleteTags(List<int> tagsToDelete) {
			Log.Debug(string.Format("DeleteTags called by {0}",UserName));

			BLL.Tag.TagBLL.DeleteTags(tagsToDelete, CallerIdentity.GetEffectiveUserSid());
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public void UpdateTagZoning(DataContracts.Tag tag) {
			Log.Debug(string.Format("UpdateTagZoning called by {0}",UserName));

			BLL.Tag.TagBLL.UpdateTagZoning(tag, CallerIdentity.GetEffectiveUserSid());
		}
		#endregion

		#region Audit Log
		
		/// <summary>
		/// Demands "RuleEditor", the same role as the tag operations.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "RuleEditor")]
		public void AddAuditLogEntry(EAuditLogActionType actionType, EAuditLogEntityType entityType, int? entityId, List<AuditLogChange> auditLogChanges) {
			Log.Debug(string.Format("AddAuditLogEntry called by {0}",UserName));

			// The caller's SID comes first; entityId may be null when the entry is not tied to a
			// single entity.
			BLL.AuditLogBLL.AddAuditLogEntry(CallerIdentity.GetEffectiveUserSid(),
				actionType, entityType,
				entityId, auditLogChanges);
		}

		#endregion

		#region Machine Learning

		/// <summary>
		/// Save Feedback from the user and send to
		/// UserFeedbackBLL
		/// </summary>
		/// <param name="feedbacks"></param>
		public void MLSaveUserFeedbacks(List<UserFeedbackEntity> feedbacks, String type)
		{
			// The SID is read on the service thread before the business call, then passed along as
			// a plain string.
			string userSid = CallerIdentity.GetEffectiveUserSid();
			 UserFeedbackBLL.SaveUserFeedbacks(feedbacks, type, userSid);
		}

		public void MLSaveUserFeedback(DateTime JobLocalDatetime, int TargetId, int LevelId,
			int BackupPolicyId, bool ConfidenceLevel, String type)
		{
			string userSid = CallerIdentity.GetEffectiveUserSid();
			UserFeedbackBLL.SaveUserFeedback(JobLocalDatetime,
				TargetId,  LevelId,
				 BackupPolicyId,  ConfidenceLevel,  type, userSid);
		}

		public void MLStorageSaveUserFeedback(DateTime Date, int ServerId, String StorageUnit, bool ConfidenceLevel)
		{
			// The feedback is recorded by updating the storage anomaly prediction for that date,
			// server and storage unit.
			string userSid = CallerIdentity.GetEffectiveUserSid();
			UserFeedbackBLL.UpdateStorageAnomalyPrediction(Date,
				ServerId,  StorageUnit,  ConfidenceLevel, userSid);
		}
		
		public void MLUpdateMissedBackupPrediction(long predictionId, DateTime feedbackDate)
		{
			// Read first so the MinValue case below can overwrite it.
			string userSid = CallerIdentity.GetEffectiveUserSid();
			
			// It was not really a feedback from the user, but from the system.
			// This is useful to reset the dismissed feedback when the prediction was not actually missed.
			if (feedbackDate == DateTime.MinValue)
			{
				userSid = "";
				feedbackDate = DateTime.UtcNow;
			}

			UserFeedbackBLL.UpdateMissedBackupPrediction(predictionId, feedbackDate, userSid);
		}
		#endregion

		#region AI Training and Prediction
		/// <summary>
		/// Writes a start entry to the console, the activity log and the info log, runs the
		/// training to completion, then writes a finish entry; on failure it writes an error entry
		/// with code "AI00" and rethrows.
		/// </summary>
		public void AITraining(int requestId, string serviceName)
		{			
			// The first placeholder takes serviceName and the second takes requestId.
			var logMsg = string.Format("Launch AITrainingModels({0}) called by {1}", serviceName, requestId);
			Console.WriteLine(logMsg);
			ActivityLog.AddActivityLog(logMsg, requestId, ActivityLog.LevelCode.NormalT, "AI00");
			Log.Info(" -------------- " + logMsg + "  --------------");

			try
			{
				var aiTrainingService = AIService.Create(requestId, serviceName);
				// Task.WaitAll blocks the calling thread, so the method returns only after
				// training has ended; a failure surfaces as an AggregateException whose Message is
				// the text logged below.
				var task = Task.Run(() => aiTrainingService.RunTrainingModelsAsync());
				Task.WaitAll(task);

				logMsg = "AI Training Model -> finished";
				Console.WriteLine(logMsg);
				Log.Info(" -------------- " + logMsg + "  --------------");
				ActivityLog.AddActivityLog(logMsg, requestId, ActivityLog.LevelCode.NormalT, "AI00");
			}
			catch (Exception e)
			{
				// The activity entry holds only a short notice; the exception's message goes to
				// the error log.
				ActivityLog.AddActivityLog("AITraining Error Ocurred, see logs for details.", requestId, ActivityLog.LevelCode.ServerE, "AI00");
				Log.Error(string.Format(" -------------- AITraining ERROR: {0}", e.Message));
				// Rethrown after both log writes, so the caller still sees the failure.
				throw e;
			}
		}

		/// <summary>
		/// Follows the same pattern as AITraining, but the start entry goes only to the info and
		/// activity logs, with an empty code, while the finish and error entries use "AI01".
		/// </summary>
		public void AIPredictions(int requestId, string serviceName)
		{
			var logMsg = string.Format("Launch AIPredictions({0}) called by {1}", serviceName, requestId);
			Log.Info(" -------------- " + logMsg + "  --------------");
			ActivityLog.AddActivityLog(logMsg, requestId, ActivityLog.LevelCode.NormalT, "");
			try
			{
				var aiTrainingService = AIService.Create(requestId, serviceName);
				var task = Task.Run(() => aiTrainingService.RunPredictionsAsync());
				// Blocks until the predictions have run, exactly as in training.
				Task.WaitAll(task);

				logMsg = "AI Run Predictions -> finished";				
				Console.WriteLine(logMsg);
				Log.Info(" -------------- " + logMsg + "  --------------");
				ActivityLog.AddActivityLog(logMsg, requestId, ActivityLog.LevelCode.NormalT, "AI01");
			}
			catch (Exception e)
			{
				ActivityLog.AddActivityLog("AIPredictions Error Ocurred, see logs for details.", requestId, ActivityLog.LevelCode.ServerE, "AI01");
				Log.Error(string.Format(" -------------- AIPredictions ERROR: {0}", e.Message));
				throw e;
			}
		}
		
		#endregion

		#region Async method delegates

		/// <summary>
		/// Each delegate below pairs the mail or annotation data with a WindowsIdentity or with
		/// ids, so whatever code invokes it receives the identity as an argument.
		/// </summary>
		public delegate void MailDashboardAsyncDelegate(string viewName,
		                                                string xmlSchema,
		                                                string fileTypes,
		                                                bool includeReportURL,
		                                                string[] addresses,
		                                                string messageBody,
		                                                ReportSecurityContext securityContext,
		                                                bool unzonedClientsVisible,
		                                                WindowsIdentity identity,
		                                                EReportDataActionType requestor);

		/// <summary>
		/// Sends a DashboardInfo instead of a view name and schema, and has no message body.
		/// </summary>
		private delegate void MailDashboardInfoAsyncDelegate(DashboardInfo dashboardInfo,
															 string fileTypes,
															 bool includeReportURL,
															 string[] addresses,
															 ReportSecurityContext securityContext,
															 bool unzonedClientsVisible,
															 WindowsIdentity identity);

		/// <summary>
		/// Same as the one above, plus an explicit subject and message body.
		/// </summary>
		private delegate void MailDashboardInfoDetailedAsyncDelegate(DashboardInfo dashboardInfo,
		                                                             string subject,
		                                                             string messageBody,
		                                                             string fileTypes,
		                                                             bool includeReportURL,
		                                                             string[] addresses,
		                                                             ReportSecurityContext securityContext,
		                                                             bool unzonedClientsVisible,
		                                                             WindowsIdentity identity);

		/// <summary>
		/// Identifies a report by GUID and criteria; request_id and the zip size limit travel with
		/// it.
		/// </summary>
		public delegate void MailReportDetailedAsyncDelegate(Guid reportGUID,
															Dictionary<string, QueryCriteriaItem> criteria,
															string reportName,
															string subject,
															string messageBody,
															string fileTypes,
															bool includeReportURL,
															string[] addresses,
															ReportSecurityContext securityContext,
															WindowsIdentity identity,
															bool unzonedClientsVisible,
															int request_id,
															EZipEmailFileLimits zipFilesWhenSizeOver);

		/// <summary>
		/// Adds a second GUID and criteria set for a detail report alongside the main one.
		/// </summary>
		public delegate void MailReportDetailedWithDetailsAsyncDelegate(Guid reportGUID,
		                                                                Dictionary<string, QueryCriteriaItem> criteria,
		                                                                string reportName,
		                                                                Guid reportDetailGuid,
		                                                                Dictionary<string, QueryCriteriaItem> criteriaDetail,
		                                                                string subject,
		                                                                string messageBody,
		                                                                string fileTypes,
		                                                                bool includeReportURL,
		                                                                string[] addresses,
		                                                                ReportSecurityContext securityContext,
		                                                                WindowsIdentity identity,
		                                                                bool unzonedClientsVisible,
		                                                                int request_id,
		                                                                EZipEmailFileLimits zipFilesWhenSizeOver);

		/// <summary>
		/// Identifies a saved report by id rather than by GUID and criteria.
		/// </summary>
		public delegate void MailSavedReportAsyncDelegate(int savedReportId,
															string mailedReportName,
															string fileTypes,
															bool includeReportURL,
															string[] addresses,
															ReportSecurityContext securityContext,
															WindowsIdentity identity,
															bool unzonedClientsVisible,
															int request_id,
															EZipEmailFileLimits zipFilesWhenSizeOver);

		/// <summary>
		/// Same as the one above, plus an explicit subject and message body.
		/// </summary>
		public delegate void MailSavedReportWithSubjectAsyncDelegate(int savedReportId,
				                                                        string mailedReportName,
		                                                                string subject,
		                                                                string messageBody,
		                                                                string fileTypes,
		                                                                bool includeReportURL,
		                                                                string[] addresses,
		                                                                ReportSecurityContext securityContext,
		                                                                WindowsIdentity identity,
		                                                                bool unzonedClientsVisible,
																		int request_id,
		                                                                 EZipEmailFileLimits zipFilesWhenSizeOver);

		/// <summary>
		/// Carries one annotation with the client and backup ids it applies to.
		/// </summary>
		public delegate void AddAnnotationAsyncDelegate(Annotation annt,
		                                                int[] clientIds,
		                                                long[] backupIds);

		#endregion

		/// <summary>
		/// Each service instance gets its own CacheHelper, but CacheHelper wraps the static
		/// MemoryCache.Default, so every instance reads and writes the same cache.
		/// </summary>
		private readonly ICacheHelper _cacheHelper = new CacheHelper();
    }

    #region Helper Classes

    /// <summary>
    /// Wraps one identity and answers role checks for it through SecurityManager; only
    /// WindowsIdentity and ClaimsIdentity are handled, and any other type is refused.
    /// </summary>
    class CustomPrincipal : IPrincipal {
		public CustomPrincipal(IIdentity identity) {
			// Local time from DateTime.Now, set before the null check.
			_created = DateTime.Now;

			// Rejecting null here means Identity and IsInRole never have to deal with a missing
			// identity.
			if (identity == null) {
				throw new ArgumentNullException("identity");
			}

			_identity = identity;
		}

		public IIdentity Identity {
			get { return _identity; }
		}

		public DateTime CreationTime {
			get { return _created; }
		}

		public bool IsInRole(string role) {
			bool userIsInRole = false;

			// Windows scenario
			WindowsIdentity wi = _identity as WindowsIdentity;
			if (wi != null) {
				// The token handle is passed to SecurityManager as an unsigned number, together
				// with the user's most privileged group role.
				UInt64 userToken = (UInt64)wi.Token.ToInt64();
				string mostPrivilegedRoleForCurrentUser = BLL.Group.GroupBLL.GetMostPrivilegedRoleForCurrentUser(wi);
				userIsInRole = AppServer.Security.SecurityManager.Instance.GetUser(_identity.Name, userToken, mostPrivilegedRoleForCurrentUser).IsOperationAuthorized(role);
				// Only denials are logged, with the role, name, token and chosen group role.
				if(userIsInRole == false) {
					Log.Info(string.Format("CustomPrincipal:IsInRole(string role) - {0} _identity.Name = {1} userToken: {2} mostPrivRole: {3} = IsOperationAuthorized({4}): {5}", role, _identity.Name, userToken, mostPrivilegedRoleForCurrentUser,role, userIsInRole)+ " - Access denied by CustomPrincipal attribute");
				}
				return userIsInRole;
			}

			// OIDC scenario
			var oidcIdentity = _identity as System.Security.Claims.ClaimsIdentity;
			if (oidcIdentity != null)
			{
				// Only the first PrimarySid claim is used; any others are ignored.
				var sidClaim = oidcIdentity.FindFirst(System.Security.Claims.ClaimTypes.PrimarySid);
				string sid = sidClaim != null ? sidClaim.Value : null;
				// A missing, empty or whitespace SID returns false without asking SecurityManager.
				if (string.IsNullOrWhiteSpace(sid))
				{
					Log.Info(
					"CustomPrincipal:IsInRole - Missing SID claim for user " 
					+ _identity.Name 
					+ ". Role=" 
					+ role);

					return false;
				}

				// This overload takes the name and the SID, with no token or group role.
				userIsInRole = AppServer.Security.SecurityManager.Instance.GetUser(
				_identity.Name,
				sid).IsOperationAuthorized(role);

				return userIsInRole;
			}

			// Reached for any identity that is neither a WindowsIdentity nor a ClaimsIdentity; the
			// type name is logged and the role is refused.
			Log.Info(
			"CustomPrincipal:IsInRole - Unsupported identity type: " 
			+ _identity.GetType().FullName 
			+ ". Role=" 
			+ role);

			return false;
		}

		#region Member fields

		/// <summary>
		/// Set once in the constructor and never null after that.
		/// </summary>
		private IIdentity _identity;
		private DateTime _created;
		#endregion
	}

	/// <summary>
	/// Returning true grants every operation at WCF's authorization step, leaving the
	/// PrincipalPermission demands on each operation as the role check.
	/// </summary>
	public class CustomServiceAuthorizationManager : ServiceAuthorizationManager {
		protected override bool CheckAccessCore(OperationContext operationContext) {
			//Custom principal is already attached to the thread, no need to perform any checks here

			return true;
		}
	}

	#endregion

	/// <summary>
	/// Applies to classes only, so it is placed on the service class.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ErrorHandlerBehaviorAttribute : Attribute, IServiceBehavior {
		/// <summary>
		/// The handler type must have a public parameterless constructor and implement
		/// IErrorHandler, or the constructor throws.
		/// </summary>
		public ErrorHandlerBehaviorAttribute(Type typeErrorHandler) {
			if (typeErrorHandler == null) {
				throw new ArgumentNullException();
			}

			// One handler instance is created here and reused for the life of the attribute.
			_errorHandler = (IErrorHandler)Activator.CreateInstance(typeErrorHandler);
		}

		#region IServiceBehavior Members

		/// <summary>
		/// Adds nothing to the bindings.
		/// </summary>
		public void AddBindingParameters(
			ServiceDescription serviceDescription,
			ServiceHostBase serviceHostBase,
			System.Collections.ObjectModel.Collection<ServiceEndpoint> endpoints,
			BindingParameterCollection bindingParameters) { }

		public void ApplyDispatchBehavior(
			ServiceDescription serviceDescription,
			ServiceHostBase serviceHostBase) {
			// The same handler instance is added to every channel dispatcher of the host, so
			// errors from all endpoints go to it.
			foreach (ChannelDispatcherBase cdb in serviceHostBase.ChannelDispatchers) {
				var channelDispatcher = (ChannelDispatcher)cdb;
				channelDispatcher.ErrorHandlers.Add(_errorHandler);
			}
		}

		/// <summary>
		/// Performs no validation, so any service description is accepted.
		/// </summary>
		public void Validate(ServiceDescription serviceDescription, ServiceHostBase serviceHostBase) { }

		#endregion

		#region Private members

		/// <summary>
		/// Created once in the constructor and shared by every dispatcher it is added to.
		/// </summary>
		private IErrorHandler _errorHandler;
		#endregion
    }
}
