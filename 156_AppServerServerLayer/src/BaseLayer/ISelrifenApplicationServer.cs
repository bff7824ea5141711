// The application server's main WCF contract ("Server1" on the wire), written from SelrifenServerService and from the
// clients' generated proxies: operation names (with the wire names the proxies use where the method is named otherwise),
// actions urn:Server1/<operation> and the faults the server sends.
using AppServer.CaseInsensitiveXmlSerializer;
using AppServer.DataContracts.SystemUtilities;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using AppServer.InterfaceExtensions;
using AppServer.Security;
using AppServer.SecurityLayer;
using AppServer.ServerLayer.Audit;
using AppServer.ServerLayer.DataMapper;
using AppServer.ServerLayer.General;
using AppServer.ServerLayer.Interfaces;
using AppServer.ServerLayer.Properties;
using AppServer.ServerLayer.Security;
using AppServer.ServerLayer.WebServiceProxies;
using BLL.Config.Settings.ExportProvider;
using BLL.Config.Settings.ExportUNCPath;
using BLL.Dashboard.Config;
using BLL.Dashboard.ScheduleDashboard.ManageSetup;
using BLL.Dashboard.ScheduleDashboard;
using BLL.Dashboard;
using BLL.Enums;
using BLL.Group;
using BLL.MachineLearning;
using BLL.Mailing;
using BLL.Obladex.Role;
using BLL.Obladex.User;
using BLL.ProductMetrics;
using BLL.ReportExp.API.DTO;
using BLL.ReportExp;
using BLL.Reports;
using BLL.Security;
using BLL.UIAPI;
using BLL;
using Common.AsyncCallbackProcessor;
using Common.Audit;
using Common.Crypto;
using Common.DataCollectionCommands;
using Common.Enums;
using Common.Messaging;
using Common.Reports;
using Common.Security.Authentication;
using Common.Security;
using Common;
using DAL;
using Entities.AwsMetering;
using Entities.Configuration;
using Entities.Dashboards;
using Entities.Enums;
using Entities.Group;
using Entities.MachineLearning;
using Entities.Metadata.AVGrid;
using Entities.Paging;
using Entities.Reports;
using Entities.Repository;
using Entities.SSO;
using Entities.Security.ReportUtils;
using Entities.Security;
using Entities.Settings;
using Entities.Tag;
using Entities.UI;
using Entities;
using MachineLearning;
using Selrifen.MachineLearning.Services;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Security;
using System.ServiceModel.Web;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;
using System;
using Rule = Entities.Rule;
using Activity = Entities.Activity;
using TicketingSystem = Entities.TicketingSystem;
using TimeZone = Entities.TimeZone;

