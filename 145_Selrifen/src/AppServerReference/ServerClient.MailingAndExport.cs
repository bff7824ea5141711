/*
 * Client-side proxy methods for the Server1 service contract, covering admin settings (custom SQL,
 * data-collector and SLA parameters, log path and level, pruning), report and dashboard mailing,
 * emailing schedules and report export. Most operations come in pairs. An explicit interface
 * member takes a request message and hands it to the channel held by ClientBase. A public overload
 * builds that request from plain arguments and calls the explicit member through a cast to
 * Server1. A few operations skip the request message and pass primitive arguments straight to the
 * channel. Every method returns the channel's task without awaiting it, and all calls share the
 * one channel owned by the base class.
 */
namespace AppServerReference {
    public partial class ServerClient : System.ServiceModel.ClientBase<AppServerReference.Server1>, AppServerReference.Server1 {
        /// <summary>
        /// The EditorBrowsable(Advanced) attribute lets editors hide this request-message form from
        /// completion lists, so callers see the simpler public overload; it does not change runtime
        /// behavior. Because the member explicitly implements Server1, it can be called only
        /// through a Server1-typed reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAdminCustomSqlSettingsResponse> AppServerReference.Server1.GetAdminCustomSqlSettingsAsync(AppServerReference.GetAdminCustomSqlSettingsRequest request) {
            // Hands the request message unchanged to base.Channel, the Server1 proxy that
            // ClientBase owns; the returned task completes when the reply arrives, and faults
            // reported by the service are observed by awaiting it.
            return base.Channel.GetAdminCustomSqlSettingsAsync(request);
        }
        
        /// <summary>
        /// The public form takes no arguments, but the contract operation still expects a request
        /// message, so an empty GetAdminCustomSqlSettingsRequest is created and sent; the settings
        /// come back inside the response object.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAdminCustomSqlSettingsResponse> GetAdminCustomSqlSettingsAsync() {
            // A new request object is built on every call, so the channel is the only state shared
            // between calls.
            AppServerReference.GetAdminCustomSqlSettingsRequest inValue = new AppServerReference.GetAdminCustomSqlSettingsRequest();
            // The cast to Server1 is required because explicit interface members are not visible
            // on the class type; without it, overload resolution would find only this
            // parameterless method and the call would not compile. The task from the channel is
            // returned as is, so nothing is awaited or wrapped here.
            return ((AppServerReference.Server1)(this)).GetAdminCustomSqlSettingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDataCollectorZParamsResponse> AppServerReference.Server1.GetDataCollectorZParamsAsync(AppServerReference.GetDataCollectorZParamsRequest request) {
            return base.Channel.GetDataCollectorZParamsAsync(request);
        }
        
        /// <summary>
        /// Reads the data-collector parameters as a response object; the matching write is
        /// SetDataCollectorZParamsAsync, which takes an array of DataCollectorSettings. A read,
        /// edit and write sequence is two independent remote calls, and this client does nothing to
        /// keep them consistent if another caller writes in between.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDataCollectorZParamsResponse> GetDataCollectorZParamsAsync() {
            AppServerReference.GetDataCollectorZParamsRequest inValue = new AppServerReference.GetDataCollectorZParamsRequest();
            return ((AppServerReference.Server1)(this)).GetDataCollectorZParamsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSlaZParamsResponse> AppServerReference.Server1.GetSlaZParamsAsync(AppServerReference.GetSlaZParamsRequest request) {
            return base.Channel.GetSlaZParamsAsync(request);
        }
        
