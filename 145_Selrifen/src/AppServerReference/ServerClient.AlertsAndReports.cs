/*
 * Exposes the alert, alert-template, dashboard, report and scheduling operations of the Server1
 * service contract as task-returning methods on ServerClient, a WCF client built on ClientBase.
 * Most operations come in pairs: a public method takes plain arguments, copies them into a new
 * request object, and casts this to Server1 to reach the second member. That second member is an
 * explicit interface implementation that hands the request unchanged to base.Channel. Four
 * operations skip the request wrapper and call the channel directly. No method keeps state of its
 * own; all share the channel owned by the ClientBase instance, and none awaits, checks or changes
 * what it passes on or returns.
 */
namespace AppServerReference {
    public partial class ServerClient : System.ServiceModel.ClientBase<AppServerReference.Server1>, AppServerReference.Server1 {
        
        /// <summary>
        /// Explicit implementation of the contract member, so it can only be reached through a
        /// Server1 reference. The EditorBrowsable Advanced attribute keeps it out of default member
        /// lists in editors that honour it, which steers callers to the string overload below. It
        /// returns the channel's task as is, without awaiting it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTextKeysAndDefaultsResponse> AppServerReference.Server1.GetTextKeysAndDefaultsAsync(AppServerReference.GetTextKeysAndDefaultsRequest request) {
            return base.Channel.GetTextKeysAndDefaultsAsync(request);
        }
        