namespace AppServer.BaseLayer
{
    [ServiceContract(Name = "Server1", Namespace = "")]
    public interface ISelrifenApplicationServer
    {
        [OperationContract(Action = "urn:Server1/DeleteAlertConfigById", ReplyAction = "urn:Server1/DeleteAlertConfigByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteAlertConfigByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteAlertConfigByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteAlertConfigByIdUnsupportedVersionFaultFault")]
        int DeleteAlertConfigById(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetFiredAlerts", ReplyAction = "urn:Server1/GetFiredAlertsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetFiredAlertsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetFiredAlertsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetFiredAlertsUnsupportedVersionFaultFault")]
        List<Alert> GetFiredAlerts();

        [OperationContract(Action = "urn:Server1/GetFiredAlertsByConfigId", ReplyAction = "urn:Server1/GetFiredAlertsByConfigIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetFiredAlertsByConfigIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetFiredAlertsByConfigIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetFiredAlertsByConfigIdUnsupportedVersionFaultFault")]
        List<Alert> GetFiredAlertsByConfigId(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/AddAlert", ReplyAction = "urn:Server1/AddAlertResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAlertUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAlertSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAlertUnsupportedVersionFaultFault")]
        Alert AddAlert(Alert alert);

        [OperationContract(Action = "urn:Server1/SetCustomViewForReporting", ReplyAction = "urn:Server1/SetCustomViewForReportingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetCustomViewForReportingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetCustomViewForReportingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetCustomViewForReportingUnsupportedVersionFaultFault")]
        void SetCustomViewForReporting(string customView);

        [OperationContract(Action = "urn:Server1/GetRequestsByServerIdAndCommandType", ReplyAction = "urn:Server1/GetRequestsByServerIdAndCommandTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRequestsByServerIdAndCommandTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRequestsByServerIdAndCommandTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRequestsByServerIdAndCommandTypeUnsupportedVersionFaultFault")]
        List<Request> GetRequestsByServerIdAndCommandType(int serverId, string commandType);

        [OperationContract(Action = "urn:Server1/GetRequestById", ReplyAction = "urn:Server1/GetRequestByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRequestByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRequestByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRequestByIdUnsupportedVersionFaultFault")]
        Request GetRequestById(int requestId);

        [OperationContract(Action = "urn:Server1/GetFieldsWithDisplayNames", ReplyAction = "urn:Server1/GetFieldsWithDisplayNamesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetFieldsWithDisplayNamesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetFieldsWithDisplayNamesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetFieldsWithDisplayNamesUnsupportedVersionFaultFault")]
        Dictionary<string, string> GetFieldsWithDisplayNames(string typename);

        [OperationContract(Action = "urn:Server1/GetUserErrorCategories", ReplyAction = "urn:Server1/GetUserErrorCategoriesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserErrorCategoriesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserErrorCategoriesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserErrorCategoriesUnsupportedVersionFaultFault")]
        Dictionary<int, string> GetUserErrorCategories();

        [OperationContract(Action = "urn:Server1/GetUserErrorMappings", ReplyAction = "urn:Server1/GetUserErrorMappingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserErrorMappingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserErrorMappingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserErrorMappingsUnsupportedVersionFaultFault")]
        Dictionary<int, List<KeyValuePair<int, string>>> GetUserErrorMappings();

        [OperationContract(Action = "urn:Server1/DeleteUserErrorMapping", ReplyAction = "urn:Server1/DeleteUserErrorMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteUserErrorMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteUserErrorMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteUserErrorMappingUnsupportedVersionFaultFault")]
        void DeleteUserErrorMapping(int categoryId, int productId, string errorCode);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorMapping", ReplyAction = "urn:Server1/UpdateUserErrorMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateUserErrorMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateUserErrorMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateUserErrorMappingUnsupportedVersionFaultFault")]
        void UpdateUserErrorMapping(int categoryId, int newProductId, int? oldProductId, string newErrorCode, string oldErrorCode);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorCategory", ReplyAction = "urn:Server1/UpdateUserErrorCategoryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateUserErrorCategoryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateUserErrorCategorySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateUserErrorCategoryUnsupportedVersionFaultFault")]
        void UpdateUserErrorCategory(int categoryId, string categoryName);

        [OperationContract(Action = "urn:Server1/GetAllActiveImages", ReplyAction = "urn:Server1/GetAllActiveImagesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllActiveImagesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllActiveImagesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllActiveImagesUnsupportedVersionFaultFault")]
        Dictionary<string,string> GetAllActiveImages();

        [OperationContract(Action = "urn:Server1/GetImage", ReplyAction = "urn:Server1/GetImageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetImageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetImageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetImageUnsupportedVersionFaultFault")]
        string GetImage(string name, bool factoryDefault);

        [OperationContract(Action = "urn:Server1/SetImage", ReplyAction = "urn:Server1/SetImageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetImageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetImageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetImageUnsupportedVersionFaultFault")]
        void SetImage(string name, string base64File);

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddress", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupNoAddressResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddressUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddressSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddressUnsupportedVersionFaultFault")]
        ERunMetricsResult EmailLicenseAndUsageRollupNoAddress(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription);

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollup", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EmailLicenseAndUsageRollupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EmailLicenseAndUsageRollupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EmailLicenseAndUsageRollupUnsupportedVersionFaultFault")]
        void EmailLicenseAndUsageRollup(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody);

        [OperationContract(Action = "urn:Server1/ExportLicenseAndUsageRollup", ReplyAction = "urn:Server1/ExportLicenseAndUsageRollupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportLicenseAndUsageRollupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportLicenseAndUsageRollupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportLicenseAndUsageRollupUnsupportedVersionFaultFault")]
        Stream ExportLicenseAndUsageRollup(string filetypes);

        [OperationContract(Action = "urn:Server1/GetReportListByReportTypeId", ReplyAction = "urn:Server1/GetReportListByReportTypeIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportListByReportTypeIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportListByReportTypeIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportListByReportTypeIdUnsupportedVersionFaultFault")]
        List<Report> GetReportListByReportTypeId(int reportTypeId);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDTO", ReplyAction = "urn:Server1/GetDashboardCustomizationDTOResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationDTOUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationDTOSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationDTOUnsupportedVersionFaultFault")]
        DashboardDTO GetDashboardCustomizationDTO(string sid, string role, int id);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDefault", ReplyAction = "urn:Server1/GetDashboardCustomizationDefaultResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationDefaultUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationDefaultSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationDefaultUnsupportedVersionFaultFault")]
        List<DashboardCustomizationDefault> GetDashboardCustomizationDefault();

        [OperationContract(Action = "urn:Server1/RemoveDashboardCustomization", ReplyAction = "urn:Server1/RemoveDashboardCustomizationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveDashboardCustomizationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveDashboardCustomizationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveDashboardCustomizationUnsupportedVersionFaultFault")]
        ResponseDefault RemoveDashboardCustomization(int id);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationList", ReplyAction = "urn:Server1/GetDashboardCustomizationListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationListUnsupportedVersionFaultFault")]
        List<DashboardCustomization> GetDashboardCustomizationList(string sid, string rolename);

        [OperationContract(Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinition", ReplyAction = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionUnsupportedVersionFaultFault")]
        DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinition(string sid,string rolename);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomization", ReplyAction = "urn:Server1/SetDashboardCustomizationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDashboardCustomizationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDashboardCustomizationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDashboardCustomizationUnsupportedVersionFaultFault")]
        SetDashboardCustomizationResponse SetDashboardCustomization(DashboardDTO dashboardDTO);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelated", ReplyAction = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedUnsupportedVersionFaultFault")]
        List<ReportTypeDTO> GetDashboardCustomizationsReportTypesWithSavedReportsRelated(string sid,string rolename,int idDashboard);

        [OperationContract(Action = "urn:Server1/IsReportTabularType", ReplyAction = "urn:Server1/IsReportTabularTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsReportTabularTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsReportTabularTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsReportTabularTypeUnsupportedVersionFaultFault")]
        bool IsReportTabularType(Guid reportGuid);

        [OperationContract(Action = "urn:Server1/GetReportListByDashboardName", ReplyAction = "urn:Server1/GetReportListByDashboardNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportListByDashboardNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportListByDashboardNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportListByDashboardNameUnsupportedVersionFaultFault")]
        List<Report> GetReportListByDashboardName(string name);

        [OperationContract(Action = "urn:Server1/GetReportDerivedTypes", ReplyAction = "urn:Server1/GetReportDerivedTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportDerivedTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportDerivedTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportDerivedTypesUnsupportedVersionFaultFault")]
        List<Report> GetReportDerivedTypes();

        [OperationContract(Action = "urn:Server1/GetReportByGUID", ReplyAction = "urn:Server1/GetReportByGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportByGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportByGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportByGUIDUnsupportedVersionFaultFault")]
        Report GetReportByGUID(Guid reportGUID);

        [OperationContract(Action = "urn:Server1/GetReportById", ReplyAction = "urn:Server1/GetReportByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportByIdUnsupportedVersionFaultFault")]
        Report GetReportById(int reportId);

        [OperationContract(Action = "urn:Server1/GetAllReportBaseTypes", ReplyAction = "urn:Server1/GetAllReportBaseTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllReportBaseTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllReportBaseTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllReportBaseTypesUnsupportedVersionFaultFault")]
        List<ReportBaseType> GetAllReportBaseTypes();

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeById", ReplyAction = "urn:Server1/GetReportBaseTypeByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportBaseTypeByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportBaseTypeByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportBaseTypeByIdUnsupportedVersionFaultFault")]
        ReportBaseType GetReportBaseTypeById(int reportTypeId);

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeByGUID", ReplyAction = "urn:Server1/GetReportBaseTypeByGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportBaseTypeByGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportBaseTypeByGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportBaseTypeByGUIDUnsupportedVersionFaultFault")]
        ReportBaseType GetReportBaseTypeByGUID(Guid reportGUID);

        [OperationContract(Action = "urn:Server1/GetErrorSets", ReplyAction = "urn:Server1/GetErrorSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetErrorSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetErrorSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetErrorSetsUnsupportedVersionFaultFault")]
        Dictionary<int, string> GetErrorSets();

        [OperationContract(Action = "urn:Server1/GetReportData", ReplyAction = "urn:Server1/GetReportDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportDataUnsupportedVersionFaultFault")]
        ReportData GetReportData(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaDates", ReplyAction = "urn:Server1/GetReportCriteriaDatesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportCriteriaDatesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportCriteriaDatesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportCriteriaDatesUnsupportedVersionFaultFault")]
        Dictionary<string, QueryCriteriaItem> GetReportCriteriaDates(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/TransformBarDataSet", ReplyAction = "urn:Server1/TransformBarDataSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TransformBarDataSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TransformBarDataSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TransformBarDataSetUnsupportedVersionFaultFault")]
        DataSet TransformBarDataSet(DataSet unprocessedData, Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportGroups", ReplyAction = "urn:Server1/GetReportGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportGroupsUnsupportedVersionFaultFault")]
        ReportGroups GetReportGroups(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportAnnotations", ReplyAction = "urn:Server1/GetReportAnnotationsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportAnnotationsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportAnnotationsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportAnnotationsUnsupportedVersionFaultFault")]
        List<int> GetReportAnnotations(Guid cacheGuid);

        [OperationContract(Action = "urn:Server1/GetReportSlaImpacts", ReplyAction = "urn:Server1/GetReportSlaImpactsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportSlaImpactsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportSlaImpactsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportSlaImpactsUnsupportedVersionFaultFault")]
        List<string> GetReportSlaImpacts(Guid cacheGuid);

        [OperationContract(Action = "urn:Server1/ProcessCriteria", ReplyAction = "urn:Server1/ProcessCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ProcessCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ProcessCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ProcessCriteriaUnsupportedVersionFaultFault")]
        Dictionary<string, QueryCriteriaItem> ProcessCriteria(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationReportData", ReplyAction = "urn:Server1/GetDashboardCustomizationReportDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationReportDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationReportDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationReportDataUnsupportedVersionFaultFault")]
        string GetDashboardCustomizationReportData(SavedReport savedReport);

        [OperationContract(Action = "urn:Server1/IsGoogleChromeInstalledOnTheServer", ReplyAction = "urn:Server1/IsGoogleChromeInstalledOnTheServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsGoogleChromeInstalledOnTheServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsGoogleChromeInstalledOnTheServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsGoogleChromeInstalledOnTheServerUnsupportedVersionFaultFault")]
        bool IsGoogleChromeInstalledOnTheServer();

        [OperationContract(Action = "urn:Server1/ScheduleDashboard", ReplyAction = "urn:Server1/ScheduleDashboardResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ScheduleDashboardUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ScheduleDashboardSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ScheduleDashboardUnsupportedVersionFaultFault")]
        ResponseDefault ScheduleDashboard(DashboardScheduleRequestDTO request);

        [OperationContract(Action = "urn:Server1/GetScheduleInformation", ReplyAction = "urn:Server1/GetScheduleInformationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleInformationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleInformationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleInformationUnsupportedVersionFaultFault")]
        DashboardScheduleRequestDTO GetScheduleInformation( int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/RemoveDashboardToSchedule", ReplyAction = "urn:Server1/RemoveDashboardToScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveDashboardToScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveDashboardToScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveDashboardToScheduleUnsupportedVersionFaultFault")]
        void RemoveDashboardToSchedule(int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/GetHighChartsData", ReplyAction = "urn:Server1/GetHighChartsDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetHighChartsDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetHighChartsDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetHighChartsDataUnsupportedVersionFaultFault")]
        string GetHighChartsData(SavedReport savedReport);

        [OperationContract(Action = "urn:Server1/AddSavedReportToFavorites", ReplyAction = "urn:Server1/AddSavedReportToFavoritesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSavedReportToFavoritesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSavedReportToFavoritesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSavedReportToFavoritesUnsupportedVersionFaultFault")]
        void AddSavedReportToFavorites(int savedReportId);

        [OperationContract(Action = "urn:Server1/RemoveSavedReportFromFavorites", ReplyAction = "urn:Server1/RemoveSavedReportFromFavoritesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveSavedReportFromFavoritesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveSavedReportFromFavoritesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveSavedReportFromFavoritesUnsupportedVersionFaultFault")]
        void RemoveSavedReportFromFavorites(int savedReportId);

        [OperationContract(Action = "urn:Server1/IsSavedReportFavorite", ReplyAction = "urn:Server1/IsSavedReportFavoriteResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsSavedReportFavoriteUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsSavedReportFavoriteSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsSavedReportFavoriteUnsupportedVersionFaultFault")]
        bool IsSavedReportFavorite(int savedReportId);

        [OperationContract(Action = "urn:Server1/GetAllFavoritesSavedReports", ReplyAction = "urn:Server1/GetAllFavoritesSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllFavoritesSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllFavoritesSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllFavoritesSavedReportsUnsupportedVersionFaultFault")]
        List<FavoriteSavedReportDto> GetAllFavoritesSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllCustomTabularSavedReports", ReplyAction = "urn:Server1/GetAllCustomTabularSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllCustomTabularSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllCustomTabularSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllCustomTabularSavedReportsUnsupportedVersionFaultFault")]
        List<SavedReportRaw> GetAllCustomTabularSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReports", ReplyAction = "urn:Server1/GetAllV54SavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllV54SavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllV54SavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllV54SavedReportsUnsupportedVersionFaultFault")]
        List<SavedReport> GetAllV54SavedReports();

        [OperationContract(Action = "urn:Server1/UpdateV54SavedReports", ReplyAction = "urn:Server1/UpdateV54SavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateV54SavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateV54SavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateV54SavedReportsUnsupportedVersionFaultFault")]
        void UpdateV54SavedReports(List<SavedReport> savedReports);

        [OperationContract(Action = "urn:Server1/UpdateSavedReports", ReplyAction = "urn:Server1/UpdateSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSavedReportsUnsupportedVersionFaultFault")]
        void UpdateSavedReports(List<SavedReportRaw> savedReportsRaw);

        [OperationContract(Action = "urn:Server1/GetAllSavedReports", ReplyAction = "urn:Server1/GetAllSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSavedReportsUnsupportedVersionFaultFault")]
        List<SavedReportRaw> GetAllSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllPublicSavedReports", ReplyAction = "urn:Server1/GetAllPublicSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllPublicSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllPublicSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllPublicSavedReportsUnsupportedVersionFaultFault")]
        List<SavedReportRaw> GetAllPublicSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsForZUser", ReplyAction = "urn:Server1/GetAllSavedReportsForZUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSavedReportsForZUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSavedReportsForZUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSavedReportsForZUserUnsupportedVersionFaultFault")]
        List<SavedReport> GetAllSavedReportsForZUser(int user_id);

        [OperationContract(Action = "urn:Server1/GetAllReportSetsForZUser", ReplyAction = "urn:Server1/GetAllReportSetsForZUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllReportSetsForZUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllReportSetsForZUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllReportSetsForZUserUnsupportedVersionFaultFault")]
        List<ReportSet> GetAllReportSetsForZUser(int user_id);

        [OperationContract(Action = "urn:Server1/GetReportSetById", ReplyAction = "urn:Server1/GetReportSetByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportSetByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportSetByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportSetByIdUnsupportedVersionFaultFault")]
        ReportSet GetReportSetById(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllSavedReportsByReportSetIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSavedReportsByReportSetIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSavedReportsByReportSetIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSavedReportsByReportSetIdUnsupportedVersionFaultFault")]
        List<SavedReport> GetAllSavedReportsByReportSetId(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllV54SavedReportsByReportSetIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllV54SavedReportsByReportSetIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllV54SavedReportsByReportSetIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllV54SavedReportsByReportSetIdUnsupportedVersionFaultFault")]
        List<SavedReport> GetAllV54SavedReportsByReportSetId(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetCachedReportInstances", ReplyAction = "urn:Server1/GetCachedReportInstancesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCachedReportInstancesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCachedReportInstancesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCachedReportInstancesUnsupportedVersionFaultFault")]
        List<CachedReport> GetCachedReportInstances(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportById", ReplyAction = "urn:Server1/GetSavedReportByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByIdUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportById(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportByCommandObjectId", ReplyAction = "urn:Server1/GetSavedReportByCommandObjectIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByCommandObjectIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByCommandObjectIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByCommandObjectIdUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportByCommandObjectId(int commandobject_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportRawById", ReplyAction = "urn:Server1/GetSavedReportRawByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportRawByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportRawByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportRawByIdUnsupportedVersionFaultFault")]
        SavedReportRaw GetSavedReportRawById(int savedreport_id);

        [OperationContract(Action = "urn:Server1/DeleteSavedReports", ReplyAction = "urn:Server1/DeleteSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSavedReportsUnsupportedVersionFaultFault")]
        EDBResult DeleteSavedReports(params int[] savedreport_ids);

        [OperationContract(Action = "urn:Server1/GetSavedReportByName", ReplyAction = "urn:Server1/GetSavedReportByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByNameUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportByGuid", ReplyAction = "urn:Server1/GetSavedReportByGuidResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByGuidUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByGuidSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByGuidUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportByGuid(Guid savedreport_guid);

        [OperationContract(Action = "urn:Server1/GetDefaultSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetDefaultSavedReportByTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDefaultSavedReportByTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDefaultSavedReportByTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDefaultSavedReportByTypeGUIDUnsupportedVersionFaultFault")]
        SavedReport GetDefaultSavedReportByTypeGUID(Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUID", ReplyAction = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDUnsupportedVersionFaultFault")]
        SavedReport GetDefaultTemplateByDerivedTypeGUID(Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetLastSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetLastSavedReportByTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLastSavedReportByTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLastSavedReportByTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLastSavedReportByTypeGUIDUnsupportedVersionFaultFault")]
        SavedReport GetLastSavedReportByTypeGUID(Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByType", ReplyAction = "urn:Server1/GetSavedReportsByTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportsByTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportsByTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportsByTypeUnsupportedVersionFaultFault")]
        List<SavedReportRaw> GetSavedReportsByType(int reportderivedtype_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByTypeGUID", ReplyAction = "urn:Server1/GetSavedReportsByTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportsByTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportsByTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportsByTypeGUIDUnsupportedVersionFaultFault")]
        List<SavedReportRaw> GetSavedReportsByTypeGUID(Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/SaveReport", ReplyAction = "urn:Server1/SaveReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveReportUnsupportedVersionFaultFault")]
        KeyValuePair<int, EDBResult> SaveReport(SavedReport newReport, bool overwrite);

        [OperationContract(Action = "urn:Server1/RenameSavedReport", ReplyAction = "urn:Server1/RenameSavedReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RenameSavedReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RenameSavedReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RenameSavedReportUnsupportedVersionFaultFault")]
        EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription);

        [OperationContract(Action = "urn:Server1/SetGlobalReportAsDefault", ReplyAction = "urn:Server1/SetGlobalReportAsDefaultResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetGlobalReportAsDefaultUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetGlobalReportAsDefaultSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetGlobalReportAsDefaultUnsupportedVersionFaultFault")]
        void SetGlobalReportAsDefault(int savedReportId);

        [OperationContract(Action = "urn:Server1/SetPrivateReportAsDefault", ReplyAction = "urn:Server1/SetPrivateReportAsDefaultResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetPrivateReportAsDefaultUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetPrivateReportAsDefaultSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetPrivateReportAsDefaultUnsupportedVersionFaultFault")]
        void SetPrivateReportAsDefault(int savedReportId);

        [OperationContract(Action = "urn:Server1/GetDataCollectorZParams", ReplyAction = "urn:Server1/GetDataCollectorZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDataCollectorZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDataCollectorZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDataCollectorZParamsUnsupportedVersionFaultFault")]
        List<DataCollectorSettings> GetDataCollectorZParams();

        [OperationContract(Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutUnsupportedVersionFaultFault")]
        int GetDataCollectorUpdateMinutesBeforeTimeout();

        [OperationContract(Action = "urn:Server1/HaveDisasterRecoveryData", ReplyAction = "urn:Server1/HaveDisasterRecoveryDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/HaveDisasterRecoveryDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/HaveDisasterRecoveryDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/HaveDisasterRecoveryDataUnsupportedVersionFaultFault")]
        bool HaveDisasterRecoveryData();

        [OperationContract(Action = "urn:Server1/GetDataCollectorMaxChunkSize", ReplyAction = "urn:Server1/GetDataCollectorMaxChunkSizeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDataCollectorMaxChunkSizeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDataCollectorMaxChunkSizeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDataCollectorMaxChunkSizeUnsupportedVersionFaultFault")]
        int GetDataCollectorMaxChunkSize();

        [OperationContract(Action = "urn:Server1/GetSlaZParams", ReplyAction = "urn:Server1/GetSlaZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSlaZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSlaZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSlaZParamsUnsupportedVersionFaultFault")]
        SlaSettings GetSlaZParams();

        [OperationContract(Action = "urn:Server1/GetAppServerLogPath", ReplyAction = "urn:Server1/GetAppServerLogPathResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAppServerLogPathUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAppServerLogPathSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAppServerLogPathUnsupportedVersionFaultFault")]
        string GetAppServerLogPath();

        [OperationContract(Action = "urn:Server1/GetAppServerLogLevel", ReplyAction = "urn:Server1/GetAppServerLogLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAppServerLogLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAppServerLogLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAppServerLogLevelUnsupportedVersionFaultFault")]
        string GetAppServerLogLevel();

        [OperationContract(Action = "urn:Server1/SetDataCollectorZParams", ReplyAction = "urn:Server1/SetDataCollectorZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDataCollectorZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDataCollectorZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDataCollectorZParamsUnsupportedVersionFaultFault")]
        void SetDataCollectorZParams(List<DataCollectorSettings> settings);

        [OperationContract(Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutUnsupportedVersionFaultFault")]
        void SetDataCollectorUpdateMinutesBeforeTimeout(int updateMinutesBeforeTimeout);

        [OperationContract(Action = "urn:Server1/SetDataCollectorMaxChunkSizeHours", ReplyAction = "urn:Server1/SetDataCollectorMaxChunkSizeHoursResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDataCollectorMaxChunkSizeHoursUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDataCollectorMaxChunkSizeHoursSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDataCollectorMaxChunkSizeHoursUnsupportedVersionFaultFault")]
        void SetDataCollectorMaxChunkSizeHours(int maxChunkValueInt);

        [OperationContract(Action = "urn:Server1/SetSlaZParams", ReplyAction = "urn:Server1/SetSlaZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetSlaZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetSlaZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetSlaZParamsUnsupportedVersionFaultFault")]
        void SetSlaZParams(SlaSettings settings);

        [OperationContract(Action = "urn:Server1/SetAppServerLogPath", ReplyAction = "urn:Server1/SetAppServerLogPathResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetAppServerLogPathUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetAppServerLogPathSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetAppServerLogPathUnsupportedVersionFaultFault")]
        string SetAppServerLogPath(string newLogPath);

        [OperationContract(Action = "urn:Server1/SetAppServerLogLevel", ReplyAction = "urn:Server1/SetAppServerLogLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetAppServerLogLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetAppServerLogLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetAppServerLogLevelUnsupportedVersionFaultFault")]
        string SetAppServerLogLevel(string newLogLevel);

        [OperationContract(Action = "urn:Server1/GetAdminCustomSqlSettings", ReplyAction = "urn:Server1/GetAdminCustomSqlSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAdminCustomSqlSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAdminCustomSqlSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAdminCustomSqlSettingsUnsupportedVersionFaultFault")]
        AdminCustomSqlSettings GetAdminCustomSqlSettings();

        [OperationContract(Action = "urn:Server1/GetPruningSettings", ReplyAction = "urn:Server1/GetPruningSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetPruningSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetPruningSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetPruningSettingsUnsupportedVersionFaultFault")]
        PruneSettings GetPruningSettings();

        [OperationContract(Action = "urn:Server1/SetPruningSettings", ReplyAction = "urn:Server1/SetPruningSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetPruningSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetPruningSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetPruningSettingsUnsupportedVersionFaultFault")]
        void SetPruningSettings(PruneSettings rps);

        [OperationContract(Action = "urn:Server1/AddSavedReportCacheEntry", ReplyAction = "urn:Server1/AddSavedReportCacheEntryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSavedReportCacheEntryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSavedReportCacheEntrySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSavedReportCacheEntryUnsupportedVersionFaultFault")]
        void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName);

        [OperationContract(Action = "urn:Server1/GetSharedReports", ReplyAction = "urn:Server1/GetSharedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSharedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSharedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSharedReportsUnsupportedVersionFaultFault")]
        List<SharedReportRaw> GetSharedReports();

        [OperationContract(Action = "urn:Server1/GetCustomReportTypesList", ReplyAction = "urn:Server1/GetCustomReportTypesListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCustomReportTypesListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCustomReportTypesListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCustomReportTypesListUnsupportedVersionFaultFault")]
        List<CustomReportTypeRaw> GetCustomReportTypesList();

        [OperationContract(Action = "urn:Server1/GetCustomReportTypeById", ReplyAction = "urn:Server1/GetCustomReportTypeByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCustomReportTypeByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCustomReportTypeByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCustomReportTypeByIdUnsupportedVersionFaultFault")]
        CustomReportType GetCustomReportTypeById(int customreporttype_id);

        [OperationContract(Action = "urn:Server1/DeleteCustomReportTypes", ReplyAction = "urn:Server1/DeleteCustomReportTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteCustomReportTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteCustomReportTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteCustomReportTypesUnsupportedVersionFaultFault")]
        EDBResult DeleteCustomReportTypes(params int[] customreporttype_ids);

        [OperationContract(Action = "urn:Server1/SaveCustomReportType", ReplyAction = "urn:Server1/SaveCustomReportTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveCustomReportTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveCustomReportTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveCustomReportTypeUnsupportedVersionFaultFault")]
        KeyValuePair<int, EDBResult> SaveCustomReportType(CustomReportType newReport, bool overwrite);

        [OperationContract(Action = "urn:Server1/ReAssignSaveReportsOwner", ReplyAction = "urn:Server1/ReAssignSaveReportsOwnerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ReAssignSaveReportsOwnerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ReAssignSaveReportsOwnerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ReAssignSaveReportsOwnerUnsupportedVersionFaultFault")]
        int ReAssignSaveReportsOwner(int[] savedReportIds, int webUserId, int? accessSettings);

        [OperationContract(Action = "urn:Server1/GetUserList", ReplyAction = "urn:Server1/GetUserListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserListUnsupportedVersionFaultFault")]
        UserEntity[] GetUserList();

        [OperationContract(Action = "urn:Server1/PopulateDynamicColumns", ReplyAction = "urn:Server1/PopulateDynamicColumnsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PopulateDynamicColumnsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PopulateDynamicColumnsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PopulateDynamicColumnsUnsupportedVersionFaultFault")]
        string PopulateDynamicColumns(string sharedMetadataXml, string viewState, string groupBy, ColumnInfo[] columnList, Dictionary<string, QueryCriteriaItem> reportCriteria);

        [OperationContract(Action = "urn:Server1/MailDashboard", ReplyAction = "urn:Server1/MailDashboardResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailDashboardUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailDashboardSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailDashboardUnsupportedVersionFaultFault")]
        Guid MailDashboard(string viewName, string messageBody, string fileTypes, bool includeReportURL, params string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboardInfo", ReplyAction = "urn:Server1/MailDashboardInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailDashboardInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailDashboardInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailDashboardInfoUnsupportedVersionFaultFault")]
        Guid MailDashboardInfo(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, params string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboardInfoDetailed", ReplyAction = "urn:Server1/MailDashboardInfoDetailedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailDashboardInfoDetailedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailDashboardInfoDetailedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailDashboardInfoDetailedUnsupportedVersionFaultFault")]
        Guid MailDashboardInfoDetailed(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, params string[] addresses);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingSchedule", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardEmailingScheduleUnsupportedVersionFaultFault")]
        DashboardEmailingSchedule GetDashboardEmailingSchedule(string viewName);

        [OperationContract(Action = "urn:Server1/SetDashboardEmailingSchedule", ReplyAction = "urn:Server1/SetDashboardEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDashboardEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDashboardEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDashboardEmailingScheduleUnsupportedVersionFaultFault")]
        void SetDashboardEmailingSchedule(DashboardEmailingSchedule dashboardEmailingSchedule);

        [OperationContract(Action = "urn:Server1/DeleteZoneType", ReplyAction = "urn:Server1/DeleteZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZoneTypeUnsupportedVersionFaultFault")]
        void DeleteZoneType(int id);

        [OperationContract(Action = "urn:Server1/GetZoneTypes", ReplyAction = "urn:Server1/GetZoneTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneTypesUnsupportedVersionFaultFault")]
        List<ZoneType> GetZoneTypes();

        [OperationContract(Action = "urn:Server1/GetZoneTypeById", ReplyAction = "urn:Server1/GetZoneTypeByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneTypeByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneTypeByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneTypeByIdUnsupportedVersionFaultFault")]
        ZoneType GetZoneTypeById(int id);

        [OperationContract(Action = "urn:Server1/GetZoneTypeByName", ReplyAction = "urn:Server1/GetZoneTypeByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneTypeByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneTypeByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneTypeByNameUnsupportedVersionFaultFault")]
        ZoneType GetZoneTypeByName(string name);

        [OperationContract(Action = "urn:Server1/AddZone", ReplyAction = "urn:Server1/AddZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZoneUnsupportedVersionFaultFault")]
        EDBResult AddZone(ref Zone zone);

        [OperationContract(Action = "urn:Server1/AddZonesRules", ReplyAction = "urn:Server1/AddZonesRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZonesRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZonesRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZonesRulesUnsupportedVersionFaultFault")]
        void AddZonesRules(int productId, string serverName, string[] tenants);

        [OperationContract(Action = "urn:Server1/AddZones", ReplyAction = "urn:Server1/AddZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZonesUnsupportedVersionFaultFault")]
        Dictionary<string, int> AddZones(int serverId, string[] tenants);

        [OperationContract(Action = "urn:Server1/GetTenants", ReplyAction = "urn:Server1/GetTenantsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTenantsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTenantsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTenantsUnsupportedVersionFaultFault")]
        string[] GetTenants(int serverId);

        [OperationContract(Action = "urn:Server1/SetZoneEnforcementLevel", ReplyAction = "urn:Server1/SetZoneEnforcementLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetZoneEnforcementLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetZoneEnforcementLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetZoneEnforcementLevelUnsupportedVersionFaultFault")]
        void SetZoneEnforcementLevel(string level);

        [OperationContract(Action = "urn:Server1/GetZoneEnforcementLevel", ReplyAction = "urn:Server1/GetZoneEnforcementLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneEnforcementLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneEnforcementLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneEnforcementLevelUnsupportedVersionFaultFault")]
        string GetZoneEnforcementLevel();

        [OperationContract(Action = "urn:Server1/UpdateZone", ReplyAction = "urn:Server1/UpdateZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZoneUnsupportedVersionFaultFault")]
        void UpdateZone(Zone zone);

        [OperationContract(Action = "urn:Server1/DeleteZone", ReplyAction = "urn:Server1/DeleteZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZoneUnsupportedVersionFaultFault")]
        void DeleteZone(int id);

        [OperationContract(Action = "urn:Server1/GetZonesByZoneType", ReplyAction = "urn:Server1/GetZonesByZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesByZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesByZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesByZoneTypeUnsupportedVersionFaultFault")]
        List<Zone> GetZonesByZoneType(int typeId, bool immediateChildrenOnly);

        [OperationContract(Action = "urn:Server1/GetClientCountZonesByZoneType", ReplyAction = "urn:Server1/GetClientCountZonesByZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientCountZonesByZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientCountZonesByZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientCountZonesByZoneTypeUnsupportedVersionFaultFault")]
        Dictionary<String, Int32> GetClientCountZonesByZoneType(int typeId);

        [OperationContract(Action = "urn:Server1/GetZonesByParent", ReplyAction = "urn:Server1/GetZonesByParentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesByParentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesByParentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesByParentUnsupportedVersionFaultFault")]
        List<Zone> GetZonesByParent(int parentId);

        [OperationContract(Action = "urn:Server1/GetZoneById", ReplyAction = "urn:Server1/GetZoneByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneByIdUnsupportedVersionFaultFault")]
        Zone GetZoneById(int id);

        [OperationContract(Action = "urn:Server1/GetZoneByName", ReplyAction = "urn:Server1/GetZoneByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneByNameUnsupportedVersionFaultFault")]
        Zone GetZoneByName(string fqName);

        [OperationContract(Action = "urn:Server1/GetZonesByRuleId", ReplyAction = "urn:Server1/GetZonesByRuleIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesByRuleIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesByRuleIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesByRuleIdUnsupportedVersionFaultFault")]
        List<Zone> GetZonesByRuleId(int id);

        [OperationContract(Action = "urn:Server1/SearchZones", ReplyAction = "urn:Server1/SearchZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SearchZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SearchZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SearchZonesUnsupportedVersionFaultFault")]
        List<Zone> SearchZones(string filter, int zoneTypeID);

        [OperationContract(Action = "urn:Server1/AddSLAProfile", ReplyAction = "urn:Server1/AddSLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSLAProfileUnsupportedVersionFaultFault")]
        void AddSLAProfile(SLAProfile slaProfile);

        [OperationContract(Action = "urn:Server1/GetSLAProfileById", ReplyAction = "urn:Server1/GetSLAProfileByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSLAProfileByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSLAProfileByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSLAProfileByIdUnsupportedVersionFaultFault")]
        SLAProfile GetSLAProfileById(int id);

        [OperationContract(Action = "urn:Server1/GetSLAProfileByName", ReplyAction = "urn:Server1/GetSLAProfileByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSLAProfileByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSLAProfileByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSLAProfileByNameUnsupportedVersionFaultFault")]
        SLAProfile GetSLAProfileByName(string strName);

        [OperationContract(Action = "urn:Server1/GetAllSLAProfiles", ReplyAction = "urn:Server1/GetAllSLAProfilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSLAProfilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSLAProfilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSLAProfilesUnsupportedVersionFaultFault")]
        List<SLAProfile> GetAllSLAProfiles();

        [OperationContract(Action = "urn:Server1/GetNonArchivedSLAProfiles", ReplyAction = "urn:Server1/GetNonArchivedSLAProfilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetNonArchivedSLAProfilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetNonArchivedSLAProfilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetNonArchivedSLAProfilesUnsupportedVersionFaultFault")]
        List<SLAProfile> GetNonArchivedSLAProfiles(String filter);

        [OperationContract(Action = "urn:Server1/UpdateSLAProfile", ReplyAction = "urn:Server1/UpdateSLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSLAProfileUnsupportedVersionFaultFault")]
        void UpdateSLAProfile(SLAProfile slaProfile);

        [OperationContract(Action = "urn:Server1/ArchiveSLAProfile", ReplyAction = "urn:Server1/ArchiveSLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ArchiveSLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ArchiveSLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ArchiveSLAProfileUnsupportedVersionFaultFault")]
        void ArchiveSLAProfile(int id);

        [OperationContract(Action = "urn:Server1/RunSLACalculation", ReplyAction = "urn:Server1/RunSLACalculationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunSLACalculationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunSLACalculationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunSLACalculationUnsupportedVersionFaultFault")]
        void RunSLACalculation();

        [OperationContract(Action = "urn:Server1/PruneSlaDetails", ReplyAction = "urn:Server1/PruneSlaDetailsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PruneSlaDetailsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PruneSlaDetailsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PruneSlaDetailsUnsupportedVersionFaultFault")]
        void PruneSlaDetails(DateTime pruneDate);

        [OperationContract(Action = "urn:Server1/GetBackupDayOffsetHour", ReplyAction = "urn:Server1/GetBackupDayOffsetHourResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupDayOffsetHourUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupDayOffsetHourSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupDayOffsetHourUnsupportedVersionFaultFault")]
        Int32 GetBackupDayOffsetHour();

        [OperationContract(Action = "urn:Server1/SetBackupDayOffsetHour", ReplyAction = "urn:Server1/SetBackupDayOffsetHourResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetBackupDayOffsetHourUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetBackupDayOffsetHourSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetBackupDayOffsetHourUnsupportedVersionFaultFault")]
        void SetBackupDayOffsetHour(int nBackupDayOffsetHour);

        [OperationContract(Action = "urn:Server1/GetAssignedClientsBySLAProfile", ReplyAction = "urn:Server1/GetAssignedClientsBySLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAssignedClientsBySLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAssignedClientsBySLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAssignedClientsBySLAProfileUnsupportedVersionFaultFault")]
        List<Client> GetAssignedClientsBySLAProfile(int nSLAProfileId);

        [OperationContract(Action = "urn:Server1/GetTargetsByClientIds", ReplyAction = "urn:Server1/GetTargetsByClientIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTargetsByClientIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTargetsByClientIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTargetsByClientIdsUnsupportedVersionFaultFault")]
        List<TargetWithIgnoreDate> GetTargetsByClientIds(int[] clientIds);

        [OperationContract(Action = "urn:Server1/SaveIgnoreDateForTargets", ReplyAction = "urn:Server1/SaveIgnoreDateForTargetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveIgnoreDateForTargetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveIgnoreDateForTargetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveIgnoreDateForTargetsUnsupportedVersionFaultFault")]
        EDBResult SaveIgnoreDateForTargets(int[] targetIds, DateTime? ignoreUntilDate);

        [OperationContract(Action = "urn:Server1/GetTargetRenamingRules", ReplyAction = "urn:Server1/GetTargetRenamingRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTargetRenamingRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTargetRenamingRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTargetRenamingRulesUnsupportedVersionFaultFault")]
        List<TargetRenamingRule> GetTargetRenamingRules(int[] clientIds);

        [OperationContract(Action = "urn:Server1/SetTargetRenamingRules", ReplyAction = "urn:Server1/SetTargetRenamingRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetTargetRenamingRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetTargetRenamingRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetTargetRenamingRulesUnsupportedVersionFaultFault")]
        void SetTargetRenamingRules(List<TargetRenamingRule> rules);

        [OperationContract(Action = "urn:Server1/GetClientsByZoneType", ReplyAction = "urn:Server1/GetClientsByZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByZoneTypeUnsupportedVersionFaultFault")]
        List<Client> GetClientsByZoneType(string typeName);

        [OperationContract(Action = "urn:Server1/GetClientsByFqZone", ReplyAction = "urn:Server1/GetClientsByFqZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByFqZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByFqZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByFqZoneUnsupportedVersionFaultFault")]
        ClientListSerialized GetClientsByFqZone(string fqZone);

        [OperationContract(Action = "urn:Server1/GetClientById", ReplyAction = "urn:Server1/GetClientByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientByIdUnsupportedVersionFaultFault")]
        Client GetClientById(int id);

        [OperationContract(Action = "urn:Server1/GetClientsByClientNames", ReplyAction = "urn:Server1/GetClientsByClientNamesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByClientNamesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByClientNamesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByClientNamesUnsupportedVersionFaultFault")]
        List<Client> GetClientsByClientNames(string[] clientNames);

        [OperationContract(Action = "urn:Server1/GetClientsByClientIds", ReplyAction = "urn:Server1/GetClientsByClientIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByClientIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByClientIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByClientIdsUnsupportedVersionFaultFault")]
        List<Client> GetClientsByClientIds(string[] clientIds);

        [OperationContract(Action = "urn:Server1/GetClientsByNamePatternAndZone", ReplyAction = "urn:Server1/GetClientsByNamePatternAndZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByNamePatternAndZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByNamePatternAndZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByNamePatternAndZoneUnsupportedVersionFaultFault")]
        List<Client> GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID);

        [OperationContract(Action = "urn:Server1/GetClientsByPriceListId", ReplyAction = "urn:Server1/GetClientsByPriceListIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByPriceListIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByPriceListIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByPriceListIdUnsupportedVersionFaultFault")]
        List<Client> GetClientsByPriceListId(int priceListId);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToPriceLists", ReplyAction = "urn:Server1/GetClientsNotAssignedToPriceListsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsNotAssignedToPriceListsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsNotAssignedToPriceListsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsNotAssignedToPriceListsUnsupportedVersionFaultFault")]
        List<Client> GetClientsNotAssignedToPriceLists(string clientNamePattern);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToSLA", ReplyAction = "urn:Server1/GetClientsNotAssignedToSLAResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsNotAssignedToSLAUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsNotAssignedToSLASQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsNotAssignedToSLAUnsupportedVersionFaultFault")]
        List<Client> GetClientsNotAssignedToSLA(string clientNamePattern);

        [OperationContract(Action = "urn:Server1/GetItemsAssignedToClients", ReplyAction = "urn:Server1/GetItemsAssignedToClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetItemsAssignedToClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetItemsAssignedToClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetItemsAssignedToClientsUnsupportedVersionFaultFault")]
        Dictionary<string, List<AssignedItem>> GetItemsAssignedToClients(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetZonesAssignedToClients", ReplyAction = "urn:Server1/GetZonesAssignedToClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesAssignedToClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesAssignedToClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesAssignedToClientsUnsupportedVersionFaultFault")]
        List<ClientZone> GetZonesAssignedToClients(int[] clientIds);

        [OperationContract(Action = "urn:Server1/SaveItemsAssignedToClients", ReplyAction = "urn:Server1/SaveItemsAssignedToClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveItemsAssignedToClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveItemsAssignedToClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveItemsAssignedToClientsUnsupportedVersionFaultFault")]
        void SaveItemsAssignedToClients(int[] clientIds, Dictionary<string, List<AssignedItem>> assignedItems, Dictionary<string, List<AssignedItem>> unassignedItems);

        [OperationContract(Action = "urn:Server1/SetClientIgnores", ReplyAction = "urn:Server1/SetClientIgnoresResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetClientIgnoresUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetClientIgnoresSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetClientIgnoresUnsupportedVersionFaultFault")]
        void SetClientIgnores(List<ClientIgnore> ignores);

        [OperationContract(Action = "urn:Server1/GetIgnoredClientRanges", ReplyAction = "urn:Server1/GetIgnoredClientRangesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIgnoredClientRangesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIgnoredClientRangesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIgnoredClientRangesUnsupportedVersionFaultFault")]
        List<ClientIgnore> GetIgnoredClientRanges(int[] clientIds);

        [OperationContract(Action = "urn:Server1/AddAnnotation", ReplyAction = "urn:Server1/AddAnnotationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAnnotationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAnnotationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAnnotationUnsupportedVersionFaultFault")]
        Guid AddAnnotation(Annotation annt, int[] clientIds, long[] backupIds);

        [OperationContract(Action = "urn:Server1/GetAnnotationById", ReplyAction = "urn:Server1/GetAnnotationByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAnnotationByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAnnotationByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAnnotationByIdUnsupportedVersionFaultFault")]
        Annotation GetAnnotationById(int annId);

        [OperationContract(Action = "urn:Server1/DeleteAnnotation", ReplyAction = "urn:Server1/DeleteAnnotationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteAnnotationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteAnnotationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteAnnotationUnsupportedVersionFaultFault")]
        void DeleteAnnotation(int annId);

        [OperationContract(Action = "urn:Server1/GetAnnotationsByClientIdAndDateRange", ReplyAction = "urn:Server1/GetAnnotationsByClientIdAndDateRangeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAnnotationsByClientIdAndDateRangeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAnnotationsByClientIdAndDateRangeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAnnotationsByClientIdAndDateRangeUnsupportedVersionFaultFault")]
        List<Annotation> GetAnnotationsByClientIdAndDateRange(int[] clientId, DateTime dateFrom, DateTime dateTo, int? timeZoneId);

        [OperationContract(Action = "urn:Server1/GetAllPriceLists", ReplyAction = "urn:Server1/GetAllPriceListsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllPriceListsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllPriceListsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllPriceListsUnsupportedVersionFaultFault")]
        List<PriceList> GetAllPriceLists(string filter);

        [OperationContract(Action = "urn:Server1/GetPriceListById", ReplyAction = "urn:Server1/GetPriceListByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetPriceListByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetPriceListByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetPriceListByIdUnsupportedVersionFaultFault")]
        PriceList GetPriceListById(int priceListId);

        [OperationContract(Action = "urn:Server1/SavePriceList", ReplyAction = "urn:Server1/SavePriceListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SavePriceListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SavePriceListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SavePriceListUnsupportedVersionFaultFault")]
        EDBResult SavePriceList(PriceList pl);

        [OperationContract(Action = "urn:Server1/IsPriceListAssigned", ReplyAction = "urn:Server1/IsPriceListAssignedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsPriceListAssignedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsPriceListAssignedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsPriceListAssignedUnsupportedVersionFaultFault")]
        bool IsPriceListAssigned(int[] pricelistIds);

        [OperationContract(Action = "urn:Server1/DeletePriceList", ReplyAction = "urn:Server1/DeletePriceListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeletePriceListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeletePriceListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeletePriceListUnsupportedVersionFaultFault")]
        EDBResult DeletePriceList(int priceListId);

        [OperationContract(Action = "urn:Server1/GetVersions", ReplyAction = "urn:Server1/GetVersionsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetVersionsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetVersionsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetVersionsUnsupportedVersionFaultFault")]
        List<String> GetVersions();

        [OperationContract(Action = "urn:Server1/GetDatabaseBuildLabelString", ReplyAction = "urn:Server1/GetDatabaseBuildLabelStringResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDatabaseBuildLabelStringUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDatabaseBuildLabelStringSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDatabaseBuildLabelStringUnsupportedVersionFaultFault")]
        string GetDatabaseBuildLabelString();

        [OperationContract(Action = "urn:Server1/GetProductLicenses", ReplyAction = "urn:Server1/GetProductLicensesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetProductLicensesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetProductLicensesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetProductLicensesUnsupportedVersionFaultFault")]
        List<License> GetProductLicenses();

        [OperationContract(Action = "urn:Server1/IsLicensed", ReplyAction = "urn:Server1/IsLicensedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsLicensedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsLicensedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsLicensedUnsupportedVersionFaultFault")]
        bool IsLicensed();

        [OperationContract(Action = "urn:Server1/IsSecurityModuleLicensed", ReplyAction = "urn:Server1/IsSecurityModuleLicensedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsSecurityModuleLicensedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsSecurityModuleLicensedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsSecurityModuleLicensedUnsupportedVersionFaultFault")]
        bool IsSecurityModuleLicensed();

        [OperationContract(Action = "urn:Server1/IsStorageModuleLicensed", ReplyAction = "urn:Server1/IsStorageModuleLicensedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsStorageModuleLicensedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsStorageModuleLicensedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsStorageModuleLicensedUnsupportedVersionFaultFault")]
        bool IsStorageModuleLicensed();

        [OperationContract(Action = "urn:Server1/IsLicensedWithNonProductKey", ReplyAction = "urn:Server1/IsLicensedWithNonProductKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsLicensedWithNonProductKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsLicensedWithNonProductKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsLicensedWithNonProductKeyUnsupportedVersionFaultFault")]
        bool IsLicensedWithNonProductKey();

        [OperationContract(Action = "urn:Server1/AddProductKey", ReplyAction = "urn:Server1/AddProductKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddProductKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddProductKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddProductKeyUnsupportedVersionFaultFault")]
        EDBResult AddProductKey(string key);

        [OperationContract(Action = "urn:Server1/DeleteProductKey", ReplyAction = "urn:Server1/DeleteProductKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteProductKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteProductKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteProductKeyUnsupportedVersionFaultFault")]
        void DeleteProductKey(string key);

        [OperationContract(Action = "urn:Server1/SaveSQLServerSettings", ReplyAction = "urn:Server1/SaveSQLServerSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveSQLServerSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveSQLServerSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveSQLServerSettingsUnsupportedVersionFaultFault")]
        void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections);

        [OperationContract(Action = "urn:Server1/GetSQLServerSettings", ReplyAction = "urn:Server1/GetSQLServerSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSQLServerSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSQLServerSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSQLServerSettingsUnsupportedVersionFaultFault")]
        string GetSQLServerSettings();

        [OperationContract(Action = "urn:Server1/GetConfigParam", ReplyAction = "urn:Server1/GetConfigParamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamUnsupportedVersionFaultFault")]
        String GetConfigParam(string name, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/ValidateDashboardExportToken", ReplyAction = "urn:Server1/ValidateDashboardExportTokenResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ValidateDashboardExportTokenUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ValidateDashboardExportTokenSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ValidateDashboardExportTokenUnsupportedVersionFaultFault")]
        DashboardExportTokenValidationResult ValidateDashboardExportToken(string token);

        [OperationContract(Action = "urn:Server1/GetConfigParams", ReplyAction = "urn:Server1/GetConfigParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamsUnsupportedVersionFaultFault")]
        Dictionary<string, string> GetConfigParams(IEnumerable<string> paramNames, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/QueryValue", ReplyAction = "urn:Server1/QueryValueResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/QueryValueUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/QueryValueSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/QueryValueUnsupportedVersionFaultFault")]
        List<string> QueryValue(string request,string parms);

        [OperationContract(Action = "urn:Server1/GetConfigParamForHost", ReplyAction = "urn:Server1/GetConfigParamForHostResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamForHostUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamForHostSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamForHostUnsupportedVersionFaultFault")]
        String GetConfigParamForHost(string name, bool isEncrypted,int hostNodeId);

        [OperationContract(Action = "urn:Server1/UpdateConfigParam", ReplyAction = "urn:Server1/UpdateConfigParamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateConfigParamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateConfigParamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateConfigParamUnsupportedVersionFaultFault")]
        void UpdateConfigParam(string name, string value, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/UpdateConfigParamForHost", ReplyAction = "urn:Server1/UpdateConfigParamForHostResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateConfigParamForHostUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateConfigParamForHostSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateConfigParamForHostUnsupportedVersionFaultFault")]
        void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId);

        [OperationContract(Action = "urn:Server1/GetInUseLicenseCount", ReplyAction = "urn:Server1/GetInUseLicenseCountResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetInUseLicenseCountUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetInUseLicenseCountSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetInUseLicenseCountUnsupportedVersionFaultFault")]
        int GetInUseLicenseCount();

        [OperationContract(Action = "urn:Server1/UpdateCurrentLicenseUsageCount", ReplyAction = "urn:Server1/UpdateCurrentLicenseUsageCountResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateCurrentLicenseUsageCountUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateCurrentLicenseUsageCountSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateCurrentLicenseUsageCountUnsupportedVersionFaultFault")]
        void UpdateCurrentLicenseUsageCount();

        [OperationContract(Action = "urn:Server1/GetCallbackInfo", ReplyAction = "urn:Server1/GetCallbackInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCallbackInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCallbackInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCallbackInfoUnsupportedVersionFaultFault")]
        CallbackInfo GetCallbackInfo(Guid guid);

        [OperationContract(Action = "urn:Server1/CancelCallback", ReplyAction = "urn:Server1/CancelCallbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelCallbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelCallbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelCallbackUnsupportedVersionFaultFault")]
        void CancelCallback(Guid operationGuid);

        [OperationContract(Action = "urn:Server1/GetDisallowedReports", ReplyAction = "urn:Server1/GetDisallowedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDisallowedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDisallowedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDisallowedReportsUnsupportedVersionFaultFault")]
        Dictionary<Guid, String> GetDisallowedReports(int userGroup);

        [OperationContract(Action = "urn:Server1/SetDisallowedReports", ReplyAction = "urn:Server1/SetDisallowedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDisallowedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDisallowedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDisallowedReportsUnsupportedVersionFaultFault")]
        void SetDisallowedReports(int userGroup, Dictionary<Guid, String> disallowedReports);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLValidateLogin", ReplyAction = "urn:Server1/SharepointApiBLLValidateLoginResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLValidateLoginUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLValidateLoginSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLValidateLoginUnsupportedVersionFaultFault")]
        ResponseDefault SharepointApiBLLValidateLogin(LoginDTO dto);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetSites", ReplyAction = "urn:Server1/SharepointApiBLLGetSitesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetSitesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetSitesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetSitesUnsupportedVersionFaultFault")]
        List<SiteDTO> SharepointApiBLLGetSites(LoginDTO dto);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDrivers", ReplyAction = "urn:Server1/SharepointApiBLLGetDriversResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetDriversUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetDriversSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetDriversUnsupportedVersionFaultFault")]
        List<DriverDTO> SharepointApiBLLGetDrivers(LoginDTO dto, string siteId);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDriverFolders", ReplyAction = "urn:Server1/SharepointApiBLLGetDriverFoldersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetDriverFoldersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetDriverFoldersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetDriverFoldersUnsupportedVersionFaultFault")]
        List<ItemDTO> SharepointApiBLLGetDriverFolders(LoginDTO dto, string driverId, string folderPath);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetFolderLink", ReplyAction = "urn:Server1/SharepointApiBLLGetFolderLinkResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetFolderLinkUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetFolderLinkSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetFolderLinkUnsupportedVersionFaultFault")]
        FolderLinkResponse SharepointApiBLLGetFolderLink(LoginDTO dto, string driverId, string folderPath);

        [OperationContract(Action = "urn:Server1/AddSocksServer", ReplyAction = "urn:Server1/AddSocksServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSocksServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSocksServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSocksServerUnsupportedVersionFaultFault")]
        EDBResult AddSocksServer(SocksServer socksServer);

        [OperationContract(Action = "urn:Server1/UpdateSocksServer", ReplyAction = "urn:Server1/UpdateSocksServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSocksServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSocksServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSocksServerUnsupportedVersionFaultFault")]
        EDBResult UpdateSocksServer(SocksServer socksServer);

        [OperationContract(Action = "urn:Server1/GetSocksServerById", ReplyAction = "urn:Server1/GetSocksServerByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksServerByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksServerByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksServerByIdUnsupportedVersionFaultFault")]
        SocksServer GetSocksServerById(int id);

        [OperationContract(Action = "urn:Server1/GetSocksServerList", ReplyAction = "urn:Server1/GetSocksServerListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksServerListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksServerListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksServerListUnsupportedVersionFaultFault")]
        List<SocksServer> GetSocksServerList();

        [OperationContract(Action = "urn:Server1/DeleteSocksServers", ReplyAction = "urn:Server1/DeleteSocksServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSocksServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSocksServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSocksServersUnsupportedVersionFaultFault")]
        void DeleteSocksServers(List<Int32> ids);

        [OperationContract(Action = "urn:Server1/AddSocksRule", ReplyAction = "urn:Server1/AddSocksRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSocksRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSocksRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSocksRuleUnsupportedVersionFaultFault")]
        EDBResult AddSocksRule(SocksRule socksRule);

        [OperationContract(Action = "urn:Server1/UpdateSocksRule", ReplyAction = "urn:Server1/UpdateSocksRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSocksRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSocksRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSocksRuleUnsupportedVersionFaultFault")]
        EDBResult UpdateSocksRule(SocksRule socksRule);

        [OperationContract(Action = "urn:Server1/GetSocksRuleById", ReplyAction = "urn:Server1/GetSocksRuleByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksRuleByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksRuleByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksRuleByIdUnsupportedVersionFaultFault")]
        SocksRule GetSocksRuleById(int id);

        [OperationContract(Action = "urn:Server1/DeleteSocksRules", ReplyAction = "urn:Server1/DeleteSocksRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSocksRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSocksRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSocksRulesUnsupportedVersionFaultFault")]
        void DeleteSocksRules(List<Int32> ids);

        [OperationContract(Action = "urn:Server1/AddSocksRuleGroup", ReplyAction = "urn:Server1/AddSocksRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSocksRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSocksRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSocksRuleGroupUnsupportedVersionFaultFault")]
        EDBResult AddSocksRuleGroup(SocksRuleGroup socksRuleGroup);

        [OperationContract(Action = "urn:Server1/UpdateSocksRuleGroup", ReplyAction = "urn:Server1/UpdateSocksRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSocksRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSocksRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSocksRuleGroupUnsupportedVersionFaultFault")]
        EDBResult UpdateSocksRuleGroup(SocksRuleGroup socksRuleGroup);

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupList", ReplyAction = "urn:Server1/GetSocksRuleGroupListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksRuleGroupListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksRuleGroupListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksRuleGroupListUnsupportedVersionFaultFault")]
        List<SocksRuleGroup> GetSocksRuleGroupList();

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupById", ReplyAction = "urn:Server1/GetSocksRuleGroupByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksRuleGroupByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksRuleGroupByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksRuleGroupByIdUnsupportedVersionFaultFault")]
        SocksRuleGroup GetSocksRuleGroupById(int id);

        [OperationContract(Action = "urn:Server1/DeleteSocksRuleGroups", ReplyAction = "urn:Server1/DeleteSocksRuleGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSocksRuleGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSocksRuleGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSocksRuleGroupsUnsupportedVersionFaultFault")]
        void DeleteSocksRuleGroups(List<Int32> ids);

        [OperationContract(Action = "urn:Server1/ApplyAllSocksRules", ReplyAction = "urn:Server1/ApplyAllSocksRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ApplyAllSocksRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ApplyAllSocksRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ApplyAllSocksRulesUnsupportedVersionFaultFault")]
        void ApplyAllSocksRules();

        [OperationContract(Action = "urn:Server1/GetEmailBlocById", ReplyAction = "urn:Server1/GetEmailBlocByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailBlocByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailBlocByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailBlocByIdUnsupportedVersionFaultFault")]
        EmailBloc GetEmailBlocById(int id);

        [OperationContract(Action = "urn:Server1/GetEmailBlocsList", ReplyAction = "urn:Server1/GetEmailBlocsListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailBlocsListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailBlocsListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailBlocsListUnsupportedVersionFaultFault")]
        List<EmailBloc> GetEmailBlocsList();

        [OperationContract(Action = "urn:Server1/SaveEmailBloc", ReplyAction = "urn:Server1/SaveEmailBlocResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveEmailBlocUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveEmailBlocSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveEmailBlocUnsupportedVersionFaultFault")]
        EDBResult SaveEmailBloc(EmailBloc emailBloc);

        [OperationContract(Action = "urn:Server1/DeleteEmailBlocs", ReplyAction = "urn:Server1/DeleteEmailBlocsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteEmailBlocsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteEmailBlocsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteEmailBlocsUnsupportedVersionFaultFault")]
        void DeleteEmailBlocs(List<Int32> ids);

        [OperationContract(Action = "urn:Server1/GetRuleById", ReplyAction = "urn:Server1/GetRuleByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleByIdUnsupportedVersionFaultFault")]
        Rule GetRuleById(int id);

        [OperationContract(Action = "urn:Server1/GetRulesByGroupId", ReplyAction = "urn:Server1/GetRulesByGroupIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRulesByGroupIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRulesByGroupIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRulesByGroupIdUnsupportedVersionFaultFault")]
        List<Rule> GetRulesByGroupId(int groupId);

        [OperationContract(Action = "urn:Server1/AddRuleRawWithCriteria", ReplyAction = "urn:Server1/AddRuleRawWithCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleRawWithCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleRawWithCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleRawWithCriteriaUnsupportedVersionFaultFault")]
        int AddRuleRawWithCriteria(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId);

        [OperationContract(Action = "urn:Server1/AddRule", ReplyAction = "urn:Server1/AddRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleUnsupportedVersionFaultFault")]
        Dictionary<String, Object> AddRule(Rule rule);

        [OperationContract(Action = "urn:Server1/UpdateRule", ReplyAction = "urn:Server1/UpdateRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateRuleUnsupportedVersionFaultFault")]
        EDBResult UpdateRule(Rule rule);

        [OperationContract(Action = "urn:Server1/DeleteRules", ReplyAction = "urn:Server1/DeleteRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRulesUnsupportedVersionFaultFault")]
        void DeleteRules(List<Int32> ruleIds);

        [OperationContract(Action = "urn:Server1/MoveUpRule", ReplyAction = "urn:Server1/MoveUpRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveUpRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveUpRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveUpRuleUnsupportedVersionFaultFault")]
        bool MoveUpRule(List<Int32> ruleIds);

        [OperationContract(Action = "urn:Server1/MoveDownRule", ReplyAction = "urn:Server1/MoveDownRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveDownRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveDownRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveDownRuleUnsupportedVersionFaultFault")]
        bool MoveDownRule(List<Int32> ruleIds);

        [OperationContract(Action = "urn:Server1/MoveToRule", ReplyAction = "urn:Server1/MoveToRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveToRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveToRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveToRuleUnsupportedVersionFaultFault")]
        void MoveToRule(List<Int32> ruleIds, Int32 positionEnum, Int32 innerSelfRuleId, Int32 selGroupId);

        [OperationContract(Action = "urn:Server1/GenerateSearchClientPattern", ReplyAction = "urn:Server1/GenerateSearchClientPatternResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GenerateSearchClientPatternUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GenerateSearchClientPatternSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GenerateSearchClientPatternUnsupportedVersionFaultFault")]
        void GenerateSearchClientPattern(Int32 ruleId);

        [OperationContract(Action = "urn:Server1/ApplyRules", ReplyAction = "urn:Server1/ApplyRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ApplyRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ApplyRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ApplyRulesUnsupportedVersionFaultFault")]
        void ApplyRules(String action);

        [OperationContract(Action = "urn:Server1/ApplyRulesOnClients", ReplyAction = "urn:Server1/ApplyRulesOnClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ApplyRulesOnClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ApplyRulesOnClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ApplyRulesOnClientsUnsupportedVersionFaultFault")]
        void ApplyRulesOnClients(String action, List<Int32> clientIds);

        [OperationContract(Action = "urn:Server1/LaunchRulesForExe", ReplyAction = "urn:Server1/LaunchRulesForExeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchRulesForExeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchRulesForExeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchRulesForExeUnsupportedVersionFaultFault")]
        Int32 LaunchRulesForExe(String commandtype, Int32 requestId);

        [OperationContract(Action = "urn:Server1/RunScheduledActionNow", ReplyAction = "urn:Server1/RunScheduledActionNowResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunScheduledActionNowUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunScheduledActionNowSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunScheduledActionNowUnsupportedVersionFaultFault")]
        void RunScheduledActionNow(Int32 lastRequestId, String commandType, Int32 commandtype_id, String opType, Int32 serviceCode, Int32 schedulegroup_id, String dcs_name);

        [OperationContract(Action = "urn:Server1/GetRuleGroups", ReplyAction = "urn:Server1/GetRuleGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleGroupsUnsupportedVersionFaultFault")]
        List<RuleGroup> GetRuleGroups();

        [OperationContract(Action = "urn:Server1/AddRuleGroup", ReplyAction = "urn:Server1/AddRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleGroupUnsupportedVersionFaultFault")]
        EDBResult AddRuleGroup(RuleGroup ruleGroup);

        [OperationContract(Action = "urn:Server1/UpdateRuleGroup", ReplyAction = "urn:Server1/UpdateRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateRuleGroupUnsupportedVersionFaultFault")]
        EDBResult UpdateRuleGroup(RuleGroup ruleGroup);

        [OperationContract(Action = "urn:Server1/DeleteRuleGroup", ReplyAction = "urn:Server1/DeleteRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleGroupUnsupportedVersionFaultFault")]
        void DeleteRuleGroup(List<Int32> groupIds);

        [OperationContract(Action = "urn:Server1/GetRuleGroupsByIds", ReplyAction = "urn:Server1/GetRuleGroupsByIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleGroupsByIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleGroupsByIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleGroupsByIdsUnsupportedVersionFaultFault")]
        List<RuleGroup> GetRuleGroupsByIds(List<Int32> groupIds);

        [OperationContract(Action = "urn:Server1/GetRuleGroupByEval", ReplyAction = "urn:Server1/GetRuleGroupByEvalResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleGroupByEvalUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleGroupByEvalSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleGroupByEvalUnsupportedVersionFaultFault")]
        RuleGroup GetRuleGroupByEval(int evalOrder);

        [OperationContract(Action = "urn:Server1/MoveUpRuleGroup", ReplyAction = "urn:Server1/MoveUpRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveUpRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveUpRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveUpRuleGroupUnsupportedVersionFaultFault")]
        void MoveUpRuleGroup(List<Int32> groupIds);

        [OperationContract(Action = "urn:Server1/MoveDownRuleGroup", ReplyAction = "urn:Server1/MoveDownRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveDownRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveDownRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveDownRuleGroupUnsupportedVersionFaultFault")]
        void MoveDownRuleGroup(List<Int32> groupIds);

        [OperationContract(Action = "urn:Server1/MoveToRuleGroup", ReplyAction = "urn:Server1/MoveToRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveToRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveToRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveToRuleGroupUnsupportedVersionFaultFault")]
        void MoveToRuleGroup(int groupToMoveId, int positionEnum, int posRefRuleId);

        [OperationContract(Action = "urn:Server1/GetMaxZQueryCriteriaId", ReplyAction = "urn:Server1/GetMaxZQueryCriteriaIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetMaxZQueryCriteriaIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetMaxZQueryCriteriaIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetMaxZQueryCriteriaIdUnsupportedVersionFaultFault")]
        int GetMaxZQueryCriteriaId();

        [OperationContract(Action = "urn:Server1/AddZQueryCriteria", ReplyAction = "urn:Server1/AddZQueryCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZQueryCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZQueryCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZQueryCriteriaUnsupportedVersionFaultFault")]
        int AddZQueryCriteria(List<ZQueryCriteria> zqcs);

        [OperationContract(Action = "urn:Server1/GetZQueryCriteriaSetById", ReplyAction = "urn:Server1/GetZQueryCriteriaSetByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZQueryCriteriaSetByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZQueryCriteriaSetByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZQueryCriteriaSetByIdUnsupportedVersionFaultFault")]
        List<ZQueryCriteria> GetZQueryCriteriaSetById(Int32 zqcsId);

        [OperationContract(Action = "urn:Server1/DeleteZQueryCriteriaSet", ReplyAction = "urn:Server1/DeleteZQueryCriteriaSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZQueryCriteriaSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZQueryCriteriaSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZQueryCriteriaSetUnsupportedVersionFaultFault")]
        void DeleteZQueryCriteriaSet(int zqcsId);

        [OperationContract(Action = "urn:Server1/GetRuleCriteria", ReplyAction = "urn:Server1/GetRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleCriteriaUnsupportedVersionFaultFault")]
        Dictionary<string, Entities.QueryCriteriaItem> GetRuleCriteria(int id);

        [OperationContract(Action = "urn:Server1/AddRuleCriteria", ReplyAction = "urn:Server1/AddRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleCriteriaUnsupportedVersionFaultFault")]
        int AddRuleCriteria(Dictionary<string, Entities.QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/UpdateRuleCriteria", ReplyAction = "urn:Server1/UpdateRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateRuleCriteriaUnsupportedVersionFaultFault")]
        void UpdateRuleCriteria(int id, Dictionary<string, Entities.QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/DeleteRuleCriteria", ReplyAction = "urn:Server1/DeleteRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleCriteriaUnsupportedVersionFaultFault")]
        void DeleteRuleCriteria(int id);

        [OperationContract(Action = "urn:Server1/CriteriaToXML", ReplyAction = "urn:Server1/CriteriaToXMLResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CriteriaToXMLUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CriteriaToXMLSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CriteriaToXMLUnsupportedVersionFaultFault")]
        string CriteriaToXML(Dictionary<string, Entities.QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetRuleZones", ReplyAction = "urn:Server1/GetRuleZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleZonesUnsupportedVersionFaultFault")]
        List<Entities.RuleZone> GetRuleZones(int ruleId);

        [OperationContract(Action = "urn:Server1/AddRuleZones", ReplyAction = "urn:Server1/AddRuleZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleZonesUnsupportedVersionFaultFault")]
        void AddRuleZones(List<Entities.RuleZone> ruleZones);

        [OperationContract(Action = "urn:Server1/DeleteRuleZones", ReplyAction = "urn:Server1/DeleteRuleZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleZonesUnsupportedVersionFaultFault")]
        void DeleteRuleZones(int ruleId);

        [OperationContract(Action = "urn:Server1/GetRuleZoneCriteria", ReplyAction = "urn:Server1/GetRuleZoneCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleZoneCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleZoneCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleZoneCriteriaUnsupportedVersionFaultFault")]
        Dictionary<string, Entities.QueryCriteriaItem> GetRuleZoneCriteria(int ruleId);

        [OperationContract(Action = "urn:Server1/AddRuleZoneCriteria", ReplyAction = "urn:Server1/AddRuleZoneCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleZoneCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleZoneCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleZoneCriteriaUnsupportedVersionFaultFault")]
        void AddRuleZoneCriteria(int ruleId, System.Collections.Generic.Dictionary<string, Entities.QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/DeleteRuleZoneCriteria", ReplyAction = "urn:Server1/DeleteRuleZoneCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleZoneCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleZoneCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleZoneCriteriaUnsupportedVersionFaultFault")]
        void DeleteRuleZoneCriteria(int ruleId);

        [OperationContract(Action = "urn:Server1/GetOwners", ReplyAction = "urn:Server1/GetOwnersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetOwnersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetOwnersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetOwnersUnsupportedVersionFaultFault")]
        List<Entities.Owner> GetOwners();

        [OperationContract(Action = "urn:Server1/GetOwnerById", ReplyAction = "urn:Server1/GetOwnerByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetOwnerByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetOwnerByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetOwnerByIdUnsupportedVersionFaultFault")]
        Entities.Owner GetOwnerById(int id);

        [OperationContract(Action = "urn:Server1/AddNonDomainUser", ReplyAction = "urn:Server1/AddNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddNonDomainUserUnsupportedVersionFaultFault")]
        EDBResult AddNonDomainUser(Entities.Group.ZUserEntity nonDomainUser);

        [OperationContract(Action = "urn:Server1/FindNonDomainUser", ReplyAction = "urn:Server1/FindNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/FindNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/FindNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/FindNonDomainUserUnsupportedVersionFaultFault")]
        ZUserInfo FindNonDomainUser(string userName);

        [OperationContract(Action = "urn:Server1/FindNonDomainUserByUserId", ReplyAction = "urn:Server1/FindNonDomainUserByUserIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/FindNonDomainUserByUserIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/FindNonDomainUserByUserIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/FindNonDomainUserByUserIdUnsupportedVersionFaultFault")]
        ZUserInfo FindNonDomainUserByUserId(int user_id);

        [OperationContract(Action = "urn:Server1/UpdateNonDomainUser", ReplyAction = "urn:Server1/UpdateNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateNonDomainUserUnsupportedVersionFaultFault")]
        void UpdateNonDomainUser(Entities.Group.ZUserEntity nonDomainUser);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUser", ReplyAction = "urn:Server1/DeleteNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteNonDomainUserUnsupportedVersionFaultFault")]
        void DeleteNonDomainUser(int userId, string userName);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUsers", ReplyAction = "urn:Server1/DeleteNonDomainUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteNonDomainUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteNonDomainUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteNonDomainUsersUnsupportedVersionFaultFault")]
        EDBResult DeleteNonDomainUsers(int[] userIds);

        [OperationContract(Action = "urn:Server1/LoginNonDomainUser", ReplyAction = "urn:Server1/LoginNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LoginNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LoginNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LoginNonDomainUserUnsupportedVersionFaultFault")]
        int LoginNonDomainUser(string userName, string password);

        [OperationContract(Action = "urn:Server1/AssignUsersToRole", ReplyAction = "urn:Server1/AssignUsersToRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignUsersToRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignUsersToRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignUsersToRoleUnsupportedVersionFaultFault")]
        EDBResult AssignUsersToRole(int roleId, int[] userIds);

        [OperationContract(Action = "urn:Server1/UnassignUsersFromRole", ReplyAction = "urn:Server1/UnassignUsersFromRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignUsersFromRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignUsersFromRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignUsersFromRoleUnsupportedVersionFaultFault")]
        EDBResult UnassignUsersFromRole(int roleId, int[] userIds);

        [OperationContract(Action = "urn:Server1/UpdateZUserZoneAssignment", ReplyAction = "urn:Server1/UpdateZUserZoneAssignmentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZUserZoneAssignmentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZUserZoneAssignmentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZUserZoneAssignmentUnsupportedVersionFaultFault")]
        EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds);

        [OperationContract(Action = "urn:Server1/GetZRoles", ReplyAction = "urn:Server1/GetZRolesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZRolesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZRolesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZRolesUnsupportedVersionFaultFault")]
        List<Entities.Group.ZRoleEntity> GetZRoles();

        [OperationContract(Action = "urn:Server1/GetZRolesAssignedToUser", ReplyAction = "urn:Server1/GetZRolesAssignedToUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZRolesAssignedToUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZRolesAssignedToUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZRolesAssignedToUserUnsupportedVersionFaultFault")]
        List<Entities.Group.ZRoleEntity> GetZRolesAssignedToUser(int userId);

        [OperationContract(Action = "urn:Server1/AddZRole", ReplyAction = "urn:Server1/AddZRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZRoleUnsupportedVersionFaultFault")]
        EDBResult AddZRole(Entities.Group.ZRoleEntity zRole);

        [OperationContract(Action = "urn:Server1/UpdateZRole", ReplyAction = "urn:Server1/UpdateZRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZRoleUnsupportedVersionFaultFault")]
        EDBResult UpdateZRole(Entities.Group.ZRoleEntity zRole);

        [OperationContract(Action = "urn:Server1/DeleteZRole", ReplyAction = "urn:Server1/DeleteZRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZRoleUnsupportedVersionFaultFault")]
        EDBResult DeleteZRole(int[] roleIds);

        [OperationContract(Action = "urn:Server1/AssignReportSetsToRoles", ReplyAction = "urn:Server1/AssignReportSetsToRolesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignReportSetsToRolesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignReportSetsToRolesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignReportSetsToRolesUnsupportedVersionFaultFault")]
        EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/UnassignReportSetsFromRoles", ReplyAction = "urn:Server1/UnassignReportSetsFromRolesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignReportSetsFromRolesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignReportSetsFromRolesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignReportSetsFromRolesUnsupportedVersionFaultFault")]
        EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/GetZReportSets", ReplyAction = "urn:Server1/GetZReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZReportSetsUnsupportedVersionFaultFault")]
        List<Entities.Group.ZReportSetEntity> GetZReportSets();

        [OperationContract(Action = "urn:Server1/GetZReportSetsAssignedToRole", ReplyAction = "urn:Server1/GetZReportSetsAssignedToRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZReportSetsAssignedToRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZReportSetsAssignedToRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZReportSetsAssignedToRoleUnsupportedVersionFaultFault")]
        List<Entities.Group.ZReportSetEntity> GetZReportSetsAssignedToRole(int roleId);

        [OperationContract(Action = "urn:Server1/AddZReportSet", ReplyAction = "urn:Server1/AddZReportSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZReportSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZReportSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZReportSetUnsupportedVersionFaultFault")]
        EDBResult AddZReportSet(Entities.Group.ZReportSetEntity zReportSet);

        [OperationContract(Action = "urn:Server1/UpdateZReportSet", ReplyAction = "urn:Server1/UpdateZReportSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZReportSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZReportSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZReportSetUnsupportedVersionFaultFault")]
        EDBResult UpdateZReportSet(Entities.Group.ZReportSetEntity zReportSet);

        [OperationContract(Action = "urn:Server1/DeleteZReportSet", ReplyAction = "urn:Server1/DeleteZReportSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZReportSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZReportSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZReportSetUnsupportedVersionFaultFault")]
        EDBResult DeleteZReportSet(int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/AssignSavedReportsToReportSets", ReplyAction = "urn:Server1/AssignSavedReportsToReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignSavedReportsToReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignSavedReportsToReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignSavedReportsToReportSetsUnsupportedVersionFaultFault")]
        EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportsToReportSets", ReplyAction = "urn:Server1/AssignV54SavedReportsToReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignV54SavedReportsToReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignV54SavedReportsToReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignV54SavedReportsToReportSetsUnsupportedVersionFaultFault")]
        EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/UnassignSavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignSavedReportsFromReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignSavedReportsFromReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignSavedReportsFromReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignSavedReportsFromReportSetsUnsupportedVersionFaultFault")]
        EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/UnassignV54SavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignV54SavedReportsFromReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignV54SavedReportsFromReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignV54SavedReportsFromReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignV54SavedReportsFromReportSetsUnsupportedVersionFaultFault")]
        EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV54SavedReportToQualifierResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignV54SavedReportToQualifierUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignV54SavedReportToQualifierSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignV54SavedReportToQualifierUnsupportedVersionFaultFault")]
        EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV20SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV20SavedReportToQualifierResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignV20SavedReportToQualifierUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignV20SavedReportToQualifierSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignV20SavedReportToQualifierUnsupportedVersionFaultFault")]
        EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/LaunchDbMaintenancePruning", ReplyAction = "urn:Server1/LaunchDbMaintenancePruningResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchDbMaintenancePruningUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchDbMaintenancePruningSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchDbMaintenancePruningUnsupportedVersionFaultFault")]
        int LaunchDbMaintenancePruning(int requestId);

        [OperationContract(Action = "urn:Server1/UpdateBackuplogSummary", ReplyAction = "urn:Server1/UpdateBackuplogSummaryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateBackuplogSummaryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateBackuplogSummarySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateBackuplogSummaryUnsupportedVersionFaultFault")]
        int UpdateBackuplogSummary(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchSelteNor", ReplyAction = "urn:Server1/LaunchSelteNorResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchSelteNorUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchSelteNorSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchSelteNorUnsupportedVersionFaultFault")]
        ERunMetricsResult LaunchSelteNor(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchBackupProductStatisticsRollup", ReplyAction = "urn:Server1/LaunchBackupProductStatisticsRollupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchBackupProductStatisticsRollupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchBackupProductStatisticsRollupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchBackupProductStatisticsRollupUnsupportedVersionFaultFault")]
        ERunMetricsResult LaunchBackupProductStatisticsRollup(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchCmdbClientMapping", ReplyAction = "urn:Server1/LaunchCmdbClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchCmdbClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchCmdbClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchCmdbClientMappingUnsupportedVersionFaultFault")]
        int LaunchCmdbClientMapping(int requestId);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedCmdbClients", ReplyAction = "urn:Server1/GetCurrentMappedCmdbClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCurrentMappedCmdbClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCurrentMappedCmdbClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCurrentMappedCmdbClientsUnsupportedVersionFaultFault")]
        Entities.CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedSelrifenClients", ReplyAction = "urn:Server1/GetCurrentMappedSelrifenClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCurrentMappedSelrifenClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCurrentMappedSelrifenClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCurrentMappedSelrifenClientsUnsupportedVersionFaultFault")]
        Entities.SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id);

        [OperationContract(Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmapped", ReplyAction = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedUnsupportedVersionFaultFault")]
        Entities.CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id);

        [OperationContract(Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", ReplyAction = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedUnsupportedVersionFaultFault")]
        Entities.SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id);

        [OperationContract(Action = "urn:Server1/SetCmdbToSelrifenClientMapping", ReplyAction = "urn:Server1/SetCmdbToSelrifenClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetCmdbToSelrifenClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetCmdbToSelrifenClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetCmdbToSelrifenClientMappingUnsupportedVersionFaultFault")]
        void SetCmdbToSelrifenClientMapping(int[] clientIds, int clientId);

        [OperationContract(Action = "urn:Server1/SetSelrifenToCmdbClientMapping", ReplyAction = "urn:Server1/SetSelrifenToCmdbClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetSelrifenToCmdbClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetSelrifenToCmdbClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetSelrifenToCmdbClientMappingUnsupportedVersionFaultFault")]
        void SetSelrifenToCmdbClientMapping(int[] clientIds, int clientId);

        [OperationContract(Action = "urn:Server1/IgnoreClientMappings", ReplyAction = "urn:Server1/IgnoreClientMappingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IgnoreClientMappingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IgnoreClientMappingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IgnoreClientMappingsUnsupportedVersionFaultFault")]
        void IgnoreClientMappings(int[] clientIds, string reportGuid);

        [OperationContract(Action = "urn:Server1/RestoreClientMappings", ReplyAction = "urn:Server1/RestoreClientMappingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RestoreClientMappingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RestoreClientMappingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RestoreClientMappingsUnsupportedVersionFaultFault")]
        void RestoreClientMappings(int[] clientIds, string reportGuid);

        [OperationContract(Action = "urn:Server1/CancelClientMappingTask", ReplyAction = "urn:Server1/CancelClientMappingTaskResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelClientMappingTaskUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelClientMappingTaskSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelClientMappingTaskUnsupportedVersionFaultFault")]
        EDBResult CancelClientMappingTask(bool forceCancel);

        [OperationContract(Action = "urn:Server1/CanRequestFeedback", ReplyAction = "urn:Server1/CanRequestFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CanRequestFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CanRequestFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CanRequestFeedbackUnsupportedVersionFaultFault")]
        bool CanRequestFeedback(string userSId);

        [OperationContract(Action = "urn:Server1/UserDismissedFeedback", ReplyAction = "urn:Server1/UserDismissedFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UserDismissedFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UserDismissedFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UserDismissedFeedbackUnsupportedVersionFaultFault")]
        void UserDismissedFeedback(string userSId, bool delayNextPrompt);

        [OperationContract(Action = "urn:Server1/UserProvidedFeedback", ReplyAction = "urn:Server1/UserProvidedFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UserProvidedFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UserProvidedFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UserProvidedFeedbackUnsupportedVersionFaultFault")]
        void UserProvidedFeedback(string userSId, int score, string feedback, bool delayNextPrompt);

        [OperationContract(Action = "urn:Server1/LogHelpButtonClick", ReplyAction = "urn:Server1/LogHelpButtonClickResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LogHelpButtonClickUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LogHelpButtonClickSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LogHelpButtonClickUnsupportedVersionFaultFault")]
        void LogHelpButtonClick(string currentReport);

        [OperationContract(Action = "urn:Server1/TestTicketingConnection", ReplyAction = "urn:Server1/TestTicketingConnectionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestTicketingConnectionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestTicketingConnectionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestTicketingConnectionUnsupportedVersionFaultFault")]
        string TestTicketingConnection(Entities.TicketingInstanceApiConnection SnowInstance);

        [OperationContract(Action = "urn:Server1/TestCreateIncident", ReplyAction = "urn:Server1/TestCreateIncidentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestCreateIncidentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestCreateIncidentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestCreateIncidentUnsupportedVersionFaultFault")]
        string TestCreateIncident(Entities.TicketingInstanceApiConnection SnowInstance);

        [OperationContract(Action = "urn:Server1/TestCreateIncidentFromStaticFields", ReplyAction = "urn:Server1/TestCreateIncidentFromStaticFieldsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestCreateIncidentFromStaticFieldsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestCreateIncidentFromStaticFieldsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestCreateIncidentFromStaticFieldsUnsupportedVersionFaultFault")]
        string TestCreateIncidentFromStaticFields(Entities.TicketingInstanceApiConnection SnowInstance, List<Entities.TicketingIncidentCustomField> staticCustomFields);

        [OperationContract(Action = "urn:Server1/CreateIncident", ReplyAction = "urn:Server1/CreateIncidentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CreateIncidentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CreateIncidentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CreateIncidentUnsupportedVersionFaultFault")]
        Entities.TicketingIncident CreateIncident(Entities.TicketingInstanceApiConnection instance, string entityType, Entities.AlertAssetState alertState, string entityName, string description = "");

        [OperationContract(Action = "urn:Server1/PullAllIncidentUpdateInfo", ReplyAction = "urn:Server1/PullAllIncidentUpdateInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PullAllIncidentUpdateInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PullAllIncidentUpdateInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PullAllIncidentUpdateInfoUnsupportedVersionFaultFault")]
        void PullAllIncidentUpdateInfo(int instanceId);

        [OperationContract(Action = "urn:Server1/GetTicketingInstanceById", ReplyAction = "urn:Server1/GetTicketingInstanceByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTicketingInstanceByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTicketingInstanceByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTicketingInstanceByIdUnsupportedVersionFaultFault")]
        Entities.TicketingInstanceApiConnection GetTicketingInstanceById(int instanceId);

        [OperationContract(Action = "urn:Server1/GetAllActiveTicketingInstances", ReplyAction = "urn:Server1/GetAllActiveTicketingInstancesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllActiveTicketingInstancesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllActiveTicketingInstancesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllActiveTicketingInstancesUnsupportedVersionFaultFault")]
        List<Entities.TicketingInstanceApiConnection> GetAllActiveTicketingInstances();

        [OperationContract(Action = "urn:Server1/GetTypeIntegrationTicketingSystemById", ReplyAction = "urn:Server1/GetTypeIntegrationTicketingSystemByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTypeIntegrationTicketingSystemByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTypeIntegrationTicketingSystemByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTypeIntegrationTicketingSystemByIdUnsupportedVersionFaultFault")]
        Entities.TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id);

        [OperationContract(Action = "urn:Server1/GetListTypeIntegrationTicketingSystem", ReplyAction = "urn:Server1/GetListTypeIntegrationTicketingSystemResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetListTypeIntegrationTicketingSystemUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetListTypeIntegrationTicketingSystemSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetListTypeIntegrationTicketingSystemUnsupportedVersionFaultFault")]
        List<Entities.TypeIntegrationTicketingSystem> GetListTypeIntegrationTicketingSystem();

        [OperationContract(Action = "urn:Server1/AddTicketingInstance", ReplyAction = "urn:Server1/AddTicketingInstanceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddTicketingInstanceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddTicketingInstanceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddTicketingInstanceUnsupportedVersionFaultFault")]
        int AddTicketingInstance(Entities.TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/UpdateTicketingInstance", ReplyAction = "urn:Server1/UpdateTicketingInstanceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateTicketingInstanceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateTicketingInstanceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateTicketingInstanceUnsupportedVersionFaultFault")]
        int UpdateTicketingInstance(Entities.TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/DeleteTicketingInstances", ReplyAction = "urn:Server1/DeleteTicketingInstancesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteTicketingInstancesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteTicketingInstancesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteTicketingInstancesUnsupportedVersionFaultFault")]
        void DeleteTicketingInstances(List<int> ids);

        [OperationContract(Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfig", ReplyAction = "urn:Server1/GetCustomIncidentFieldsForAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfigUnsupportedVersionFaultFault")]
        List<TicketingIncidentCustomField> GetCustomIncidentFieldsForAlertConfig(AlertConfig alertConfig);

        [OperationContract(Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfig", ReplyAction = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigUnsupportedVersionFaultFault")]
        void UmpSetCustomFieldAssignmentsByAlertConfig(List<TicketingIncidentCustomField> customFields, int alertconfigId);

        [OperationContract(Action = "urn:Server1/GetIncidentFieldsForInstance", ReplyAction = "urn:Server1/GetIncidentFieldsForInstanceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentFieldsForInstanceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentFieldsForInstanceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentFieldsForInstanceUnsupportedVersionFaultFault")]
        List<TicketingTableFieldLabelName> GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentImpacts", ReplyAction = "urn:Server1/GetIncidentImpactsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentImpactsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentImpactsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentImpactsUnsupportedVersionFaultFault")]
        List<TicketingSystem.IncidentImpact> GetIncidentImpacts(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentUrgencies", ReplyAction = "urn:Server1/GetIncidentUrgenciesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentUrgenciesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentUrgenciesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentUrgenciesUnsupportedVersionFaultFault")]
        List<TicketingSystem.IncidentUrgency> GetIncidentUrgencies(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentStates", ReplyAction = "urn:Server1/GetIncidentStatesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentStatesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentStatesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentStatesUnsupportedVersionFaultFault")]
        List<TicketingSystem.IncidentState> GetIncidentStates(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentResolutionCodes", ReplyAction = "urn:Server1/GetIncidentResolutionCodesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentResolutionCodesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentResolutionCodesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentResolutionCodesUnsupportedVersionFaultFault")]
        List<TicketingSystem.IncidentResolutionCode> GetIncidentResolutionCodes(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/LaunchRenraVoForExe", ReplyAction = "urn:Server1/LaunchRenraVoForExeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchRenraVoForExeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchRenraVoForExeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchRenraVoForExeUnsupportedVersionFaultFault")]
        int LaunchRenraVoForExe(string commandtype, string taskType, string serverName, string engineName, MemoryStream ms, int requestId, string error);

        [OperationContract(Action = "urn:Server1/GetSelectedDebugFiles", ReplyAction = "urn:Server1/GetSelectedDebugFilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSelectedDebugFilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSelectedDebugFilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSelectedDebugFilesUnsupportedVersionFaultFault")]
        Stream GetSelectedDebugFiles(List<string> debugFiles);

        [OperationContract(Action = "urn:Server1/GetConfigParamForSupport", ReplyAction = "urn:Server1/GetConfigParamForSupportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamForSupportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamForSupportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamForSupportUnsupportedVersionFaultFault")]
        string GetConfigParamForSupport(string name, bool isEncrypted, int hostnodeId);

        [OperationContract(Action = "urn:Server1/DisableAwsMeterSchedule", ReplyAction = "urn:Server1/DisableAwsMeterScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DisableAwsMeterScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DisableAwsMeterScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DisableAwsMeterScheduleUnsupportedVersionFaultFault")]
        EDBResult DisableAwsMeterSchedule();

        [OperationContract(Action = "urn:Server1/GetLastestAwsMeteringStatus", ReplyAction = "urn:Server1/GetLastestAwsMeteringStatusResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLastestAwsMeteringStatusUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLastestAwsMeteringStatusSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLastestAwsMeteringStatusUnsupportedVersionFaultFault")]
        AwsMeteringStatus GetLastestAwsMeteringStatus();

        [OperationContract(Action = "urn:Server1/GetLicenseUsage", ReplyAction = "urn:Server1/GetLicenseUsageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLicenseUsageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLicenseUsageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLicenseUsageUnsupportedVersionFaultFault")]
        int GetLicenseUsage();

        [OperationContract(Action = "urn:Server1/AddAwsMeteringStatus", ReplyAction = "urn:Server1/AddAwsMeteringStatusResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAwsMeteringStatusUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAwsMeteringStatusSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAwsMeteringStatusUnsupportedVersionFaultFault")]
        EDBResult AddAwsMeteringStatus(DateTime startDatetime, DateTime startDatetimeLocal, int? requestId, int status, string message, int consecutiveFailures, string meteredKey);

        [OperationContract(Action = "urn:Server1/ScheduleAwsMeteringRequest", ReplyAction = "urn:Server1/ScheduleAwsMeteringRequestResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ScheduleAwsMeteringRequestUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ScheduleAwsMeteringRequestSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ScheduleAwsMeteringRequestUnsupportedVersionFaultFault")]
        bool ScheduleAwsMeteringRequest();

        [OperationContract(Action = "urn:Server1/LaunchVmClientMapping", ReplyAction = "urn:Server1/LaunchVmClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchVmClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchVmClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchVmClientMappingUnsupportedVersionFaultFault")]
        int LaunchVmClientMapping(int requestId);

        [OperationContract(Action = "urn:Server1/DisableAzureMeterSchedule", ReplyAction = "urn:Server1/DisableAzureMeterScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DisableAzureMeterScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DisableAzureMeterScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DisableAzureMeterScheduleUnsupportedVersionFaultFault")]
        EDBResult DisableAzureMeterSchedule();

        [OperationContract(Action = "urn:Server1/SaveSupportTicket", ReplyAction = "urn:Server1/SaveSupportTicketResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveSupportTicketUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveSupportTicketSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveSupportTicketUnsupportedVersionFaultFault")]
        int SaveSupportTicket(SupportTicket supportTicket);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforce", ReplyAction = "urn:Server1/CreateCaseInSalesforceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CreateCaseInSalesforceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CreateCaseInSalesforceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CreateCaseInSalesforceUnsupportedVersionFaultFault")]
        void CreateCaseInSalesforce(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetAccountUsersInfo", ReplyAction = "urn:Server1/GetAccountUsersInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAccountUsersInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAccountUsersInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAccountUsersInfoUnsupportedVersionFaultFault")]
        SalesforceAccountUsersInfo GetAccountUsersInfo();

        [OperationContract(Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforce", ReplyAction = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceUnsupportedVersionFaultFault")]
        void UploadSupportTicketAttachmentsToSalesforce(int supportTicketId);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforceFromEmail", ReplyAction = "urn:Server1/CreateCaseInSalesforceFromEmailResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CreateCaseInSalesforceFromEmailUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CreateCaseInSalesforceFromEmailSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CreateCaseInSalesforceFromEmailUnsupportedVersionFaultFault")]
        void CreateCaseInSalesforceFromEmail(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetSupportTicketById", ReplyAction = "urn:Server1/GetSupportTicketByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSupportTicketByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSupportTicketByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSupportTicketByIdUnsupportedVersionFaultFault")]
        SupportTicket GetSupportTicketById(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetAdminTagReport", ReplyAction = "urn:Server1/GetAdminTagReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAdminTagReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAdminTagReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAdminTagReportUnsupportedVersionFaultFault")]
        AdminTagReportEntity GetAdminTagReport();

        [OperationContract(Action = "urn:Server1/GetTagById", ReplyAction = "urn:Server1/GetTagByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTagByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTagByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTagByIdUnsupportedVersionFaultFault")]
        DataContracts.Tag GetTagById(long id);

        [OperationContract(Action = "urn:Server1/GetTagByKey", ReplyAction = "urn:Server1/GetTagByKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTagByKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTagByKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTagByKeyUnsupportedVersionFaultFault")]
        DataContracts.Tag GetTagByKey(string key);

        [OperationContract(Action = "urn:Server1/AddManualTag", ReplyAction = "urn:Server1/AddManualTagResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddManualTagUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddManualTagSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddManualTagUnsupportedVersionFaultFault")]
        void AddManualTag(DataContracts.Tag tag);

        [OperationContract(Action = "urn:Server1/DeleteTags", ReplyAction = "urn:Server1/DeleteTagsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteTagsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteTagsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteTagsUnsupportedVersionFaultFault")]
        void DeleteTags(List<int> tagsToDelete);

        [OperationContract(Action = "urn:Server1/UpdateTagZoning", ReplyAction = "urn:Server1/UpdateTagZoningResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateTagZoningUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateTagZoningSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateTagZoningUnsupportedVersionFaultFault")]
        void UpdateTagZoning(DataContracts.Tag tag);

        [OperationContract(Action = "urn:Server1/AddAuditLogEntry", ReplyAction = "urn:Server1/AddAuditLogEntryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAuditLogEntryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAuditLogEntrySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAuditLogEntryUnsupportedVersionFaultFault")]
        void AddAuditLogEntry(EAuditLogActionType actionType, EAuditLogEntityType entityType, int? entityId, List<AuditLogChange> auditLogChanges);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedbacks", ReplyAction = "urn:Server1/MLSaveUserFeedbacksResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLSaveUserFeedbacksUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLSaveUserFeedbacksSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLSaveUserFeedbacksUnsupportedVersionFaultFault")]
        void MLSaveUserFeedbacks(List<UserFeedbackEntity> feedbacks, String type);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedback", ReplyAction = "urn:Server1/MLSaveUserFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLSaveUserFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLSaveUserFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLSaveUserFeedbackUnsupportedVersionFaultFault")]
        void MLSaveUserFeedback(DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, String type);

        [OperationContract(Action = "urn:Server1/MLStorageSaveUserFeedback", ReplyAction = "urn:Server1/MLStorageSaveUserFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLStorageSaveUserFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLStorageSaveUserFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLStorageSaveUserFeedbackUnsupportedVersionFaultFault")]
        void MLStorageSaveUserFeedback(DateTime Date, int ServerId, String StorageUnit, bool ConfidenceLevel);

        [OperationContract(Action = "urn:Server1/MLUpdateMissedBackupPrediction", ReplyAction = "urn:Server1/MLUpdateMissedBackupPredictionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLUpdateMissedBackupPredictionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLUpdateMissedBackupPredictionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLUpdateMissedBackupPredictionUnsupportedVersionFaultFault")]
        void MLUpdateMissedBackupPrediction(long predictionId, DateTime feedbackDate);

        [OperationContract(Name = "AITrainingModels", Action = "urn:Server1/AITrainingModels", ReplyAction = "urn:Server1/AITrainingModelsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AITrainingModelsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AITrainingModelsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AITrainingModelsUnsupportedVersionFaultFault")]
        void AITraining(int requestId, string serviceName);

        [OperationContract(Name = "AIBackupPredictions", Action = "urn:Server1/AIBackupPredictions", ReplyAction = "urn:Server1/AIBackupPredictionsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AIBackupPredictionsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AIBackupPredictionsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AIBackupPredictionsUnsupportedVersionFaultFault")]
        void AIPredictions(int requestId, string serviceName);

        [OperationContract(Action = "urn:Server1/RunServerUpdate", ReplyAction = "urn:Server1/RunServerUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunServerUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunServerUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunServerUpdateUnsupportedVersionFaultFault")]
        EDBResult RunServerUpdate(int nServerUID, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunUpdate", ReplyAction = "urn:Server1/RunUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunUpdateUnsupportedVersionFaultFault")]
        int RunUpdate(int nServerUID, string commandType, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunMultipleServerUpdates", ReplyAction = "urn:Server1/RunMultipleServerUpdatesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunMultipleServerUpdatesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunMultipleServerUpdatesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunMultipleServerUpdatesUnsupportedVersionFaultFault")]
        Dictionary<int, EDBResult> RunMultipleServerUpdates(string commandType, int[] serverIds, DateTime? fromDate, DateTime? toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/CollectLogCapture", ReplyAction = "urn:Server1/CollectLogCaptureResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CollectLogCaptureUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CollectLogCaptureSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CollectLogCaptureUnsupportedVersionFaultFault")]
        Dictionary<int, EDBResult> CollectLogCapture(string commandType, int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetXMLServerPropertiesByServerId", ReplyAction = "urn:Server1/GetXMLServerPropertiesByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetXMLServerPropertiesByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetXMLServerPropertiesByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetXMLServerPropertiesByServerIdUnsupportedVersionFaultFault")]
        string GetXMLServerPropertiesByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/DeleteServers", ReplyAction = "urn:Server1/DeleteServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteServersUnsupportedVersionFaultFault")]
        EDBResult DeleteServers(params int[] serverIds);

        [OperationContract(Action = "urn:Server1/TestServerConnection", ReplyAction = "urn:Server1/TestServerConnectionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestServerConnectionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestServerConnectionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestServerConnectionUnsupportedVersionFaultFault")]
        int[] TestServerConnection(params int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetDuplicateServerNamesFromDB", ReplyAction = "urn:Server1/GetDuplicateServerNamesFromDBResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDuplicateServerNamesFromDBUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDuplicateServerNamesFromDBSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDuplicateServerNamesFromDBUnsupportedVersionFaultFault")]
        List<String> GetDuplicateServerNamesFromDB(int productId, params String[] serverNames);

        [OperationContract(Action = "urn:Server1/AddServers", ReplyAction = "urn:Server1/AddServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddServersUnsupportedVersionFaultFault")]
        List<Server> AddServers(System.Collections.Hashtable serverPropTable, params Server[] servers);

        [OperationContract(Action = "urn:Server1/BulkAddServers", ReplyAction = "urn:Server1/BulkAddServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BulkAddServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BulkAddServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BulkAddServersUnsupportedVersionFaultFault")]
        string[] BulkAddServers(string csvContent);

        [OperationContract(Action = "urn:Server1/BulkAddServersCsvFile", ReplyAction = "urn:Server1/BulkAddServersCsvFileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BulkAddServersCsvFileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BulkAddServersCsvFileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BulkAddServersCsvFileUnsupportedVersionFaultFault")]
        string[] BulkAddServersCsvFile(string csvContent, bool preview);

        [OperationContract(Action = "urn:Server1/BatchAddRDCS", ReplyAction = "urn:Server1/BatchAddRDCSResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BatchAddRDCSUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BatchAddRDCSSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BatchAddRDCSUnsupportedVersionFaultFault")]
        string[] BatchAddRDCS(string csvContent);

        [OperationContract(Action = "urn:Server1/BuildCSVTemplateForBulkAddServers", ReplyAction = "urn:Server1/BuildCSVTemplateForBulkAddServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BuildCSVTemplateForBulkAddServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BuildCSVTemplateForBulkAddServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BuildCSVTemplateForBulkAddServersUnsupportedVersionFaultFault")]
        string BuildCSVTemplateForBulkAddServers(string backupProductName, int? dusId);

        [OperationContract(Action = "urn:Server1/EditServers", ReplyAction = "urn:Server1/EditServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EditServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EditServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EditServersUnsupportedVersionFaultFault")]
        EDBResult EditServers(System.Collections.Hashtable serverPropTable, params int[] servers);

        [OperationContract(Action = "urn:Server1/CheckServerConnectionStatus", ReplyAction = "urn:Server1/CheckServerConnectionStatusResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CheckServerConnectionStatusUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CheckServerConnectionStatusSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CheckServerConnectionStatusUnsupportedVersionFaultFault")]
        Dictionary<int, KeyValuePair<string, string>> CheckServerConnectionStatus(params int[] requestIds);

        [OperationContract(Action = "urn:Server1/GetServerById", ReplyAction = "urn:Server1/GetServerByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerByIdUnsupportedVersionFaultFault")]
        Server GetServerById(int serverId);

        [OperationContract(Action = "urn:Server1/GetServersByIds", ReplyAction = "urn:Server1/GetServersByIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServersByIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServersByIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServersByIdsUnsupportedVersionFaultFault")]
        List<Server> GetServersByIds(int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetServerPropertiesByServerIds", ReplyAction = "urn:Server1/GetServerPropertiesByServerIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerPropertiesByServerIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerPropertiesByServerIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerPropertiesByServerIdsUnsupportedVersionFaultFault")]
        System.Collections.Hashtable GetServerPropertiesByServerIds(params int[] list);

        [OperationContract(Action = "urn:Server1/GetBackupServerZoneAssignments", ReplyAction = "urn:Server1/GetBackupServerZoneAssignmentsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupServerZoneAssignmentsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupServerZoneAssignmentsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupServerZoneAssignmentsUnsupportedVersionFaultFault")]
        List<BackupServerZoningAssignment> GetBackupServerZoneAssignments(params int[] serverIds);

        [OperationContract(Action = "urn:Server1/SetBackupServerZoneAssignments", ReplyAction = "urn:Server1/SetBackupServerZoneAssignmentsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetBackupServerZoneAssignmentsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetBackupServerZoneAssignmentsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetBackupServerZoneAssignmentsUnsupportedVersionFaultFault")]
        EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment);

        [OperationContract(Name = "DecommissionServer", Action = "urn:Server1/DecommissionServer", ReplyAction = "urn:Server1/DecommissionServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DecommissionServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DecommissionServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DecommissionServerUnsupportedVersionFaultFault")]
        void DecommissionServers(params int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetServerWithScheduleGroupPropertiesList", ReplyAction = "urn:Server1/GetServerWithScheduleGroupPropertiesListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerWithScheduleGroupPropertiesListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerWithScheduleGroupPropertiesListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerWithScheduleGroupPropertiesListUnsupportedVersionFaultFault")]
        List<ServerWithScheduleGroupProperties> GetServerWithScheduleGroupPropertiesList();

        [OperationContract(Action = "urn:Server1/GetUpdateTypesSupportedByServer", ReplyAction = "urn:Server1/GetUpdateTypesSupportedByServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUpdateTypesSupportedByServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUpdateTypesSupportedByServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUpdateTypesSupportedByServerUnsupportedVersionFaultFault")]
        HashSet<string> GetUpdateTypesSupportedByServer(int serverId);

        [OperationContract(Action = "urn:Server1/GetServerList", ReplyAction = "urn:Server1/GetServerListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerListUnsupportedVersionFaultFault")]
        List<Server> GetServerList();

        [OperationContract(Action = "urn:Server1/SetEffectiveDDDate", ReplyAction = "urn:Server1/SetEffectiveDDDateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetEffectiveDDDateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetEffectiveDDDateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetEffectiveDDDateUnsupportedVersionFaultFault")]
        EDBResult SetEffectiveDDDate(List<serverPolicyPair> serverPolicyPairs, DateTime date);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaHTMLString", ReplyAction = "urn:Server1/GetReportCriteriaHTMLStringResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportCriteriaHTMLStringUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportCriteriaHTMLStringSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportCriteriaHTMLStringUnsupportedVersionFaultFault")]
        string GetReportCriteriaHTMLString(int criteriaId);

        [OperationContract(Action = "urn:Server1/SetReportDataCriteriaSavedReport", ReplyAction = "urn:Server1/SetReportDataCriteriaSavedReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetReportDataCriteriaSavedReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetReportDataCriteriaSavedReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetReportDataCriteriaSavedReportUnsupportedVersionFaultFault")]
        void SetReportDataCriteriaSavedReport(int savedreportId, Guid reportGuid, Guid operationGuid);

        [OperationContract(Action = "urn:Server1/GetServerViewList", ReplyAction = "urn:Server1/GetServerViewListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerViewListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerViewListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerViewListUnsupportedVersionFaultFault")]
        List<ServerView> GetServerViewList();

        [OperationContract(Action = "urn:Server1/AddServerGroup", ReplyAction = "urn:Server1/AddServerGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddServerGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddServerGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddServerGroupUnsupportedVersionFaultFault")]
        EDBResult AddServerGroup(ref ServerGroup servergroup);

        [OperationContract(Action = "urn:Server1/UpdateServerGroup", ReplyAction = "urn:Server1/UpdateServerGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateServerGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateServerGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateServerGroupUnsupportedVersionFaultFault")]
        void UpdateServerGroup(ServerGroup servergroup);

        [OperationContract(Action = "urn:Server1/DeleteServerGroups", ReplyAction = "urn:Server1/DeleteServerGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteServerGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteServerGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteServerGroupsUnsupportedVersionFaultFault")]
        void DeleteServerGroups(List<int> groupIds);

        [OperationContract(Action = "urn:Server1/GetServerGroupsByIds", ReplyAction = "urn:Server1/GetServerGroupsByIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerGroupsByIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerGroupsByIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerGroupsByIdsUnsupportedVersionFaultFault")]
        List<ServerGroup> GetServerGroupsByIds(List<int> groupIds);

        [OperationContract(Action = "urn:Server1/GetServerGroupList", ReplyAction = "urn:Server1/GetServerGroupListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerGroupListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerGroupListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerGroupListUnsupportedVersionFaultFault")]
        List<ServerGroup> GetServerGroupList();

        [OperationContract(Action = "urn:Server1/GetClientViewList", ReplyAction = "urn:Server1/GetClientViewListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientViewListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientViewListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientViewListUnsupportedVersionFaultFault")]
        List<ClientView> GetClientViewList(int serverId);

        [OperationContract(Action = "urn:Server1/GetDatabaseOperationList", ReplyAction = "urn:Server1/GetDatabaseOperationListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDatabaseOperationListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDatabaseOperationListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDatabaseOperationListUnsupportedVersionFaultFault")]
        List<DatabaseOperation> GetDatabaseOperationList(string commandType, EStatusCode statusCode, ESchedulingStatus isScheduled);

        [OperationContract(Action = "urn:Server1/CancelRequest", ReplyAction = "urn:Server1/CancelRequestResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelRequestUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelRequestSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelRequestUnsupportedVersionFaultFault")]
        void CancelRequest(int[] requestIds);

        [OperationContract(Action = "urn:Server1/GetServerSchedule", ReplyAction = "urn:Server1/GetServerScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerScheduleUnsupportedVersionFaultFault")]
        List<ServerSchedule> GetServerSchedule(int serverId, string commandType);

        [OperationContract(Action = "urn:Server1/GetServerSchedulesByServerIds", ReplyAction = "urn:Server1/GetServerSchedulesByServerIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerSchedulesByServerIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerSchedulesByServerIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerSchedulesByServerIdsUnsupportedVersionFaultFault")]
        List<ServerSchedule> GetServerSchedulesByServerIds(string commandType, params int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupById", ReplyAction = "urn:Server1/GetScheduleGroupByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupByIdUnsupportedVersionFaultFault")]
        ScheduleGroup GetScheduleGroupById(int groupId);

        [OperationContract(Action = "urn:Server1/SaveScheduleGroup", ReplyAction = "urn:Server1/SaveScheduleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveScheduleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveScheduleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveScheduleGroupUnsupportedVersionFaultFault")]
        EDBResult SaveScheduleGroup(ref ScheduleGroup sg);

        [OperationContract(Action = "urn:Server1/DeleteScheduleGroup", ReplyAction = "urn:Server1/DeleteScheduleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteScheduleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteScheduleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteScheduleGroupUnsupportedVersionFaultFault")]
        EDBResult DeleteScheduleGroup(int groupId);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupViewList", ReplyAction = "urn:Server1/GetScheduleGroupViewListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupViewListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupViewListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupViewListUnsupportedVersionFaultFault")]
        List<ScheduleGroupView> GetScheduleGroupViewList(EScheduleGroupType type);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupList", ReplyAction = "urn:Server1/GetScheduleGroupListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupListUnsupportedVersionFaultFault")]
        List<ScheduleGroupForDisplay> GetScheduleGroupList(EScheduleGroupType type, bool showUnscheduled);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupByName", ReplyAction = "urn:Server1/GetScheduleGroupByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupByNameUnsupportedVersionFaultFault")]
        ScheduleGroup GetScheduleGroupByName(string scheduleName);

        [OperationContract(Action = "urn:Server1/AssignScheduleGroupToMultipleServers", ReplyAction = "urn:Server1/AssignScheduleGroupToMultipleServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignScheduleGroupToMultipleServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignScheduleGroupToMultipleServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignScheduleGroupToMultipleServersUnsupportedVersionFaultFault")]
        EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, Dictionary<string, int[]> servers);

        [OperationContract(Action = "urn:Server1/GetDatabaseMaintenanceScheduleIds", ReplyAction = "urn:Server1/GetDatabaseMaintenanceScheduleIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDatabaseMaintenanceScheduleIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDatabaseMaintenanceScheduleIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDatabaseMaintenanceScheduleIdsUnsupportedVersionFaultFault")]
        List<int> GetDatabaseMaintenanceScheduleIds();

        [OperationContract(Action = "urn:Server1/PauseResumeAllSchedules", ReplyAction = "urn:Server1/PauseResumeAllSchedulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PauseResumeAllSchedulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PauseResumeAllSchedulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PauseResumeAllSchedulesUnsupportedVersionFaultFault")]
        PauseResumeScheduleResult PauseResumeAllSchedules();

        [OperationContract(Action = "urn:Server1/GetBackupProductList", ReplyAction = "urn:Server1/GetBackupProductListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductListUnsupportedVersionFaultFault")]
        List<BackupProduct> GetBackupProductList();

        [OperationContract(Action = "urn:Server1/GetBackupProductById", ReplyAction = "urn:Server1/GetBackupProductByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductByIdUnsupportedVersionFaultFault")]
        BackupProduct GetBackupProductById(int productId);

        [OperationContract(Action = "urn:Server1/GetBackupProductByServerId", ReplyAction = "urn:Server1/GetBackupProductByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductByServerIdUnsupportedVersionFaultFault")]
        BackupProduct GetBackupProductByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/GetServerUpdateTypesByProductId", ReplyAction = "urn:Server1/GetServerUpdateTypesByProductIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerUpdateTypesByProductIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerUpdateTypesByProductIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerUpdateTypesByProductIdUnsupportedVersionFaultFault")]
        HashSet<string> GetServerUpdateTypesByProductId(int productId);

        [OperationContract(Action = "urn:Server1/GetBackupProductsByServerIds", ReplyAction = "urn:Server1/GetBackupProductsByServerIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductsByServerIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductsByServerIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductsByServerIdsUnsupportedVersionFaultFault")]
        List<BackupProduct> GetBackupProductsByServerIds(params int[] list);

        [OperationContract(Action = "urn:Server1/GetXMLPropertiesDefinitionByProductId", ReplyAction = "urn:Server1/GetXMLPropertiesDefinitionByProductIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetXMLPropertiesDefinitionByProductIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetXMLPropertiesDefinitionByProductIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetXMLPropertiesDefinitionByProductIdUnsupportedVersionFaultFault")]
        string GetXMLPropertiesDefinitionByProductId(int productId);

        [OperationContract(Action = "urn:Server1/GetAllPossibleTypesOfUpdate", ReplyAction = "urn:Server1/GetAllPossibleTypesOfUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllPossibleTypesOfUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllPossibleTypesOfUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllPossibleTypesOfUpdateUnsupportedVersionFaultFault")]
        HashSet<string> GetAllPossibleTypesOfUpdate();

        [OperationContract(Action = "urn:Server1/GetDUSList", ReplyAction = "urn:Server1/GetDUSListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSListUnsupportedVersionFaultFault")]
        List<DUS> GetDUSList();

        [OperationContract(Action = "urn:Server1/GetDUSListForProducts", ReplyAction = "urn:Server1/GetDUSListForProductsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSListForProductsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSListForProductsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSListForProductsUnsupportedVersionFaultFault")]
        List<DUS> GetDUSListForProducts(int[] productIds);

        [OperationContract(Action = "urn:Server1/GetDUSByServerId", ReplyAction = "urn:Server1/GetDUSByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSByServerIdUnsupportedVersionFaultFault")]
        DUS GetDUSByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/AddDUSRDC", ReplyAction = "urn:Server1/AddDUSRDCResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddDUSRDCUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddDUSRDCSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddDUSRDCUnsupportedVersionFaultFault")]
        EDBResult AddDUSRDC(DUS dusRDC);

        [OperationContract(Action = "urn:Server1/UpdateDUSRDC", ReplyAction = "urn:Server1/UpdateDUSRDCResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateDUSRDCUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateDUSRDCSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateDUSRDCUnsupportedVersionFaultFault")]
        EDBResult UpdateDUSRDC(DUS dusRDC);

        [OperationContract(Action = "urn:Server1/GetDUSByHostId", ReplyAction = "urn:Server1/GetDUSByHostIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSByHostIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSByHostIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSByHostIdUnsupportedVersionFaultFault")]
        DUS GetDUSByHostId(int hostId);

        [OperationContract(Action = "urn:Server1/ToggleDUSRDC", ReplyAction = "urn:Server1/ToggleDUSRDCResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ToggleDUSRDCUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ToggleDUSRDCSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ToggleDUSRDCUnsupportedVersionFaultFault")]
        EDBResult ToggleDUSRDC(bool enable, params int[] hostIds);

        [OperationContract(Action = "urn:Server1/PushNotificationPackage", ReplyAction = "urn:Server1/PushNotificationPackageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PushNotificationPackageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PushNotificationPackageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PushNotificationPackageUnsupportedVersionFaultFault")]
        EDBResult PushNotificationPackage(int hostNodeId, int packageId, DateTime startDatetime);

        [OperationContract(Action = "urn:Server1/CancelPackage", ReplyAction = "urn:Server1/CancelPackageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelPackageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelPackageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelPackageUnsupportedVersionFaultFault")]
        EDBResult CancelPackage(int packageId, int destinationHostNodeId);

        [OperationContract(Action = "urn:Server1/PushChangeRdcsStatusNotification", ReplyAction = "urn:Server1/PushChangeRdcsStatusNotificationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PushChangeRdcsStatusNotificationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PushChangeRdcsStatusNotificationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PushChangeRdcsStatusNotificationUnsupportedVersionFaultFault")]
        EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid);

        [OperationContract(Action = "urn:Server1/GetLatestDcfuRdcPackage", ReplyAction = "urn:Server1/GetLatestDcfuRdcPackageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLatestDcfuRdcPackageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLatestDcfuRdcPackageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLatestDcfuRdcPackageUnsupportedVersionFaultFault")]
        Entities.Package GetLatestDcfuRdcPackage();

        [OperationContract(Action = "urn:Server1/MailSavedReport", ReplyAction = "urn:Server1/MailSavedReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailSavedReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailSavedReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailSavedReportUnsupportedVersionFaultFault")]
        Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses);

        [OperationContract(Action = "urn:Server1/MailSavedReportWithSubject", ReplyAction = "urn:Server1/MailSavedReportWithSubjectResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailSavedReportWithSubjectUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailSavedReportWithSubjectSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailSavedReportWithSubjectUnsupportedVersionFaultFault")]
        Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses);

        [OperationContract(Action = "urn:Server1/MailReport", ReplyAction = "urn:Server1/MailReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailReportUnsupportedVersionFaultFault")]
        void MailReport(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses);

        [OperationContract(Action = "urn:Server1/MailTestEmailMessage", ReplyAction = "urn:Server1/MailTestEmailMessageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailTestEmailMessageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailTestEmailMessageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailTestEmailMessageUnsupportedVersionFaultFault")]
        void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret);

        [OperationContract(Action = "urn:Server1/MailReportDetailed", ReplyAction = "urn:Server1/MailReportDetailedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailReportDetailedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailReportDetailedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailReportDetailedUnsupportedVersionFaultFault")]
        Guid MailReportDetailed(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses);

        [OperationContract(Action = "urn:Server1/MailReportDetailedWithDetails", ReplyAction = "urn:Server1/MailReportDetailedWithDetailsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailReportDetailedWithDetailsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailReportDetailedWithDetailsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailReportDetailedWithDetailsUnsupportedVersionFaultFault")]
        Guid MailReportDetailedWithDetails(Guid reportGUID, Dictionary<string, QueryCriteriaItem> criteria, string reportName, Guid reportDetailGuid, Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, EZipEmailFileLimits zipFilesWhenSizeOver, params string[] addresses);

        [OperationContract(Action = "urn:Server1/DashboardSettingsRead", ReplyAction = "urn:Server1/DashboardSettingsReadResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DashboardSettingsReadUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DashboardSettingsReadSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DashboardSettingsReadUnsupportedVersionFaultFault")]
        DashboardSettings DashboardSettingsRead();

        [OperationContract(Action = "urn:Server1/DashboardSettingsUpdate", ReplyAction = "urn:Server1/DashboardSettingsUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DashboardSettingsUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DashboardSettingsUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DashboardSettingsUpdateUnsupportedVersionFaultFault")]
        void DashboardSettingsUpdate(DashboardSettings settings);

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsRead", ReplyAction = "urn:Server1/ExportUNCPathSettingsReadResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportUNCPathSettingsReadUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportUNCPathSettingsReadSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportUNCPathSettingsReadUnsupportedVersionFaultFault")]
        ExportUNCPathSettings ExportUNCPathSettingsRead();

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsUpdate", ReplyAction = "urn:Server1/ExportUNCPathSettingsUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportUNCPathSettingsUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportUNCPathSettingsUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportUNCPathSettingsUpdateUnsupportedVersionFaultFault")]
        void ExportUNCPathSettingsUpdate(ExportUNCPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsRead", ReplyAction = "urn:Server1/ExportProviderPathSettingsReadResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportProviderPathSettingsReadUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportProviderPathSettingsReadSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportProviderPathSettingsReadUnsupportedVersionFaultFault")]
        ExportProviderPathSettings ExportProviderPathSettingsRead();

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsUpdate", ReplyAction = "urn:Server1/ExportProviderPathSettingsUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportProviderPathSettingsUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportProviderPathSettingsUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportProviderPathSettingsUpdateUnsupportedVersionFaultFault")]
        void ExportProviderPathSettingsUpdate(ExportProviderPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsTest", ReplyAction = "urn:Server1/ExportProviderPathSettingsTestResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportProviderPathSettingsTestUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportProviderPathSettingsTestSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportProviderPathSettingsTestUnsupportedVersionFaultFault")]
        Task<ResponseDefault> ExportProviderPathSettingsTestAsync(ExportProviderPathSettings settings);

        [OperationContract(Action = "urn:Server1/LaunchAlertCalculation", ReplyAction = "urn:Server1/LaunchAlertCalculationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchAlertCalculationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchAlertCalculationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchAlertCalculationUnsupportedVersionFaultFault")]
        void LaunchAlertCalculation(int requestId, string commandtype);

        [OperationContract(Action = "urn:Server1/MailScheduledObject", ReplyAction = "urn:Server1/MailScheduledObjectResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailScheduledObjectUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailScheduledObjectSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailScheduledObjectUnsupportedVersionFaultFault")]
        string MailScheduledObject(int commandObjectId, int requestId);

        [OperationContract(Action = "urn:Server1/EncryptPassword", ReplyAction = "urn:Server1/EncryptPasswordResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EncryptPasswordUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EncryptPasswordSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EncryptPasswordUnsupportedVersionFaultFault")]
        string EncryptPassword(string password);

        [OperationContract(Action = "urn:Server1/GetDashboardByName", ReplyAction = "urn:Server1/GetDashboardByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardByNameUnsupportedVersionFaultFault")]
        Dashboard GetDashboardByName(string name);

        [OperationContract(Action = "urn:Server1/SetEmailingSchedule", ReplyAction = "urn:Server1/SetEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetEmailingScheduleUnsupportedVersionFaultFault")]
        EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule);

        [OperationContract(Action = "urn:Server1/GetEmailingSchedule", ReplyAction = "urn:Server1/GetEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailingScheduleUnsupportedVersionFaultFault")]
        EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleList", ReplyAction = "urn:Server1/GetEmailingScheduleListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailingScheduleListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailingScheduleListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailingScheduleListUnsupportedVersionFaultFault")]
        List<EmailingSchedule> GetEmailingScheduleList(int reportDerivedTypeId);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingScheduleList", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardEmailingScheduleListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardEmailingScheduleListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardEmailingScheduleListUnsupportedVersionFaultFault")]
        List<EmailingSchedule> GetDashboardEmailingScheduleList(int commandObjectId);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleDetails", ReplyAction = "urn:Server1/GetEmailingScheduleDetailsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailingScheduleDetailsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailingScheduleDetailsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailingScheduleDetailsUnsupportedVersionFaultFault")]
        List<EmailingSchedule> GetEmailingScheduleDetails(int commandObjectId);

        [OperationContract(Action = "urn:Server1/UpdateDefaultUNCPathForSchedule", ReplyAction = "urn:Server1/UpdateDefaultUNCPathForScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateDefaultUNCPathForScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateDefaultUNCPathForScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateDefaultUNCPathForScheduleUnsupportedVersionFaultFault")]
        void UpdateDefaultUNCPathForSchedule(string uncPath);

        [OperationContract(Action = "urn:Server1/DeleteEmailingSchedule", ReplyAction = "urn:Server1/DeleteEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteEmailingScheduleUnsupportedVersionFaultFault")]
        void DeleteEmailingSchedule(int commandObjectId);

        [OperationContract(Action = "urn:Server1/RunScheduledReport", ReplyAction = "urn:Server1/RunScheduledReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunScheduledReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunScheduledReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunScheduledReportUnsupportedVersionFaultFault")]
        void RunScheduledReport(int commandObjectId);

        [OperationContract(Action = "urn:Server1/ExportScheduleObject", ReplyAction = "urn:Server1/ExportScheduleObjectResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportScheduleObjectUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportScheduleObjectSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportScheduleObjectUnsupportedVersionFaultFault")]
        string ExportScheduleObject(int scheduleCommandObjectId, int? requestId);

        [OperationContract(Action = "urn:Server1/GetConfigurationProvider", ReplyAction = "urn:Server1/GetConfigurationProviderResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigurationProviderUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigurationProviderSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigurationProviderUnsupportedVersionFaultFault")]
        EnumExportProviderConfiguration GetConfigurationProvider(bool exportEnabled, bool exportProviderEnabled);

        [OperationContract(Action = "urn:Server1/ExportScheduleObjectAltaVex", ReplyAction = "urn:Server1/ExportScheduleObjectAltaVexResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportScheduleObjectAltaVexUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportScheduleObjectAltaVexSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportScheduleObjectAltaVexUnsupportedVersionFaultFault")]
        string ExportScheduleObjectAltaVex(int scheduleCommandObjectId, int? requestId);

        [OperationContract(Action = "urn:Server1/ExportSavedReportAltaVex", ReplyAction = "urn:Server1/ExportSavedReportAltaVexResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportSavedReportAltaVexUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportSavedReportAltaVexSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportSavedReportAltaVexUnsupportedVersionFaultFault")]
        string ExportSavedReportAltaVex(int savedReportId, int sharedReportId, EAltaVexExportType exportType, int? requestId);

        [OperationContract(Action = "urn:Server1/ExportSavedReportDetailsAltaVex", ReplyAction = "urn:Server1/ExportSavedReportDetailsAltaVexResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportSavedReportDetailsAltaVexUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportSavedReportDetailsAltaVexSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportSavedReportDetailsAltaVexUnsupportedVersionFaultFault")]
        string ExportSavedReportDetailsAltaVex(int savedReportId, int sharedReportId, int detailPage, string detailData, EAltaVexExportType exportType, int? requestId);

        [OperationContract(Action = "urn:Server1/GetAdditionalInfoExportReport", ReplyAction = "urn:Server1/GetAdditionalInfoExportReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAdditionalInfoExportReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAdditionalInfoExportReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAdditionalInfoExportReportUnsupportedVersionFaultFault")]
        AdditionalInfoExportReport GetAdditionalInfoExportReport(SavedReport sr, bool loadReportData);

        [OperationContract(Action = "urn:Server1/UNCExportSingleReport", ReplyAction = "urn:Server1/UNCExportSingleReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UNCExportSingleReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UNCExportSingleReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UNCExportSingleReportUnsupportedVersionFaultFault")]
        string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, int? requestId);

        [OperationContract(Action = "urn:Server1/UNCExportDashboard", ReplyAction = "urn:Server1/UNCExportDashboardResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UNCExportDashboardUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UNCExportDashboardSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UNCExportDashboardUnsupportedVersionFaultFault")]
        string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, int? requestId);

        [OperationContract(Action = "urn:Server1/TestExport", ReplyAction = "urn:Server1/TestExportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestExportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestExportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestExportUnsupportedVersionFaultFault")]
        string TestExport(string uncpath, string domain = "", string username = "", string password = "");

        [OperationContract(Action = "urn:Server1/IsUncPathLoginConfigured", ReplyAction = "urn:Server1/IsUncPathLoginConfiguredResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsUncPathLoginConfiguredUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsUncPathLoginConfiguredSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsUncPathLoginConfiguredUnsupportedVersionFaultFault")]
        bool IsUncPathLoginConfigured();

        [OperationContract(Action = "urn:Server1/GetCriteriaLookupItems", ReplyAction = "urn:Server1/GetCriteriaLookupItemsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCriteriaLookupItemsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCriteriaLookupItemsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCriteriaLookupItemsUnsupportedVersionFaultFault")]
        List<LookupItem> GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, Dictionary<string, QueryCriteriaItem> scopingCriteria);

        [OperationContract(Action = "urn:Server1/GetCriteriaQualifiers", ReplyAction = "urn:Server1/GetCriteriaQualifiersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCriteriaQualifiersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCriteriaQualifiersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCriteriaQualifiersUnsupportedVersionFaultFault")]
        List<string> GetCriteriaQualifiers(string criteriaName);

        [OperationContract(Action = "urn:Server1/AddZoneType", ReplyAction = "urn:Server1/AddZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZoneTypeUnsupportedVersionFaultFault")]
        void AddZoneType(ZoneType type);

        [OperationContract(Action = "urn:Server1/AddorUpdateAllZoneType", ReplyAction = "urn:Server1/AddorUpdateAllZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddorUpdateAllZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddorUpdateAllZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddorUpdateAllZoneTypeUnsupportedVersionFaultFault")]
        void AddorUpdateAllZoneType(ZoneType type, List<Zone> zonesToInsert, List<Zone> zonesToUpdate, List<int> zonesToDelete);

        [OperationContract(Action = "urn:Server1/UpdateZoneType", ReplyAction = "urn:Server1/UpdateZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZoneTypeUnsupportedVersionFaultFault")]
        void UpdateZoneType(ZoneType type);

        [OperationContract(Action = "urn:Server1/GetRdcUpgradePackageList", ReplyAction = "urn:Server1/GetRdcUpgradePackageListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRdcUpgradePackageListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRdcUpgradePackageListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRdcUpgradePackageListUnsupportedVersionFaultFault")]
        List<Entities.Package> GetRdcUpgradePackageList();

        [OperationContract(Action = "urn:Server1/GetDcfuExchangePackagesList", ReplyAction = "urn:Server1/GetDcfuExchangePackagesListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDcfuExchangePackagesListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDcfuExchangePackagesListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDcfuExchangePackagesListUnsupportedVersionFaultFault")]
        List<DcfuExchangePackage> GetDcfuExchangePackagesList();

        [OperationContract(Action = "urn:Server1/GetTimeZoneInfoById", ReplyAction = "urn:Server1/GetTimeZoneInfoByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneInfoByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneInfoByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneInfoByIdUnsupportedVersionFaultFault")]
        System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId);

        [OperationContract(Action = "urn:Server1/GetTimeZoneList", ReplyAction = "urn:Server1/GetTimeZoneListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneListUnsupportedVersionFaultFault")]
        List<TimeZone> GetTimeZoneList();

        [OperationContract(Name = "GetTimeZoneListWithParam", Action = "urn:Server1/GetTimeZoneListWithParam", ReplyAction = "urn:Server1/GetTimeZoneListWithParamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneListWithParamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneListWithParamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneListWithParamUnsupportedVersionFaultFault")]
        List<TimeZone> GetTimeZoneList(bool getLogicalTimeZones);

        [OperationContract(Action = "urn:Server1/GetTimeZoneByServerId", ReplyAction = "urn:Server1/GetTimeZoneByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneByServerIdUnsupportedVersionFaultFault")]
        TimeZone GetTimeZoneByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/SendEmailWithPdfInBase64Format", ReplyAction = "urn:Server1/SendEmailWithPdfInBase64FormatResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SendEmailWithPdfInBase64FormatUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SendEmailWithPdfInBase64FormatSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SendEmailWithPdfInBase64FormatUnsupportedVersionFaultFault")]
        ResponseDefault SendEmailWithPdfInBase64Format(string to, string subject, string messageBody , string pdfFileName, string pdfBase64, string imageBase64 , int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomizationSettings", ReplyAction = "urn:Server1/SetDashboardCustomizationSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDashboardCustomizationSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDashboardCustomizationSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDashboardCustomizationSettingsUnsupportedVersionFaultFault")]
        void SetDashboardCustomizationSettings(DashboardCustomization settings, List<DashboardMetadata> dmlist, bool applyToMe, List<string> groups, bool resetUserSettings, bool overwriteAllPersonalSettings);

        [OperationContract(Action = "urn:Server1/SetEncryptionKey", ReplyAction = "urn:Server1/SetEncryptionKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetEncryptionKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetEncryptionKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetEncryptionKeyUnsupportedVersionFaultFault")]
        string SetEncryptionKey(string encryptionKey);

        [OperationContract(Action = "urn:Server1/GetEncryptionKey", ReplyAction = "urn:Server1/GetEncryptionKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEncryptionKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEncryptionKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEncryptionKeyUnsupportedVersionFaultFault")]
        string GetEncryptionKey(string defaultEncryptionKey);

        [OperationContract(Action = "urn:Server1/GetUIXMLMetadata", ReplyAction = "urn:Server1/GetUIXMLMetadataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUIXMLMetadataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUIXMLMetadataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUIXMLMetadataUnsupportedVersionFaultFault")]
        string GetUIXMLMetadata();

        [OperationContract(Action = "urn:Server1/IsAdmin", ReplyAction = "urn:Server1/IsAdminResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsAdminUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsAdminSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsAdminUnsupportedVersionFaultFault")]
        bool IsAdmin();

        [OperationContract(Action = "urn:Server1/GetAllGroups", ReplyAction = "urn:Server1/GetAllGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllGroupsUnsupportedVersionFaultFault")]
        List<GroupInfo> GetAllGroups();

        [OperationContract(Action = "urn:Server1/GetUsersByGroupName", ReplyAction = "urn:Server1/GetUsersByGroupNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUsersByGroupNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUsersByGroupNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUsersByGroupNameUnsupportedVersionFaultFault")]
        List<UserInfo> GetUsersByGroupName(string groupName);

        [OperationContract(Action = "urn:Server1/AddUsers", ReplyAction = "urn:Server1/AddUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddUsersUnsupportedVersionFaultFault")]
        void AddUsers(string groupName, List<UserInfo> users);

        [OperationContract(Action = "urn:Server1/CopyZonesBetweenUsers", ReplyAction = "urn:Server1/CopyZonesBetweenUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CopyZonesBetweenUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CopyZonesBetweenUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CopyZonesBetweenUsersUnsupportedVersionFaultFault")]
        void CopyZonesBetweenUsers(string UserSidFrom, string UserSidTo);

        [OperationContract(Action = "urn:Server1/RemoveUsers", ReplyAction = "urn:Server1/RemoveUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveUsersUnsupportedVersionFaultFault")]
        void RemoveUsers(string currentUserSid, string action, string groupName, List<string> sids);

        [OperationContract(Action = "urn:Server1/FindUsers", ReplyAction = "urn:Server1/FindUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/FindUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/FindUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/FindUsersUnsupportedVersionFaultFault")]
        List<UserInfo> FindUsers(String filter, String userName, String password);

        [OperationContract(Action = "urn:Server1/GetUsersBySIDS", ReplyAction = "urn:Server1/GetUsersBySIDSResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUsersBySIDSUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUsersBySIDSSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUsersBySIDSUnsupportedVersionFaultFault")]
        List<UserInfo> GetUsersBySIDS(List<string> sids);

        [OperationContract(Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUser", ReplyAction = "urn:Server1/GetMostPrivilegedRoleForCurrentUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUserUnsupportedVersionFaultFault")]
        ERole GetMostPrivilegedRoleForCurrentUser();

        [OperationContract(Action = "urn:Server1/GetDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/GetDarkModeFlagForCurrentUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDarkModeFlagForCurrentUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDarkModeFlagForCurrentUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDarkModeFlagForCurrentUserUnsupportedVersionFaultFault")]
        bool GetDarkModeFlagForCurrentUser();

        [OperationContract(Action = "urn:Server1/UpdateDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/UpdateDarkModeFlagForCurrentUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateDarkModeFlagForCurrentUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateDarkModeFlagForCurrentUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateDarkModeFlagForCurrentUserUnsupportedVersionFaultFault")]
        void UpdateDarkModeFlagForCurrentUser(bool darkMode);

        [OperationContract(Action = "urn:Server1/UserExistsInSelrifen", ReplyAction = "urn:Server1/UserExistsInSelrifenResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UserExistsInSelrifenUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UserExistsInSelrifenSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UserExistsInSelrifenUnsupportedVersionFaultFault")]
        bool UserExistsInSelrifen(string sid);

        [OperationContract(Action = "urn:Server1/PrincipalRecognizedInSelrifen", ReplyAction = "urn:Server1/PrincipalRecognizedInSelrifenResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PrincipalRecognizedInSelrifenUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PrincipalRecognizedInSelrifenSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PrincipalRecognizedInSelrifenUnsupportedVersionFaultFault")]
        bool PrincipalRecognizedInSelrifen(string sid, string logonName);

        [OperationContract(Action = "urn:Server1/GetUserBySidNoCache", ReplyAction = "urn:Server1/GetUserBySidNoCacheResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserBySidNoCacheUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserBySidNoCacheSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserBySidNoCacheUnsupportedVersionFaultFault")]
        UserInfo GetUserBySidNoCache(string sid);

        [OperationContract(Action = "urn:Server1/UpdateUserZoneAssignment", ReplyAction = "urn:Server1/UpdateUserZoneAssignmentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateUserZoneAssignmentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateUserZoneAssignmentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateUserZoneAssignmentUnsupportedVersionFaultFault")]
        void UpdateUserZoneAssignment(string sid, List<int> zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments);

        [OperationContract(Action = "urn:Server1/GetUserEmailFromActiveDirectory", ReplyAction = "urn:Server1/GetUserEmailFromActiveDirectoryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserEmailFromActiveDirectoryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserEmailFromActiveDirectorySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserEmailFromActiveDirectoryUnsupportedVersionFaultFault")]
        string GetUserEmailFromActiveDirectory(string username, string sid);

        [OperationContract(Action = "urn:Server1/GetCommandTypeByName", ReplyAction = "urn:Server1/GetCommandTypeByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCommandTypeByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCommandTypeByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCommandTypeByNameUnsupportedVersionFaultFault")]
        Entities.CommandType GetCommandTypeByName(string name);

        [OperationContract(Action = "urn:Server1/GetActivitiesByRequestId", ReplyAction = "urn:Server1/GetActivitiesByRequestIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetActivitiesByRequestIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetActivitiesByRequestIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetActivitiesByRequestIdUnsupportedVersionFaultFault")]
        List<Activity> GetActivitiesByRequestId(int requestId);

        [OperationContract(Action = "urn:Server1/GetTicketTemplateFiles", ReplyAction = "urn:Server1/GetTicketTemplateFilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTicketTemplateFilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTicketTemplateFilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTicketTemplateFilesUnsupportedVersionFaultFault")]
        List<string> GetTicketTemplateFiles();

        [OperationContract(Action = "urn:Server1/LoadTemplateFileText", ReplyAction = "urn:Server1/LoadTemplateFileTextResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LoadTemplateFileTextUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LoadTemplateFileTextSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LoadTemplateFileTextUnsupportedVersionFaultFault")]
        string LoadTemplateFileText(string fileName);

        [OperationContract(Action = "urn:Server1/GetTextKeysAndDefaults", ReplyAction = "urn:Server1/GetTextKeysAndDefaultsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTextKeysAndDefaultsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTextKeysAndDefaultsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTextKeysAndDefaultsUnsupportedVersionFaultFault")]
        List<KeyValuePair<String, String>> GetTextKeysAndDefaults(string templateFileText);

        [OperationContract(Action = "urn:Server1/GetTemplateFileName", ReplyAction = "urn:Server1/GetTemplateFileNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTemplateFileNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTemplateFileNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTemplateFileNameUnsupportedVersionFaultFault")]
        String GetTemplateFileName(AlertConfig config);

        [OperationContract(Action = "urn:Server1/SetTemplateFileName", ReplyAction = "urn:Server1/SetTemplateFileNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetTemplateFileNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetTemplateFileNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetTemplateFileNameUnsupportedVersionFaultFault")]
        AlertConfig SetTemplateFileName(AlertConfig config, String fileName);

        [OperationContract(Action = "urn:Server1/GetTemplateUserStrings", ReplyAction = "urn:Server1/GetTemplateUserStringsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTemplateUserStringsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTemplateUserStringsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTemplateUserStringsUnsupportedVersionFaultFault")]
        List<KeyValuePair<string, string>> GetTemplateUserStrings(AlertConfig config);

        [OperationContract(Action = "urn:Server1/SetTemplateUserStrings", ReplyAction = "urn:Server1/SetTemplateUserStringsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetTemplateUserStringsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetTemplateUserStringsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetTemplateUserStringsUnsupportedVersionFaultFault")]
        AlertConfig SetTemplateUserStrings(AlertConfig config, List<KeyValuePair<String, String>> userStrings);

        [OperationContract(Action = "urn:Server1/GetAlertConfigTypes", ReplyAction = "urn:Server1/GetAlertConfigTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertConfigTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertConfigTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertConfigTypesUnsupportedVersionFaultFault")]
        List<AlertConfigType> GetAlertConfigTypes();

        [OperationContract(Action = "urn:Server1/AddAlertConfig", ReplyAction = "urn:Server1/AddAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAlertConfigUnsupportedVersionFaultFault")]
        Int32 AddAlertConfig(AlertConfig config);

        [OperationContract(Action = "urn:Server1/GetAlertConfigById", ReplyAction = "urn:Server1/GetAlertConfigByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertConfigByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertConfigByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertConfigByIdUnsupportedVersionFaultFault")]
        AlertConfig GetAlertConfigById(Int32 alertconfig_id);

        [OperationContract(Action = "urn:Server1/UpdateAlertConfig", ReplyAction = "urn:Server1/UpdateAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateAlertConfigUnsupportedVersionFaultFault")]
        AlertConfig UpdateAlertConfig(AlertConfig config);

        [OperationContract(Action = "urn:Server1/GetAlertOutcomeTypes", ReplyAction = "urn:Server1/GetAlertOutcomeTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertOutcomeTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertOutcomeTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertOutcomeTypesUnsupportedVersionFaultFault")]
        List<AlertOutcomeType> GetAlertOutcomeTypes();

        [OperationContract(Action = "urn:Server1/GetAlertDataForAllAlerts", ReplyAction = "urn:Server1/GetAlertDataForAllAlertsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertDataForAllAlertsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertDataForAllAlertsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertDataForAllAlertsUnsupportedVersionFaultFault")]
        List<AlertConfig> GetAlertDataForAllAlerts();
    }
}
