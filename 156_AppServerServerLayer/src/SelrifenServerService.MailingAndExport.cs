/*
 * Exposes the service's mailing, export, schedule, settings, criteria-lookup and zone-type
 * operations. Each is mostly a thin wrapper that logs the caller, resolves the caller's Windows
 * identity and report security context, and hands off to a BLL class. The methods that return a
 * request id build an EmailMessage, wrap the BLL call in a lambda and queue it on the
 * AsyncCallbackProcessor singleton, returning a freshly generated Guid. The export and
 * scheduled-mail methods catch every exception, log it with its stack trace and return it as an
 * "ERROR: " string instead of throwing. Unscoped Zones criteria lookups are cached per key, and
 * the static _zonesCacheVersion counter is bumped after bulk zone-type saves so that earlier
 * entries stop matching.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel;
using System.Threading.Tasks;
using AppServer.ServerLayer.Interfaces;
using Entities;
using Entities.Reports;
using AppServer.DataContracts;
using BLL;
using BLL.Config.Settings.ExportUNCPath;
using BLL.Dashboard.Config;
using BLL.Mailing;
using BLL.ReportExp;
using BLL.Reports;
using BLL.Config.Settings.ExportProvider;
using Common.AsyncCallbackProcessor;
using Common.Crypto;
using Common.Enums;
using Common.Security;
using AppServer.BaseLayer;
using Common;
using DAL;


namespace AppServer.ServerLayer {
	public partial class SelrifenServerService {
		/// <summary>
		/// The attribute makes the runtime demand an authenticated principal in the MailSavedReport
		/// role before the body runs, and a failed check throws a SecurityException to the caller.
		/// The other PrincipalPermission attributes in this file work the same way with their own
		/// role names.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailSavedReport")]
		public Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses)
		{
			Log.Debug(string.Format("MailSavedReport called by {0}", UserName));

			// The id is created before any work so that the same value is both handed to
			// ExecMethod and returned to the caller.
			Guid requestId = Guid.NewGuid();

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			// The report is loaded before anything is queued, so a lookup that throws fails this
			// call directly and nothing reaches the processor. The lambda uses this captured
			// object, not the id in its argument list.
			var savedReport = GetSavedReportById(savedReportId);

			// This is read here, inside the WCF operation, because ServiceSecurityContext.Current
			// belongs to the current operation context. The lambda receives it through capture.
			var idCopy = ServiceSecurityContext.Current;

			// The name is passed with an empty subject and an empty body, so this overload always
			// mails with no custom subject or message text.
			var Message = new EmailMessage(mailedReportName, "", "", fileTypes, includeReportURL, addresses);
			// The lambda takes savedReport, Message and idCopy from the enclosing scope. Of its
			// own parameters it forwards only secContext, ident, unzonedClientsVis, reqid and
			// zipFilesSizeOver. The action type is always View.
			MailSavedReportAsyncDelegate method = (int srid, string mReportName, string types, bool reportUrl, string[] addrs, ReportSecurityContext secContext, WindowsIdentity ident, bool unzonedClientsVis, int reqid, EZipEmailFileLimits zipFilesSizeOver) =>
			{
				MailingBLL.MailSavedReport(savedReport, Message, secContext, ident, unzonedClientsVis, reqid, EReportDataActionType.View, false, idCopy, -1, "", zipFilesSizeOver);
			};

			// The array lists its ten values in the delegate's parameter order, from savedReportId
			// to the zip limit. Adding a delegate parameter means adding its value at the same
			// position. reqid is always -1 here.
			AsyncCallbackProcessor.Instance.ExecMethod(method, requestId, new object[] { savedReportId, mailedReportName, fileTypes, includeReportURL, addresses, securityContext, identity, AreUnzonedClientsVisible(identity), -1, zipFilesWhenSizeOver });

			return requestId;
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailSavedReportWithSubject")]
		public Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses)
		{
			Log.Debug(string.Format("MailSavedReportWithSubject called by {0}", UserName));

			Guid requestId = Guid.NewGuid();

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			var savedReport = GetSavedReportById(savedReportId);

			var idCopy = ServiceSecurityContext.Current;

			// The flow is the same as MailSavedReport, except that the subject and body come from
			// the caller. Both go into the EmailMessage, and the lambda reads them from Message
			// rather than from its subj and body parameters.
			var Message = new EmailMessage(mailedReportName, subject, messageBody, fileTypes, includeReportURL, addresses);
			MailSavedReportWithSubjectAsyncDelegate method = (int srid, string mReportName, string subj, string body, string types, bool reportUrl, string[] addrs, ReportSecurityContext secContext, WindowsIdentity ident, bool unzonedClientsVis, int reqid, EZipEmailFileLimits zipFilesSizeOver) =>
			{
				MailingBLL.MailSavedReport(savedReport, Message, secContext, ident, unzonedClientsVis, reqid, EReportDataActionType.View, false, idCopy, -1, "", zipFilesSizeOver);
			};

			// There are twelve values in the delegate's order, with subject and messageBody placed
			// between the report name and the file types.
			AsyncCallbackProcessor.Instance.ExecMethod(method, requestId, new object[] { savedReportId, mailedReportName, subject, messageBody, fileTypes, includeReportURL, addresses, securityContext, identity, AreUnzonedClientsVisible(identity), -1, zipFilesWhenSizeOver });

			return requestId;
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailReport")]
		public void MailReport(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses)
		{
			Log.Debug(string.Format("MailReport called by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);


			// No name, subject or body is set, so only the file types, the URL flag and the
			// addresses reach the message.
			var Message = new EmailMessage("", "", "", fileTypes, includeReportURL, addresses);

			// The request id argument is fixed at -1 and the action type at View.
			MailingBLL.MailReport(reportGUID, criteria, Message, includeCriteria, includeReportDescription, savedReportDescription, securityContext, identity, AreUnzonedClientsVisible(identity), -1, EReportDataActionType.View, zipFilesWhenSizeOver);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailReport")]
		public void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret)
		{
			Log.Debug(string.Format("MailTestEmailMessage called by {0}", UserName));

			MailingBLL.MailTestEmailMessage(mailServerName, subject, port, accountName, password, messageBody, fromEmail, fromName, requireSSL, startTLS, sendAnon, toAddress, authType, tenantId, clientId, clientSecret);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailReportDetailed")]
		public Guid MailReportDetailed(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses)
		{
			Log.Debug(string.Format("MailReportDetailed called by {0}", UserName));

			Guid requestId = Guid.NewGuid();

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			var idCopy = ServiceSecurityContext.Current;

			var Message = new EmailMessage(reportName, subject, messageBody, fileTypes, includeReportURL, addresses);
			// includeCriteria, includeReportDescription and reportDescription are not in the
			// delegate's parameter list. The lambda captures them from the method's arguments,
			// while the report Guid and criteria come through rGuid and criteriaDict.
			MailReportDetailedAsyncDelegate method = (Guid rGuid, Dictionary<string, QueryCriteriaItem> criteriaDict, string name, string subj, string body, string types, bool reportUrl, string[] addrs, ReportSecurityContext secContext, WindowsIdentity ident, bool unzonedClientsVis, int reqid, EZipEmailFileLimits zipFilesSizeOver) =>
			{
				MailingBLL.MailReportDetailed(rGuid, criteriaDict, Message, includeCriteria, includeReportDescription, reportDescription, secContext, ident, unzonedClientsVis, reqid, EReportDataActionType.View, idCopy, zipFilesSizeOver);
			};

			// There are thirteen values matching the delegate order. The criteria dictionary sits
			// second, right after the report Guid.
			AsyncCallbackProcessor.Instance.ExecMethod(method, requestId, new object[] { reportGUID, criteria, reportName, subject, messageBody, fileTypes, includeReportURL, addresses, securityContext, identity, AreUnzonedClientsVisible(identity), -1, zipFilesWhenSizeOver });

			return requestId;
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "MailReportDetailed")]
		public Guid MailReportDetailedWithDetails(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string reportName, Guid reportDetailGuid, Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses)
		{
			Log.Debug(string.Format("MailReportDetailedWithDetails called by {0}", UserName));

			Guid requestId = Guid.NewGuid();

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			var idCopy = ServiceSecurityContext.Current;

			var Message = new EmailMessage(reportName, subject, messageBody, fileTypes, includeReportURL, addresses);
			MailReportDetailedWithDetailsAsyncDelegate method = (Guid rGuid, Dictionary<string, QueryCriteriaItem> criteriaDict, string name, Guid rDetailGuid, Dictionary<string, QueryCriteriaItem> criteriaDetailDict, string subj, string body, string types, bool reportUrl, string[] addrs, ReportSecurityContext secContext, WindowsIdentity ident, bool unzonedClientsVis, int reqid, EZipEmailFileLimits zipFilesSizeOver) =>
			{
				// Both the main report and its detail report, each with its own criteria
				// dictionary, are forwarded. The capture pattern is the same as in
				// MailReportDetailed.
				MailingBLL.MailReportDetailedWithDetails(rGuid, criteriaDict, rDetailGuid, criteriaDetailDict, Message, includeCriteria, includeReportDescription, reportDescription, secContext, ident, unzonedClientsVis, reqid, EReportDataActionType.View, idCopy, zipFilesSizeOver);
			};

			// There are fifteen values. reportDetailGuid and criteriaDetail follow reportName,
			// mirroring the delegate's rDetailGuid and criteriaDetailDict.
			AsyncCallbackProcessor.Instance.ExecMethod(method, requestId, new object[] { reportGUID, criteria, reportName, reportDetailGuid, criteriaDetail, subject, messageBody, fileTypes, includeReportURL, addresses, securityContext, identity, AreUnzonedClientsVisible(identity), -1, zipFilesWhenSizeOver });

			return requestId;
		}

		#region Dashboard Settings

		/// <summary>
		/// No PrincipalPermission demand is declared on this or on the settings methods below. The
		/// read goes straight to the BLL.
		/// </summary>
		public DashboardSettings DashboardSettingsRead()
		{
			return ManageDashboardSettingsBLL.Read();
		}

		public void DashboardSettingsUpdate(DashboardSettings settings)
		{
			// The caller's effective SID travels with the settings to Save. The export path
			// setters below follow the same pattern.
			ManageDashboardSettingsBLL.Save(settings, CallerIdentity.GetEffectiveUserSid());
		}

		#endregion

		#region Settings

		public ExportUNCPathSettings ExportUNCPathSettingsRead()
		{
			return ManageExportUNCPathSettingsBLL.Read();
		}

		public void ExportUNCPathSettingsUpdate(ExportUNCPathSettings settings)
		{
			ManageExportUNCPathSettingsBLL.Save(settings, CallerIdentity.GetEffectiveUserSid());
		}

		public ExportProviderPathSettings ExportProviderPathSettingsRead()
		{
			return ManageExportProviderPathSettingsBLL.Read();
		}

		public void ExportProviderPathSettingsUpdate(ExportProviderPathSettings settings)
		{
			ManageExportProviderPathSettingsBLL.Save(settings, CallerIdentity.GetEffectiveUserSid());
		}

		public async Task<ResponseDefault> ExportProviderPathSettingsTestAsync(ExportProviderPathSettings settings)
		{
			// The BLL test is awaited and its ResponseDefault is returned unchanged. Exceptions
			// from the test are not caught here, unlike in TestExport.
			return await ManageExportProviderPathSettingsBLL.TestExportAsync(settings);
		}

		#endregion

		#region REPORTING SERVICES

		public void LaunchAlertCalculation(int requestId, string commandtype)
		{
			Log.Debug(string.Format("LaunchAlertCalculation({0}) called by {1}", requestId, UserName));

			// The version check runs before CalculateAlerts, so the calculation starts only after
			// that call returns.
			CheckProductVersion(true);
			AlertCalculationBLL.CalculateAlerts(requestId, commandtype);
		}

		/// <summary>
		/// This returns null on success and an "ERROR: "-prefixed message on failure, so callers
		/// test the string rather than catch exceptions.
		/// </summary>
		public string MailScheduledObject(int commandObjectId, int requestId)
		{
			Log.Debug(string.Format("MailScheduledObject started by {0}", UserName));

			CheckProductVersion(true);

			WindowsIdentity identity = GetSecurityContext();

			try
			{
				MailingBLL.MailScheduledObject(commandObjectId, identity, requestId);
				return null;
			}
			catch (Exception ex)
			{
				// In the format, {0} is the newline, {1} the message and {2} the stack trace. The
				// message stays on one line with the trace below it.
				Log.Error(string.Format("MailScheduledObject failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		public string EncryptPassword(string password)
		{
			// SHA-256 mode is on only when the EnableSHA256Encryption parameter equals TRUE,
			// compared ignoring case. Any other value, including a null result, leaves it off.
			bool useSHA256 = string.Equals(ConfigParamDAL.GetConfigParam("EnableSHA256Encryption", null), "TRUE", StringComparison.OrdinalIgnoreCase);
			// The flag is passed to AESEncryption.Encrypt together with the key returned by
			// GeneralSettingsDAL.
			return AESEncryption.Encrypt(password, GeneralSettingsDAL.Instance.GetEncryptionKey("unknown", true), useSHA256);
		}
		#endregion

		#region REPORT DFINITION SERVICES

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetDashboardByName")]
		public Dashboard GetDashboardByName(string name)
		{
			Log.Info(string.Format("GetDashboardByName called by {0}", UserName));
			// This logs at Info level, unlike most methods here, and returns whatever dashboard
			// MailingBLL finds for the name.
			return MailingBLL.GetDashbordByName(name);
		}


		#endregion

		#region EMAILINGSCHEDULE

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetEmailingSchedule")]
		public EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule)
		{
			Log.Debug(string.Format("SetEmailingSchedule called by {0}", UserName));
			// The owner SID and user name are overwritten from the caller before saving, so values
			// a client sends in these two fields are replaced. A null schedule throws a
			// NullReferenceException here.
			emailingSchedule.PersonalizationSid = CallerIdentity.GetEffectiveUserSid();
			emailingSchedule.UserName = UserName;
			return EmailingScheduleBLL.SetEmailingSchedule(emailingSchedule);
		}

		/// <summary>
		/// This has no role demand, unlike the list and detail methods below.
		/// </summary>
		public EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId)
		{
			Log.Debug(string.Format("GetEmailingSchedule called by {0}", UserName));
			return EmailingScheduleBLL.GetEmailingSchedule(emailedObjectCommandObjectId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetEmailingScheduleList")]
		public List<EmailingSchedule> GetEmailingScheduleList(int reportDerivedTypeId)
		{
			Log.Debug(string.Format("GetEmailingScheduleList called by {0}", UserName));
			return EmailingScheduleBLL.GetEmailingScheduleList(reportDerivedTypeId);
		}

		/// <summary>
		/// This reuses the GetEmailingScheduleList role, as does GetEmailingScheduleDetails below.
		/// </summary>
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetEmailingScheduleList")]
		public List<EmailingSchedule> GetDashboardEmailingScheduleList(int commandObjectId)
		{
			Log.Debug(string.Format("GetDashboardEmailingScheduleList called by {0}", UserName));
			return EmailingScheduleBLL.GetDashboardEmailingScheduleList(commandObjectId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetEmailingScheduleList")]
		public List<EmailingSchedule> GetEmailingScheduleDetails(int commandObjectId)
		{
			Log.Debug(string.Format("GetEmailingScheduleDetails called by {0}", UserName));
			return EmailingScheduleBLL.GetEmailingScheduleDetails(commandObjectId);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetEmailingSchedule")]
		public void UpdateDefaultUNCPathForSchedule(string uncPath)
		{
			Log.Debug(string.Format("UpdateDefaultUncPathForSchedule called by {0}", UserName));
			EmailingScheduleBLL.UpdateDefaultUncPathForSchedule(uncPath);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetEmailingSchedule")]
		public void DeleteEmailingSchedule(int commandObjectId)
		{
			Log.Debug(string.Format("DeleteEmailingSchedule called by {0}", UserName));
			// The caller's effective SID is passed along with the id to delete.
			EmailingScheduleBLL.DeleteEmailingSchedule(commandObjectId, CallerIdentity.GetEffectiveUserSid());
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetEmailingSchedule")]
		public void RunScheduledReport(int commandObjectId)
		{
			Log.Debug(string.Format("RunScheduledReport called by {0}", UserName));
			EmailingScheduleBLL.RunScheduledReport(commandObjectId);
		}

		public string ExportScheduleObject(int scheduleCommandObjectId, int? requestId)
		{
			Log.Debug(string.Format("ExportScheduleObject started by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();

			try
			{
				// The action type passed is CreateSchedule, as in the other schedule exports
				// below.
				IEnumerable<string> errors = UNCExportBLL.ExportScheduleObject(scheduleCommandObjectId, identity, requestId, EReportDataActionType.CreateSchedule);
				// The errors are joined with " / ", so an empty sequence yields an empty string. A
				// null sequence makes string.Join throw, and the catch turns that into ERROR text.
				return string.Join(" / ", errors);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("ExportScheduleObject failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		public EnumExportProviderConfiguration GetConfigurationProvider(bool exportEnabled, bool exportProviderEnabled)
		{
			// This is a pure pass-through that maps the two enable flags to a configuration
			// provider value in the BLL.
			return ManageExportProviderConfigurationBLL.GetConfigurationProvider(exportEnabled, exportProviderEnabled);
		}

		public string ExportScheduleObjectAltaVex(int scheduleCommandObjectId, int? requestId)
		{
			Log.Debug(string.Format("ExportScheduleObject started by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();

			try
			{
				// The BLL's string is returned as is; only exceptions are turned into ERROR text.
				return UNCExportBLL.ExportScheduleObjectAltaVex(scheduleCommandObjectId, identity, requestId, EReportDataActionType.CreateSchedule);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("ExportScheduleObject failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		public string ExportSavedReportAltaVex(int savedReportId, int sharedReportId, EAltaVexExportType exportType, int? requestId)
		{
			Log.Debug(string.Format("ExportSavedReportAltaVex started by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();

			try
			{
				// sharedReportId and exportType are forwarded alongside the saved report id.
				return UNCExportBLL.ExportSavedReportAltaVex(savedReportId, sharedReportId, exportType, identity, requestId, EReportDataActionType.CreateSchedule);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("ExportSavedReportAltaVex failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		public string ExportSavedReportDetailsAltaVex(int savedReportId, int sharedReportId, int detailPage, string detailData, EAltaVexExportType exportType, int? requestId)
		{
			Log.Debug(string.Format("ExportSavedReportDetailsAltaVex started by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();

			try
			{
				// detailPage and detailData are forwarded unchanged to select the detail view
				// being exported.
				return UNCExportBLL.ExportSavedReportDetailsAltaVex(savedReportId, sharedReportId, detailPage, detailData, exportType, identity, requestId, EReportDataActionType.CreateSchedule);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("ExportSavedReportDetailsAltaVex failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		#endregion
		#region INTERACTIVE EXPORT Subscription

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveReport")]
		public AdditionalInfoExportReport GetAdditionalInfoExportReport(SavedReport sr, bool loadReportData)
		{
			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			// This uses the Export action type and passes null as the final argument.
			return ReportBLL.GetAdditionalInfoExportReport(sr, identity, securityContext, AreUnzonedClientsVisible(identity), EReportDataActionType.Export, loadReportData, null);
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "ExportReport")]
		public string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, int? requestId)
		{
			Log.Debug(string.Format("UNCExportSingleReport called by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			try
			{
				// saveOption and requestId are passed through unchanged, together with the
				// caller's security context and unzoned-clients visibility.
				return UNCExportBLL.UNCExportSingleReport(savedReportId, savedReportName, fileTypes, uncpath, saveOption, securityContext, identity, AreUnzonedClientsVisible(identity), requestId, EReportDataActionType.Export, null);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("UNCExportSingleReport failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "ExportReport")]
		public string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, int? requestId)
		{
			Log.Debug(string.Format("UNCExportDashboard called by {0}", UserName));

			WindowsIdentity identity = GetSecurityContext();
			ReportSecurityContext securityContext = GetReportSecurityContext(identity);

			try
			{
				// GetUIXMLMetadata() is evaluated here and passed in alongside the dashboard view
				// name.
				return UNCExportBLL.UNCExportDashboard(dashboardViewName, GetUIXMLMetadata(), fileTypes, uncpath, saveOption, securityContext, identity, AreUnzonedClientsVisible(identity), requestId, EReportDataActionType.Export);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("UNCExportDashboard failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "ExportReport")]
		public string TestExport(string uncpath, string domain = "", string username = "", string password = "")
		{
			Log.Debug(string.Format("TestExport called by {0}", UserName));

			try
			{
				return UNCExportBLL.TestExport(uncpath, domain, username, password);
			}
			catch (Exception ex)
			{
				Log.Error(string.Format("TestExport failed with error:'{1}'{0}Stack Trace:{0}{2}", Environment.NewLine, ex.Message, ex.StackTrace));
				Log.Error(string.Format("TestExport failed with error:'{0}'", ex.Message));
				return string.Format("ERROR: {0}", ex.Message);
			}
		}

		public bool IsUncPathLoginConfigured()
		{
			return UNCExportBLL.IsUncPathLoginConfigured();
		}

		#endregion

		#region CRITERIA METADATA Services

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCriteriaLookupItems")]
		public List<LookupItem> GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, Dictionary<string, QueryCriteriaItem> scopingCriteria)
		{
			Log.Info(string.Format("GetCriteriaLookupItems called by {0}", UserName));
			var identity = GetSecurityContext();
			var unzonedClientsVisible = AreUnzonedClientsVisible(identity);

			// criteriaName is matched case-sensitively against "Zones". It must not be null,
			// because Equals is called on it.
			if (criteriaName.Equals("Zones"))
			{
				// Manage Cache only for all zones (with no scop)
				if (scopingCriteria != null && scopingCriteria.ContainsKey("ZoneTypeNames") && scopingCriteria["ZoneTypeNames"].Values?.Count > 0)
				{
					// A lookup scoped by one or more zone type names is always queried fresh. The
					// cache key below does not include the scoping criteria, so caching it could
					// hand back results for a different scope.
					return CriteriaMetadataBLL.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria, identity, unzonedClientsVisible);
				}

				// Unscoped Zones lookups go through the cache. This includes a ZoneTypeNames entry
				// whose Values is null or empty, since null > 0 is false.
				return manageCacheForCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria, identity, unzonedClientsVisible);
			}
			else
			{
				return CriteriaMetadataBLL.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria, identity, unzonedClientsVisible);
			}
		}

		/// <summary>
		/// This counter is static, so every service instance shares it. It is read with
		/// Volatile.Read when keys are built and bumped with Interlocked.Increment, so a new value
		/// makes all earlier zone keys unreachable and those entries simply age out.
		/// </summary>
		private static int _zonesCacheVersion;

		/// <summary>
		/// For example, qualifier "Q", criteria "Zones", filter "ab", unzoned visible and version 2
		/// give Criteria_Q_Zones_ab_&lt;sid&gt;_True_2. A null qualifier or filter replaces its
		/// placeholder with nothing. The caller's SID and unzoned flag in the key keep entries
		/// apart per user and visibility setting.
		/// </summary>
		private List<LookupItem> manageCacheForCriteriaLookupItems(string criteriaName, string qualifier, string filter, Dictionary<string, QueryCriteriaItem> scopingCriteria, WindowsIdentity identity, bool unzonedClientsVisible)
		{
			// Manage Cache
			string cacheKey = "Criteria_#Qualifier#_#CriteriaName#_#Filter#"
				.Replace("#Qualifier#", qualifier)
				.Replace("#CriteriaName#", criteriaName)
				.Replace("#Filter#", filter)
				+ "_" + CallerIdentity.GetEffectiveUserSid() + "_" + unzonedClientsVisible + "_" + System.Threading.Volatile.Read(ref _zonesCacheVersion);

			// A null result is treated as a miss.
			var lookupItem = _cacheHelper.GetFromCache<List<LookupItem>>(cacheKey);

			if (lookupItem == null)
			{
				lookupItem = CriteriaMetadataBLL.GetCriteriaLookupItems(criteriaName, qualifier, filter, scopingCriteria, identity, unzonedClientsVisible);
				// On a miss, the BLL result is stored for 1800 seconds, that is 30 minutes from
				// now.
				_cacheHelper.AddToCache(cacheKey, lookupItem, DateTimeOffset.Now.AddSeconds(1800));
			}
			else
			{
				Log.Info($"GetCriteriaLookupItems > using cache for {cacheKey}");
			}

			return lookupItem;
		}

		// Expose the list of the qualifiers for a particular criteria
		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetCriteriaQualifiers")]
		public List<string> GetCriteriaQualifiers(string criteriaName)
		{
			Log.Info(string.Format("GetCriteriaQualifiers called by {0}", UserName));

			// There is no caching here; qualifiers come straight from the BLL.
			return CriteriaMetadataBLL.GetCriteriaQualifiers(criteriaName);
		}

		#endregion

		#region ZoneTypes

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddZoneType")]
		public void AddZoneType(ZoneType type)
		{
			var userName = UserName;
			Log.Debug(String.Format("AddZoneType called by {0}", userName));

			// The type is added with the caller's SID, and the zone cache version is left
			// unchanged.
			ZoneTypeBLL.Add(type, CallerIdentity.GetEffectiveUserSid());
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddorUpdateAllZoneType")]
		public void AddorUpdateAllZoneType(ZoneType type, List<Zone> zonesToInsert, List<Zone> zonesToUpdate, List<int> zonesToDelete)
		{
			var userName = UserName;

			Log.Debug(String.Format("AddorUpdateAllZoneType called by {0}", userName));

			// Inserts, updates and deletes go to the BLL in one call with the caller's SID. The
			// version bump below happens only after this returns, so a save that throws leaves the
			// cache as it was.
			ZoneTypeBLL.AddorUpdateAll(type, zonesToInsert, zonesToUpdate, zonesToDelete, CallerIdentity.GetEffectiveUserSid());

			// Manage Cache: every cached criteria lookup carries the zones' version, so moving it on drops them.
			System.Threading.Interlocked.Increment(ref _zonesCacheVersion);
			Log.Debug(string.Format("AddorUpdateAllZoneType > Cleaning existing cache for Zones criteria called by {0}", userName));
		}

		[PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateZoneType")]
		public void UpdateZoneType(ZoneType type)
		{
			var userName = UserName;
			Log.Debug(String.Format("UpdateZoneType called by {0}", userName));

			// The user name, not the SID, is passed as the second argument, and the zone cache
			// version is left as it is.
			ZoneTypeBLL.Update(type, userName);
		}

		#endregion
	}
}
