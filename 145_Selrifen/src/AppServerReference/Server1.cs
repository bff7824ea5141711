// Written from ServerClient (the svcutil client in this folder) and the application server's contract
// (AppServer.BaseLayer.ISelrifenApplicationServer, 156): the Server1 contract, the message wrappers the client
// builds and reads (a result member where the contract's return type is a type this client has; the members the
// callers read besides are in Server1.Members.cs, with the endpoint configurations AppServerClient names).
namespace AppServerReference {
    using System.ServiceModel;
    using System.Xml.Serialization;

    [ServiceContract(Name = "Server1", Namespace = "")]
    [XmlSerializerFormat(SupportFaults = true)]
    public partial interface Server1 {
        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsUpdate", ReplyAction = "urn:Server1/ExportUNCPathSettingsUpdateResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportUNCPathSettingsUpdateResponse> ExportUNCPathSettingsUpdateAsync(AppServerReference.ExportUNCPathSettingsUpdateRequest request);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsRead", ReplyAction = "urn:Server1/ExportProviderPathSettingsReadResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsReadResponse> ExportProviderPathSettingsReadAsync(AppServerReference.ExportProviderPathSettingsReadRequest request);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsUpdate", ReplyAction = "urn:Server1/ExportProviderPathSettingsUpdateResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsUpdateResponse> ExportProviderPathSettingsUpdateAsync(AppServerReference.ExportProviderPathSettingsUpdateRequest request);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsTest", ReplyAction = "urn:Server1/ExportProviderPathSettingsTestResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsTestResponse> ExportProviderPathSettingsTestAsync(AppServerReference.ExportProviderPathSettingsTestRequest request);

