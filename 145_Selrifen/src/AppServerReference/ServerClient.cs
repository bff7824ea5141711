namespace AppServerReference {
    using System;
    using System.Threading.Tasks;
    using System.CodeDom.Compiler;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.2.0-preview1.23462.5")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public partial class ServerClient : System.ServiceModel.ClientBase<Server1>, Server1 {
        
        public ServerClient(ServerClient.EndpointConfiguration endpointConfiguration) : 
                base(ServerClient.GetBindingForEndpoint(endpointConfiguration), ServerClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public ServerClient(ServerClient.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(ServerClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public ServerClient(ServerClient.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(ServerClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public ServerClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Threading.Tasks.Task<int> LaunchDbMaintenancePruningAsync(int requestId) {
            return base.Channel.LaunchDbMaintenancePruningAsync(requestId);
        }
        
        public System.Threading.Tasks.Task<int> UpdateBackuplogSummaryAsync(int requestId) {
            return base.Channel.UpdateBackuplogSummaryAsync(requestId);
        }
        
        public System.Threading.Tasks.Task<ERunMetricsResult> LaunchSelteNorAsync(int requestId) {
            return base.Channel.LaunchSelteNorAsync(requestId);
        }
        
        public System.Threading.Tasks.Task<ERunMetricsResult> LaunchBackupProductStatisticsRollupAsync(int requestId) {
            return base.Channel.LaunchBackupProductStatisticsRollupAsync(requestId);
        }
        
        public System.Threading.Tasks.Task<int> LaunchCmdbClientMappingAsync(int requestId) {
            return base.Channel.LaunchCmdbClientMappingAsync(requestId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetCurrentMappedCmdbClientsResponse> AppServerReference.Server1.GetCurrentMappedCmdbClientsAsync(AppServerReference.GetCurrentMappedCmdbClientsRequest request) {
            return base.Channel.GetCurrentMappedCmdbClientsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetCurrentMappedCmdbClientsResponse> GetCurrentMappedCmdbClientsAsync(int client_id) {
            AppServerReference.GetCurrentMappedCmdbClientsRequest inValue = new AppServerReference.GetCurrentMappedCmdbClientsRequest();
            inValue.client_id = client_id;
            return ((AppServerReference.Server1)(this)).GetCurrentMappedCmdbClientsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetCurrentMappedSelrifenClientsResponse> AppServerReference.Server1.GetCurrentMappedSelrifenClientsAsync(AppServerReference.GetCurrentMappedSelrifenClientsRequest request) {
            return base.Channel.GetCurrentMappedSelrifenClientsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetCurrentMappedSelrifenClientsResponse> GetCurrentMappedSelrifenClientsAsync(int cmdb_client_id) {
            AppServerReference.GetCurrentMappedSelrifenClientsRequest inValue = new AppServerReference.GetCurrentMappedSelrifenClientsRequest();
            inValue.cmdb_client_id = cmdb_client_id;
            return ((AppServerReference.Server1)(this)).GetCurrentMappedSelrifenClientsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse> AppServerReference.Server1.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedRequest request) {
            return base.Channel.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse> GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(int client_id) {
            AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedRequest inValue = new AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedRequest();
            inValue.client_id = client_id;
            return ((AppServerReference.Server1)(this)).GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse> AppServerReference.Server1.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedRequest request) {
            return base.Channel.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse> GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(int client_id) {
            AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedRequest inValue = new AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedRequest();
            inValue.client_id = client_id;
            return ((AppServerReference.Server1)(this)).GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetCmdbToSelrifenClientMappingResponse> AppServerReference.Server1.SetCmdbToSelrifenClientMappingAsync(AppServerReference.SetCmdbToSelrifenClientMappingRequest request) {
            return base.Channel.SetCmdbToSelrifenClientMappingAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.SetCmdbToSelrifenClientMappingResponse> SetCmdbToSelrifenClientMappingAsync(int[] clientIds, int clientId) {
            AppServerReference.SetCmdbToSelrifenClientMappingRequest inValue = new AppServerReference.SetCmdbToSelrifenClientMappingRequest();
            inValue.clientIds = clientIds;
            inValue.clientId = clientId;
            return ((AppServerReference.Server1)(this)).SetCmdbToSelrifenClientMappingAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetSelrifenToCmdbClientMappingResponse> AppServerReference.Server1.SetSelrifenToCmdbClientMappingAsync(AppServerReference.SetSelrifenToCmdbClientMappingRequest request) {
            return base.Channel.SetSelrifenToCmdbClientMappingAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.SetSelrifenToCmdbClientMappingResponse> SetSelrifenToCmdbClientMappingAsync(int[] clientIds, int clientId) {
            AppServerReference.SetSelrifenToCmdbClientMappingRequest inValue = new AppServerReference.SetSelrifenToCmdbClientMappingRequest();
            inValue.clientIds = clientIds;
            inValue.clientId = clientId;
            return ((AppServerReference.Server1)(this)).SetSelrifenToCmdbClientMappingAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.IgnoreClientMappingsResponse> AppServerReference.Server1.IgnoreClientMappingsAsync(AppServerReference.IgnoreClientMappingsRequest request) {
            return base.Channel.IgnoreClientMappingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.IgnoreClientMappingsResponse> IgnoreClientMappingsAsync(int[] clientIds, string reportGuid) {
            AppServerReference.IgnoreClientMappingsRequest inValue = new AppServerReference.IgnoreClientMappingsRequest();
            inValue.clientIds = clientIds;
            inValue.reportGuid = reportGuid;
            return ((AppServerReference.Server1)(this)).IgnoreClientMappingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.RestoreClientMappingsResponse> AppServerReference.Server1.RestoreClientMappingsAsync(AppServerReference.RestoreClientMappingsRequest request) {
            return base.Channel.RestoreClientMappingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.RestoreClientMappingsResponse> RestoreClientMappingsAsync(int[] clientIds, string reportGuid) {
            AppServerReference.RestoreClientMappingsRequest inValue = new AppServerReference.RestoreClientMappingsRequest();
            inValue.clientIds = clientIds;
            inValue.reportGuid = reportGuid;
            return ((AppServerReference.Server1)(this)).RestoreClientMappingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.CanRequestFeedbackResponse> AppServerReference.Server1.CanRequestFeedbackAsync(AppServerReference.CanRequestFeedbackRequest request) {
            return base.Channel.CanRequestFeedbackAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.CanRequestFeedbackResponse> CanRequestFeedbackAsync(string userSId) {
            AppServerReference.CanRequestFeedbackRequest inValue = new AppServerReference.CanRequestFeedbackRequest();
            inValue.userSId = userSId;
            return ((AppServerReference.Server1)(this)).CanRequestFeedbackAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UserDismissedFeedbackResponse> AppServerReference.Server1.UserDismissedFeedbackAsync(AppServerReference.UserDismissedFeedbackRequest request) {
            return base.Channel.UserDismissedFeedbackAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.UserDismissedFeedbackResponse> UserDismissedFeedbackAsync(string userSId, bool delayNextPrompt) {
            AppServerReference.UserDismissedFeedbackRequest inValue = new AppServerReference.UserDismissedFeedbackRequest();
            inValue.userSId = userSId;
            inValue.delayNextPrompt = delayNextPrompt;
            return ((AppServerReference.Server1)(this)).UserDismissedFeedbackAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UserProvidedFeedbackResponse> AppServerReference.Server1.UserProvidedFeedbackAsync(AppServerReference.UserProvidedFeedbackRequest request) {
            return base.Channel.UserProvidedFeedbackAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.UserProvidedFeedbackResponse> UserProvidedFeedbackAsync(string userSId, int score, string feedback, bool delayNextPrompt) {
            AppServerReference.UserProvidedFeedbackRequest inValue = new AppServerReference.UserProvidedFeedbackRequest();
            inValue.userSId = userSId;
            inValue.score = score;
            inValue.feedback = feedback;
            inValue.delayNextPrompt = delayNextPrompt;
            return ((AppServerReference.Server1)(this)).UserProvidedFeedbackAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.LogHelpButtonClickResponse> AppServerReference.Server1.LogHelpButtonClickAsync(AppServerReference.LogHelpButtonClickRequest request) {
            return base.Channel.LogHelpButtonClickAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.LogHelpButtonClickResponse> LogHelpButtonClickAsync(string currentReport) {
            AppServerReference.LogHelpButtonClickRequest inValue = new AppServerReference.LogHelpButtonClickRequest();
            inValue.currentReport = currentReport;
            return ((AppServerReference.Server1)(this)).LogHelpButtonClickAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.TestTicketingConnectionResponse> AppServerReference.Server1.TestTicketingConnectionAsync(AppServerReference.TestTicketingConnectionRequest request) {
            return base.Channel.TestTicketingConnectionAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.TestTicketingConnectionResponse> TestTicketingConnectionAsync(AppServerReference.TicketingInstanceApiConnection SnowInstance) {
            AppServerReference.TestTicketingConnectionRequest inValue = new AppServerReference.TestTicketingConnectionRequest();
            inValue.SnowInstance = SnowInstance;
            return ((AppServerReference.Server1)(this)).TestTicketingConnectionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.TestCreateIncidentResponse> AppServerReference.Server1.TestCreateIncidentAsync(AppServerReference.TestCreateIncidentRequest request) {
            return base.Channel.TestCreateIncidentAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.TestCreateIncidentResponse> TestCreateIncidentAsync(AppServerReference.TicketingInstanceApiConnection SnowInstance) {
            AppServerReference.TestCreateIncidentRequest inValue = new AppServerReference.TestCreateIncidentRequest();
            inValue.SnowInstance = SnowInstance;
            return ((AppServerReference.Server1)(this)).TestCreateIncidentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.TestCreateIncidentFromStaticFieldsResponse> AppServerReference.Server1.TestCreateIncidentFromStaticFieldsAsync(AppServerReference.TestCreateIncidentFromStaticFieldsRequest request) {
            return base.Channel.TestCreateIncidentFromStaticFieldsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.TestCreateIncidentFromStaticFieldsResponse> TestCreateIncidentFromStaticFieldsAsync(AppServerReference.TicketingInstanceApiConnection SnowInstance, AppServerReference.TicketingIncidentCustomField[] staticCustomFields) {
            AppServerReference.TestCreateIncidentFromStaticFieldsRequest inValue = new AppServerReference.TestCreateIncidentFromStaticFieldsRequest();
            inValue.SnowInstance = SnowInstance;
            inValue.staticCustomFields = staticCustomFields;
            return ((AppServerReference.Server1)(this)).TestCreateIncidentFromStaticFieldsAsync(inValue);
        }
        
        public System.Threading.Tasks.Task PullAllIncidentUpdateInfoAsync(int instanceId) {
            return base.Channel.PullAllIncidentUpdateInfoAsync(instanceId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllActiveTicketingInstancesResponse> AppServerReference.Server1.GetAllActiveTicketingInstancesAsync(AppServerReference.GetAllActiveTicketingInstancesRequest request) {
            return base.Channel.GetAllActiveTicketingInstancesAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetAllActiveTicketingInstancesResponse> GetAllActiveTicketingInstancesAsync() {
            AppServerReference.GetAllActiveTicketingInstancesRequest inValue = new AppServerReference.GetAllActiveTicketingInstancesRequest();
            return ((AppServerReference.Server1)(this)).GetAllActiveTicketingInstancesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTicketingInstanceByIdResponse> AppServerReference.Server1.GetTicketingInstanceByIdAsync(AppServerReference.GetTicketingInstanceByIdRequest request) {
            return base.Channel.GetTicketingInstanceByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetTicketingInstanceByIdResponse> GetTicketingInstanceByIdAsync(int instanceId) {
            AppServerReference.GetTicketingInstanceByIdRequest inValue = new AppServerReference.GetTicketingInstanceByIdRequest();
            inValue.instanceId = instanceId;
            return ((AppServerReference.Server1)(this)).GetTicketingInstanceByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTypeIntegrationTicketingSystemByIdResponse> AppServerReference.Server1.GetTypeIntegrationTicketingSystemByIdAsync(AppServerReference.GetTypeIntegrationTicketingSystemByIdRequest request) {
            return base.Channel.GetTypeIntegrationTicketingSystemByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetTypeIntegrationTicketingSystemByIdResponse> GetTypeIntegrationTicketingSystemByIdAsync(int typeIntegration_id) {
            AppServerReference.GetTypeIntegrationTicketingSystemByIdRequest inValue = new AppServerReference.GetTypeIntegrationTicketingSystemByIdRequest();
            inValue.typeIntegration_id = typeIntegration_id;
            return ((AppServerReference.Server1)(this)).GetTypeIntegrationTicketingSystemByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetListTypeIntegrationTicketingSystemResponse> AppServerReference.Server1.GetListTypeIntegrationTicketingSystemAsync(AppServerReference.GetListTypeIntegrationTicketingSystemRequest request) {
            return base.Channel.GetListTypeIntegrationTicketingSystemAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetListTypeIntegrationTicketingSystemResponse> GetListTypeIntegrationTicketingSystemAsync() {
            AppServerReference.GetListTypeIntegrationTicketingSystemRequest inValue = new AppServerReference.GetListTypeIntegrationTicketingSystemRequest();
            return ((AppServerReference.Server1)(this)).GetListTypeIntegrationTicketingSystemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddTicketingInstanceResponse> AppServerReference.Server1.AddTicketingInstanceAsync(AppServerReference.AddTicketingInstanceRequest request) {
            return base.Channel.AddTicketingInstanceAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.AddTicketingInstanceResponse> AddTicketingInstanceAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.AddTicketingInstanceRequest inValue = new AppServerReference.AddTicketingInstanceRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).AddTicketingInstanceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateTicketingInstanceResponse> AppServerReference.Server1.UpdateTicketingInstanceAsync(AppServerReference.UpdateTicketingInstanceRequest request) {
            return base.Channel.UpdateTicketingInstanceAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.UpdateTicketingInstanceResponse> UpdateTicketingInstanceAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.UpdateTicketingInstanceRequest inValue = new AppServerReference.UpdateTicketingInstanceRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).UpdateTicketingInstanceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.DeleteTicketingInstancesResponse> AppServerReference.Server1.DeleteTicketingInstancesAsync(AppServerReference.DeleteTicketingInstancesRequest request) {
            return base.Channel.DeleteTicketingInstancesAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.DeleteTicketingInstancesResponse> DeleteTicketingInstancesAsync(int[] ids) {
            AppServerReference.DeleteTicketingInstancesRequest inValue = new AppServerReference.DeleteTicketingInstancesRequest();
            inValue.ids = ids;
            return ((AppServerReference.Server1)(this)).DeleteTicketingInstancesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetCustomIncidentFieldsForAlertConfigResponse> AppServerReference.Server1.GetCustomIncidentFieldsForAlertConfigAsync(AppServerReference.GetCustomIncidentFieldsForAlertConfigRequest request) {
            return base.Channel.GetCustomIncidentFieldsForAlertConfigAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetCustomIncidentFieldsForAlertConfigResponse> GetCustomIncidentFieldsForAlertConfigAsync(AppServerReference.AlertConfig alertConfig) {
            AppServerReference.GetCustomIncidentFieldsForAlertConfigRequest inValue = new AppServerReference.GetCustomIncidentFieldsForAlertConfigRequest();
            inValue.alertConfig = alertConfig;
            return ((AppServerReference.Server1)(this)).GetCustomIncidentFieldsForAlertConfigAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigResponse> AppServerReference.Server1.UmpSetCustomFieldAssignmentsByAlertConfigAsync(AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigRequest request) {
            return base.Channel.UmpSetCustomFieldAssignmentsByAlertConfigAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigResponse> UmpSetCustomFieldAssignmentsByAlertConfigAsync(AppServerReference.TicketingIncidentCustomField[] customFields, int alertconfigId) {
            AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigRequest inValue = new AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigRequest();
            inValue.customFields = customFields;
            inValue.alertconfigId = alertconfigId;
            return ((AppServerReference.Server1)(this)).UmpSetCustomFieldAssignmentsByAlertConfigAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentFieldsForInstanceResponse> AppServerReference.Server1.GetIncidentFieldsForInstanceAsync(AppServerReference.GetIncidentFieldsForInstanceRequest request) {
            return base.Channel.GetIncidentFieldsForInstanceAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetIncidentFieldsForInstanceResponse> GetIncidentFieldsForInstanceAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.GetIncidentFieldsForInstanceRequest inValue = new AppServerReference.GetIncidentFieldsForInstanceRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).GetIncidentFieldsForInstanceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentImpactsResponse> AppServerReference.Server1.GetIncidentImpactsAsync(AppServerReference.GetIncidentImpactsRequest request) {
            return base.Channel.GetIncidentImpactsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetIncidentImpactsResponse> GetIncidentImpactsAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.GetIncidentImpactsRequest inValue = new AppServerReference.GetIncidentImpactsRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).GetIncidentImpactsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentUrgenciesResponse> AppServerReference.Server1.GetIncidentUrgenciesAsync(AppServerReference.GetIncidentUrgenciesRequest request) {
            return base.Channel.GetIncidentUrgenciesAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetIncidentUrgenciesResponse> GetIncidentUrgenciesAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.GetIncidentUrgenciesRequest inValue = new AppServerReference.GetIncidentUrgenciesRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).GetIncidentUrgenciesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentStatesResponse> AppServerReference.Server1.GetIncidentStatesAsync(AppServerReference.GetIncidentStatesRequest request) {
            return base.Channel.GetIncidentStatesAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetIncidentStatesResponse> GetIncidentStatesAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.GetIncidentStatesRequest inValue = new AppServerReference.GetIncidentStatesRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).GetIncidentStatesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentResolutionCodesResponse> AppServerReference.Server1.GetIncidentResolutionCodesAsync(AppServerReference.GetIncidentResolutionCodesRequest request) {
            return base.Channel.GetIncidentResolutionCodesAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetIncidentResolutionCodesResponse> GetIncidentResolutionCodesAsync(AppServerReference.TicketingInstanceApiConnection instance) {
            AppServerReference.GetIncidentResolutionCodesRequest inValue = new AppServerReference.GetIncidentResolutionCodesRequest();
            inValue.instance = instance;
            return ((AppServerReference.Server1)(this)).GetIncidentResolutionCodesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.LaunchRenraVoForExeResponse> AppServerReference.Server1.LaunchRenraVoForExeAsync(AppServerReference.LaunchRenraVoForExeRequest request) {
            return base.Channel.LaunchRenraVoForExeAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.LaunchRenraVoForExeResponse> LaunchRenraVoForExeAsync(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId, string error) {
            AppServerReference.LaunchRenraVoForExeRequest inValue = new AppServerReference.LaunchRenraVoForExeRequest();
            inValue.commandtype = commandtype;
            inValue.taskType = taskType;
            inValue.serverName = serverName;
            inValue.engineName = engineName;
            inValue.ms = ms;
            inValue.requestId = requestId;
            inValue.error = error;
            return ((AppServerReference.Server1)(this)).LaunchRenraVoForExeAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSelectedDebugFilesResponse> AppServerReference.Server1.GetSelectedDebugFilesAsync(AppServerReference.GetSelectedDebugFilesRequest request) {
            return base.Channel.GetSelectedDebugFilesAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetSelectedDebugFilesResponse> GetSelectedDebugFilesAsync(string[] debugFiles) {
            AppServerReference.GetSelectedDebugFilesRequest inValue = new AppServerReference.GetSelectedDebugFilesRequest();
            inValue.debugFiles = debugFiles;
            return ((AppServerReference.Server1)(this)).GetSelectedDebugFilesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamForSupportResponse> AppServerReference.Server1.GetConfigParamForSupportAsync(AppServerReference.GetConfigParamForSupportRequest request) {
            return base.Channel.GetConfigParamForSupportAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetConfigParamForSupportResponse> GetConfigParamForSupportAsync(string name, bool isEncrypted, int hostnodeId) {
            AppServerReference.GetConfigParamForSupportRequest inValue = new AppServerReference.GetConfigParamForSupportRequest();
            inValue.name = name;
            inValue.isEncrypted = isEncrypted;
            inValue.hostnodeId = hostnodeId;
            return ((AppServerReference.Server1)(this)).GetConfigParamForSupportAsync(inValue);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.EDBResult> DisableAwsMeterScheduleAsync() {
            return base.Channel.DisableAwsMeterScheduleAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetLastestAwsMeteringStatusResponse> AppServerReference.Server1.GetLastestAwsMeteringStatusAsync(AppServerReference.GetLastestAwsMeteringStatusRequest request) {
            return base.Channel.GetLastestAwsMeteringStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetLastestAwsMeteringStatusResponse> GetLastestAwsMeteringStatusAsync() {
            AppServerReference.GetLastestAwsMeteringStatusRequest inValue = new AppServerReference.GetLastestAwsMeteringStatusRequest();
            return ((AppServerReference.Server1)(this)).GetLastestAwsMeteringStatusAsync(inValue);
        }
        
        public System.Threading.Tasks.Task<int> GetLicenseUsageAsync() {
            return base.Channel.GetLicenseUsageAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddAwsMeteringStatusResponse> AppServerReference.Server1.AddAwsMeteringStatusAsync(AppServerReference.AddAwsMeteringStatusRequest request) {
            return base.Channel.AddAwsMeteringStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.AddAwsMeteringStatusResponse> AddAwsMeteringStatusAsync(System.DateTime startDatetime, System.DateTime startDatetimeLocal, System.Nullable<int> requestId, int status, string message, int consecutiveFailures, string meteredKey) {
            AppServerReference.AddAwsMeteringStatusRequest inValue = new AppServerReference.AddAwsMeteringStatusRequest();
            inValue.startDatetime = startDatetime;
            inValue.startDatetimeLocal = startDatetimeLocal;
            inValue.requestId = requestId;
            inValue.status = status;
            inValue.message = message;
            inValue.consecutiveFailures = consecutiveFailures;
            inValue.meteredKey = meteredKey;
            return ((AppServerReference.Server1)(this)).AddAwsMeteringStatusAsync(inValue);
        }
        
        public System.Threading.Tasks.Task<bool> ScheduleAwsMeteringRequestAsync() {
            return base.Channel.ScheduleAwsMeteringRequestAsync();
        }
        
        public System.Threading.Tasks.Task<int> LaunchVmClientMappingAsync(int requestId) {
            return base.Channel.LaunchVmClientMappingAsync(requestId);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.EDBResult> DisableAzureMeterScheduleAsync() {
            return base.Channel.DisableAzureMeterScheduleAsync();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAccountUsersInfoResponse> AppServerReference.Server1.GetAccountUsersInfoAsync(AppServerReference.GetAccountUsersInfoRequest request) {
            return base.Channel.GetAccountUsersInfoAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.GetAccountUsersInfoResponse> GetAccountUsersInfoAsync() {
            AppServerReference.GetAccountUsersInfoRequest inValue = new AppServerReference.GetAccountUsersInfoRequest();
            return ((AppServerReference.Server1)(this)).GetAccountUsersInfoAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SaveSupportTicketResponse> AppServerReference.Server1.SaveSupportTicketAsync(AppServerReference.SaveSupportTicketRequest request) {
            return base.Channel.SaveSupportTicketAsync(request);
        }
        
        public System.Threading.Tasks.Task<AppServerReference.SaveSupportTicketResponse> SaveSupportTicketAsync(AppServerReference.SupportTicket supportTicket) {
            AppServerReference.SaveSupportTicketRequest inValue = new AppServerReference.SaveSupportTicketRequest();
            inValue.supportTicket = supportTicket;
            return ((AppServerReference.Server1)(this)).SaveSupportTicketAsync(inValue);
        }
        
        public System.Threading.Tasks.Task CreateCaseInSalesforceAsync(int supportTicketId) {
            return base.Channel.CreateCaseInSalesforceAsync(supportTicketId);
        }
        
        public System.Threading.Tasks.Task UploadSupportTicketAttachmentsToSalesforceAsync(int supportTicketId) {
            return base.Channel.UploadSupportTicketAttachmentsToSalesforceAsync(supportTicketId);
        }
        
        public System.Threading.Tasks.Task CreateCaseInSalesforceFromEmailAsync(int supportTicketId) {
            return base.Channel.CreateCaseInSalesforceFromEmailAsync(supportTicketId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSupportTicketByIdResponse> AppServerReference.Server1.GetSupportTicketByIdAsync(AppServerReference.GetSupportTicketByIdRequest request) {
            return base.Channel.GetSupportTicketByIdAsync(request);
        }
    }
}