        /// <summary>
        /// Reads the SLA parameters the same way; the matching setter, SetSlaZParamsAsync, takes a
        /// single SlaSettings object rather than an array, unlike the data-collector pair.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSlaZParamsResponse> GetSlaZParamsAsync() {
            AppServerReference.GetSlaZParamsRequest inValue = new AppServerReference.GetSlaZParamsRequest();
            return ((AppServerReference.Server1)(this)).GetSlaZParamsAsync(inValue);
        }
        
        /// <summary>
        /// This operation has no request or response message: the contract method itself returns
        /// Task&lt;int&gt;, so the number is passed straight through from base.Channel without a
        /// wrapper object to unpack.
        /// </summary>
        public System.Threading.Tasks.Task<int> GetDataCollectorUpdateMinutesBeforeTimeoutAsync() {
            return base.Channel.GetDataCollectorUpdateMinutesBeforeTimeoutAsync();
        }
        
        /// <summary>
        /// Same direct shape as the previous method; the value is returned exactly as the service
        /// sends it. SetDataCollectorMaxChunkSizeHoursAsync further down is the write side and
        /// takes an int.
        /// </summary>
        public System.Threading.Tasks.Task<int> GetDataCollectorMaxChunkSizeAsync() {
            return base.Channel.GetDataCollectorMaxChunkSizeAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAppServerLogPathResponse> AppServerReference.Server1.GetAppServerLogPathAsync(AppServerReference.GetAppServerLogPathRequest request) {
            return base.Channel.GetAppServerLogPathAsync(request);
        }
        
        /// <summary>
        /// The result arrives as a GetAppServerLogPathResponse object rather than a bare string, so
        /// callers unpack it from that type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAppServerLogPathResponse> GetAppServerLogPathAsync() {
            AppServerReference.GetAppServerLogPathRequest inValue = new AppServerReference.GetAppServerLogPathRequest();
            return ((AppServerReference.Server1)(this)).GetAppServerLogPathAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAppServerLogLevelResponse> AppServerReference.Server1.GetAppServerLogLevelAsync(AppServerReference.GetAppServerLogLevelRequest request) {
            return base.Channel.GetAppServerLogLevelAsync(request);
        }
        
        /// <summary>
        /// Paired with SetAppServerLogLevelAsync below, which sends the level as a plain string; no
        /// list of accepted level names is checked on this side.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAppServerLogLevelResponse> GetAppServerLogLevelAsync() {
            AppServerReference.GetAppServerLogLevelRequest inValue = new AppServerReference.GetAppServerLogLevelRequest();
            return ((AppServerReference.Server1)(this)).GetAppServerLogLevelAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetDataCollectorZParamsResponse> AppServerReference.Server1.SetDataCollectorZParamsAsync(AppServerReference.SetDataCollectorZParamsRequest request) {
            return base.Channel.SetDataCollectorZParamsAsync(request);
        }
        
        /// <summary>
        /// Sends the whole settings array in one request; a null or empty array is passed on as
        /// given, and what it means is up to the service.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetDataCollectorZParamsResponse> SetDataCollectorZParamsAsync(AppServerReference.DataCollectorSettings[] settings) {
            AppServerReference.SetDataCollectorZParamsRequest inValue = new AppServerReference.SetDataCollectorZParamsRequest();
            // The assignment stores the caller's array instance itself, not a copy.
            inValue.settings = settings;
            return ((AppServerReference.Server1)(this)).SetDataCollectorZParamsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetSlaZParamsResponse> AppServerReference.Server1.SetSlaZParamsAsync(AppServerReference.SetSlaZParamsRequest request) {
            return base.Channel.SetSlaZParamsAsync(request);
        }
        
        /// <summary>
        /// Sends one SlaSettings object. As with every setter in this class, nothing is validated
        /// before the call, so any range or consistency rules are left to the service.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetSlaZParamsResponse> SetSlaZParamsAsync(AppServerReference.SlaSettings settings) {
            AppServerReference.SetSlaZParamsRequest inValue = new AppServerReference.SetSlaZParamsRequest();
            inValue.settings = settings;
            return ((AppServerReference.Server1)(this)).SetSlaZParamsAsync(inValue);
        }
        
        /// <summary>
        /// Returns a plain Task with no value: this direct operation sends the int as is, so
        /// awaiting the task is the only way to learn that the call failed. Zero or negative
        /// minutes are not rejected here.
        /// </summary>
        public System.Threading.Tasks.Task SetDataCollectorUpdateMinutesBeforeTimeoutAsync(int minutesBeforeTimeout) {
            return base.Channel.SetDataCollectorUpdateMinutesBeforeTimeoutAsync(minutesBeforeTimeout);
        }
        
        /// <summary>
        /// The parameter is named maxChunkValueInt while the operation name mentions hours; the
        /// value is forwarded unchanged, with no conversion or range check.
        /// </summary>
        public System.Threading.Tasks.Task SetDataCollectorMaxChunkSizeHoursAsync(int maxChunkValueInt) {
            return base.Channel.SetDataCollectorMaxChunkSizeHoursAsync(maxChunkValueInt);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetAppServerLogPathResponse> AppServerReference.Server1.SetAppServerLogPathAsync(AppServerReference.SetAppServerLogPathRequest request) {
            return base.Channel.SetAppServerLogPathAsync(request);
        }
        
        /// <summary>
        /// The new path is sent as a raw string. No existence, format or UNC check happens on the
        /// client, and a null path is placed in the request as is.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetAppServerLogPathResponse> SetAppServerLogPathAsync(string newLogPath) {
            AppServerReference.SetAppServerLogPathRequest inValue = new AppServerReference.SetAppServerLogPathRequest();
            inValue.newLogPath = newLogPath;
            return ((AppServerReference.Server1)(this)).SetAppServerLogPathAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetAppServerLogLevelResponse> AppServerReference.Server1.SetAppServerLogLevelAsync(AppServerReference.SetAppServerLogLevelRequest request) {
            return base.Channel.SetAppServerLogLevelAsync(request);
        }
        
        /// <summary>
        /// Sends the level name as a string inside SetAppServerLogLevelRequest; the response
        /// wrapper is handed back to the caller, and this class reads nothing from it.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetAppServerLogLevelResponse> SetAppServerLogLevelAsync(string newLogLevel) {
            AppServerReference.SetAppServerLogLevelRequest inValue = new AppServerReference.SetAppServerLogLevelRequest();
            inValue.newLogLevel = newLogLevel;
            return ((AppServerReference.Server1)(this)).SetAppServerLogLevelAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetPruningSettingsResponse> AppServerReference.Server1.SetPruningSettingsAsync(AppServerReference.SetPruningSettingsRequest request) {
            return base.Channel.SetPruningSettingsAsync(request);
        }
        
        /// <summary>
        /// Wraps the PruneSettings object in the rps field of the request and forwards it; like the
        /// other setters, this gives the caller the response wrapper rather than a success flag.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetPruningSettingsResponse> SetPruningSettingsAsync(AppServerReference.PruneSettings rps) {
            AppServerReference.SetPruningSettingsRequest inValue = new AppServerReference.SetPruningSettingsRequest();
            inValue.rps = rps;
            return ((AppServerReference.Server1)(this)).SetPruningSettingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddSavedReportCacheEntryResponse> AppServerReference.Server1.AddSavedReportCacheEntryAsync(AppServerReference.AddSavedReportCacheEntryRequest request) {
            return base.Channel.AddSavedReportCacheEntryAsync(request);
        }
        
        /// <summary>
        /// Sends the saved report id and the cache file name together in one request. The id is a
        /// plain int, so no lookup or existence check happens here, and any duplicate entry for the
        /// same id is for the service to handle.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddSavedReportCacheEntryResponse> AddSavedReportCacheEntryAsync(int savedreport_id, string cacheFileName) {
            AppServerReference.AddSavedReportCacheEntryRequest inValue = new AppServerReference.AddSavedReportCacheEntryRequest();
            inValue.savedreport_id = savedreport_id;
            inValue.cacheFileName = cacheFileName;
            return ((AppServerReference.Server1)(this)).AddSavedReportCacheEntryAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSharedReportsResponse> AppServerReference.Server1.GetSharedReportsAsync(AppServerReference.GetSharedReportsRequest request) {
            return base.Channel.GetSharedReportsAsync(request);
        }
        
        /// <summary>
        /// Lists shared reports; as with the other parameterless operations, an empty request
        /// object is still constructed because the contract expects a message.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSharedReportsResponse> GetSharedReportsAsync() {
            AppServerReference.GetSharedReportsRequest inValue = new AppServerReference.GetSharedReportsRequest();
            return ((AppServerReference.Server1)(this)).GetSharedReportsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailDashboardResponse> AppServerReference.Server1.MailDashboardAsync(AppServerReference.MailDashboardRequest request) {
            return base.Channel.MailDashboardAsync(request);
        }
        
        /// <summary>
        /// Mails a dashboard, chosen by view name, to the given addresses. fileTypes is a single
        /// string, so several file types have to be encoded in it in whatever form the service
        /// parses. The addresses array is not checked for null, empty or duplicate entries before
        /// sending.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailDashboardResponse> MailDashboardAsync(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] addresses) {
            AppServerReference.MailDashboardRequest inValue = new AppServerReference.MailDashboardRequest();
            inValue.viewName = viewName;
            inValue.messageBody = messageBody;
            inValue.fileTypes = fileTypes;
            inValue.includeReportURL = includeReportURL;
            inValue.addresses = addresses;
            return ((AppServerReference.Server1)(this)).MailDashboardAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailDashboardInfoResponse> AppServerReference.Server1.MailDashboardInfoAsync(AppServerReference.MailDashboardInfoRequest request) {
            return base.Channel.MailDashboardInfoAsync(request);
        }
        
        /// <summary>
        /// Same mailing operation, keyed by a DashboardInfo object instead of a view name and
        /// without a message body; this request names its recipient field addresses, while the
        /// detailed variant below uses addressees, so assignments must follow each request type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailDashboardInfoResponse> MailDashboardInfoAsync(AppServerReference.DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addresses) {
            AppServerReference.MailDashboardInfoRequest inValue = new AppServerReference.MailDashboardInfoRequest();
            inValue.dashboardInfo = dashboardInfo;
            inValue.fileTypes = fileTypes;
            inValue.includeReportURL = includeReportURL;
            inValue.addresses = addresses;
            return ((AppServerReference.Server1)(this)).MailDashboardInfoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailDashboardInfoDetailedResponse> AppServerReference.Server1.MailDashboardInfoDetailedAsync(AppServerReference.MailDashboardInfoDetailedRequest request) {
            return base.Channel.MailDashboardInfoDetailedAsync(request);
        }
        
        /// <summary>
        /// Adds subject and messageBody to the DashboardInfo form; the recipient list goes into the
        /// addressees field of this request type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailDashboardInfoDetailedResponse> MailDashboardInfoDetailedAsync(AppServerReference.DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addressees) {
            AppServerReference.MailDashboardInfoDetailedRequest inValue = new AppServerReference.MailDashboardInfoDetailedRequest();
            inValue.dashboardInfo = dashboardInfo;
            inValue.subject = subject;
            inValue.messageBody = messageBody;
            inValue.fileTypes = fileTypes;
            inValue.includeReportURL = includeReportURL;
            inValue.addressees = addressees;
            return ((AppServerReference.Server1)(this)).MailDashboardInfoDetailedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardEmailingScheduleResponse> AppServerReference.Server1.GetDashboardEmailingScheduleAsync(AppServerReference.GetDashboardEmailingScheduleRequest request) {
            return base.Channel.GetDashboardEmailingScheduleAsync(request);
        }
        
        /// <summary>
        /// Looks up a dashboard's emailing schedule by view name; the schedule comes back inside
        /// GetDashboardEmailingScheduleResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardEmailingScheduleResponse> GetDashboardEmailingScheduleAsync(string viewName) {
            AppServerReference.GetDashboardEmailingScheduleRequest inValue = new AppServerReference.GetDashboardEmailingScheduleRequest();
            inValue.viewName = viewName;
            return ((AppServerReference.Server1)(this)).GetDashboardEmailingScheduleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetDashboardEmailingScheduleResponse> AppServerReference.Server1.SetDashboardEmailingScheduleAsync(AppServerReference.SetDashboardEmailingScheduleRequest request) {
            return base.Channel.SetDashboardEmailingScheduleAsync(request);
        }
        
        /// <summary>
        /// Sends a DashboardEmailingSchedule object; the parameter and the request field are both
        /// named reportEmailingSchedule, so edits must follow the request type's field name rather
        /// than the operation name.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetDashboardEmailingScheduleResponse> SetDashboardEmailingScheduleAsync(AppServerReference.DashboardEmailingSchedule reportEmailingSchedule) {
            AppServerReference.SetDashboardEmailingScheduleRequest inValue = new AppServerReference.SetDashboardEmailingScheduleRequest();
            inValue.reportEmailingSchedule = reportEmailingSchedule;
            return ((AppServerReference.Server1)(this)).SetDashboardEmailingScheduleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailReportResponse> AppServerReference.Server1.MailReportAsync(AppServerReference.MailReportRequest request) {
            return base.Channel.MailReportAsync(request);
        }
        
        /// <summary>
        /// Mails a report identified by reportGUID, a string, with its query criteria passed as an
        /// array of the declared key-value type. savedReportDescription is sent whatever
        /// includeReportDescription says, because the two are copied independently.
        /// zipFilesWhenSizeOver carries an EZipEmailFileLimits value for the service to apply.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailReportResponse> MailReportAsync(string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            AppServerReference.MailReportRequest inValue = new AppServerReference.MailReportRequest();
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            inValue.fileTypes = fileTypes;
            inValue.includeCriteria = includeCriteria;
            inValue.includeReportDescription = includeReportDescription;
            inValue.savedReportDescription = savedReportDescription;
            inValue.includeReportURL = includeReportURL;
            inValue.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            inValue.addressees = addressees;
            return ((AppServerReference.Server1)(this)).MailReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailTestEmailMessageResponse> AppServerReference.Server1.MailTestEmailMessageAsync(AppServerReference.MailTestEmailMessageRequest request) {
            return base.Channel.MailTestEmailMessageAsync(request);
        }
        
        /// <summary>
        /// Sends a test message using the server settings given as arguments rather than stored
        /// ones. port travels as a string, and requireSSL, startTLS and sendAnon are three separate
        /// flags forwarded without any check that their combination is consistent.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailTestEmailMessageResponse> MailTestEmailMessageAsync(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress) {
            AppServerReference.MailTestEmailMessageRequest inValue = new AppServerReference.MailTestEmailMessageRequest();
            inValue.mailServerName = mailServerName;
            inValue.subject = subject;
            inValue.port = port;
            inValue.accountName = accountName;
            inValue.password = password;
            inValue.messageBody = messageBody;
            inValue.fromEmail = fromEmail;
            inValue.fromName = fromName;
            inValue.requireSSL = requireSSL;
            inValue.startTLS = startTLS;
            inValue.sendAnon = sendAnon;
            inValue.toAddress = toAddress;
            return ((AppServerReference.Server1)(this)).MailTestEmailMessageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailReportDetailedResponse> AppServerReference.Server1.MailReportDetailedAsync(AppServerReference.MailReportDetailedRequest request) {
            return base.Channel.MailReportDetailedAsync(request);
        }
        
        /// <summary>
        /// Extends MailReportAsync with reportName, subject and messageBody, and uses
        /// reportDescription where that method uses savedReportDescription; all twelve arguments
        /// are copied one to one into request fields of the same names.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailReportDetailedResponse> MailReportDetailedAsync(string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            AppServerReference.MailReportDetailedRequest inValue = new AppServerReference.MailReportDetailedRequest();
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            inValue.reportName = reportName;
            inValue.subject = subject;
            inValue.messageBody = messageBody;
            inValue.fileTypes = fileTypes;
            inValue.includeCriteria = includeCriteria;
            inValue.includeReportDescription = includeReportDescription;
            inValue.reportDescription = reportDescription;
            inValue.includeReportURL = includeReportURL;
            inValue.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            inValue.addressees = addressees;
            return ((AppServerReference.Server1)(this)).MailReportDetailedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailReportDetailedWithDetailsResponse> AppServerReference.Server1.MailReportDetailedWithDetailsAsync(AppServerReference.MailReportDetailedWithDetailsRequest request) {
            return base.Channel.MailReportDetailedWithDetailsAsync(request);
        }
        
        /// <summary>
        /// Carries two criteria arrays of the same declared type, criteria and criteriaDetail,
        /// alongside reportGUID and reportDetailGuid. Because the types match, swapping the two
        /// arrays at a call site still compiles, so argument order matters. Recipients go into the
        /// addresses field here, not addressees.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailReportDetailedWithDetailsResponse> MailReportDetailedWithDetailsAsync(string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria, string reportName, string reportDetailGuid, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses) {
            AppServerReference.MailReportDetailedWithDetailsRequest inValue = new AppServerReference.MailReportDetailedWithDetailsRequest();
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            inValue.reportName = reportName;
            inValue.reportDetailGuid = reportDetailGuid;
            inValue.criteriaDetail = criteriaDetail;
            inValue.subject = subject;
            inValue.messageBody = messageBody;
            inValue.fileTypes = fileTypes;
            inValue.includeCriteria = includeCriteria;
            inValue.includeReportDescription = includeReportDescription;
            inValue.reportDescription = reportDescription;
            inValue.includeReportURL = includeReportURL;
            inValue.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            inValue.addresses = addresses;
            return ((AppServerReference.Server1)(this)).MailReportDetailedWithDetailsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailSavedReportResponse> AppServerReference.Server1.MailSavedReportAsync(AppServerReference.MailSavedReportRequest request) {
            return base.Channel.MailSavedReportAsync(request);
        }
        
        /// <summary>
        /// Mails a stored report by its int id instead of a GUID and criteria; this request type
        /// spells its flag includeReportUrl, while the other report-mailing requests use
        /// includeReportURL.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailSavedReportResponse> MailSavedReportAsync(int savedReportId, string mailedReportName, string fileTypes, bool includeReportUrl, AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            AppServerReference.MailSavedReportRequest inValue = new AppServerReference.MailSavedReportRequest();
            inValue.savedReportId = savedReportId;
            inValue.mailedReportName = mailedReportName;
            inValue.fileTypes = fileTypes;
            inValue.includeReportUrl = includeReportUrl;
            inValue.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            inValue.addressees = addressees;
            return ((AppServerReference.Server1)(this)).MailSavedReportAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailSavedReportWithSubjectResponse> AppServerReference.Server1.MailSavedReportWithSubjectAsync(AppServerReference.MailSavedReportWithSubjectRequest request) {
            return base.Channel.MailSavedReportWithSubjectAsync(request);
        }
        
        /// <summary>
        /// Same as MailSavedReportAsync plus subject and messageBody; the remaining six arguments
        /// go into request fields of the same names.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailSavedReportWithSubjectResponse> MailSavedReportWithSubjectAsync(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportUrl, AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addressees) {
            AppServerReference.MailSavedReportWithSubjectRequest inValue = new AppServerReference.MailSavedReportWithSubjectRequest();
            inValue.savedReportId = savedReportId;
            inValue.mailedReportName = mailedReportName;
            inValue.subject = subject;
            inValue.messageBody = messageBody;
            inValue.fileTypes = fileTypes;
            inValue.includeReportUrl = includeReportUrl;
            inValue.zipFilesWhenSizeOver = zipFilesWhenSizeOver;
            inValue.addressees = addressees;
            return ((AppServerReference.Server1)(this)).MailSavedReportWithSubjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.MailScheduledObjectResponse> AppServerReference.Server1.MailScheduledObjectAsync(AppServerReference.MailScheduledObjectRequest request) {
            return base.Channel.MailScheduledObjectAsync(request);
        }
        
        /// <summary>
        /// Takes only two ints, commandObjectId and requestId. Unlike the export methods further
        /// down, requestId here is a non-nullable int, so a caller must always supply a concrete
        /// number, and what that number means is up to the service.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.MailScheduledObjectResponse> MailScheduledObjectAsync(int commandObjectId, int requestId) {
            AppServerReference.MailScheduledObjectRequest inValue = new AppServerReference.MailScheduledObjectRequest();
            inValue.commandObjectId = commandObjectId;
            inValue.requestId = requestId;
            return ((AppServerReference.Server1)(this)).MailScheduledObjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.EncryptPasswordResponse> AppServerReference.Server1.EncryptPasswordAsync(AppServerReference.EncryptPasswordRequest request) {
            return base.Channel.EncryptPasswordAsync(request);
        }
        
        /// <summary>
        /// Sends the password string exactly as given in EncryptPasswordRequest and returns the
        /// response object; the client does not transform it.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EncryptPasswordResponse> EncryptPasswordAsync(string password) {
            AppServerReference.EncryptPasswordRequest inValue = new AppServerReference.EncryptPasswordRequest();
            inValue.password = password;
            return ((AppServerReference.Server1)(this)).EncryptPasswordAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetEmailingScheduleResponse> AppServerReference.Server1.SetEmailingScheduleAsync(AppServerReference.SetEmailingScheduleRequest request) {
            return base.Channel.SetEmailingScheduleAsync(request);
        }
        
        /// <summary>
        /// Stores an EmailingSchedule object. GetEmailingScheduleAsync below reads a schedule back
        /// by an int command object id, not by passing the schedule object.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetEmailingScheduleResponse> SetEmailingScheduleAsync(AppServerReference.EmailingSchedule emailingSchedule) {
            AppServerReference.SetEmailingScheduleRequest inValue = new AppServerReference.SetEmailingScheduleRequest();
            inValue.emailingSchedule = emailingSchedule;
            return ((AppServerReference.Server1)(this)).SetEmailingScheduleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleResponse> AppServerReference.Server1.GetEmailingScheduleAsync(AppServerReference.GetEmailingScheduleRequest request) {
            return base.Channel.GetEmailingScheduleAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleResponse> GetEmailingScheduleAsync(int emailedObjectCommandObjectId) {
            AppServerReference.GetEmailingScheduleRequest inValue = new AppServerReference.GetEmailingScheduleRequest();
            inValue.emailedObjectCommandObjectId = emailedObjectCommandObjectId;
            return ((AppServerReference.Server1)(this)).GetEmailingScheduleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardEmailingScheduleListResponse> AppServerReference.Server1.GetDashboardEmailingScheduleListAsync(AppServerReference.GetDashboardEmailingScheduleListRequest request) {
            return base.Channel.GetDashboardEmailingScheduleListAsync(request);
        }
        
        /// <summary>
        /// Lists dashboard emailing schedules for one commandObjectId.
        /// GetEmailingScheduleDetailsAsync takes the same kind of int key, while
        /// GetEmailingScheduleListAsync is keyed by reportDerivedTypeId instead.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardEmailingScheduleListResponse> GetDashboardEmailingScheduleListAsync(int commandObjectId) {
            AppServerReference.GetDashboardEmailingScheduleListRequest inValue = new AppServerReference.GetDashboardEmailingScheduleListRequest();
            inValue.commandObjectId = commandObjectId;
            return ((AppServerReference.Server1)(this)).GetDashboardEmailingScheduleListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleDetailsResponse> AppServerReference.Server1.GetEmailingScheduleDetailsAsync(AppServerReference.GetEmailingScheduleDetailsRequest request) {
            return base.Channel.GetEmailingScheduleDetailsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleDetailsResponse> GetEmailingScheduleDetailsAsync(int commandObjectId) {
            AppServerReference.GetEmailingScheduleDetailsRequest inValue = new AppServerReference.GetEmailingScheduleDetailsRequest();
            inValue.commandObjectId = commandObjectId;
            return ((AppServerReference.Server1)(this)).GetEmailingScheduleDetailsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleListResponse> AppServerReference.Server1.GetEmailingScheduleListAsync(AppServerReference.GetEmailingScheduleListRequest request) {
            return base.Channel.GetEmailingScheduleListAsync(request);
        }
        
        /// <summary>
        /// The int here is reportDerivedTypeId, not a command object id; both are plain ints, so
        /// passing the wrong one compiles without complaint, and call sites must check which id
        /// they hold.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleListResponse> GetEmailingScheduleListAsync(int reportDerivedTypeId) {
            AppServerReference.GetEmailingScheduleListRequest inValue = new AppServerReference.GetEmailingScheduleListRequest();
            inValue.reportDerivedTypeId = reportDerivedTypeId;
            return ((AppServerReference.Server1)(this)).GetEmailingScheduleListAsync(inValue);
        }
        
        /// <summary>
        /// Delete is a direct operation: the int goes straight to the channel and the returned Task
        /// has no value, so success is known only when it completes without an exception.
        /// </summary>
        public System.Threading.Tasks.Task DeleteEmailingScheduleAsync(int commandObjectId) {
            return base.Channel.DeleteEmailingScheduleAsync(commandObjectId);
        }
        
        /// <summary>
        /// Like the delete call above, this forwards a single int and returns a valueless Task;
        /// whether the task waits for the report run or only for the request is decided by the
        /// service.
        /// </summary>
        public System.Threading.Tasks.Task RunScheduledReportAsync(int commandObjectId) {
            return base.Channel.RunScheduledReportAsync(commandObjectId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateDefaultUNCPathForScheduleResponse> AppServerReference.Server1.UpdateDefaultUNCPathForScheduleAsync(AppServerReference.UpdateDefaultUNCPathForScheduleRequest request) {
            return base.Channel.UpdateDefaultUNCPathForScheduleAsync(request);
        }
        
        /// <summary>
        /// Sends a new default UNC path for schedules as a raw string; no path syntax check happens
        /// here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateDefaultUNCPathForScheduleResponse> UpdateDefaultUNCPathForScheduleAsync(string uncPath) {
            AppServerReference.UpdateDefaultUNCPathForScheduleRequest inValue = new AppServerReference.UpdateDefaultUNCPathForScheduleRequest();
            inValue.uncPath = uncPath;
            return ((AppServerReference.Server1)(this)).UpdateDefaultUNCPathForScheduleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportScheduleObjectResponse> AppServerReference.Server1.ExportScheduleObjectAsync(AppServerReference.ExportScheduleObjectRequest request) {
            return base.Channel.ExportScheduleObjectAsync(request);
        }
        
        /// <summary>
        /// requestId is int?, so null is a valid argument and is copied into the request as null;
        /// scheduleCommandObjectId is a required int.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportScheduleObjectResponse> ExportScheduleObjectAsync(int scheduleCommandObjectId, int? requestId) {
            AppServerReference.ExportScheduleObjectRequest inValue = new AppServerReference.ExportScheduleObjectRequest();
            inValue.scheduleCommandObjectId = scheduleCommandObjectId;
            inValue.requestId = requestId;
            return ((AppServerReference.Server1)(this)).ExportScheduleObjectAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportScheduleObjectAltaVexResponse> AppServerReference.Server1.ExportScheduleObjectAltaVexAsync(AppServerReference.ExportScheduleObjectAltaVexRequest request) {
            return base.Channel.ExportScheduleObjectAltaVexAsync(request);
        }
        
        /// <summary>
        /// Takes the same two arguments as ExportScheduleObjectAsync but builds a different request
        /// type and calls a different contract operation; that choice is the only difference
        /// between the two methods.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportScheduleObjectAltaVexResponse> ExportScheduleObjectAltaVexAsync(int scheduleCommandObjectId, int? requestId) {
            AppServerReference.ExportScheduleObjectAltaVexRequest inValue = new AppServerReference.ExportScheduleObjectAltaVexRequest();
            inValue.scheduleCommandObjectId = scheduleCommandObjectId;
            inValue.requestId = requestId;
            return ((AppServerReference.Server1)(this)).ExportScheduleObjectAltaVexAsync(inValue);
        }
        
        /// <summary>
        /// Takes two flags and returns an EnumExportProviderConfiguration value directly, with no
        /// request or response wrapper. Both bools are positional, so swapping exportEnabled and
        /// exportProviderEnabled at a call site compiles without warning.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EnumExportProviderConfiguration> GetConfigurationProviderAsync(bool exportEnabled, bool exportProviderEnabled) {
            return base.Channel.GetConfigurationProviderAsync(exportEnabled, exportProviderEnabled);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportSavedReportAltaVexResponse> AppServerReference.Server1.ExportSavedReportAltaVexAsync(AppServerReference.ExportSavedReportAltaVexRequest request) {
            return base.Channel.ExportSavedReportAltaVexAsync(request);
        }
        
        /// <summary>
        /// Both savedReportId and sharedReportId are always copied into the request, along with the
        /// exportType enum value and an optional requestId; the client does not check which of the
        /// two ids is meaningful.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportSavedReportAltaVexResponse> ExportSavedReportAltaVexAsync(int savedReportId, int sharedReportId, AppServerReference.EAltaVexExportType exportType, int? requestId) {
            AppServerReference.ExportSavedReportAltaVexRequest inValue = new AppServerReference.ExportSavedReportAltaVexRequest();
            inValue.savedReportId = savedReportId;
            inValue.sharedReportId = sharedReportId;
            inValue.exportType = exportType;
            inValue.requestId = requestId;
            return ((AppServerReference.Server1)(this)).ExportSavedReportAltaVexAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportSavedReportDetailsAltaVexResponse> AppServerReference.Server1.ExportSavedReportDetailsAltaVexAsync(AppServerReference.ExportSavedReportDetailsAltaVexRequest request) {
            return base.Channel.ExportSavedReportDetailsAltaVexAsync(request);
        }
        
        /// <summary>
        /// Adds detailPage, an int, and detailData, a string, to the saved-report export.
        /// detailData is passed through unchanged and is not inspected here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportSavedReportDetailsAltaVexResponse> ExportSavedReportDetailsAltaVexAsync(int savedReportId, int sharedReportId, int detailPage, string detailData, AppServerReference.EAltaVexExportType exportType, int? requestId) {
            AppServerReference.ExportSavedReportDetailsAltaVexRequest inValue = new AppServerReference.ExportSavedReportDetailsAltaVexRequest();
            inValue.savedReportId = savedReportId;
            inValue.sharedReportId = sharedReportId;
            inValue.detailPage = detailPage;
            inValue.detailData = detailData;
            inValue.exportType = exportType;
            inValue.requestId = requestId;
            return ((AppServerReference.Server1)(this)).ExportSavedReportDetailsAltaVexAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAdditionalInfoExportReportResponse> AppServerReference.Server1.GetAdditionalInfoExportReportAsync(AppServerReference.GetAdditionalInfoExportReportRequest request) {
            return base.Channel.GetAdditionalInfoExportReportAsync(request);
        }
        
        /// <summary>
        /// Sends a whole SavedReport object plus the loadReportData flag, both copied as given;
        /// what extra information comes back is defined by the response type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAdditionalInfoExportReportResponse> GetAdditionalInfoExportReportAsync(AppServerReference.SavedReport sr, bool loadReportData) {
            AppServerReference.GetAdditionalInfoExportReportRequest inValue = new AppServerReference.GetAdditionalInfoExportReportRequest();
            inValue.sr = sr;
            inValue.loadReportData = loadReportData;
            return ((AppServerReference.Server1)(this)).GetAdditionalInfoExportReportAsync(inValue);
        }
        
        /// <summary>
        /// As an explicit implementation, this member is reachable only through a Server1
        /// reference, for example
        /// ((AppServerReference.Server1)client).UNCExportSingleReportAsync(request), with the
        /// caller building the UNCExportSingleReportRequest.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UNCExportSingleReportResponse> AppServerReference.Server1.UNCExportSingleReportAsync(AppServerReference.UNCExportSingleReportRequest request) {
            // Forwards the request message to the shared channel like the other members here; if
            // that channel has faulted, this call and all later calls through the same client
            // fail.
            return base.Channel.UNCExportSingleReportAsync(request);
        }
    }
}