        [OperationContract(Action = "urn:Server1/GetDatabaseOperationList", ReplyAction = "urn:Server1/GetDatabaseOperationListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDatabaseOperationListResponse> GetDatabaseOperationListAsync(AppServerReference.GetDatabaseOperationListRequest request);

        [OperationContract(Action = "urn:Server1/CancelRequest", ReplyAction = "urn:Server1/CancelRequestResponse")]
        System.Threading.Tasks.Task<AppServerReference.CancelRequestResponse> CancelRequestAsync(AppServerReference.CancelRequestRequest request);

        [OperationContract(Action = "urn:Server1/GetBackupProductList", ReplyAction = "urn:Server1/GetBackupProductListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductListResponse> GetBackupProductListAsync(AppServerReference.GetBackupProductListRequest request);

        [OperationContract(Action = "urn:Server1/GetBackupProductById", ReplyAction = "urn:Server1/GetBackupProductByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductByIdResponse> GetBackupProductByIdAsync(AppServerReference.GetBackupProductByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetBackupProductByServerId", ReplyAction = "urn:Server1/GetBackupProductByServerIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductByServerIdResponse> GetBackupProductByServerIdAsync(AppServerReference.GetBackupProductByServerIdRequest request);

        [OperationContract(Action = "urn:Server1/GetServerUpdateTypesByProductId", ReplyAction = "urn:Server1/GetServerUpdateTypesByProductIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetServerUpdateTypesByProductIdResponse> GetServerUpdateTypesByProductIdAsync(AppServerReference.GetServerUpdateTypesByProductIdRequest request);

        [OperationContract(Action = "urn:Server1/GetBackupProductsByServerIds", ReplyAction = "urn:Server1/GetBackupProductsByServerIdsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductsByServerIdsResponse> GetBackupProductsByServerIdsAsync(AppServerReference.GetBackupProductsByServerIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetXMLPropertiesDefinitionByProductId", ReplyAction = "urn:Server1/GetXMLPropertiesDefinitionByProductIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetXMLPropertiesDefinitionByProductIdResponse> GetXMLPropertiesDefinitionByProductIdAsync(AppServerReference.GetXMLPropertiesDefinitionByProductIdRequest request);

        [OperationContract(Action = "urn:Server1/GetAllPossibleTypesOfUpdate", ReplyAction = "urn:Server1/GetAllPossibleTypesOfUpdateResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllPossibleTypesOfUpdateResponse> GetAllPossibleTypesOfUpdateAsync(AppServerReference.GetAllPossibleTypesOfUpdateRequest request);

        [OperationContract(Action = "urn:Server1/GetDUSList", ReplyAction = "urn:Server1/GetDUSListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDUSListResponse> GetDUSListAsync(AppServerReference.GetDUSListRequest request);

        [OperationContract(Action = "urn:Server1/GetDUSListForProducts", ReplyAction = "urn:Server1/GetDUSListForProductsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDUSListForProductsResponse> GetDUSListForProductsAsync(AppServerReference.GetDUSListForProductsRequest request);

        [OperationContract(Action = "urn:Server1/GetDUSByServerId", ReplyAction = "urn:Server1/GetDUSByServerIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDUSByServerIdResponse> GetDUSByServerIdAsync(AppServerReference.GetDUSByServerIdRequest request);

        [OperationContract(Action = "urn:Server1/AddDUSRDC", ReplyAction = "urn:Server1/AddDUSRDCResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddDUSRDCResponse> AddDUSRDCAsync(AppServerReference.AddDUSRDCRequest request);

        [OperationContract(Action = "urn:Server1/UpdateDUSRDC", ReplyAction = "urn:Server1/UpdateDUSRDCResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateDUSRDCResponse> UpdateDUSRDCAsync(AppServerReference.UpdateDUSRDCRequest request);

        [OperationContract(Action = "urn:Server1/GetDUSByHostId", ReplyAction = "urn:Server1/GetDUSByHostIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDUSByHostIdResponse> GetDUSByHostIdAsync(AppServerReference.GetDUSByHostIdRequest request);

        [OperationContract(Action = "urn:Server1/ToggleDUSRDC", ReplyAction = "urn:Server1/ToggleDUSRDCResponse")]
        System.Threading.Tasks.Task<AppServerReference.ToggleDUSRDCResponse> ToggleDUSRDCAsync(AppServerReference.ToggleDUSRDCRequest request);

        [OperationContract(Action = "urn:Server1/PushNotificationPackage", ReplyAction = "urn:Server1/PushNotificationPackageResponse")]
        System.Threading.Tasks.Task<AppServerReference.EDBResult> PushNotificationPackageAsync(int hostNodeId, int packageId, System.DateTime startDatetime);

        [OperationContract(Action = "urn:Server1/CancelPackage", ReplyAction = "urn:Server1/CancelPackageResponse")]
        System.Threading.Tasks.Task<AppServerReference.EDBResult> CancelPackageAsync(int packageId, int destinationHostNodeId);

        [OperationContract(Action = "urn:Server1/PushChangeRdcsStatusNotification", ReplyAction = "urn:Server1/PushChangeRdcsStatusNotificationResponse")]
        System.Threading.Tasks.Task<AppServerReference.PushChangeRdcsStatusNotificationResponse> PushChangeRdcsStatusNotificationAsync(AppServerReference.PushChangeRdcsStatusNotificationRequest request);

        [OperationContract(Action = "urn:Server1/GetLatestDcfuRdcPackage", ReplyAction = "urn:Server1/GetLatestDcfuRdcPackageResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetLatestDcfuRdcPackageResponse> GetLatestDcfuRdcPackageAsync(AppServerReference.GetLatestDcfuRdcPackageRequest request);

        [OperationContract(Action = "urn:Server1/GetRdcUpgradePackageList", ReplyAction = "urn:Server1/GetRdcUpgradePackageListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetRdcUpgradePackageListResponse> GetRdcUpgradePackageListAsync(AppServerReference.GetRdcUpgradePackageListRequest request);

        [OperationContract(Action = "urn:Server1/GetDcfuExchangePackagesList", ReplyAction = "urn:Server1/GetDcfuExchangePackagesListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDcfuExchangePackagesListResponse> GetDcfuExchangePackagesListAsync(AppServerReference.GetDcfuExchangePackagesListRequest request);

        [OperationContract(Action = "urn:Server1/GetServerSchedule", ReplyAction = "urn:Server1/GetServerScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetServerScheduleResponse> GetServerScheduleAsync(AppServerReference.GetServerScheduleRequest request);

        [OperationContract(Action = "urn:Server1/GetServerSchedulesByServerIds", ReplyAction = "urn:Server1/GetServerSchedulesByServerIdsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetServerSchedulesByServerIdsResponse> GetServerSchedulesByServerIdsAsync(AppServerReference.GetServerSchedulesByServerIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupById", ReplyAction = "urn:Server1/GetScheduleGroupByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupByIdResponse> GetScheduleGroupByIdAsync(AppServerReference.GetScheduleGroupByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupByName", ReplyAction = "urn:Server1/GetScheduleGroupByNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupByNameResponse> GetScheduleGroupByNameAsync(AppServerReference.GetScheduleGroupByNameRequest request);

        [OperationContract(Action = "urn:Server1/SaveScheduleGroup", ReplyAction = "urn:Server1/SaveScheduleGroupResponse")]
        System.Threading.Tasks.Task<AppServerReference.SaveScheduleGroupResponse> SaveScheduleGroupAsync(AppServerReference.SaveScheduleGroupRequest request);

        [OperationContract(Action = "urn:Server1/DeleteScheduleGroup", ReplyAction = "urn:Server1/DeleteScheduleGroupResponse")]
        System.Threading.Tasks.Task<AppServerReference.EDBResult> DeleteScheduleGroupAsync(int groupId);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupViewList", ReplyAction = "urn:Server1/GetScheduleGroupViewListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupViewListResponse> GetScheduleGroupViewListAsync(AppServerReference.GetScheduleGroupViewListRequest request);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupList", ReplyAction = "urn:Server1/GetScheduleGroupListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupListResponse> GetScheduleGroupListAsync(AppServerReference.GetScheduleGroupListRequest request);

        [OperationContract(Action = "urn:Server1/AssignScheduleGroupToMultipleServers", ReplyAction = "urn:Server1/AssignScheduleGroupToMultipleServersResponse")]
        System.Threading.Tasks.Task<AppServerReference.AssignScheduleGroupToMultipleServersResponse> AssignScheduleGroupToMultipleServersAsync(AppServerReference.AssignScheduleGroupToMultipleServersRequest request);

        [OperationContract(Action = "urn:Server1/GetDatabaseMaintenanceScheduleIds", ReplyAction = "urn:Server1/GetDatabaseMaintenanceScheduleIdsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDatabaseMaintenanceScheduleIdsResponse> GetDatabaseMaintenanceScheduleIdsAsync(AppServerReference.GetDatabaseMaintenanceScheduleIdsRequest request);

        [OperationContract(Action = "urn:Server1/PauseResumeAllSchedules", ReplyAction = "urn:Server1/PauseResumeAllSchedulesResponse")]
        System.Threading.Tasks.Task<AppServerReference.PauseResumeAllSchedulesResponse> PauseResumeAllSchedulesAsync(AppServerReference.PauseResumeAllSchedulesRequest request);

        [OperationContract(Action = "urn:Server1/GetTimeZoneInfoById", ReplyAction = "urn:Server1/GetTimeZoneInfoByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneInfoByIdResponse> GetTimeZoneInfoByIdAsync(AppServerReference.GetTimeZoneInfoByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetTimeZoneList", ReplyAction = "urn:Server1/GetTimeZoneListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneListResponse> GetTimeZoneListAsync(AppServerReference.GetTimeZoneListRequest request);

        [OperationContract(Action = "urn:Server1/GetTimeZoneListWithParam", ReplyAction = "urn:Server1/GetTimeZoneListWithParamResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneListWithParamResponse> GetTimeZoneListWithParamAsync(AppServerReference.GetTimeZoneListWithParamRequest request);

        [OperationContract(Action = "urn:Server1/GetTimeZoneByServerId", ReplyAction = "urn:Server1/GetTimeZoneByServerIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneByServerIdResponse> GetTimeZoneByServerIdAsync(AppServerReference.GetTimeZoneByServerIdRequest request);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomizationSettings", ReplyAction = "urn:Server1/SetDashboardCustomizationSettingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetDashboardCustomizationSettingsResponse> SetDashboardCustomizationSettingsAsync(AppServerReference.SetDashboardCustomizationSettingsRequest request);

        [OperationContract(Action = "urn:Server1/SendEmailWithPdfInBase64Format", ReplyAction = "urn:Server1/SendEmailWithPdfInBase64FormatResponse")]
        System.Threading.Tasks.Task<AppServerReference.SendEmailWithPdfInBase64FormatResponse> SendEmailWithPdfInBase64FormatAsync(AppServerReference.SendEmailWithPdfInBase64FormatRequest request);

        [OperationContract(Action = "urn:Server1/GetUIXMLMetadata", ReplyAction = "urn:Server1/GetUIXMLMetadataResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetUIXMLMetadataResponse> GetUIXMLMetadataAsync(AppServerReference.GetUIXMLMetadataRequest request);

        [OperationContract(Action = "urn:Server1/IsAdmin", ReplyAction = "urn:Server1/IsAdminResponse")]
        System.Threading.Tasks.Task<bool> IsAdminAsync();

        [OperationContract(Action = "urn:Server1/GetAllGroups", ReplyAction = "urn:Server1/GetAllGroupsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllGroupsResponse> GetAllGroupsAsync(AppServerReference.GetAllGroupsRequest request);

        [OperationContract(Action = "urn:Server1/GetUsersByGroupName", ReplyAction = "urn:Server1/GetUsersByGroupNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetUsersByGroupNameResponse> GetUsersByGroupNameAsync(AppServerReference.GetUsersByGroupNameRequest request);

        [OperationContract(Action = "urn:Server1/AddUsers", ReplyAction = "urn:Server1/AddUsersResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddUsersResponse> AddUsersAsync(AppServerReference.AddUsersRequest request);

        [OperationContract(Action = "urn:Server1/GetAdminTagReport", ReplyAction = "urn:Server1/GetAdminTagReportResponse")]
        System.Threading.Tasks.Task<GetAdminTagReportResponse> GetAdminTagReportAsync(GetAdminTagReportRequest request);

        [OperationContract(Action = "urn:Server1/GetTagById", ReplyAction = "urn:Server1/GetTagByIdResponse")]
        System.Threading.Tasks.Task<GetTagByIdResponse> GetTagByIdAsync(GetTagByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetTagByKey", ReplyAction = "urn:Server1/GetTagByKeyResponse")]
        System.Threading.Tasks.Task<GetTagByKeyResponse> GetTagByKeyAsync(GetTagByKeyRequest request);

        [OperationContract(Action = "urn:Server1/AddManualTag", ReplyAction = "urn:Server1/AddManualTagResponse")]
        System.Threading.Tasks.Task<AddManualTagResponse> AddManualTagAsync(AddManualTagRequest request);

        [OperationContract(Action = "urn:Server1/DeleteTags", ReplyAction = "urn:Server1/DeleteTagsResponse")]
        System.Threading.Tasks.Task<DeleteTagsResponse> DeleteTagsAsync(DeleteTagsRequest request);

        [OperationContract(Action = "urn:Server1/UpdateTagZoning", ReplyAction = "urn:Server1/UpdateTagZoningResponse")]
        System.Threading.Tasks.Task<UpdateTagZoningResponse> UpdateTagZoningAsync(UpdateTagZoningRequest request);

        [OperationContract(Action = "urn:Server1/AddAuditLogEntry", ReplyAction = "urn:Server1/AddAuditLogEntryResponse")]
        System.Threading.Tasks.Task<AddAuditLogEntryResponse> AddAuditLogEntryAsync(AddAuditLogEntryRequest request);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedbacks", ReplyAction = "urn:Server1/MLSaveUserFeedbacksResponse")]
        System.Threading.Tasks.Task<MLSaveUserFeedbacksResponse> MLSaveUserFeedbacksAsync(MLSaveUserFeedbacksRequest request);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedback", ReplyAction = "urn:Server1/MLSaveUserFeedbackResponse")]
        System.Threading.Tasks.Task<MLSaveUserFeedbackResponse> MLSaveUserFeedbackAsync(MLSaveUserFeedbackRequest request);

        [OperationContract(Action = "urn:Server1/MLUpdateMissedBackupPrediction", ReplyAction = "urn:Server1/MLUpdateMissedBackupPredictionResponse")]
        System.Threading.Tasks.Task MLUpdateMissedBackupPredictionAsync(long predictionId, System.DateTime feedbackDate);

        [OperationContract(Action = "urn:Server1/AITrainingModels", ReplyAction = "urn:Server1/AITrainingModelsResponse")]
        System.Threading.Tasks.Task<AITrainingModelsResponse> AITrainingModelsAsync(AITrainingModelsRequest request);

        [OperationContract(Action = "urn:Server1/AIBackupPredictions", ReplyAction = "urn:Server1/AIBackupPredictionsResponse")]
        System.Threading.Tasks.Task<AIBackupPredictionsResponse> AIBackupPredictionsAsync(AIBackupPredictionsRequest request);

        [OperationContract(Action = "urn:Server1/GetSocksServerById", ReplyAction = "urn:Server1/GetSocksServerByIdResponse")]
        System.Threading.Tasks.Task<GetSocksServerByIdResponse> GetSocksServerByIdAsync(GetSocksServerByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetSocksServerList", ReplyAction = "urn:Server1/GetSocksServerListResponse")]
        System.Threading.Tasks.Task<GetSocksServerListResponse> GetSocksServerListAsync(GetSocksServerListRequest request);

        [OperationContract(Action = "urn:Server1/DeleteSocksServers", ReplyAction = "urn:Server1/DeleteSocksServersResponse")]
        System.Threading.Tasks.Task<DeleteSocksServersResponse> DeleteSocksServersAsync(DeleteSocksServersRequest request);

        [OperationContract(Action = "urn:Server1/AddSocksRule", ReplyAction = "urn:Server1/AddSocksRuleResponse")]
        System.Threading.Tasks.Task<AddSocksRuleResponse> AddSocksRuleAsync(AddSocksRuleRequest request);

        [OperationContract(Action = "urn:Server1/UpdateSocksRule", ReplyAction = "urn:Server1/UpdateSocksRuleResponse")]
        System.Threading.Tasks.Task<UpdateSocksRuleResponse> UpdateSocksRuleAsync(UpdateSocksRuleRequest request);

        [OperationContract(Action = "urn:Server1/GetSocksRuleById", ReplyAction = "urn:Server1/GetSocksRuleByIdResponse")]
        System.Threading.Tasks.Task<GetSocksRuleByIdResponse> GetSocksRuleByIdAsync(GetSocksRuleByIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteSocksRules", ReplyAction = "urn:Server1/DeleteSocksRulesResponse")]
        System.Threading.Tasks.Task<DeleteSocksRulesResponse> DeleteSocksRulesAsync(DeleteSocksRulesRequest request);

        [OperationContract(Action = "urn:Server1/AddSocksRuleGroup", ReplyAction = "urn:Server1/AddSocksRuleGroupResponse")]
        System.Threading.Tasks.Task<AddSocksRuleGroupResponse> AddSocksRuleGroupAsync(AddSocksRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/UpdateSocksRuleGroup", ReplyAction = "urn:Server1/UpdateSocksRuleGroupResponse")]
        System.Threading.Tasks.Task<UpdateSocksRuleGroupResponse> UpdateSocksRuleGroupAsync(UpdateSocksRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupList", ReplyAction = "urn:Server1/GetSocksRuleGroupListResponse")]
        System.Threading.Tasks.Task<GetSocksRuleGroupListResponse> GetSocksRuleGroupListAsync(GetSocksRuleGroupListRequest request);

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupById", ReplyAction = "urn:Server1/GetSocksRuleGroupByIdResponse")]
        System.Threading.Tasks.Task<GetSocksRuleGroupByIdResponse> GetSocksRuleGroupByIdAsync(GetSocksRuleGroupByIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteSocksRuleGroups", ReplyAction = "urn:Server1/DeleteSocksRuleGroupsResponse")]
        System.Threading.Tasks.Task<DeleteSocksRuleGroupsResponse> DeleteSocksRuleGroupsAsync(DeleteSocksRuleGroupsRequest request);

        [OperationContract(Action = "urn:Server1/ApplyAllSocksRules", ReplyAction = "urn:Server1/ApplyAllSocksRulesResponse")]
        System.Threading.Tasks.Task ApplyAllSocksRulesAsync();

        [OperationContract(Action = "urn:Server1/GetEmailBlocById", ReplyAction = "urn:Server1/GetEmailBlocByIdResponse")]
        System.Threading.Tasks.Task<GetEmailBlocByIdResponse> GetEmailBlocByIdAsync(GetEmailBlocByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetEmailBlocsList", ReplyAction = "urn:Server1/GetEmailBlocsListResponse")]
        System.Threading.Tasks.Task<GetEmailBlocsListResponse> GetEmailBlocsListAsync(GetEmailBlocsListRequest request);

        [OperationContract(Action = "urn:Server1/SaveEmailBloc", ReplyAction = "urn:Server1/SaveEmailBlocResponse")]
        System.Threading.Tasks.Task<SaveEmailBlocResponse> SaveEmailBlocAsync(SaveEmailBlocRequest request);

        [OperationContract(Action = "urn:Server1/DeleteEmailBlocs", ReplyAction = "urn:Server1/DeleteEmailBlocsResponse")]
        System.Threading.Tasks.Task<DeleteEmailBlocsResponse> DeleteEmailBlocsAsync(DeleteEmailBlocsRequest request);

        [OperationContract(Action = "urn:Server1/GetRuleById", ReplyAction = "urn:Server1/GetRuleByIdResponse")]
        System.Threading.Tasks.Task<GetRuleByIdResponse> GetRuleByIdAsync(GetRuleByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetRulesByGroupId", ReplyAction = "urn:Server1/GetRulesByGroupIdResponse")]
        System.Threading.Tasks.Task<GetRulesByGroupIdResponse> GetRulesByGroupIdAsync(GetRulesByGroupIdRequest request);

        [OperationContract(Action = "urn:Server1/AddRuleRawWithCriteria", ReplyAction = "urn:Server1/AddRuleRawWithCriteriaResponse")]
        System.Threading.Tasks.Task<AddRuleRawWithCriteriaResponse> AddRuleRawWithCriteriaAsync(AddRuleRawWithCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/AddRule", ReplyAction = "urn:Server1/AddRuleResponse")]
        System.Threading.Tasks.Task<AddRuleResponse> AddRuleAsync(AddRuleRequest request);

        [OperationContract(Action = "urn:Server1/UpdateRule", ReplyAction = "urn:Server1/UpdateRuleResponse")]
        System.Threading.Tasks.Task<UpdateRuleResponse> UpdateRuleAsync(UpdateRuleRequest request);

        [OperationContract(Action = "urn:Server1/DeleteRules", ReplyAction = "urn:Server1/DeleteRulesResponse")]
        System.Threading.Tasks.Task<DeleteRulesResponse> DeleteRulesAsync(DeleteRulesRequest request);

        [OperationContract(Action = "urn:Server1/MoveUpRule", ReplyAction = "urn:Server1/MoveUpRuleResponse")]
        System.Threading.Tasks.Task<MoveUpRuleResponse> MoveUpRuleAsync(MoveUpRuleRequest request);

        [OperationContract(Action = "urn:Server1/MoveDownRule", ReplyAction = "urn:Server1/MoveDownRuleResponse")]
        System.Threading.Tasks.Task<MoveDownRuleResponse> MoveDownRuleAsync(MoveDownRuleRequest request);

        [OperationContract(Action = "urn:Server1/MoveToRule", ReplyAction = "urn:Server1/MoveToRuleResponse")]
        System.Threading.Tasks.Task<MoveToRuleResponse> MoveToRuleAsync(MoveToRuleRequest request);

        [OperationContract(Action = "urn:Server1/GenerateSearchClientPattern", ReplyAction = "urn:Server1/GenerateSearchClientPatternResponse")]
        System.Threading.Tasks.Task GenerateSearchClientPatternAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/ApplyRules", ReplyAction = "urn:Server1/ApplyRulesResponse")]
        System.Threading.Tasks.Task<ApplyRulesResponse> ApplyRulesAsync(ApplyRulesRequest request);

        [OperationContract(Action = "urn:Server1/ApplyRulesOnClients", ReplyAction = "urn:Server1/ApplyRulesOnClientsResponse")]
        System.Threading.Tasks.Task<ApplyRulesOnClientsResponse> ApplyRulesOnClientsAsync(ApplyRulesOnClientsRequest request);

        [OperationContract(Action = "urn:Server1/LaunchRulesForExe", ReplyAction = "urn:Server1/LaunchRulesForExeResponse")]
        System.Threading.Tasks.Task<LaunchRulesForExeResponse> LaunchRulesForExeAsync(LaunchRulesForExeRequest request);

        [OperationContract(Action = "urn:Server1/RunScheduledActionNow", ReplyAction = "urn:Server1/RunScheduledActionNowResponse")]
        System.Threading.Tasks.Task<RunScheduledActionNowResponse> RunScheduledActionNowAsync(RunScheduledActionNowRequest request);

        [OperationContract(Action = "urn:Server1/GetRuleGroups", ReplyAction = "urn:Server1/GetRuleGroupsResponse")]
        System.Threading.Tasks.Task<GetRuleGroupsResponse> GetRuleGroupsAsync(GetRuleGroupsRequest request);

        [OperationContract(Action = "urn:Server1/AddRuleGroup", ReplyAction = "urn:Server1/AddRuleGroupResponse")]
        System.Threading.Tasks.Task<AddRuleGroupResponse> AddRuleGroupAsync(AddRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/UpdateRuleGroup", ReplyAction = "urn:Server1/UpdateRuleGroupResponse")]
        System.Threading.Tasks.Task<UpdateRuleGroupResponse> UpdateRuleGroupAsync(UpdateRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/DeleteRuleGroup", ReplyAction = "urn:Server1/DeleteRuleGroupResponse")]
        System.Threading.Tasks.Task<DeleteRuleGroupResponse> DeleteRuleGroupAsync(DeleteRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/GetRuleGroupsByIds", ReplyAction = "urn:Server1/GetRuleGroupsByIdsResponse")]
        System.Threading.Tasks.Task<GetRuleGroupsByIdsResponse> GetRuleGroupsByIdsAsync(GetRuleGroupsByIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetRuleGroupByEval", ReplyAction = "urn:Server1/GetRuleGroupByEvalResponse")]
        System.Threading.Tasks.Task<GetRuleGroupByEvalResponse> GetRuleGroupByEvalAsync(GetRuleGroupByEvalRequest request);

        [OperationContract(Action = "urn:Server1/MoveUpRuleGroup", ReplyAction = "urn:Server1/MoveUpRuleGroupResponse")]
        System.Threading.Tasks.Task<MoveUpRuleGroupResponse> MoveUpRuleGroupAsync(MoveUpRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/MoveDownRuleGroup", ReplyAction = "urn:Server1/MoveDownRuleGroupResponse")]
        System.Threading.Tasks.Task<MoveDownRuleGroupResponse> MoveDownRuleGroupAsync(MoveDownRuleGroupRequest request);

        [OperationContract(Action = "urn:Server1/MoveToRuleGroup", ReplyAction = "urn:Server1/MoveToRuleGroupResponse")]
        System.Threading.Tasks.Task MoveToRuleGroupAsync(int groupToMoveId, int positionEnum, int posRefRuleId);

        [OperationContract(Action = "urn:Server1/GetMaxZQueryCriteriaId", ReplyAction = "urn:Server1/GetMaxZQueryCriteriaIdResponse")]
        System.Threading.Tasks.Task<int> GetMaxZQueryCriteriaIdAsync();

        [OperationContract(Action = "urn:Server1/AddZQueryCriteria", ReplyAction = "urn:Server1/AddZQueryCriteriaResponse")]
        System.Threading.Tasks.Task<AddZQueryCriteriaResponse> AddZQueryCriteriaAsync(AddZQueryCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/GetZQueryCriteriaSetById", ReplyAction = "urn:Server1/GetZQueryCriteriaSetByIdResponse")]
        System.Threading.Tasks.Task<GetZQueryCriteriaSetByIdResponse> GetZQueryCriteriaSetByIdAsync(GetZQueryCriteriaSetByIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteZQueryCriteriaSet", ReplyAction = "urn:Server1/DeleteZQueryCriteriaSetResponse")]
        System.Threading.Tasks.Task DeleteZQueryCriteriaSetAsync(int zqcsId);

        [OperationContract(Action = "urn:Server1/GetRuleCriteria", ReplyAction = "urn:Server1/GetRuleCriteriaResponse")]
        System.Threading.Tasks.Task<GetRuleCriteriaResponse> GetRuleCriteriaAsync(GetRuleCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/AddRuleCriteria", ReplyAction = "urn:Server1/AddRuleCriteriaResponse")]
        System.Threading.Tasks.Task<AddRuleCriteriaResponse> AddRuleCriteriaAsync(AddRuleCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/UpdateRuleCriteria", ReplyAction = "urn:Server1/UpdateRuleCriteriaResponse")]
        System.Threading.Tasks.Task<UpdateRuleCriteriaResponse> UpdateRuleCriteriaAsync(UpdateRuleCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/DeleteRuleCriteria", ReplyAction = "urn:Server1/DeleteRuleCriteriaResponse")]
        System.Threading.Tasks.Task DeleteRuleCriteriaAsync(int id);

        [OperationContract(Action = "urn:Server1/CriteriaToXML", ReplyAction = "urn:Server1/CriteriaToXMLResponse")]
        System.Threading.Tasks.Task<CriteriaToXMLResponse> CriteriaToXMLAsync(CriteriaToXMLRequest request);

        [OperationContract(Action = "urn:Server1/GetRuleZones", ReplyAction = "urn:Server1/GetRuleZonesResponse")]
        System.Threading.Tasks.Task<GetRuleZonesResponse> GetRuleZonesAsync(GetRuleZonesRequest request);

        [OperationContract(Action = "urn:Server1/AddRuleZones", ReplyAction = "urn:Server1/AddRuleZonesResponse")]
        System.Threading.Tasks.Task<AddRuleZonesResponse> AddRuleZonesAsync(AddRuleZonesRequest request);

        [OperationContract(Action = "urn:Server1/DeleteRuleZones", ReplyAction = "urn:Server1/DeleteRuleZonesResponse")]
        System.Threading.Tasks.Task DeleteRuleZonesAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/GetRuleZoneCriteria", ReplyAction = "urn:Server1/GetRuleZoneCriteriaResponse")]
        System.Threading.Tasks.Task<GetRuleZoneCriteriaResponse> GetRuleZoneCriteriaAsync(GetRuleZoneCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/AddRuleZoneCriteria", ReplyAction = "urn:Server1/AddRuleZoneCriteriaResponse")]
        System.Threading.Tasks.Task<AddRuleZoneCriteriaResponse> AddRuleZoneCriteriaAsync(AddRuleZoneCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/DeleteRuleZoneCriteria", ReplyAction = "urn:Server1/DeleteRuleZoneCriteriaResponse")]
        System.Threading.Tasks.Task DeleteRuleZoneCriteriaAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/GetOwners", ReplyAction = "urn:Server1/GetOwnersResponse")]
        System.Threading.Tasks.Task<GetOwnersResponse> GetOwnersAsync(GetOwnersRequest request);

        [OperationContract(Action = "urn:Server1/GetOwnerById", ReplyAction = "urn:Server1/GetOwnerByIdResponse")]
        System.Threading.Tasks.Task<GetOwnerByIdResponse> GetOwnerByIdAsync(GetOwnerByIdRequest request);

        [OperationContract(Action = "urn:Server1/AddNonDomainUser", ReplyAction = "urn:Server1/AddNonDomainUserResponse")]
        System.Threading.Tasks.Task<AddNonDomainUserResponse> AddNonDomainUserAsync(AddNonDomainUserRequest request);

        [OperationContract(Action = "urn:Server1/FindNonDomainUser", ReplyAction = "urn:Server1/FindNonDomainUserResponse")]
        System.Threading.Tasks.Task<FindNonDomainUserResponse> FindNonDomainUserAsync(FindNonDomainUserRequest request);

        [OperationContract(Action = "urn:Server1/FindNonDomainUserByUserId", ReplyAction = "urn:Server1/FindNonDomainUserByUserIdResponse")]
        System.Threading.Tasks.Task<FindNonDomainUserByUserIdResponse> FindNonDomainUserByUserIdAsync(FindNonDomainUserByUserIdRequest request);

        [OperationContract(Action = "urn:Server1/UpdateNonDomainUser", ReplyAction = "urn:Server1/UpdateNonDomainUserResponse")]
        System.Threading.Tasks.Task<UpdateNonDomainUserResponse> UpdateNonDomainUserAsync(UpdateNonDomainUserRequest request);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUser", ReplyAction = "urn:Server1/DeleteNonDomainUserResponse")]
        System.Threading.Tasks.Task<DeleteNonDomainUserResponse> DeleteNonDomainUserAsync(DeleteNonDomainUserRequest request);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUsers", ReplyAction = "urn:Server1/DeleteNonDomainUsersResponse")]
        System.Threading.Tasks.Task<DeleteNonDomainUsersResponse> DeleteNonDomainUsersAsync(DeleteNonDomainUsersRequest request);

        [OperationContract(Action = "urn:Server1/LoginNonDomainUser", ReplyAction = "urn:Server1/LoginNonDomainUserResponse")]
        System.Threading.Tasks.Task<LoginNonDomainUserResponse> LoginNonDomainUserAsync(LoginNonDomainUserRequest request);

        [OperationContract(Action = "urn:Server1/AssignUsersToRole", ReplyAction = "urn:Server1/AssignUsersToRoleResponse")]
        System.Threading.Tasks.Task<AssignUsersToRoleResponse> AssignUsersToRoleAsync(AssignUsersToRoleRequest request);

        [OperationContract(Action = "urn:Server1/UnassignUsersFromRole", ReplyAction = "urn:Server1/UnassignUsersFromRoleResponse")]
        System.Threading.Tasks.Task<UnassignUsersFromRoleResponse> UnassignUsersFromRoleAsync(UnassignUsersFromRoleRequest request);

        [OperationContract(Action = "urn:Server1/UpdateZUserZoneAssignment", ReplyAction = "urn:Server1/UpdateZUserZoneAssignmentResponse")]
        System.Threading.Tasks.Task<UpdateZUserZoneAssignmentResponse> UpdateZUserZoneAssignmentAsync(UpdateZUserZoneAssignmentRequest request);

        [OperationContract(Action = "urn:Server1/GetZRoles", ReplyAction = "urn:Server1/GetZRolesResponse")]
        System.Threading.Tasks.Task<GetZRolesResponse> GetZRolesAsync(GetZRolesRequest request);

        [OperationContract(Action = "urn:Server1/GetZRolesAssignedToUser", ReplyAction = "urn:Server1/GetZRolesAssignedToUserResponse")]
        System.Threading.Tasks.Task<GetZRolesAssignedToUserResponse> GetZRolesAssignedToUserAsync(GetZRolesAssignedToUserRequest request);

        [OperationContract(Action = "urn:Server1/AddZRole", ReplyAction = "urn:Server1/AddZRoleResponse")]
        System.Threading.Tasks.Task<AddZRoleResponse> AddZRoleAsync(AddZRoleRequest request);

        [OperationContract(Action = "urn:Server1/UpdateZRole", ReplyAction = "urn:Server1/UpdateZRoleResponse")]
        System.Threading.Tasks.Task<UpdateZRoleResponse> UpdateZRoleAsync(UpdateZRoleRequest request);

        [OperationContract(Action = "urn:Server1/DeleteZRole", ReplyAction = "urn:Server1/DeleteZRoleResponse")]
        System.Threading.Tasks.Task<DeleteZRoleResponse> DeleteZRoleAsync(DeleteZRoleRequest request);

        [OperationContract(Action = "urn:Server1/AssignReportSetsToRoles", ReplyAction = "urn:Server1/AssignReportSetsToRolesResponse")]
        System.Threading.Tasks.Task<AssignReportSetsToRolesResponse> AssignReportSetsToRolesAsync(AssignReportSetsToRolesRequest request);

        [OperationContract(Action = "urn:Server1/UnassignReportSetsFromRoles", ReplyAction = "urn:Server1/UnassignReportSetsFromRolesResponse")]
        System.Threading.Tasks.Task<UnassignReportSetsFromRolesResponse> UnassignReportSetsFromRolesAsync(UnassignReportSetsFromRolesRequest request);

        [OperationContract(Action = "urn:Server1/GetZReportSets", ReplyAction = "urn:Server1/GetZReportSetsResponse")]
        System.Threading.Tasks.Task<GetZReportSetsResponse> GetZReportSetsAsync(GetZReportSetsRequest request);

        [OperationContract(Action = "urn:Server1/GetZReportSetsAssignedToRole", ReplyAction = "urn:Server1/GetZReportSetsAssignedToRoleResponse")]
        System.Threading.Tasks.Task<GetZReportSetsAssignedToRoleResponse> GetZReportSetsAssignedToRoleAsync(GetZReportSetsAssignedToRoleRequest request);

        [OperationContract(Action = "urn:Server1/AddZReportSet", ReplyAction = "urn:Server1/AddZReportSetResponse")]
        System.Threading.Tasks.Task<AddZReportSetResponse> AddZReportSetAsync(AddZReportSetRequest request);

        [OperationContract(Action = "urn:Server1/UpdateZReportSet", ReplyAction = "urn:Server1/UpdateZReportSetResponse")]
        System.Threading.Tasks.Task<UpdateZReportSetResponse> UpdateZReportSetAsync(UpdateZReportSetRequest request);

        [OperationContract(Action = "urn:Server1/DeleteZReportSet", ReplyAction = "urn:Server1/DeleteZReportSetResponse")]
        System.Threading.Tasks.Task<DeleteZReportSetResponse> DeleteZReportSetAsync(DeleteZReportSetRequest request);

        [OperationContract(Action = "urn:Server1/AssignSavedReportsToReportSets", ReplyAction = "urn:Server1/AssignSavedReportsToReportSetsResponse")]
        System.Threading.Tasks.Task<AssignSavedReportsToReportSetsResponse> AssignSavedReportsToReportSetsAsync(AssignSavedReportsToReportSetsRequest request);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportsToReportSets", ReplyAction = "urn:Server1/AssignV54SavedReportsToReportSetsResponse")]
        System.Threading.Tasks.Task<AssignV54SavedReportsToReportSetsResponse> AssignV54SavedReportsToReportSetsAsync(AssignV54SavedReportsToReportSetsRequest request);

        [OperationContract(Action = "urn:Server1/UnassignSavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignSavedReportsFromReportSetsResponse")]
        System.Threading.Tasks.Task<UnassignSavedReportsFromReportSetsResponse> UnassignSavedReportsFromReportSetsAsync(UnassignSavedReportsFromReportSetsRequest request);

        [OperationContract(Action = "urn:Server1/UnassignV54SavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignV54SavedReportsFromReportSetsResponse")]
        System.Threading.Tasks.Task<UnassignV54SavedReportsFromReportSetsResponse> UnassignV54SavedReportsFromReportSetsAsync(UnassignV54SavedReportsFromReportSetsRequest request);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV54SavedReportToQualifierResponse")]
        System.Threading.Tasks.Task<AssignV54SavedReportToQualifierResponse> AssignV54SavedReportToQualifierAsync(AssignV54SavedReportToQualifierRequest request);

        [OperationContract(Action = "urn:Server1/AssignV20SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV20SavedReportToQualifierResponse")]
        System.Threading.Tasks.Task<AssignV20SavedReportToQualifierResponse> AssignV20SavedReportToQualifierAsync(AssignV20SavedReportToQualifierRequest request);

        [OperationContract(Action = "urn:Server1/AddorUpdateAllZoneType", ReplyAction = "urn:Server1/AddorUpdateAllZoneTypeResponse")]
        System.Threading.Tasks.Task<AddorUpdateAllZoneTypeResponse> AddorUpdateAllZoneTypeAsync(AddorUpdateAllZoneTypeRequest request);

        [OperationContract(Action = "urn:Server1/UpdateZoneType", ReplyAction = "urn:Server1/UpdateZoneTypeResponse")]
        System.Threading.Tasks.Task<UpdateZoneTypeResponse> UpdateZoneTypeAsync(UpdateZoneTypeRequest request);

        [OperationContract(Action = "urn:Server1/DeleteZoneType", ReplyAction = "urn:Server1/DeleteZoneTypeResponse")]
        System.Threading.Tasks.Task DeleteZoneTypeAsync(int id);

        [OperationContract(Action = "urn:Server1/GetZonesByParent", ReplyAction = "urn:Server1/GetZonesByParentResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetZonesByParentResponse> GetZonesByParentAsync(AppServerReference.GetZonesByParentRequest request);

        [OperationContract(Action = "urn:Server1/AddZone", ReplyAction = "urn:Server1/AddZoneResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddZoneResponse> AddZoneAsync(AppServerReference.AddZoneRequest request);

        [OperationContract(Action = "urn:Server1/AddZonesRules", ReplyAction = "urn:Server1/AddZonesRulesResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddZonesRulesResponse> AddZonesRulesAsync(AppServerReference.AddZonesRulesRequest request);

        [OperationContract(Action = "urn:Server1/AddZones", ReplyAction = "urn:Server1/AddZonesResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddZonesResponse> AddZonesAsync(AppServerReference.AddZonesRequest request);

        [OperationContract(Action = "urn:Server1/GetTenants", ReplyAction = "urn:Server1/GetTenantsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTenantsResponse> GetTenantsAsync(AppServerReference.GetTenantsRequest request);

        [OperationContract(Action = "urn:Server1/UpdateZone", ReplyAction = "urn:Server1/UpdateZoneResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateZoneResponse> UpdateZoneAsync(AppServerReference.UpdateZoneRequest request);

        [OperationContract(Action = "urn:Server1/DeleteZone", ReplyAction = "urn:Server1/DeleteZoneResponse")]
        System.Threading.Tasks.Task DeleteZoneAsync(int id);

        [OperationContract(Action = "urn:Server1/SearchZones", ReplyAction = "urn:Server1/SearchZonesResponse")]
        System.Threading.Tasks.Task<AppServerReference.SearchZonesResponse> SearchZonesAsync(AppServerReference.SearchZonesRequest request);

        [OperationContract(Action = "urn:Server1/SetZoneEnforcementLevel", ReplyAction = "urn:Server1/SetZoneEnforcementLevelResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetZoneEnforcementLevelResponse> SetZoneEnforcementLevelAsync(AppServerReference.SetZoneEnforcementLevelRequest request);

        [OperationContract(Action = "urn:Server1/GetZoneEnforcementLevel", ReplyAction = "urn:Server1/GetZoneEnforcementLevelResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetZoneEnforcementLevelResponse> GetZoneEnforcementLevelAsync(AppServerReference.GetZoneEnforcementLevelRequest request);

        [OperationContract(Action = "urn:Server1/AddSLAProfile", ReplyAction = "urn:Server1/AddSLAProfileResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddSLAProfileResponse> AddSLAProfileAsync(AppServerReference.AddSLAProfileRequest request);

        [OperationContract(Action = "urn:Server1/GetSLAProfileById", ReplyAction = "urn:Server1/GetSLAProfileByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSLAProfileByIdResponse> GetSLAProfileByIdAsync(AppServerReference.GetSLAProfileByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetSLAProfileByName", ReplyAction = "urn:Server1/GetSLAProfileByNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSLAProfileByNameResponse> GetSLAProfileByNameAsync(AppServerReference.GetSLAProfileByNameRequest request);

        [OperationContract(Action = "urn:Server1/GetAllSLAProfiles", ReplyAction = "urn:Server1/GetAllSLAProfilesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllSLAProfilesResponse> GetAllSLAProfilesAsync(AppServerReference.GetAllSLAProfilesRequest request);

        [OperationContract(Action = "urn:Server1/GetNonArchivedSLAProfiles", ReplyAction = "urn:Server1/GetNonArchivedSLAProfilesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetNonArchivedSLAProfilesResponse> GetNonArchivedSLAProfilesAsync(AppServerReference.GetNonArchivedSLAProfilesRequest request);

        [OperationContract(Action = "urn:Server1/UpdateSLAProfile", ReplyAction = "urn:Server1/UpdateSLAProfileResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateSLAProfileResponse> UpdateSLAProfileAsync(AppServerReference.UpdateSLAProfileRequest request);

        [OperationContract(Action = "urn:Server1/ArchiveSLAProfile", ReplyAction = "urn:Server1/ArchiveSLAProfileResponse")]
        System.Threading.Tasks.Task ArchiveSLAProfileAsync(int id);

        [OperationContract(Action = "urn:Server1/RunSLACalculation", ReplyAction = "urn:Server1/RunSLACalculationResponse")]
        System.Threading.Tasks.Task RunSLACalculationAsync();

        [OperationContract(Action = "urn:Server1/PruneSlaDetails", ReplyAction = "urn:Server1/PruneSlaDetailsResponse")]
        System.Threading.Tasks.Task PruneSlaDetailsAsync(System.DateTime pruneDate);

        [OperationContract(Action = "urn:Server1/GetBackupDayOffsetHour", ReplyAction = "urn:Server1/GetBackupDayOffsetHourResponse")]
        System.Threading.Tasks.Task<int> GetBackupDayOffsetHourAsync();

        [OperationContract(Action = "urn:Server1/SetBackupDayOffsetHour", ReplyAction = "urn:Server1/SetBackupDayOffsetHourResponse")]
        System.Threading.Tasks.Task SetBackupDayOffsetHourAsync(int nBackupDayOffsetHour);

        [OperationContract(Action = "urn:Server1/GetAssignedClientsBySLAProfile", ReplyAction = "urn:Server1/GetAssignedClientsBySLAProfileResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAssignedClientsBySLAProfileResponse> GetAssignedClientsBySLAProfileAsync(AppServerReference.GetAssignedClientsBySLAProfileRequest request);

        [OperationContract(Action = "urn:Server1/GetTargetsByClientIds", ReplyAction = "urn:Server1/GetTargetsByClientIdsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTargetsByClientIdsResponse> GetTargetsByClientIdsAsync(AppServerReference.GetTargetsByClientIdsRequest request);

        [OperationContract(Action = "urn:Server1/SaveIgnoreDateForTargets", ReplyAction = "urn:Server1/SaveIgnoreDateForTargetsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SaveIgnoreDateForTargetsResponse> SaveIgnoreDateForTargetsAsync(AppServerReference.SaveIgnoreDateForTargetsRequest request);

        [OperationContract(Action = "urn:Server1/GetTargetRenamingRules", ReplyAction = "urn:Server1/GetTargetRenamingRulesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTargetRenamingRulesResponse> GetTargetRenamingRulesAsync(AppServerReference.GetTargetRenamingRulesRequest request);

        [OperationContract(Action = "urn:Server1/SetTargetRenamingRules", ReplyAction = "urn:Server1/SetTargetRenamingRulesResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetTargetRenamingRulesResponse> SetTargetRenamingRulesAsync(AppServerReference.SetTargetRenamingRulesRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsByZoneType", ReplyAction = "urn:Server1/GetClientsByZoneTypeResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByZoneTypeResponse> GetClientsByZoneTypeAsync(AppServerReference.GetClientsByZoneTypeRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsByFqZone", ReplyAction = "urn:Server1/GetClientsByFqZoneResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByFqZoneResponse> GetClientsByFqZoneAsync(AppServerReference.GetClientsByFqZoneRequest request);

        [OperationContract(Action = "urn:Server1/GetClientById", ReplyAction = "urn:Server1/GetClientByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientByIdResponse> GetClientByIdAsync(AppServerReference.GetClientByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsByClientNames", ReplyAction = "urn:Server1/GetClientsByClientNamesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByClientNamesResponse> GetClientsByClientNamesAsync(AppServerReference.GetClientsByClientNamesRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsByClientIds", ReplyAction = "urn:Server1/GetClientsByClientIdsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByClientIdsResponse> GetClientsByClientIdsAsync(AppServerReference.GetClientsByClientIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsByNamePatternAndZone", ReplyAction = "urn:Server1/GetClientsByNamePatternAndZoneResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByNamePatternAndZoneResponse> GetClientsByNamePatternAndZoneAsync(AppServerReference.GetClientsByNamePatternAndZoneRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsByPriceListId", ReplyAction = "urn:Server1/GetClientsByPriceListIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByPriceListIdResponse> GetClientsByPriceListIdAsync(AppServerReference.GetClientsByPriceListIdRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToPriceLists", ReplyAction = "urn:Server1/GetClientsNotAssignedToPriceListsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsNotAssignedToPriceListsResponse> GetClientsNotAssignedToPriceListsAsync(AppServerReference.GetClientsNotAssignedToPriceListsRequest request);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToSLA", ReplyAction = "urn:Server1/GetClientsNotAssignedToSLAResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetClientsNotAssignedToSLAResponse> GetClientsNotAssignedToSLAAsync(AppServerReference.GetClientsNotAssignedToSLARequest request);

        [OperationContract(Action = "urn:Server1/GetZonesAssignedToClients", ReplyAction = "urn:Server1/GetZonesAssignedToClientsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetZonesAssignedToClientsResponse> GetZonesAssignedToClientsAsync(AppServerReference.GetZonesAssignedToClientsRequest request);

        [OperationContract(Action = "urn:Server1/GetItemsAssignedToClients", ReplyAction = "urn:Server1/GetItemsAssignedToClientsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetItemsAssignedToClientsResponse> GetItemsAssignedToClientsAsync(AppServerReference.GetItemsAssignedToClientsRequest request);

        [OperationContract(Action = "urn:Server1/SaveItemsAssignedToClients", ReplyAction = "urn:Server1/SaveItemsAssignedToClientsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SaveItemsAssignedToClientsResponse> SaveItemsAssignedToClientsAsync(AppServerReference.SaveItemsAssignedToClientsRequest request);

        [OperationContract(Action = "urn:Server1/SetClientIgnores", ReplyAction = "urn:Server1/SetClientIgnoresResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetClientIgnoresResponse> SetClientIgnoresAsync(AppServerReference.SetClientIgnoresRequest request);

        [OperationContract(Action = "urn:Server1/GetIgnoredClientRanges", ReplyAction = "urn:Server1/GetIgnoredClientRangesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetIgnoredClientRangesResponse> GetIgnoredClientRangesAsync(AppServerReference.GetIgnoredClientRangesRequest request);

        [OperationContract(Action = "urn:Server1/AddAnnotation", ReplyAction = "urn:Server1/AddAnnotationResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddAnnotationResponse> AddAnnotationAsync(AppServerReference.AddAnnotationRequest request);

        [OperationContract(Action = "urn:Server1/GetAnnotationById", ReplyAction = "urn:Server1/GetAnnotationByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAnnotationByIdResponse> GetAnnotationByIdAsync(AppServerReference.GetAnnotationByIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteAnnotation", ReplyAction = "urn:Server1/DeleteAnnotationResponse")]
        System.Threading.Tasks.Task DeleteAnnotationAsync(int annId);

        [OperationContract(Action = "urn:Server1/GetAnnotationsByClientIdAndDateRange", ReplyAction = "urn:Server1/GetAnnotationsByClientIdAndDateRangeResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAnnotationsByClientIdAndDateRangeResponse> GetAnnotationsByClientIdAndDateRangeAsync(AppServerReference.GetAnnotationsByClientIdAndDateRangeRequest request);

        [OperationContract(Action = "urn:Server1/GetAllPriceLists", ReplyAction = "urn:Server1/GetAllPriceListsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllPriceListsResponse> GetAllPriceListsAsync(AppServerReference.GetAllPriceListsRequest request);

        [OperationContract(Action = "urn:Server1/GetPriceListById", ReplyAction = "urn:Server1/GetPriceListByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetPriceListByIdResponse> GetPriceListByIdAsync(AppServerReference.GetPriceListByIdRequest request);

        [OperationContract(Action = "urn:Server1/SavePriceList", ReplyAction = "urn:Server1/SavePriceListResponse")]
        System.Threading.Tasks.Task<AppServerReference.SavePriceListResponse> SavePriceListAsync(AppServerReference.SavePriceListRequest request);

        [OperationContract(Action = "urn:Server1/DeletePriceList", ReplyAction = "urn:Server1/DeletePriceListResponse")]
        System.Threading.Tasks.Task<AppServerReference.EDBResult> DeletePriceListAsync(int priceListId);

        [OperationContract(Action = "urn:Server1/IsPriceListAssigned", ReplyAction = "urn:Server1/IsPriceListAssignedResponse")]
        System.Threading.Tasks.Task<AppServerReference.IsPriceListAssignedResponse> IsPriceListAssignedAsync(AppServerReference.IsPriceListAssignedRequest request);

        [OperationContract(Action = "urn:Server1/GetVersions", ReplyAction = "urn:Server1/GetVersionsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetVersionsResponse> GetVersionsAsync(AppServerReference.GetVersionsRequest request);

        [OperationContract(Action = "urn:Server1/GetDatabaseBuildLabelString", ReplyAction = "urn:Server1/GetDatabaseBuildLabelStringResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDatabaseBuildLabelStringResponse> GetDatabaseBuildLabelStringAsync(AppServerReference.GetDatabaseBuildLabelStringRequest request);

        [OperationContract(Action = "urn:Server1/GetProductLicenses", ReplyAction = "urn:Server1/GetProductLicensesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetProductLicensesResponse> GetProductLicensesAsync(AppServerReference.GetProductLicensesRequest request);

        [OperationContract(Action = "urn:Server1/IsLicensed", ReplyAction = "urn:Server1/IsLicensedResponse")]
        System.Threading.Tasks.Task<bool> IsLicensedAsync();

        [OperationContract(Action = "urn:Server1/IsLicensedWithNonProductKey", ReplyAction = "urn:Server1/IsLicensedWithNonProductKeyResponse")]
        System.Threading.Tasks.Task<bool> IsLicensedWithNonProductKeyAsync();

        [OperationContract(Action = "urn:Server1/AddProductKey", ReplyAction = "urn:Server1/AddProductKeyResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddProductKeyResponse> AddProductKeyAsync(AppServerReference.AddProductKeyRequest request);

        [OperationContract(Action = "urn:Server1/DeleteProductKey", ReplyAction = "urn:Server1/DeleteProductKeyResponse")]
        System.Threading.Tasks.Task<AppServerReference.DeleteProductKeyResponse> DeleteProductKeyAsync(AppServerReference.DeleteProductKeyRequest request);

        [OperationContract(Action = "urn:Server1/SaveSQLServerSettings", ReplyAction = "urn:Server1/SaveSQLServerSettingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SaveSQLServerSettingsResponse> SaveSQLServerSettingsAsync(AppServerReference.SaveSQLServerSettingsRequest request);

        [OperationContract(Action = "urn:Server1/GetSQLServerSettings", ReplyAction = "urn:Server1/GetSQLServerSettingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSQLServerSettingsResponse> GetSQLServerSettingsAsync(AppServerReference.GetSQLServerSettingsRequest request);

        [OperationContract(Action = "urn:Server1/GetConfigParam", ReplyAction = "urn:Server1/GetConfigParamResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamResponse> GetConfigParamAsync(AppServerReference.GetConfigParamRequest request);

        [OperationContract(Action = "urn:Server1/GetConfigParams", ReplyAction = "urn:Server1/GetConfigParamsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamsResponse> GetConfigParamsAsync(AppServerReference.GetConfigParamsRequest request);

        [OperationContract(Action = "urn:Server1/QueryValue", ReplyAction = "urn:Server1/QueryValueResponse")]
        System.Threading.Tasks.Task<AppServerReference.QueryValueResponse> QueryValueAsync(AppServerReference.QueryValueRequest request);

        [OperationContract(Action = "urn:Server1/GetConfigParamForHost", ReplyAction = "urn:Server1/GetConfigParamForHostResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamForHostResponse> GetConfigParamForHostAsync(AppServerReference.GetConfigParamForHostRequest request);

        [OperationContract(Action = "urn:Server1/UpdateConfigParam", ReplyAction = "urn:Server1/UpdateConfigParamResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateConfigParamResponse> UpdateConfigParamAsync(AppServerReference.UpdateConfigParamRequest request);

        [OperationContract(Action = "urn:Server1/UpdateConfigParamForHost", ReplyAction = "urn:Server1/UpdateConfigParamForHostResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateConfigParamForHostResponse> UpdateConfigParamForHostAsync(AppServerReference.UpdateConfigParamForHostRequest request);

        [OperationContract(Action = "urn:Server1/GetInUseLicenseCount", ReplyAction = "urn:Server1/GetInUseLicenseCountResponse")]
        System.Threading.Tasks.Task<int> GetInUseLicenseCountAsync();

        [OperationContract(Action = "urn:Server1/UpdateCurrentLicenseUsageCount", ReplyAction = "urn:Server1/UpdateCurrentLicenseUsageCountResponse")]
        System.Threading.Tasks.Task UpdateCurrentLicenseUsageCountAsync();

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollup", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupResponse")]
        System.Threading.Tasks.Task<AppServerReference.EmailLicenseAndUsageRollupResponse> EmailLicenseAndUsageRollupAsync(AppServerReference.EmailLicenseAndUsageRollupRequest request);

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddress", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupNoAddressResponse")]
        System.Threading.Tasks.Task<AppServerReference.EmailLicenseAndUsageRollupNoAddressResponse> EmailLicenseAndUsageRollupNoAddressAsync(AppServerReference.EmailLicenseAndUsageRollupNoAddressRequest request);

        [OperationContract(Action = "urn:Server1/ExportLicenseAndUsageRollup", ReplyAction = "urn:Server1/ExportLicenseAndUsageRollupResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportLicenseAndUsageRollupResponse> ExportLicenseAndUsageRollupAsync(AppServerReference.ExportLicenseAndUsageRollupRequest request);

        [OperationContract(Action = "urn:Server1/GetCallbackInfo", ReplyAction = "urn:Server1/GetCallbackInfoResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetCallbackInfoResponse> GetCallbackInfoAsync(AppServerReference.GetCallbackInfoRequest request);

        [OperationContract(Action = "urn:Server1/CancelCallback", ReplyAction = "urn:Server1/CancelCallbackResponse")]
        System.Threading.Tasks.Task CancelCallbackAsync(string operationGuid);

        [OperationContract(Action = "urn:Server1/GetDisallowedReports", ReplyAction = "urn:Server1/GetDisallowedReportsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDisallowedReportsResponse> GetDisallowedReportsAsync(AppServerReference.GetDisallowedReportsRequest request);

        [OperationContract(Action = "urn:Server1/SetDisallowedReports", ReplyAction = "urn:Server1/SetDisallowedReportsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetDisallowedReportsResponse> SetDisallowedReportsAsync(AppServerReference.SetDisallowedReportsRequest request);

        [OperationContract(Action = "urn:Server1/SetEncryptionKey", ReplyAction = "urn:Server1/SetEncryptionKeyResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetEncryptionKeyResponse> SetEncryptionKeyAsync(AppServerReference.SetEncryptionKeyRequest request);

        [OperationContract(Action = "urn:Server1/GetEncryptionKey", ReplyAction = "urn:Server1/GetEncryptionKeyResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetEncryptionKeyResponse> GetEncryptionKeyAsync(AppServerReference.GetEncryptionKeyRequest request);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLValidateLogin", ReplyAction = "urn:Server1/SharepointApiBLLValidateLoginResponse")]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLValidateLoginResponse> SharepointApiBLLValidateLoginAsync(AppServerReference.SharepointApiBLLValidateLoginRequest request);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetSites", ReplyAction = "urn:Server1/SharepointApiBLLGetSitesResponse")]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetSitesResponse> SharepointApiBLLGetSitesAsync(AppServerReference.SharepointApiBLLGetSitesRequest request);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDrivers", ReplyAction = "urn:Server1/SharepointApiBLLGetDriversResponse")]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetDriversResponse> SharepointApiBLLGetDriversAsync(AppServerReference.SharepointApiBLLGetDriversRequest request);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDriverFolders", ReplyAction = "urn:Server1/SharepointApiBLLGetDriverFoldersResponse")]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetDriverFoldersResponse> SharepointApiBLLGetDriverFoldersAsync(AppServerReference.SharepointApiBLLGetDriverFoldersRequest request);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetFolderLink", ReplyAction = "urn:Server1/SharepointApiBLLGetFolderLinkResponse")]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetFolderLinkResponse> SharepointApiBLLGetFolderLinkAsync(AppServerReference.SharepointApiBLLGetFolderLinkRequest request);

        [OperationContract(Action = "urn:Server1/AddSocksServer", ReplyAction = "urn:Server1/AddSocksServerResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddSocksServerResponse> AddSocksServerAsync(AppServerReference.AddSocksServerRequest request);

        [OperationContract(Action = "urn:Server1/UpdateSocksServer", ReplyAction = "urn:Server1/UpdateSocksServerResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateSocksServerResponse> UpdateSocksServerAsync(AppServerReference.UpdateSocksServerRequest request);

        [OperationContract(Action = "urn:Server1/UpdateV54SavedReports", ReplyAction = "urn:Server1/UpdateV54SavedReportsResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateV54SavedReportsResponse> UpdateV54SavedReportsAsync(AppServerReference.UpdateV54SavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/UpdateSavedReports", ReplyAction = "urn:Server1/UpdateSavedReportsResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateSavedReportsResponse> UpdateSavedReportsAsync(AppServerReference.UpdateSavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetCachedReportInstances", ReplyAction = "urn:Server1/GetCachedReportInstancesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetCachedReportInstancesResponse> GetCachedReportInstancesAsync(AppServerReference.GetCachedReportInstancesRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportById", ReplyAction = "urn:Server1/GetSavedReportByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByIdResponse> GetSavedReportByIdAsync(AppServerReference.GetSavedReportByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportByCommandObjectId", ReplyAction = "urn:Server1/GetSavedReportByCommandObjectIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByCommandObjectIdResponse> GetSavedReportByCommandObjectIdAsync(AppServerReference.GetSavedReportByCommandObjectIdRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportRawById", ReplyAction = "urn:Server1/GetSavedReportRawByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportRawByIdResponse> GetSavedReportRawByIdAsync(AppServerReference.GetSavedReportRawByIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteSavedReports", ReplyAction = "urn:Server1/DeleteSavedReportsResponse")]
        System.Threading.Tasks.Task<AppServerReference.DeleteSavedReportsResponse> DeleteSavedReportsAsync(AppServerReference.DeleteSavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportByName", ReplyAction = "urn:Server1/GetSavedReportByNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByNameResponse> GetSavedReportByNameAsync(AppServerReference.GetSavedReportByNameRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportByGuid", ReplyAction = "urn:Server1/GetSavedReportByGuidResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByGuidResponse> GetSavedReportByGuidAsync(AppServerReference.GetSavedReportByGuidRequest request);

        [OperationContract(Action = "urn:Server1/GetDefaultSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetDefaultSavedReportByTypeGUIDResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDefaultSavedReportByTypeGUIDResponse> GetDefaultSavedReportByTypeGUIDAsync(AppServerReference.GetDefaultSavedReportByTypeGUIDRequest request);

        [OperationContract(Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUID", ReplyAction = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDefaultTemplateByDerivedTypeGUIDResponse> GetDefaultTemplateByDerivedTypeGUIDAsync(AppServerReference.GetDefaultTemplateByDerivedTypeGUIDRequest request);

        [OperationContract(Action = "urn:Server1/GetLastSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetLastSavedReportByTypeGUIDResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetLastSavedReportByTypeGUIDResponse> GetLastSavedReportByTypeGUIDAsync(AppServerReference.GetLastSavedReportByTypeGUIDRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByType", ReplyAction = "urn:Server1/GetSavedReportsByTypeResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportsByTypeResponse> GetSavedReportsByTypeAsync(AppServerReference.GetSavedReportsByTypeRequest request);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByTypeGUID", ReplyAction = "urn:Server1/GetSavedReportsByTypeGUIDResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportsByTypeGUIDResponse> GetSavedReportsByTypeGUIDAsync(AppServerReference.GetSavedReportsByTypeGUIDRequest request);

        [OperationContract(Action = "urn:Server1/SaveReport", ReplyAction = "urn:Server1/SaveReportResponse")]
        System.Threading.Tasks.Task<AppServerReference.SaveReportResponse> SaveReportAsync(AppServerReference.SaveReportRequest request);

        [OperationContract(Action = "urn:Server1/RenameSavedReport", ReplyAction = "urn:Server1/RenameSavedReportResponse")]
        System.Threading.Tasks.Task<AppServerReference.RenameSavedReportResponse> RenameSavedReportAsync(AppServerReference.RenameSavedReportRequest request);

        [OperationContract(Action = "urn:Server1/SetGlobalReportAsDefault", ReplyAction = "urn:Server1/SetGlobalReportAsDefaultResponse")]
        System.Threading.Tasks.Task SetGlobalReportAsDefaultAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/SetPrivateReportAsDefault", ReplyAction = "urn:Server1/SetPrivateReportAsDefaultResponse")]
        System.Threading.Tasks.Task SetPrivateReportAsDefaultAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/GetPruningSettings", ReplyAction = "urn:Server1/GetPruningSettingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetPruningSettingsResponse> GetPruningSettingsAsync(AppServerReference.GetPruningSettingsRequest request);

        [OperationContract(Action = "urn:Server1/GetAdminCustomSqlSettings", ReplyAction = "urn:Server1/GetAdminCustomSqlSettingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAdminCustomSqlSettingsResponse> GetAdminCustomSqlSettingsAsync(AppServerReference.GetAdminCustomSqlSettingsRequest request);

        [OperationContract(Action = "urn:Server1/GetDataCollectorZParams", ReplyAction = "urn:Server1/GetDataCollectorZParamsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDataCollectorZParamsResponse> GetDataCollectorZParamsAsync(AppServerReference.GetDataCollectorZParamsRequest request);

        [OperationContract(Action = "urn:Server1/GetSlaZParams", ReplyAction = "urn:Server1/GetSlaZParamsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSlaZParamsResponse> GetSlaZParamsAsync(AppServerReference.GetSlaZParamsRequest request);

        [OperationContract(Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        System.Threading.Tasks.Task<int> GetDataCollectorUpdateMinutesBeforeTimeoutAsync();

        [OperationContract(Action = "urn:Server1/GetDataCollectorMaxChunkSize", ReplyAction = "urn:Server1/GetDataCollectorMaxChunkSizeResponse")]
        System.Threading.Tasks.Task<int> GetDataCollectorMaxChunkSizeAsync();

        [OperationContract(Action = "urn:Server1/GetAppServerLogPath", ReplyAction = "urn:Server1/GetAppServerLogPathResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAppServerLogPathResponse> GetAppServerLogPathAsync(AppServerReference.GetAppServerLogPathRequest request);

        [OperationContract(Action = "urn:Server1/GetAppServerLogLevel", ReplyAction = "urn:Server1/GetAppServerLogLevelResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAppServerLogLevelResponse> GetAppServerLogLevelAsync(AppServerReference.GetAppServerLogLevelRequest request);

        [OperationContract(Action = "urn:Server1/SetDataCollectorZParams", ReplyAction = "urn:Server1/SetDataCollectorZParamsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetDataCollectorZParamsResponse> SetDataCollectorZParamsAsync(AppServerReference.SetDataCollectorZParamsRequest request);

        [OperationContract(Action = "urn:Server1/SetSlaZParams", ReplyAction = "urn:Server1/SetSlaZParamsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetSlaZParamsResponse> SetSlaZParamsAsync(AppServerReference.SetSlaZParamsRequest request);

        [OperationContract(Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        System.Threading.Tasks.Task SetDataCollectorUpdateMinutesBeforeTimeoutAsync(int updateMinutesBeforeTimeout);

        [OperationContract(Action = "urn:Server1/SetDataCollectorMaxChunkSizeHours", ReplyAction = "urn:Server1/SetDataCollectorMaxChunkSizeHoursResponse")]
        System.Threading.Tasks.Task SetDataCollectorMaxChunkSizeHoursAsync(int maxChunkValueInt);

        [OperationContract(Action = "urn:Server1/SetAppServerLogPath", ReplyAction = "urn:Server1/SetAppServerLogPathResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetAppServerLogPathResponse> SetAppServerLogPathAsync(AppServerReference.SetAppServerLogPathRequest request);

        [OperationContract(Action = "urn:Server1/SetAppServerLogLevel", ReplyAction = "urn:Server1/SetAppServerLogLevelResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetAppServerLogLevelResponse> SetAppServerLogLevelAsync(AppServerReference.SetAppServerLogLevelRequest request);

        [OperationContract(Action = "urn:Server1/SetPruningSettings", ReplyAction = "urn:Server1/SetPruningSettingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetPruningSettingsResponse> SetPruningSettingsAsync(AppServerReference.SetPruningSettingsRequest request);

        [OperationContract(Action = "urn:Server1/AddSavedReportCacheEntry", ReplyAction = "urn:Server1/AddSavedReportCacheEntryResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddSavedReportCacheEntryResponse> AddSavedReportCacheEntryAsync(AppServerReference.AddSavedReportCacheEntryRequest request);

        [OperationContract(Action = "urn:Server1/GetSharedReports", ReplyAction = "urn:Server1/GetSharedReportsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSharedReportsResponse> GetSharedReportsAsync(AppServerReference.GetSharedReportsRequest request);

        [OperationContract(Action = "urn:Server1/MailDashboard", ReplyAction = "urn:Server1/MailDashboardResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailDashboardResponse> MailDashboardAsync(AppServerReference.MailDashboardRequest request);

        [OperationContract(Action = "urn:Server1/MailDashboardInfo", ReplyAction = "urn:Server1/MailDashboardInfoResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailDashboardInfoResponse> MailDashboardInfoAsync(AppServerReference.MailDashboardInfoRequest request);

        [OperationContract(Action = "urn:Server1/MailDashboardInfoDetailed", ReplyAction = "urn:Server1/MailDashboardInfoDetailedResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailDashboardInfoDetailedResponse> MailDashboardInfoDetailedAsync(AppServerReference.MailDashboardInfoDetailedRequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingSchedule", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardEmailingScheduleResponse> GetDashboardEmailingScheduleAsync(AppServerReference.GetDashboardEmailingScheduleRequest request);

        [OperationContract(Action = "urn:Server1/SetDashboardEmailingSchedule", ReplyAction = "urn:Server1/SetDashboardEmailingScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetDashboardEmailingScheduleResponse> SetDashboardEmailingScheduleAsync(AppServerReference.SetDashboardEmailingScheduleRequest request);

        [OperationContract(Action = "urn:Server1/MailReport", ReplyAction = "urn:Server1/MailReportResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailReportResponse> MailReportAsync(AppServerReference.MailReportRequest request);

        [OperationContract(Action = "urn:Server1/MailTestEmailMessage", ReplyAction = "urn:Server1/MailTestEmailMessageResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailTestEmailMessageResponse> MailTestEmailMessageAsync(AppServerReference.MailTestEmailMessageRequest request);

        [OperationContract(Action = "urn:Server1/MailReportDetailed", ReplyAction = "urn:Server1/MailReportDetailedResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailReportDetailedResponse> MailReportDetailedAsync(AppServerReference.MailReportDetailedRequest request);

        [OperationContract(Action = "urn:Server1/MailReportDetailedWithDetails", ReplyAction = "urn:Server1/MailReportDetailedWithDetailsResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailReportDetailedWithDetailsResponse> MailReportDetailedWithDetailsAsync(AppServerReference.MailReportDetailedWithDetailsRequest request);

        [OperationContract(Action = "urn:Server1/MailSavedReport", ReplyAction = "urn:Server1/MailSavedReportResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailSavedReportResponse> MailSavedReportAsync(AppServerReference.MailSavedReportRequest request);

        [OperationContract(Action = "urn:Server1/MailSavedReportWithSubject", ReplyAction = "urn:Server1/MailSavedReportWithSubjectResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailSavedReportWithSubjectResponse> MailSavedReportWithSubjectAsync(AppServerReference.MailSavedReportWithSubjectRequest request);

        [OperationContract(Action = "urn:Server1/MailScheduledObject", ReplyAction = "urn:Server1/MailScheduledObjectResponse")]
        System.Threading.Tasks.Task<AppServerReference.MailScheduledObjectResponse> MailScheduledObjectAsync(AppServerReference.MailScheduledObjectRequest request);

        [OperationContract(Action = "urn:Server1/EncryptPassword", ReplyAction = "urn:Server1/EncryptPasswordResponse")]
        System.Threading.Tasks.Task<AppServerReference.EncryptPasswordResponse> EncryptPasswordAsync(AppServerReference.EncryptPasswordRequest request);

        [OperationContract(Action = "urn:Server1/SetEmailingSchedule", ReplyAction = "urn:Server1/SetEmailingScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetEmailingScheduleResponse> SetEmailingScheduleAsync(AppServerReference.SetEmailingScheduleRequest request);

        [OperationContract(Action = "urn:Server1/GetEmailingSchedule", ReplyAction = "urn:Server1/GetEmailingScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleResponse> GetEmailingScheduleAsync(AppServerReference.GetEmailingScheduleRequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingScheduleList", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardEmailingScheduleListResponse> GetDashboardEmailingScheduleListAsync(AppServerReference.GetDashboardEmailingScheduleListRequest request);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleDetails", ReplyAction = "urn:Server1/GetEmailingScheduleDetailsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleDetailsResponse> GetEmailingScheduleDetailsAsync(AppServerReference.GetEmailingScheduleDetailsRequest request);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleList", ReplyAction = "urn:Server1/GetEmailingScheduleListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetEmailingScheduleListResponse> GetEmailingScheduleListAsync(AppServerReference.GetEmailingScheduleListRequest request);

        [OperationContract(Action = "urn:Server1/DeleteEmailingSchedule", ReplyAction = "urn:Server1/DeleteEmailingScheduleResponse")]
        System.Threading.Tasks.Task DeleteEmailingScheduleAsync(int commandObjectId);

        [OperationContract(Action = "urn:Server1/RunScheduledReport", ReplyAction = "urn:Server1/RunScheduledReportResponse")]
        System.Threading.Tasks.Task RunScheduledReportAsync(int commandObjectId);

        [OperationContract(Action = "urn:Server1/UpdateDefaultUNCPathForSchedule", ReplyAction = "urn:Server1/UpdateDefaultUNCPathForScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateDefaultUNCPathForScheduleResponse> UpdateDefaultUNCPathForScheduleAsync(AppServerReference.UpdateDefaultUNCPathForScheduleRequest request);

        [OperationContract(Action = "urn:Server1/ExportScheduleObject", ReplyAction = "urn:Server1/ExportScheduleObjectResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportScheduleObjectResponse> ExportScheduleObjectAsync(AppServerReference.ExportScheduleObjectRequest request);

        [OperationContract(Action = "urn:Server1/ExportScheduleObjectAltaVex", ReplyAction = "urn:Server1/ExportScheduleObjectAltaVexResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportScheduleObjectAltaVexResponse> ExportScheduleObjectAltaVexAsync(AppServerReference.ExportScheduleObjectAltaVexRequest request);

        [OperationContract(Action = "urn:Server1/GetConfigurationProvider", ReplyAction = "urn:Server1/GetConfigurationProviderResponse")]
        System.Threading.Tasks.Task<AppServerReference.EnumExportProviderConfiguration> GetConfigurationProviderAsync(bool exportEnabled, bool exportProviderEnabled);

        [OperationContract(Action = "urn:Server1/ExportSavedReportAltaVex", ReplyAction = "urn:Server1/ExportSavedReportAltaVexResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportSavedReportAltaVexResponse> ExportSavedReportAltaVexAsync(AppServerReference.ExportSavedReportAltaVexRequest request);

        [OperationContract(Action = "urn:Server1/ExportSavedReportDetailsAltaVex", ReplyAction = "urn:Server1/ExportSavedReportDetailsAltaVexResponse")]
        System.Threading.Tasks.Task<AppServerReference.ExportSavedReportDetailsAltaVexResponse> ExportSavedReportDetailsAltaVexAsync(AppServerReference.ExportSavedReportDetailsAltaVexRequest request);

        [OperationContract(Action = "urn:Server1/GetAdditionalInfoExportReport", ReplyAction = "urn:Server1/GetAdditionalInfoExportReportResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAdditionalInfoExportReportResponse> GetAdditionalInfoExportReportAsync(AppServerReference.GetAdditionalInfoExportReportRequest request);

        [OperationContract(Action = "urn:Server1/UNCExportSingleReport", ReplyAction = "urn:Server1/UNCExportSingleReportResponse")]
        System.Threading.Tasks.Task<AppServerReference.UNCExportSingleReportResponse> UNCExportSingleReportAsync(AppServerReference.UNCExportSingleReportRequest request);

        [OperationContract(Action = "urn:Server1/UNCExportDashboard", ReplyAction = "urn:Server1/UNCExportDashboardResponse")]
        System.Threading.Tasks.Task<UNCExportDashboardResponse> UNCExportDashboardAsync(UNCExportDashboardRequest request);

        [OperationContract(Action = "urn:Server1/TestExport", ReplyAction = "urn:Server1/TestExportResponse")]
        System.Threading.Tasks.Task<TestExportResponse> TestExportAsync(TestExportRequest request);

        [OperationContract(Action = "urn:Server1/IsUncPathLoginConfigured", ReplyAction = "urn:Server1/IsUncPathLoginConfiguredResponse")]
        System.Threading.Tasks.Task<bool> IsUncPathLoginConfiguredAsync();

        [OperationContract(Action = "urn:Server1/GetDashboardByName", ReplyAction = "urn:Server1/GetDashboardByNameResponse")]
        System.Threading.Tasks.Task<GetDashboardByNameResponse> GetDashboardByNameAsync(GetDashboardByNameRequest request);

        [OperationContract(Action = "urn:Server1/GetCustomReportTypesList", ReplyAction = "urn:Server1/GetCustomReportTypesListResponse")]
        System.Threading.Tasks.Task<GetCustomReportTypesListResponse> GetCustomReportTypesListAsync(GetCustomReportTypesListRequest request);

        [OperationContract(Action = "urn:Server1/GetCustomReportTypeById", ReplyAction = "urn:Server1/GetCustomReportTypeByIdResponse")]
        System.Threading.Tasks.Task<GetCustomReportTypeByIdResponse> GetCustomReportTypeByIdAsync(GetCustomReportTypeByIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteCustomReportTypes", ReplyAction = "urn:Server1/DeleteCustomReportTypesResponse")]
        System.Threading.Tasks.Task<DeleteCustomReportTypesResponse> DeleteCustomReportTypesAsync(DeleteCustomReportTypesRequest request);

        [OperationContract(Action = "urn:Server1/SaveCustomReportType", ReplyAction = "urn:Server1/SaveCustomReportTypeResponse")]
        System.Threading.Tasks.Task<SaveCustomReportTypeResponse> SaveCustomReportTypeAsync(SaveCustomReportTypeRequest request);

        [OperationContract(Action = "urn:Server1/ReAssignSaveReportsOwner", ReplyAction = "urn:Server1/ReAssignSaveReportsOwnerResponse")]
        System.Threading.Tasks.Task<ReAssignSaveReportsOwnerResponse> ReAssignSaveReportsOwnerAsync(ReAssignSaveReportsOwnerRequest request);

        [OperationContract(Action = "urn:Server1/GetUserList", ReplyAction = "urn:Server1/GetUserListResponse")]
        System.Threading.Tasks.Task<GetUserListResponse> GetUserListAsync(GetUserListRequest request);

        [OperationContract(Action = "urn:Server1/PopulateDynamicColumns", ReplyAction = "urn:Server1/PopulateDynamicColumnsResponse")]
        System.Threading.Tasks.Task<PopulateDynamicColumnsResponse> PopulateDynamicColumnsAsync(PopulateDynamicColumnsRequest request);

        [OperationContract(Action = "urn:Server1/GetCriteriaLookupItems", ReplyAction = "urn:Server1/GetCriteriaLookupItemsResponse")]
        System.Threading.Tasks.Task<GetCriteriaLookupItemsResponse> GetCriteriaLookupItemsAsync(GetCriteriaLookupItemsRequest request);

        [OperationContract(Action = "urn:Server1/GetCriteriaQualifiers", ReplyAction = "urn:Server1/GetCriteriaQualifiersResponse")]
        System.Threading.Tasks.Task<GetCriteriaQualifiersResponse> GetCriteriaQualifiersAsync(GetCriteriaQualifiersRequest request);

        [OperationContract(Action = "urn:Server1/GetZoneTypes", ReplyAction = "urn:Server1/GetZoneTypesResponse")]
        System.Threading.Tasks.Task<GetZoneTypesResponse> GetZoneTypesAsync(GetZoneTypesRequest request);

        [OperationContract(Action = "urn:Server1/GetZoneTypeById", ReplyAction = "urn:Server1/GetZoneTypeByIdResponse")]
        System.Threading.Tasks.Task<GetZoneTypeByIdResponse> GetZoneTypeByIdAsync(GetZoneTypeByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetZoneTypeByName", ReplyAction = "urn:Server1/GetZoneTypeByNameResponse")]
        System.Threading.Tasks.Task<GetZoneTypeByNameResponse> GetZoneTypeByNameAsync(GetZoneTypeByNameRequest request);

        [OperationContract(Action = "urn:Server1/GetZoneById", ReplyAction = "urn:Server1/GetZoneByIdResponse")]
        System.Threading.Tasks.Task<GetZoneByIdResponse> GetZoneByIdAsync(GetZoneByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetZoneByName", ReplyAction = "urn:Server1/GetZoneByNameResponse")]
        System.Threading.Tasks.Task<GetZoneByNameResponse> GetZoneByNameAsync(GetZoneByNameRequest request);

        [OperationContract(Action = "urn:Server1/GetZonesByRuleId", ReplyAction = "urn:Server1/GetZonesByRuleIdResponse")]
        System.Threading.Tasks.Task<GetZonesByRuleIdResponse> GetZonesByRuleIdAsync(GetZonesByRuleIdRequest request);

        [OperationContract(Action = "urn:Server1/GetZonesByZoneType", ReplyAction = "urn:Server1/GetZonesByZoneTypeResponse")]
        System.Threading.Tasks.Task<GetZonesByZoneTypeResponse> GetZonesByZoneTypeAsync(GetZonesByZoneTypeRequest request);

        [OperationContract(Action = "urn:Server1/GetClientCountZonesByZoneType", ReplyAction = "urn:Server1/GetClientCountZonesByZoneTypeResponse")]
        System.Threading.Tasks.Task<GetClientCountZonesByZoneTypeResponse> GetClientCountZonesByZoneTypeAsync(GetClientCountZonesByZoneTypeRequest request);

        [OperationContract(Action = "urn:Server1/AddZoneType", ReplyAction = "urn:Server1/AddZoneTypeResponse")]
        System.Threading.Tasks.Task<AddZoneTypeResponse> AddZoneTypeAsync(AddZoneTypeRequest request);

        [OperationContract(Action = "urn:Server1/CopyZonesBetweenUsers", ReplyAction = "urn:Server1/CopyZonesBetweenUsersResponse")]
        System.Threading.Tasks.Task<CopyZonesBetweenUsersResponse> CopyZonesBetweenUsersAsync(CopyZonesBetweenUsersRequest request);

        [OperationContract(Action = "urn:Server1/RemoveUsers", ReplyAction = "urn:Server1/RemoveUsersResponse")]
        System.Threading.Tasks.Task<RemoveUsersResponse> RemoveUsersAsync(RemoveUsersRequest request);

        [OperationContract(Action = "urn:Server1/FindUsers", ReplyAction = "urn:Server1/FindUsersResponse")]
        System.Threading.Tasks.Task<FindUsersResponse> FindUsersAsync(FindUsersRequest request);

        [OperationContract(Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUser", ReplyAction = "urn:Server1/GetMostPrivilegedRoleForCurrentUserResponse")]
        System.Threading.Tasks.Task<ERole> GetMostPrivilegedRoleForCurrentUserAsync();

        [OperationContract(Action = "urn:Server1/GetDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/GetDarkModeFlagForCurrentUserResponse")]
        System.Threading.Tasks.Task<bool> GetDarkModeFlagForCurrentUserAsync();

        [OperationContract(Action = "urn:Server1/UpdateDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/UpdateDarkModeFlagForCurrentUserResponse")]
        System.Threading.Tasks.Task UpdateDarkModeFlagForCurrentUserAsync(bool darkMode);

        [OperationContract(Action = "urn:Server1/GetUsersBySIDS", ReplyAction = "urn:Server1/GetUsersBySIDSResponse")]
        System.Threading.Tasks.Task<GetUsersBySIDSResponse> GetUsersBySIDSAsync(GetUsersBySIDSRequest request);

        [OperationContract(Action = "urn:Server1/GetUserBySidNoCache", ReplyAction = "urn:Server1/GetUserBySidNoCacheResponse")]
        System.Threading.Tasks.Task<GetUserBySidNoCacheResponse> GetUserBySidNoCacheAsync(GetUserBySidNoCacheRequest request);

        [OperationContract(Action = "urn:Server1/UpdateUserZoneAssignment", ReplyAction = "urn:Server1/UpdateUserZoneAssignmentResponse")]
        System.Threading.Tasks.Task<UpdateUserZoneAssignmentResponse> UpdateUserZoneAssignmentAsync(UpdateUserZoneAssignmentRequest request);

        [OperationContract(Action = "urn:Server1/GetUserEmailFromActiveDirectory", ReplyAction = "urn:Server1/GetUserEmailFromActiveDirectoryResponse")]
        System.Threading.Tasks.Task<GetUserEmailFromActiveDirectoryResponse> GetUserEmailFromActiveDirectoryAsync(GetUserEmailFromActiveDirectoryRequest request);

        [OperationContract(Action = "urn:Server1/GetCommandTypeByName", ReplyAction = "urn:Server1/GetCommandTypeByNameResponse")]
        System.Threading.Tasks.Task<GetCommandTypeByNameResponse> GetCommandTypeByNameAsync(GetCommandTypeByNameRequest request);

        [OperationContract(Action = "urn:Server1/GetActivitiesByRequestId", ReplyAction = "urn:Server1/GetActivitiesByRequestIdResponse")]
        System.Threading.Tasks.Task<GetActivitiesByRequestIdResponse> GetActivitiesByRequestIdAsync(GetActivitiesByRequestIdRequest request);

        [OperationContract(Action = "urn:Server1/GetRequestsByServerIdAndCommandType", ReplyAction = "urn:Server1/GetRequestsByServerIdAndCommandTypeResponse")]
        System.Threading.Tasks.Task<GetRequestsByServerIdAndCommandTypeResponse> GetRequestsByServerIdAndCommandTypeAsync(GetRequestsByServerIdAndCommandTypeRequest request);

        [OperationContract(Action = "urn:Server1/GetRequestById", ReplyAction = "urn:Server1/GetRequestByIdResponse")]
        System.Threading.Tasks.Task<GetRequestByIdResponse> GetRequestByIdAsync(GetRequestByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetFieldsWithDisplayNames", ReplyAction = "urn:Server1/GetFieldsWithDisplayNamesResponse")]
        System.Threading.Tasks.Task<GetFieldsWithDisplayNamesResponse> GetFieldsWithDisplayNamesAsync(GetFieldsWithDisplayNamesRequest request);

        [OperationContract(Action = "urn:Server1/GetUserErrorCategories", ReplyAction = "urn:Server1/GetUserErrorCategoriesResponse")]
        System.Threading.Tasks.Task<GetUserErrorCategoriesResponse> GetUserErrorCategoriesAsync(GetUserErrorCategoriesRequest request);

        [OperationContract(Action = "urn:Server1/GetUserErrorMappings", ReplyAction = "urn:Server1/GetUserErrorMappingsResponse")]
        System.Threading.Tasks.Task<GetUserErrorMappingsResponse> GetUserErrorMappingsAsync(GetUserErrorMappingsRequest request);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorCategory", ReplyAction = "urn:Server1/UpdateUserErrorCategoryResponse")]
        System.Threading.Tasks.Task<UpdateUserErrorCategoryResponse> UpdateUserErrorCategoryAsync(UpdateUserErrorCategoryRequest request);

        [OperationContract(Action = "urn:Server1/DeleteUserErrorMapping", ReplyAction = "urn:Server1/DeleteUserErrorMappingResponse")]
        System.Threading.Tasks.Task<DeleteUserErrorMappingResponse> DeleteUserErrorMappingAsync(DeleteUserErrorMappingRequest request);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorMapping", ReplyAction = "urn:Server1/UpdateUserErrorMappingResponse")]
        System.Threading.Tasks.Task<UpdateUserErrorMappingResponse> UpdateUserErrorMappingAsync(UpdateUserErrorMappingRequest request);

        [OperationContract(Action = "urn:Server1/GetAllActiveImages", ReplyAction = "urn:Server1/GetAllActiveImagesResponse")]
        System.Threading.Tasks.Task<GetAllActiveImagesResponse> GetAllActiveImagesAsync(GetAllActiveImagesRequest request);

        [OperationContract(Action = "urn:Server1/GetImage", ReplyAction = "urn:Server1/GetImageResponse")]
        System.Threading.Tasks.Task<GetImageResponse> GetImageAsync(GetImageRequest request);

        [OperationContract(Action = "urn:Server1/SetImage", ReplyAction = "urn:Server1/SetImageResponse")]
        System.Threading.Tasks.Task<SetImageResponse> SetImageAsync(SetImageRequest request);

        [OperationContract(Action = "urn:Server1/GetTicketTemplateFiles", ReplyAction = "urn:Server1/GetTicketTemplateFilesResponse")]
        System.Threading.Tasks.Task<GetTicketTemplateFilesResponse> GetTicketTemplateFilesAsync(GetTicketTemplateFilesRequest request);

        [OperationContract(Action = "urn:Server1/LoadTemplateFileText", ReplyAction = "urn:Server1/LoadTemplateFileTextResponse")]
        System.Threading.Tasks.Task<LoadTemplateFileTextResponse> LoadTemplateFileTextAsync(LoadTemplateFileTextRequest request);

        [OperationContract(Action = "urn:Server1/GetTextKeysAndDefaults", ReplyAction = "urn:Server1/GetTextKeysAndDefaultsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTextKeysAndDefaultsResponse> GetTextKeysAndDefaultsAsync(AppServerReference.GetTextKeysAndDefaultsRequest request);

        [OperationContract(Action = "urn:Server1/GetTemplateFileName", ReplyAction = "urn:Server1/GetTemplateFileNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTemplateFileNameResponse> GetTemplateFileNameAsync(AppServerReference.GetTemplateFileNameRequest request);

        [OperationContract(Action = "urn:Server1/SetTemplateFileName", ReplyAction = "urn:Server1/SetTemplateFileNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetTemplateFileNameResponse> SetTemplateFileNameAsync(AppServerReference.SetTemplateFileNameRequest request);

        [OperationContract(Action = "urn:Server1/GetTemplateUserStrings", ReplyAction = "urn:Server1/GetTemplateUserStringsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTemplateUserStringsResponse> GetTemplateUserStringsAsync(AppServerReference.GetTemplateUserStringsRequest request);

        [OperationContract(Action = "urn:Server1/SetTemplateUserStrings", ReplyAction = "urn:Server1/SetTemplateUserStringsResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetTemplateUserStringsResponse> SetTemplateUserStringsAsync(AppServerReference.SetTemplateUserStringsRequest request);

        [OperationContract(Action = "urn:Server1/GetAlertConfigTypes", ReplyAction = "urn:Server1/GetAlertConfigTypesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAlertConfigTypesResponse> GetAlertConfigTypesAsync(AppServerReference.GetAlertConfigTypesRequest request);

        [OperationContract(Action = "urn:Server1/AddAlertConfig", ReplyAction = "urn:Server1/AddAlertConfigResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddAlertConfigResponse> AddAlertConfigAsync(AppServerReference.AddAlertConfigRequest request);

        [OperationContract(Action = "urn:Server1/UpdateAlertConfig", ReplyAction = "urn:Server1/UpdateAlertConfigResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateAlertConfigResponse> UpdateAlertConfigAsync(AppServerReference.UpdateAlertConfigRequest request);

        [OperationContract(Action = "urn:Server1/GetAlertOutcomeTypes", ReplyAction = "urn:Server1/GetAlertOutcomeTypesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAlertOutcomeTypesResponse> GetAlertOutcomeTypesAsync(AppServerReference.GetAlertOutcomeTypesRequest request);

        [OperationContract(Action = "urn:Server1/GetAlertConfigById", ReplyAction = "urn:Server1/GetAlertConfigByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAlertConfigByIdResponse> GetAlertConfigByIdAsync(AppServerReference.GetAlertConfigByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetAlertDataForAllAlerts", ReplyAction = "urn:Server1/GetAlertDataForAllAlertsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAlertDataForAllAlertsResponse> GetAlertDataForAllAlertsAsync(AppServerReference.GetAlertDataForAllAlertsRequest request);

        [OperationContract(Action = "urn:Server1/DeleteAlertConfigById", ReplyAction = "urn:Server1/DeleteAlertConfigByIdResponse")]
        System.Threading.Tasks.Task<int> DeleteAlertConfigByIdAsync(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetFiredAlertsByConfigId", ReplyAction = "urn:Server1/GetFiredAlertsByConfigIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetFiredAlertsByConfigIdResponse> GetFiredAlertsByConfigIdAsync(AppServerReference.GetFiredAlertsByConfigIdRequest request);

        [OperationContract(Action = "urn:Server1/GetFiredAlerts", ReplyAction = "urn:Server1/GetFiredAlertsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetFiredAlertsResponse> GetFiredAlertsAsync(AppServerReference.GetFiredAlertsRequest request);

        [OperationContract(Action = "urn:Server1/AddAlert", ReplyAction = "urn:Server1/AddAlertResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddAlertResponse> AddAlertAsync(AppServerReference.AddAlertRequest request);

        [OperationContract(Action = "urn:Server1/LaunchAlertCalculation", ReplyAction = "urn:Server1/LaunchAlertCalculationResponse")]
        System.Threading.Tasks.Task<AppServerReference.LaunchAlertCalculationResponse> LaunchAlertCalculationAsync(AppServerReference.LaunchAlertCalculationRequest request);

        [OperationContract(Action = "urn:Server1/SetCustomViewForReporting", ReplyAction = "urn:Server1/SetCustomViewForReportingResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetCustomViewForReportingResponse> SetCustomViewForReportingAsync(AppServerReference.SetCustomViewForReportingRequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationList", ReplyAction = "urn:Server1/GetDashboardCustomizationListResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationListResponse> GetDashboardCustomizationListAsync(AppServerReference.GetDashboardCustomizationListRequest request);

        [OperationContract(Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinition", ReplyAction = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionResponse> GetAllDashboardsCustomizationWithDefaultDefinitionAsync(AppServerReference.GetAllDashboardsCustomizationWithDefaultDefinitionRequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDTO", ReplyAction = "urn:Server1/GetDashboardCustomizationDTOResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationDTOResponse> GetDashboardCustomizationDTOAsync(AppServerReference.GetDashboardCustomizationDTORequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDefault", ReplyAction = "urn:Server1/GetDashboardCustomizationDefaultResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationDefaultResponse> GetDashboardCustomizationDefaultAsync(AppServerReference.GetDashboardCustomizationDefaultRequest request);

        [OperationContract(Action = "urn:Server1/RemoveDashboardCustomization", ReplyAction = "urn:Server1/RemoveDashboardCustomizationResponse")]
        System.Threading.Tasks.Task<AppServerReference.RemoveDashboardCustomizationResponse> RemoveDashboardCustomizationAsync(AppServerReference.RemoveDashboardCustomizationRequest request);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomization", ReplyAction = "urn:Server1/SetDashboardCustomizationResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetDashboardCustomizationResponse1> SetDashboardCustomizationAsync(AppServerReference.SetDashboardCustomizationRequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelated", ReplyAction = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse> GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(AppServerReference.GetDashboardCustomizationsReportTypesWithSavedReportsRelatedRequest request);

        [OperationContract(Action = "urn:Server1/IsReportTabularType", ReplyAction = "urn:Server1/IsReportTabularTypeResponse")]
        System.Threading.Tasks.Task<bool> IsReportTabularTypeAsync(string reportGuid);

        [OperationContract(Action = "urn:Server1/GetReportListByReportTypeId", ReplyAction = "urn:Server1/GetReportListByReportTypeIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportListByReportTypeIdResponse> GetReportListByReportTypeIdAsync(AppServerReference.GetReportListByReportTypeIdRequest request);

        [OperationContract(Action = "urn:Server1/GetReportListByDashboardName", ReplyAction = "urn:Server1/GetReportListByDashboardNameResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportListByDashboardNameResponse> GetReportListByDashboardNameAsync(AppServerReference.GetReportListByDashboardNameRequest request);

        [OperationContract(Action = "urn:Server1/GetReportDerivedTypes", ReplyAction = "urn:Server1/GetReportDerivedTypesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportDerivedTypesResponse> GetReportDerivedTypesAsync(AppServerReference.GetReportDerivedTypesRequest request);

        [OperationContract(Action = "urn:Server1/GetReportByGUID", ReplyAction = "urn:Server1/GetReportByGUIDResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportByGUIDResponse> GetReportByGUIDAsync(AppServerReference.GetReportByGUIDRequest request);

        [OperationContract(Action = "urn:Server1/GetReportById", ReplyAction = "urn:Server1/GetReportByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportByIdResponse> GetReportByIdAsync(AppServerReference.GetReportByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetAllReportBaseTypes", ReplyAction = "urn:Server1/GetAllReportBaseTypesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllReportBaseTypesResponse> GetAllReportBaseTypesAsync(AppServerReference.GetAllReportBaseTypesRequest request);

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeById", ReplyAction = "urn:Server1/GetReportBaseTypeByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportBaseTypeByIdResponse> GetReportBaseTypeByIdAsync(AppServerReference.GetReportBaseTypeByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeByGUID", ReplyAction = "urn:Server1/GetReportBaseTypeByGUIDResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportBaseTypeByGUIDResponse> GetReportBaseTypeByGUIDAsync(AppServerReference.GetReportBaseTypeByGUIDRequest request);

        [OperationContract(Action = "urn:Server1/GetErrorSets", ReplyAction = "urn:Server1/GetErrorSetsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetErrorSetsResponse> GetErrorSetsAsync(AppServerReference.GetErrorSetsRequest request);

        [OperationContract(Action = "urn:Server1/GetReportData", ReplyAction = "urn:Server1/GetReportDataResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportDataResponse> GetReportDataAsync(AppServerReference.GetReportDataRequest request);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaDates", ReplyAction = "urn:Server1/GetReportCriteriaDatesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportCriteriaDatesResponse> GetReportCriteriaDatesAsync(AppServerReference.GetReportCriteriaDatesRequest request);

        [OperationContract(Action = "urn:Server1/TransformBarDataSet", ReplyAction = "urn:Server1/TransformBarDataSetResponse")]
        System.Threading.Tasks.Task<AppServerReference.TransformBarDataSetResponse> TransformBarDataSetAsync(AppServerReference.TransformBarDataSetRequest request);

        [OperationContract(Action = "urn:Server1/GetReportGroups", ReplyAction = "urn:Server1/GetReportGroupsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportGroupsResponse> GetReportGroupsAsync(AppServerReference.GetReportGroupsRequest request);

        [OperationContract(Action = "urn:Server1/GetReportAnnotations", ReplyAction = "urn:Server1/GetReportAnnotationsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportAnnotationsResponse> GetReportAnnotationsAsync(AppServerReference.GetReportAnnotationsRequest request);

        [OperationContract(Action = "urn:Server1/GetReportSlaImpacts", ReplyAction = "urn:Server1/GetReportSlaImpactsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetReportSlaImpactsResponse> GetReportSlaImpactsAsync(AppServerReference.GetReportSlaImpactsRequest request);

        [OperationContract(Action = "urn:Server1/ProcessCriteria", ReplyAction = "urn:Server1/ProcessCriteriaResponse")]
        System.Threading.Tasks.Task<AppServerReference.ProcessCriteriaResponse> ProcessCriteriaAsync(AppServerReference.ProcessCriteriaRequest request);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationReportData", ReplyAction = "urn:Server1/GetDashboardCustomizationReportDataResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetDashboardCustomizationReportDataResponse> GetDashboardCustomizationReportDataAsync(AppServerReference.GetDashboardCustomizationReportDataRequest request);

        [OperationContract(Action = "urn:Server1/ScheduleDashboard", ReplyAction = "urn:Server1/ScheduleDashboardResponse")]
        System.Threading.Tasks.Task<AppServerReference.ScheduleDashboardResponse> ScheduleDashboardAsync(AppServerReference.ScheduleDashboardRequest request);

        [OperationContract(Action = "urn:Server1/IsGoogleChromeInstalledOnTheServer", ReplyAction = "urn:Server1/IsGoogleChromeInstalledOnTheServerResponse")]
        System.Threading.Tasks.Task<bool> IsGoogleChromeInstalledOnTheServerAsync();

        [OperationContract(Action = "urn:Server1/GetScheduleInformation", ReplyAction = "urn:Server1/GetScheduleInformationResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleInformationResponse> GetScheduleInformationAsync(AppServerReference.GetScheduleInformationRequest request);

        [OperationContract(Action = "urn:Server1/RemoveDashboardToSchedule", ReplyAction = "urn:Server1/RemoveDashboardToScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.RemoveDashboardToScheduleResponse> RemoveDashboardToScheduleAsync(AppServerReference.RemoveDashboardToScheduleRequest request);

        [OperationContract(Action = "urn:Server1/GetHighChartsData", ReplyAction = "urn:Server1/GetHighChartsDataResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetHighChartsDataResponse> GetHighChartsDataAsync(AppServerReference.GetHighChartsDataRequest request);

        [OperationContract(Action = "urn:Server1/AddSavedReportToFavorites", ReplyAction = "urn:Server1/AddSavedReportToFavoritesResponse")]
        System.Threading.Tasks.Task AddSavedReportToFavoritesAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/RemoveSavedReportFromFavorites", ReplyAction = "urn:Server1/RemoveSavedReportFromFavoritesResponse")]
        System.Threading.Tasks.Task RemoveSavedReportFromFavoritesAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/IsSavedReportFavorite", ReplyAction = "urn:Server1/IsSavedReportFavoriteResponse")]
        System.Threading.Tasks.Task<bool> IsSavedReportFavoriteAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/GetAllFavoritesSavedReports", ReplyAction = "urn:Server1/GetAllFavoritesSavedReportsResponse")]
        System.Threading.Tasks.Task<GetAllFavoritesSavedReportsResponse> GetAllFavoritesSavedReportsAsync(GetAllFavoritesSavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetAllCustomTabularSavedReports", ReplyAction = "urn:Server1/GetAllCustomTabularSavedReportsResponse")]
        System.Threading.Tasks.Task<GetAllCustomTabularSavedReportsResponse> GetAllCustomTabularSavedReportsAsync(GetAllCustomTabularSavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetAllSavedReports", ReplyAction = "urn:Server1/GetAllSavedReportsResponse")]
        System.Threading.Tasks.Task<GetAllSavedReportsResponse> GetAllSavedReportsAsync(GetAllSavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetAllPublicSavedReports", ReplyAction = "urn:Server1/GetAllPublicSavedReportsResponse")]
        System.Threading.Tasks.Task<GetAllPublicSavedReportsResponse> GetAllPublicSavedReportsAsync(GetAllPublicSavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReports", ReplyAction = "urn:Server1/GetAllV54SavedReportsResponse")]
        System.Threading.Tasks.Task<GetAllV54SavedReportsResponse> GetAllV54SavedReportsAsync(GetAllV54SavedReportsRequest request);

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsForZUser", ReplyAction = "urn:Server1/GetAllSavedReportsForZUserResponse")]
        System.Threading.Tasks.Task<GetAllSavedReportsForZUserResponse> GetAllSavedReportsForZUserAsync(GetAllSavedReportsForZUserRequest request);

        [OperationContract(Action = "urn:Server1/GetAllReportSetsForZUser", ReplyAction = "urn:Server1/GetAllReportSetsForZUserResponse")]
        System.Threading.Tasks.Task<GetAllReportSetsForZUserResponse> GetAllReportSetsForZUserAsync(GetAllReportSetsForZUserRequest request);

        [OperationContract(Action = "urn:Server1/GetReportSetById", ReplyAction = "urn:Server1/GetReportSetByIdResponse")]
        System.Threading.Tasks.Task<GetReportSetByIdResponse> GetReportSetByIdAsync(GetReportSetByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllSavedReportsByReportSetIdResponse")]
        System.Threading.Tasks.Task<GetAllSavedReportsByReportSetIdResponse> GetAllSavedReportsByReportSetIdAsync(GetAllSavedReportsByReportSetIdRequest request);

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllV54SavedReportsByReportSetIdResponse")]
        System.Threading.Tasks.Task<GetAllV54SavedReportsByReportSetIdResponse> GetAllV54SavedReportsByReportSetIdAsync(GetAllV54SavedReportsByReportSetIdRequest request);

        [OperationContract(Action = "urn:Server1/RunServerUpdate", ReplyAction = "urn:Server1/RunServerUpdateResponse")]
        System.Threading.Tasks.Task<RunServerUpdateResponse> RunServerUpdateAsync(RunServerUpdateRequest request);

        [OperationContract(Action = "urn:Server1/RunUpdate", ReplyAction = "urn:Server1/RunUpdateResponse")]
        System.Threading.Tasks.Task<RunUpdateResponse> RunUpdateAsync(RunUpdateRequest request);

        [OperationContract(Action = "urn:Server1/RunMultipleServerUpdates", ReplyAction = "urn:Server1/RunMultipleServerUpdatesResponse")]
        System.Threading.Tasks.Task<RunMultipleServerUpdatesResponse> RunMultipleServerUpdatesAsync(RunMultipleServerUpdatesRequest request);

        [OperationContract(Action = "urn:Server1/CollectLogCapture", ReplyAction = "urn:Server1/CollectLogCaptureResponse")]
        System.Threading.Tasks.Task<CollectLogCaptureResponse> CollectLogCaptureAsync(CollectLogCaptureRequest request);

        [OperationContract(Action = "urn:Server1/GetXMLServerPropertiesByServerId", ReplyAction = "urn:Server1/GetXMLServerPropertiesByServerIdResponse")]
        System.Threading.Tasks.Task<GetXMLServerPropertiesByServerIdResponse> GetXMLServerPropertiesByServerIdAsync(GetXMLServerPropertiesByServerIdRequest request);

        [OperationContract(Action = "urn:Server1/DeleteServers", ReplyAction = "urn:Server1/DeleteServersResponse")]
        System.Threading.Tasks.Task<DeleteServersResponse> DeleteServersAsync(DeleteServersRequest request);

        [OperationContract(Action = "urn:Server1/TestServerConnection", ReplyAction = "urn:Server1/TestServerConnectionResponse")]
        System.Threading.Tasks.Task<TestServerConnectionResponse> TestServerConnectionAsync(TestServerConnectionRequest request);

        [OperationContract(Action = "urn:Server1/GetDuplicateServerNamesFromDB", ReplyAction = "urn:Server1/GetDuplicateServerNamesFromDBResponse")]
        System.Threading.Tasks.Task<GetDuplicateServerNamesFromDBResponse> GetDuplicateServerNamesFromDBAsync(GetDuplicateServerNamesFromDBRequest request);

        [OperationContract(Action = "urn:Server1/AddServers", ReplyAction = "urn:Server1/AddServersResponse")]
        System.Threading.Tasks.Task<AddServersResponse> AddServersAsync(AddServersRequest request);

        [OperationContract(Action = "urn:Server1/BulkAddServers", ReplyAction = "urn:Server1/BulkAddServersResponse")]
        System.Threading.Tasks.Task<BulkAddServersResponse> BulkAddServersAsync(BulkAddServersRequest request);

        [OperationContract(Action = "urn:Server1/BulkAddServersCsvFile", ReplyAction = "urn:Server1/BulkAddServersCsvFileResponse")]
        System.Threading.Tasks.Task<BulkAddServersCsvFileResponse> BulkAddServersCsvFileAsync(BulkAddServersCsvFileRequest request);

        [OperationContract(Action = "urn:Server1/BatchAddRDCS", ReplyAction = "urn:Server1/BatchAddRDCSResponse")]
        System.Threading.Tasks.Task<BatchAddRDCSResponse> BatchAddRDCSAsync(BatchAddRDCSRequest request);

        [OperationContract(Action = "urn:Server1/BuildCSVTemplateForBulkAddServers", ReplyAction = "urn:Server1/BuildCSVTemplateForBulkAddServersResponse")]
        System.Threading.Tasks.Task<BuildCSVTemplateForBulkAddServersResponse> BuildCSVTemplateForBulkAddServersAsync(BuildCSVTemplateForBulkAddServersRequest request);

        [OperationContract(Action = "urn:Server1/EditServers", ReplyAction = "urn:Server1/EditServersResponse")]
        System.Threading.Tasks.Task<EditServersResponse> EditServersAsync(EditServersRequest request);

        [OperationContract(Action = "urn:Server1/CheckServerConnectionStatus", ReplyAction = "urn:Server1/CheckServerConnectionStatusResponse")]
        System.Threading.Tasks.Task<CheckServerConnectionStatusResponse> CheckServerConnectionStatusAsync(CheckServerConnectionStatusRequest request);

        [OperationContract(Action = "urn:Server1/GetServerById", ReplyAction = "urn:Server1/GetServerByIdResponse")]
        System.Threading.Tasks.Task<GetServerByIdResponse> GetServerByIdAsync(GetServerByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetServersByIds", ReplyAction = "urn:Server1/GetServersByIdsResponse")]
        System.Threading.Tasks.Task<GetServersByIdsResponse> GetServersByIdsAsync(GetServersByIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetServerPropertiesByServerIds", ReplyAction = "urn:Server1/GetServerPropertiesByServerIdsResponse")]
        System.Threading.Tasks.Task<GetServerPropertiesByServerIdsResponse> GetServerPropertiesByServerIdsAsync(GetServerPropertiesByServerIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetBackupServerZoneAssignments", ReplyAction = "urn:Server1/GetBackupServerZoneAssignmentsResponse")]
        System.Threading.Tasks.Task<GetBackupServerZoneAssignmentsResponse> GetBackupServerZoneAssignmentsAsync(GetBackupServerZoneAssignmentsRequest request);

        [OperationContract(Action = "urn:Server1/SetBackupServerZoneAssignments", ReplyAction = "urn:Server1/SetBackupServerZoneAssignmentsResponse")]
        System.Threading.Tasks.Task<SetBackupServerZoneAssignmentsResponse> SetBackupServerZoneAssignmentsAsync(SetBackupServerZoneAssignmentsRequest request);

        [OperationContract(Action = "urn:Server1/DecommissionServer", ReplyAction = "urn:Server1/DecommissionServerResponse")]
        System.Threading.Tasks.Task<DecommissionServerResponse> DecommissionServerAsync(DecommissionServerRequest request);

        [OperationContract(Action = "urn:Server1/GetServerWithScheduleGroupPropertiesList", ReplyAction = "urn:Server1/GetServerWithScheduleGroupPropertiesListResponse")]
        System.Threading.Tasks.Task<GetServerWithScheduleGroupPropertiesListResponse> GetServerWithScheduleGroupPropertiesListAsync(GetServerWithScheduleGroupPropertiesListRequest request);

        [OperationContract(Action = "urn:Server1/GetUpdateTypesSupportedByServer", ReplyAction = "urn:Server1/GetUpdateTypesSupportedByServerResponse")]
        System.Threading.Tasks.Task<GetUpdateTypesSupportedByServerResponse> GetUpdateTypesSupportedByServerAsync(GetUpdateTypesSupportedByServerRequest request);

        [OperationContract(Action = "urn:Server1/GetServerList", ReplyAction = "urn:Server1/GetServerListResponse")]
        System.Threading.Tasks.Task<GetServerListResponse> GetServerListAsync(GetServerListRequest request);

        [OperationContract(Action = "urn:Server1/SetEffectiveDDDate", ReplyAction = "urn:Server1/SetEffectiveDDDateResponse")]
        System.Threading.Tasks.Task<SetEffectiveDDDateResponse> SetEffectiveDDDateAsync(SetEffectiveDDDateRequest request);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaHTMLString", ReplyAction = "urn:Server1/GetReportCriteriaHTMLStringResponse")]
        System.Threading.Tasks.Task<GetReportCriteriaHTMLStringResponse> GetReportCriteriaHTMLStringAsync(GetReportCriteriaHTMLStringRequest request);

        [OperationContract(Action = "urn:Server1/SetReportDataCriteriaSavedReport", ReplyAction = "urn:Server1/SetReportDataCriteriaSavedReportResponse")]
        System.Threading.Tasks.Task SetReportDataCriteriaSavedReportAsync(int savedreportId, string reportGuid, string operationGuid);

        [OperationContract(Action = "urn:Server1/GetServerViewList", ReplyAction = "urn:Server1/GetServerViewListResponse")]
        System.Threading.Tasks.Task<GetServerViewListResponse> GetServerViewListAsync(GetServerViewListRequest request);

        [OperationContract(Action = "urn:Server1/AddServerGroup", ReplyAction = "urn:Server1/AddServerGroupResponse")]
        System.Threading.Tasks.Task<AddServerGroupResponse> AddServerGroupAsync(AddServerGroupRequest request);

        [OperationContract(Action = "urn:Server1/UpdateServerGroup", ReplyAction = "urn:Server1/UpdateServerGroupResponse")]
        System.Threading.Tasks.Task<UpdateServerGroupResponse> UpdateServerGroupAsync(UpdateServerGroupRequest request);

        [OperationContract(Action = "urn:Server1/DeleteServerGroups", ReplyAction = "urn:Server1/DeleteServerGroupsResponse")]
        System.Threading.Tasks.Task<DeleteServerGroupsResponse> DeleteServerGroupsAsync(DeleteServerGroupsRequest request);

        [OperationContract(Action = "urn:Server1/GetServerGroupsByIds", ReplyAction = "urn:Server1/GetServerGroupsByIdsResponse")]
        System.Threading.Tasks.Task<GetServerGroupsByIdsResponse> GetServerGroupsByIdsAsync(GetServerGroupsByIdsRequest request);

        [OperationContract(Action = "urn:Server1/GetServerGroupList", ReplyAction = "urn:Server1/GetServerGroupListResponse")]
        System.Threading.Tasks.Task<GetServerGroupListResponse> GetServerGroupListAsync(GetServerGroupListRequest request);

        [OperationContract(Action = "urn:Server1/GetClientViewList", ReplyAction = "urn:Server1/GetClientViewListResponse")]
        System.Threading.Tasks.Task<GetClientViewListResponse> GetClientViewListAsync(GetClientViewListRequest request);

        [OperationContract(Action = "urn:Server1/DashboardSettingsRead", ReplyAction = "urn:Server1/DashboardSettingsReadResponse")]
        System.Threading.Tasks.Task<DashboardSettingsReadResponse> DashboardSettingsReadAsync(DashboardSettingsReadRequest request);

        [OperationContract(Action = "urn:Server1/DashboardSettingsUpdate", ReplyAction = "urn:Server1/DashboardSettingsUpdateResponse")]
        System.Threading.Tasks.Task<DashboardSettingsUpdateResponse> DashboardSettingsUpdateAsync(DashboardSettingsUpdateRequest request);

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsRead", ReplyAction = "urn:Server1/ExportUNCPathSettingsReadResponse")]
        System.Threading.Tasks.Task<ExportUNCPathSettingsReadResponse> ExportUNCPathSettingsReadAsync(ExportUNCPathSettingsReadRequest request);

        [OperationContract(Action = "urn:Server1/LaunchDbMaintenancePruning", ReplyAction = "urn:Server1/LaunchDbMaintenancePruningResponse")]
        System.Threading.Tasks.Task<int> LaunchDbMaintenancePruningAsync(int requestId);

        [OperationContract(Action = "urn:Server1/UpdateBackuplogSummary", ReplyAction = "urn:Server1/UpdateBackuplogSummaryResponse")]
        System.Threading.Tasks.Task<int> UpdateBackuplogSummaryAsync(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchSelteNor", ReplyAction = "urn:Server1/LaunchSelteNorResponse")]
        System.Threading.Tasks.Task<ERunMetricsResult> LaunchSelteNorAsync(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchBackupProductStatisticsRollup", ReplyAction = "urn:Server1/LaunchBackupProductStatisticsRollupResponse")]
        System.Threading.Tasks.Task<ERunMetricsResult> LaunchBackupProductStatisticsRollupAsync(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchCmdbClientMapping", ReplyAction = "urn:Server1/LaunchCmdbClientMappingResponse")]
        System.Threading.Tasks.Task<int> LaunchCmdbClientMappingAsync(int requestId);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedCmdbClients", ReplyAction = "urn:Server1/GetCurrentMappedCmdbClientsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetCurrentMappedCmdbClientsResponse> GetCurrentMappedCmdbClientsAsync(AppServerReference.GetCurrentMappedCmdbClientsRequest request);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedSelrifenClients", ReplyAction = "urn:Server1/GetCurrentMappedSelrifenClientsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetCurrentMappedSelrifenClientsResponse> GetCurrentMappedSelrifenClientsAsync(AppServerReference.GetCurrentMappedSelrifenClientsRequest request);

        [OperationContract(Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmapped", ReplyAction = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse> GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(AppServerReference.GetCmdbClientsNotMappedToSelrifenClientAndUnmappedRequest request);

        [OperationContract(Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", ReplyAction = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse> GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(AppServerReference.GetSelrifenClientsNotMappedToCmdbClientAndUnmappedRequest request);

        [OperationContract(Action = "urn:Server1/SetCmdbToSelrifenClientMapping", ReplyAction = "urn:Server1/SetCmdbToSelrifenClientMappingResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetCmdbToSelrifenClientMappingResponse> SetCmdbToSelrifenClientMappingAsync(AppServerReference.SetCmdbToSelrifenClientMappingRequest request);

        [OperationContract(Action = "urn:Server1/SetSelrifenToCmdbClientMapping", ReplyAction = "urn:Server1/SetSelrifenToCmdbClientMappingResponse")]
        System.Threading.Tasks.Task<AppServerReference.SetSelrifenToCmdbClientMappingResponse> SetSelrifenToCmdbClientMappingAsync(AppServerReference.SetSelrifenToCmdbClientMappingRequest request);

        [OperationContract(Action = "urn:Server1/IgnoreClientMappings", ReplyAction = "urn:Server1/IgnoreClientMappingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.IgnoreClientMappingsResponse> IgnoreClientMappingsAsync(AppServerReference.IgnoreClientMappingsRequest request);

        [OperationContract(Action = "urn:Server1/RestoreClientMappings", ReplyAction = "urn:Server1/RestoreClientMappingsResponse")]
        System.Threading.Tasks.Task<AppServerReference.RestoreClientMappingsResponse> RestoreClientMappingsAsync(AppServerReference.RestoreClientMappingsRequest request);

        [OperationContract(Action = "urn:Server1/CanRequestFeedback", ReplyAction = "urn:Server1/CanRequestFeedbackResponse")]
        System.Threading.Tasks.Task<AppServerReference.CanRequestFeedbackResponse> CanRequestFeedbackAsync(AppServerReference.CanRequestFeedbackRequest request);

        [OperationContract(Action = "urn:Server1/UserDismissedFeedback", ReplyAction = "urn:Server1/UserDismissedFeedbackResponse")]
        System.Threading.Tasks.Task<AppServerReference.UserDismissedFeedbackResponse> UserDismissedFeedbackAsync(AppServerReference.UserDismissedFeedbackRequest request);

        [OperationContract(Action = "urn:Server1/UserProvidedFeedback", ReplyAction = "urn:Server1/UserProvidedFeedbackResponse")]
        System.Threading.Tasks.Task<AppServerReference.UserProvidedFeedbackResponse> UserProvidedFeedbackAsync(AppServerReference.UserProvidedFeedbackRequest request);

        [OperationContract(Action = "urn:Server1/LogHelpButtonClick", ReplyAction = "urn:Server1/LogHelpButtonClickResponse")]
        System.Threading.Tasks.Task<AppServerReference.LogHelpButtonClickResponse> LogHelpButtonClickAsync(AppServerReference.LogHelpButtonClickRequest request);

        [OperationContract(Action = "urn:Server1/TestTicketingConnection", ReplyAction = "urn:Server1/TestTicketingConnectionResponse")]
        System.Threading.Tasks.Task<AppServerReference.TestTicketingConnectionResponse> TestTicketingConnectionAsync(AppServerReference.TestTicketingConnectionRequest request);

        [OperationContract(Action = "urn:Server1/TestCreateIncident", ReplyAction = "urn:Server1/TestCreateIncidentResponse")]
        System.Threading.Tasks.Task<AppServerReference.TestCreateIncidentResponse> TestCreateIncidentAsync(AppServerReference.TestCreateIncidentRequest request);

        [OperationContract(Action = "urn:Server1/TestCreateIncidentFromStaticFields", ReplyAction = "urn:Server1/TestCreateIncidentFromStaticFieldsResponse")]
        System.Threading.Tasks.Task<AppServerReference.TestCreateIncidentFromStaticFieldsResponse> TestCreateIncidentFromStaticFieldsAsync(AppServerReference.TestCreateIncidentFromStaticFieldsRequest request);

        [OperationContract(Action = "urn:Server1/PullAllIncidentUpdateInfo", ReplyAction = "urn:Server1/PullAllIncidentUpdateInfoResponse")]
        System.Threading.Tasks.Task PullAllIncidentUpdateInfoAsync(int instanceId);

        [OperationContract(Action = "urn:Server1/GetAllActiveTicketingInstances", ReplyAction = "urn:Server1/GetAllActiveTicketingInstancesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAllActiveTicketingInstancesResponse> GetAllActiveTicketingInstancesAsync(AppServerReference.GetAllActiveTicketingInstancesRequest request);

        [OperationContract(Action = "urn:Server1/GetTicketingInstanceById", ReplyAction = "urn:Server1/GetTicketingInstanceByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTicketingInstanceByIdResponse> GetTicketingInstanceByIdAsync(AppServerReference.GetTicketingInstanceByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetTypeIntegrationTicketingSystemById", ReplyAction = "urn:Server1/GetTypeIntegrationTicketingSystemByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetTypeIntegrationTicketingSystemByIdResponse> GetTypeIntegrationTicketingSystemByIdAsync(AppServerReference.GetTypeIntegrationTicketingSystemByIdRequest request);

        [OperationContract(Action = "urn:Server1/GetListTypeIntegrationTicketingSystem", ReplyAction = "urn:Server1/GetListTypeIntegrationTicketingSystemResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetListTypeIntegrationTicketingSystemResponse> GetListTypeIntegrationTicketingSystemAsync(AppServerReference.GetListTypeIntegrationTicketingSystemRequest request);

        [OperationContract(Action = "urn:Server1/AddTicketingInstance", ReplyAction = "urn:Server1/AddTicketingInstanceResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddTicketingInstanceResponse> AddTicketingInstanceAsync(AppServerReference.AddTicketingInstanceRequest request);

        [OperationContract(Action = "urn:Server1/UpdateTicketingInstance", ReplyAction = "urn:Server1/UpdateTicketingInstanceResponse")]
        System.Threading.Tasks.Task<AppServerReference.UpdateTicketingInstanceResponse> UpdateTicketingInstanceAsync(AppServerReference.UpdateTicketingInstanceRequest request);

        [OperationContract(Action = "urn:Server1/DeleteTicketingInstances", ReplyAction = "urn:Server1/DeleteTicketingInstancesResponse")]
        System.Threading.Tasks.Task<AppServerReference.DeleteTicketingInstancesResponse> DeleteTicketingInstancesAsync(AppServerReference.DeleteTicketingInstancesRequest request);

        [OperationContract(Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfig", ReplyAction = "urn:Server1/GetCustomIncidentFieldsForAlertConfigResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetCustomIncidentFieldsForAlertConfigResponse> GetCustomIncidentFieldsForAlertConfigAsync(AppServerReference.GetCustomIncidentFieldsForAlertConfigRequest request);

        [OperationContract(Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfig", ReplyAction = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigResponse")]
        System.Threading.Tasks.Task<AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigResponse> UmpSetCustomFieldAssignmentsByAlertConfigAsync(AppServerReference.UmpSetCustomFieldAssignmentsByAlertConfigRequest request);

        [OperationContract(Action = "urn:Server1/GetIncidentFieldsForInstance", ReplyAction = "urn:Server1/GetIncidentFieldsForInstanceResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentFieldsForInstanceResponse> GetIncidentFieldsForInstanceAsync(AppServerReference.GetIncidentFieldsForInstanceRequest request);

        [OperationContract(Action = "urn:Server1/GetIncidentImpacts", ReplyAction = "urn:Server1/GetIncidentImpactsResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentImpactsResponse> GetIncidentImpactsAsync(AppServerReference.GetIncidentImpactsRequest request);

        [OperationContract(Action = "urn:Server1/GetIncidentUrgencies", ReplyAction = "urn:Server1/GetIncidentUrgenciesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentUrgenciesResponse> GetIncidentUrgenciesAsync(AppServerReference.GetIncidentUrgenciesRequest request);

        [OperationContract(Action = "urn:Server1/GetIncidentStates", ReplyAction = "urn:Server1/GetIncidentStatesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentStatesResponse> GetIncidentStatesAsync(AppServerReference.GetIncidentStatesRequest request);

        [OperationContract(Action = "urn:Server1/GetIncidentResolutionCodes", ReplyAction = "urn:Server1/GetIncidentResolutionCodesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetIncidentResolutionCodesResponse> GetIncidentResolutionCodesAsync(AppServerReference.GetIncidentResolutionCodesRequest request);

        [OperationContract(Action = "urn:Server1/LaunchRenraVoForExe", ReplyAction = "urn:Server1/LaunchRenraVoForExeResponse")]
        System.Threading.Tasks.Task<AppServerReference.LaunchRenraVoForExeResponse> LaunchRenraVoForExeAsync(AppServerReference.LaunchRenraVoForExeRequest request);

        [OperationContract(Action = "urn:Server1/GetSelectedDebugFiles", ReplyAction = "urn:Server1/GetSelectedDebugFilesResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSelectedDebugFilesResponse> GetSelectedDebugFilesAsync(AppServerReference.GetSelectedDebugFilesRequest request);

        [OperationContract(Action = "urn:Server1/GetConfigParamForSupport", ReplyAction = "urn:Server1/GetConfigParamForSupportResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamForSupportResponse> GetConfigParamForSupportAsync(AppServerReference.GetConfigParamForSupportRequest request);

        [OperationContract(Action = "urn:Server1/DisableAwsMeterSchedule", ReplyAction = "urn:Server1/DisableAwsMeterScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.EDBResult> DisableAwsMeterScheduleAsync();

        [OperationContract(Action = "urn:Server1/GetLastestAwsMeteringStatus", ReplyAction = "urn:Server1/GetLastestAwsMeteringStatusResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetLastestAwsMeteringStatusResponse> GetLastestAwsMeteringStatusAsync(AppServerReference.GetLastestAwsMeteringStatusRequest request);

        [OperationContract(Action = "urn:Server1/GetLicenseUsage", ReplyAction = "urn:Server1/GetLicenseUsageResponse")]
        System.Threading.Tasks.Task<int> GetLicenseUsageAsync();

        [OperationContract(Action = "urn:Server1/AddAwsMeteringStatus", ReplyAction = "urn:Server1/AddAwsMeteringStatusResponse")]
        System.Threading.Tasks.Task<AppServerReference.AddAwsMeteringStatusResponse> AddAwsMeteringStatusAsync(AppServerReference.AddAwsMeteringStatusRequest request);

        [OperationContract(Action = "urn:Server1/ScheduleAwsMeteringRequest", ReplyAction = "urn:Server1/ScheduleAwsMeteringRequestResponse")]
        System.Threading.Tasks.Task<bool> ScheduleAwsMeteringRequestAsync();

        [OperationContract(Action = "urn:Server1/LaunchVmClientMapping", ReplyAction = "urn:Server1/LaunchVmClientMappingResponse")]
        System.Threading.Tasks.Task<int> LaunchVmClientMappingAsync(int requestId);

        [OperationContract(Action = "urn:Server1/DisableAzureMeterSchedule", ReplyAction = "urn:Server1/DisableAzureMeterScheduleResponse")]
        System.Threading.Tasks.Task<AppServerReference.EDBResult> DisableAzureMeterScheduleAsync();

        [OperationContract(Action = "urn:Server1/GetAccountUsersInfo", ReplyAction = "urn:Server1/GetAccountUsersInfoResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetAccountUsersInfoResponse> GetAccountUsersInfoAsync(AppServerReference.GetAccountUsersInfoRequest request);

        [OperationContract(Action = "urn:Server1/SaveSupportTicket", ReplyAction = "urn:Server1/SaveSupportTicketResponse")]
        System.Threading.Tasks.Task<AppServerReference.SaveSupportTicketResponse> SaveSupportTicketAsync(AppServerReference.SaveSupportTicketRequest request);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforce", ReplyAction = "urn:Server1/CreateCaseInSalesforceResponse")]
        System.Threading.Tasks.Task CreateCaseInSalesforceAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforce", ReplyAction = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceResponse")]
        System.Threading.Tasks.Task UploadSupportTicketAttachmentsToSalesforceAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforceFromEmail", ReplyAction = "urn:Server1/CreateCaseInSalesforceFromEmailResponse")]
        System.Threading.Tasks.Task CreateCaseInSalesforceFromEmailAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetSupportTicketById", ReplyAction = "urn:Server1/GetSupportTicketByIdResponse")]
        System.Threading.Tasks.Task<AppServerReference.GetSupportTicketByIdResponse> GetSupportTicketByIdAsync(AppServerReference.GetSupportTicketByIdRequest request);

    }

    [MessageContract(WrapperName = "AIBackupPredictions", WrapperNamespace = "", IsWrapped = true)]
    public partial class AIBackupPredictionsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int requestId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string serviceName;
    }

    [MessageContract(WrapperName = "AITrainingModels", WrapperNamespace = "", IsWrapped = true)]
    public partial class AITrainingModelsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int requestId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string serviceName;
    }

    [MessageContract(WrapperName = "AddAlertConfig", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAlertConfigRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig config;
    }

    [MessageContract(WrapperName = "AddAlert", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAlertRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.Alert alert;
    }

    [MessageContract(WrapperName = "AddAnnotation", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAnnotationRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.Annotation annt;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] clientIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public long[] backupIds;
    }

    [MessageContract(WrapperName = "AddAuditLogEntry", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAuditLogEntryRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EAuditLogActionType actionType;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public EAuditLogEntityType entityType;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<int> entityId;
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 3)]
        public AuditLogChange[] auditLogChanges;
    }

    [MessageContract(WrapperName = "AddAwsMeteringStatus", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAwsMeteringStatusRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public System.DateTime startDatetime;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public System.DateTime startDatetimeLocal;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<int> requestId;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int status;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string message;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public int consecutiveFailures;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public string meteredKey;
    }

    [MessageContract(WrapperName = "AddManualTag", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddManualTagRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Tag tag;
    }

    [MessageContract(WrapperName = "AddNonDomainUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddNonDomainUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZUserEntity nonDomainUser;
    }

    [MessageContract(WrapperName = "AddProductKey", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddProductKeyRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string key;
    }

    [MessageContract(WrapperName = "AddRuleCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleCriteriaRequest {
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "AddRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleGroupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public RuleGroup ruleGroup;
    }

    [MessageContract(WrapperName = "AddRuleRawWithCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleRawWithCriteriaRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string tenant;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string criteriaXML;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string zoneCriteriaXML;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int ZoneID;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public int serverId;
    }

    [MessageContract(WrapperName = "AddRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Rule rule;
    }

    [MessageContract(WrapperName = "AddRuleZoneCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleZoneCriteriaRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int ruleId;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "AddRuleZones", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleZonesRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public RuleZone[] ruleZones;
    }

    [MessageContract(WrapperName = "AddSavedReportCacheEntry", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSavedReportCacheEntryRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int savedreport_id;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string cacheFileName;
    }

    [MessageContract(WrapperName = "AddServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddServersRequest {
        [XmlArrayItem("KeyValueOfanyTypeanyType", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] serverPropTable;
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public Server[] servers;
    }

    [MessageContract(WrapperName = "AddSocksRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSocksRuleGroupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SocksRuleGroup socksRuleGroup;
    }

    [MessageContract(WrapperName = "AddSocksRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSocksRuleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SocksRule socksRule;
    }

    [MessageContract(WrapperName = "AddSocksServer", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSocksServerRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SocksServer socksServer;
    }

    [MessageContract(WrapperName = "AddTicketingInstance", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddTicketingInstanceRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "AddZQueryCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZQueryCriteriaRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZQueryCriteria[] zqcs;
    }

    [MessageContract(WrapperName = "AddZReportSet", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZReportSetRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZReportSetEntity zReportSet;
    }

    [MessageContract(WrapperName = "AddZRole", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZRoleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZRoleEntity zRole;
    }

    [MessageContract(WrapperName = "AddZoneType", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZoneTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZoneType type;
    }

    [MessageContract(WrapperName = "AddZones", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZonesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string[] tenants;
    }

    [MessageContract(WrapperName = "AddZonesRules", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZonesRulesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int productId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string serverName;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string[] tenants;
    }

    [MessageContract(WrapperName = "AddorUpdateAllZoneType", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddorUpdateAllZoneTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZoneType type;
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public Zone[] zonesToInsert;
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public Zone[] zonesToUpdate;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int[] zonesToDelete;
    }

    [MessageContract(WrapperName = "ApplyRulesOnClients", WrapperNamespace = "", IsWrapped = true)]
    public partial class ApplyRulesOnClientsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string action;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] clientIds;
    }

    [MessageContract(WrapperName = "ApplyRules", WrapperNamespace = "", IsWrapped = true)]
    public partial class ApplyRulesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string action;
    }

    [MessageContract(WrapperName = "AssignReportSetsToRoles", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignReportSetsToRolesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] roleIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] reportSetIds;
    }

    [MessageContract(WrapperName = "AssignSavedReportsToReportSets", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignSavedReportsToReportSetsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] reportSetIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] savedReportIds;
    }

    [MessageContract(WrapperName = "AssignScheduleGroupToMultipleServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignScheduleGroupToMultipleServersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int scheduleGroupId;
        [XmlArrayItem("KeyValueOfstringArrayOfintty7Ep6D1", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringArrayOfintty7Ep6D1KeyValueOfstringArrayOfintty7Ep6D1[] servers;
    }

    [MessageContract(WrapperName = "AssignUsersToRole", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignUsersToRoleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int roleId;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] userIds;
    }

    [MessageContract(WrapperName = "AssignV20SavedReportToQualifier", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignV20SavedReportToQualifierRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int qualifierId;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] savedReportIds;
    }

    [MessageContract(WrapperName = "AssignV54SavedReportToQualifier", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignV54SavedReportToQualifierRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int qualifierId;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] savedReportIds;
    }

    [MessageContract(WrapperName = "AssignV54SavedReportsToReportSets", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignV54SavedReportsToReportSetsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] reportSetIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] savedReportIds;
    }

    [MessageContract(WrapperName = "BatchAddRDCS", WrapperNamespace = "", IsWrapped = true)]
    public partial class BatchAddRDCSRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string csvContent;
    }

    [MessageContract(WrapperName = "BuildCSVTemplateForBulkAddServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class BuildCSVTemplateForBulkAddServersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string backupProductName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public System.Nullable<int> dusId;
    }

    [MessageContract(WrapperName = "BulkAddServersCsvFile", WrapperNamespace = "", IsWrapped = true)]
    public partial class BulkAddServersCsvFileRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string csvContent;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool preview;
    }

    [MessageContract(WrapperName = "BulkAddServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class BulkAddServersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string csvContent;
    }

    [MessageContract(WrapperName = "CanRequestFeedback", WrapperNamespace = "", IsWrapped = true)]
    public partial class CanRequestFeedbackRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string userSId;
    }

    [MessageContract(WrapperName = "CancelRequest", WrapperNamespace = "", IsWrapped = true)]
    public partial class CancelRequestRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] requestIds;
    }

    [MessageContract(WrapperName = "CheckServerConnectionStatus", WrapperNamespace = "", IsWrapped = true)]
    public partial class CheckServerConnectionStatusRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] requestIds;
    }

    [MessageContract(WrapperName = "CollectLogCapture", WrapperNamespace = "", IsWrapped = true)]
    public partial class CollectLogCaptureRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string commandType;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "CopyZonesBetweenUsers", WrapperNamespace = "", IsWrapped = true)]
    public partial class CopyZonesBetweenUsersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string UserSidFrom;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string UserSidTo;
    }

    [MessageContract(WrapperName = "CriteriaToXML", WrapperNamespace = "", IsWrapped = true)]
    public partial class CriteriaToXMLRequest {
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "DashboardSettingsRead", WrapperNamespace = "", IsWrapped = true)]
    public partial class DashboardSettingsReadRequest {
    }

    [MessageContract(WrapperName = "DashboardSettingsUpdate", WrapperNamespace = "", IsWrapped = true)]
    public partial class DashboardSettingsUpdateRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DashboardSettings settings;
    }

    [MessageContract(WrapperName = "DecommissionServer", WrapperNamespace = "", IsWrapped = true)]
    public partial class DecommissionServerRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "DeleteCustomReportTypes", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteCustomReportTypesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] customreporttype_ids;
    }

    [MessageContract(WrapperName = "DeleteEmailBlocs", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteEmailBlocsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ids;
    }

    [MessageContract(WrapperName = "DeleteNonDomainUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteNonDomainUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int userId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string userName;
    }

    [MessageContract(WrapperName = "DeleteNonDomainUsers", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteNonDomainUsersRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] userIds;
    }

    [MessageContract(WrapperName = "DeleteProductKey", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteProductKeyRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string key;
    }

    [MessageContract(WrapperName = "DeleteRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteRuleGroupRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] groupIds;
    }

    [MessageContract(WrapperName = "DeleteRules", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteRulesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ruleIds;
    }

    [MessageContract(WrapperName = "DeleteSavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSavedReportsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] savedreport_ids;
    }

    [MessageContract(WrapperName = "DeleteServerGroups", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteServerGroupsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] groupIds;
    }

    [MessageContract(WrapperName = "DeleteServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteServersRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "DeleteSocksRuleGroups", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSocksRuleGroupsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ids;
    }

    [MessageContract(WrapperName = "DeleteSocksRules", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSocksRulesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ids;
    }

    [MessageContract(WrapperName = "DeleteSocksServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSocksServersRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Name = "ids", Namespace = "", Order = 0)]
        public int[] id;
    }

    [MessageContract(WrapperName = "DeleteTags", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteTagsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] tagsToDelete;
    }

    [MessageContract(WrapperName = "DeleteTicketingInstances", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteTicketingInstancesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ids;
    }

    [MessageContract(WrapperName = "DeleteUserErrorMapping", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteUserErrorMappingRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int categoryId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int productId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string errorCode;
    }

    [MessageContract(WrapperName = "DeleteZReportSet", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteZReportSetRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] reportSetIds;
    }

    [MessageContract(WrapperName = "DeleteZRole", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteZRoleRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] roleIds;
    }

    [MessageContract(WrapperName = "EditServers", WrapperNamespace = "", IsWrapped = true)]
    public partial class EditServersRequest {
        [XmlArrayItem("KeyValueOfanyTypeanyType", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] serverPropTable;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] servers;
    }

    [MessageContract(WrapperName = "EmailLicenseAndUsageRollupNoAddress", WrapperNamespace = "", IsWrapped = true)]
    public partial class EmailLicenseAndUsageRollupNoAddressRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int requestId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string filetypes;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool includeCriteria;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool includeReportDescription;
    }

    [MessageContract(WrapperName = "EmailLicenseAndUsageRollup", WrapperNamespace = "", IsWrapped = true)]
    public partial class EmailLicenseAndUsageRollupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string filetypes;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string addresses;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool includeCriteria;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool includeReportDescription;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string subject;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public string messageBody;
    }

    [MessageContract(WrapperName = "ExportLicenseAndUsageRollup", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportLicenseAndUsageRollupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string filetypes;
    }

    [MessageContract(WrapperName = "ExportProviderPathSettingsRead", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportProviderPathSettingsReadRequest {
    }

    [MessageContract(WrapperName = "ExportProviderPathSettingsTest", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportProviderPathSettingsTestRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.ExportProviderPathSettings settings;
    }

    [MessageContract(WrapperName = "ExportProviderPathSettingsUpdate", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportProviderPathSettingsUpdateRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.ExportProviderPathSettings settings;
    }

    [MessageContract(WrapperName = "ExportSavedReportAltaVex", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportSavedReportAltaVexRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int savedReportId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int sharedReportId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public AppServerReference.EAltaVexExportType exportType;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int? requestId;
    }

    [MessageContract(WrapperName = "ExportSavedReportDetailsAltaVex", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportSavedReportDetailsAltaVexRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int savedReportId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int sharedReportId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int detailPage;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string detailData;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public AppServerReference.EAltaVexExportType exportType;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public int? requestId;
    }

    [MessageContract(WrapperName = "ExportScheduleObjectAltaVex", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportScheduleObjectAltaVexRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int scheduleCommandObjectId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int? requestId;
    }

    [MessageContract(WrapperName = "ExportScheduleObject", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportScheduleObjectRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int scheduleCommandObjectId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int? requestId;
    }

    [MessageContract(WrapperName = "ExportUNCPathSettingsRead", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportUNCPathSettingsReadRequest {
    }

    [MessageContract(WrapperName = "ExportUNCPathSettingsUpdate", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportUNCPathSettingsUpdateRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.ExportUNCPathSettings settings;
    }

    [MessageContract(WrapperName = "FindNonDomainUserByUserId", WrapperNamespace = "", IsWrapped = true)]
    public partial class FindNonDomainUserByUserIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int user_id;
    }

    [MessageContract(WrapperName = "FindNonDomainUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class FindNonDomainUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string userName;
    }

    [MessageContract(WrapperName = "FindUsers", WrapperNamespace = "", IsWrapped = true)]
    public partial class FindUsersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string filter;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string userName;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string password;
    }

    [MessageContract(WrapperName = "GetAccountUsersInfo", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAccountUsersInfoRequest {
    }

    [MessageContract(WrapperName = "GetActivitiesByRequestId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetActivitiesByRequestIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int requestId;
    }

    [MessageContract(WrapperName = "GetAdditionalInfoExportReport", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAdditionalInfoExportReportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SavedReport sr;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool loadReportData;
    }

    [MessageContract(WrapperName = "GetAdminCustomSqlSettings", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAdminCustomSqlSettingsRequest {
    }

    [MessageContract(WrapperName = "GetAdminTagReport", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAdminTagReportRequest {
    }

    [MessageContract(WrapperName = "GetAlertConfigById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertConfigByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int alertconfig_id;
    }

    [MessageContract(WrapperName = "GetAlertConfigTypes", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertConfigTypesRequest {
    }

    [MessageContract(WrapperName = "GetAlertDataForAllAlerts", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertDataForAllAlertsRequest {
    }

    [MessageContract(WrapperName = "GetAlertOutcomeTypes", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertOutcomeTypesRequest {
    }

    [MessageContract(WrapperName = "GetAllActiveImages", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllActiveImagesRequest {
    }

    [MessageContract(WrapperName = "GetAllCustomTabularSavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllCustomTabularSavedReportsRequest {
    }

    [MessageContract(WrapperName = "GetAllDashboardsCustomizationWithDefaultDefinition", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllDashboardsCustomizationWithDefaultDefinitionRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sid;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string rolename;
    }

    [MessageContract(WrapperName = "GetAllFavoritesSavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllFavoritesSavedReportsRequest {
    }

    [MessageContract(WrapperName = "GetAllPossibleTypesOfUpdate", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllPossibleTypesOfUpdateRequest {
    }

    [MessageContract(WrapperName = "GetAllPriceLists", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllPriceListsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string filter;
    }

    [MessageContract(WrapperName = "GetAllPublicSavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllPublicSavedReportsRequest {
    }

    [MessageContract(WrapperName = "GetAllReportBaseTypes", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllReportBaseTypesRequest {
    }

    [MessageContract(WrapperName = "GetAllReportSetsForZUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllReportSetsForZUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int user_id;
    }

    [MessageContract(WrapperName = "GetAllSavedReportsByReportSetId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSavedReportsByReportSetIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportset_id;
    }

    [MessageContract(WrapperName = "GetAllSavedReportsForZUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSavedReportsForZUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int user_id;
    }

    [MessageContract(WrapperName = "GetAllSavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSavedReportsRequest {
    }

    [MessageContract(WrapperName = "GetAllV54SavedReportsByReportSetId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllV54SavedReportsByReportSetIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportset_id;
    }

    [MessageContract(WrapperName = "GetAllV54SavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllV54SavedReportsRequest {
    }

    [MessageContract(WrapperName = "GetAnnotationById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAnnotationByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int annId;
    }

    [MessageContract(WrapperName = "GetAnnotationsByClientIdAndDateRange", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAnnotationsByClientIdAndDateRangeRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public System.DateTime dateFrom;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.DateTime dateTo;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public System.Nullable<int> timeZoneId;
    }

    [MessageContract(WrapperName = "GetAppServerLogLevel", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAppServerLogLevelRequest {
    }

    [MessageContract(WrapperName = "GetAppServerLogPath", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAppServerLogPathRequest {
    }

    [MessageContract(WrapperName = "GetAssignedClientsBySLAProfile", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAssignedClientsBySLAProfileRequest {
        [MessageBodyMember(Name = "nSLAProfileId", Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetBackupProductById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int productId;
    }

    [MessageContract(WrapperName = "GetBackupProductByServerId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductByServerIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
    }

    [MessageContract(WrapperName = "GetBackupProductList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductListRequest {
    }

    [MessageContract(WrapperName = "GetBackupProductsByServerIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductsByServerIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] list;
    }

    [MessageContract(WrapperName = "GetBackupServerZoneAssignments", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupServerZoneAssignmentsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "GetCallbackInfo", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCallbackInfoRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string guid;
    }

    [MessageContract(WrapperName = "GetClientById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetClientCountZonesByZoneType", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientCountZonesByZoneTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int typeId;
    }

    [MessageContract(WrapperName = "GetClientViewList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientViewListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
    }

    [MessageContract(WrapperName = "GetClientsByClientIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByClientIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] clientIds;
    }

    [MessageContract(WrapperName = "GetClientsByClientNames", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByClientNamesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] clientNames;
    }

    [MessageContract(WrapperName = "GetClientsByFqZone", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByFqZoneRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string fqZone;
    }

    [MessageContract(WrapperName = "GetClientsByNamePatternAndZone", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByNamePatternAndZoneRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string namePattern;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int zoneID;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int zoneTypeID;
    }

    [MessageContract(WrapperName = "GetClientsByPriceListId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByPriceListIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int priceListId;
    }

    [MessageContract(WrapperName = "GetClientsByZoneType", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByZoneTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string typeName;
    }

    [MessageContract(WrapperName = "GetClientsNotAssignedToPriceLists", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsNotAssignedToPriceListsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string clientNamePattern;
    }

    [MessageContract(WrapperName = "GetClientsNotAssignedToSLA", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsNotAssignedToSLARequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string clientNamePattern;
    }

    [MessageContract(WrapperName = "GetCmdbClientsNotMappedToSelrifenClientAndUnmapped", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCmdbClientsNotMappedToSelrifenClientAndUnmappedRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int client_id;
    }

    [MessageContract(WrapperName = "GetCommandTypeByName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCommandTypeByNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
    }

    [MessageContract(WrapperName = "GetConfigParamForHost", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamForHostRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool isEncrypted;
        [MessageBodyMember(Name = "hostNodeId", Namespace = "", Order = 2)]
        public int hostnodeId;
    }

    [MessageContract(WrapperName = "GetConfigParamForSupport", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamForSupportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool isEncrypted;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int hostnodeId;
    }

    [MessageContract(WrapperName = "GetConfigParam", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool isEncrypted;
    }

    [MessageContract(WrapperName = "GetConfigParams", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] paramNames;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool isEncrypted;
    }

    [MessageContract(WrapperName = "GetCriteriaLookupItems", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCriteriaLookupItemsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string criteriaName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string qualifier;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string filter;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 3)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] scopingCriteria;
    }

    [MessageContract(WrapperName = "GetCriteriaQualifiers", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCriteriaQualifiersRequest {
        [MessageBodyMember(Name = "criteriaName", Namespace = "", Order = 0)]
        public string qualifierProcName;
    }

    [MessageContract(WrapperName = "GetCurrentMappedCmdbClients", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCurrentMappedCmdbClientsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int client_id;
    }

    [MessageContract(WrapperName = "GetCurrentMappedSelrifenClients", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCurrentMappedSelrifenClientsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int cmdb_client_id;
    }

    [MessageContract(WrapperName = "GetCustomIncidentFieldsForAlertConfig", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCustomIncidentFieldsForAlertConfigRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig alertConfig;
    }

    [MessageContract(WrapperName = "GetCustomReportTypeById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCustomReportTypeByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int customreporttype_id;
    }

    [MessageContract(WrapperName = "GetCustomReportTypesList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCustomReportTypesListRequest {
    }

    [MessageContract(WrapperName = "GetDUSListForProducts", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDUSListForProductsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] productIds;
    }

    [MessageContract(WrapperName = "GetDashboardByName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardByNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationDTO", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationDTORequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sid;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int id;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationDefault", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationDefaultRequest {
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sid;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string rolename;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationReportData", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationReportDataRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SavedReport savedReport;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationsReportTypesWithSavedReportsRelated", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationsReportTypesWithSavedReportsRelatedRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sid;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string rolename;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int idDashboard;
    }

    [MessageContract(WrapperName = "GetDashboardEmailingScheduleList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardEmailingScheduleListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int commandObjectId;
    }

    [MessageContract(WrapperName = "GetDashboardEmailingSchedule", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardEmailingScheduleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string viewName;
    }

    [MessageContract(WrapperName = "GetDataCollectorZParams", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDataCollectorZParamsRequest {
    }

    [MessageContract(WrapperName = "GetDatabaseBuildLabelString", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDatabaseBuildLabelStringRequest {
    }

    [MessageContract(WrapperName = "GetDatabaseMaintenanceScheduleIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDatabaseMaintenanceScheduleIdsRequest {
    }

    [MessageContract(WrapperName = "GetDatabaseOperationList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDatabaseOperationListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string commandType;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.EStatusCode statusCode;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public AppServerReference.ESchedulingStatus isScheduled;
    }

    [MessageContract(WrapperName = "GetDefaultSavedReportByTypeGUID", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDefaultSavedReportByTypeGUIDRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportderivedtype_guid;
    }

    [MessageContract(WrapperName = "GetDefaultTemplateByDerivedTypeGUID", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDefaultTemplateByDerivedTypeGUIDRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportderivedtype_guid;
    }

    [MessageContract(WrapperName = "GetDisallowedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDisallowedReportsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int userGroup;
    }

    [MessageContract(WrapperName = "GetDuplicateServerNamesFromDB", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDuplicateServerNamesFromDBRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int productId;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string[] serverNames;
    }

    [MessageContract(WrapperName = "GetEmailBlocById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailBlocByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetEmailBlocsList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailBlocsListRequest {
    }

    [MessageContract(WrapperName = "GetEmailingScheduleDetails", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailingScheduleDetailsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int commandObjectId;
    }

    [MessageContract(WrapperName = "GetEmailingScheduleList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailingScheduleListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportDerivedTypeId;
    }

    [MessageContract(WrapperName = "GetEmailingSchedule", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailingScheduleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int emailedObjectCommandObjectId;
    }

    [MessageContract(WrapperName = "GetEncryptionKey", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEncryptionKeyRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string defaultEncryptionKey;
    }

    [MessageContract(WrapperName = "GetErrorSets", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetErrorSetsRequest {
    }

    [MessageContract(WrapperName = "GetFieldsWithDisplayNames", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetFieldsWithDisplayNamesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string typename;
    }

    [MessageContract(WrapperName = "GetFiredAlertsByConfigId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetFiredAlertsByConfigIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int alertconfig_id;
    }

    [MessageContract(WrapperName = "GetFiredAlerts", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetFiredAlertsRequest {
    }

    [MessageContract(WrapperName = "GetHighChartsData", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetHighChartsDataRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SavedReport savedReport;
    }

    [MessageContract(WrapperName = "GetIgnoredClientRanges", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIgnoredClientRangesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
    }

    [MessageContract(WrapperName = "GetImage", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetImageRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool factoryDefault;
    }

    [MessageContract(WrapperName = "GetIncidentFieldsForInstance", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentFieldsForInstanceRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "GetIncidentImpacts", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentImpactsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "GetIncidentResolutionCodes", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentResolutionCodesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "GetIncidentStates", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentStatesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "GetIncidentUrgencies", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentUrgenciesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "GetItemsAssignedToClients", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetItemsAssignedToClientsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
    }

    [MessageContract(WrapperName = "GetLastSavedReportByTypeGUID", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetLastSavedReportByTypeGUIDRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportderivedtype_guid;
    }

    [MessageContract(WrapperName = "GetLastestAwsMeteringStatus", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetLastestAwsMeteringStatusRequest {
    }

    [MessageContract(WrapperName = "GetListTypeIntegrationTicketingSystem", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetListTypeIntegrationTicketingSystemRequest {
    }

    [MessageContract(WrapperName = "GetOwnerById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetOwnerByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetOwners", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetOwnersRequest {
    }

    [MessageContract(WrapperName = "GetPriceListById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetPriceListByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int priceListId;
    }

    [MessageContract(WrapperName = "GetProductLicenses", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetProductLicensesRequest {
    }

    [MessageContract(WrapperName = "GetReportAnnotations", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportAnnotationsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string cacheGuid;
    }

    [MessageContract(WrapperName = "GetReportBaseTypeByGUID", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportBaseTypeByGUIDRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
    }

    [MessageContract(WrapperName = "GetReportBaseTypeById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportBaseTypeByIdRequest {
        [MessageBodyMember(Name = "reportTypeId", Namespace = "", Order = 0)]
        public int reportBaseTypeId;
    }

    [MessageContract(WrapperName = "GetReportByGUID", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportByGUIDRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
    }

    [MessageContract(WrapperName = "GetReportById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportId;
    }

    [MessageContract(WrapperName = "GetReportCriteriaDates", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportCriteriaDatesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "GetReportCriteriaHTMLString", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportCriteriaHTMLStringRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int criteriaId;
    }

    [MessageContract(WrapperName = "GetReportData", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportDataRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "GetReportDerivedTypes", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportDerivedTypesRequest {
    }

    [MessageContract(WrapperName = "GetReportGroups", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportGroupsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "GetReportListByDashboardName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportListByDashboardNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
    }

    [MessageContract(WrapperName = "GetReportListByReportTypeId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportListByReportTypeIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportTypeId;
    }

    [MessageContract(WrapperName = "GetReportSetById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportSetByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportset_id;
    }

    [MessageContract(WrapperName = "GetReportSlaImpacts", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportSlaImpactsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string cacheGuid;
    }

    [MessageContract(WrapperName = "GetRequestById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRequestByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int requestId;
    }

    [MessageContract(WrapperName = "GetRequestsByServerIdAndCommandType", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRequestsByServerIdAndCommandTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string commandType;
    }

    [MessageContract(WrapperName = "GetRuleById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetRuleCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleCriteriaRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetRuleGroupByEval", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleGroupByEvalRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int evalOrder;
    }

    [MessageContract(WrapperName = "GetRuleGroupsByIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleGroupsByIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] groupIds;
    }

    [MessageContract(WrapperName = "GetRuleGroups", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleGroupsRequest {
    }

    [MessageContract(WrapperName = "GetRuleZoneCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleZoneCriteriaRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int ruleId;
    }

    [MessageContract(WrapperName = "GetRuleZones", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleZonesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int ruleId;
    }

    [MessageContract(WrapperName = "GetRulesByGroupId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRulesByGroupIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int groupId;
    }

    [MessageContract(WrapperName = "GetSQLServerSettings", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSQLServerSettingsRequest {
    }

    [MessageContract(WrapperName = "GetSavedReportByCommandObjectId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByCommandObjectIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int commandobject_id;
    }

    [MessageContract(WrapperName = "GetSavedReportByGuid", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByGuidRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string savedreport_guid;
    }

    [MessageContract(WrapperName = "GetSavedReportByName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string savedreport_name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int derivedreport_id;
    }

    [MessageContract(WrapperName = "GetSavedReportRawById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportRawByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int savedreport_id;
    }

    [MessageContract(WrapperName = "GetSavedReportsByTypeGUID", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportsByTypeGUIDRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportderivedtype_guid;
    }

    [MessageContract(WrapperName = "GetSavedReportsByType", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportsByTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int reportderivedtype_id;
    }

    [MessageContract(WrapperName = "GetScheduleGroupById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int groupId;
    }

    [MessageContract(WrapperName = "GetScheduleGroupByName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupByNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string scheduleName;
    }

    [MessageContract(WrapperName = "GetScheduleGroupList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.EScheduleGroupType type;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool showUnscheduled;
    }

    [MessageContract(WrapperName = "GetScheduleGroupViewList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupViewListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.EScheduleGroupType type;
    }

    [MessageContract(WrapperName = "GetScheduleInformation", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleInformationRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int idDashboard;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string sid;
    }

    [MessageContract(WrapperName = "GetSelectedDebugFiles", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSelectedDebugFilesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] debugFiles;
    }

    [MessageContract(WrapperName = "GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSelrifenClientsNotMappedToCmdbClientAndUnmappedRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int client_id;
    }

    [MessageContract(WrapperName = "GetServerById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
    }

    [MessageContract(WrapperName = "GetServerGroupList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerGroupListRequest {
    }

    [MessageContract(WrapperName = "GetServerGroupsByIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerGroupsByIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] groupIds;
    }

    [MessageContract(WrapperName = "GetServerList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerListRequest {
    }

    [MessageContract(WrapperName = "GetServerPropertiesByServerIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerPropertiesByServerIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] list;
    }

    [MessageContract(WrapperName = "GetServerSchedule", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerScheduleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string commandType;
    }

    [MessageContract(WrapperName = "GetServerSchedulesByServerIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerSchedulesByServerIdsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string commandType;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "GetServerUpdateTypesByProductId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerUpdateTypesByProductIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int productId;
    }

    [MessageContract(WrapperName = "GetServerViewList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerViewListRequest {
    }

    [MessageContract(WrapperName = "GetServerWithScheduleGroupPropertiesList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerWithScheduleGroupPropertiesListRequest {
    }

    [MessageContract(WrapperName = "GetServersByIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServersByIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "GetSharedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSharedReportsRequest {
    }

    [MessageContract(WrapperName = "GetSlaZParams", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSlaZParamsRequest {
    }

    [MessageContract(WrapperName = "GetSocksRuleById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksRuleByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetSocksRuleGroupById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksRuleGroupByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetSocksRuleGroupList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksRuleGroupListRequest {
    }

    [MessageContract(WrapperName = "GetSocksServerById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksServerByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetSocksServerList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksServerListRequest {
    }

    [MessageContract(WrapperName = "GetSupportTicketById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSupportTicketByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int supportTicketId;
    }

    [MessageContract(WrapperName = "GetTagById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTagByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public long id;
    }

    [MessageContract(WrapperName = "GetTagByKey", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTagByKeyRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string key;
    }

    [MessageContract(WrapperName = "GetTargetRenamingRules", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTargetRenamingRulesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
    }

    [MessageContract(WrapperName = "GetTargetsByClientIds", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTargetsByClientIdsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
    }

    [MessageContract(WrapperName = "GetTemplateFileName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTemplateFileNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig config;
    }

    [MessageContract(WrapperName = "GetTemplateUserStrings", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTemplateUserStringsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig config;
    }

    [MessageContract(WrapperName = "GetTenants", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTenantsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
    }

    [MessageContract(WrapperName = "GetTextKeysAndDefaults", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTextKeysAndDefaultsRequest {
        [MessageBodyMember(Name = "templateFileText", Namespace = "", Order = 0)]
        public string fileText;
    }

    [MessageContract(WrapperName = "GetTicketTemplateFiles", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTicketTemplateFilesRequest {
    }

    [MessageContract(WrapperName = "GetTimeZoneInfoById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTimeZoneInfoByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int timezoneId;
    }

    [MessageContract(WrapperName = "GetTimeZoneList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTimeZoneListRequest {
    }

    [MessageContract(WrapperName = "GetTimeZoneListWithParam", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTimeZoneListWithParamRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public bool getLogicalTimeZones;
    }

    [MessageContract(WrapperName = "GetTypeIntegrationTicketingSystemById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTypeIntegrationTicketingSystemByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int typeIntegration_id;
    }

    [MessageContract(WrapperName = "GetUpdateTypesSupportedByServer", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUpdateTypesSupportedByServerRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
    }

    [MessageContract(WrapperName = "GetUserBySidNoCache", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserBySidNoCacheRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sid;
    }

    [MessageContract(WrapperName = "GetUserEmailFromActiveDirectory", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserEmailFromActiveDirectoryRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string username;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string sid;
    }

    [MessageContract(WrapperName = "GetUserErrorCategories", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserErrorCategoriesRequest {
    }

    [MessageContract(WrapperName = "GetUserErrorMappings", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserErrorMappingsRequest {
    }

    [MessageContract(WrapperName = "GetUserList", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserListRequest {
    }

    [MessageContract(WrapperName = "GetUsersBySIDS", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUsersBySIDSRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] sids;
    }

    [MessageContract(WrapperName = "GetVersions", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetVersionsRequest {
    }

    [MessageContract(WrapperName = "GetXMLPropertiesDefinitionByProductId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetXMLPropertiesDefinitionByProductIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int productId;
    }

    [MessageContract(WrapperName = "GetXMLServerPropertiesByServerId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetXMLServerPropertiesByServerIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int serverId;
    }

    [MessageContract(WrapperName = "GetZQueryCriteriaSetById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZQueryCriteriaSetByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int zqcsId;
    }

    [MessageContract(WrapperName = "GetZReportSetsAssignedToRole", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZReportSetsAssignedToRoleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int roleId;
    }

    [MessageContract(WrapperName = "GetZReportSets", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZReportSetsRequest {
    }

    [MessageContract(WrapperName = "GetZRolesAssignedToUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZRolesAssignedToUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int userId;
    }

    [MessageContract(WrapperName = "GetZRoles", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZRolesRequest {
    }

    [MessageContract(WrapperName = "GetZoneById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetZoneByName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneByNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string fqName;
    }

    [MessageContract(WrapperName = "GetZoneTypeById", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneTypeByIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetZoneTypeByName", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneTypeByNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
    }

    [MessageContract(WrapperName = "GetZoneTypes", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneTypesRequest {
    }

    [MessageContract(WrapperName = "GetZonesAssignedToClients", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesAssignedToClientsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
    }

    [MessageContract(WrapperName = "GetZonesByParent", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesByParentRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int parentId;
    }

    [MessageContract(WrapperName = "GetZonesByRuleId", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesByRuleIdRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "GetZonesByZoneType", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesByZoneTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int typeId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool immediateChildrenOnly;
    }

    [MessageContract(WrapperName = "IgnoreClientMappings", WrapperNamespace = "", IsWrapped = true)]
    public partial class IgnoreClientMappingsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string reportGuid;
    }

    [MessageContract(WrapperName = "IsPriceListAssigned", WrapperNamespace = "", IsWrapped = true)]
    public partial class IsPriceListAssignedRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Name = "pricelistIds", Namespace = "", Order = 0)]
        public int[] priceListIds;
    }

    [MessageContract(WrapperName = "LaunchAlertCalculation", WrapperNamespace = "", IsWrapped = true)]
    public partial class LaunchAlertCalculationRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int requestId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string commandtype;
    }

    [MessageContract(WrapperName = "LaunchRenraVoForExe", WrapperNamespace = "", IsWrapped = true)]
    public partial class LaunchRenraVoForExeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string commandtype;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string taskType;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string serverName;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string engineName;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public System.IO.MemoryStream ms;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public int requestId;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public string error;
    }

    [MessageContract(WrapperName = "LaunchRulesForExe", WrapperNamespace = "", IsWrapped = true)]
    public partial class LaunchRulesForExeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string commandtype;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int requestId;
    }

    [MessageContract(WrapperName = "LoadTemplateFileText", WrapperNamespace = "", IsWrapped = true)]
    public partial class LoadTemplateFileTextRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string fileName;
    }

    [MessageContract(WrapperName = "LoginNonDomainUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class LoginNonDomainUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string userName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string password;
    }

    [MessageContract(WrapperName = "MLSaveUserFeedback", WrapperNamespace = "", IsWrapped = true)]
    public partial class MLSaveUserFeedbackRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public System.DateTime JobLocalDatetime;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int TargetId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int LevelId;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int BackupPolicyId;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public bool ConfidenceLevel;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public string type;
    }

    [MessageContract(WrapperName = "MLSaveUserFeedbacks", WrapperNamespace = "", IsWrapped = true)]
    public partial class MLSaveUserFeedbacksRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.MachineLearning")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public UserFeedbackEntity[] feedbacks;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string type;
    }

    [MessageContract(WrapperName = "MailDashboardInfoDetailed", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailDashboardInfoDetailedRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.DashboardInfo dashboardInfo;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string subject;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string messageBody;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public bool includeReportURL;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Name = "addresses", Namespace = "", Order = 5)]
        public string[] addressees;
    }

    [MessageContract(WrapperName = "MailDashboardInfo", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailDashboardInfoRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.DashboardInfo dashboardInfo;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool includeReportURL;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string[] addresses;
    }

    [MessageContract(WrapperName = "MailDashboard", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailDashboardRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string viewName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string messageBody;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool includeReportURL;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string[] addresses;
    }

    [MessageContract(WrapperName = "MailReportDetailed", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailReportDetailedRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string reportName;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string subject;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string messageBody;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public bool includeCriteria;
        [MessageBodyMember(Namespace = "", Order = 7)]
        public bool includeReportDescription;
        [MessageBodyMember(Namespace = "", Order = 8)]
        public string reportDescription;
        [MessageBodyMember(Namespace = "", Order = 9)]
        public bool includeReportURL;
        [MessageBodyMember(Namespace = "", Order = 10)]
        public AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Name = "addresses", Namespace = "", Order = 11)]
        public string[] addressees;
    }

    [MessageContract(WrapperName = "MailReport", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailReportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGUID;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool includeCriteria;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public bool includeReportDescription;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public string savedReportDescription;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public bool includeReportURL;
        [MessageBodyMember(Namespace = "", Order = 7)]
        public AppServerReference.EZipEmailFileLimits zipFilesWhenSizeOver;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Name = "addresses", Namespace = "", Order = 8)]
        public string[] addressees;
    }

    [MessageContract(WrapperName = "MailTestEmailMessage", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailTestEmailMessageRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string mailServerName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string subject;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string port;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string accountName;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string password;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public string messageBody;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public string fromEmail;
        [MessageBodyMember(Namespace = "", Order = 7)]
        public string fromName;
        [MessageBodyMember(Namespace = "", Order = 8)]
        public bool requireSSL;
        [MessageBodyMember(Namespace = "", Order = 9)]
        public bool startTLS;
        [MessageBodyMember(Namespace = "", Order = 10)]
        public bool sendAnon;
        [MessageBodyMember(Namespace = "", Order = 11)]
        public string toAddress;
    }

    [MessageContract(WrapperName = "MoveDownRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveDownRuleGroupRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] groupIds;
    }

    [MessageContract(WrapperName = "MoveDownRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveDownRuleRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ruleIds;
    }

    [MessageContract(WrapperName = "MoveToRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveToRuleRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ruleIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int positionEnum;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int innerSelfRuleId;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int selGroupId;
    }

    [MessageContract(WrapperName = "MoveUpRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveUpRuleGroupRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] groupIds;
    }

    [MessageContract(WrapperName = "MoveUpRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveUpRuleRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] ruleIds;
    }

    [MessageContract(WrapperName = "PauseResumeAllSchedules", WrapperNamespace = "", IsWrapped = true)]
    public partial class PauseResumeAllSchedulesRequest {
    }

    [MessageContract(WrapperName = "PopulateDynamicColumns", WrapperNamespace = "", IsWrapped = true)]
    public partial class PopulateDynamicColumnsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sharedMetadataXml;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string viewState;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string groupBy;
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Common")]
        [MessageBodyMember(Namespace = "", Order = 3)]
        public ColumnInfo[] columnList;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 4)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] reportCriteria;
    }

    [MessageContract(WrapperName = "ProcessCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class ProcessCriteriaRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string reportGuid;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "QueryValue", WrapperNamespace = "", IsWrapped = true)]
    public partial class QueryValueRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string request;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string parms;
    }

    [MessageContract(WrapperName = "ReAssignSaveReportsOwner", WrapperNamespace = "", IsWrapped = true)]
    public partial class ReAssignSaveReportsOwnerRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Name = "savedReportIds", Namespace = "", Order = 0)]
        public int[] saveReportIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int webUserId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<int> accessSettings;
    }

    [MessageContract(WrapperName = "RemoveDashboardCustomization", WrapperNamespace = "", IsWrapped = true)]
    public partial class RemoveDashboardCustomizationRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
    }

    [MessageContract(WrapperName = "RemoveDashboardToSchedule", WrapperNamespace = "", IsWrapped = true)]
    public partial class RemoveDashboardToScheduleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int idDashboard;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string sid;
    }

    [MessageContract(WrapperName = "RemoveUsers", WrapperNamespace = "", IsWrapped = true)]
    public partial class RemoveUsersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string currentUserSid;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string action;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string groupName;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string[] sids;
    }

    [MessageContract(WrapperName = "RenameSavedReport", WrapperNamespace = "", IsWrapped = true)]
    public partial class RenameSavedReportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int savedReportId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string newReportName;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string newDescription;
    }

    [MessageContract(WrapperName = "RestoreClientMappings", WrapperNamespace = "", IsWrapped = true)]
    public partial class RestoreClientMappingsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string reportGuid;
    }

    [MessageContract(WrapperName = "RunMultipleServerUpdates", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunMultipleServerUpdatesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string commandType;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] serverIds;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<System.DateTime> fromDate;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public System.Nullable<System.DateTime> toDate;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string timeoutInSeconds;
    }

    [MessageContract(WrapperName = "RunScheduledActionNow", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunScheduledActionNowRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int lastRequestId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string commandType;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public int commandtype_id;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string opType;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public int serviceCode;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public int schedulegroup_id;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public string dcs_name;
    }

    [MessageContract(WrapperName = "RunServerUpdate", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunServerUpdateRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int nServerUID;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string commandType;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<System.DateTime> fromDate;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public System.Nullable<System.DateTime> toDate;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string timeoutInSeconds;
    }

    [MessageContract(WrapperName = "RunUpdate", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunUpdateRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int nServerUID;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string commandType;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<System.DateTime> fromDate;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public System.Nullable<System.DateTime> toDate;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string timeoutInSeconds;
    }

    [MessageContract(WrapperName = "SaveCustomReportType", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveCustomReportTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public CustomReportType newReport;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool overwrite;
    }

    [MessageContract(WrapperName = "SaveEmailBloc", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveEmailBlocRequest {
        [MessageBodyMember(Name = "emailBloc", Namespace = "", Order = 0)]
        public EmailBloc email;
    }

    [MessageContract(WrapperName = "SaveIgnoreDateForTargets", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveIgnoreDateForTargetsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] targetIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public System.Nullable<System.DateTime> ignoreUntilDate;
    }

    [MessageContract(WrapperName = "SaveItemsAssignedToClients", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveItemsAssignedToClientsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
        [XmlArrayItem("KeyValueOfstringArrayOfAssignedItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfstringArrayOfAssignedItemMIK_P8A7eKeyValueOfstringArrayOfAssignedItemMIK_P8A7e[] assignedItems;
        [XmlArrayItem("KeyValueOfstringArrayOfAssignedItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public AppServerReference.ArrayOfKeyValueOfstringArrayOfAssignedItemMIK_P8A7eKeyValueOfstringArrayOfAssignedItemMIK_P8A7e[] unassignedItems;
    }

    [MessageContract(WrapperName = "SavePriceList", WrapperNamespace = "", IsWrapped = true)]
    public partial class SavePriceListRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.PriceList pl;
    }

    [MessageContract(WrapperName = "SaveReport", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveReportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SavedReport newReport;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool overwrite;
    }

    [MessageContract(WrapperName = "SaveSQLServerSettings", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveSQLServerSettingsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string serverName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string databaseName;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool winAuth;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string login;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string password;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public int timeout;
        [MessageBodyMember(Namespace = "", Order = 6)]
        public int maxConnections;
    }

    [MessageContract(WrapperName = "SaveSupportTicket", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveSupportTicketRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SupportTicket supportTicket;
    }

    [MessageContract(WrapperName = "ScheduleDashboard", WrapperNamespace = "", IsWrapped = true)]
    public partial class ScheduleDashboardRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.DashboardScheduleRequestDTO request;
    }

    [MessageContract(WrapperName = "SetAppServerLogLevel", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetAppServerLogLevelRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string newLogLevel;
    }

    [MessageContract(WrapperName = "SetAppServerLogPath", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetAppServerLogPathRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string newLogPath;
    }

    [MessageContract(WrapperName = "SetBackupServerZoneAssignments", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetBackupServerZoneAssignmentsRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public BackupServerZoningAssignment[] zoningAssignment;
    }

    [MessageContract(WrapperName = "SetClientIgnores", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetClientIgnoresRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.ClientIgnore[] ignores;
    }

    [MessageContract(WrapperName = "SetCmdbToSelrifenClientMapping", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetCmdbToSelrifenClientMappingRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int clientId;
    }

    [MessageContract(WrapperName = "SetCustomViewForReporting", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetCustomViewForReportingRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string customView;
    }

    [MessageContract(WrapperName = "SetDashboardCustomization", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDashboardCustomizationRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.DashboardDTO dashboardDTO;
    }

    [MessageContract(WrapperName = "SetDashboardEmailingSchedule", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDashboardEmailingScheduleRequest {
        [MessageBodyMember(Name = "dashboardEmailingSchedule", Namespace = "", Order = 0)]
        public AppServerReference.DashboardEmailingSchedule reportEmailingSchedule;
    }

    [MessageContract(WrapperName = "SetDataCollectorZParams", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDataCollectorZParamsRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.DataCollectorSettings[] settings;
    }

    [MessageContract(WrapperName = "SetDisallowedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDisallowedReportsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int userGroup;
        [XmlArrayItem("KeyValueOfguidstring", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.ArrayOfKeyValueOfguidstringKeyValueOfguidstring[] disallowedReports;
    }

    [MessageContract(WrapperName = "SetEffectiveDDDate", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetEffectiveDDDateRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public serverPolicyPair[] serverPolicyPairs;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public System.DateTime date;
    }

    [MessageContract(WrapperName = "SetEncryptionKey", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetEncryptionKeyRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string encryptionKey;
    }

    [MessageContract(WrapperName = "SetImage", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetImageRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string base64File;
    }

    [MessageContract(WrapperName = "SetPruningSettings", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetPruningSettingsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.PruneSettings rps;
    }

    [MessageContract(WrapperName = "SetSelrifenToCmdbClientMapping", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetSelrifenToCmdbClientMappingRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] clientIds;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int clientId;
    }

    [MessageContract(WrapperName = "SetSlaZParams", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetSlaZParamsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SlaSettings settings;
    }

    [MessageContract(WrapperName = "SetTargetRenamingRules", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetTargetRenamingRulesRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TargetRenamingRule[] rules;
    }

    [MessageContract(WrapperName = "SetTemplateFileName", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetTemplateFileNameRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig config;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string fileName;
    }

    [MessageContract(WrapperName = "SetTemplateUserStrings", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetTemplateUserStringsRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig config;
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/System.Collections.Generic")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public AppServerReference.KeyValuePairOfstringstring[] userStrings;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetDriverFolders", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetDriverFoldersRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.LoginDTO dto;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string driverId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string folderPath;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetDrivers", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetDriversRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.LoginDTO dto;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string siteId;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetFolderLink", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetFolderLinkRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.LoginDTO dto;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string driverId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string folderPath;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetSites", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetSitesRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.LoginDTO dto;
    }

    [MessageContract(WrapperName = "SharepointApiBLLValidateLogin", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLValidateLoginRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.LoginDTO dto;
    }

    [MessageContract(WrapperName = "TestExport", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestExportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string uncpath;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string domain;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string username;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string password;
    }

    [MessageContract(WrapperName = "TestServerConnection", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestServerConnectionRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] serverIds;
    }

    [MessageContract(WrapperName = "ToggleDUSRDC", WrapperNamespace = "", IsWrapped = true)]
    public partial class ToggleDUSRDCRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public bool enable;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] hostIds;
    }

    [MessageContract(WrapperName = "TransformBarDataSet", WrapperNamespace = "", IsWrapped = true)]
    public partial class TransformBarDataSetRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.ArrayOfXElement unprocessedData;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string reportGUID;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 2)]
        public AppServerReference.ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "UNCExportDashboard", WrapperNamespace = "", IsWrapped = true)]
    public partial class UNCExportDashboardRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string dashboardViewName;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string uncpath;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int saveOption;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public System.Nullable<int> requestId;
    }

    [MessageContract(WrapperName = "UNCExportSingleReport", WrapperNamespace = "", IsWrapped = true)]
    public partial class UNCExportSingleReportRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int savedReportId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string savedReportName;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string fileTypes;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string uncpath;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public int saveOption;
        [MessageBodyMember(Namespace = "", Order = 5)]
        public System.Nullable<int> requestId;
    }

    [MessageContract(WrapperName = "UmpSetCustomFieldAssignmentsByAlertConfig", WrapperNamespace = "", IsWrapped = true)]
    public partial class UmpSetCustomFieldAssignmentsByAlertConfigRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingIncidentCustomField[] customFields;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int alertconfigId;
    }

    [MessageContract(WrapperName = "UnassignReportSetsFromRoles", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignReportSetsFromRolesRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] roleIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] reportSetIds;
    }

    [MessageContract(WrapperName = "UnassignSavedReportsFromReportSets", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignSavedReportsFromReportSetsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] reportSetIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] savedReportIds;
    }

    [MessageContract(WrapperName = "UnassignUsersFromRole", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignUsersFromRoleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int roleId;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] userIds;
    }

    [MessageContract(WrapperName = "UnassignV54SavedReportsFromReportSets", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignV54SavedReportsFromReportSetsRequest {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] reportSetIds;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] savedReportIds;
    }

    [MessageContract(WrapperName = "UpdateAlertConfig", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateAlertConfigRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.AlertConfig config;
    }

    [MessageContract(WrapperName = "UpdateConfigParamForHost", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateConfigParamForHostRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string value;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool isEncrypted;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public int hostnodeId;
    }

    [MessageContract(WrapperName = "UpdateConfigParam", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateConfigParamRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string name;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string value;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public bool isEncrypted;
    }

    [MessageContract(WrapperName = "UpdateDefaultUNCPathForSchedule", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateDefaultUNCPathForScheduleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string uncPath;
    }

    [MessageContract(WrapperName = "UpdateNonDomainUser", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateNonDomainUserRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZUserEntity nonDomainUser;
    }

    [MessageContract(WrapperName = "UpdateRuleCriteria", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateRuleCriteriaRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int id;
        [XmlArrayItem("KeyValueOfstringQueryCriteriaItemMIK_P8A7e", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria;
    }

    [MessageContract(WrapperName = "UpdateRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateRuleGroupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public RuleGroup ruleGroup;
    }

    [MessageContract(WrapperName = "UpdateRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateRuleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Rule rule;
    }

    [MessageContract(WrapperName = "UpdateSLAProfile", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSLAProfileRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SLAProfile slaProfile;
    }

    [MessageContract(WrapperName = "UpdateSavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSavedReportsRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SavedReportRaw[] savedReportsRaw;
    }

    [MessageContract(WrapperName = "UpdateServerGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateServerGroupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerGroup servergroup;
    }

    [MessageContract(WrapperName = "UpdateSocksRuleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSocksRuleGroupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SocksRuleGroup socksRuleGroup;
    }

    [MessageContract(WrapperName = "UpdateSocksRule", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSocksRuleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SocksRule socksRule;
    }

    [MessageContract(WrapperName = "UpdateSocksServer", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSocksServerRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SocksServer socksServer;
    }

    [MessageContract(WrapperName = "UpdateTagZoning", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateTagZoningRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Tag tag;
    }

    [MessageContract(WrapperName = "UpdateTicketingInstance", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateTicketingInstanceRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.TicketingInstanceApiConnection instance;
    }

    [MessageContract(WrapperName = "UpdateUserErrorCategory", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateUserErrorCategoryRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int categoryId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public string categoryName;
    }

    [MessageContract(WrapperName = "UpdateUserErrorMapping", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateUserErrorMappingRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int categoryId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int newProductId;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public System.Nullable<int> oldProductId;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public string newErrorCode;
        [MessageBodyMember(Namespace = "", Order = 4)]
        public string oldErrorCode;
    }

    [MessageContract(WrapperName = "UpdateUserZoneAssignment", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateUserZoneAssignmentRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string sid;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] zonesIds;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public EUserZoneAssignmentType assignmentType;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool removeExistingAssignments;
    }

    [MessageContract(WrapperName = "UpdateV54SavedReports", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateV54SavedReportsRequest {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.SavedReport[] savedReports;
    }

    [MessageContract(WrapperName = "UpdateZReportSet", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZReportSetRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZReportSetEntity zReportSet;
    }

    [MessageContract(WrapperName = "UpdateZRole", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZRoleRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZRoleEntity zRole;
    }

    [MessageContract(WrapperName = "UpdateZUserZoneAssignment", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZUserZoneAssignmentRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int user_id;
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int[] zonesIds;
    }

    [MessageContract(WrapperName = "UpdateZone", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZoneRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.Zone zone;
    }

    [MessageContract(WrapperName = "UpdateZoneType", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZoneTypeRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AppServerReference.ZoneType type;
    }

    [MessageContract(WrapperName = "UserDismissedFeedback", WrapperNamespace = "", IsWrapped = true)]
    public partial class UserDismissedFeedbackRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string userSId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public bool delayNextPrompt;
    }

    [MessageContract(WrapperName = "UserProvidedFeedback", WrapperNamespace = "", IsWrapped = true)]
    public partial class UserProvidedFeedbackRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string userSId;
        [MessageBodyMember(Namespace = "", Order = 1)]
        public int score;
        [MessageBodyMember(Namespace = "", Order = 2)]
        public string feedback;
        [MessageBodyMember(Namespace = "", Order = 3)]
        public bool delayNextPrompt;
    }

    [MessageContract(WrapperName = "AIBackupPredictionsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AIBackupPredictionsResponse {
    }

    [MessageContract(WrapperName = "AITrainingModelsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AITrainingModelsResponse {
    }

    [MessageContract(WrapperName = "AddAlertConfigResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAlertConfigResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int AddAlertConfigResult;
    }

    [MessageContract(WrapperName = "AddAlertResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAlertResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Alert AddAlertResult;
    }

    [MessageContract(WrapperName = "AddAnnotationResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAnnotationResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Guid AddAnnotationResult;
    }

    [MessageContract(WrapperName = "AddAuditLogEntryResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAuditLogEntryResponse {
    }

    [MessageContract(WrapperName = "AddAwsMeteringStatusResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddAwsMeteringStatusResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddAwsMeteringStatusResult;
    }

    [MessageContract(WrapperName = "AddManualTagResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddManualTagResponse {
    }

    [MessageContract(WrapperName = "AddNonDomainUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddNonDomainUserResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddNonDomainUserResult;
    }

    [MessageContract(WrapperName = "AddProductKeyResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddProductKeyResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddProductKeyResult;
    }

    [MessageContract(WrapperName = "AddRuleCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleCriteriaResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int AddRuleCriteriaResult;
    }

    [MessageContract(WrapperName = "AddRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleGroupResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddRuleGroupResult;
    }

    [MessageContract(WrapperName = "AddRuleRawWithCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleRawWithCriteriaResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int AddRuleRawWithCriteriaResult;
    }

    [MessageContract(WrapperName = "AddRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleResponse {
    }

    [MessageContract(WrapperName = "AddRuleZoneCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleZoneCriteriaResponse {
    }

    [MessageContract(WrapperName = "AddRuleZonesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddRuleZonesResponse {
    }

    [MessageContract(WrapperName = "AddSavedReportCacheEntryResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSavedReportCacheEntryResponse {
    }

    [MessageContract(WrapperName = "AddServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddServersResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Server[] AddServersResult;
    }

    [MessageContract(WrapperName = "AddSocksRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSocksRuleGroupResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddSocksRuleGroupResult;
    }

    [MessageContract(WrapperName = "AddSocksRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSocksRuleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddSocksRuleResult;
    }

    [MessageContract(WrapperName = "AddSocksServerResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddSocksServerResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddSocksServerResult;
    }

    [MessageContract(WrapperName = "AddTicketingInstanceResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddTicketingInstanceResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int AddTicketingInstanceResult;
    }

    [MessageContract(WrapperName = "AddZQueryCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZQueryCriteriaResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int AddZQueryCriteriaResult;
    }

    [MessageContract(WrapperName = "AddZReportSetResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZReportSetResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddZReportSetResult;
    }

    [MessageContract(WrapperName = "AddZRoleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZRoleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddZRoleResult;
    }

    [MessageContract(WrapperName = "AddZoneTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZoneTypeResponse {
    }

    [MessageContract(WrapperName = "AddZonesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZonesResponse {
    }

    [MessageContract(WrapperName = "AddZonesRulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZonesRulesResponse {
    }

    [MessageContract(WrapperName = "AddorUpdateAllZoneTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddorUpdateAllZoneTypeResponse {
    }

    [MessageContract(WrapperName = "ApplyRulesOnClientsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ApplyRulesOnClientsResponse {
    }

    [MessageContract(WrapperName = "ApplyRulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ApplyRulesResponse {
    }

    [MessageContract(WrapperName = "AssignReportSetsToRolesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignReportSetsToRolesResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignReportSetsToRolesResult;
    }

    [MessageContract(WrapperName = "AssignSavedReportsToReportSetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignSavedReportsToReportSetsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignSavedReportsToReportSetsResult;
    }

    [MessageContract(WrapperName = "AssignScheduleGroupToMultipleServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignScheduleGroupToMultipleServersResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignScheduleGroupToMultipleServersResult;
    }

    [MessageContract(WrapperName = "AssignUsersToRoleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignUsersToRoleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignUsersToRoleResult;
    }

    [MessageContract(WrapperName = "AssignV20SavedReportToQualifierResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignV20SavedReportToQualifierResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignV20SavedReportToQualifierResult;
    }

    [MessageContract(WrapperName = "AssignV54SavedReportToQualifierResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignV54SavedReportToQualifierResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignV54SavedReportToQualifierResult;
    }

    [MessageContract(WrapperName = "AssignV54SavedReportsToReportSetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AssignV54SavedReportsToReportSetsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AssignV54SavedReportsToReportSetsResult;
    }

    [MessageContract(WrapperName = "BatchAddRDCSResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class BatchAddRDCSResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] BatchAddRDCSResult;
    }

    [MessageContract(WrapperName = "BuildCSVTemplateForBulkAddServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class BuildCSVTemplateForBulkAddServersResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string BuildCSVTemplateForBulkAddServersResult;
    }

    [MessageContract(WrapperName = "BulkAddServersCsvFileResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class BulkAddServersCsvFileResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] BulkAddServersCsvFileResult;
    }

    [MessageContract(WrapperName = "BulkAddServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class BulkAddServersResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] BulkAddServersResult;
    }

    [MessageContract(WrapperName = "CanRequestFeedbackResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class CanRequestFeedbackResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public bool CanRequestFeedbackResult;
    }

    [MessageContract(WrapperName = "CancelRequestResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class CancelRequestResponse {
    }

    [MessageContract(WrapperName = "CheckServerConnectionStatusResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class CheckServerConnectionStatusResponse {
    }

    [MessageContract(WrapperName = "CollectLogCaptureResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class CollectLogCaptureResponse {
    }

    [MessageContract(WrapperName = "CopyZonesBetweenUsersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class CopyZonesBetweenUsersResponse {
    }

    [MessageContract(WrapperName = "CriteriaToXMLResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class CriteriaToXMLResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string CriteriaToXMLResult;
    }

    [MessageContract(WrapperName = "DashboardSettingsReadResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DashboardSettingsReadResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public DashboardSettings DashboardSettingsReadResult;
    }

    [MessageContract(WrapperName = "DashboardSettingsUpdateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DashboardSettingsUpdateResponse {
    }

    [MessageContract(WrapperName = "DecommissionServerResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DecommissionServerResponse {
    }

    [MessageContract(WrapperName = "DeleteCustomReportTypesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteCustomReportTypesResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult DeleteCustomReportTypesResult;
    }

    [MessageContract(WrapperName = "DeleteEmailBlocsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteEmailBlocsResponse {
    }

    [MessageContract(WrapperName = "DeleteNonDomainUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteNonDomainUserResponse {
    }

    [MessageContract(WrapperName = "DeleteNonDomainUsersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteNonDomainUsersResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult DeleteNonDomainUsersResult;
    }

    [MessageContract(WrapperName = "DeleteProductKeyResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteProductKeyResponse {
    }

    [MessageContract(WrapperName = "DeleteRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteRuleGroupResponse {
    }

    [MessageContract(WrapperName = "DeleteRulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteRulesResponse {
    }

    [MessageContract(WrapperName = "DeleteSavedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSavedReportsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult DeleteSavedReportsResult;
    }

    [MessageContract(WrapperName = "DeleteServerGroupsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteServerGroupsResponse {
    }

    [MessageContract(WrapperName = "DeleteServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteServersResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult DeleteServersResult;
    }

    [MessageContract(WrapperName = "DeleteSocksRuleGroupsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSocksRuleGroupsResponse {
    }

    [MessageContract(WrapperName = "DeleteSocksRulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSocksRulesResponse {
    }

    [MessageContract(WrapperName = "DeleteSocksServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteSocksServersResponse {
    }

    [MessageContract(WrapperName = "DeleteTagsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteTagsResponse {
    }

    [MessageContract(WrapperName = "DeleteTicketingInstancesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteTicketingInstancesResponse {
    }

    [MessageContract(WrapperName = "DeleteUserErrorMappingResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteUserErrorMappingResponse {
    }

    [MessageContract(WrapperName = "DeleteZReportSetResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteZReportSetResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult DeleteZReportSetResult;
    }

    [MessageContract(WrapperName = "DeleteZRoleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class DeleteZRoleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult DeleteZRoleResult;
    }

    [MessageContract(WrapperName = "EditServersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class EditServersResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult EditServersResult;
    }

    [MessageContract(WrapperName = "EmailLicenseAndUsageRollupNoAddressResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class EmailLicenseAndUsageRollupNoAddressResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ERunMetricsResult EmailLicenseAndUsageRollupNoAddressResult;
    }

    [MessageContract(WrapperName = "EmailLicenseAndUsageRollupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class EmailLicenseAndUsageRollupResponse {
    }

    [MessageContract(WrapperName = "ExportLicenseAndUsageRollupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportLicenseAndUsageRollupResponse {
    }

    [MessageContract(WrapperName = "ExportProviderPathSettingsReadResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportProviderPathSettingsReadResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ExportProviderPathSettings ExportProviderPathSettingsReadResult;
    }

    [MessageContract(WrapperName = "ExportProviderPathSettingsTestResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportProviderPathSettingsTestResponse {
    }

    [MessageContract(WrapperName = "ExportProviderPathSettingsUpdateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportProviderPathSettingsUpdateResponse {
    }

    [MessageContract(WrapperName = "ExportSavedReportAltaVexResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportSavedReportAltaVexResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string ExportSavedReportAltaVexResult;
    }

    [MessageContract(WrapperName = "ExportSavedReportDetailsAltaVexResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportSavedReportDetailsAltaVexResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string ExportSavedReportDetailsAltaVexResult;
    }

    [MessageContract(WrapperName = "ExportScheduleObjectAltaVexResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportScheduleObjectAltaVexResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string ExportScheduleObjectAltaVexResult;
    }

    [MessageContract(WrapperName = "ExportScheduleObjectResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportScheduleObjectResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string ExportScheduleObjectResult;
    }

    [MessageContract(WrapperName = "ExportUNCPathSettingsReadResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportUNCPathSettingsReadResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ExportUNCPathSettings ExportUNCPathSettingsReadResult;
    }

    [MessageContract(WrapperName = "ExportUNCPathSettingsUpdateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ExportUNCPathSettingsUpdateResponse {
    }

    [MessageContract(WrapperName = "FindNonDomainUserByUserIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class FindNonDomainUserByUserIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ZUserInfo FindNonDomainUserByUserIdResult;
    }

    [MessageContract(WrapperName = "FindNonDomainUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class FindNonDomainUserResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ZUserInfo FindNonDomainUserResult;
    }

    [MessageContract(WrapperName = "FindUsersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class FindUsersResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public UserInfo[] FindUsersResult;
    }

    [MessageContract(WrapperName = "GetAccountUsersInfoResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAccountUsersInfoResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SalesforceAccountUsersInfo GetAccountUsersInfoResult;
    }

    [MessageContract(WrapperName = "GetActivitiesByRequestIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetActivitiesByRequestIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Activity[] GetActivitiesByRequestIdResult;
    }

    [MessageContract(WrapperName = "GetAdditionalInfoExportReportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAdditionalInfoExportReportResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AdditionalInfoExportReport GetAdditionalInfoExportReportResult;
    }

    [MessageContract(WrapperName = "GetAdminCustomSqlSettingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAdminCustomSqlSettingsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AdminCustomSqlSettings GetAdminCustomSqlSettingsResult;
    }

    [MessageContract(WrapperName = "GetAdminTagReportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAdminTagReportResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AdminTagReportEntity GetAdminTagReportResult;
    }

    [MessageContract(WrapperName = "GetAlertConfigByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertConfigByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AlertConfig GetAlertConfigByIdResult;
    }

    [MessageContract(WrapperName = "GetAlertConfigTypesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertConfigTypesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AlertConfigType[] GetAlertConfigTypesResult;
    }

    [MessageContract(WrapperName = "GetAlertDataForAllAlertsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertDataForAllAlertsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AlertConfig[] GetAlertDataForAllAlertsResult;
    }

    [MessageContract(WrapperName = "GetAlertOutcomeTypesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAlertOutcomeTypesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public AlertOutcomeType[] GetAlertOutcomeTypesResult;
    }

    [MessageContract(WrapperName = "GetAllActiveImagesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllActiveImagesResponse {
    }

    [MessageContract(WrapperName = "GetAllCustomTabularSavedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllCustomTabularSavedReportsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReportRaw[] GetAllCustomTabularSavedReportsResult;
    }

    [MessageContract(WrapperName = "GetAllDashboardsCustomizationWithDefaultDefinitionResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllDashboardsCustomizationWithDefaultDefinitionResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinitionResult;
    }

    [MessageContract(WrapperName = "GetAllFavoritesSavedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllFavoritesSavedReportsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public FavoriteSavedReportDto[] GetAllFavoritesSavedReportsResult;
    }

    [MessageContract(WrapperName = "GetAllGroupsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllGroupsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public GroupInfo[] GetAllGroupsResult;
    }

    [MessageContract(WrapperName = "GetAllPossibleTypesOfUpdateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllPossibleTypesOfUpdateResponse {
    }

    [MessageContract(WrapperName = "GetAllPriceListsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllPriceListsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public PriceList[] GetAllPriceListsResult;
    }

    [MessageContract(WrapperName = "GetAllPublicSavedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllPublicSavedReportsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReportRaw[] GetAllPublicSavedReportsResult;
    }

    [MessageContract(WrapperName = "GetAllReportBaseTypesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllReportBaseTypesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ReportBaseType[] GetAllReportBaseTypesResult;
    }

    [MessageContract(WrapperName = "GetAllReportSetsForZUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllReportSetsForZUserResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ReportSet[] GetAllReportSetsForZUserResult;
    }

    [MessageContract(WrapperName = "GetAllSLAProfilesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSLAProfilesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SLAProfile[] GetAllSLAProfilesResult;
    }

    [MessageContract(WrapperName = "GetAllSavedReportsByReportSetIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSavedReportsByReportSetIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReport[] GetAllSavedReportsByReportSetIdResult;
    }

    [MessageContract(WrapperName = "GetAllSavedReportsForZUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSavedReportsForZUserResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReport[] GetAllSavedReportsForZUserResult;
    }

    [MessageContract(WrapperName = "GetAllSavedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllSavedReportsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReportRaw[] GetAllSavedReportsResult;
    }

    [MessageContract(WrapperName = "GetAllV54SavedReportsByReportSetIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllV54SavedReportsByReportSetIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReport[] GetAllV54SavedReportsByReportSetIdResult;
    }

    [MessageContract(WrapperName = "GetAllV54SavedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAllV54SavedReportsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReport[] GetAllV54SavedReportsResult;
    }

    [MessageContract(WrapperName = "GetAnnotationByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAnnotationByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Annotation GetAnnotationByIdResult;
    }

    [MessageContract(WrapperName = "GetAnnotationsByClientIdAndDateRangeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAnnotationsByClientIdAndDateRangeResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Annotation[] GetAnnotationsByClientIdAndDateRangeResult;
    }

    [MessageContract(WrapperName = "GetAppServerLogLevelResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAppServerLogLevelResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetAppServerLogLevelResult;
    }

    [MessageContract(WrapperName = "GetAppServerLogPathResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAppServerLogPathResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetAppServerLogPathResult;
    }

    [MessageContract(WrapperName = "GetAssignedClientsBySLAProfileResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetAssignedClientsBySLAProfileResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetAssignedClientsBySLAProfileResult;
    }

    [MessageContract(WrapperName = "GetBackupProductByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public BackupProduct GetBackupProductByIdResult;
    }

    [MessageContract(WrapperName = "GetBackupProductByServerIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductByServerIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public BackupProduct GetBackupProductByServerIdResult;
    }

    [MessageContract(WrapperName = "GetBackupProductListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public BackupProduct[] GetBackupProductListResult;
    }

    [MessageContract(WrapperName = "GetBackupProductsByServerIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupProductsByServerIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public BackupProduct[] GetBackupProductsByServerIdsResult;
    }

    [MessageContract(WrapperName = "GetBackupServerZoneAssignmentsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetBackupServerZoneAssignmentsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public BackupServerZoningAssignment[] GetBackupServerZoneAssignmentsResult;
    }

    [MessageContract(WrapperName = "GetCachedReportInstancesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCachedReportInstancesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public CachedReport[] GetCachedReportInstancesResult;
    }

    [MessageContract(WrapperName = "GetCallbackInfoResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCallbackInfoResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public CallbackInfo GetCallbackInfoResult;
    }

    [MessageContract(WrapperName = "GetClientByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Client GetClientByIdResult;
    }

    [MessageContract(WrapperName = "GetClientCountZonesByZoneTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientCountZonesByZoneTypeResponse {
    }

    [MessageContract(WrapperName = "GetClientViewListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientViewListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ClientView[] GetClientViewListResult;
    }

    [MessageContract(WrapperName = "GetClientsByClientIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByClientIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsByClientIdsResult;
    }

    [MessageContract(WrapperName = "GetClientsByClientNamesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByClientNamesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsByClientNamesResult;
    }

    [MessageContract(WrapperName = "GetClientsByFqZoneResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByFqZoneResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ClientListSerialized GetClientsByFqZoneResult;
    }

    [MessageContract(WrapperName = "GetClientsByNamePatternAndZoneResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByNamePatternAndZoneResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsByNamePatternAndZoneResult;
    }

    [MessageContract(WrapperName = "GetClientsByPriceListIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByPriceListIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsByPriceListIdResult;
    }

    [MessageContract(WrapperName = "GetClientsByZoneTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsByZoneTypeResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsByZoneTypeResult;
    }

    [MessageContract(WrapperName = "GetClientsNotAssignedToPriceListsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsNotAssignedToPriceListsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsNotAssignedToPriceListsResult;
    }

    [MessageContract(WrapperName = "GetClientsNotAssignedToSLAResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetClientsNotAssignedToSLAResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Client[] GetClientsNotAssignedToSLAResult;
    }

    [MessageContract(WrapperName = "GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResult;
    }

    [MessageContract(WrapperName = "GetCommandTypeByNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCommandTypeByNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public CommandType GetCommandTypeByNameResult;
    }

    [MessageContract(WrapperName = "GetConfigParamForHostResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamForHostResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetConfigParamForHostResult;
    }

    [MessageContract(WrapperName = "GetConfigParamForSupportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamForSupportResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetConfigParamForSupportResult;
    }

    [MessageContract(WrapperName = "GetConfigParamResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetConfigParamResult;
    }

    [MessageContract(WrapperName = "GetConfigParamsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetConfigParamsResponse {
    }

    [MessageContract(WrapperName = "GetCriteriaLookupItemsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCriteriaLookupItemsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public LookupItem[] GetCriteriaLookupItemsResult;
    }

    [MessageContract(WrapperName = "GetCriteriaQualifiersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCriteriaQualifiersResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] GetCriteriaQualifiersResult;
    }

    [MessageContract(WrapperName = "GetCurrentMappedCmdbClientsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCurrentMappedCmdbClientsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public CmdbPartialClient[] GetCurrentMappedCmdbClientsResult;
    }

    [MessageContract(WrapperName = "GetCurrentMappedSelrifenClientsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCurrentMappedSelrifenClientsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SelrifenPartialClient[] GetCurrentMappedSelrifenClientsResult;
    }

    [MessageContract(WrapperName = "GetCustomIncidentFieldsForAlertConfigResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCustomIncidentFieldsForAlertConfigResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public TicketingIncidentCustomField[] GetCustomIncidentFieldsForAlertConfigResult;
    }

    [MessageContract(WrapperName = "GetCustomReportTypeByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCustomReportTypeByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public CustomReportType GetCustomReportTypeByIdResult;
    }

    [MessageContract(WrapperName = "GetCustomReportTypesListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetCustomReportTypesListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public CustomReportTypeRaw[] GetCustomReportTypesListResult;
    }

    [MessageContract(WrapperName = "GetDUSListForProductsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDUSListForProductsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DUS[] GetDUSListForProductsResult;
    }

    [MessageContract(WrapperName = "GetDUSListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDUSListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DUS[] GetDUSListResult;
    }

    [MessageContract(WrapperName = "GetDashboardByNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardByNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Dashboard GetDashboardByNameResult;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationDTOResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationDTOResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public DashboardDTO GetDashboardCustomizationDTOResult;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationDefaultResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationDefaultResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DashboardCustomizationDefault[] GetDashboardCustomizationDefaultResult;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DashboardCustomization[] GetDashboardCustomizationListResult;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationReportDataResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationReportDataResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetDashboardCustomizationReportDataResult;
    }

    [MessageContract(WrapperName = "GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Dashboards")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ReportTypeDTO[] GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResult;
    }

    [MessageContract(WrapperName = "GetDashboardEmailingScheduleListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardEmailingScheduleListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EmailingSchedule[] GetDashboardEmailingScheduleListResult;
    }

    [MessageContract(WrapperName = "GetDashboardEmailingScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDashboardEmailingScheduleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public DashboardEmailingSchedule GetDashboardEmailingScheduleResult;
    }

    [MessageContract(WrapperName = "GetDataCollectorZParamsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDataCollectorZParamsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DataCollectorSettings[] GetDataCollectorZParamsResult;
    }

    [MessageContract(WrapperName = "GetDatabaseBuildLabelStringResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDatabaseBuildLabelStringResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetDatabaseBuildLabelStringResult;
    }

    [MessageContract(WrapperName = "GetDatabaseMaintenanceScheduleIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDatabaseMaintenanceScheduleIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] GetDatabaseMaintenanceScheduleIdsResult;
    }

    [MessageContract(WrapperName = "GetDatabaseOperationListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDatabaseOperationListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DatabaseOperation[] GetDatabaseOperationListResult;
    }

    [MessageContract(WrapperName = "GetDcfuExchangePackagesListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDcfuExchangePackagesListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DcfuExchangePackage[] GetDcfuExchangePackagesListResult;
    }

    [MessageContract(WrapperName = "GetDefaultSavedReportByTypeGUIDResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDefaultSavedReportByTypeGUIDResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetDefaultSavedReportByTypeGUIDResult;
    }

    [MessageContract(WrapperName = "GetDefaultTemplateByDerivedTypeGUIDResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDefaultTemplateByDerivedTypeGUIDResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetDefaultTemplateByDerivedTypeGUIDResult;
    }

    [MessageContract(WrapperName = "GetDisallowedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDisallowedReportsResponse {
    }

    [MessageContract(WrapperName = "GetDuplicateServerNamesFromDBResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetDuplicateServerNamesFromDBResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] GetDuplicateServerNamesFromDBResult;
    }

    [MessageContract(WrapperName = "GetEmailBlocByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailBlocByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public EmailBloc GetEmailBlocByIdResult;
    }

    [MessageContract(WrapperName = "GetEmailBlocsListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailBlocsListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EmailBloc[] GetEmailBlocsListResult;
    }

    [MessageContract(WrapperName = "GetEmailingScheduleDetailsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailingScheduleDetailsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EmailingSchedule[] GetEmailingScheduleDetailsResult;
    }

    [MessageContract(WrapperName = "GetEmailingScheduleListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailingScheduleListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EmailingSchedule[] GetEmailingScheduleListResult;
    }

    [MessageContract(WrapperName = "GetEmailingScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEmailingScheduleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public EmailingSchedule GetEmailingScheduleResult;
    }

    [MessageContract(WrapperName = "GetEncryptionKeyResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetEncryptionKeyResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetEncryptionKeyResult;
    }

    [MessageContract(WrapperName = "GetErrorSetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetErrorSetsResponse {
    }

    [MessageContract(WrapperName = "GetFieldsWithDisplayNamesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetFieldsWithDisplayNamesResponse {
    }

    [MessageContract(WrapperName = "GetFiredAlertsByConfigIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetFiredAlertsByConfigIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Alert[] GetFiredAlertsByConfigIdResult;
    }

    [MessageContract(WrapperName = "GetFiredAlertsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetFiredAlertsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Alert[] GetFiredAlertsResult;
    }

    [MessageContract(WrapperName = "GetHighChartsDataResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetHighChartsDataResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetHighChartsDataResult;
    }

    [MessageContract(WrapperName = "GetIgnoredClientRangesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIgnoredClientRangesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ClientIgnore[] GetIgnoredClientRangesResult;
    }

    [MessageContract(WrapperName = "GetImageResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetImageResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetImageResult;
    }

    [MessageContract(WrapperName = "GetIncidentFieldsForInstanceResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentFieldsForInstanceResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public TicketingTableFieldLabelName[] GetIncidentFieldsForInstanceResult;
    }

    [MessageContract(WrapperName = "GetIncidentImpactsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentImpactsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public IncidentImpact[] GetIncidentImpactsResult;
    }

    [MessageContract(WrapperName = "GetIncidentResolutionCodesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentResolutionCodesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public IncidentResolutionCode[] GetIncidentResolutionCodesResult;
    }

    [MessageContract(WrapperName = "GetIncidentStatesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentStatesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public IncidentState[] GetIncidentStatesResult;
    }

    [MessageContract(WrapperName = "GetIncidentUrgenciesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetIncidentUrgenciesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.TicketingSystem")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public IncidentUrgency[] GetIncidentUrgenciesResult;
    }

    [MessageContract(WrapperName = "GetItemsAssignedToClientsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetItemsAssignedToClientsResponse {
    }

    [MessageContract(WrapperName = "GetLastSavedReportByTypeGUIDResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetLastSavedReportByTypeGUIDResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetLastSavedReportByTypeGUIDResult;
    }

    [MessageContract(WrapperName = "GetLastestAwsMeteringStatusResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetLastestAwsMeteringStatusResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AwsMeteringStatus GetLastestAwsMeteringStatusResult;
    }

    [MessageContract(WrapperName = "GetListTypeIntegrationTicketingSystemResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetListTypeIntegrationTicketingSystemResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public TypeIntegrationTicketingSystem[] GetListTypeIntegrationTicketingSystemResult;
    }

    [MessageContract(WrapperName = "GetNonArchivedSLAProfilesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetNonArchivedSLAProfilesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SLAProfile[] GetNonArchivedSLAProfilesResult;
    }

    [MessageContract(WrapperName = "GetOwnerByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetOwnerByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Owner GetOwnerByIdResult;
    }

    [MessageContract(WrapperName = "GetOwnersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetOwnersResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Owner[] GetOwnersResult;
    }

    [MessageContract(WrapperName = "GetPriceListByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetPriceListByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public PriceList GetPriceListByIdResult;
    }

    [MessageContract(WrapperName = "GetProductLicensesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetProductLicensesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public License[] GetProductLicensesResult;
    }

    [MessageContract(WrapperName = "GetRdcUpgradePackageListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRdcUpgradePackageListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Package[] GetRdcUpgradePackageListResult;
    }

    [MessageContract(WrapperName = "GetReportAnnotationsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportAnnotationsResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] GetReportAnnotationsResult;
    }

    [MessageContract(WrapperName = "GetReportBaseTypeByGUIDResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportBaseTypeByGUIDResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ReportBaseType GetReportBaseTypeByGUIDResult;
    }

    [MessageContract(WrapperName = "GetReportBaseTypeByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportBaseTypeByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ReportBaseType GetReportBaseTypeByIdResult;
    }

    [MessageContract(WrapperName = "GetReportByGUIDResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportByGUIDResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Report GetReportByGUIDResult;
    }

    [MessageContract(WrapperName = "GetReportByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Report GetReportByIdResult;
    }

    [MessageContract(WrapperName = "GetReportCriteriaDatesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportCriteriaDatesResponse {
    }

    [MessageContract(WrapperName = "GetReportCriteriaHTMLStringResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportCriteriaHTMLStringResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetReportCriteriaHTMLStringResult;
    }

    [MessageContract(WrapperName = "GetReportDataResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportDataResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ReportData GetReportDataResult;
    }

    [MessageContract(WrapperName = "GetReportDerivedTypesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportDerivedTypesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Report[] GetReportDerivedTypesResult;
    }

    [MessageContract(WrapperName = "GetReportGroupsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportGroupsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ReportGroups GetReportGroupsResult;
    }

    [MessageContract(WrapperName = "GetReportListByDashboardNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportListByDashboardNameResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Report[] GetReportListByDashboardNameResult;
    }

    [MessageContract(WrapperName = "GetReportListByReportTypeIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportListByReportTypeIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Report[] GetReportListByReportTypeIdResult;
    }

    [MessageContract(WrapperName = "GetReportSetByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportSetByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ReportSet GetReportSetByIdResult;
    }

    [MessageContract(WrapperName = "GetReportSlaImpactsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetReportSlaImpactsResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] GetReportSlaImpactsResult;
    }

    [MessageContract(WrapperName = "GetRequestByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRequestByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Request GetRequestByIdResult;
    }

    [MessageContract(WrapperName = "GetRequestsByServerIdAndCommandTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRequestsByServerIdAndCommandTypeResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Request[] GetRequestsByServerIdAndCommandTypeResult;
    }

    [MessageContract(WrapperName = "GetRuleByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Rule GetRuleByIdResult;
    }

    [MessageContract(WrapperName = "GetRuleCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleCriteriaResponse {
    }

    [MessageContract(WrapperName = "GetRuleGroupByEvalResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleGroupByEvalResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public RuleGroup GetRuleGroupByEvalResult;
    }

    [MessageContract(WrapperName = "GetRuleGroupsByIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleGroupsByIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public RuleGroup[] GetRuleGroupsByIdsResult;
    }

    [MessageContract(WrapperName = "GetRuleGroupsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleGroupsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public RuleGroup[] GetRuleGroupsResult;
    }

    [MessageContract(WrapperName = "GetRuleZoneCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleZoneCriteriaResponse {
    }

    [MessageContract(WrapperName = "GetRuleZonesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRuleZonesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public RuleZone[] GetRuleZonesResult;
    }

    [MessageContract(WrapperName = "GetRulesByGroupIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetRulesByGroupIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Rule[] GetRulesByGroupIdResult;
    }

    [MessageContract(WrapperName = "GetSQLServerSettingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSQLServerSettingsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetSQLServerSettingsResult;
    }

    [MessageContract(WrapperName = "GetSavedReportByCommandObjectIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByCommandObjectIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetSavedReportByCommandObjectIdResult;
    }

    [MessageContract(WrapperName = "GetSavedReportByGuidResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByGuidResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetSavedReportByGuidResult;
    }

    [MessageContract(WrapperName = "GetSavedReportByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetSavedReportByIdResult;
    }

    [MessageContract(WrapperName = "GetSavedReportByNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportByNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReport GetSavedReportByNameResult;
    }

    [MessageContract(WrapperName = "GetSavedReportRawByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportRawByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SavedReportRaw GetSavedReportRawByIdResult;
    }

    [MessageContract(WrapperName = "GetSavedReportsByTypeGUIDResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportsByTypeGUIDResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReportRaw[] GetSavedReportsByTypeGUIDResult;
    }

    [MessageContract(WrapperName = "GetSavedReportsByTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSavedReportsByTypeResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SavedReportRaw[] GetSavedReportsByTypeResult;
    }

    [MessageContract(WrapperName = "GetScheduleGroupByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ScheduleGroup GetScheduleGroupByIdResult;
    }

    [MessageContract(WrapperName = "GetScheduleGroupByNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupByNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ScheduleGroup GetScheduleGroupByNameResult;
    }

    [MessageContract(WrapperName = "GetScheduleGroupListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ScheduleGroupForDisplay[] GetScheduleGroupListResult;
    }

    [MessageContract(WrapperName = "GetScheduleGroupViewListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleGroupViewListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ScheduleGroupView[] GetScheduleGroupViewListResult;
    }

    [MessageContract(WrapperName = "GetScheduleInformationResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetScheduleInformationResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public DashboardScheduleRequestDTO GetScheduleInformationResult;
    }

    [MessageContract(WrapperName = "GetSelectedDebugFilesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSelectedDebugFilesResponse {
    }

    [MessageContract(WrapperName = "GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResult;
    }

    [MessageContract(WrapperName = "GetServerByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Server GetServerByIdResult;
    }

    [MessageContract(WrapperName = "GetServerGroupListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerGroupListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerGroup[] GetServerGroupListResult;
    }

    [MessageContract(WrapperName = "GetServerGroupsByIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerGroupsByIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerGroup[] GetServerGroupsByIdsResult;
    }

    [MessageContract(WrapperName = "GetServerListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Server[] GetServerListResult;
    }

    [MessageContract(WrapperName = "GetServerPropertiesByServerIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerPropertiesByServerIdsResponse {
        [XmlArrayItem("KeyValueOfanyTypeanyType", Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] GetServerPropertiesByServerIdsResult;
    }

    [MessageContract(WrapperName = "GetServerScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerScheduleResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerSchedule[] GetServerScheduleResult;
    }

    [MessageContract(WrapperName = "GetServerSchedulesByServerIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerSchedulesByServerIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerSchedule[] GetServerSchedulesByServerIdsResult;
    }

    [MessageContract(WrapperName = "GetServerUpdateTypesByProductIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerUpdateTypesByProductIdResponse {
    }

    [MessageContract(WrapperName = "GetServerViewListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerViewListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerView[] GetServerViewListResult;
    }

    [MessageContract(WrapperName = "GetServerWithScheduleGroupPropertiesListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServerWithScheduleGroupPropertiesListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ServerWithScheduleGroupProperties[] GetServerWithScheduleGroupPropertiesListResult;
    }

    [MessageContract(WrapperName = "GetServersByIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetServersByIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Server[] GetServersByIdsResult;
    }

    [MessageContract(WrapperName = "GetSharedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSharedReportsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Reports")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SharedReportRaw[] GetSharedReportsResult;
    }

    [MessageContract(WrapperName = "GetSlaZParamsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSlaZParamsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SlaSettings GetSlaZParamsResult;
    }

    [MessageContract(WrapperName = "GetSocksRuleByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksRuleByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SocksRule GetSocksRuleByIdResult;
    }

    [MessageContract(WrapperName = "GetSocksRuleGroupByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksRuleGroupByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SocksRuleGroup GetSocksRuleGroupByIdResult;
    }

    [MessageContract(WrapperName = "GetSocksRuleGroupListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksRuleGroupListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SocksRuleGroup[] GetSocksRuleGroupListResult;
    }

    [MessageContract(WrapperName = "GetSocksServerByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksServerByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SocksServer GetSocksServerByIdResult;
    }

    [MessageContract(WrapperName = "GetSocksServerListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSocksServerListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SocksServer[] GetSocksServerListResult;
    }

    [MessageContract(WrapperName = "GetSupportTicketByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetSupportTicketByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SupportTicket GetSupportTicketByIdResult;
    }

    [MessageContract(WrapperName = "GetTagByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTagByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Tag GetTagByIdResult;
    }

    [MessageContract(WrapperName = "GetTagByKeyResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTagByKeyResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Tag GetTagByKeyResult;
    }

    [MessageContract(WrapperName = "GetTargetRenamingRulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTargetRenamingRulesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public TargetRenamingRule[] GetTargetRenamingRulesResult;
    }

    [MessageContract(WrapperName = "GetTargetsByClientIdsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTargetsByClientIdsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public TargetWithIgnoreDate[] GetTargetsByClientIdsResult;
    }

    [MessageContract(WrapperName = "GetTemplateFileNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTemplateFileNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetTemplateFileNameResult;
    }

    [MessageContract(WrapperName = "GetTemplateUserStringsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTemplateUserStringsResponse {
    }

    [MessageContract(WrapperName = "GetTenantsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTenantsResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] GetTenantsResult;
    }

    [MessageContract(WrapperName = "GetTextKeysAndDefaultsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTextKeysAndDefaultsResponse {
    }

    [MessageContract(WrapperName = "GetTicketTemplateFilesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTicketTemplateFilesResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] GetTicketTemplateFilesResult;
    }

    [MessageContract(WrapperName = "GetTicketingInstanceByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTicketingInstanceByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public TicketingInstanceApiConnection GetTicketingInstanceByIdResult;
    }

    [MessageContract(WrapperName = "GetTimeZoneInfoByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTimeZoneInfoByIdResponse {
    }

    [MessageContract(WrapperName = "GetTimeZoneListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTimeZoneListResponse {
    }

    [MessageContract(WrapperName = "GetTimeZoneListWithParamResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTimeZoneListWithParamResponse {
    }

    [MessageContract(WrapperName = "GetTypeIntegrationTicketingSystemByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetTypeIntegrationTicketingSystemByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemByIdResult;
    }

    [MessageContract(WrapperName = "GetUpdateTypesSupportedByServerResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUpdateTypesSupportedByServerResponse {
    }

    [MessageContract(WrapperName = "GetUserBySidNoCacheResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserBySidNoCacheResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public UserInfo GetUserBySidNoCacheResult;
    }

    [MessageContract(WrapperName = "GetUserEmailFromActiveDirectoryResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserEmailFromActiveDirectoryResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetUserEmailFromActiveDirectoryResult;
    }

    [MessageContract(WrapperName = "GetUserErrorCategoriesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserErrorCategoriesResponse {
    }

    [MessageContract(WrapperName = "GetUserErrorMappingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserErrorMappingsResponse {
    }

    [MessageContract(WrapperName = "GetUserListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUserListResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public UserEntity[] GetUserListResult;
    }

    [MessageContract(WrapperName = "GetUsersByGroupNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUsersByGroupNameResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public UserInfo[] GetUsersByGroupNameResult;
    }

    [MessageContract(WrapperName = "GetUsersBySIDSResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetUsersBySIDSResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public UserInfo[] GetUsersBySIDSResult;
    }

    [MessageContract(WrapperName = "GetVersionsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetVersionsResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] GetVersionsResult;
    }

    [MessageContract(WrapperName = "GetXMLPropertiesDefinitionByProductIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetXMLPropertiesDefinitionByProductIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetXMLPropertiesDefinitionByProductIdResult;
    }

    [MessageContract(WrapperName = "GetXMLServerPropertiesByServerIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetXMLServerPropertiesByServerIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string GetXMLServerPropertiesByServerIdResult;
    }

    [MessageContract(WrapperName = "GetZQueryCriteriaSetByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZQueryCriteriaSetByIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZQueryCriteria[] GetZQueryCriteriaSetByIdResult;
    }

    [MessageContract(WrapperName = "GetZReportSetsAssignedToRoleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZReportSetsAssignedToRoleResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZReportSetEntity[] GetZReportSetsAssignedToRoleResult;
    }

    [MessageContract(WrapperName = "GetZReportSetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZReportSetsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZReportSetEntity[] GetZReportSetsResult;
    }

    [MessageContract(WrapperName = "GetZRolesAssignedToUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZRolesAssignedToUserResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZRoleEntity[] GetZRolesAssignedToUserResult;
    }

    [MessageContract(WrapperName = "GetZRolesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZRolesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities.Group")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZRoleEntity[] GetZRolesResult;
    }

    [MessageContract(WrapperName = "GetZoneByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Zone GetZoneByIdResult;
    }

    [MessageContract(WrapperName = "GetZoneByNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneByNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public Zone GetZoneByNameResult;
    }

    [MessageContract(WrapperName = "GetZoneTypeByIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneTypeByIdResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ZoneType GetZoneTypeByIdResult;
    }

    [MessageContract(WrapperName = "GetZoneTypeByNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneTypeByNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ZoneType GetZoneTypeByNameResult;
    }

    [MessageContract(WrapperName = "GetZoneTypesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZoneTypesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ZoneType[] GetZoneTypesResult;
    }

    [MessageContract(WrapperName = "GetZonesAssignedToClientsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesAssignedToClientsResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/Entities")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ClientZone[] GetZonesAssignedToClientsResult;
    }

    [MessageContract(WrapperName = "GetZonesByParentResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesByParentResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Zone[] GetZonesByParentResult;
    }

    [MessageContract(WrapperName = "GetZonesByRuleIdResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesByRuleIdResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Zone[] GetZonesByRuleIdResult;
    }

    [MessageContract(WrapperName = "GetZonesByZoneTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class GetZonesByZoneTypeResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Zone[] GetZonesByZoneTypeResult;
    }

    [MessageContract(WrapperName = "IgnoreClientMappingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class IgnoreClientMappingsResponse {
    }

    [MessageContract(WrapperName = "IsPriceListAssignedResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class IsPriceListAssignedResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public bool IsPriceListAssignedResult;
    }

    [MessageContract(WrapperName = "LaunchAlertCalculationResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class LaunchAlertCalculationResponse {
    }

    [MessageContract(WrapperName = "LaunchRenraVoForExeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class LaunchRenraVoForExeResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int LaunchRenraVoForExeResult;
    }

    [MessageContract(WrapperName = "LaunchRulesForExeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class LaunchRulesForExeResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int LaunchRulesForExeResult;
    }

    [MessageContract(WrapperName = "LoadTemplateFileTextResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class LoadTemplateFileTextResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string LoadTemplateFileTextResult;
    }

    [MessageContract(WrapperName = "LoginNonDomainUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class LoginNonDomainUserResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int LoginNonDomainUserResult;
    }

    [MessageContract(WrapperName = "MLSaveUserFeedbackResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MLSaveUserFeedbackResponse {
    }

    [MessageContract(WrapperName = "MLSaveUserFeedbacksResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MLSaveUserFeedbacksResponse {
    }

    [MessageContract(WrapperName = "MailDashboardInfoDetailedResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailDashboardInfoDetailedResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Guid MailDashboardInfoDetailedResult;
    }

    [MessageContract(WrapperName = "MailDashboardInfoResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailDashboardInfoResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Guid MailDashboardInfoResult;
    }

    [MessageContract(WrapperName = "MailDashboardResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailDashboardResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Guid MailDashboardResult;
    }

    [MessageContract(WrapperName = "MailReportDetailedResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailReportDetailedResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Guid MailReportDetailedResult;
    }

    [MessageContract(WrapperName = "MailReportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailReportResponse {
    }

    [MessageContract(WrapperName = "MailTestEmailMessageResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MailTestEmailMessageResponse {
    }

    [MessageContract(WrapperName = "MoveDownRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveDownRuleGroupResponse {
    }

    [MessageContract(WrapperName = "MoveDownRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveDownRuleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public bool MoveDownRuleResult;
    }

    [MessageContract(WrapperName = "MoveToRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveToRuleResponse {
    }

    [MessageContract(WrapperName = "MoveUpRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveUpRuleGroupResponse {
    }

    [MessageContract(WrapperName = "MoveUpRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class MoveUpRuleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public bool MoveUpRuleResult;
    }

    [MessageContract(WrapperName = "PauseResumeAllSchedulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class PauseResumeAllSchedulesResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public PauseResumeScheduleResult PauseResumeAllSchedulesResult;
    }

    [MessageContract(WrapperName = "PopulateDynamicColumnsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class PopulateDynamicColumnsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string PopulateDynamicColumnsResult;
    }

    [MessageContract(WrapperName = "ProcessCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ProcessCriteriaResponse {
    }

    [MessageContract(WrapperName = "QueryValueResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class QueryValueResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public string[] QueryValueResult;
    }

    [MessageContract(WrapperName = "ReAssignSaveReportsOwnerResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ReAssignSaveReportsOwnerResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int ReAssignSaveReportsOwnerResult;
    }

    [MessageContract(WrapperName = "RemoveDashboardCustomizationResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RemoveDashboardCustomizationResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ResponseDefault RemoveDashboardCustomizationResult;
    }

    [MessageContract(WrapperName = "RemoveDashboardToScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RemoveDashboardToScheduleResponse {
    }

    [MessageContract(WrapperName = "RemoveUsersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RemoveUsersResponse {
    }

    [MessageContract(WrapperName = "RenameSavedReportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RenameSavedReportResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult RenameSavedReportResult;
    }

    [MessageContract(WrapperName = "RestoreClientMappingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RestoreClientMappingsResponse {
    }

    [MessageContract(WrapperName = "RunMultipleServerUpdatesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunMultipleServerUpdatesResponse {
    }

    [MessageContract(WrapperName = "RunScheduledActionNowResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunScheduledActionNowResponse {
    }

    [MessageContract(WrapperName = "RunServerUpdateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunServerUpdateResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult RunServerUpdateResult;
    }

    [MessageContract(WrapperName = "RunUpdateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class RunUpdateResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int RunUpdateResult;
    }

    [MessageContract(WrapperName = "SaveCustomReportTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveCustomReportTypeResponse {
    }

    [MessageContract(WrapperName = "SaveEmailBlocResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveEmailBlocResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SaveEmailBlocResult;
    }

    [MessageContract(WrapperName = "SaveIgnoreDateForTargetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveIgnoreDateForTargetsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SaveIgnoreDateForTargetsResult;
    }

    [MessageContract(WrapperName = "SaveItemsAssignedToClientsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveItemsAssignedToClientsResponse {
    }

    [MessageContract(WrapperName = "SavePriceListResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SavePriceListResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SavePriceListResult;
    }

    [MessageContract(WrapperName = "SaveReportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveReportResponse {
    }

    [MessageContract(WrapperName = "SaveSQLServerSettingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveSQLServerSettingsResponse {
    }

    [MessageContract(WrapperName = "SaveSupportTicketResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveSupportTicketResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int SaveSupportTicketResult;
    }

    [MessageContract(WrapperName = "ScheduleDashboardResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class ScheduleDashboardResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ResponseDefault ScheduleDashboardResult;
    }

    [MessageContract(WrapperName = "SearchZonesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SearchZonesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/AppServer.DataContracts")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public Zone[] SearchZonesResult;
    }

    [MessageContract(WrapperName = "SetAppServerLogLevelResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetAppServerLogLevelResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string SetAppServerLogLevelResult;
    }

    [MessageContract(WrapperName = "SetAppServerLogPathResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetAppServerLogPathResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string SetAppServerLogPathResult;
    }

    [MessageContract(WrapperName = "SetBackupServerZoneAssignmentsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetBackupServerZoneAssignmentsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SetBackupServerZoneAssignmentsResult;
    }

    [MessageContract(WrapperName = "SetClientIgnoresResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetClientIgnoresResponse {
    }

    [MessageContract(WrapperName = "SetCmdbToSelrifenClientMappingResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetCmdbToSelrifenClientMappingResponse {
    }

    [MessageContract(WrapperName = "SetCustomViewForReportingResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetCustomViewForReportingResponse {
    }

    [MessageContract(WrapperName = "SetDashboardCustomizationResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDashboardCustomizationResponse1 {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public SetDashboardCustomizationResponse SetDashboardCustomizationResult;
    }

    [MessageContract(WrapperName = "SetDashboardEmailingScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDashboardEmailingScheduleResponse {
    }

    [MessageContract(WrapperName = "SetDataCollectorZParamsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDataCollectorZParamsResponse {
    }

    [MessageContract(WrapperName = "SetDisallowedReportsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetDisallowedReportsResponse {
    }

    [MessageContract(WrapperName = "SetEffectiveDDDateResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetEffectiveDDDateResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SetEffectiveDDDateResult;
    }

    [MessageContract(WrapperName = "SetEmailingScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetEmailingScheduleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SetEmailingScheduleResult;
    }

    [MessageContract(WrapperName = "SetEncryptionKeyResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetEncryptionKeyResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string SetEncryptionKeyResult;
    }

    [MessageContract(WrapperName = "SetImageResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetImageResponse {
    }

    [MessageContract(WrapperName = "SetPruningSettingsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetPruningSettingsResponse {
    }

    [MessageContract(WrapperName = "SetSelrifenToCmdbClientMappingResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetSelrifenToCmdbClientMappingResponse {
    }

    [MessageContract(WrapperName = "SetSlaZParamsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetSlaZParamsResponse {
    }

    [MessageContract(WrapperName = "SetTargetRenamingRulesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetTargetRenamingRulesResponse {
    }

    [MessageContract(WrapperName = "SetTemplateFileNameResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetTemplateFileNameResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AlertConfig SetTemplateFileNameResult;
    }

    [MessageContract(WrapperName = "SetTemplateUserStringsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SetTemplateUserStringsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AlertConfig SetTemplateUserStringsResult;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetDriverFoldersResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetDriverFoldersResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/BLL.ReportExp.API.DTO")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ItemDTO[] SharepointApiBLLGetDriverFoldersResult;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetDriversResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetDriversResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/BLL.ReportExp.API.DTO")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public DriverDTO[] SharepointApiBLLGetDriversResult;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetFolderLinkResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetFolderLinkResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public FolderLinkResponse SharepointApiBLLGetFolderLinkResult;
    }

    [MessageContract(WrapperName = "SharepointApiBLLGetSitesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLGetSitesResponse {
        [XmlArrayItem(Namespace = "http://schemas.datacontract.org/2004/07/BLL.ReportExp.API.DTO")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public SiteDTO[] SharepointApiBLLGetSitesResult;
    }

    [MessageContract(WrapperName = "SharepointApiBLLValidateLoginResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SharepointApiBLLValidateLoginResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public ResponseDefault SharepointApiBLLValidateLoginResult;
    }

    [MessageContract(WrapperName = "TestExportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestExportResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string TestExportResult;
    }

    [MessageContract(WrapperName = "TestServerConnectionResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class TestServerConnectionResponse {
        [XmlArrayItem(Namespace = "http://schemas.microsoft.com/2003/10/Serialization/Arrays")]
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int[] TestServerConnectionResult;
    }

    [MessageContract(WrapperName = "TransformBarDataSetResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class TransformBarDataSetResponse {
    }

    [MessageContract(WrapperName = "UNCExportDashboardResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UNCExportDashboardResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string UNCExportDashboardResult;
    }

    [MessageContract(WrapperName = "UNCExportSingleReportResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UNCExportSingleReportResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public string UNCExportSingleReportResult;
    }

    [MessageContract(WrapperName = "UmpSetCustomFieldAssignmentsByAlertConfigResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UmpSetCustomFieldAssignmentsByAlertConfigResponse {
    }

    [MessageContract(WrapperName = "UnassignReportSetsFromRolesResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignReportSetsFromRolesResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UnassignReportSetsFromRolesResult;
    }

    [MessageContract(WrapperName = "UnassignSavedReportsFromReportSetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignSavedReportsFromReportSetsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UnassignSavedReportsFromReportSetsResult;
    }

    [MessageContract(WrapperName = "UnassignUsersFromRoleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignUsersFromRoleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UnassignUsersFromRoleResult;
    }

    [MessageContract(WrapperName = "UnassignV54SavedReportsFromReportSetsResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UnassignV54SavedReportsFromReportSetsResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UnassignV54SavedReportsFromReportSetsResult;
    }

    [MessageContract(WrapperName = "UpdateAlertConfigResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateAlertConfigResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        [XmlElement(IsNullable = true)]
        public AlertConfig UpdateAlertConfigResult;
    }

    [MessageContract(WrapperName = "UpdateConfigParamForHostResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateConfigParamForHostResponse {
    }

    [MessageContract(WrapperName = "UpdateConfigParamResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateConfigParamResponse {
    }

    [MessageContract(WrapperName = "UpdateDefaultUNCPathForScheduleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateDefaultUNCPathForScheduleResponse {
    }

    [MessageContract(WrapperName = "UpdateNonDomainUserResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateNonDomainUserResponse {
    }

    [MessageContract(WrapperName = "UpdateRuleCriteriaResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateRuleCriteriaResponse {
    }

    [MessageContract(WrapperName = "UpdateRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateRuleGroupResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateRuleGroupResult;
    }

    [MessageContract(WrapperName = "UpdateRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateRuleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateRuleResult;
    }

    [MessageContract(WrapperName = "UpdateSLAProfileResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSLAProfileResponse {
    }

    [MessageContract(WrapperName = "UpdateServerGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateServerGroupResponse {
    }

    [MessageContract(WrapperName = "UpdateSocksRuleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSocksRuleGroupResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateSocksRuleGroupResult;
    }

    [MessageContract(WrapperName = "UpdateSocksRuleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSocksRuleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateSocksRuleResult;
    }

    [MessageContract(WrapperName = "UpdateSocksServerResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateSocksServerResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateSocksServerResult;
    }

    [MessageContract(WrapperName = "UpdateTagZoningResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateTagZoningResponse {
    }

    [MessageContract(WrapperName = "UpdateTicketingInstanceResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateTicketingInstanceResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public int UpdateTicketingInstanceResult;
    }

    [MessageContract(WrapperName = "UpdateUserErrorCategoryResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateUserErrorCategoryResponse {
    }

    [MessageContract(WrapperName = "UpdateUserErrorMappingResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateUserErrorMappingResponse {
    }

    [MessageContract(WrapperName = "UpdateUserZoneAssignmentResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateUserZoneAssignmentResponse {
    }

    [MessageContract(WrapperName = "UpdateZReportSetResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZReportSetResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateZReportSetResult;
    }

    [MessageContract(WrapperName = "UpdateZRoleResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZRoleResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateZRoleResult;
    }

    [MessageContract(WrapperName = "UpdateZUserZoneAssignmentResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZUserZoneAssignmentResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult UpdateZUserZoneAssignmentResult;
    }

    [MessageContract(WrapperName = "UpdateZoneResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZoneResponse {
    }

    [MessageContract(WrapperName = "UpdateZoneTypeResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UpdateZoneTypeResponse {
    }

    [MessageContract(WrapperName = "UserDismissedFeedbackResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UserDismissedFeedbackResponse {
    }

    [MessageContract(WrapperName = "UserProvidedFeedbackResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class UserProvidedFeedbackResponse {
    }
}