        /// <summary>
        /// Wraps fileText in a new request. A null or empty fileText is copied as is, because
        /// nothing here checks it.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTextKeysAndDefaultsResponse> GetTextKeysAndDefaultsAsync(string fileText) {
            AppServerReference.GetTextKeysAndDefaultsRequest inValue = new AppServerReference.GetTextKeysAndDefaultsRequest();
            inValue.fileText = fileText;
            // The cast to Server1 is what makes the explicit member callable. Without it, the name
            // resolves only to this public overload, which takes a string rather than a request,
            // and the call would not compile.
            return ((AppServerReference.Server1)(this)).GetTextKeysAndDefaultsAsync(inValue);
        }
        
        /// <summary>
        /// Same forwarding as the text-keys member above: the request reaches the channel exactly
        /// as the public overload built it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTemplateFileNameResponse> AppServerReference.Server1.GetTemplateFileNameAsync(AppServerReference.GetTemplateFileNameRequest request) {
            return base.Channel.GetTemplateFileNameAsync(request);
        }
        
        /// <summary>
        /// The AlertConfig argument is the only field set on the request; no other lookup key is
        /// sent.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTemplateFileNameResponse> GetTemplateFileNameAsync(AppServerReference.AlertConfig config) {
            AppServerReference.GetTemplateFileNameRequest inValue = new AppServerReference.GetTemplateFileNameRequest();
            inValue.config = config;
            // The cast routes to the explicit member above rather than back to this overload, so
            // there is no recursion.
            return ((AppServerReference.Server1)(this)).GetTemplateFileNameAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the set request unchanged. Nothing in this method confirms that the server
        /// stored the file name, so callers must inspect the response or the outcome of the task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetTemplateFileNameResponse> AppServerReference.Server1.SetTemplateFileNameAsync(AppServerReference.SetTemplateFileNameRequest request) {
            return base.Channel.SetTemplateFileNameAsync(request);
        }
        
        /// <summary>
        /// Both config and fileName are filled in before the request is handed on, and the request
        /// is not touched after that.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetTemplateFileNameResponse> SetTemplateFileNameAsync(AppServerReference.AlertConfig config, string fileName) {
            AppServerReference.SetTemplateFileNameRequest inValue = new AppServerReference.SetTemplateFileNameRequest();
            inValue.config = config;
            inValue.fileName = fileName;
            return ((AppServerReference.Server1)(this)).SetTemplateFileNameAsync(inValue);
        }
        
        /// <summary>
        /// Getter counterpart of SetTemplateUserStringsAsync; it sends the same kind of AlertConfig
        /// argument.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTemplateUserStringsResponse> AppServerReference.Server1.GetTemplateUserStringsAsync(AppServerReference.GetTemplateUserStringsRequest request) {
            return base.Channel.GetTemplateUserStringsAsync(request);
        }
        
        /// <summary>
        /// Only config is copied into the request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTemplateUserStringsResponse> GetTemplateUserStringsAsync(AppServerReference.AlertConfig config) {
            AppServerReference.GetTemplateUserStringsRequest inValue = new AppServerReference.GetTemplateUserStringsRequest();
            inValue.config = config;
            return ((AppServerReference.Server1)(this)).GetTemplateUserStringsAsync(inValue);
        }
        
        /// <summary>
        /// Passes the user-strings request to the channel without inspecting the array it carries.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetTemplateUserStringsResponse> AppServerReference.Server1.SetTemplateUserStringsAsync(AppServerReference.SetTemplateUserStringsRequest request) {
            return base.Channel.SetTemplateUserStringsAsync(request);
        }
        
        /// <summary>
        /// userStrings is an array of string key/value pairs placed on the request as given. A null
        /// array, an empty array or duplicate keys all pass through this layer unchecked.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetTemplateUserStringsResponse> SetTemplateUserStringsAsync(AppServerReference.AlertConfig config, AppServerReference.KeyValuePairOfstringstring[] userStrings) {
            AppServerReference.SetTemplateUserStringsRequest inValue = new AppServerReference.SetTemplateUserStringsRequest();
            inValue.config = config;
            inValue.userStrings = userStrings;
            return ((AppServerReference.Server1)(this)).SetTemplateUserStringsAsync(inValue);
        }
        
        /// <summary>
        /// Even though this operation has no input, it still goes through a request object, so its
        /// call path matches the other wrapped members.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAlertConfigTypesResponse> AppServerReference.Server1.GetAlertConfigTypesAsync(AppServerReference.GetAlertConfigTypesRequest request) {
            return base.Channel.GetAlertConfigTypesAsync(request);
        }
        
        /// <summary>
        /// Builds an empty request because the operation takes no arguments, then dispatches it
        /// through the interface cast.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAlertConfigTypesResponse> GetAlertConfigTypesAsync() {
            AppServerReference.GetAlertConfigTypesRequest inValue = new AppServerReference.GetAlertConfigTypesRequest();
            return ((AppServerReference.Server1)(this)).GetAlertConfigTypesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the add request to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddAlertConfigResponse> AppServerReference.Server1.AddAlertConfigAsync(AppServerReference.AddAlertConfigRequest request) {
            return base.Channel.AddAlertConfigAsync(request);
        }
        
        /// <summary>
        /// Add and update each send a single AlertConfig. Only the operation called decides which
        /// action the server applies; nothing in the request marks it.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddAlertConfigResponse> AddAlertConfigAsync(AppServerReference.AlertConfig config) {
            AppServerReference.AddAlertConfigRequest inValue = new AppServerReference.AddAlertConfigRequest();
            inValue.config = config;
            return ((AppServerReference.Server1)(this)).AddAlertConfigAsync(inValue);
        }
        
        /// <summary>
        /// Update path for an alert configuration, forwarded like every other explicit member.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateAlertConfigResponse> AppServerReference.Server1.UpdateAlertConfigAsync(AppServerReference.UpdateAlertConfigRequest request) {
            return base.Channel.UpdateAlertConfigAsync(request);
        }
        
        /// <summary>
        /// Mirrors AddAlertConfigAsync field for field; only the request and response types differ.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateAlertConfigResponse> UpdateAlertConfigAsync(AppServerReference.AlertConfig config) {
            AppServerReference.UpdateAlertConfigRequest inValue = new AppServerReference.UpdateAlertConfigRequest();
            inValue.config = config;
            return ((AppServerReference.Server1)(this)).UpdateAlertConfigAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the empty outcome-types request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAlertOutcomeTypesResponse> AppServerReference.Server1.GetAlertOutcomeTypesAsync(AppServerReference.GetAlertOutcomeTypesRequest request) {
            return base.Channel.GetAlertOutcomeTypesAsync(request);
        }
        
        /// <summary>
        /// No input, so an empty request is sent, just as in GetAlertConfigTypesAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAlertOutcomeTypesResponse> GetAlertOutcomeTypesAsync() {
            AppServerReference.GetAlertOutcomeTypesRequest inValue = new AppServerReference.GetAlertOutcomeTypesRequest();
            return ((AppServerReference.Server1)(this)).GetAlertOutcomeTypesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the lookup by id to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAlertConfigByIdResponse> AppServerReference.Server1.GetAlertConfigByIdAsync(AppServerReference.GetAlertConfigByIdRequest request) {
            return base.Channel.GetAlertConfigByIdAsync(request);
        }
        
        /// <summary>
        /// alertconfig_id goes into the request field of the same name. Any int, including zero or
        /// a negative value, is sent without a range check.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAlertConfigByIdResponse> GetAlertConfigByIdAsync(int alertconfig_id) {
            AppServerReference.GetAlertConfigByIdRequest inValue = new AppServerReference.GetAlertConfigByIdRequest();
            inValue.alertconfig_id = alertconfig_id;
            return ((AppServerReference.Server1)(this)).GetAlertConfigByIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the request for data on all alerts.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAlertDataForAllAlertsResponse> AppServerReference.Server1.GetAlertDataForAllAlertsAsync(AppServerReference.GetAlertDataForAllAlertsRequest request) {
            return base.Channel.GetAlertDataForAllAlertsAsync(request);
        }
        
        /// <summary>
        /// Takes no filter, so the request is built empty.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAlertDataForAllAlertsResponse> GetAlertDataForAllAlertsAsync() {
            AppServerReference.GetAlertDataForAllAlertsRequest inValue = new AppServerReference.GetAlertDataForAllAlertsRequest();
            return ((AppServerReference.Server1)(this)).GetAlertDataForAllAlertsAsync(inValue);
        }
        
        /// <summary>
        /// This operation takes the id directly and the channel returns a bare int. There is no
        /// request or response wrapper and no explicit member to route through; this public method
        /// itself implements the contract member.
        /// </summary>
        public System.Threading.Tasks.Task<int> DeleteAlertConfigByIdAsync(int alertconfig_id) {
            return base.Channel.DeleteAlertConfigByIdAsync(alertconfig_id);
        }
        
        /// <summary>
        /// Forwards the fired-alerts query for one configuration.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetFiredAlertsByConfigIdResponse> AppServerReference.Server1.GetFiredAlertsByConfigIdAsync(AppServerReference.GetFiredAlertsByConfigIdRequest request) {
            return base.Channel.GetFiredAlertsByConfigIdAsync(request);
        }
        
        /// <summary>
        /// Same id field name as GetAlertConfigByIdAsync, but wrapped in a different request type,
        /// so the two requests cannot be swapped.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetFiredAlertsByConfigIdResponse> GetFiredAlertsByConfigIdAsync(int alertconfig_id) {
            AppServerReference.GetFiredAlertsByConfigIdRequest inValue = new AppServerReference.GetFiredAlertsByConfigIdRequest();
            inValue.alertconfig_id = alertconfig_id;
            return ((AppServerReference.Server1)(this)).GetFiredAlertsByConfigIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the unfiltered fired-alerts query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetFiredAlertsResponse> AppServerReference.Server1.GetFiredAlertsAsync(AppServerReference.GetFiredAlertsRequest request) {
            return base.Channel.GetFiredAlertsAsync(request);
        }
        
        /// <summary>
        /// Parameterless counterpart of GetFiredAlertsByConfigIdAsync; it sends an empty request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetFiredAlertsResponse> GetFiredAlertsAsync() {
            AppServerReference.GetFiredAlertsRequest inValue = new AppServerReference.GetFiredAlertsRequest();
            return ((AppServerReference.Server1)(this)).GetFiredAlertsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the add-alert request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddAlertResponse> AppServerReference.Server1.AddAlertAsync(AppServerReference.AddAlertRequest request) {
            return base.Channel.AddAlertAsync(request);
        }
        
        /// <summary>
        /// Sends an Alert rather than an AlertConfig; the two types are distinct and are not
        /// converted here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddAlertResponse> AddAlertAsync(AppServerReference.Alert alert) {
            AppServerReference.AddAlertRequest inValue = new AppServerReference.AddAlertRequest();
            inValue.alert = alert;
            return ((AppServerReference.Server1)(this)).AddAlertAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the calculation launch unchanged and returns as soon as the channel hands back
        /// its task.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.LaunchAlertCalculationResponse> AppServerReference.Server1.LaunchAlertCalculationAsync(AppServerReference.LaunchAlertCalculationRequest request) {
            return base.Channel.LaunchAlertCalculationAsync(request);
        }
        
        /// <summary>
        /// requestId and commandtype travel together in one request. commandtype is free text, so
        /// the server, not this method, decides which values it accepts.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.LaunchAlertCalculationResponse> LaunchAlertCalculationAsync(int requestId, string commandtype) {
            AppServerReference.LaunchAlertCalculationRequest inValue = new AppServerReference.LaunchAlertCalculationRequest();
            inValue.requestId = requestId;
            inValue.commandtype = commandtype;
            return ((AppServerReference.Server1)(this)).LaunchAlertCalculationAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the custom-view request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetCustomViewForReportingResponse> AppServerReference.Server1.SetCustomViewForReportingAsync(AppServerReference.SetCustomViewForReportingRequest request) {
            return base.Channel.SetCustomViewForReportingAsync(request);
        }
        
        /// <summary>
        /// customView is a single string copied into the request without validation.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetCustomViewForReportingResponse> SetCustomViewForReportingAsync(string customView) {
            AppServerReference.SetCustomViewForReportingRequest inValue = new AppServerReference.SetCustomViewForReportingRequest();
            inValue.customView = customView;
            return ((AppServerReference.Server1)(this)).SetCustomViewForReportingAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the customization-list query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationListResponse> AppServerReference.Server1.GetDashboardCustomizationListAsync(AppServerReference.GetDashboardCustomizationListRequest request) {
            return base.Channel.GetDashboardCustomizationListAsync(request);
        }
        
        /// <summary>
        /// sid and rolename are both copied, in that order; neither is checked for null or empty
        /// here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationListResponse> GetDashboardCustomizationListAsync(string sid, string rolename) {
            AppServerReference.GetDashboardCustomizationListRequest inValue = new AppServerReference.GetDashboardCustomizationListRequest();
            inValue.sid = sid;
            inValue.rolename = rolename;
            return ((AppServerReference.Server1)(this)).GetDashboardCustomizationListAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the combined customization-and-default query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionResponse> AppServerReference.Server1.GetAllDashboardsCustomizationWithDefaultDefinitionAsync(AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionRequest request) {
            return base.Channel.GetAllDashboardsCustomizationWithDefaultDefinitionAsync(request);
        }
        
        /// <summary>
        /// Takes the same sid and rolename pair as GetDashboardCustomizationListAsync but targets a
        /// different operation and response type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionResponse> GetAllDashboardsCustomizationWithDefaultDefinitionAsync(string sid, string rolename) {
            AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionRequest inValue = new AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionRequest();
            inValue.sid = sid;
            inValue.rolename = rolename;
            return ((AppServerReference.Server1)(this)).GetAllDashboardsCustomizationWithDefaultDefinitionAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the single-customization lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationDTOResponse> AppServerReference.Server1.GetDashboardCustomizationDTOAsync(AppServerReference.GetDashboardCustomizationDTORequest request) {
            return base.Channel.GetDashboardCustomizationDTOAsync(request);
        }
        
        /// <summary>
        /// The lookup is keyed by sid plus an int id, unlike the list queries above, which pair sid
        /// with rolename.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationDTOResponse> GetDashboardCustomizationDTOAsync(string sid, int id) {
            AppServerReference.GetDashboardCustomizationDTORequest inValue = new AppServerReference.GetDashboardCustomizationDTORequest();
            inValue.sid = sid;
            inValue.id = id;
            return ((AppServerReference.Server1)(this)).GetDashboardCustomizationDTOAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the default-customization request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationDefaultResponse> AppServerReference.Server1.GetDashboardCustomizationDefaultAsync(AppServerReference.GetDashboardCustomizationDefaultRequest request) {
            return base.Channel.GetDashboardCustomizationDefaultAsync(request);
        }
        
        /// <summary>
        /// Takes no arguments, so the request is built empty.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationDefaultResponse> GetDashboardCustomizationDefaultAsync() {
            AppServerReference.GetDashboardCustomizationDefaultRequest inValue = new AppServerReference.GetDashboardCustomizationDefaultRequest();
            return ((AppServerReference.Server1)(this)).GetDashboardCustomizationDefaultAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the removal request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.RemoveDashboardCustomizationResponse> AppServerReference.Server1.RemoveDashboardCustomizationAsync(AppServerReference.RemoveDashboardCustomizationRequest request) {
            return base.Channel.RemoveDashboardCustomizationAsync(request);
        }
        
        /// <summary>
        /// Only the int id is sent; no sid accompanies it, unlike the lookup in
        /// GetDashboardCustomizationDTOAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.RemoveDashboardCustomizationResponse> RemoveDashboardCustomizationAsync(int id) {
            AppServerReference.RemoveDashboardCustomizationRequest inValue = new AppServerReference.RemoveDashboardCustomizationRequest();
            inValue.id = id;
            return ((AppServerReference.Server1)(this)).RemoveDashboardCustomizationAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the save request. Its response type is SetDashboardCustomizationResponse1, so
        /// code that handles the result must use that name.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetDashboardCustomizationResponse1> AppServerReference.Server1.SetDashboardCustomizationAsync(AppServerReference.SetDashboardCustomizationRequest request) {
            return base.Channel.SetDashboardCustomizationAsync(request);
        }
        
        /// <summary>
        /// The whole DashboardDTO goes into the request as one field.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetDashboardCustomizationResponse1> SetDashboardCustomizationAsync(AppServerReference.DashboardDTO dashboardDTO) {
            AppServerReference.SetDashboardCustomizationRequest inValue = new AppServerReference.SetDashboardCustomizationRequest();
            inValue.dashboardDTO = dashboardDTO;
            return ((AppServerReference.Server1)(this)).SetDashboardCustomizationAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the report-types query for one dashboard.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse> AppServerReference.Server1.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedRequest request) {
            return base.Channel.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(request);
        }
        
        /// <summary>
        /// Three fields are filled in: sid, rolename and the int idDashboard. The order of
        /// assignment has no effect on what is sent.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse> GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(string sid, string rolename, int idDashboard) {
            AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedRequest inValue = new AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedRequest();
            inValue.sid = sid;
            inValue.rolename = rolename;
            inValue.idDashboard = idDashboard;
            return ((AppServerReference.Server1)(this)).GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(inValue);
        }
        
        /// <summary>
        /// Like DeleteAlertConfigByIdAsync, this calls the channel directly with the string and
        /// gets a bare bool back, with no wrapper types.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsReportTabularTypeAsync(string reportGuid) {
            return base.Channel.IsReportTabularTypeAsync(reportGuid);
        }
        
        /// <summary>
        /// Forwards the report-list query by type id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportListByReportTypeIdResponse> AppServerReference.Server1.GetReportListByReportTypeIdAsync(AppServerReference.GetReportListByReportTypeIdRequest request) {
            return base.Channel.GetReportListByReportTypeIdAsync(request);
        }
        
        /// <summary>
        /// reportTypeId is sent as given, with no range check.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportListByReportTypeIdResponse> GetReportListByReportTypeIdAsync(int reportTypeId) {
            AppServerReference.GetReportListByReportTypeIdRequest inValue = new AppServerReference.GetReportListByReportTypeIdRequest();
            inValue.reportTypeId = reportTypeId;
            return ((AppServerReference.Server1)(this)).GetReportListByReportTypeIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the report-list query by dashboard name.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportListByDashboardNameResponse> AppServerReference.Server1.GetReportListByDashboardNameAsync(AppServerReference.GetReportListByDashboardNameRequest request) {
            return base.Channel.GetReportListByDashboardNameAsync(request);
        }
        
        /// <summary>
        /// Looks reports up by the dashboard's name string rather than by a numeric id.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportListByDashboardNameResponse> GetReportListByDashboardNameAsync(string name) {
            AppServerReference.GetReportListByDashboardNameRequest inValue = new AppServerReference.GetReportListByDashboardNameRequest();
            inValue.name = name;
            return ((AppServerReference.Server1)(this)).GetReportListByDashboardNameAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the derived-types request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportDerivedTypesResponse> AppServerReference.Server1.GetReportDerivedTypesAsync(AppServerReference.GetReportDerivedTypesRequest request) {
            return base.Channel.GetReportDerivedTypesAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request because the operation takes no input.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportDerivedTypesResponse> GetReportDerivedTypesAsync() {
            AppServerReference.GetReportDerivedTypesRequest inValue = new AppServerReference.GetReportDerivedTypesRequest();
            return ((AppServerReference.Server1)(this)).GetReportDerivedTypesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the report lookup by GUID string.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportByGUIDResponse> AppServerReference.Server1.GetReportByGUIDAsync(AppServerReference.GetReportByGUIDRequest request) {
            return base.Channel.GetReportByGUIDAsync(request);
        }
        
        /// <summary>
        /// reportGUID is a plain string. Nothing here checks that it is a well-formed GUID before
        /// it is sent.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportByGUIDResponse> GetReportByGUIDAsync(string reportGUID) {
            AppServerReference.GetReportByGUIDRequest inValue = new AppServerReference.GetReportByGUIDRequest();
            inValue.reportGUID = reportGUID;
            return ((AppServerReference.Server1)(this)).GetReportByGUIDAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the report lookup by numeric id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportByIdResponse> AppServerReference.Server1.GetReportByIdAsync(AppServerReference.GetReportByIdRequest request) {
            return base.Channel.GetReportByIdAsync(request);
        }
        
        /// <summary>
        /// Numeric-id counterpart of GetReportByGUIDAsync, with its own request and response types.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportByIdResponse> GetReportByIdAsync(int reportId) {
            AppServerReference.GetReportByIdRequest inValue = new AppServerReference.GetReportByIdRequest();
            inValue.reportId = reportId;
            return ((AppServerReference.Server1)(this)).GetReportByIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the request for all base types.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllReportBaseTypesResponse> AppServerReference.Server1.GetAllReportBaseTypesAsync(AppServerReference.GetAllReportBaseTypesRequest request) {
            return base.Channel.GetAllReportBaseTypesAsync(request);
        }
        
        /// <summary>
        /// Empty request; the result is unfiltered.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAllReportBaseTypesResponse> GetAllReportBaseTypesAsync() {
            AppServerReference.GetAllReportBaseTypesRequest inValue = new AppServerReference.GetAllReportBaseTypesRequest();
            return ((AppServerReference.Server1)(this)).GetAllReportBaseTypesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the base-type lookup by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportBaseTypeByIdResponse> AppServerReference.Server1.GetReportBaseTypeByIdAsync(AppServerReference.GetReportBaseTypeByIdRequest request) {
            return base.Channel.GetReportBaseTypeByIdAsync(request);
        }
        
        /// <summary>
        /// reportBaseTypeId is the only field set.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportBaseTypeByIdResponse> GetReportBaseTypeByIdAsync(int reportBaseTypeId) {
            AppServerReference.GetReportBaseTypeByIdRequest inValue = new AppServerReference.GetReportBaseTypeByIdRequest();
            inValue.reportBaseTypeId = reportBaseTypeId;
            return ((AppServerReference.Server1)(this)).GetReportBaseTypeByIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the base-type lookup by GUID.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportBaseTypeByGUIDResponse> AppServerReference.Server1.GetReportBaseTypeByGUIDAsync(AppServerReference.GetReportBaseTypeByGUIDRequest request) {
            return base.Channel.GetReportBaseTypeByGUIDAsync(request);
        }
        
        /// <summary>
        /// The field is named reportGUID, as in GetReportByGUIDAsync, but it is carried in a
        /// different request type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportBaseTypeByGUIDResponse> GetReportBaseTypeByGUIDAsync(string reportGUID) {
            AppServerReference.GetReportBaseTypeByGUIDRequest inValue = new AppServerReference.GetReportBaseTypeByGUIDRequest();
            inValue.reportGUID = reportGUID;
            return ((AppServerReference.Server1)(this)).GetReportBaseTypeByGUIDAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the error-sets request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetErrorSetsResponse> AppServerReference.Server1.GetErrorSetsAsync(AppServerReference.GetErrorSetsRequest request) {
            return base.Channel.GetErrorSetsAsync(request);
        }
        
        /// <summary>
        /// Takes no arguments and sends an empty request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetErrorSetsResponse> GetErrorSetsAsync() {
            AppServerReference.GetErrorSetsRequest inValue = new AppServerReference.GetErrorSetsRequest();
            return ((AppServerReference.Server1)(this)).GetErrorSetsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the report-data request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportDataResponse> AppServerReference.Server1.GetReportDataAsync(AppServerReference.GetReportDataRequest request) {
            return base.Channel.GetReportDataAsync(request);
        }
        
        /// <summary>
        /// The criteria array type here is shared by GetReportCriteriaDatesAsync,
        /// TransformBarDataSetAsync, GetReportGroupsAsync and ProcessCriteriaAsync, so one criteria
        /// array can be passed to each of them unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportDataResponse> GetReportDataAsync(string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            AppServerReference.GetReportDataRequest inValue = new AppServerReference.GetReportDataRequest();
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            return ((AppServerReference.Server1)(this)).GetReportDataAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the criteria-dates request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportCriteriaDatesResponse> AppServerReference.Server1.GetReportCriteriaDatesAsync(AppServerReference.GetReportCriteriaDatesRequest request) {
            return base.Channel.GetReportCriteriaDatesAsync(request);
        }
        
        /// <summary>
        /// Same pair of inputs as GetReportDataAsync, a report GUID and a criteria array, sent to a
        /// different operation.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportCriteriaDatesResponse> GetReportCriteriaDatesAsync(string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            AppServerReference.GetReportCriteriaDatesRequest inValue = new AppServerReference.GetReportCriteriaDatesRequest();
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            return ((AppServerReference.Server1)(this)).GetReportCriteriaDatesAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the bar-data transform request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.TransformBarDataSetResponse> AppServerReference.Server1.TransformBarDataSetAsync(AppServerReference.TransformBarDataSetRequest request) {
            return base.Channel.TransformBarDataSetAsync(request);
        }
        
        /// <summary>
        /// This overload takes the most inputs of any here: an ArrayOfXElement, the report GUID and
        /// the criteria array, each copied into its matching field.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.TransformBarDataSetResponse> TransformBarDataSetAsync(AppServerReference.ArrayOfXElement unprocessedData, string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            AppServerReference.TransformBarDataSetRequest inValue = new AppServerReference.TransformBarDataSetRequest();
            inValue.unprocessedData = unprocessedData;
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            return ((AppServerReference.Server1)(this)).TransformBarDataSetAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the report-groups request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportGroupsResponse> AppServerReference.Server1.GetReportGroupsAsync(AppServerReference.GetReportGroupsRequest request) {
            return base.Channel.GetReportGroupsAsync(request);
        }
        
        /// <summary>
        /// Uses the same reportGUID and criteria pairing as GetReportDataAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportGroupsResponse> GetReportGroupsAsync(string reportGUID, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            AppServerReference.GetReportGroupsRequest inValue = new AppServerReference.GetReportGroupsRequest();
            inValue.reportGUID = reportGUID;
            inValue.criteria = criteria;
            return ((AppServerReference.Server1)(this)).GetReportGroupsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the annotations request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportAnnotationsResponse> AppServerReference.Server1.GetReportAnnotationsAsync(AppServerReference.GetReportAnnotationsRequest request) {
            return base.Channel.GetReportAnnotationsAsync(request);
        }
        
        /// <summary>
        /// Keyed by cacheGuid rather than the reportGUID used by the report-data members. Both are
        /// plain strings, so the compiler will not catch one passed in place of the other.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportAnnotationsResponse> GetReportAnnotationsAsync(string cacheGuid) {
            AppServerReference.GetReportAnnotationsRequest inValue = new AppServerReference.GetReportAnnotationsRequest();
            inValue.cacheGuid = cacheGuid;
            return ((AppServerReference.Server1)(this)).GetReportAnnotationsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the SLA-impacts request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetReportSlaImpactsResponse> AppServerReference.Server1.GetReportSlaImpactsAsync(AppServerReference.GetReportSlaImpactsRequest request) {
            return base.Channel.GetReportSlaImpactsAsync(request);
        }
        
        /// <summary>
        /// Takes the same cacheGuid key as GetReportAnnotationsAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetReportSlaImpactsResponse> GetReportSlaImpactsAsync(string cacheGuid) {
            AppServerReference.GetReportSlaImpactsRequest inValue = new AppServerReference.GetReportSlaImpactsRequest();
            inValue.cacheGuid = cacheGuid;
            return ((AppServerReference.Server1)(this)).GetReportSlaImpactsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the criteria-processing request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ProcessCriteriaResponse> AppServerReference.Server1.ProcessCriteriaAsync(AppServerReference.ProcessCriteriaRequest request) {
            return base.Channel.ProcessCriteriaAsync(request);
        }
        
        /// <summary>
        /// The field is spelled reportGuid here, not reportGUID as in the other criteria members,
        /// and the request uses that spelling too.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ProcessCriteriaResponse> ProcessCriteriaAsync(string reportGuid, AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            AppServerReference.ProcessCriteriaRequest inValue = new AppServerReference.ProcessCriteriaRequest();
            inValue.reportGuid = reportGuid;
            inValue.criteria = criteria;
            return ((AppServerReference.Server1)(this)).ProcessCriteriaAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the customization report-data request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationReportDataResponse> AppServerReference.Server1.GetDashboardCustomizationReportDataAsync(AppServerReference.GetDashboardCustomizationReportDataRequest request) {
            return base.Channel.GetDashboardCustomizationReportDataAsync(request);
        }
        
        /// <summary>
        /// Takes a whole SavedReport rather than a GUID. GetHighChartsDataAsync accepts the same
        /// type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationReportDataResponse> GetDashboardCustomizationReportDataAsync(AppServerReference.SavedReport savedReport) {
            AppServerReference.GetDashboardCustomizationReportDataRequest inValue = new AppServerReference.GetDashboardCustomizationReportDataRequest();
            inValue.savedReport = savedReport;
            return ((AppServerReference.Server1)(this)).GetDashboardCustomizationReportDataAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the schedule request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ScheduleDashboardResponse> AppServerReference.Server1.ScheduleDashboardAsync(AppServerReference.ScheduleDashboardRequest request) {
            return base.Channel.ScheduleDashboardAsync(request);
        }
        
        /// <summary>
        /// The parameter is named request, so inValue.request = request nests the caller's
        /// DashboardScheduleRequestDTO inside the ScheduleDashboardRequest wrapper; these are two
        /// different types.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ScheduleDashboardResponse> ScheduleDashboardAsync(AppServerReference.DashboardScheduleRequestDTO request) {
            AppServerReference.ScheduleDashboardRequest inValue = new AppServerReference.ScheduleDashboardRequest();
            inValue.request = request;
            return ((AppServerReference.Server1)(this)).ScheduleDashboardAsync(inValue);
        }
        
        /// <summary>
        /// Calls the channel directly with no arguments and returns the bare bool task, with no
        /// request or response wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsGoogleChromeInstalledOnTheServerAsync() {
            return base.Channel.IsGoogleChromeInstalledOnTheServerAsync();
        }
        
        /// <summary>
        /// Forwards the schedule-information query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleInformationResponse> AppServerReference.Server1.GetScheduleInformationAsync(AppServerReference.GetScheduleInformationRequest request) {
            return base.Channel.GetScheduleInformationAsync(request);
        }
        
        /// <summary>
        /// idDashboard and sid are copied in that order; this is the same pair that
        /// RemoveDashboardToScheduleAsync sends.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetScheduleInformationResponse> GetScheduleInformationAsync(int idDashboard, string sid) {
            AppServerReference.GetScheduleInformationRequest inValue = new AppServerReference.GetScheduleInformationRequest();
            inValue.idDashboard = idDashboard;
            inValue.sid = sid;
            return ((AppServerReference.Server1)(this)).GetScheduleInformationAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the schedule-removal request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.RemoveDashboardToScheduleResponse> AppServerReference.Server1.RemoveDashboardToScheduleAsync(AppServerReference.RemoveDashboardToScheduleRequest request) {
            return base.Channel.RemoveDashboardToScheduleAsync(request);
        }
        
        /// <summary>
        /// Uses the same idDashboard and sid inputs as GetScheduleInformationAsync, sent in a
        /// different request type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.RemoveDashboardToScheduleResponse> RemoveDashboardToScheduleAsync(int idDashboard, string sid) {
            AppServerReference.RemoveDashboardToScheduleRequest inValue = new AppServerReference.RemoveDashboardToScheduleRequest();
            inValue.idDashboard = idDashboard;
            inValue.sid = sid;
            return ((AppServerReference.Server1)(this)).RemoveDashboardToScheduleAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the chart-data request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetHighChartsDataResponse> AppServerReference.Server1.GetHighChartsDataAsync(AppServerReference.GetHighChartsDataRequest request) {
            return base.Channel.GetHighChartsDataAsync(request);
        }
        
        /// <summary>
        /// The SavedReport is passed as one field, just as in
        /// GetDashboardCustomizationReportDataAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetHighChartsDataResponse> GetHighChartsDataAsync(AppServerReference.SavedReport savedReport) {
            AppServerReference.GetHighChartsDataRequest inValue = new AppServerReference.GetHighChartsDataRequest();
            inValue.savedReport = savedReport;
            return ((AppServerReference.Server1)(this)).GetHighChartsDataAsync(inValue);
        }
        
        /// <summary>
        /// Returns a plain Task with no result, so completing without a fault is the only signal
        /// the caller gets. The id goes straight to the channel.
        /// </summary>
        public System.Threading.Tasks.Task AddSavedReportToFavoritesAsync(int savedReportId) {
            return base.Channel.AddSavedReportToFavoritesAsync(savedReportId);
        }
    }
}
