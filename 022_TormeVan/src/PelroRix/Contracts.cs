// The proxy's service contracts, which its generated file lacks: "Server1" and "Reports" as the application server
// declares them (156 AppServer.BaseLayer.ISelrifenApplicationServer and IReportData: names, actions, faults, parameter
// names), with the operations and types this proxy calls; the data types are the contract's own (ContractNamespaces.cs).
using AppServer.FaultContracts;
using Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using Rule = Entities.Rule;
using Activity = Entities.Activity;
using TicketingSystem = Entities.TicketingSystem;
using TimeZone = Entities.TimeZone;
using CommandType = Entities.CommandType;
using Package = Entities.Package;

namespace TormeVan.PelroRix {
    
    [ServiceContract(Name = "Server1", Namespace = "", ConfigurationName = "PelroRix.Server1")]
    public interface Server1 {
        
        [OperationContract(Action = "urn:Server1/AssignV54SavedReportsToReportSets", ReplyAction = "urn:Server1/AssignV54SavedReportsToReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignV54SavedReportsToReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignV54SavedReportsToReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignV54SavedReportsToReportSetsUnsupportedVersionFaultFault")]
        EDBResult AssignV54SavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportsToReportSets", ReplyAction = "urn:Server1/AssignV54SavedReportsToReportSetsResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignV54SavedReportsToReportSetsAsync(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/UnassignSavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignSavedReportsFromReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignSavedReportsFromReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignSavedReportsFromReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignSavedReportsFromReportSetsUnsupportedVersionFaultFault")]
        EDBResult UnassignSavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/UnassignSavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignSavedReportsFromReportSetsResponse")]
        System.Threading.Tasks.Task<EDBResult> UnassignSavedReportsFromReportSetsAsync(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/UnassignV54SavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignV54SavedReportsFromReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignV54SavedReportsFromReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignV54SavedReportsFromReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignV54SavedReportsFromReportSetsUnsupportedVersionFaultFault")]
        EDBResult UnassignV54SavedReportsFromReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/UnassignV54SavedReportsFromReportSets", ReplyAction = "urn:Server1/UnassignV54SavedReportsFromReportSetsResponse")]
        System.Threading.Tasks.Task<EDBResult> UnassignV54SavedReportsFromReportSetsAsync(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV54SavedReportToQualifierResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignV54SavedReportToQualifierUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignV54SavedReportToQualifierSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignV54SavedReportToQualifierUnsupportedVersionFaultFault")]
        EDBResult AssignV54SavedReportToQualifier(int qualifierId, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV54SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV54SavedReportToQualifierResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignV54SavedReportToQualifierAsync(int qualifierId, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV20SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV20SavedReportToQualifierResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignV20SavedReportToQualifierUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignV20SavedReportToQualifierSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignV20SavedReportToQualifierUnsupportedVersionFaultFault")]
        EDBResult AssignV20SavedReportToQualifier(int qualifierId, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignV20SavedReportToQualifier", ReplyAction = "urn:Server1/AssignV20SavedReportToQualifierResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignV20SavedReportToQualifierAsync(int qualifierId, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/LaunchDbMaintenancePruning", ReplyAction = "urn:Server1/LaunchDbMaintenancePruningResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchDbMaintenancePruningUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchDbMaintenancePruningSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchDbMaintenancePruningUnsupportedVersionFaultFault")]
        int LaunchDbMaintenancePruning(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchDbMaintenancePruning", ReplyAction = "urn:Server1/LaunchDbMaintenancePruningResponse")]
        System.Threading.Tasks.Task<int> LaunchDbMaintenancePruningAsync(int requestId);

        [OperationContract(Action = "urn:Server1/UpdateBackuplogSummary", ReplyAction = "urn:Server1/UpdateBackuplogSummaryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateBackuplogSummaryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateBackuplogSummarySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateBackuplogSummaryUnsupportedVersionFaultFault")]
        int UpdateBackuplogSummary(int requestId);

        [OperationContract(Action = "urn:Server1/UpdateBackuplogSummary", ReplyAction = "urn:Server1/UpdateBackuplogSummaryResponse")]
        System.Threading.Tasks.Task<int> UpdateBackuplogSummaryAsync(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchSelteNor", ReplyAction = "urn:Server1/LaunchSelteNorResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchSelteNorUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchSelteNorSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchSelteNorUnsupportedVersionFaultFault")]
        ERunMetricsResult LaunchSelteNor(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchSelteNor", ReplyAction = "urn:Server1/LaunchSelteNorResponse")]
        System.Threading.Tasks.Task<ERunMetricsResult> LaunchSelteNorAsync(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchBackupProductStatisticsRollup", ReplyAction = "urn:Server1/LaunchBackupProductStatisticsRollupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchBackupProductStatisticsRollupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchBackupProductStatisticsRollupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchBackupProductStatisticsRollupUnsupportedVersionFaultFault")]
        ERunMetricsResult LaunchBackupProductStatisticsRollup(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchBackupProductStatisticsRollup", ReplyAction = "urn:Server1/LaunchBackupProductStatisticsRollupResponse")]
        System.Threading.Tasks.Task<ERunMetricsResult> LaunchBackupProductStatisticsRollupAsync(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchCmdbClientMapping", ReplyAction = "urn:Server1/LaunchCmdbClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchCmdbClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchCmdbClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchCmdbClientMappingUnsupportedVersionFaultFault")]
        int LaunchCmdbClientMapping(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchCmdbClientMapping", ReplyAction = "urn:Server1/LaunchCmdbClientMappingResponse")]
        System.Threading.Tasks.Task<int> LaunchCmdbClientMappingAsync(int requestId);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedCmdbClients", ReplyAction = "urn:Server1/GetCurrentMappedCmdbClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCurrentMappedCmdbClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCurrentMappedCmdbClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCurrentMappedCmdbClientsUnsupportedVersionFaultFault")]
        CmdbPartialClient[] GetCurrentMappedCmdbClients(int client_id);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedCmdbClients", ReplyAction = "urn:Server1/GetCurrentMappedCmdbClientsResponse")]
        System.Threading.Tasks.Task<CmdbPartialClient[]> GetCurrentMappedCmdbClientsAsync(int client_id);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedSelrifenClients", ReplyAction = "urn:Server1/GetCurrentMappedSelrifenClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCurrentMappedSelrifenClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCurrentMappedSelrifenClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCurrentMappedSelrifenClientsUnsupportedVersionFaultFault")]
        SelrifenPartialClient[] GetCurrentMappedSelrifenClients(int cmdb_client_id);

        [OperationContract(Action = "urn:Server1/GetCurrentMappedSelrifenClients", ReplyAction = "urn:Server1/GetCurrentMappedSelrifenClientsResponse")]
        System.Threading.Tasks.Task<SelrifenPartialClient[]> GetCurrentMappedSelrifenClientsAsync(int cmdb_client_id);

        [OperationContract(Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmapped", ReplyAction = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedUnsupportedVersionFaultFault")]
        CmdbPartialClient[] GetCmdbClientsNotMappedToSelrifenClientAndUnmapped(int client_id);

        [OperationContract(Action = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmapped", ReplyAction = "urn:Server1/GetCmdbClientsNotMappedToSelrifenClientAndUnmappedResponse")]
        System.Threading.Tasks.Task<CmdbPartialClient[]> GetCmdbClientsNotMappedToSelrifenClientAndUnmappedAsync(int client_id);

        [OperationContract(Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", ReplyAction = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedUnsupportedVersionFaultFault")]
        SelrifenPartialClient[] GetSelrifenClientsNotMappedToCmdbClientAndUnmapped(int client_id);

        [OperationContract(Action = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmapped", ReplyAction = "urn:Server1/GetSelrifenClientsNotMappedToCmdbClientAndUnmappedResponse")]
        System.Threading.Tasks.Task<SelrifenPartialClient[]> GetSelrifenClientsNotMappedToCmdbClientAndUnmappedAsync(int client_id);

        [OperationContract(Action = "urn:Server1/SetCmdbToSelrifenClientMapping", ReplyAction = "urn:Server1/SetCmdbToSelrifenClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetCmdbToSelrifenClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetCmdbToSelrifenClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetCmdbToSelrifenClientMappingUnsupportedVersionFaultFault")]
        void SetCmdbToSelrifenClientMapping(int[] clientIds, int clientId);

        [OperationContract(Action = "urn:Server1/SetCmdbToSelrifenClientMapping", ReplyAction = "urn:Server1/SetCmdbToSelrifenClientMappingResponse")]
        System.Threading.Tasks.Task SetCmdbToSelrifenClientMappingAsync(int[] clientIds, int clientId);

        [OperationContract(Action = "urn:Server1/SetSelrifenToCmdbClientMapping", ReplyAction = "urn:Server1/SetSelrifenToCmdbClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetSelrifenToCmdbClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetSelrifenToCmdbClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetSelrifenToCmdbClientMappingUnsupportedVersionFaultFault")]
        void SetSelrifenToCmdbClientMapping(int[] clientIds, int clientId);

        [OperationContract(Action = "urn:Server1/SetSelrifenToCmdbClientMapping", ReplyAction = "urn:Server1/SetSelrifenToCmdbClientMappingResponse")]
        System.Threading.Tasks.Task SetSelrifenToCmdbClientMappingAsync(int[] clientIds, int clientId);

        [OperationContract(Action = "urn:Server1/IgnoreClientMappings", ReplyAction = "urn:Server1/IgnoreClientMappingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IgnoreClientMappingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IgnoreClientMappingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IgnoreClientMappingsUnsupportedVersionFaultFault")]
        void IgnoreClientMappings(int[] clientIds, string reportGuid);

        [OperationContract(Action = "urn:Server1/IgnoreClientMappings", ReplyAction = "urn:Server1/IgnoreClientMappingsResponse")]
        System.Threading.Tasks.Task IgnoreClientMappingsAsync(int[] clientIds, string reportGuid);

        [OperationContract(Action = "urn:Server1/RestoreClientMappings", ReplyAction = "urn:Server1/RestoreClientMappingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RestoreClientMappingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RestoreClientMappingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RestoreClientMappingsUnsupportedVersionFaultFault")]
        void RestoreClientMappings(int[] clientIds, string reportGuid);

        [OperationContract(Action = "urn:Server1/RestoreClientMappings", ReplyAction = "urn:Server1/RestoreClientMappingsResponse")]
        System.Threading.Tasks.Task RestoreClientMappingsAsync(int[] clientIds, string reportGuid);

        [OperationContract(Action = "urn:Server1/CanRequestFeedback", ReplyAction = "urn:Server1/CanRequestFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CanRequestFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CanRequestFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CanRequestFeedbackUnsupportedVersionFaultFault")]
        bool CanRequestFeedback(string userSId);

        [OperationContract(Action = "urn:Server1/CanRequestFeedback", ReplyAction = "urn:Server1/CanRequestFeedbackResponse")]
        System.Threading.Tasks.Task<bool> CanRequestFeedbackAsync(string userSId);

        [OperationContract(Action = "urn:Server1/UserDismissedFeedback", ReplyAction = "urn:Server1/UserDismissedFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UserDismissedFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UserDismissedFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UserDismissedFeedbackUnsupportedVersionFaultFault")]
        void UserDismissedFeedback(string userSId, bool delayNextPrompt);

        [OperationContract(Action = "urn:Server1/UserDismissedFeedback", ReplyAction = "urn:Server1/UserDismissedFeedbackResponse")]
        System.Threading.Tasks.Task UserDismissedFeedbackAsync(string userSId, bool delayNextPrompt);

        [OperationContract(Action = "urn:Server1/UserProvidedFeedback", ReplyAction = "urn:Server1/UserProvidedFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UserProvidedFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UserProvidedFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UserProvidedFeedbackUnsupportedVersionFaultFault")]
        void UserProvidedFeedback(string userSId, int score, string feedback, bool delayNextPrompt);

        [OperationContract(Action = "urn:Server1/UserProvidedFeedback", ReplyAction = "urn:Server1/UserProvidedFeedbackResponse")]
        System.Threading.Tasks.Task UserProvidedFeedbackAsync(string userSId, int score, string feedback, bool delayNextPrompt);

        [OperationContract(Action = "urn:Server1/LogHelpButtonClick", ReplyAction = "urn:Server1/LogHelpButtonClickResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LogHelpButtonClickUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LogHelpButtonClickSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LogHelpButtonClickUnsupportedVersionFaultFault")]
        void LogHelpButtonClick(string currentReport);

        [OperationContract(Action = "urn:Server1/LogHelpButtonClick", ReplyAction = "urn:Server1/LogHelpButtonClickResponse")]
        System.Threading.Tasks.Task LogHelpButtonClickAsync(string currentReport);

        [OperationContract(Action = "urn:Server1/TestTicketingConnection", ReplyAction = "urn:Server1/TestTicketingConnectionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestTicketingConnectionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestTicketingConnectionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestTicketingConnectionUnsupportedVersionFaultFault")]
        string TestTicketingConnection(TicketingInstanceApiConnection SnowInstance);

        [OperationContract(Action = "urn:Server1/TestTicketingConnection", ReplyAction = "urn:Server1/TestTicketingConnectionResponse")]
        System.Threading.Tasks.Task<string> TestTicketingConnectionAsync(TicketingInstanceApiConnection SnowInstance);

        [OperationContract(Action = "urn:Server1/TestCreateIncident", ReplyAction = "urn:Server1/TestCreateIncidentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestCreateIncidentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestCreateIncidentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestCreateIncidentUnsupportedVersionFaultFault")]
        string TestCreateIncident(TicketingInstanceApiConnection SnowInstance);

        [OperationContract(Action = "urn:Server1/TestCreateIncident", ReplyAction = "urn:Server1/TestCreateIncidentResponse")]
        System.Threading.Tasks.Task<string> TestCreateIncidentAsync(TicketingInstanceApiConnection SnowInstance);

        [OperationContract(Action = "urn:Server1/TestCreateIncidentFromStaticFields", ReplyAction = "urn:Server1/TestCreateIncidentFromStaticFieldsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestCreateIncidentFromStaticFieldsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestCreateIncidentFromStaticFieldsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestCreateIncidentFromStaticFieldsUnsupportedVersionFaultFault")]
        string TestCreateIncidentFromStaticFields(TicketingInstanceApiConnection SnowInstance, TicketingIncidentCustomField[] staticCustomFields);

        [OperationContract(Action = "urn:Server1/TestCreateIncidentFromStaticFields", ReplyAction = "urn:Server1/TestCreateIncidentFromStaticFieldsResponse")]
        System.Threading.Tasks.Task<string> TestCreateIncidentFromStaticFieldsAsync(TicketingInstanceApiConnection SnowInstance, TicketingIncidentCustomField[] staticCustomFields);

        [OperationContract(Action = "urn:Server1/PullAllIncidentUpdateInfo", ReplyAction = "urn:Server1/PullAllIncidentUpdateInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PullAllIncidentUpdateInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PullAllIncidentUpdateInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PullAllIncidentUpdateInfoUnsupportedVersionFaultFault")]
        void PullAllIncidentUpdateInfo(int instanceId);

        [OperationContract(Action = "urn:Server1/PullAllIncidentUpdateInfo", ReplyAction = "urn:Server1/PullAllIncidentUpdateInfoResponse")]
        System.Threading.Tasks.Task PullAllIncidentUpdateInfoAsync(int instanceId);

        [OperationContract(Action = "urn:Server1/GetAllActiveTicketingInstances", ReplyAction = "urn:Server1/GetAllActiveTicketingInstancesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllActiveTicketingInstancesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllActiveTicketingInstancesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllActiveTicketingInstancesUnsupportedVersionFaultFault")]
        TicketingInstanceApiConnection[] GetAllActiveTicketingInstances();

        [OperationContract(Action = "urn:Server1/GetAllActiveTicketingInstances", ReplyAction = "urn:Server1/GetAllActiveTicketingInstancesResponse")]
        System.Threading.Tasks.Task<TicketingInstanceApiConnection[]> GetAllActiveTicketingInstancesAsync();

        [OperationContract(Action = "urn:Server1/GetTicketingInstanceById", ReplyAction = "urn:Server1/GetTicketingInstanceByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTicketingInstanceByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTicketingInstanceByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTicketingInstanceByIdUnsupportedVersionFaultFault")]
        TicketingInstanceApiConnection GetTicketingInstanceById(int instanceId);

        [OperationContract(Action = "urn:Server1/GetTicketingInstanceById", ReplyAction = "urn:Server1/GetTicketingInstanceByIdResponse")]
        System.Threading.Tasks.Task<TicketingInstanceApiConnection> GetTicketingInstanceByIdAsync(int instanceId);

        [OperationContract(Action = "urn:Server1/GetTypeIntegrationTicketingSystemById", ReplyAction = "urn:Server1/GetTypeIntegrationTicketingSystemByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTypeIntegrationTicketingSystemByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTypeIntegrationTicketingSystemByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTypeIntegrationTicketingSystemByIdUnsupportedVersionFaultFault")]
        TypeIntegrationTicketingSystem GetTypeIntegrationTicketingSystemById(int typeIntegration_id);

        [OperationContract(Action = "urn:Server1/GetTypeIntegrationTicketingSystemById", ReplyAction = "urn:Server1/GetTypeIntegrationTicketingSystemByIdResponse")]
        System.Threading.Tasks.Task<TypeIntegrationTicketingSystem> GetTypeIntegrationTicketingSystemByIdAsync(int typeIntegration_id);

        [OperationContract(Action = "urn:Server1/GetListTypeIntegrationTicketingSystem", ReplyAction = "urn:Server1/GetListTypeIntegrationTicketingSystemResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetListTypeIntegrationTicketingSystemUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetListTypeIntegrationTicketingSystemSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetListTypeIntegrationTicketingSystemUnsupportedVersionFaultFault")]
        TypeIntegrationTicketingSystem[] GetListTypeIntegrationTicketingSystem();

        [OperationContract(Action = "urn:Server1/GetListTypeIntegrationTicketingSystem", ReplyAction = "urn:Server1/GetListTypeIntegrationTicketingSystemResponse")]
        System.Threading.Tasks.Task<TypeIntegrationTicketingSystem[]> GetListTypeIntegrationTicketingSystemAsync();

        [OperationContract(Action = "urn:Server1/AddTicketingInstance", ReplyAction = "urn:Server1/AddTicketingInstanceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddTicketingInstanceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddTicketingInstanceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddTicketingInstanceUnsupportedVersionFaultFault")]
        int AddTicketingInstance(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/AddTicketingInstance", ReplyAction = "urn:Server1/AddTicketingInstanceResponse")]
        System.Threading.Tasks.Task<int> AddTicketingInstanceAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/UpdateTicketingInstance", ReplyAction = "urn:Server1/UpdateTicketingInstanceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateTicketingInstanceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateTicketingInstanceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateTicketingInstanceUnsupportedVersionFaultFault")]
        int UpdateTicketingInstance(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/UpdateTicketingInstance", ReplyAction = "urn:Server1/UpdateTicketingInstanceResponse")]
        System.Threading.Tasks.Task<int> UpdateTicketingInstanceAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/DeleteTicketingInstances", ReplyAction = "urn:Server1/DeleteTicketingInstancesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteTicketingInstancesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteTicketingInstancesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteTicketingInstancesUnsupportedVersionFaultFault")]
        void DeleteTicketingInstances(int[] ids);

        [OperationContract(Action = "urn:Server1/DeleteTicketingInstances", ReplyAction = "urn:Server1/DeleteTicketingInstancesResponse")]
        System.Threading.Tasks.Task DeleteTicketingInstancesAsync(int[] ids);

        [OperationContract(Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfig", ReplyAction = "urn:Server1/GetCustomIncidentFieldsForAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfigUnsupportedVersionFaultFault")]
        TicketingIncidentCustomField[] GetCustomIncidentFieldsForAlertConfig(AlertConfig alertConfig);

        [OperationContract(Action = "urn:Server1/GetCustomIncidentFieldsForAlertConfig", ReplyAction = "urn:Server1/GetCustomIncidentFieldsForAlertConfigResponse")]
        System.Threading.Tasks.Task<TicketingIncidentCustomField[]> GetCustomIncidentFieldsForAlertConfigAsync(AlertConfig alertConfig);

        [OperationContract(Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfig", ReplyAction = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigUnsupportedVersionFaultFault")]
        void UmpSetCustomFieldAssignmentsByAlertConfig(TicketingIncidentCustomField[] customFields, int alertconfigId);

        [OperationContract(Action = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfig", ReplyAction = "urn:Server1/UmpSetCustomFieldAssignmentsByAlertConfigResponse")]
        System.Threading.Tasks.Task UmpSetCustomFieldAssignmentsByAlertConfigAsync(TicketingIncidentCustomField[] customFields, int alertconfigId);

        [OperationContract(Action = "urn:Server1/GetIncidentFieldsForInstance", ReplyAction = "urn:Server1/GetIncidentFieldsForInstanceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentFieldsForInstanceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentFieldsForInstanceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentFieldsForInstanceUnsupportedVersionFaultFault")]
        TicketingTableFieldLabelName[] GetIncidentFieldsForInstance(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentFieldsForInstance", ReplyAction = "urn:Server1/GetIncidentFieldsForInstanceResponse")]
        System.Threading.Tasks.Task<TicketingTableFieldLabelName[]> GetIncidentFieldsForInstanceAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentImpacts", ReplyAction = "urn:Server1/GetIncidentImpactsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentImpactsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentImpactsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentImpactsUnsupportedVersionFaultFault")]
        IncidentImpact[] GetIncidentImpacts(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentImpacts", ReplyAction = "urn:Server1/GetIncidentImpactsResponse")]
        System.Threading.Tasks.Task<IncidentImpact[]> GetIncidentImpactsAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentUrgencies", ReplyAction = "urn:Server1/GetIncidentUrgenciesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentUrgenciesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentUrgenciesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentUrgenciesUnsupportedVersionFaultFault")]
        IncidentUrgency[] GetIncidentUrgencies(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentUrgencies", ReplyAction = "urn:Server1/GetIncidentUrgenciesResponse")]
        System.Threading.Tasks.Task<IncidentUrgency[]> GetIncidentUrgenciesAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentStates", ReplyAction = "urn:Server1/GetIncidentStatesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentStatesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentStatesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentStatesUnsupportedVersionFaultFault")]
        IncidentState[] GetIncidentStates(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentStates", ReplyAction = "urn:Server1/GetIncidentStatesResponse")]
        System.Threading.Tasks.Task<IncidentState[]> GetIncidentStatesAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentResolutionCodes", ReplyAction = "urn:Server1/GetIncidentResolutionCodesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIncidentResolutionCodesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIncidentResolutionCodesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIncidentResolutionCodesUnsupportedVersionFaultFault")]
        IncidentResolutionCode[] GetIncidentResolutionCodes(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/GetIncidentResolutionCodes", ReplyAction = "urn:Server1/GetIncidentResolutionCodesResponse")]
        System.Threading.Tasks.Task<IncidentResolutionCode[]> GetIncidentResolutionCodesAsync(TicketingInstanceApiConnection instance);

        [OperationContract(Action = "urn:Server1/LaunchRenraVoForExe", ReplyAction = "urn:Server1/LaunchRenraVoForExeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchRenraVoForExeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchRenraVoForExeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchRenraVoForExeUnsupportedVersionFaultFault")]
        int LaunchRenraVoForExe(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId, string error);

        [OperationContract(Action = "urn:Server1/LaunchRenraVoForExe", ReplyAction = "urn:Server1/LaunchRenraVoForExeResponse")]
        System.Threading.Tasks.Task<int> LaunchRenraVoForExeAsync(string commandtype, string taskType, string serverName, string engineName, System.IO.MemoryStream ms, int requestId, string error);

        [OperationContract(Action = "urn:Server1/GetSelectedDebugFiles", ReplyAction = "urn:Server1/GetSelectedDebugFilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSelectedDebugFilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSelectedDebugFilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSelectedDebugFilesUnsupportedVersionFaultFault")]
        System.IO.Stream GetSelectedDebugFiles(string[] debugFiles);

        [OperationContract(Action = "urn:Server1/GetSelectedDebugFiles", ReplyAction = "urn:Server1/GetSelectedDebugFilesResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetSelectedDebugFilesAsync(string[] debugFiles);

        [OperationContract(Action = "urn:Server1/GetConfigParamForSupport", ReplyAction = "urn:Server1/GetConfigParamForSupportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamForSupportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamForSupportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamForSupportUnsupportedVersionFaultFault")]
        string GetConfigParamForSupport(string name, bool isEncrypted, int hostnodeId);

        [OperationContract(Action = "urn:Server1/GetConfigParamForSupport", ReplyAction = "urn:Server1/GetConfigParamForSupportResponse")]
        System.Threading.Tasks.Task<string> GetConfigParamForSupportAsync(string name, bool isEncrypted, int hostnodeId);

        [OperationContract(Action = "urn:Server1/DisableAwsMeterSchedule", ReplyAction = "urn:Server1/DisableAwsMeterScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DisableAwsMeterScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DisableAwsMeterScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DisableAwsMeterScheduleUnsupportedVersionFaultFault")]
        EDBResult DisableAwsMeterSchedule();

        [OperationContract(Action = "urn:Server1/DisableAwsMeterSchedule", ReplyAction = "urn:Server1/DisableAwsMeterScheduleResponse")]
        System.Threading.Tasks.Task<EDBResult> DisableAwsMeterScheduleAsync();

        [OperationContract(Action = "urn:Server1/GetLastestAwsMeteringStatus", ReplyAction = "urn:Server1/GetLastestAwsMeteringStatusResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLastestAwsMeteringStatusUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLastestAwsMeteringStatusSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLastestAwsMeteringStatusUnsupportedVersionFaultFault")]
        AwsMeteringStatus GetLastestAwsMeteringStatus();

        [OperationContract(Action = "urn:Server1/GetLastestAwsMeteringStatus", ReplyAction = "urn:Server1/GetLastestAwsMeteringStatusResponse")]
        System.Threading.Tasks.Task<AwsMeteringStatus> GetLastestAwsMeteringStatusAsync();

        [OperationContract(Action = "urn:Server1/GetLicenseUsage", ReplyAction = "urn:Server1/GetLicenseUsageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLicenseUsageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLicenseUsageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLicenseUsageUnsupportedVersionFaultFault")]
        int GetLicenseUsage();

        [OperationContract(Action = "urn:Server1/GetLicenseUsage", ReplyAction = "urn:Server1/GetLicenseUsageResponse")]
        System.Threading.Tasks.Task<int> GetLicenseUsageAsync();

        [OperationContract(Action = "urn:Server1/AddAwsMeteringStatus", ReplyAction = "urn:Server1/AddAwsMeteringStatusResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAwsMeteringStatusUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAwsMeteringStatusSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAwsMeteringStatusUnsupportedVersionFaultFault")]
        EDBResult AddAwsMeteringStatus(System.DateTime startDatetime, System.DateTime startDatetimeLocal, System.Nullable<int> requestId, int status, string message, int consecutiveFailures, string meteredKey);

        [OperationContract(Action = "urn:Server1/AddAwsMeteringStatus", ReplyAction = "urn:Server1/AddAwsMeteringStatusResponse")]
        System.Threading.Tasks.Task<EDBResult> AddAwsMeteringStatusAsync(System.DateTime startDatetime, System.DateTime startDatetimeLocal, System.Nullable<int> requestId, int status, string message, int consecutiveFailures, string meteredKey);

        [OperationContract(Action = "urn:Server1/ScheduleAwsMeteringRequest", ReplyAction = "urn:Server1/ScheduleAwsMeteringRequestResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ScheduleAwsMeteringRequestUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ScheduleAwsMeteringRequestSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ScheduleAwsMeteringRequestUnsupportedVersionFaultFault")]
        bool ScheduleAwsMeteringRequest();

        [OperationContract(Action = "urn:Server1/ScheduleAwsMeteringRequest", ReplyAction = "urn:Server1/ScheduleAwsMeteringRequestResponse")]
        System.Threading.Tasks.Task<bool> ScheduleAwsMeteringRequestAsync();

        [OperationContract(Action = "urn:Server1/LaunchVmClientMapping", ReplyAction = "urn:Server1/LaunchVmClientMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchVmClientMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchVmClientMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchVmClientMappingUnsupportedVersionFaultFault")]
        int LaunchVmClientMapping(int requestId);

        [OperationContract(Action = "urn:Server1/LaunchVmClientMapping", ReplyAction = "urn:Server1/LaunchVmClientMappingResponse")]
        System.Threading.Tasks.Task<int> LaunchVmClientMappingAsync(int requestId);

        [OperationContract(Action = "urn:Server1/DisableAzureMeterSchedule", ReplyAction = "urn:Server1/DisableAzureMeterScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DisableAzureMeterScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DisableAzureMeterScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DisableAzureMeterScheduleUnsupportedVersionFaultFault")]
        EDBResult DisableAzureMeterSchedule();

        [OperationContract(Action = "urn:Server1/DisableAzureMeterSchedule", ReplyAction = "urn:Server1/DisableAzureMeterScheduleResponse")]
        System.Threading.Tasks.Task<EDBResult> DisableAzureMeterScheduleAsync();

        [OperationContract(Action = "urn:Server1/GetAccountUsersInfo", ReplyAction = "urn:Server1/GetAccountUsersInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAccountUsersInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAccountUsersInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAccountUsersInfoUnsupportedVersionFaultFault")]
        SalesforceAccountUsersInfo GetAccountUsersInfo();

        [OperationContract(Action = "urn:Server1/GetAccountUsersInfo", ReplyAction = "urn:Server1/GetAccountUsersInfoResponse")]
        System.Threading.Tasks.Task<SalesforceAccountUsersInfo> GetAccountUsersInfoAsync();

        [OperationContract(Action = "urn:Server1/SaveSupportTicket", ReplyAction = "urn:Server1/SaveSupportTicketResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveSupportTicketUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveSupportTicketSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveSupportTicketUnsupportedVersionFaultFault")]
        int SaveSupportTicket(SupportTicket supportTicket);

        [OperationContract(Action = "urn:Server1/SaveSupportTicket", ReplyAction = "urn:Server1/SaveSupportTicketResponse")]
        System.Threading.Tasks.Task<int> SaveSupportTicketAsync(SupportTicket supportTicket);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforce", ReplyAction = "urn:Server1/CreateCaseInSalesforceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CreateCaseInSalesforceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CreateCaseInSalesforceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CreateCaseInSalesforceUnsupportedVersionFaultFault")]
        void CreateCaseInSalesforce(int supportTicketId);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforce", ReplyAction = "urn:Server1/CreateCaseInSalesforceResponse")]
        System.Threading.Tasks.Task CreateCaseInSalesforceAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforce", ReplyAction = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceUnsupportedVersionFaultFault")]
        void UploadSupportTicketAttachmentsToSalesforce(int supportTicketId);

        [OperationContract(Action = "urn:Server1/UploadSupportTicketAttachmentsToSalesforce", ReplyAction = "urn:Server1/UploadSupportTicketAttachmentsToSalesforceResponse")]
        System.Threading.Tasks.Task UploadSupportTicketAttachmentsToSalesforceAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforceFromEmail", ReplyAction = "urn:Server1/CreateCaseInSalesforceFromEmailResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CreateCaseInSalesforceFromEmailUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CreateCaseInSalesforceFromEmailSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CreateCaseInSalesforceFromEmailUnsupportedVersionFaultFault")]
        void CreateCaseInSalesforceFromEmail(int supportTicketId);

        [OperationContract(Action = "urn:Server1/CreateCaseInSalesforceFromEmail", ReplyAction = "urn:Server1/CreateCaseInSalesforceFromEmailResponse")]
        System.Threading.Tasks.Task CreateCaseInSalesforceFromEmailAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetSupportTicketById", ReplyAction = "urn:Server1/GetSupportTicketByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSupportTicketByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSupportTicketByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSupportTicketByIdUnsupportedVersionFaultFault")]
        SupportTicket GetSupportTicketById(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetSupportTicketById", ReplyAction = "urn:Server1/GetSupportTicketByIdResponse")]
        System.Threading.Tasks.Task<SupportTicket> GetSupportTicketByIdAsync(int supportTicketId);

        [OperationContract(Action = "urn:Server1/GetAdminTagReport", ReplyAction = "urn:Server1/GetAdminTagReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAdminTagReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAdminTagReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAdminTagReportUnsupportedVersionFaultFault")]
        AdminTagReportEntity GetAdminTagReport();

        [OperationContract(Action = "urn:Server1/GetAdminTagReport", ReplyAction = "urn:Server1/GetAdminTagReportResponse")]
        System.Threading.Tasks.Task<AdminTagReportEntity> GetAdminTagReportAsync();

        [OperationContract(Action = "urn:Server1/GetTagById", ReplyAction = "urn:Server1/GetTagByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTagByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTagByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTagByIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Tag GetTagById(long id);

        [OperationContract(Action = "urn:Server1/GetTagById", ReplyAction = "urn:Server1/GetTagByIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Tag> GetTagByIdAsync(long id);

        [OperationContract(Action = "urn:Server1/GetTagByKey", ReplyAction = "urn:Server1/GetTagByKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTagByKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTagByKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTagByKeyUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Tag GetTagByKey(string key);

        [OperationContract(Action = "urn:Server1/GetTagByKey", ReplyAction = "urn:Server1/GetTagByKeyResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Tag> GetTagByKeyAsync(string key);

        [OperationContract(Action = "urn:Server1/AddManualTag", ReplyAction = "urn:Server1/AddManualTagResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddManualTagUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddManualTagSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddManualTagUnsupportedVersionFaultFault")]
        void AddManualTag(AppServer.DataContracts.Tag tag);

        [OperationContract(Action = "urn:Server1/AddManualTag", ReplyAction = "urn:Server1/AddManualTagResponse")]
        System.Threading.Tasks.Task AddManualTagAsync(AppServer.DataContracts.Tag tag);

        [OperationContract(Action = "urn:Server1/DeleteTags", ReplyAction = "urn:Server1/DeleteTagsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteTagsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteTagsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteTagsUnsupportedVersionFaultFault")]
        void DeleteTags(int[] tagsToDelete);

        [OperationContract(Action = "urn:Server1/DeleteTags", ReplyAction = "urn:Server1/DeleteTagsResponse")]
        System.Threading.Tasks.Task DeleteTagsAsync(int[] tagsToDelete);

        [OperationContract(Action = "urn:Server1/UpdateTagZoning", ReplyAction = "urn:Server1/UpdateTagZoningResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateTagZoningUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateTagZoningSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateTagZoningUnsupportedVersionFaultFault")]
        void UpdateTagZoning(AppServer.DataContracts.Tag tag);

        [OperationContract(Action = "urn:Server1/UpdateTagZoning", ReplyAction = "urn:Server1/UpdateTagZoningResponse")]
        System.Threading.Tasks.Task UpdateTagZoningAsync(AppServer.DataContracts.Tag tag);

        [OperationContract(Action = "urn:Server1/AddAuditLogEntry", ReplyAction = "urn:Server1/AddAuditLogEntryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAuditLogEntryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAuditLogEntrySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAuditLogEntryUnsupportedVersionFaultFault")]
        void AddAuditLogEntry(EAuditLogActionType actionType, EAuditLogEntityType entityType, System.Nullable<int> entityId, AuditLogChange[] auditLogChanges);

        [OperationContract(Action = "urn:Server1/AddAuditLogEntry", ReplyAction = "urn:Server1/AddAuditLogEntryResponse")]
        System.Threading.Tasks.Task AddAuditLogEntryAsync(EAuditLogActionType actionType, EAuditLogEntityType entityType, System.Nullable<int> entityId, AuditLogChange[] auditLogChanges);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedbacks", ReplyAction = "urn:Server1/MLSaveUserFeedbacksResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLSaveUserFeedbacksUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLSaveUserFeedbacksSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLSaveUserFeedbacksUnsupportedVersionFaultFault")]
        void MLSaveUserFeedbacks(UserFeedbackEntity[] feedbacks, string type);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedbacks", ReplyAction = "urn:Server1/MLSaveUserFeedbacksResponse")]
        System.Threading.Tasks.Task MLSaveUserFeedbacksAsync(UserFeedbackEntity[] feedbacks, string type);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedback", ReplyAction = "urn:Server1/MLSaveUserFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLSaveUserFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLSaveUserFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLSaveUserFeedbackUnsupportedVersionFaultFault")]
        void MLSaveUserFeedback(System.DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type);

        [OperationContract(Action = "urn:Server1/MLSaveUserFeedback", ReplyAction = "urn:Server1/MLSaveUserFeedbackResponse")]
        System.Threading.Tasks.Task MLSaveUserFeedbackAsync(System.DateTime JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type);

        [OperationContract(Action = "urn:Server1/MLUpdateMissedBackupPrediction", ReplyAction = "urn:Server1/MLUpdateMissedBackupPredictionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLUpdateMissedBackupPredictionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLUpdateMissedBackupPredictionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLUpdateMissedBackupPredictionUnsupportedVersionFaultFault")]
        void MLUpdateMissedBackupPrediction(long predictionId, System.DateTime feedbackDate);

        [OperationContract(Action = "urn:Server1/MLUpdateMissedBackupPrediction", ReplyAction = "urn:Server1/MLUpdateMissedBackupPredictionResponse")]
        System.Threading.Tasks.Task MLUpdateMissedBackupPredictionAsync(long predictionId, System.DateTime feedbackDate);

        [OperationContract(Action = "urn:Server1/MLStorageSaveUserFeedback", ReplyAction = "urn:Server1/MLStorageSaveUserFeedbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MLStorageSaveUserFeedbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MLStorageSaveUserFeedbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MLStorageSaveUserFeedbackUnsupportedVersionFaultFault")]
        void MLStorageSaveUserFeedback(System.DateTime Date, int ServerId, string StorageUnit, bool ConfidenceLevel);

        [OperationContract(Action = "urn:Server1/MLStorageSaveUserFeedback", ReplyAction = "urn:Server1/MLStorageSaveUserFeedbackResponse")]
        System.Threading.Tasks.Task MLStorageSaveUserFeedbackAsync(System.DateTime Date, int ServerId, string StorageUnit, bool ConfidenceLevel);

        [OperationContract(Name = "AITrainingModels", Action = "urn:Server1/AITrainingModels", ReplyAction = "urn:Server1/AITrainingModelsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AITrainingModelsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AITrainingModelsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AITrainingModelsUnsupportedVersionFaultFault")]
        void AITrainingModels(int requestId, string serviceName);

        [OperationContract(Action = "urn:Server1/AITrainingModels", ReplyAction = "urn:Server1/AITrainingModelsResponse")]
        System.Threading.Tasks.Task AITrainingModelsAsync(int requestId, string serviceName);

        [OperationContract(Name = "AIBackupPredictions", Action = "urn:Server1/AIBackupPredictions", ReplyAction = "urn:Server1/AIBackupPredictionsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AIBackupPredictionsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AIBackupPredictionsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AIBackupPredictionsUnsupportedVersionFaultFault")]
        void AIPredictions(int requestId, string serviceName);

        // Not an operation of its own: the task form of AIPredictions (wire name AIBackupPredictions), which Mono pairs only by method name.
        System.Threading.Tasks.Task AIPredictionsAsync(int requestId, string serviceName);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDrivers", ReplyAction = "urn:Server1/SharepointApiBLLGetDriversResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetDriversUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetDriversSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetDriversUnsupportedVersionFaultFault")]
        DriverDTO[] SharepointApiBLLGetDrivers(LoginDTO dto, string siteId);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDrivers", ReplyAction = "urn:Server1/SharepointApiBLLGetDriversResponse")]
        System.Threading.Tasks.Task<DriverDTO[]> SharepointApiBLLGetDriversAsync(LoginDTO dto, string siteId);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDriverFolders", ReplyAction = "urn:Server1/SharepointApiBLLGetDriverFoldersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetDriverFoldersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetDriverFoldersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetDriverFoldersUnsupportedVersionFaultFault")]
        ItemDTO[] SharepointApiBLLGetDriverFolders(LoginDTO dto, string driverId, string folderPath);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetDriverFolders", ReplyAction = "urn:Server1/SharepointApiBLLGetDriverFoldersResponse")]
        System.Threading.Tasks.Task<ItemDTO[]> SharepointApiBLLGetDriverFoldersAsync(LoginDTO dto, string driverId, string folderPath);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetFolderLink", ReplyAction = "urn:Server1/SharepointApiBLLGetFolderLinkResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetFolderLinkUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetFolderLinkSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetFolderLinkUnsupportedVersionFaultFault")]
        FolderLinkResponse SharepointApiBLLGetFolderLink(LoginDTO dto, string driverId, string folderPath);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetFolderLink", ReplyAction = "urn:Server1/SharepointApiBLLGetFolderLinkResponse")]
        System.Threading.Tasks.Task<FolderLinkResponse> SharepointApiBLLGetFolderLinkAsync(LoginDTO dto, string driverId, string folderPath);

        [OperationContract(Action = "urn:Server1/AddSocksServer", ReplyAction = "urn:Server1/AddSocksServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSocksServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSocksServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSocksServerUnsupportedVersionFaultFault")]
        EDBResult AddSocksServer(SocksServer socksServer);

        [OperationContract(Action = "urn:Server1/AddSocksServer", ReplyAction = "urn:Server1/AddSocksServerResponse")]
        System.Threading.Tasks.Task<EDBResult> AddSocksServerAsync(SocksServer socksServer);

        [OperationContract(Action = "urn:Server1/UpdateSocksServer", ReplyAction = "urn:Server1/UpdateSocksServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSocksServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSocksServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSocksServerUnsupportedVersionFaultFault")]
        EDBResult UpdateSocksServer(SocksServer socksServer);

        [OperationContract(Action = "urn:Server1/UpdateSocksServer", ReplyAction = "urn:Server1/UpdateSocksServerResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateSocksServerAsync(SocksServer socksServer);

        [OperationContract(Action = "urn:Server1/GetSocksServerById", ReplyAction = "urn:Server1/GetSocksServerByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksServerByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksServerByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksServerByIdUnsupportedVersionFaultFault")]
        SocksServer GetSocksServerById(int id);

        [OperationContract(Action = "urn:Server1/GetSocksServerById", ReplyAction = "urn:Server1/GetSocksServerByIdResponse")]
        System.Threading.Tasks.Task<SocksServer> GetSocksServerByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetSocksServerList", ReplyAction = "urn:Server1/GetSocksServerListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksServerListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksServerListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksServerListUnsupportedVersionFaultFault")]
        SocksServer[] GetSocksServerList();

        [OperationContract(Action = "urn:Server1/GetSocksServerList", ReplyAction = "urn:Server1/GetSocksServerListResponse")]
        System.Threading.Tasks.Task<SocksServer[]> GetSocksServerListAsync();

        [OperationContract(Action = "urn:Server1/DeleteSocksServers", ReplyAction = "urn:Server1/DeleteSocksServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSocksServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSocksServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSocksServersUnsupportedVersionFaultFault")]
        void DeleteSocksServers(int[] ids);

        [OperationContract(Action = "urn:Server1/DeleteSocksServers", ReplyAction = "urn:Server1/DeleteSocksServersResponse")]
        System.Threading.Tasks.Task DeleteSocksServersAsync(int[] ids);

        [OperationContract(Action = "urn:Server1/AddSocksRule", ReplyAction = "urn:Server1/AddSocksRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSocksRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSocksRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSocksRuleUnsupportedVersionFaultFault")]
        EDBResult AddSocksRule(SocksRule socksRule);

        [OperationContract(Action = "urn:Server1/AddSocksRule", ReplyAction = "urn:Server1/AddSocksRuleResponse")]
        System.Threading.Tasks.Task<EDBResult> AddSocksRuleAsync(SocksRule socksRule);

        [OperationContract(Action = "urn:Server1/UpdateSocksRule", ReplyAction = "urn:Server1/UpdateSocksRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSocksRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSocksRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSocksRuleUnsupportedVersionFaultFault")]
        EDBResult UpdateSocksRule(SocksRule socksRule);

        [OperationContract(Action = "urn:Server1/UpdateSocksRule", ReplyAction = "urn:Server1/UpdateSocksRuleResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateSocksRuleAsync(SocksRule socksRule);

        [OperationContract(Action = "urn:Server1/GetSocksRuleById", ReplyAction = "urn:Server1/GetSocksRuleByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksRuleByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksRuleByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksRuleByIdUnsupportedVersionFaultFault")]
        SocksRule GetSocksRuleById(int id);

        [OperationContract(Action = "urn:Server1/GetSocksRuleById", ReplyAction = "urn:Server1/GetSocksRuleByIdResponse")]
        System.Threading.Tasks.Task<SocksRule> GetSocksRuleByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/DeleteSocksRules", ReplyAction = "urn:Server1/DeleteSocksRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSocksRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSocksRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSocksRulesUnsupportedVersionFaultFault")]
        void DeleteSocksRules(int[] ids);

        [OperationContract(Action = "urn:Server1/DeleteSocksRules", ReplyAction = "urn:Server1/DeleteSocksRulesResponse")]
        System.Threading.Tasks.Task DeleteSocksRulesAsync(int[] ids);

        [OperationContract(Action = "urn:Server1/AddSocksRuleGroup", ReplyAction = "urn:Server1/AddSocksRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSocksRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSocksRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSocksRuleGroupUnsupportedVersionFaultFault")]
        EDBResult AddSocksRuleGroup(SocksRuleGroup socksRuleGroup);

        [OperationContract(Action = "urn:Server1/AddSocksRuleGroup", ReplyAction = "urn:Server1/AddSocksRuleGroupResponse")]
        System.Threading.Tasks.Task<EDBResult> AddSocksRuleGroupAsync(SocksRuleGroup socksRuleGroup);

        [OperationContract(Action = "urn:Server1/UpdateSocksRuleGroup", ReplyAction = "urn:Server1/UpdateSocksRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSocksRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSocksRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSocksRuleGroupUnsupportedVersionFaultFault")]
        EDBResult UpdateSocksRuleGroup(SocksRuleGroup socksRuleGroup);

        [OperationContract(Action = "urn:Server1/UpdateSocksRuleGroup", ReplyAction = "urn:Server1/UpdateSocksRuleGroupResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateSocksRuleGroupAsync(SocksRuleGroup socksRuleGroup);

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupList", ReplyAction = "urn:Server1/GetSocksRuleGroupListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksRuleGroupListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksRuleGroupListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksRuleGroupListUnsupportedVersionFaultFault")]
        SocksRuleGroup[] GetSocksRuleGroupList();

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupList", ReplyAction = "urn:Server1/GetSocksRuleGroupListResponse")]
        System.Threading.Tasks.Task<SocksRuleGroup[]> GetSocksRuleGroupListAsync();

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupById", ReplyAction = "urn:Server1/GetSocksRuleGroupByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSocksRuleGroupByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSocksRuleGroupByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSocksRuleGroupByIdUnsupportedVersionFaultFault")]
        SocksRuleGroup GetSocksRuleGroupById(int id);

        [OperationContract(Action = "urn:Server1/GetSocksRuleGroupById", ReplyAction = "urn:Server1/GetSocksRuleGroupByIdResponse")]
        System.Threading.Tasks.Task<SocksRuleGroup> GetSocksRuleGroupByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/DeleteSocksRuleGroups", ReplyAction = "urn:Server1/DeleteSocksRuleGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSocksRuleGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSocksRuleGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSocksRuleGroupsUnsupportedVersionFaultFault")]
        void DeleteSocksRuleGroups(int[] ids);

        [OperationContract(Action = "urn:Server1/DeleteSocksRuleGroups", ReplyAction = "urn:Server1/DeleteSocksRuleGroupsResponse")]
        System.Threading.Tasks.Task DeleteSocksRuleGroupsAsync(int[] ids);

        [OperationContract(Action = "urn:Server1/ApplyAllSocksRules", ReplyAction = "urn:Server1/ApplyAllSocksRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ApplyAllSocksRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ApplyAllSocksRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ApplyAllSocksRulesUnsupportedVersionFaultFault")]
        void ApplyAllSocksRules();

        [OperationContract(Action = "urn:Server1/ApplyAllSocksRules", ReplyAction = "urn:Server1/ApplyAllSocksRulesResponse")]
        System.Threading.Tasks.Task ApplyAllSocksRulesAsync();

        [OperationContract(Action = "urn:Server1/GetEmailBlocById", ReplyAction = "urn:Server1/GetEmailBlocByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailBlocByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailBlocByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailBlocByIdUnsupportedVersionFaultFault")]
        EmailBloc GetEmailBlocById(int id);

        [OperationContract(Action = "urn:Server1/GetEmailBlocById", ReplyAction = "urn:Server1/GetEmailBlocByIdResponse")]
        System.Threading.Tasks.Task<EmailBloc> GetEmailBlocByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetEmailBlocsList", ReplyAction = "urn:Server1/GetEmailBlocsListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailBlocsListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailBlocsListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailBlocsListUnsupportedVersionFaultFault")]
        EmailBloc[] GetEmailBlocsList();

        [OperationContract(Action = "urn:Server1/GetEmailBlocsList", ReplyAction = "urn:Server1/GetEmailBlocsListResponse")]
        System.Threading.Tasks.Task<EmailBloc[]> GetEmailBlocsListAsync();

        [OperationContract(Action = "urn:Server1/SaveEmailBloc", ReplyAction = "urn:Server1/SaveEmailBlocResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveEmailBlocUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveEmailBlocSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveEmailBlocUnsupportedVersionFaultFault")]
        EDBResult SaveEmailBloc(EmailBloc emailBloc);

        [OperationContract(Action = "urn:Server1/SaveEmailBloc", ReplyAction = "urn:Server1/SaveEmailBlocResponse")]
        System.Threading.Tasks.Task<EDBResult> SaveEmailBlocAsync(EmailBloc emailBloc);

        [OperationContract(Action = "urn:Server1/DeleteEmailBlocs", ReplyAction = "urn:Server1/DeleteEmailBlocsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteEmailBlocsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteEmailBlocsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteEmailBlocsUnsupportedVersionFaultFault")]
        void DeleteEmailBlocs(int[] ids);

        [OperationContract(Action = "urn:Server1/DeleteEmailBlocs", ReplyAction = "urn:Server1/DeleteEmailBlocsResponse")]
        System.Threading.Tasks.Task DeleteEmailBlocsAsync(int[] ids);

        [OperationContract(Action = "urn:Server1/GetRuleById", ReplyAction = "urn:Server1/GetRuleByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleByIdUnsupportedVersionFaultFault")]
        Rule GetRuleById(int id);

        [OperationContract(Action = "urn:Server1/GetRuleById", ReplyAction = "urn:Server1/GetRuleByIdResponse")]
        System.Threading.Tasks.Task<Rule> GetRuleByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetRulesByGroupId", ReplyAction = "urn:Server1/GetRulesByGroupIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRulesByGroupIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRulesByGroupIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRulesByGroupIdUnsupportedVersionFaultFault")]
        Rule[] GetRulesByGroupId(int groupId);

        [OperationContract(Action = "urn:Server1/GetRulesByGroupId", ReplyAction = "urn:Server1/GetRulesByGroupIdResponse")]
        System.Threading.Tasks.Task<Rule[]> GetRulesByGroupIdAsync(int groupId);

        [OperationContract(Action = "urn:Server1/AddRuleRawWithCriteria", ReplyAction = "urn:Server1/AddRuleRawWithCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleRawWithCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleRawWithCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleRawWithCriteriaUnsupportedVersionFaultFault")]
        int AddRuleRawWithCriteria(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId);

        [OperationContract(Action = "urn:Server1/AddRuleRawWithCriteria", ReplyAction = "urn:Server1/AddRuleRawWithCriteriaResponse")]
        System.Threading.Tasks.Task<int> AddRuleRawWithCriteriaAsync(string tenant, string criteriaXML, string zoneCriteriaXML, int ZoneID, int serverId);

        [OperationContract(Action = "urn:Server1/AddRule", ReplyAction = "urn:Server1/AddRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, object> AddRule(Rule rule);

        [OperationContract(Action = "urn:Server1/AddRule", ReplyAction = "urn:Server1/AddRuleResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, object>> AddRuleAsync(Rule rule);

        [OperationContract(Action = "urn:Server1/UpdateRule", ReplyAction = "urn:Server1/UpdateRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateRuleUnsupportedVersionFaultFault")]
        EDBResult UpdateRule(Rule rule);

        [OperationContract(Action = "urn:Server1/UpdateRule", ReplyAction = "urn:Server1/UpdateRuleResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateRuleAsync(Rule rule);

        [OperationContract(Action = "urn:Server1/DeleteRules", ReplyAction = "urn:Server1/DeleteRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRulesUnsupportedVersionFaultFault")]
        void DeleteRules(int[] ruleIds);

        [OperationContract(Action = "urn:Server1/DeleteRules", ReplyAction = "urn:Server1/DeleteRulesResponse")]
        System.Threading.Tasks.Task DeleteRulesAsync(int[] ruleIds);

        [OperationContract(Action = "urn:Server1/MoveUpRule", ReplyAction = "urn:Server1/MoveUpRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveUpRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveUpRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveUpRuleUnsupportedVersionFaultFault")]
        bool MoveUpRule(int[] ruleIds);

        [OperationContract(Action = "urn:Server1/MoveUpRule", ReplyAction = "urn:Server1/MoveUpRuleResponse")]
        System.Threading.Tasks.Task<bool> MoveUpRuleAsync(int[] ruleIds);

        [OperationContract(Action = "urn:Server1/MoveDownRule", ReplyAction = "urn:Server1/MoveDownRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveDownRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveDownRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveDownRuleUnsupportedVersionFaultFault")]
        bool MoveDownRule(int[] ruleIds);

        [OperationContract(Action = "urn:Server1/MoveDownRule", ReplyAction = "urn:Server1/MoveDownRuleResponse")]
        System.Threading.Tasks.Task<bool> MoveDownRuleAsync(int[] ruleIds);

        [OperationContract(Action = "urn:Server1/MoveToRule", ReplyAction = "urn:Server1/MoveToRuleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveToRuleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveToRuleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveToRuleUnsupportedVersionFaultFault")]
        void MoveToRule(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId);

        [OperationContract(Action = "urn:Server1/MoveToRule", ReplyAction = "urn:Server1/MoveToRuleResponse")]
        System.Threading.Tasks.Task MoveToRuleAsync(int[] ruleIds, int positionEnum, int innerSelfRuleId, int selGroupId);

        [OperationContract(Action = "urn:Server1/GenerateSearchClientPattern", ReplyAction = "urn:Server1/GenerateSearchClientPatternResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GenerateSearchClientPatternUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GenerateSearchClientPatternSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GenerateSearchClientPatternUnsupportedVersionFaultFault")]
        void GenerateSearchClientPattern(int ruleId);

        [OperationContract(Action = "urn:Server1/GenerateSearchClientPattern", ReplyAction = "urn:Server1/GenerateSearchClientPatternResponse")]
        System.Threading.Tasks.Task GenerateSearchClientPatternAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/ApplyRules", ReplyAction = "urn:Server1/ApplyRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ApplyRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ApplyRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ApplyRulesUnsupportedVersionFaultFault")]
        void ApplyRules(string action);

        [OperationContract(Action = "urn:Server1/ApplyRules", ReplyAction = "urn:Server1/ApplyRulesResponse")]
        System.Threading.Tasks.Task ApplyRulesAsync(string action);

        [OperationContract(Action = "urn:Server1/ApplyRulesOnClients", ReplyAction = "urn:Server1/ApplyRulesOnClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ApplyRulesOnClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ApplyRulesOnClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ApplyRulesOnClientsUnsupportedVersionFaultFault")]
        void ApplyRulesOnClients(string action, int[] clientIds);

        [OperationContract(Action = "urn:Server1/ApplyRulesOnClients", ReplyAction = "urn:Server1/ApplyRulesOnClientsResponse")]
        System.Threading.Tasks.Task ApplyRulesOnClientsAsync(string action, int[] clientIds);

        [OperationContract(Action = "urn:Server1/LaunchRulesForExe", ReplyAction = "urn:Server1/LaunchRulesForExeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchRulesForExeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchRulesForExeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchRulesForExeUnsupportedVersionFaultFault")]
        int LaunchRulesForExe(string commandtype, int requestId);

        [OperationContract(Action = "urn:Server1/LaunchRulesForExe", ReplyAction = "urn:Server1/LaunchRulesForExeResponse")]
        System.Threading.Tasks.Task<int> LaunchRulesForExeAsync(string commandtype, int requestId);

        [OperationContract(Action = "urn:Server1/RunScheduledActionNow", ReplyAction = "urn:Server1/RunScheduledActionNowResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunScheduledActionNowUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunScheduledActionNowSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunScheduledActionNowUnsupportedVersionFaultFault")]
        void RunScheduledActionNow(int lastRequestId, string commandType, int commandtype_id, string opType, int serviceCode, int schedulegroup_id, string dcs_name);

        [OperationContract(Action = "urn:Server1/RunScheduledActionNow", ReplyAction = "urn:Server1/RunScheduledActionNowResponse")]
        System.Threading.Tasks.Task RunScheduledActionNowAsync(int lastRequestId, string commandType, int commandtype_id, string opType, int serviceCode, int schedulegroup_id, string dcs_name);

        [OperationContract(Action = "urn:Server1/GetRuleGroups", ReplyAction = "urn:Server1/GetRuleGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleGroupsUnsupportedVersionFaultFault")]
        RuleGroup[] GetRuleGroups();

        [OperationContract(Action = "urn:Server1/GetRuleGroups", ReplyAction = "urn:Server1/GetRuleGroupsResponse")]
        System.Threading.Tasks.Task<RuleGroup[]> GetRuleGroupsAsync();

        [OperationContract(Action = "urn:Server1/AddRuleGroup", ReplyAction = "urn:Server1/AddRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleGroupUnsupportedVersionFaultFault")]
        EDBResult AddRuleGroup(RuleGroup ruleGroup);

        [OperationContract(Action = "urn:Server1/AddRuleGroup", ReplyAction = "urn:Server1/AddRuleGroupResponse")]
        System.Threading.Tasks.Task<EDBResult> AddRuleGroupAsync(RuleGroup ruleGroup);

        [OperationContract(Action = "urn:Server1/UpdateRuleGroup", ReplyAction = "urn:Server1/UpdateRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateRuleGroupUnsupportedVersionFaultFault")]
        EDBResult UpdateRuleGroup(RuleGroup ruleGroup);

        [OperationContract(Action = "urn:Server1/UpdateRuleGroup", ReplyAction = "urn:Server1/UpdateRuleGroupResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateRuleGroupAsync(RuleGroup ruleGroup);

        [OperationContract(Action = "urn:Server1/DeleteRuleGroup", ReplyAction = "urn:Server1/DeleteRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleGroupUnsupportedVersionFaultFault")]
        void DeleteRuleGroup(int[] groupIds);

        [OperationContract(Action = "urn:Server1/DeleteRuleGroup", ReplyAction = "urn:Server1/DeleteRuleGroupResponse")]
        System.Threading.Tasks.Task DeleteRuleGroupAsync(int[] groupIds);

        [OperationContract(Action = "urn:Server1/GetRuleGroupsByIds", ReplyAction = "urn:Server1/GetRuleGroupsByIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleGroupsByIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleGroupsByIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleGroupsByIdsUnsupportedVersionFaultFault")]
        RuleGroup[] GetRuleGroupsByIds(int[] groupIds);

        [OperationContract(Action = "urn:Server1/GetRuleGroupsByIds", ReplyAction = "urn:Server1/GetRuleGroupsByIdsResponse")]
        System.Threading.Tasks.Task<RuleGroup[]> GetRuleGroupsByIdsAsync(int[] groupIds);

        [OperationContract(Action = "urn:Server1/GetRuleGroupByEval", ReplyAction = "urn:Server1/GetRuleGroupByEvalResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleGroupByEvalUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleGroupByEvalSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleGroupByEvalUnsupportedVersionFaultFault")]
        RuleGroup GetRuleGroupByEval(int evalOrder);

        [OperationContract(Action = "urn:Server1/GetRuleGroupByEval", ReplyAction = "urn:Server1/GetRuleGroupByEvalResponse")]
        System.Threading.Tasks.Task<RuleGroup> GetRuleGroupByEvalAsync(int evalOrder);

        [OperationContract(Action = "urn:Server1/MoveUpRuleGroup", ReplyAction = "urn:Server1/MoveUpRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveUpRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveUpRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveUpRuleGroupUnsupportedVersionFaultFault")]
        void MoveUpRuleGroup(int[] groupIds);

        [OperationContract(Action = "urn:Server1/MoveUpRuleGroup", ReplyAction = "urn:Server1/MoveUpRuleGroupResponse")]
        System.Threading.Tasks.Task MoveUpRuleGroupAsync(int[] groupIds);

        [OperationContract(Action = "urn:Server1/MoveDownRuleGroup", ReplyAction = "urn:Server1/MoveDownRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveDownRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveDownRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveDownRuleGroupUnsupportedVersionFaultFault")]
        void MoveDownRuleGroup(int[] groupIds);

        [OperationContract(Action = "urn:Server1/MoveDownRuleGroup", ReplyAction = "urn:Server1/MoveDownRuleGroupResponse")]
        System.Threading.Tasks.Task MoveDownRuleGroupAsync(int[] groupIds);

        [OperationContract(Action = "urn:Server1/MoveToRuleGroup", ReplyAction = "urn:Server1/MoveToRuleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MoveToRuleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MoveToRuleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MoveToRuleGroupUnsupportedVersionFaultFault")]
        void MoveToRuleGroup(int groupToMoveId, int positionEnum, int posRefRuleId);

        [OperationContract(Action = "urn:Server1/MoveToRuleGroup", ReplyAction = "urn:Server1/MoveToRuleGroupResponse")]
        System.Threading.Tasks.Task MoveToRuleGroupAsync(int groupToMoveId, int positionEnum, int posRefRuleId);

        [OperationContract(Action = "urn:Server1/GetMaxZQueryCriteriaId", ReplyAction = "urn:Server1/GetMaxZQueryCriteriaIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetMaxZQueryCriteriaIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetMaxZQueryCriteriaIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetMaxZQueryCriteriaIdUnsupportedVersionFaultFault")]
        int GetMaxZQueryCriteriaId();

        [OperationContract(Action = "urn:Server1/GetMaxZQueryCriteriaId", ReplyAction = "urn:Server1/GetMaxZQueryCriteriaIdResponse")]
        System.Threading.Tasks.Task<int> GetMaxZQueryCriteriaIdAsync();

        [OperationContract(Action = "urn:Server1/AddZQueryCriteria", ReplyAction = "urn:Server1/AddZQueryCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZQueryCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZQueryCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZQueryCriteriaUnsupportedVersionFaultFault")]
        int AddZQueryCriteria(ZQueryCriteria[] zqcs);

        [OperationContract(Action = "urn:Server1/AddZQueryCriteria", ReplyAction = "urn:Server1/AddZQueryCriteriaResponse")]
        System.Threading.Tasks.Task<int> AddZQueryCriteriaAsync(ZQueryCriteria[] zqcs);

        [OperationContract(Action = "urn:Server1/GetZQueryCriteriaSetById", ReplyAction = "urn:Server1/GetZQueryCriteriaSetByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZQueryCriteriaSetByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZQueryCriteriaSetByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZQueryCriteriaSetByIdUnsupportedVersionFaultFault")]
        ZQueryCriteria[] GetZQueryCriteriaSetById(int zqcsId);

        [OperationContract(Action = "urn:Server1/GetZQueryCriteriaSetById", ReplyAction = "urn:Server1/GetZQueryCriteriaSetByIdResponse")]
        System.Threading.Tasks.Task<ZQueryCriteria[]> GetZQueryCriteriaSetByIdAsync(int zqcsId);

        [OperationContract(Action = "urn:Server1/DeleteZQueryCriteriaSet", ReplyAction = "urn:Server1/DeleteZQueryCriteriaSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZQueryCriteriaSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZQueryCriteriaSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZQueryCriteriaSetUnsupportedVersionFaultFault")]
        void DeleteZQueryCriteriaSet(int zqcsId);

        [OperationContract(Action = "urn:Server1/DeleteZQueryCriteriaSet", ReplyAction = "urn:Server1/DeleteZQueryCriteriaSetResponse")]
        System.Threading.Tasks.Task DeleteZQueryCriteriaSetAsync(int zqcsId);

        [OperationContract(Action = "urn:Server1/GetRuleCriteria", ReplyAction = "urn:Server1/GetRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleCriteriaUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetRuleCriteria(int id);

        [OperationContract(Action = "urn:Server1/GetRuleCriteria", ReplyAction = "urn:Server1/GetRuleCriteriaResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> GetRuleCriteriaAsync(int id);

        [OperationContract(Action = "urn:Server1/AddRuleCriteria", ReplyAction = "urn:Server1/AddRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleCriteriaUnsupportedVersionFaultFault")]
        int AddRuleCriteria(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/AddRuleCriteria", ReplyAction = "urn:Server1/AddRuleCriteriaResponse")]
        System.Threading.Tasks.Task<int> AddRuleCriteriaAsync(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/UpdateRuleCriteria", ReplyAction = "urn:Server1/UpdateRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateRuleCriteriaUnsupportedVersionFaultFault")]
        void UpdateRuleCriteria(int id, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/UpdateRuleCriteria", ReplyAction = "urn:Server1/UpdateRuleCriteriaResponse")]
        System.Threading.Tasks.Task UpdateRuleCriteriaAsync(int id, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/DeleteRuleCriteria", ReplyAction = "urn:Server1/DeleteRuleCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleCriteriaUnsupportedVersionFaultFault")]
        void DeleteRuleCriteria(int id);

        [OperationContract(Action = "urn:Server1/DeleteRuleCriteria", ReplyAction = "urn:Server1/DeleteRuleCriteriaResponse")]
        System.Threading.Tasks.Task DeleteRuleCriteriaAsync(int id);

        [OperationContract(Action = "urn:Server1/CriteriaToXML", ReplyAction = "urn:Server1/CriteriaToXMLResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CriteriaToXMLUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CriteriaToXMLSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CriteriaToXMLUnsupportedVersionFaultFault")]
        string CriteriaToXML(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/CriteriaToXML", ReplyAction = "urn:Server1/CriteriaToXMLResponse")]
        System.Threading.Tasks.Task<string> CriteriaToXMLAsync(System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetRuleZones", ReplyAction = "urn:Server1/GetRuleZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleZonesUnsupportedVersionFaultFault")]
        RuleZone[] GetRuleZones(int ruleId);

        [OperationContract(Action = "urn:Server1/GetRuleZones", ReplyAction = "urn:Server1/GetRuleZonesResponse")]
        System.Threading.Tasks.Task<RuleZone[]> GetRuleZonesAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/AddRuleZones", ReplyAction = "urn:Server1/AddRuleZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleZonesUnsupportedVersionFaultFault")]
        void AddRuleZones(RuleZone[] ruleZones);

        [OperationContract(Action = "urn:Server1/AddRuleZones", ReplyAction = "urn:Server1/AddRuleZonesResponse")]
        System.Threading.Tasks.Task AddRuleZonesAsync(RuleZone[] ruleZones);

        [OperationContract(Action = "urn:Server1/DeleteRuleZones", ReplyAction = "urn:Server1/DeleteRuleZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleZonesUnsupportedVersionFaultFault")]
        void DeleteRuleZones(int ruleId);

        [OperationContract(Action = "urn:Server1/DeleteRuleZones", ReplyAction = "urn:Server1/DeleteRuleZonesResponse")]
        System.Threading.Tasks.Task DeleteRuleZonesAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/GetRuleZoneCriteria", ReplyAction = "urn:Server1/GetRuleZoneCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRuleZoneCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRuleZoneCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRuleZoneCriteriaUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetRuleZoneCriteria(int ruleId);

        [OperationContract(Action = "urn:Server1/GetRuleZoneCriteria", ReplyAction = "urn:Server1/GetRuleZoneCriteriaResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> GetRuleZoneCriteriaAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/AddRuleZoneCriteria", ReplyAction = "urn:Server1/AddRuleZoneCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddRuleZoneCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddRuleZoneCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddRuleZoneCriteriaUnsupportedVersionFaultFault")]
        void AddRuleZoneCriteria(int ruleId, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/AddRuleZoneCriteria", ReplyAction = "urn:Server1/AddRuleZoneCriteriaResponse")]
        System.Threading.Tasks.Task AddRuleZoneCriteriaAsync(int ruleId, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/DeleteRuleZoneCriteria", ReplyAction = "urn:Server1/DeleteRuleZoneCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteRuleZoneCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteRuleZoneCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteRuleZoneCriteriaUnsupportedVersionFaultFault")]
        void DeleteRuleZoneCriteria(int ruleId);

        [OperationContract(Action = "urn:Server1/DeleteRuleZoneCriteria", ReplyAction = "urn:Server1/DeleteRuleZoneCriteriaResponse")]
        System.Threading.Tasks.Task DeleteRuleZoneCriteriaAsync(int ruleId);

        [OperationContract(Action = "urn:Server1/GetOwners", ReplyAction = "urn:Server1/GetOwnersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetOwnersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetOwnersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetOwnersUnsupportedVersionFaultFault")]
        Owner[] GetOwners();

        [OperationContract(Action = "urn:Server1/GetOwners", ReplyAction = "urn:Server1/GetOwnersResponse")]
        System.Threading.Tasks.Task<Owner[]> GetOwnersAsync();

        [OperationContract(Action = "urn:Server1/GetOwnerById", ReplyAction = "urn:Server1/GetOwnerByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetOwnerByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetOwnerByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetOwnerByIdUnsupportedVersionFaultFault")]
        Owner GetOwnerById(int id);

        [OperationContract(Action = "urn:Server1/GetOwnerById", ReplyAction = "urn:Server1/GetOwnerByIdResponse")]
        System.Threading.Tasks.Task<Owner> GetOwnerByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/AddNonDomainUser", ReplyAction = "urn:Server1/AddNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddNonDomainUserUnsupportedVersionFaultFault")]
        EDBResult AddNonDomainUser(ZUserEntity nonDomainUser);

        [OperationContract(Action = "urn:Server1/AddNonDomainUser", ReplyAction = "urn:Server1/AddNonDomainUserResponse")]
        System.Threading.Tasks.Task<EDBResult> AddNonDomainUserAsync(ZUserEntity nonDomainUser);

        [OperationContract(Action = "urn:Server1/FindNonDomainUser", ReplyAction = "urn:Server1/FindNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/FindNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/FindNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/FindNonDomainUserUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ZUserInfo FindNonDomainUser(string userName);

        [OperationContract(Action = "urn:Server1/FindNonDomainUser", ReplyAction = "urn:Server1/FindNonDomainUserResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ZUserInfo> FindNonDomainUserAsync(string userName);

        [OperationContract(Action = "urn:Server1/FindNonDomainUserByUserId", ReplyAction = "urn:Server1/FindNonDomainUserByUserIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/FindNonDomainUserByUserIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/FindNonDomainUserByUserIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/FindNonDomainUserByUserIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ZUserInfo FindNonDomainUserByUserId(int user_id);

        [OperationContract(Action = "urn:Server1/FindNonDomainUserByUserId", ReplyAction = "urn:Server1/FindNonDomainUserByUserIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ZUserInfo> FindNonDomainUserByUserIdAsync(int user_id);

        [OperationContract(Action = "urn:Server1/UpdateNonDomainUser", ReplyAction = "urn:Server1/UpdateNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateNonDomainUserUnsupportedVersionFaultFault")]
        void UpdateNonDomainUser(ZUserEntity nonDomainUser);

        [OperationContract(Action = "urn:Server1/UpdateNonDomainUser", ReplyAction = "urn:Server1/UpdateNonDomainUserResponse")]
        System.Threading.Tasks.Task UpdateNonDomainUserAsync(ZUserEntity nonDomainUser);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUser", ReplyAction = "urn:Server1/DeleteNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteNonDomainUserUnsupportedVersionFaultFault")]
        void DeleteNonDomainUser(int userId, string userName);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUser", ReplyAction = "urn:Server1/DeleteNonDomainUserResponse")]
        System.Threading.Tasks.Task DeleteNonDomainUserAsync(int userId, string userName);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUsers", ReplyAction = "urn:Server1/DeleteNonDomainUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteNonDomainUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteNonDomainUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteNonDomainUsersUnsupportedVersionFaultFault")]
        EDBResult DeleteNonDomainUsers(int[] userIds);

        [OperationContract(Action = "urn:Server1/DeleteNonDomainUsers", ReplyAction = "urn:Server1/DeleteNonDomainUsersResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteNonDomainUsersAsync(int[] userIds);

        [OperationContract(Action = "urn:Server1/LoginNonDomainUser", ReplyAction = "urn:Server1/LoginNonDomainUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LoginNonDomainUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LoginNonDomainUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LoginNonDomainUserUnsupportedVersionFaultFault")]
        int LoginNonDomainUser(string userName, string password);

        [OperationContract(Action = "urn:Server1/LoginNonDomainUser", ReplyAction = "urn:Server1/LoginNonDomainUserResponse")]
        System.Threading.Tasks.Task<int> LoginNonDomainUserAsync(string userName, string password);

        [OperationContract(Action = "urn:Server1/AssignUsersToRole", ReplyAction = "urn:Server1/AssignUsersToRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignUsersToRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignUsersToRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignUsersToRoleUnsupportedVersionFaultFault")]
        EDBResult AssignUsersToRole(int roleId, int[] userIds);

        [OperationContract(Action = "urn:Server1/AssignUsersToRole", ReplyAction = "urn:Server1/AssignUsersToRoleResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignUsersToRoleAsync(int roleId, int[] userIds);

        [OperationContract(Action = "urn:Server1/UnassignUsersFromRole", ReplyAction = "urn:Server1/UnassignUsersFromRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignUsersFromRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignUsersFromRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignUsersFromRoleUnsupportedVersionFaultFault")]
        EDBResult UnassignUsersFromRole(int roleId, int[] userIds);

        [OperationContract(Action = "urn:Server1/UnassignUsersFromRole", ReplyAction = "urn:Server1/UnassignUsersFromRoleResponse")]
        System.Threading.Tasks.Task<EDBResult> UnassignUsersFromRoleAsync(int roleId, int[] userIds);

        [OperationContract(Action = "urn:Server1/UpdateZUserZoneAssignment", ReplyAction = "urn:Server1/UpdateZUserZoneAssignmentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZUserZoneAssignmentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZUserZoneAssignmentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZUserZoneAssignmentUnsupportedVersionFaultFault")]
        EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds);

        [OperationContract(Action = "urn:Server1/UpdateZUserZoneAssignment", ReplyAction = "urn:Server1/UpdateZUserZoneAssignmentResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateZUserZoneAssignmentAsync(int user_id, int[] zonesIds);

        [OperationContract(Action = "urn:Server1/GetZRoles", ReplyAction = "urn:Server1/GetZRolesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZRolesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZRolesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZRolesUnsupportedVersionFaultFault")]
        ZRoleEntity[] GetZRoles();

        [OperationContract(Action = "urn:Server1/GetZRoles", ReplyAction = "urn:Server1/GetZRolesResponse")]
        System.Threading.Tasks.Task<ZRoleEntity[]> GetZRolesAsync();

        [OperationContract(Action = "urn:Server1/GetZRolesAssignedToUser", ReplyAction = "urn:Server1/GetZRolesAssignedToUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZRolesAssignedToUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZRolesAssignedToUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZRolesAssignedToUserUnsupportedVersionFaultFault")]
        ZRoleEntity[] GetZRolesAssignedToUser(int userId);

        [OperationContract(Action = "urn:Server1/GetZRolesAssignedToUser", ReplyAction = "urn:Server1/GetZRolesAssignedToUserResponse")]
        System.Threading.Tasks.Task<ZRoleEntity[]> GetZRolesAssignedToUserAsync(int userId);

        [OperationContract(Action = "urn:Server1/AddZRole", ReplyAction = "urn:Server1/AddZRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZRoleUnsupportedVersionFaultFault")]
        EDBResult AddZRole(ZRoleEntity zRole);

        [OperationContract(Action = "urn:Server1/AddZRole", ReplyAction = "urn:Server1/AddZRoleResponse")]
        System.Threading.Tasks.Task<EDBResult> AddZRoleAsync(ZRoleEntity zRole);

        [OperationContract(Action = "urn:Server1/UpdateZRole", ReplyAction = "urn:Server1/UpdateZRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZRoleUnsupportedVersionFaultFault")]
        EDBResult UpdateZRole(ZRoleEntity zRole);

        [OperationContract(Action = "urn:Server1/UpdateZRole", ReplyAction = "urn:Server1/UpdateZRoleResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateZRoleAsync(ZRoleEntity zRole);

        [OperationContract(Action = "urn:Server1/DeleteZRole", ReplyAction = "urn:Server1/DeleteZRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZRoleUnsupportedVersionFaultFault")]
        EDBResult DeleteZRole(int[] roleIds);

        [OperationContract(Action = "urn:Server1/DeleteZRole", ReplyAction = "urn:Server1/DeleteZRoleResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteZRoleAsync(int[] roleIds);

        [OperationContract(Action = "urn:Server1/AssignReportSetsToRoles", ReplyAction = "urn:Server1/AssignReportSetsToRolesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignReportSetsToRolesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignReportSetsToRolesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignReportSetsToRolesUnsupportedVersionFaultFault")]
        EDBResult AssignReportSetsToRoles(int[] roleIds, int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/AssignReportSetsToRoles", ReplyAction = "urn:Server1/AssignReportSetsToRolesResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignReportSetsToRolesAsync(int[] roleIds, int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/UnassignReportSetsFromRoles", ReplyAction = "urn:Server1/UnassignReportSetsFromRolesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UnassignReportSetsFromRolesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UnassignReportSetsFromRolesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UnassignReportSetsFromRolesUnsupportedVersionFaultFault")]
        EDBResult UnassignReportSetsFromRoles(int[] roleIds, int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/UnassignReportSetsFromRoles", ReplyAction = "urn:Server1/UnassignReportSetsFromRolesResponse")]
        System.Threading.Tasks.Task<EDBResult> UnassignReportSetsFromRolesAsync(int[] roleIds, int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/GetZReportSets", ReplyAction = "urn:Server1/GetZReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZReportSetsUnsupportedVersionFaultFault")]
        ZReportSetEntity[] GetZReportSets();

        [OperationContract(Action = "urn:Server1/GetZReportSets", ReplyAction = "urn:Server1/GetZReportSetsResponse")]
        System.Threading.Tasks.Task<ZReportSetEntity[]> GetZReportSetsAsync();

        [OperationContract(Action = "urn:Server1/GetZReportSetsAssignedToRole", ReplyAction = "urn:Server1/GetZReportSetsAssignedToRoleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZReportSetsAssignedToRoleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZReportSetsAssignedToRoleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZReportSetsAssignedToRoleUnsupportedVersionFaultFault")]
        ZReportSetEntity[] GetZReportSetsAssignedToRole(int roleId);

        [OperationContract(Action = "urn:Server1/GetZReportSetsAssignedToRole", ReplyAction = "urn:Server1/GetZReportSetsAssignedToRoleResponse")]
        System.Threading.Tasks.Task<ZReportSetEntity[]> GetZReportSetsAssignedToRoleAsync(int roleId);

        [OperationContract(Action = "urn:Server1/AddZReportSet", ReplyAction = "urn:Server1/AddZReportSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZReportSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZReportSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZReportSetUnsupportedVersionFaultFault")]
        EDBResult AddZReportSet(ZReportSetEntity zReportSet);

        [OperationContract(Action = "urn:Server1/AddZReportSet", ReplyAction = "urn:Server1/AddZReportSetResponse")]
        System.Threading.Tasks.Task<EDBResult> AddZReportSetAsync(ZReportSetEntity zReportSet);

        [OperationContract(Action = "urn:Server1/UpdateZReportSet", ReplyAction = "urn:Server1/UpdateZReportSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZReportSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZReportSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZReportSetUnsupportedVersionFaultFault")]
        EDBResult UpdateZReportSet(ZReportSetEntity zReportSet);

        [OperationContract(Action = "urn:Server1/UpdateZReportSet", ReplyAction = "urn:Server1/UpdateZReportSetResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateZReportSetAsync(ZReportSetEntity zReportSet);

        [OperationContract(Action = "urn:Server1/DeleteZReportSet", ReplyAction = "urn:Server1/DeleteZReportSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZReportSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZReportSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZReportSetUnsupportedVersionFaultFault")]
        EDBResult DeleteZReportSet(int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/DeleteZReportSet", ReplyAction = "urn:Server1/DeleteZReportSetResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteZReportSetAsync(int[] reportSetIds);

        [OperationContract(Action = "urn:Server1/AssignSavedReportsToReportSets", ReplyAction = "urn:Server1/AssignSavedReportsToReportSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignSavedReportsToReportSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignSavedReportsToReportSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignSavedReportsToReportSetsUnsupportedVersionFaultFault")]
        EDBResult AssignSavedReportsToReportSets(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/AssignSavedReportsToReportSets", ReplyAction = "urn:Server1/AssignSavedReportsToReportSetsResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignSavedReportsToReportSetsAsync(int[] reportSetIds, int[] savedReportIds);

        [OperationContract(Action = "urn:Server1/GetClientCountZonesByZoneType", ReplyAction = "urn:Server1/GetClientCountZonesByZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientCountZonesByZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientCountZonesByZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientCountZonesByZoneTypeUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, int> GetClientCountZonesByZoneType(int typeId);

        [OperationContract(Action = "urn:Server1/GetClientCountZonesByZoneType", ReplyAction = "urn:Server1/GetClientCountZonesByZoneTypeResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, int>> GetClientCountZonesByZoneTypeAsync(int typeId);

        [OperationContract(Action = "urn:Server1/AddZoneType", ReplyAction = "urn:Server1/AddZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZoneTypeUnsupportedVersionFaultFault")]
        void AddZoneType(AppServer.DataContracts.ZoneType type);

        [OperationContract(Action = "urn:Server1/AddZoneType", ReplyAction = "urn:Server1/AddZoneTypeResponse")]
        System.Threading.Tasks.Task AddZoneTypeAsync(AppServer.DataContracts.ZoneType type);

        [OperationContract(Action = "urn:Server1/AddorUpdateAllZoneType", ReplyAction = "urn:Server1/AddorUpdateAllZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddorUpdateAllZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddorUpdateAllZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddorUpdateAllZoneTypeUnsupportedVersionFaultFault")]
        void AddorUpdateAllZoneType(AppServer.DataContracts.ZoneType type, AppServer.DataContracts.Zone[] zonesToInsert, AppServer.DataContracts.Zone[] zonesToUpdate, int[] zonesToDelete);

        [OperationContract(Action = "urn:Server1/AddorUpdateAllZoneType", ReplyAction = "urn:Server1/AddorUpdateAllZoneTypeResponse")]
        System.Threading.Tasks.Task AddorUpdateAllZoneTypeAsync(AppServer.DataContracts.ZoneType type, AppServer.DataContracts.Zone[] zonesToInsert, AppServer.DataContracts.Zone[] zonesToUpdate, int[] zonesToDelete);

        [OperationContract(Action = "urn:Server1/UpdateZoneType", ReplyAction = "urn:Server1/UpdateZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZoneTypeUnsupportedVersionFaultFault")]
        void UpdateZoneType(AppServer.DataContracts.ZoneType type);

        [OperationContract(Action = "urn:Server1/UpdateZoneType", ReplyAction = "urn:Server1/UpdateZoneTypeResponse")]
        System.Threading.Tasks.Task UpdateZoneTypeAsync(AppServer.DataContracts.ZoneType type);

        [OperationContract(Action = "urn:Server1/DeleteZoneType", ReplyAction = "urn:Server1/DeleteZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZoneTypeUnsupportedVersionFaultFault")]
        void DeleteZoneType(int id);

        [OperationContract(Action = "urn:Server1/DeleteZoneType", ReplyAction = "urn:Server1/DeleteZoneTypeResponse")]
        System.Threading.Tasks.Task DeleteZoneTypeAsync(int id);

        [OperationContract(Action = "urn:Server1/GetZonesByParent", ReplyAction = "urn:Server1/GetZonesByParentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesByParentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesByParentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesByParentUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Zone[] GetZonesByParent(int parentId);

        [OperationContract(Action = "urn:Server1/GetZonesByParent", ReplyAction = "urn:Server1/GetZonesByParentResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Zone[]> GetZonesByParentAsync(int parentId);

        [OperationContract(Action = "urn:Server1/AddZone", ReplyAction = "urn:Server1/AddZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZoneUnsupportedVersionFaultFault")]
        AddZoneResponse AddZone(AddZoneRequest request);

        [OperationContract(Action = "urn:Server1/AddZone", ReplyAction = "urn:Server1/AddZoneResponse")]
        System.Threading.Tasks.Task<AddZoneResponse> AddZoneAsync(AddZoneRequest request);

        [OperationContract(Action = "urn:Server1/AddZonesRules", ReplyAction = "urn:Server1/AddZonesRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZonesRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZonesRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZonesRulesUnsupportedVersionFaultFault")]
        void AddZonesRules(int productId, string serverName, string[] tenants);

        [OperationContract(Action = "urn:Server1/AddZonesRules", ReplyAction = "urn:Server1/AddZonesRulesResponse")]
        System.Threading.Tasks.Task AddZonesRulesAsync(int productId, string serverName, string[] tenants);

        [OperationContract(Action = "urn:Server1/AddZones", ReplyAction = "urn:Server1/AddZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddZonesUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, int> AddZones(int serverId, string[] tenants);

        [OperationContract(Action = "urn:Server1/AddZones", ReplyAction = "urn:Server1/AddZonesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, int>> AddZonesAsync(int serverId, string[] tenants);

        [OperationContract(Action = "urn:Server1/GetTenants", ReplyAction = "urn:Server1/GetTenantsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTenantsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTenantsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTenantsUnsupportedVersionFaultFault")]
        string[] GetTenants(int serverId);

        [OperationContract(Action = "urn:Server1/GetTenants", ReplyAction = "urn:Server1/GetTenantsResponse")]
        System.Threading.Tasks.Task<string[]> GetTenantsAsync(int serverId);

        [OperationContract(Action = "urn:Server1/UpdateZone", ReplyAction = "urn:Server1/UpdateZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateZoneUnsupportedVersionFaultFault")]
        void UpdateZone(AppServer.DataContracts.Zone zone);

        [OperationContract(Action = "urn:Server1/UpdateZone", ReplyAction = "urn:Server1/UpdateZoneResponse")]
        System.Threading.Tasks.Task UpdateZoneAsync(AppServer.DataContracts.Zone zone);

        [OperationContract(Action = "urn:Server1/DeleteZone", ReplyAction = "urn:Server1/DeleteZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteZoneUnsupportedVersionFaultFault")]
        void DeleteZone(int id);

        [OperationContract(Action = "urn:Server1/DeleteZone", ReplyAction = "urn:Server1/DeleteZoneResponse")]
        System.Threading.Tasks.Task DeleteZoneAsync(int id);

        [OperationContract(Action = "urn:Server1/SearchZones", ReplyAction = "urn:Server1/SearchZonesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SearchZonesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SearchZonesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SearchZonesUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Zone[] SearchZones(string filter, int zoneTypeID);

        [OperationContract(Action = "urn:Server1/SearchZones", ReplyAction = "urn:Server1/SearchZonesResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Zone[]> SearchZonesAsync(string filter, int zoneTypeID);

        [OperationContract(Action = "urn:Server1/SetZoneEnforcementLevel", ReplyAction = "urn:Server1/SetZoneEnforcementLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetZoneEnforcementLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetZoneEnforcementLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetZoneEnforcementLevelUnsupportedVersionFaultFault")]
        void SetZoneEnforcementLevel(string level);

        [OperationContract(Action = "urn:Server1/SetZoneEnforcementLevel", ReplyAction = "urn:Server1/SetZoneEnforcementLevelResponse")]
        System.Threading.Tasks.Task SetZoneEnforcementLevelAsync(string level);

        [OperationContract(Action = "urn:Server1/GetZoneEnforcementLevel", ReplyAction = "urn:Server1/GetZoneEnforcementLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneEnforcementLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneEnforcementLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneEnforcementLevelUnsupportedVersionFaultFault")]
        string GetZoneEnforcementLevel();

        [OperationContract(Action = "urn:Server1/GetZoneEnforcementLevel", ReplyAction = "urn:Server1/GetZoneEnforcementLevelResponse")]
        System.Threading.Tasks.Task<string> GetZoneEnforcementLevelAsync();

        [OperationContract(Action = "urn:Server1/AddSLAProfile", ReplyAction = "urn:Server1/AddSLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSLAProfileUnsupportedVersionFaultFault")]
        void AddSLAProfile(AppServer.DataContracts.SLAProfile slaProfile);

        [OperationContract(Action = "urn:Server1/AddSLAProfile", ReplyAction = "urn:Server1/AddSLAProfileResponse")]
        System.Threading.Tasks.Task AddSLAProfileAsync(AppServer.DataContracts.SLAProfile slaProfile);

        [OperationContract(Action = "urn:Server1/GetSLAProfileById", ReplyAction = "urn:Server1/GetSLAProfileByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSLAProfileByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSLAProfileByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSLAProfileByIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.SLAProfile GetSLAProfileById(int id);

        [OperationContract(Action = "urn:Server1/GetSLAProfileById", ReplyAction = "urn:Server1/GetSLAProfileByIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.SLAProfile> GetSLAProfileByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetSLAProfileByName", ReplyAction = "urn:Server1/GetSLAProfileByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSLAProfileByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSLAProfileByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSLAProfileByNameUnsupportedVersionFaultFault")]
        AppServer.DataContracts.SLAProfile GetSLAProfileByName(string strName);

        [OperationContract(Action = "urn:Server1/GetSLAProfileByName", ReplyAction = "urn:Server1/GetSLAProfileByNameResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.SLAProfile> GetSLAProfileByNameAsync(string strName);

        [OperationContract(Action = "urn:Server1/GetAllSLAProfiles", ReplyAction = "urn:Server1/GetAllSLAProfilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSLAProfilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSLAProfilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSLAProfilesUnsupportedVersionFaultFault")]
        AppServer.DataContracts.SLAProfile[] GetAllSLAProfiles();

        [OperationContract(Action = "urn:Server1/GetAllSLAProfiles", ReplyAction = "urn:Server1/GetAllSLAProfilesResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.SLAProfile[]> GetAllSLAProfilesAsync();

        [OperationContract(Action = "urn:Server1/GetNonArchivedSLAProfiles", ReplyAction = "urn:Server1/GetNonArchivedSLAProfilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetNonArchivedSLAProfilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetNonArchivedSLAProfilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetNonArchivedSLAProfilesUnsupportedVersionFaultFault")]
        AppServer.DataContracts.SLAProfile[] GetNonArchivedSLAProfiles(string filter);

        [OperationContract(Action = "urn:Server1/GetNonArchivedSLAProfiles", ReplyAction = "urn:Server1/GetNonArchivedSLAProfilesResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.SLAProfile[]> GetNonArchivedSLAProfilesAsync(string filter);

        [OperationContract(Action = "urn:Server1/UpdateSLAProfile", ReplyAction = "urn:Server1/UpdateSLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSLAProfileUnsupportedVersionFaultFault")]
        void UpdateSLAProfile(AppServer.DataContracts.SLAProfile slaProfile);

        [OperationContract(Action = "urn:Server1/UpdateSLAProfile", ReplyAction = "urn:Server1/UpdateSLAProfileResponse")]
        System.Threading.Tasks.Task UpdateSLAProfileAsync(AppServer.DataContracts.SLAProfile slaProfile);

        [OperationContract(Action = "urn:Server1/ArchiveSLAProfile", ReplyAction = "urn:Server1/ArchiveSLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ArchiveSLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ArchiveSLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ArchiveSLAProfileUnsupportedVersionFaultFault")]
        void ArchiveSLAProfile(int id);

        [OperationContract(Action = "urn:Server1/ArchiveSLAProfile", ReplyAction = "urn:Server1/ArchiveSLAProfileResponse")]
        System.Threading.Tasks.Task ArchiveSLAProfileAsync(int id);

        [OperationContract(Action = "urn:Server1/RunSLACalculation", ReplyAction = "urn:Server1/RunSLACalculationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunSLACalculationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunSLACalculationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunSLACalculationUnsupportedVersionFaultFault")]
        void RunSLACalculation();

        [OperationContract(Action = "urn:Server1/RunSLACalculation", ReplyAction = "urn:Server1/RunSLACalculationResponse")]
        System.Threading.Tasks.Task RunSLACalculationAsync();

        [OperationContract(Action = "urn:Server1/PruneSlaDetails", ReplyAction = "urn:Server1/PruneSlaDetailsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PruneSlaDetailsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PruneSlaDetailsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PruneSlaDetailsUnsupportedVersionFaultFault")]
        void PruneSlaDetails(System.DateTime pruneDate);

        [OperationContract(Action = "urn:Server1/PruneSlaDetails", ReplyAction = "urn:Server1/PruneSlaDetailsResponse")]
        System.Threading.Tasks.Task PruneSlaDetailsAsync(System.DateTime pruneDate);

        [OperationContract(Action = "urn:Server1/GetBackupDayOffsetHour", ReplyAction = "urn:Server1/GetBackupDayOffsetHourResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupDayOffsetHourUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupDayOffsetHourSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupDayOffsetHourUnsupportedVersionFaultFault")]
        int GetBackupDayOffsetHour();

        [OperationContract(Action = "urn:Server1/GetBackupDayOffsetHour", ReplyAction = "urn:Server1/GetBackupDayOffsetHourResponse")]
        System.Threading.Tasks.Task<int> GetBackupDayOffsetHourAsync();

        [OperationContract(Action = "urn:Server1/SetBackupDayOffsetHour", ReplyAction = "urn:Server1/SetBackupDayOffsetHourResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetBackupDayOffsetHourUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetBackupDayOffsetHourSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetBackupDayOffsetHourUnsupportedVersionFaultFault")]
        void SetBackupDayOffsetHour(int nBackupDayOffsetHour);

        [OperationContract(Action = "urn:Server1/SetBackupDayOffsetHour", ReplyAction = "urn:Server1/SetBackupDayOffsetHourResponse")]
        System.Threading.Tasks.Task SetBackupDayOffsetHourAsync(int nBackupDayOffsetHour);

        [OperationContract(Action = "urn:Server1/GetAssignedClientsBySLAProfile", ReplyAction = "urn:Server1/GetAssignedClientsBySLAProfileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAssignedClientsBySLAProfileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAssignedClientsBySLAProfileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAssignedClientsBySLAProfileUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetAssignedClientsBySLAProfile(int nSLAProfileId);

        [OperationContract(Action = "urn:Server1/GetAssignedClientsBySLAProfile", ReplyAction = "urn:Server1/GetAssignedClientsBySLAProfileResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetAssignedClientsBySLAProfileAsync(int nSLAProfileId);

        [OperationContract(Action = "urn:Server1/GetTargetsByClientIds", ReplyAction = "urn:Server1/GetTargetsByClientIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTargetsByClientIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTargetsByClientIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTargetsByClientIdsUnsupportedVersionFaultFault")]
        TargetWithIgnoreDate[] GetTargetsByClientIds(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetTargetsByClientIds", ReplyAction = "urn:Server1/GetTargetsByClientIdsResponse")]
        System.Threading.Tasks.Task<TargetWithIgnoreDate[]> GetTargetsByClientIdsAsync(int[] clientIds);

        [OperationContract(Action = "urn:Server1/SaveIgnoreDateForTargets", ReplyAction = "urn:Server1/SaveIgnoreDateForTargetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveIgnoreDateForTargetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveIgnoreDateForTargetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveIgnoreDateForTargetsUnsupportedVersionFaultFault")]
        EDBResult SaveIgnoreDateForTargets(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate);

        [OperationContract(Action = "urn:Server1/SaveIgnoreDateForTargets", ReplyAction = "urn:Server1/SaveIgnoreDateForTargetsResponse")]
        System.Threading.Tasks.Task<EDBResult> SaveIgnoreDateForTargetsAsync(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate);

        [OperationContract(Action = "urn:Server1/GetTargetRenamingRules", ReplyAction = "urn:Server1/GetTargetRenamingRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTargetRenamingRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTargetRenamingRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTargetRenamingRulesUnsupportedVersionFaultFault")]
        TargetRenamingRule[] GetTargetRenamingRules(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetTargetRenamingRules", ReplyAction = "urn:Server1/GetTargetRenamingRulesResponse")]
        System.Threading.Tasks.Task<TargetRenamingRule[]> GetTargetRenamingRulesAsync(int[] clientIds);

        [OperationContract(Action = "urn:Server1/SetTargetRenamingRules", ReplyAction = "urn:Server1/SetTargetRenamingRulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetTargetRenamingRulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetTargetRenamingRulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetTargetRenamingRulesUnsupportedVersionFaultFault")]
        void SetTargetRenamingRules(TargetRenamingRule[] rules);

        [OperationContract(Action = "urn:Server1/SetTargetRenamingRules", ReplyAction = "urn:Server1/SetTargetRenamingRulesResponse")]
        System.Threading.Tasks.Task SetTargetRenamingRulesAsync(TargetRenamingRule[] rules);

        [OperationContract(Action = "urn:Server1/GetClientsByZoneType", ReplyAction = "urn:Server1/GetClientsByZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByZoneTypeUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsByZoneType(string typeName);

        [OperationContract(Action = "urn:Server1/GetClientsByZoneType", ReplyAction = "urn:Server1/GetClientsByZoneTypeResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsByZoneTypeAsync(string typeName);

        [OperationContract(Action = "urn:Server1/GetClientsByFqZone", ReplyAction = "urn:Server1/GetClientsByFqZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByFqZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByFqZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByFqZoneUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ClientListSerialized GetClientsByFqZone(string fqZone);

        [OperationContract(Action = "urn:Server1/GetClientsByFqZone", ReplyAction = "urn:Server1/GetClientsByFqZoneResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ClientListSerialized> GetClientsByFqZoneAsync(string fqZone);

        [OperationContract(Action = "urn:Server1/GetClientById", ReplyAction = "urn:Server1/GetClientByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientByIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client GetClientById(int id);

        [OperationContract(Action = "urn:Server1/GetClientById", ReplyAction = "urn:Server1/GetClientByIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client> GetClientByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetClientsByClientNames", ReplyAction = "urn:Server1/GetClientsByClientNamesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByClientNamesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByClientNamesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByClientNamesUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsByClientNames(string[] clientNames);

        [OperationContract(Action = "urn:Server1/GetClientsByClientNames", ReplyAction = "urn:Server1/GetClientsByClientNamesResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsByClientNamesAsync(string[] clientNames);

        [OperationContract(Action = "urn:Server1/GetClientsByClientIds", ReplyAction = "urn:Server1/GetClientsByClientIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByClientIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByClientIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByClientIdsUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsByClientIds(string[] clientIds);

        [OperationContract(Action = "urn:Server1/GetClientsByClientIds", ReplyAction = "urn:Server1/GetClientsByClientIdsResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsByClientIdsAsync(string[] clientIds);

        [OperationContract(Action = "urn:Server1/GetClientsByNamePatternAndZone", ReplyAction = "urn:Server1/GetClientsByNamePatternAndZoneResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByNamePatternAndZoneUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByNamePatternAndZoneSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByNamePatternAndZoneUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID);

        [OperationContract(Action = "urn:Server1/GetClientsByNamePatternAndZone", ReplyAction = "urn:Server1/GetClientsByNamePatternAndZoneResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsByNamePatternAndZoneAsync(string namePattern, int zoneID, int zoneTypeID);

        [OperationContract(Action = "urn:Server1/GetClientsByPriceListId", ReplyAction = "urn:Server1/GetClientsByPriceListIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsByPriceListIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsByPriceListIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsByPriceListIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsByPriceListId(int priceListId);

        [OperationContract(Action = "urn:Server1/GetClientsByPriceListId", ReplyAction = "urn:Server1/GetClientsByPriceListIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsByPriceListIdAsync(int priceListId);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToPriceLists", ReplyAction = "urn:Server1/GetClientsNotAssignedToPriceListsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsNotAssignedToPriceListsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsNotAssignedToPriceListsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsNotAssignedToPriceListsUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsNotAssignedToPriceLists(string clientNamePattern);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToPriceLists", ReplyAction = "urn:Server1/GetClientsNotAssignedToPriceListsResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsNotAssignedToPriceListsAsync(string clientNamePattern);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToSLA", ReplyAction = "urn:Server1/GetClientsNotAssignedToSLAResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientsNotAssignedToSLAUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientsNotAssignedToSLASQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientsNotAssignedToSLAUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Client[] GetClientsNotAssignedToSLA(string clientNamePattern);

        [OperationContract(Action = "urn:Server1/GetClientsNotAssignedToSLA", ReplyAction = "urn:Server1/GetClientsNotAssignedToSLAResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Client[]> GetClientsNotAssignedToSLAAsync(string clientNamePattern);

        [OperationContract(Action = "urn:Server1/GetZonesAssignedToClients", ReplyAction = "urn:Server1/GetZonesAssignedToClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesAssignedToClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesAssignedToClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesAssignedToClientsUnsupportedVersionFaultFault")]
        ClientZone[] GetZonesAssignedToClients(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetZonesAssignedToClients", ReplyAction = "urn:Server1/GetZonesAssignedToClientsResponse")]
        System.Threading.Tasks.Task<ClientZone[]> GetZonesAssignedToClientsAsync(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetItemsAssignedToClients", ReplyAction = "urn:Server1/GetItemsAssignedToClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetItemsAssignedToClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetItemsAssignedToClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetItemsAssignedToClientsUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, AssignedItem[]> GetItemsAssignedToClients(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetItemsAssignedToClients", ReplyAction = "urn:Server1/GetItemsAssignedToClientsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, AssignedItem[]>> GetItemsAssignedToClientsAsync(int[] clientIds);

        [OperationContract(Action = "urn:Server1/SaveItemsAssignedToClients", ReplyAction = "urn:Server1/SaveItemsAssignedToClientsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveItemsAssignedToClientsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveItemsAssignedToClientsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveItemsAssignedToClientsUnsupportedVersionFaultFault")]
        void SaveItemsAssignedToClients(int[] clientIds, System.Collections.Generic.Dictionary<string, AssignedItem[]> assignedItems, System.Collections.Generic.Dictionary<string, AssignedItem[]> unassignedItems);

        [OperationContract(Action = "urn:Server1/SaveItemsAssignedToClients", ReplyAction = "urn:Server1/SaveItemsAssignedToClientsResponse")]
        System.Threading.Tasks.Task SaveItemsAssignedToClientsAsync(int[] clientIds, System.Collections.Generic.Dictionary<string, AssignedItem[]> assignedItems, System.Collections.Generic.Dictionary<string, AssignedItem[]> unassignedItems);

        [OperationContract(Action = "urn:Server1/SetClientIgnores", ReplyAction = "urn:Server1/SetClientIgnoresResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetClientIgnoresUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetClientIgnoresSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetClientIgnoresUnsupportedVersionFaultFault")]
        void SetClientIgnores(ClientIgnore[] ignores);

        [OperationContract(Action = "urn:Server1/SetClientIgnores", ReplyAction = "urn:Server1/SetClientIgnoresResponse")]
        System.Threading.Tasks.Task SetClientIgnoresAsync(ClientIgnore[] ignores);

        [OperationContract(Action = "urn:Server1/GetIgnoredClientRanges", ReplyAction = "urn:Server1/GetIgnoredClientRangesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetIgnoredClientRangesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetIgnoredClientRangesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetIgnoredClientRangesUnsupportedVersionFaultFault")]
        ClientIgnore[] GetIgnoredClientRanges(int[] clientIds);

        [OperationContract(Action = "urn:Server1/GetIgnoredClientRanges", ReplyAction = "urn:Server1/GetIgnoredClientRangesResponse")]
        System.Threading.Tasks.Task<ClientIgnore[]> GetIgnoredClientRangesAsync(int[] clientIds);

        [OperationContract(Action = "urn:Server1/AddAnnotation", ReplyAction = "urn:Server1/AddAnnotationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAnnotationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAnnotationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAnnotationUnsupportedVersionFaultFault")]
        System.Guid AddAnnotation(Annotation annt, int[] clientIds, long[] backupIds);

        [OperationContract(Action = "urn:Server1/AddAnnotation", ReplyAction = "urn:Server1/AddAnnotationResponse")]
        System.Threading.Tasks.Task<System.Guid> AddAnnotationAsync(Annotation annt, int[] clientIds, long[] backupIds);

        [OperationContract(Action = "urn:Server1/GetAnnotationById", ReplyAction = "urn:Server1/GetAnnotationByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAnnotationByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAnnotationByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAnnotationByIdUnsupportedVersionFaultFault")]
        Annotation GetAnnotationById(int annId);

        [OperationContract(Action = "urn:Server1/GetAnnotationById", ReplyAction = "urn:Server1/GetAnnotationByIdResponse")]
        System.Threading.Tasks.Task<Annotation> GetAnnotationByIdAsync(int annId);

        [OperationContract(Action = "urn:Server1/DeleteAnnotation", ReplyAction = "urn:Server1/DeleteAnnotationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteAnnotationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteAnnotationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteAnnotationUnsupportedVersionFaultFault")]
        void DeleteAnnotation(int annId);

        [OperationContract(Action = "urn:Server1/DeleteAnnotation", ReplyAction = "urn:Server1/DeleteAnnotationResponse")]
        System.Threading.Tasks.Task DeleteAnnotationAsync(int annId);

        [OperationContract(Action = "urn:Server1/GetAnnotationsByClientIdAndDateRange", ReplyAction = "urn:Server1/GetAnnotationsByClientIdAndDateRangeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAnnotationsByClientIdAndDateRangeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAnnotationsByClientIdAndDateRangeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAnnotationsByClientIdAndDateRangeUnsupportedVersionFaultFault")]
        Annotation[] GetAnnotationsByClientIdAndDateRange(int[] clientId, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId);

        [OperationContract(Action = "urn:Server1/GetAnnotationsByClientIdAndDateRange", ReplyAction = "urn:Server1/GetAnnotationsByClientIdAndDateRangeResponse")]
        System.Threading.Tasks.Task<Annotation[]> GetAnnotationsByClientIdAndDateRangeAsync(int[] clientId, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId);

        [OperationContract(Action = "urn:Server1/GetAllPriceLists", ReplyAction = "urn:Server1/GetAllPriceListsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllPriceListsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllPriceListsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllPriceListsUnsupportedVersionFaultFault")]
        PriceList[] GetAllPriceLists(string filter);

        [OperationContract(Action = "urn:Server1/GetAllPriceLists", ReplyAction = "urn:Server1/GetAllPriceListsResponse")]
        System.Threading.Tasks.Task<PriceList[]> GetAllPriceListsAsync(string filter);

        [OperationContract(Action = "urn:Server1/GetPriceListById", ReplyAction = "urn:Server1/GetPriceListByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetPriceListByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetPriceListByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetPriceListByIdUnsupportedVersionFaultFault")]
        PriceList GetPriceListById(int priceListId);

        [OperationContract(Action = "urn:Server1/GetPriceListById", ReplyAction = "urn:Server1/GetPriceListByIdResponse")]
        System.Threading.Tasks.Task<PriceList> GetPriceListByIdAsync(int priceListId);

        [OperationContract(Action = "urn:Server1/SavePriceList", ReplyAction = "urn:Server1/SavePriceListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SavePriceListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SavePriceListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SavePriceListUnsupportedVersionFaultFault")]
        EDBResult SavePriceList(PriceList pl);

        [OperationContract(Action = "urn:Server1/SavePriceList", ReplyAction = "urn:Server1/SavePriceListResponse")]
        System.Threading.Tasks.Task<EDBResult> SavePriceListAsync(PriceList pl);

        [OperationContract(Action = "urn:Server1/DeletePriceList", ReplyAction = "urn:Server1/DeletePriceListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeletePriceListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeletePriceListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeletePriceListUnsupportedVersionFaultFault")]
        EDBResult DeletePriceList(int priceListId);

        [OperationContract(Action = "urn:Server1/DeletePriceList", ReplyAction = "urn:Server1/DeletePriceListResponse")]
        System.Threading.Tasks.Task<EDBResult> DeletePriceListAsync(int priceListId);

        [OperationContract(Action = "urn:Server1/IsPriceListAssigned", ReplyAction = "urn:Server1/IsPriceListAssignedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsPriceListAssignedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsPriceListAssignedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsPriceListAssignedUnsupportedVersionFaultFault")]
        bool IsPriceListAssigned(int[] pricelistIds);

        [OperationContract(Action = "urn:Server1/IsPriceListAssigned", ReplyAction = "urn:Server1/IsPriceListAssignedResponse")]
        System.Threading.Tasks.Task<bool> IsPriceListAssignedAsync(int[] pricelistIds);

        [OperationContract(Action = "urn:Server1/GetVersions", ReplyAction = "urn:Server1/GetVersionsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetVersionsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetVersionsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetVersionsUnsupportedVersionFaultFault")]
        string[] GetVersions();

        [OperationContract(Action = "urn:Server1/GetVersions", ReplyAction = "urn:Server1/GetVersionsResponse")]
        System.Threading.Tasks.Task<string[]> GetVersionsAsync();

        [OperationContract(Action = "urn:Server1/GetDatabaseBuildLabelString", ReplyAction = "urn:Server1/GetDatabaseBuildLabelStringResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDatabaseBuildLabelStringUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDatabaseBuildLabelStringSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDatabaseBuildLabelStringUnsupportedVersionFaultFault")]
        string GetDatabaseBuildLabelString();

        [OperationContract(Action = "urn:Server1/GetDatabaseBuildLabelString", ReplyAction = "urn:Server1/GetDatabaseBuildLabelStringResponse")]
        System.Threading.Tasks.Task<string> GetDatabaseBuildLabelStringAsync();

        [OperationContract(Action = "urn:Server1/GetProductLicenses", ReplyAction = "urn:Server1/GetProductLicensesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetProductLicensesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetProductLicensesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetProductLicensesUnsupportedVersionFaultFault")]
        License[] GetProductLicenses();

        [OperationContract(Action = "urn:Server1/GetProductLicenses", ReplyAction = "urn:Server1/GetProductLicensesResponse")]
        System.Threading.Tasks.Task<License[]> GetProductLicensesAsync();

        [OperationContract(Action = "urn:Server1/IsLicensed", ReplyAction = "urn:Server1/IsLicensedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsLicensedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsLicensedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsLicensedUnsupportedVersionFaultFault")]
        bool IsLicensed();

        [OperationContract(Action = "urn:Server1/IsLicensed", ReplyAction = "urn:Server1/IsLicensedResponse")]
        System.Threading.Tasks.Task<bool> IsLicensedAsync();

        [OperationContract(Action = "urn:Server1/IsSecurityModuleLicensed", ReplyAction = "urn:Server1/IsSecurityModuleLicensedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsSecurityModuleLicensedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsSecurityModuleLicensedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsSecurityModuleLicensedUnsupportedVersionFaultFault")]
        bool IsSecurityModuleLicensed();

        [OperationContract(Action = "urn:Server1/IsSecurityModuleLicensed", ReplyAction = "urn:Server1/IsSecurityModuleLicensedResponse")]
        System.Threading.Tasks.Task<bool> IsSecurityModuleLicensedAsync();

        [OperationContract(Action = "urn:Server1/IsStorageModuleLicensed", ReplyAction = "urn:Server1/IsStorageModuleLicensedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsStorageModuleLicensedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsStorageModuleLicensedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsStorageModuleLicensedUnsupportedVersionFaultFault")]
        bool IsStorageModuleLicensed();

        [OperationContract(Action = "urn:Server1/IsStorageModuleLicensed", ReplyAction = "urn:Server1/IsStorageModuleLicensedResponse")]
        System.Threading.Tasks.Task<bool> IsStorageModuleLicensedAsync();

        [OperationContract(Action = "urn:Server1/IsLicensedWithNonProductKey", ReplyAction = "urn:Server1/IsLicensedWithNonProductKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsLicensedWithNonProductKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsLicensedWithNonProductKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsLicensedWithNonProductKeyUnsupportedVersionFaultFault")]
        bool IsLicensedWithNonProductKey();

        [OperationContract(Action = "urn:Server1/IsLicensedWithNonProductKey", ReplyAction = "urn:Server1/IsLicensedWithNonProductKeyResponse")]
        System.Threading.Tasks.Task<bool> IsLicensedWithNonProductKeyAsync();

        [OperationContract(Action = "urn:Server1/AddProductKey", ReplyAction = "urn:Server1/AddProductKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddProductKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddProductKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddProductKeyUnsupportedVersionFaultFault")]
        EDBResult AddProductKey(string key);

        [OperationContract(Action = "urn:Server1/AddProductKey", ReplyAction = "urn:Server1/AddProductKeyResponse")]
        System.Threading.Tasks.Task<EDBResult> AddProductKeyAsync(string key);

        [OperationContract(Action = "urn:Server1/DeleteProductKey", ReplyAction = "urn:Server1/DeleteProductKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteProductKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteProductKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteProductKeyUnsupportedVersionFaultFault")]
        void DeleteProductKey(string key);

        [OperationContract(Action = "urn:Server1/DeleteProductKey", ReplyAction = "urn:Server1/DeleteProductKeyResponse")]
        System.Threading.Tasks.Task DeleteProductKeyAsync(string key);

        [OperationContract(Action = "urn:Server1/SaveSQLServerSettings", ReplyAction = "urn:Server1/SaveSQLServerSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveSQLServerSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveSQLServerSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveSQLServerSettingsUnsupportedVersionFaultFault")]
        void SaveSQLServerSettings(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections);

        [OperationContract(Action = "urn:Server1/SaveSQLServerSettings", ReplyAction = "urn:Server1/SaveSQLServerSettingsResponse")]
        System.Threading.Tasks.Task SaveSQLServerSettingsAsync(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections);

        [OperationContract(Action = "urn:Server1/GetSQLServerSettings", ReplyAction = "urn:Server1/GetSQLServerSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSQLServerSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSQLServerSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSQLServerSettingsUnsupportedVersionFaultFault")]
        string GetSQLServerSettings();

        [OperationContract(Action = "urn:Server1/GetSQLServerSettings", ReplyAction = "urn:Server1/GetSQLServerSettingsResponse")]
        System.Threading.Tasks.Task<string> GetSQLServerSettingsAsync();

        [OperationContract(Action = "urn:Server1/GetConfigParam", ReplyAction = "urn:Server1/GetConfigParamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamUnsupportedVersionFaultFault")]
        string GetConfigParam(string name, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/GetConfigParam", ReplyAction = "urn:Server1/GetConfigParamResponse")]
        System.Threading.Tasks.Task<string> GetConfigParamAsync(string name, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/ValidateDashboardExportToken", ReplyAction = "urn:Server1/ValidateDashboardExportTokenResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ValidateDashboardExportTokenUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ValidateDashboardExportTokenSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ValidateDashboardExportTokenUnsupportedVersionFaultFault")]
        AppServer.DataContracts.DashboardExportTokenValidationResult ValidateDashboardExportToken(string token);

        [OperationContract(Action = "urn:Server1/ValidateDashboardExportToken", ReplyAction = "urn:Server1/ValidateDashboardExportTokenResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.DashboardExportTokenValidationResult> ValidateDashboardExportTokenAsync(string token);

        [OperationContract(Action = "urn:Server1/GetConfigParams", ReplyAction = "urn:Server1/GetConfigParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamsUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, string> GetConfigParams(string[] paramNames, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/GetConfigParams", ReplyAction = "urn:Server1/GetConfigParamsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetConfigParamsAsync(string[] paramNames, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/QueryValue", ReplyAction = "urn:Server1/QueryValueResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/QueryValueUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/QueryValueSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/QueryValueUnsupportedVersionFaultFault")]
        string[] QueryValue(string request, string parms);

        [OperationContract(Action = "urn:Server1/QueryValue", ReplyAction = "urn:Server1/QueryValueResponse")]
        System.Threading.Tasks.Task<string[]> QueryValueAsync(string request, string parms);

        [OperationContract(Action = "urn:Server1/GetConfigParamForHost", ReplyAction = "urn:Server1/GetConfigParamForHostResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigParamForHostUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigParamForHostSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigParamForHostUnsupportedVersionFaultFault")]
        string GetConfigParamForHost(string name, bool isEncrypted, int hostNodeId);

        [OperationContract(Action = "urn:Server1/GetConfigParamForHost", ReplyAction = "urn:Server1/GetConfigParamForHostResponse")]
        System.Threading.Tasks.Task<string> GetConfigParamForHostAsync(string name, bool isEncrypted, int hostNodeId);

        [OperationContract(Action = "urn:Server1/UpdateConfigParam", ReplyAction = "urn:Server1/UpdateConfigParamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateConfigParamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateConfigParamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateConfigParamUnsupportedVersionFaultFault")]
        void UpdateConfigParam(string name, string value, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/UpdateConfigParam", ReplyAction = "urn:Server1/UpdateConfigParamResponse")]
        System.Threading.Tasks.Task UpdateConfigParamAsync(string name, string value, bool isEncrypted);

        [OperationContract(Action = "urn:Server1/UpdateConfigParamForHost", ReplyAction = "urn:Server1/UpdateConfigParamForHostResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateConfigParamForHostUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateConfigParamForHostSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateConfigParamForHostUnsupportedVersionFaultFault")]
        void UpdateConfigParamForHost(string name, string value, bool isEncrypted, int hostnodeId);

        [OperationContract(Action = "urn:Server1/UpdateConfigParamForHost", ReplyAction = "urn:Server1/UpdateConfigParamForHostResponse")]
        System.Threading.Tasks.Task UpdateConfigParamForHostAsync(string name, string value, bool isEncrypted, int hostnodeId);

        [OperationContract(Action = "urn:Server1/GetInUseLicenseCount", ReplyAction = "urn:Server1/GetInUseLicenseCountResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetInUseLicenseCountUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetInUseLicenseCountSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetInUseLicenseCountUnsupportedVersionFaultFault")]
        int GetInUseLicenseCount();

        [OperationContract(Action = "urn:Server1/GetInUseLicenseCount", ReplyAction = "urn:Server1/GetInUseLicenseCountResponse")]
        System.Threading.Tasks.Task<int> GetInUseLicenseCountAsync();

        [OperationContract(Action = "urn:Server1/UpdateCurrentLicenseUsageCount", ReplyAction = "urn:Server1/UpdateCurrentLicenseUsageCountResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateCurrentLicenseUsageCountUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateCurrentLicenseUsageCountSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateCurrentLicenseUsageCountUnsupportedVersionFaultFault")]
        void UpdateCurrentLicenseUsageCount();

        [OperationContract(Action = "urn:Server1/UpdateCurrentLicenseUsageCount", ReplyAction = "urn:Server1/UpdateCurrentLicenseUsageCountResponse")]
        System.Threading.Tasks.Task UpdateCurrentLicenseUsageCountAsync();

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollup", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EmailLicenseAndUsageRollupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EmailLicenseAndUsageRollupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EmailLicenseAndUsageRollupUnsupportedVersionFaultFault")]
        void EmailLicenseAndUsageRollup(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody);

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollup", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupResponse")]
        System.Threading.Tasks.Task EmailLicenseAndUsageRollupAsync(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody);

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddress", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupNoAddressResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddressUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddressSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddressUnsupportedVersionFaultFault")]
        ERunMetricsResult EmailLicenseAndUsageRollupNoAddress(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription);

        [OperationContract(Action = "urn:Server1/EmailLicenseAndUsageRollupNoAddress", ReplyAction = "urn:Server1/EmailLicenseAndUsageRollupNoAddressResponse")]
        System.Threading.Tasks.Task<ERunMetricsResult> EmailLicenseAndUsageRollupNoAddressAsync(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription);

        [OperationContract(Action = "urn:Server1/ExportLicenseAndUsageRollup", ReplyAction = "urn:Server1/ExportLicenseAndUsageRollupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportLicenseAndUsageRollupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportLicenseAndUsageRollupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportLicenseAndUsageRollupUnsupportedVersionFaultFault")]
        System.IO.Stream ExportLicenseAndUsageRollup(string filetypes);

        [OperationContract(Action = "urn:Server1/ExportLicenseAndUsageRollup", ReplyAction = "urn:Server1/ExportLicenseAndUsageRollupResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> ExportLicenseAndUsageRollupAsync(string filetypes);

        [OperationContract(Action = "urn:Server1/GetCallbackInfo", ReplyAction = "urn:Server1/GetCallbackInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCallbackInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCallbackInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCallbackInfoUnsupportedVersionFaultFault")]
        AppServer.DataContracts.CallbackInfo GetCallbackInfo(System.Guid guid);

        [OperationContract(Action = "urn:Server1/GetCallbackInfo", ReplyAction = "urn:Server1/GetCallbackInfoResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.CallbackInfo> GetCallbackInfoAsync(System.Guid guid);

        [OperationContract(Action = "urn:Server1/CancelCallback", ReplyAction = "urn:Server1/CancelCallbackResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelCallbackUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelCallbackSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelCallbackUnsupportedVersionFaultFault")]
        void CancelCallback(System.Guid operationGuid);

        [OperationContract(Action = "urn:Server1/CancelCallback", ReplyAction = "urn:Server1/CancelCallbackResponse")]
        System.Threading.Tasks.Task CancelCallbackAsync(System.Guid operationGuid);

        [OperationContract(Action = "urn:Server1/GetDisallowedReports", ReplyAction = "urn:Server1/GetDisallowedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDisallowedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDisallowedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDisallowedReportsUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<System.Guid, string> GetDisallowedReports(int userGroup);

        [OperationContract(Action = "urn:Server1/GetDisallowedReports", ReplyAction = "urn:Server1/GetDisallowedReportsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<System.Guid, string>> GetDisallowedReportsAsync(int userGroup);

        [OperationContract(Action = "urn:Server1/SetDisallowedReports", ReplyAction = "urn:Server1/SetDisallowedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDisallowedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDisallowedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDisallowedReportsUnsupportedVersionFaultFault")]
        void SetDisallowedReports(int userGroup, System.Collections.Generic.Dictionary<System.Guid, string> disallowedReports);

        [OperationContract(Action = "urn:Server1/SetDisallowedReports", ReplyAction = "urn:Server1/SetDisallowedReportsResponse")]
        System.Threading.Tasks.Task SetDisallowedReportsAsync(int userGroup, System.Collections.Generic.Dictionary<System.Guid, string> disallowedReports);

        [OperationContract(Action = "urn:Server1/SetEncryptionKey", ReplyAction = "urn:Server1/SetEncryptionKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetEncryptionKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetEncryptionKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetEncryptionKeyUnsupportedVersionFaultFault")]
        string SetEncryptionKey(string encryptionKey);

        [OperationContract(Action = "urn:Server1/SetEncryptionKey", ReplyAction = "urn:Server1/SetEncryptionKeyResponse")]
        System.Threading.Tasks.Task<string> SetEncryptionKeyAsync(string encryptionKey);

        [OperationContract(Action = "urn:Server1/GetEncryptionKey", ReplyAction = "urn:Server1/GetEncryptionKeyResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEncryptionKeyUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEncryptionKeySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEncryptionKeyUnsupportedVersionFaultFault")]
        string GetEncryptionKey(string defaultEncryptionKey);

        [OperationContract(Action = "urn:Server1/GetEncryptionKey", ReplyAction = "urn:Server1/GetEncryptionKeyResponse")]
        System.Threading.Tasks.Task<string> GetEncryptionKeyAsync(string defaultEncryptionKey);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLValidateLogin", ReplyAction = "urn:Server1/SharepointApiBLLValidateLoginResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLValidateLoginUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLValidateLoginSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLValidateLoginUnsupportedVersionFaultFault")]
        ResponseDefault SharepointApiBLLValidateLogin(LoginDTO dto);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLValidateLogin", ReplyAction = "urn:Server1/SharepointApiBLLValidateLoginResponse")]
        System.Threading.Tasks.Task<ResponseDefault> SharepointApiBLLValidateLoginAsync(LoginDTO dto);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetSites", ReplyAction = "urn:Server1/SharepointApiBLLGetSitesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SharepointApiBLLGetSitesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SharepointApiBLLGetSitesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SharepointApiBLLGetSitesUnsupportedVersionFaultFault")]
        SiteDTO[] SharepointApiBLLGetSites(LoginDTO dto);

        [OperationContract(Action = "urn:Server1/SharepointApiBLLGetSites", ReplyAction = "urn:Server1/SharepointApiBLLGetSitesResponse")]
        System.Threading.Tasks.Task<SiteDTO[]> SharepointApiBLLGetSitesAsync(LoginDTO dto);

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllSavedReportsByReportSetIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSavedReportsByReportSetIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSavedReportsByReportSetIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSavedReportsByReportSetIdUnsupportedVersionFaultFault")]
        SavedReport[] GetAllSavedReportsByReportSetId(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllSavedReportsByReportSetIdResponse")]
        System.Threading.Tasks.Task<SavedReport[]> GetAllSavedReportsByReportSetIdAsync(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllV54SavedReportsByReportSetIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllV54SavedReportsByReportSetIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllV54SavedReportsByReportSetIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllV54SavedReportsByReportSetIdUnsupportedVersionFaultFault")]
        SavedReport[] GetAllV54SavedReportsByReportSetId(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReportsByReportSetId", ReplyAction = "urn:Server1/GetAllV54SavedReportsByReportSetIdResponse")]
        System.Threading.Tasks.Task<SavedReport[]> GetAllV54SavedReportsByReportSetIdAsync(int reportset_id);

        [OperationContract(Action = "urn:Server1/UpdateV54SavedReports", ReplyAction = "urn:Server1/UpdateV54SavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateV54SavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateV54SavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateV54SavedReportsUnsupportedVersionFaultFault")]
        void UpdateV54SavedReports(SavedReport[] savedReports);

        [OperationContract(Action = "urn:Server1/UpdateV54SavedReports", ReplyAction = "urn:Server1/UpdateV54SavedReportsResponse")]
        System.Threading.Tasks.Task UpdateV54SavedReportsAsync(SavedReport[] savedReports);

        [OperationContract(Action = "urn:Server1/UpdateSavedReports", ReplyAction = "urn:Server1/UpdateSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateSavedReportsUnsupportedVersionFaultFault")]
        void UpdateSavedReports(SavedReportRaw[] savedReportsRaw);

        [OperationContract(Action = "urn:Server1/UpdateSavedReports", ReplyAction = "urn:Server1/UpdateSavedReportsResponse")]
        System.Threading.Tasks.Task UpdateSavedReportsAsync(SavedReportRaw[] savedReportsRaw);

        [OperationContract(Action = "urn:Server1/GetCachedReportInstances", ReplyAction = "urn:Server1/GetCachedReportInstancesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCachedReportInstancesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCachedReportInstancesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCachedReportInstancesUnsupportedVersionFaultFault")]
        CachedReport[] GetCachedReportInstances(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetCachedReportInstances", ReplyAction = "urn:Server1/GetCachedReportInstancesResponse")]
        System.Threading.Tasks.Task<CachedReport[]> GetCachedReportInstancesAsync(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportById", ReplyAction = "urn:Server1/GetSavedReportByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByIdUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportById(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportById", ReplyAction = "urn:Server1/GetSavedReportByIdResponse")]
        System.Threading.Tasks.Task<SavedReport> GetSavedReportByIdAsync(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportByCommandObjectId", ReplyAction = "urn:Server1/GetSavedReportByCommandObjectIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByCommandObjectIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByCommandObjectIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByCommandObjectIdUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportByCommandObjectId(int commandobject_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportByCommandObjectId", ReplyAction = "urn:Server1/GetSavedReportByCommandObjectIdResponse")]
        System.Threading.Tasks.Task<SavedReport> GetSavedReportByCommandObjectIdAsync(int commandobject_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportRawById", ReplyAction = "urn:Server1/GetSavedReportRawByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportRawByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportRawByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportRawByIdUnsupportedVersionFaultFault")]
        SavedReportRaw GetSavedReportRawById(int savedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportRawById", ReplyAction = "urn:Server1/GetSavedReportRawByIdResponse")]
        System.Threading.Tasks.Task<SavedReportRaw> GetSavedReportRawByIdAsync(int savedreport_id);

        [OperationContract(Action = "urn:Server1/DeleteSavedReports", ReplyAction = "urn:Server1/DeleteSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteSavedReportsUnsupportedVersionFaultFault")]
        EDBResult DeleteSavedReports(int[] savedreport_ids);

        [OperationContract(Action = "urn:Server1/DeleteSavedReports", ReplyAction = "urn:Server1/DeleteSavedReportsResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteSavedReportsAsync(int[] savedreport_ids);

        [OperationContract(Action = "urn:Server1/GetSavedReportByName", ReplyAction = "urn:Server1/GetSavedReportByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByNameUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportByName(string savedreport_name, int derivedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportByName", ReplyAction = "urn:Server1/GetSavedReportByNameResponse")]
        System.Threading.Tasks.Task<SavedReport> GetSavedReportByNameAsync(string savedreport_name, int derivedreport_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportByGuid", ReplyAction = "urn:Server1/GetSavedReportByGuidResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportByGuidUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportByGuidSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportByGuidUnsupportedVersionFaultFault")]
        SavedReport GetSavedReportByGuid(System.Guid savedreport_guid);

        [OperationContract(Action = "urn:Server1/GetSavedReportByGuid", ReplyAction = "urn:Server1/GetSavedReportByGuidResponse")]
        System.Threading.Tasks.Task<SavedReport> GetSavedReportByGuidAsync(System.Guid savedreport_guid);

        [OperationContract(Action = "urn:Server1/GetDefaultSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetDefaultSavedReportByTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDefaultSavedReportByTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDefaultSavedReportByTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDefaultSavedReportByTypeGUIDUnsupportedVersionFaultFault")]
        SavedReport GetDefaultSavedReportByTypeGUID(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetDefaultSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetDefaultSavedReportByTypeGUIDResponse")]
        System.Threading.Tasks.Task<SavedReport> GetDefaultSavedReportByTypeGUIDAsync(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUID", ReplyAction = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDUnsupportedVersionFaultFault")]
        SavedReport GetDefaultTemplateByDerivedTypeGUID(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetDefaultTemplateByDerivedTypeGUID", ReplyAction = "urn:Server1/GetDefaultTemplateByDerivedTypeGUIDResponse")]
        System.Threading.Tasks.Task<SavedReport> GetDefaultTemplateByDerivedTypeGUIDAsync(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetLastSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetLastSavedReportByTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLastSavedReportByTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLastSavedReportByTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLastSavedReportByTypeGUIDUnsupportedVersionFaultFault")]
        SavedReport GetLastSavedReportByTypeGUID(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetLastSavedReportByTypeGUID", ReplyAction = "urn:Server1/GetLastSavedReportByTypeGUIDResponse")]
        System.Threading.Tasks.Task<SavedReport> GetLastSavedReportByTypeGUIDAsync(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByType", ReplyAction = "urn:Server1/GetSavedReportsByTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportsByTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportsByTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportsByTypeUnsupportedVersionFaultFault")]
        SavedReportRaw[] GetSavedReportsByType(int reportderivedtype_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByType", ReplyAction = "urn:Server1/GetSavedReportsByTypeResponse")]
        System.Threading.Tasks.Task<SavedReportRaw[]> GetSavedReportsByTypeAsync(int reportderivedtype_id);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByTypeGUID", ReplyAction = "urn:Server1/GetSavedReportsByTypeGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSavedReportsByTypeGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSavedReportsByTypeGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSavedReportsByTypeGUIDUnsupportedVersionFaultFault")]
        SavedReportRaw[] GetSavedReportsByTypeGUID(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/GetSavedReportsByTypeGUID", ReplyAction = "urn:Server1/GetSavedReportsByTypeGUIDResponse")]
        System.Threading.Tasks.Task<SavedReportRaw[]> GetSavedReportsByTypeGUIDAsync(System.Guid reportderivedtype_guid);

        [OperationContract(Action = "urn:Server1/SaveReport", ReplyAction = "urn:Server1/SaveReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveReportUnsupportedVersionFaultFault")]
        System.Collections.Generic.KeyValuePair<int, EDBResult> SaveReport(SavedReport newReport, bool overwrite);

        [OperationContract(Action = "urn:Server1/SaveReport", ReplyAction = "urn:Server1/SaveReportResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<int, EDBResult>> SaveReportAsync(SavedReport newReport, bool overwrite);

        [OperationContract(Action = "urn:Server1/RenameSavedReport", ReplyAction = "urn:Server1/RenameSavedReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RenameSavedReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RenameSavedReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RenameSavedReportUnsupportedVersionFaultFault")]
        EDBResult RenameSavedReport(int savedReportId, string newReportName, string newDescription);

        [OperationContract(Action = "urn:Server1/RenameSavedReport", ReplyAction = "urn:Server1/RenameSavedReportResponse")]
        System.Threading.Tasks.Task<EDBResult> RenameSavedReportAsync(int savedReportId, string newReportName, string newDescription);

        [OperationContract(Action = "urn:Server1/SetGlobalReportAsDefault", ReplyAction = "urn:Server1/SetGlobalReportAsDefaultResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetGlobalReportAsDefaultUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetGlobalReportAsDefaultSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetGlobalReportAsDefaultUnsupportedVersionFaultFault")]
        void SetGlobalReportAsDefault(int savedReportId);

        [OperationContract(Action = "urn:Server1/SetGlobalReportAsDefault", ReplyAction = "urn:Server1/SetGlobalReportAsDefaultResponse")]
        System.Threading.Tasks.Task SetGlobalReportAsDefaultAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/SetPrivateReportAsDefault", ReplyAction = "urn:Server1/SetPrivateReportAsDefaultResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetPrivateReportAsDefaultUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetPrivateReportAsDefaultSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetPrivateReportAsDefaultUnsupportedVersionFaultFault")]
        void SetPrivateReportAsDefault(int savedReportId);

        [OperationContract(Action = "urn:Server1/SetPrivateReportAsDefault", ReplyAction = "urn:Server1/SetPrivateReportAsDefaultResponse")]
        System.Threading.Tasks.Task SetPrivateReportAsDefaultAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/GetPruningSettings", ReplyAction = "urn:Server1/GetPruningSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetPruningSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetPruningSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetPruningSettingsUnsupportedVersionFaultFault")]
        PruneSettings GetPruningSettings();

        [OperationContract(Action = "urn:Server1/GetPruningSettings", ReplyAction = "urn:Server1/GetPruningSettingsResponse")]
        System.Threading.Tasks.Task<PruneSettings> GetPruningSettingsAsync();

        [OperationContract(Action = "urn:Server1/GetAdminCustomSqlSettings", ReplyAction = "urn:Server1/GetAdminCustomSqlSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAdminCustomSqlSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAdminCustomSqlSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAdminCustomSqlSettingsUnsupportedVersionFaultFault")]
        AdminCustomSqlSettings GetAdminCustomSqlSettings();

        [OperationContract(Action = "urn:Server1/GetAdminCustomSqlSettings", ReplyAction = "urn:Server1/GetAdminCustomSqlSettingsResponse")]
        System.Threading.Tasks.Task<AdminCustomSqlSettings> GetAdminCustomSqlSettingsAsync();

        [OperationContract(Action = "urn:Server1/GetDataCollectorZParams", ReplyAction = "urn:Server1/GetDataCollectorZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDataCollectorZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDataCollectorZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDataCollectorZParamsUnsupportedVersionFaultFault")]
        DataCollectorSettings[] GetDataCollectorZParams();

        [OperationContract(Action = "urn:Server1/GetDataCollectorZParams", ReplyAction = "urn:Server1/GetDataCollectorZParamsResponse")]
        System.Threading.Tasks.Task<DataCollectorSettings[]> GetDataCollectorZParamsAsync();

        [OperationContract(Action = "urn:Server1/GetSlaZParams", ReplyAction = "urn:Server1/GetSlaZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSlaZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSlaZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSlaZParamsUnsupportedVersionFaultFault")]
        SlaSettings GetSlaZParams();

        [OperationContract(Action = "urn:Server1/GetSlaZParams", ReplyAction = "urn:Server1/GetSlaZParamsResponse")]
        System.Threading.Tasks.Task<SlaSettings> GetSlaZParamsAsync();

        [OperationContract(Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutUnsupportedVersionFaultFault")]
        int GetDataCollectorUpdateMinutesBeforeTimeout();

        [OperationContract(Action = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/GetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        System.Threading.Tasks.Task<int> GetDataCollectorUpdateMinutesBeforeTimeoutAsync();

        [OperationContract(Action = "urn:Server1/GetDataCollectorMaxChunkSize", ReplyAction = "urn:Server1/GetDataCollectorMaxChunkSizeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDataCollectorMaxChunkSizeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDataCollectorMaxChunkSizeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDataCollectorMaxChunkSizeUnsupportedVersionFaultFault")]
        int GetDataCollectorMaxChunkSize();

        [OperationContract(Action = "urn:Server1/GetDataCollectorMaxChunkSize", ReplyAction = "urn:Server1/GetDataCollectorMaxChunkSizeResponse")]
        System.Threading.Tasks.Task<int> GetDataCollectorMaxChunkSizeAsync();

        [OperationContract(Action = "urn:Server1/GetAppServerLogPath", ReplyAction = "urn:Server1/GetAppServerLogPathResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAppServerLogPathUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAppServerLogPathSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAppServerLogPathUnsupportedVersionFaultFault")]
        string GetAppServerLogPath();

        [OperationContract(Action = "urn:Server1/GetAppServerLogPath", ReplyAction = "urn:Server1/GetAppServerLogPathResponse")]
        System.Threading.Tasks.Task<string> GetAppServerLogPathAsync();

        [OperationContract(Action = "urn:Server1/GetAppServerLogLevel", ReplyAction = "urn:Server1/GetAppServerLogLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAppServerLogLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAppServerLogLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAppServerLogLevelUnsupportedVersionFaultFault")]
        string GetAppServerLogLevel();

        [OperationContract(Action = "urn:Server1/GetAppServerLogLevel", ReplyAction = "urn:Server1/GetAppServerLogLevelResponse")]
        System.Threading.Tasks.Task<string> GetAppServerLogLevelAsync();

        [OperationContract(Action = "urn:Server1/SetDataCollectorZParams", ReplyAction = "urn:Server1/SetDataCollectorZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDataCollectorZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDataCollectorZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDataCollectorZParamsUnsupportedVersionFaultFault")]
        void SetDataCollectorZParams(DataCollectorSettings[] settings);

        [OperationContract(Action = "urn:Server1/SetDataCollectorZParams", ReplyAction = "urn:Server1/SetDataCollectorZParamsResponse")]
        System.Threading.Tasks.Task SetDataCollectorZParamsAsync(DataCollectorSettings[] settings);

        [OperationContract(Action = "urn:Server1/SetSlaZParams", ReplyAction = "urn:Server1/SetSlaZParamsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetSlaZParamsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetSlaZParamsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetSlaZParamsUnsupportedVersionFaultFault")]
        void SetSlaZParams(SlaSettings settings);

        [OperationContract(Action = "urn:Server1/SetSlaZParams", ReplyAction = "urn:Server1/SetSlaZParamsResponse")]
        System.Threading.Tasks.Task SetSlaZParamsAsync(SlaSettings settings);

        [OperationContract(Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutUnsupportedVersionFaultFault")]
        void SetDataCollectorUpdateMinutesBeforeTimeout(int updateMinutesBeforeTimeout);

        [OperationContract(Action = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeout", ReplyAction = "urn:Server1/SetDataCollectorUpdateMinutesBeforeTimeoutResponse")]
        System.Threading.Tasks.Task SetDataCollectorUpdateMinutesBeforeTimeoutAsync(int updateMinutesBeforeTimeout);

        [OperationContract(Action = "urn:Server1/SetDataCollectorMaxChunkSizeHours", ReplyAction = "urn:Server1/SetDataCollectorMaxChunkSizeHoursResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDataCollectorMaxChunkSizeHoursUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDataCollectorMaxChunkSizeHoursSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDataCollectorMaxChunkSizeHoursUnsupportedVersionFaultFault")]
        void SetDataCollectorMaxChunkSizeHours(int maxChunkValueInt);

        [OperationContract(Action = "urn:Server1/SetDataCollectorMaxChunkSizeHours", ReplyAction = "urn:Server1/SetDataCollectorMaxChunkSizeHoursResponse")]
        System.Threading.Tasks.Task SetDataCollectorMaxChunkSizeHoursAsync(int maxChunkValueInt);

        [OperationContract(Action = "urn:Server1/SetAppServerLogPath", ReplyAction = "urn:Server1/SetAppServerLogPathResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetAppServerLogPathUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetAppServerLogPathSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetAppServerLogPathUnsupportedVersionFaultFault")]
        string SetAppServerLogPath(string newLogPath);

        [OperationContract(Action = "urn:Server1/SetAppServerLogPath", ReplyAction = "urn:Server1/SetAppServerLogPathResponse")]
        System.Threading.Tasks.Task<string> SetAppServerLogPathAsync(string newLogPath);

        [OperationContract(Action = "urn:Server1/SetAppServerLogLevel", ReplyAction = "urn:Server1/SetAppServerLogLevelResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetAppServerLogLevelUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetAppServerLogLevelSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetAppServerLogLevelUnsupportedVersionFaultFault")]
        string SetAppServerLogLevel(string newLogLevel);

        [OperationContract(Action = "urn:Server1/SetAppServerLogLevel", ReplyAction = "urn:Server1/SetAppServerLogLevelResponse")]
        System.Threading.Tasks.Task<string> SetAppServerLogLevelAsync(string newLogLevel);

        [OperationContract(Action = "urn:Server1/SetPruningSettings", ReplyAction = "urn:Server1/SetPruningSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetPruningSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetPruningSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetPruningSettingsUnsupportedVersionFaultFault")]
        void SetPruningSettings(PruneSettings rps);

        [OperationContract(Action = "urn:Server1/SetPruningSettings", ReplyAction = "urn:Server1/SetPruningSettingsResponse")]
        System.Threading.Tasks.Task SetPruningSettingsAsync(PruneSettings rps);

        [OperationContract(Action = "urn:Server1/AddSavedReportCacheEntry", ReplyAction = "urn:Server1/AddSavedReportCacheEntryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSavedReportCacheEntryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSavedReportCacheEntrySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSavedReportCacheEntryUnsupportedVersionFaultFault")]
        void AddSavedReportCacheEntry(int savedreport_id, string cacheFileName);

        [OperationContract(Action = "urn:Server1/AddSavedReportCacheEntry", ReplyAction = "urn:Server1/AddSavedReportCacheEntryResponse")]
        System.Threading.Tasks.Task AddSavedReportCacheEntryAsync(int savedreport_id, string cacheFileName);

        [OperationContract(Action = "urn:Server1/GetSharedReports", ReplyAction = "urn:Server1/GetSharedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetSharedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetSharedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetSharedReportsUnsupportedVersionFaultFault")]
        SharedReportRaw[] GetSharedReports();

        [OperationContract(Action = "urn:Server1/GetSharedReports", ReplyAction = "urn:Server1/GetSharedReportsResponse")]
        System.Threading.Tasks.Task<SharedReportRaw[]> GetSharedReportsAsync();

        [OperationContract(Action = "urn:Server1/MailDashboard", ReplyAction = "urn:Server1/MailDashboardResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailDashboardUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailDashboardSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailDashboardUnsupportedVersionFaultFault")]
        System.Guid MailDashboard(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboard", ReplyAction = "urn:Server1/MailDashboardResponse")]
        System.Threading.Tasks.Task<System.Guid> MailDashboardAsync(string viewName, string messageBody, string fileTypes, bool includeReportURL, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboardInfo", ReplyAction = "urn:Server1/MailDashboardInfoResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailDashboardInfoUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailDashboardInfoSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailDashboardInfoUnsupportedVersionFaultFault")]
        System.Guid MailDashboardInfo(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboardInfo", ReplyAction = "urn:Server1/MailDashboardInfoResponse")]
        System.Threading.Tasks.Task<System.Guid> MailDashboardInfoAsync(DashboardInfo dashboardInfo, string fileTypes, bool includeReportURL, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboardInfoDetailed", ReplyAction = "urn:Server1/MailDashboardInfoDetailedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailDashboardInfoDetailedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailDashboardInfoDetailedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailDashboardInfoDetailedUnsupportedVersionFaultFault")]
        System.Guid MailDashboardInfoDetailed(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailDashboardInfoDetailed", ReplyAction = "urn:Server1/MailDashboardInfoDetailedResponse")]
        System.Threading.Tasks.Task<System.Guid> MailDashboardInfoDetailedAsync(DashboardInfo dashboardInfo, string subject, string messageBody, string fileTypes, bool includeReportURL, string[] addresses);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingSchedule", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardEmailingScheduleUnsupportedVersionFaultFault")]
        DashboardEmailingSchedule GetDashboardEmailingSchedule(string viewName);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingSchedule", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleResponse")]
        System.Threading.Tasks.Task<DashboardEmailingSchedule> GetDashboardEmailingScheduleAsync(string viewName);

        [OperationContract(Action = "urn:Server1/SetDashboardEmailingSchedule", ReplyAction = "urn:Server1/SetDashboardEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDashboardEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDashboardEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDashboardEmailingScheduleUnsupportedVersionFaultFault")]
        void SetDashboardEmailingSchedule(DashboardEmailingSchedule dashboardEmailingSchedule);

        [OperationContract(Action = "urn:Server1/SetDashboardEmailingSchedule", ReplyAction = "urn:Server1/SetDashboardEmailingScheduleResponse")]
        System.Threading.Tasks.Task SetDashboardEmailingScheduleAsync(DashboardEmailingSchedule dashboardEmailingSchedule);

        [OperationContract(Action = "urn:Server1/MailReport", ReplyAction = "urn:Server1/MailReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailReportUnsupportedVersionFaultFault")]
        void MailReport(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailReport", ReplyAction = "urn:Server1/MailReportResponse")]
        System.Threading.Tasks.Task MailReportAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string fileTypes, bool includeCriteria, bool includeReportDescription, string savedReportDescription, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailTestEmailMessage", ReplyAction = "urn:Server1/MailTestEmailMessageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailTestEmailMessageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailTestEmailMessageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailTestEmailMessageUnsupportedVersionFaultFault")]
        void MailTestEmailMessage(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret);

        [OperationContract(Action = "urn:Server1/MailTestEmailMessage", ReplyAction = "urn:Server1/MailTestEmailMessageResponse")]
        System.Threading.Tasks.Task MailTestEmailMessageAsync(string mailServerName, string subject, string port, string accountName, string password, string messageBody, string fromEmail, string fromName, bool requireSSL, bool startTLS, bool sendAnon, string toAddress, int authType, string tenantId, string clientId, string clientSecret);

        [OperationContract(Action = "urn:Server1/MailReportDetailed", ReplyAction = "urn:Server1/MailReportDetailedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailReportDetailedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailReportDetailedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailReportDetailedUnsupportedVersionFaultFault")]
        System.Guid MailReportDetailed(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailReportDetailed", ReplyAction = "urn:Server1/MailReportDetailedResponse")]
        System.Threading.Tasks.Task<System.Guid> MailReportDetailedAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailReportDetailedWithDetails", ReplyAction = "urn:Server1/MailReportDetailedWithDetailsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailReportDetailedWithDetailsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailReportDetailedWithDetailsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailReportDetailedWithDetailsUnsupportedVersionFaultFault")]
        System.Guid MailReportDetailedWithDetails(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, System.Guid reportDetailGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailReportDetailedWithDetails", ReplyAction = "urn:Server1/MailReportDetailedWithDetailsResponse")]
        System.Threading.Tasks.Task<System.Guid> MailReportDetailedWithDetailsAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria, string reportName, System.Guid reportDetailGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteriaDetail, string subject, string messageBody, string fileTypes, bool includeCriteria, bool includeReportDescription, string reportDescription, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailSavedReport", ReplyAction = "urn:Server1/MailSavedReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailSavedReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailSavedReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailSavedReportUnsupportedVersionFaultFault")]
        System.Guid MailSavedReport(int savedReportId, string mailedReportName, string fileTypes, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailSavedReport", ReplyAction = "urn:Server1/MailSavedReportResponse")]
        System.Threading.Tasks.Task<System.Guid> MailSavedReportAsync(int savedReportId, string mailedReportName, string fileTypes, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailSavedReportWithSubject", ReplyAction = "urn:Server1/MailSavedReportWithSubjectResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailSavedReportWithSubjectUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailSavedReportWithSubjectSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailSavedReportWithSubjectUnsupportedVersionFaultFault")]
        System.Guid MailSavedReportWithSubject(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailSavedReportWithSubject", ReplyAction = "urn:Server1/MailSavedReportWithSubjectResponse")]
        System.Threading.Tasks.Task<System.Guid> MailSavedReportWithSubjectAsync(int savedReportId, string mailedReportName, string subject, string messageBody, string fileTypes, bool includeReportURL, AppServer.DataContracts.EZipEmailFileLimits zipFilesWhenSizeOver, string[] addresses);

        [OperationContract(Action = "urn:Server1/MailScheduledObject", ReplyAction = "urn:Server1/MailScheduledObjectResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/MailScheduledObjectUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/MailScheduledObjectSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/MailScheduledObjectUnsupportedVersionFaultFault")]
        string MailScheduledObject(int commandObjectId, int requestId);

        [OperationContract(Action = "urn:Server1/MailScheduledObject", ReplyAction = "urn:Server1/MailScheduledObjectResponse")]
        System.Threading.Tasks.Task<string> MailScheduledObjectAsync(int commandObjectId, int requestId);

        [OperationContract(Action = "urn:Server1/EncryptPassword", ReplyAction = "urn:Server1/EncryptPasswordResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EncryptPasswordUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EncryptPasswordSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EncryptPasswordUnsupportedVersionFaultFault")]
        string EncryptPassword(string password);

        [OperationContract(Action = "urn:Server1/EncryptPassword", ReplyAction = "urn:Server1/EncryptPasswordResponse")]
        System.Threading.Tasks.Task<string> EncryptPasswordAsync(string password);

        [OperationContract(Action = "urn:Server1/SetEmailingSchedule", ReplyAction = "urn:Server1/SetEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetEmailingScheduleUnsupportedVersionFaultFault")]
        EDBResult SetEmailingSchedule(EmailingSchedule emailingSchedule);

        [OperationContract(Action = "urn:Server1/SetEmailingSchedule", ReplyAction = "urn:Server1/SetEmailingScheduleResponse")]
        System.Threading.Tasks.Task<EDBResult> SetEmailingScheduleAsync(EmailingSchedule emailingSchedule);

        [OperationContract(Action = "urn:Server1/GetEmailingSchedule", ReplyAction = "urn:Server1/GetEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailingScheduleUnsupportedVersionFaultFault")]
        EmailingSchedule GetEmailingSchedule(int emailedObjectCommandObjectId);

        [OperationContract(Action = "urn:Server1/GetEmailingSchedule", ReplyAction = "urn:Server1/GetEmailingScheduleResponse")]
        System.Threading.Tasks.Task<EmailingSchedule> GetEmailingScheduleAsync(int emailedObjectCommandObjectId);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingScheduleList", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardEmailingScheduleListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardEmailingScheduleListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardEmailingScheduleListUnsupportedVersionFaultFault")]
        EmailingSchedule[] GetDashboardEmailingScheduleList(int commandObjectId);

        [OperationContract(Action = "urn:Server1/GetDashboardEmailingScheduleList", ReplyAction = "urn:Server1/GetDashboardEmailingScheduleListResponse")]
        System.Threading.Tasks.Task<EmailingSchedule[]> GetDashboardEmailingScheduleListAsync(int commandObjectId);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleDetails", ReplyAction = "urn:Server1/GetEmailingScheduleDetailsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailingScheduleDetailsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailingScheduleDetailsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailingScheduleDetailsUnsupportedVersionFaultFault")]
        EmailingSchedule[] GetEmailingScheduleDetails(int commandObjectId);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleDetails", ReplyAction = "urn:Server1/GetEmailingScheduleDetailsResponse")]
        System.Threading.Tasks.Task<EmailingSchedule[]> GetEmailingScheduleDetailsAsync(int commandObjectId);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleList", ReplyAction = "urn:Server1/GetEmailingScheduleListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetEmailingScheduleListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetEmailingScheduleListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetEmailingScheduleListUnsupportedVersionFaultFault")]
        EmailingSchedule[] GetEmailingScheduleList(int reportDerivedTypeId);

        [OperationContract(Action = "urn:Server1/GetEmailingScheduleList", ReplyAction = "urn:Server1/GetEmailingScheduleListResponse")]
        System.Threading.Tasks.Task<EmailingSchedule[]> GetEmailingScheduleListAsync(int reportDerivedTypeId);

        [OperationContract(Action = "urn:Server1/DeleteEmailingSchedule", ReplyAction = "urn:Server1/DeleteEmailingScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteEmailingScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteEmailingScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteEmailingScheduleUnsupportedVersionFaultFault")]
        void DeleteEmailingSchedule(int commandObjectId);

        [OperationContract(Action = "urn:Server1/DeleteEmailingSchedule", ReplyAction = "urn:Server1/DeleteEmailingScheduleResponse")]
        System.Threading.Tasks.Task DeleteEmailingScheduleAsync(int commandObjectId);

        [OperationContract(Action = "urn:Server1/RunScheduledReport", ReplyAction = "urn:Server1/RunScheduledReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunScheduledReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunScheduledReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunScheduledReportUnsupportedVersionFaultFault")]
        void RunScheduledReport(int commandObjectId);

        [OperationContract(Action = "urn:Server1/RunScheduledReport", ReplyAction = "urn:Server1/RunScheduledReportResponse")]
        System.Threading.Tasks.Task RunScheduledReportAsync(int commandObjectId);

        [OperationContract(Action = "urn:Server1/UpdateDefaultUNCPathForSchedule", ReplyAction = "urn:Server1/UpdateDefaultUNCPathForScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateDefaultUNCPathForScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateDefaultUNCPathForScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateDefaultUNCPathForScheduleUnsupportedVersionFaultFault")]
        void UpdateDefaultUNCPathForSchedule(string uncPath);

        [OperationContract(Action = "urn:Server1/UpdateDefaultUNCPathForSchedule", ReplyAction = "urn:Server1/UpdateDefaultUNCPathForScheduleResponse")]
        System.Threading.Tasks.Task UpdateDefaultUNCPathForScheduleAsync(string uncPath);

        [OperationContract(Action = "urn:Server1/ExportScheduleObject", ReplyAction = "urn:Server1/ExportScheduleObjectResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportScheduleObjectUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportScheduleObjectSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportScheduleObjectUnsupportedVersionFaultFault")]
        string ExportScheduleObject(int scheduleCommandObjectId, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/ExportScheduleObject", ReplyAction = "urn:Server1/ExportScheduleObjectResponse")]
        System.Threading.Tasks.Task<string> ExportScheduleObjectAsync(int scheduleCommandObjectId, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/ExportScheduleObjectAltaVex", ReplyAction = "urn:Server1/ExportScheduleObjectAltaVexResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportScheduleObjectAltaVexUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportScheduleObjectAltaVexSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportScheduleObjectAltaVexUnsupportedVersionFaultFault")]
        string ExportScheduleObjectAltaVex(int scheduleCommandObjectId, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/ExportScheduleObjectAltaVex", ReplyAction = "urn:Server1/ExportScheduleObjectAltaVexResponse")]
        System.Threading.Tasks.Task<string> ExportScheduleObjectAltaVexAsync(int scheduleCommandObjectId, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/GetConfigurationProvider", ReplyAction = "urn:Server1/GetConfigurationProviderResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetConfigurationProviderUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetConfigurationProviderSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetConfigurationProviderUnsupportedVersionFaultFault")]
        EnumExportProviderConfiguration GetConfigurationProvider(bool exportEnabled, bool exportProviderEnabled);

        [OperationContract(Action = "urn:Server1/GetConfigurationProvider", ReplyAction = "urn:Server1/GetConfigurationProviderResponse")]
        System.Threading.Tasks.Task<EnumExportProviderConfiguration> GetConfigurationProviderAsync(bool exportEnabled, bool exportProviderEnabled);

        [OperationContract(Action = "urn:Server1/ExportSavedReportAltaVex", ReplyAction = "urn:Server1/ExportSavedReportAltaVexResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportSavedReportAltaVexUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportSavedReportAltaVexSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportSavedReportAltaVexUnsupportedVersionFaultFault")]
        string ExportSavedReportAltaVex(int savedReportId, int sharedReportId, EAltaVexExportType exportType, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/ExportSavedReportAltaVex", ReplyAction = "urn:Server1/ExportSavedReportAltaVexResponse")]
        System.Threading.Tasks.Task<string> ExportSavedReportAltaVexAsync(int savedReportId, int sharedReportId, EAltaVexExportType exportType, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/ExportSavedReportDetailsAltaVex", ReplyAction = "urn:Server1/ExportSavedReportDetailsAltaVexResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportSavedReportDetailsAltaVexUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportSavedReportDetailsAltaVexSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportSavedReportDetailsAltaVexUnsupportedVersionFaultFault")]
        string ExportSavedReportDetailsAltaVex(int savedReportId, int sharedReportId, int detailPage, string detailData, EAltaVexExportType exportType, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/ExportSavedReportDetailsAltaVex", ReplyAction = "urn:Server1/ExportSavedReportDetailsAltaVexResponse")]
        System.Threading.Tasks.Task<string> ExportSavedReportDetailsAltaVexAsync(int savedReportId, int sharedReportId, int detailPage, string detailData, EAltaVexExportType exportType, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/GetAdditionalInfoExportReport", ReplyAction = "urn:Server1/GetAdditionalInfoExportReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAdditionalInfoExportReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAdditionalInfoExportReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAdditionalInfoExportReportUnsupportedVersionFaultFault")]
        AdditionalInfoExportReport GetAdditionalInfoExportReport(SavedReport sr, bool loadReportData);

        [OperationContract(Action = "urn:Server1/GetAdditionalInfoExportReport", ReplyAction = "urn:Server1/GetAdditionalInfoExportReportResponse")]
        System.Threading.Tasks.Task<AdditionalInfoExportReport> GetAdditionalInfoExportReportAsync(SavedReport sr, bool loadReportData);

        [OperationContract(Action = "urn:Server1/UNCExportSingleReport", ReplyAction = "urn:Server1/UNCExportSingleReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UNCExportSingleReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UNCExportSingleReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UNCExportSingleReportUnsupportedVersionFaultFault")]
        string UNCExportSingleReport(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/UNCExportSingleReport", ReplyAction = "urn:Server1/UNCExportSingleReportResponse")]
        System.Threading.Tasks.Task<string> UNCExportSingleReportAsync(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/UNCExportDashboard", ReplyAction = "urn:Server1/UNCExportDashboardResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UNCExportDashboardUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UNCExportDashboardSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UNCExportDashboardUnsupportedVersionFaultFault")]
        string UNCExportDashboard(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/UNCExportDashboard", ReplyAction = "urn:Server1/UNCExportDashboardResponse")]
        System.Threading.Tasks.Task<string> UNCExportDashboardAsync(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId);

        [OperationContract(Action = "urn:Server1/TestExport", ReplyAction = "urn:Server1/TestExportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestExportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestExportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestExportUnsupportedVersionFaultFault")]
        string TestExport(string uncpath, string domain, string username, string password);

        [OperationContract(Action = "urn:Server1/TestExport", ReplyAction = "urn:Server1/TestExportResponse")]
        System.Threading.Tasks.Task<string> TestExportAsync(string uncpath, string domain, string username, string password);

        [OperationContract(Action = "urn:Server1/IsUncPathLoginConfigured", ReplyAction = "urn:Server1/IsUncPathLoginConfiguredResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsUncPathLoginConfiguredUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsUncPathLoginConfiguredSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsUncPathLoginConfiguredUnsupportedVersionFaultFault")]
        bool IsUncPathLoginConfigured();

        [OperationContract(Action = "urn:Server1/IsUncPathLoginConfigured", ReplyAction = "urn:Server1/IsUncPathLoginConfiguredResponse")]
        System.Threading.Tasks.Task<bool> IsUncPathLoginConfiguredAsync();

        [OperationContract(Action = "urn:Server1/GetDashboardByName", ReplyAction = "urn:Server1/GetDashboardByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardByNameUnsupportedVersionFaultFault")]
        Dashboard GetDashboardByName(string name);

        [OperationContract(Action = "urn:Server1/GetDashboardByName", ReplyAction = "urn:Server1/GetDashboardByNameResponse")]
        System.Threading.Tasks.Task<Dashboard> GetDashboardByNameAsync(string name);

        [OperationContract(Action = "urn:Server1/GetCustomReportTypesList", ReplyAction = "urn:Server1/GetCustomReportTypesListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCustomReportTypesListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCustomReportTypesListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCustomReportTypesListUnsupportedVersionFaultFault")]
        CustomReportTypeRaw[] GetCustomReportTypesList();

        [OperationContract(Action = "urn:Server1/GetCustomReportTypesList", ReplyAction = "urn:Server1/GetCustomReportTypesListResponse")]
        System.Threading.Tasks.Task<CustomReportTypeRaw[]> GetCustomReportTypesListAsync();

        [OperationContract(Action = "urn:Server1/GetCustomReportTypeById", ReplyAction = "urn:Server1/GetCustomReportTypeByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCustomReportTypeByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCustomReportTypeByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCustomReportTypeByIdUnsupportedVersionFaultFault")]
        CustomReportType GetCustomReportTypeById(int customreporttype_id);

        [OperationContract(Action = "urn:Server1/GetCustomReportTypeById", ReplyAction = "urn:Server1/GetCustomReportTypeByIdResponse")]
        System.Threading.Tasks.Task<CustomReportType> GetCustomReportTypeByIdAsync(int customreporttype_id);

        [OperationContract(Action = "urn:Server1/DeleteCustomReportTypes", ReplyAction = "urn:Server1/DeleteCustomReportTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteCustomReportTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteCustomReportTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteCustomReportTypesUnsupportedVersionFaultFault")]
        EDBResult DeleteCustomReportTypes(int[] customreporttype_ids);

        [OperationContract(Action = "urn:Server1/DeleteCustomReportTypes", ReplyAction = "urn:Server1/DeleteCustomReportTypesResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteCustomReportTypesAsync(int[] customreporttype_ids);

        [OperationContract(Action = "urn:Server1/SaveCustomReportType", ReplyAction = "urn:Server1/SaveCustomReportTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveCustomReportTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveCustomReportTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveCustomReportTypeUnsupportedVersionFaultFault")]
        System.Collections.Generic.KeyValuePair<int, EDBResult> SaveCustomReportType(CustomReportType newReport, bool overwrite);

        [OperationContract(Action = "urn:Server1/SaveCustomReportType", ReplyAction = "urn:Server1/SaveCustomReportTypeResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<int, EDBResult>> SaveCustomReportTypeAsync(CustomReportType newReport, bool overwrite);

        [OperationContract(Action = "urn:Server1/ReAssignSaveReportsOwner", ReplyAction = "urn:Server1/ReAssignSaveReportsOwnerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ReAssignSaveReportsOwnerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ReAssignSaveReportsOwnerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ReAssignSaveReportsOwnerUnsupportedVersionFaultFault")]
        int ReAssignSaveReportsOwner(int[] savedReportIds, int webUserId, System.Nullable<int> accessSettings);

        [OperationContract(Action = "urn:Server1/ReAssignSaveReportsOwner", ReplyAction = "urn:Server1/ReAssignSaveReportsOwnerResponse")]
        System.Threading.Tasks.Task<int> ReAssignSaveReportsOwnerAsync(int[] savedReportIds, int webUserId, System.Nullable<int> accessSettings);

        [OperationContract(Action = "urn:Server1/GetUserList", ReplyAction = "urn:Server1/GetUserListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserListUnsupportedVersionFaultFault")]
        UserEntity[] GetUserList();

        [OperationContract(Action = "urn:Server1/GetUserList", ReplyAction = "urn:Server1/GetUserListResponse")]
        System.Threading.Tasks.Task<UserEntity[]> GetUserListAsync();

        [OperationContract(Action = "urn:Server1/PopulateDynamicColumns", ReplyAction = "urn:Server1/PopulateDynamicColumnsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PopulateDynamicColumnsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PopulateDynamicColumnsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PopulateDynamicColumnsUnsupportedVersionFaultFault")]
        string PopulateDynamicColumns(string sharedMetadataXml, string viewState, string groupBy, ColumnInfo[] columnList, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria);

        [OperationContract(Action = "urn:Server1/PopulateDynamicColumns", ReplyAction = "urn:Server1/PopulateDynamicColumnsResponse")]
        System.Threading.Tasks.Task<string> PopulateDynamicColumnsAsync(string sharedMetadataXml, string viewState, string groupBy, ColumnInfo[] columnList, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> reportCriteria);

        [OperationContract(Action = "urn:Server1/GetCriteriaLookupItems", ReplyAction = "urn:Server1/GetCriteriaLookupItemsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCriteriaLookupItemsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCriteriaLookupItemsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCriteriaLookupItemsUnsupportedVersionFaultFault")]
        LookupItem[] GetCriteriaLookupItems(string criteriaName, string qualifier, string filter, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> scopingCriteria);

        [OperationContract(Action = "urn:Server1/GetCriteriaLookupItems", ReplyAction = "urn:Server1/GetCriteriaLookupItemsResponse")]
        System.Threading.Tasks.Task<LookupItem[]> GetCriteriaLookupItemsAsync(string criteriaName, string qualifier, string filter, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> scopingCriteria);

        [OperationContract(Action = "urn:Server1/GetCriteriaQualifiers", ReplyAction = "urn:Server1/GetCriteriaQualifiersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCriteriaQualifiersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCriteriaQualifiersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCriteriaQualifiersUnsupportedVersionFaultFault")]
        string[] GetCriteriaQualifiers(string criteriaName);

        [OperationContract(Action = "urn:Server1/GetCriteriaQualifiers", ReplyAction = "urn:Server1/GetCriteriaQualifiersResponse")]
        System.Threading.Tasks.Task<string[]> GetCriteriaQualifiersAsync(string criteriaName);

        [OperationContract(Action = "urn:Server1/GetZoneTypes", ReplyAction = "urn:Server1/GetZoneTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneTypesUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ZoneType[] GetZoneTypes();

        [OperationContract(Action = "urn:Server1/GetZoneTypes", ReplyAction = "urn:Server1/GetZoneTypesResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ZoneType[]> GetZoneTypesAsync();

        [OperationContract(Action = "urn:Server1/GetZoneTypeById", ReplyAction = "urn:Server1/GetZoneTypeByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneTypeByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneTypeByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneTypeByIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ZoneType GetZoneTypeById(int id);

        [OperationContract(Action = "urn:Server1/GetZoneTypeById", ReplyAction = "urn:Server1/GetZoneTypeByIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ZoneType> GetZoneTypeByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetZoneTypeByName", ReplyAction = "urn:Server1/GetZoneTypeByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneTypeByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneTypeByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneTypeByNameUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ZoneType GetZoneTypeByName(string name);

        [OperationContract(Action = "urn:Server1/GetZoneTypeByName", ReplyAction = "urn:Server1/GetZoneTypeByNameResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ZoneType> GetZoneTypeByNameAsync(string name);

        [OperationContract(Action = "urn:Server1/GetZoneById", ReplyAction = "urn:Server1/GetZoneByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneByIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Zone GetZoneById(int id);

        [OperationContract(Action = "urn:Server1/GetZoneById", ReplyAction = "urn:Server1/GetZoneByIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Zone> GetZoneByIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetZoneByName", ReplyAction = "urn:Server1/GetZoneByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZoneByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZoneByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZoneByNameUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Zone GetZoneByName(string fqName);

        [OperationContract(Action = "urn:Server1/GetZoneByName", ReplyAction = "urn:Server1/GetZoneByNameResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Zone> GetZoneByNameAsync(string fqName);

        [OperationContract(Action = "urn:Server1/GetZonesByRuleId", ReplyAction = "urn:Server1/GetZonesByRuleIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesByRuleIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesByRuleIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesByRuleIdUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Zone[] GetZonesByRuleId(int id);

        [OperationContract(Action = "urn:Server1/GetZonesByRuleId", ReplyAction = "urn:Server1/GetZonesByRuleIdResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Zone[]> GetZonesByRuleIdAsync(int id);

        [OperationContract(Action = "urn:Server1/GetZonesByZoneType", ReplyAction = "urn:Server1/GetZonesByZoneTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetZonesByZoneTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetZonesByZoneTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetZonesByZoneTypeUnsupportedVersionFaultFault")]
        AppServer.DataContracts.Zone[] GetZonesByZoneType(int typeId, bool immediateChildrenOnly);

        [OperationContract(Action = "urn:Server1/GetZonesByZoneType", ReplyAction = "urn:Server1/GetZonesByZoneTypeResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.Zone[]> GetZonesByZoneTypeAsync(int typeId, bool immediateChildrenOnly);

        [OperationContract(Action = "urn:Server1/CopyZonesBetweenUsers", ReplyAction = "urn:Server1/CopyZonesBetweenUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CopyZonesBetweenUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CopyZonesBetweenUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CopyZonesBetweenUsersUnsupportedVersionFaultFault")]
        void CopyZonesBetweenUsers(string UserSidFrom, string UserSidTo);

        [OperationContract(Action = "urn:Server1/CopyZonesBetweenUsers", ReplyAction = "urn:Server1/CopyZonesBetweenUsersResponse")]
        System.Threading.Tasks.Task CopyZonesBetweenUsersAsync(string UserSidFrom, string UserSidTo);

        [OperationContract(Action = "urn:Server1/RemoveUsers", ReplyAction = "urn:Server1/RemoveUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveUsersUnsupportedVersionFaultFault")]
        void RemoveUsers(string currentUserSid, string action, string groupName, string[] sids);

        [OperationContract(Action = "urn:Server1/RemoveUsers", ReplyAction = "urn:Server1/RemoveUsersResponse")]
        System.Threading.Tasks.Task RemoveUsersAsync(string currentUserSid, string action, string groupName, string[] sids);

        [OperationContract(Action = "urn:Server1/FindUsers", ReplyAction = "urn:Server1/FindUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/FindUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/FindUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/FindUsersUnsupportedVersionFaultFault")]
        AppServer.DataContracts.UserInfo[] FindUsers(string filter, string userName, string password);

        [OperationContract(Action = "urn:Server1/FindUsers", ReplyAction = "urn:Server1/FindUsersResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.UserInfo[]> FindUsersAsync(string filter, string userName, string password);

        [OperationContract(Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUser", ReplyAction = "urn:Server1/GetMostPrivilegedRoleForCurrentUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUserUnsupportedVersionFaultFault")]
        ERole GetMostPrivilegedRoleForCurrentUser();

        [OperationContract(Action = "urn:Server1/GetMostPrivilegedRoleForCurrentUser", ReplyAction = "urn:Server1/GetMostPrivilegedRoleForCurrentUserResponse")]
        System.Threading.Tasks.Task<ERole> GetMostPrivilegedRoleForCurrentUserAsync();

        [OperationContract(Action = "urn:Server1/GetDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/GetDarkModeFlagForCurrentUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDarkModeFlagForCurrentUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDarkModeFlagForCurrentUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDarkModeFlagForCurrentUserUnsupportedVersionFaultFault")]
        bool GetDarkModeFlagForCurrentUser();

        [OperationContract(Action = "urn:Server1/GetDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/GetDarkModeFlagForCurrentUserResponse")]
        System.Threading.Tasks.Task<bool> GetDarkModeFlagForCurrentUserAsync();

        [OperationContract(Action = "urn:Server1/UpdateDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/UpdateDarkModeFlagForCurrentUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateDarkModeFlagForCurrentUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateDarkModeFlagForCurrentUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateDarkModeFlagForCurrentUserUnsupportedVersionFaultFault")]
        void UpdateDarkModeFlagForCurrentUser(bool darkMode);

        [OperationContract(Action = "urn:Server1/UpdateDarkModeFlagForCurrentUser", ReplyAction = "urn:Server1/UpdateDarkModeFlagForCurrentUserResponse")]
        System.Threading.Tasks.Task UpdateDarkModeFlagForCurrentUserAsync(bool darkMode);

        [OperationContract(Action = "urn:Server1/GetUsersBySIDS", ReplyAction = "urn:Server1/GetUsersBySIDSResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUsersBySIDSUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUsersBySIDSSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUsersBySIDSUnsupportedVersionFaultFault")]
        AppServer.DataContracts.UserInfo[] GetUsersBySIDS(string[] sids);

        [OperationContract(Action = "urn:Server1/GetUsersBySIDS", ReplyAction = "urn:Server1/GetUsersBySIDSResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.UserInfo[]> GetUsersBySIDSAsync(string[] sids);

        [OperationContract(Action = "urn:Server1/GetUserBySidNoCache", ReplyAction = "urn:Server1/GetUserBySidNoCacheResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserBySidNoCacheUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserBySidNoCacheSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserBySidNoCacheUnsupportedVersionFaultFault")]
        AppServer.DataContracts.UserInfo GetUserBySidNoCache(string sid);

        [OperationContract(Action = "urn:Server1/GetUserBySidNoCache", ReplyAction = "urn:Server1/GetUserBySidNoCacheResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.UserInfo> GetUserBySidNoCacheAsync(string sid);

        [OperationContract(Action = "urn:Server1/UserExistsInSelrifen", ReplyAction = "urn:Server1/UserExistsInSelrifenResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UserExistsInSelrifenUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UserExistsInSelrifenSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UserExistsInSelrifenUnsupportedVersionFaultFault")]
        bool UserExistsInSelrifen(string sid);

        [OperationContract(Action = "urn:Server1/UserExistsInSelrifen", ReplyAction = "urn:Server1/UserExistsInSelrifenResponse")]
        System.Threading.Tasks.Task<bool> UserExistsInSelrifenAsync(string sid);

        [OperationContract(Action = "urn:Server1/PrincipalRecognizedInSelrifen", ReplyAction = "urn:Server1/PrincipalRecognizedInSelrifenResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PrincipalRecognizedInSelrifenUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PrincipalRecognizedInSelrifenSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PrincipalRecognizedInSelrifenUnsupportedVersionFaultFault")]
        bool PrincipalRecognizedInSelrifen(string sid, string logonName);

        [OperationContract(Action = "urn:Server1/PrincipalRecognizedInSelrifen", ReplyAction = "urn:Server1/PrincipalRecognizedInSelrifenResponse")]
        System.Threading.Tasks.Task<bool> PrincipalRecognizedInSelrifenAsync(string sid, string logonName);

        [OperationContract(Action = "urn:Server1/UpdateUserZoneAssignment", ReplyAction = "urn:Server1/UpdateUserZoneAssignmentResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateUserZoneAssignmentUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateUserZoneAssignmentSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateUserZoneAssignmentUnsupportedVersionFaultFault")]
        void UpdateUserZoneAssignment(string sid, int[] zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments);

        [OperationContract(Action = "urn:Server1/UpdateUserZoneAssignment", ReplyAction = "urn:Server1/UpdateUserZoneAssignmentResponse")]
        System.Threading.Tasks.Task UpdateUserZoneAssignmentAsync(string sid, int[] zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments);

        [OperationContract(Action = "urn:Server1/GetUserEmailFromActiveDirectory", ReplyAction = "urn:Server1/GetUserEmailFromActiveDirectoryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserEmailFromActiveDirectoryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserEmailFromActiveDirectorySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserEmailFromActiveDirectoryUnsupportedVersionFaultFault")]
        string GetUserEmailFromActiveDirectory(string username, string sid);

        [OperationContract(Action = "urn:Server1/GetUserEmailFromActiveDirectory", ReplyAction = "urn:Server1/GetUserEmailFromActiveDirectoryResponse")]
        System.Threading.Tasks.Task<string> GetUserEmailFromActiveDirectoryAsync(string username, string sid);

        [OperationContract(Action = "urn:Server1/GetCommandTypeByName", ReplyAction = "urn:Server1/GetCommandTypeByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetCommandTypeByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetCommandTypeByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetCommandTypeByNameUnsupportedVersionFaultFault")]
        CommandType GetCommandTypeByName(string name);

        [OperationContract(Action = "urn:Server1/GetCommandTypeByName", ReplyAction = "urn:Server1/GetCommandTypeByNameResponse")]
        System.Threading.Tasks.Task<CommandType> GetCommandTypeByNameAsync(string name);

        [OperationContract(Action = "urn:Server1/GetActivitiesByRequestId", ReplyAction = "urn:Server1/GetActivitiesByRequestIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetActivitiesByRequestIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetActivitiesByRequestIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetActivitiesByRequestIdUnsupportedVersionFaultFault")]
        Activity[] GetActivitiesByRequestId(int requestId);

        [OperationContract(Action = "urn:Server1/GetActivitiesByRequestId", ReplyAction = "urn:Server1/GetActivitiesByRequestIdResponse")]
        System.Threading.Tasks.Task<Activity[]> GetActivitiesByRequestIdAsync(int requestId);

        [OperationContract(Action = "urn:Server1/GetRequestsByServerIdAndCommandType", ReplyAction = "urn:Server1/GetRequestsByServerIdAndCommandTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRequestsByServerIdAndCommandTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRequestsByServerIdAndCommandTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRequestsByServerIdAndCommandTypeUnsupportedVersionFaultFault")]
        Request[] GetRequestsByServerIdAndCommandType(int serverId, string commandType);

        [OperationContract(Action = "urn:Server1/GetRequestsByServerIdAndCommandType", ReplyAction = "urn:Server1/GetRequestsByServerIdAndCommandTypeResponse")]
        System.Threading.Tasks.Task<Request[]> GetRequestsByServerIdAndCommandTypeAsync(int serverId, string commandType);

        [OperationContract(Action = "urn:Server1/GetRequestById", ReplyAction = "urn:Server1/GetRequestByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRequestByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRequestByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRequestByIdUnsupportedVersionFaultFault")]
        Request GetRequestById(int requestId);

        [OperationContract(Action = "urn:Server1/GetRequestById", ReplyAction = "urn:Server1/GetRequestByIdResponse")]
        System.Threading.Tasks.Task<Request> GetRequestByIdAsync(int requestId);

        [OperationContract(Action = "urn:Server1/GetFieldsWithDisplayNames", ReplyAction = "urn:Server1/GetFieldsWithDisplayNamesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetFieldsWithDisplayNamesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetFieldsWithDisplayNamesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetFieldsWithDisplayNamesUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, string> GetFieldsWithDisplayNames(string typename);

        [OperationContract(Action = "urn:Server1/GetFieldsWithDisplayNames", ReplyAction = "urn:Server1/GetFieldsWithDisplayNamesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetFieldsWithDisplayNamesAsync(string typename);

        [OperationContract(Action = "urn:Server1/GetUserErrorCategories", ReplyAction = "urn:Server1/GetUserErrorCategoriesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserErrorCategoriesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserErrorCategoriesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserErrorCategoriesUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<int, string> GetUserErrorCategories();

        [OperationContract(Action = "urn:Server1/GetUserErrorCategories", ReplyAction = "urn:Server1/GetUserErrorCategoriesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, string>> GetUserErrorCategoriesAsync();

        [OperationContract(Action = "urn:Server1/GetUserErrorMappings", ReplyAction = "urn:Server1/GetUserErrorMappingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUserErrorMappingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUserErrorMappingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUserErrorMappingsUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]> GetUserErrorMappings();

        [OperationContract(Action = "urn:Server1/GetUserErrorMappings", ReplyAction = "urn:Server1/GetUserErrorMappingsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<int, string>[]>> GetUserErrorMappingsAsync();

        [OperationContract(Action = "urn:Server1/UpdateUserErrorCategory", ReplyAction = "urn:Server1/UpdateUserErrorCategoryResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateUserErrorCategoryUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateUserErrorCategorySQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateUserErrorCategoryUnsupportedVersionFaultFault")]
        void UpdateUserErrorCategory(int categoryId, string categoryName);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorCategory", ReplyAction = "urn:Server1/UpdateUserErrorCategoryResponse")]
        System.Threading.Tasks.Task UpdateUserErrorCategoryAsync(int categoryId, string categoryName);

        [OperationContract(Action = "urn:Server1/DeleteUserErrorMapping", ReplyAction = "urn:Server1/DeleteUserErrorMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteUserErrorMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteUserErrorMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteUserErrorMappingUnsupportedVersionFaultFault")]
        void DeleteUserErrorMapping(int categoryId, int productId, string errorCode);

        [OperationContract(Action = "urn:Server1/DeleteUserErrorMapping", ReplyAction = "urn:Server1/DeleteUserErrorMappingResponse")]
        System.Threading.Tasks.Task DeleteUserErrorMappingAsync(int categoryId, int productId, string errorCode);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorMapping", ReplyAction = "urn:Server1/UpdateUserErrorMappingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateUserErrorMappingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateUserErrorMappingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateUserErrorMappingUnsupportedVersionFaultFault")]
        void UpdateUserErrorMapping(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode);

        [OperationContract(Action = "urn:Server1/UpdateUserErrorMapping", ReplyAction = "urn:Server1/UpdateUserErrorMappingResponse")]
        System.Threading.Tasks.Task UpdateUserErrorMappingAsync(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode);

        [OperationContract(Action = "urn:Server1/GetAllActiveImages", ReplyAction = "urn:Server1/GetAllActiveImagesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllActiveImagesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllActiveImagesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllActiveImagesUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, string> GetAllActiveImages();

        [OperationContract(Action = "urn:Server1/GetAllActiveImages", ReplyAction = "urn:Server1/GetAllActiveImagesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, string>> GetAllActiveImagesAsync();

        [OperationContract(Action = "urn:Server1/GetImage", ReplyAction = "urn:Server1/GetImageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetImageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetImageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetImageUnsupportedVersionFaultFault")]
        string GetImage(string name, bool factoryDefault);

        [OperationContract(Action = "urn:Server1/GetImage", ReplyAction = "urn:Server1/GetImageResponse")]
        System.Threading.Tasks.Task<string> GetImageAsync(string name, bool factoryDefault);

        [OperationContract(Action = "urn:Server1/SetImage", ReplyAction = "urn:Server1/SetImageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetImageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetImageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetImageUnsupportedVersionFaultFault")]
        void SetImage(string name, string base64File);

        [OperationContract(Action = "urn:Server1/SetImage", ReplyAction = "urn:Server1/SetImageResponse")]
        System.Threading.Tasks.Task SetImageAsync(string name, string base64File);

        [OperationContract(Action = "urn:Server1/GetTicketTemplateFiles", ReplyAction = "urn:Server1/GetTicketTemplateFilesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTicketTemplateFilesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTicketTemplateFilesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTicketTemplateFilesUnsupportedVersionFaultFault")]
        string[] GetTicketTemplateFiles();

        [OperationContract(Action = "urn:Server1/GetTicketTemplateFiles", ReplyAction = "urn:Server1/GetTicketTemplateFilesResponse")]
        System.Threading.Tasks.Task<string[]> GetTicketTemplateFilesAsync();

        [OperationContract(Action = "urn:Server1/LoadTemplateFileText", ReplyAction = "urn:Server1/LoadTemplateFileTextResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LoadTemplateFileTextUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LoadTemplateFileTextSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LoadTemplateFileTextUnsupportedVersionFaultFault")]
        string LoadTemplateFileText(string fileName);

        [OperationContract(Action = "urn:Server1/LoadTemplateFileText", ReplyAction = "urn:Server1/LoadTemplateFileTextResponse")]
        System.Threading.Tasks.Task<string> LoadTemplateFileTextAsync(string fileName);

        [OperationContract(Action = "urn:Server1/GetTextKeysAndDefaults", ReplyAction = "urn:Server1/GetTextKeysAndDefaultsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTextKeysAndDefaultsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTextKeysAndDefaultsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTextKeysAndDefaultsUnsupportedVersionFaultFault")]
        System.Collections.Generic.KeyValuePair<string, string>[] GetTextKeysAndDefaults(string templateFileText);

        [OperationContract(Action = "urn:Server1/GetTextKeysAndDefaults", ReplyAction = "urn:Server1/GetTextKeysAndDefaultsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<string, string>[]> GetTextKeysAndDefaultsAsync(string templateFileText);

        [OperationContract(Action = "urn:Server1/GetTemplateFileName", ReplyAction = "urn:Server1/GetTemplateFileNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTemplateFileNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTemplateFileNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTemplateFileNameUnsupportedVersionFaultFault")]
        string GetTemplateFileName(AlertConfig config);

        [OperationContract(Action = "urn:Server1/GetTemplateFileName", ReplyAction = "urn:Server1/GetTemplateFileNameResponse")]
        System.Threading.Tasks.Task<string> GetTemplateFileNameAsync(AlertConfig config);

        [OperationContract(Action = "urn:Server1/SetTemplateFileName", ReplyAction = "urn:Server1/SetTemplateFileNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetTemplateFileNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetTemplateFileNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetTemplateFileNameUnsupportedVersionFaultFault")]
        AlertConfig SetTemplateFileName(AlertConfig config, string fileName);

        [OperationContract(Action = "urn:Server1/SetTemplateFileName", ReplyAction = "urn:Server1/SetTemplateFileNameResponse")]
        System.Threading.Tasks.Task<AlertConfig> SetTemplateFileNameAsync(AlertConfig config, string fileName);

        [OperationContract(Action = "urn:Server1/GetTemplateUserStrings", ReplyAction = "urn:Server1/GetTemplateUserStringsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTemplateUserStringsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTemplateUserStringsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTemplateUserStringsUnsupportedVersionFaultFault")]
        System.Collections.Generic.KeyValuePair<string, string>[] GetTemplateUserStrings(AlertConfig config);

        [OperationContract(Action = "urn:Server1/GetTemplateUserStrings", ReplyAction = "urn:Server1/GetTemplateUserStringsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.KeyValuePair<string, string>[]> GetTemplateUserStringsAsync(AlertConfig config);

        [OperationContract(Action = "urn:Server1/SetTemplateUserStrings", ReplyAction = "urn:Server1/SetTemplateUserStringsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetTemplateUserStringsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetTemplateUserStringsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetTemplateUserStringsUnsupportedVersionFaultFault")]
        AlertConfig SetTemplateUserStrings(AlertConfig config, System.Collections.Generic.KeyValuePair<string, string>[] userStrings);

        [OperationContract(Action = "urn:Server1/SetTemplateUserStrings", ReplyAction = "urn:Server1/SetTemplateUserStringsResponse")]
        System.Threading.Tasks.Task<AlertConfig> SetTemplateUserStringsAsync(AlertConfig config, System.Collections.Generic.KeyValuePair<string, string>[] userStrings);

        [OperationContract(Action = "urn:Server1/GetAlertConfigTypes", ReplyAction = "urn:Server1/GetAlertConfigTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertConfigTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertConfigTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertConfigTypesUnsupportedVersionFaultFault")]
        AlertConfigType[] GetAlertConfigTypes();

        [OperationContract(Action = "urn:Server1/GetAlertConfigTypes", ReplyAction = "urn:Server1/GetAlertConfigTypesResponse")]
        System.Threading.Tasks.Task<AlertConfigType[]> GetAlertConfigTypesAsync();

        [OperationContract(Action = "urn:Server1/AddAlertConfig", ReplyAction = "urn:Server1/AddAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAlertConfigUnsupportedVersionFaultFault")]
        int AddAlertConfig(AlertConfig config);

        [OperationContract(Action = "urn:Server1/AddAlertConfig", ReplyAction = "urn:Server1/AddAlertConfigResponse")]
        System.Threading.Tasks.Task<int> AddAlertConfigAsync(AlertConfig config);

        [OperationContract(Action = "urn:Server1/UpdateAlertConfig", ReplyAction = "urn:Server1/UpdateAlertConfigResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateAlertConfigUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateAlertConfigSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateAlertConfigUnsupportedVersionFaultFault")]
        AlertConfig UpdateAlertConfig(AlertConfig config);

        [OperationContract(Action = "urn:Server1/UpdateAlertConfig", ReplyAction = "urn:Server1/UpdateAlertConfigResponse")]
        System.Threading.Tasks.Task<AlertConfig> UpdateAlertConfigAsync(AlertConfig config);

        [OperationContract(Action = "urn:Server1/GetAlertOutcomeTypes", ReplyAction = "urn:Server1/GetAlertOutcomeTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertOutcomeTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertOutcomeTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertOutcomeTypesUnsupportedVersionFaultFault")]
        AlertOutcomeType[] GetAlertOutcomeTypes();

        [OperationContract(Action = "urn:Server1/GetAlertOutcomeTypes", ReplyAction = "urn:Server1/GetAlertOutcomeTypesResponse")]
        System.Threading.Tasks.Task<AlertOutcomeType[]> GetAlertOutcomeTypesAsync();

        [OperationContract(Action = "urn:Server1/GetAlertConfigById", ReplyAction = "urn:Server1/GetAlertConfigByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertConfigByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertConfigByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertConfigByIdUnsupportedVersionFaultFault")]
        AlertConfig GetAlertConfigById(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetAlertConfigById", ReplyAction = "urn:Server1/GetAlertConfigByIdResponse")]
        System.Threading.Tasks.Task<AlertConfig> GetAlertConfigByIdAsync(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetAlertDataForAllAlerts", ReplyAction = "urn:Server1/GetAlertDataForAllAlertsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAlertDataForAllAlertsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAlertDataForAllAlertsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAlertDataForAllAlertsUnsupportedVersionFaultFault")]
        AlertConfig[] GetAlertDataForAllAlerts();

        [OperationContract(Action = "urn:Server1/GetAlertDataForAllAlerts", ReplyAction = "urn:Server1/GetAlertDataForAllAlertsResponse")]
        System.Threading.Tasks.Task<AlertConfig[]> GetAlertDataForAllAlertsAsync();

        [OperationContract(Action = "urn:Server1/DeleteAlertConfigById", ReplyAction = "urn:Server1/DeleteAlertConfigByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteAlertConfigByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteAlertConfigByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteAlertConfigByIdUnsupportedVersionFaultFault")]
        int DeleteAlertConfigById(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/DeleteAlertConfigById", ReplyAction = "urn:Server1/DeleteAlertConfigByIdResponse")]
        System.Threading.Tasks.Task<int> DeleteAlertConfigByIdAsync(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetFiredAlertsByConfigId", ReplyAction = "urn:Server1/GetFiredAlertsByConfigIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetFiredAlertsByConfigIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetFiredAlertsByConfigIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetFiredAlertsByConfigIdUnsupportedVersionFaultFault")]
        Alert[] GetFiredAlertsByConfigId(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetFiredAlertsByConfigId", ReplyAction = "urn:Server1/GetFiredAlertsByConfigIdResponse")]
        System.Threading.Tasks.Task<Alert[]> GetFiredAlertsByConfigIdAsync(int alertconfig_id);

        [OperationContract(Action = "urn:Server1/GetFiredAlerts", ReplyAction = "urn:Server1/GetFiredAlertsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetFiredAlertsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetFiredAlertsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetFiredAlertsUnsupportedVersionFaultFault")]
        Alert[] GetFiredAlerts();

        [OperationContract(Action = "urn:Server1/GetFiredAlerts", ReplyAction = "urn:Server1/GetFiredAlertsResponse")]
        System.Threading.Tasks.Task<Alert[]> GetFiredAlertsAsync();

        [OperationContract(Action = "urn:Server1/AddAlert", ReplyAction = "urn:Server1/AddAlertResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddAlertUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddAlertSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddAlertUnsupportedVersionFaultFault")]
        Alert AddAlert(Alert alert);

        [OperationContract(Action = "urn:Server1/AddAlert", ReplyAction = "urn:Server1/AddAlertResponse")]
        System.Threading.Tasks.Task<Alert> AddAlertAsync(Alert alert);

        [OperationContract(Action = "urn:Server1/LaunchAlertCalculation", ReplyAction = "urn:Server1/LaunchAlertCalculationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/LaunchAlertCalculationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/LaunchAlertCalculationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/LaunchAlertCalculationUnsupportedVersionFaultFault")]
        void LaunchAlertCalculation(int requestId, string commandtype);

        [OperationContract(Action = "urn:Server1/LaunchAlertCalculation", ReplyAction = "urn:Server1/LaunchAlertCalculationResponse")]
        System.Threading.Tasks.Task LaunchAlertCalculationAsync(int requestId, string commandtype);

        [OperationContract(Action = "urn:Server1/SetCustomViewForReporting", ReplyAction = "urn:Server1/SetCustomViewForReportingResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetCustomViewForReportingUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetCustomViewForReportingSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetCustomViewForReportingUnsupportedVersionFaultFault")]
        void SetCustomViewForReporting(string customView);

        [OperationContract(Action = "urn:Server1/SetCustomViewForReporting", ReplyAction = "urn:Server1/SetCustomViewForReportingResponse")]
        System.Threading.Tasks.Task SetCustomViewForReportingAsync(string customView);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationList", ReplyAction = "urn:Server1/GetDashboardCustomizationListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationListUnsupportedVersionFaultFault")]
        DashboardCustomization[] GetDashboardCustomizationList(string sid, string rolename);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationList", ReplyAction = "urn:Server1/GetDashboardCustomizationListResponse")]
        System.Threading.Tasks.Task<DashboardCustomization[]> GetDashboardCustomizationListAsync(string sid, string rolename);

        [OperationContract(Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinition", ReplyAction = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionUnsupportedVersionFaultFault")]
        DashboardListResponse GetAllDashboardsCustomizationWithDefaultDefinition(string sid, string rolename);

        [OperationContract(Action = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinition", ReplyAction = "urn:Server1/GetAllDashboardsCustomizationWithDefaultDefinitionResponse")]
        System.Threading.Tasks.Task<DashboardListResponse> GetAllDashboardsCustomizationWithDefaultDefinitionAsync(string sid, string rolename);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDTO", ReplyAction = "urn:Server1/GetDashboardCustomizationDTOResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationDTOUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationDTOSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationDTOUnsupportedVersionFaultFault")]
        DashboardDTO GetDashboardCustomizationDTO(string sid, string role, int id);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDTO", ReplyAction = "urn:Server1/GetDashboardCustomizationDTOResponse")]
        System.Threading.Tasks.Task<DashboardDTO> GetDashboardCustomizationDTOAsync(string sid, string role, int id);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDefault", ReplyAction = "urn:Server1/GetDashboardCustomizationDefaultResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationDefaultUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationDefaultSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationDefaultUnsupportedVersionFaultFault")]
        DashboardCustomizationDefault[] GetDashboardCustomizationDefault();

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationDefault", ReplyAction = "urn:Server1/GetDashboardCustomizationDefaultResponse")]
        System.Threading.Tasks.Task<DashboardCustomizationDefault[]> GetDashboardCustomizationDefaultAsync();

        [OperationContract(Action = "urn:Server1/RemoveDashboardCustomization", ReplyAction = "urn:Server1/RemoveDashboardCustomizationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveDashboardCustomizationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveDashboardCustomizationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveDashboardCustomizationUnsupportedVersionFaultFault")]
        ResponseDefault RemoveDashboardCustomization(int id);

        [OperationContract(Action = "urn:Server1/RemoveDashboardCustomization", ReplyAction = "urn:Server1/RemoveDashboardCustomizationResponse")]
        System.Threading.Tasks.Task<ResponseDefault> RemoveDashboardCustomizationAsync(int id);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomization", ReplyAction = "urn:Server1/SetDashboardCustomizationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDashboardCustomizationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDashboardCustomizationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDashboardCustomizationUnsupportedVersionFaultFault")]
        SetDashboardCustomizationResponse SetDashboardCustomization(DashboardDTO dashboardDTO);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomization", ReplyAction = "urn:Server1/SetDashboardCustomizationResponse")]
        System.Threading.Tasks.Task<SetDashboardCustomizationResponse> SetDashboardCustomizationAsync(DashboardDTO dashboardDTO);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelated", ReplyAction = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedUnsupportedVersionFaultFault")]
        ReportTypeDTO[] GetDashboardCustomizationsReportTypesWithSavedReportsRelated(string sid, string rolename, int idDashboard);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelated", ReplyAction = "urn:Server1/GetDashboardCustomizationsReportTypesWithSavedReportsRelatedResponse")]
        System.Threading.Tasks.Task<ReportTypeDTO[]> GetDashboardCustomizationsReportTypesWithSavedReportsRelatedAsync(string sid, string rolename, int idDashboard);

        [OperationContract(Action = "urn:Server1/IsReportTabularType", ReplyAction = "urn:Server1/IsReportTabularTypeResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsReportTabularTypeUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsReportTabularTypeSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsReportTabularTypeUnsupportedVersionFaultFault")]
        bool IsReportTabularType(System.Guid reportGuid);

        [OperationContract(Action = "urn:Server1/IsReportTabularType", ReplyAction = "urn:Server1/IsReportTabularTypeResponse")]
        System.Threading.Tasks.Task<bool> IsReportTabularTypeAsync(System.Guid reportGuid);

        [OperationContract(Action = "urn:Server1/GetReportListByReportTypeId", ReplyAction = "urn:Server1/GetReportListByReportTypeIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportListByReportTypeIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportListByReportTypeIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportListByReportTypeIdUnsupportedVersionFaultFault")]
        Report[] GetReportListByReportTypeId(int reportTypeId);

        [OperationContract(Action = "urn:Server1/GetReportListByReportTypeId", ReplyAction = "urn:Server1/GetReportListByReportTypeIdResponse")]
        System.Threading.Tasks.Task<Report[]> GetReportListByReportTypeIdAsync(int reportTypeId);

        [OperationContract(Action = "urn:Server1/GetReportListByDashboardName", ReplyAction = "urn:Server1/GetReportListByDashboardNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportListByDashboardNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportListByDashboardNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportListByDashboardNameUnsupportedVersionFaultFault")]
        Report[] GetReportListByDashboardName(string name);

        [OperationContract(Action = "urn:Server1/GetReportListByDashboardName", ReplyAction = "urn:Server1/GetReportListByDashboardNameResponse")]
        System.Threading.Tasks.Task<Report[]> GetReportListByDashboardNameAsync(string name);

        [OperationContract(Action = "urn:Server1/GetReportDerivedTypes", ReplyAction = "urn:Server1/GetReportDerivedTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportDerivedTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportDerivedTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportDerivedTypesUnsupportedVersionFaultFault")]
        Report[] GetReportDerivedTypes();

        [OperationContract(Action = "urn:Server1/GetReportDerivedTypes", ReplyAction = "urn:Server1/GetReportDerivedTypesResponse")]
        System.Threading.Tasks.Task<Report[]> GetReportDerivedTypesAsync();

        [OperationContract(Action = "urn:Server1/GetReportByGUID", ReplyAction = "urn:Server1/GetReportByGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportByGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportByGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportByGUIDUnsupportedVersionFaultFault")]
        Report GetReportByGUID(System.Guid reportGUID);

        [OperationContract(Action = "urn:Server1/GetReportByGUID", ReplyAction = "urn:Server1/GetReportByGUIDResponse")]
        System.Threading.Tasks.Task<Report> GetReportByGUIDAsync(System.Guid reportGUID);

        [OperationContract(Action = "urn:Server1/GetReportById", ReplyAction = "urn:Server1/GetReportByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportByIdUnsupportedVersionFaultFault")]
        Report GetReportById(int reportId);

        [OperationContract(Action = "urn:Server1/GetReportById", ReplyAction = "urn:Server1/GetReportByIdResponse")]
        System.Threading.Tasks.Task<Report> GetReportByIdAsync(int reportId);

        [OperationContract(Action = "urn:Server1/GetAllReportBaseTypes", ReplyAction = "urn:Server1/GetAllReportBaseTypesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllReportBaseTypesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllReportBaseTypesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllReportBaseTypesUnsupportedVersionFaultFault")]
        ReportBaseType[] GetAllReportBaseTypes();

        [OperationContract(Action = "urn:Server1/GetAllReportBaseTypes", ReplyAction = "urn:Server1/GetAllReportBaseTypesResponse")]
        System.Threading.Tasks.Task<ReportBaseType[]> GetAllReportBaseTypesAsync();

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeById", ReplyAction = "urn:Server1/GetReportBaseTypeByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportBaseTypeByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportBaseTypeByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportBaseTypeByIdUnsupportedVersionFaultFault")]
        ReportBaseType GetReportBaseTypeById(int reportTypeId);

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeById", ReplyAction = "urn:Server1/GetReportBaseTypeByIdResponse")]
        System.Threading.Tasks.Task<ReportBaseType> GetReportBaseTypeByIdAsync(int reportTypeId);

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeByGUID", ReplyAction = "urn:Server1/GetReportBaseTypeByGUIDResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportBaseTypeByGUIDUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportBaseTypeByGUIDSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportBaseTypeByGUIDUnsupportedVersionFaultFault")]
        ReportBaseType GetReportBaseTypeByGUID(System.Guid reportGUID);

        [OperationContract(Action = "urn:Server1/GetReportBaseTypeByGUID", ReplyAction = "urn:Server1/GetReportBaseTypeByGUIDResponse")]
        System.Threading.Tasks.Task<ReportBaseType> GetReportBaseTypeByGUIDAsync(System.Guid reportGUID);

        [OperationContract(Action = "urn:Server1/GetErrorSets", ReplyAction = "urn:Server1/GetErrorSetsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetErrorSetsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetErrorSetsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetErrorSetsUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<int, string> GetErrorSets();

        [OperationContract(Action = "urn:Server1/GetErrorSets", ReplyAction = "urn:Server1/GetErrorSetsResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, string>> GetErrorSetsAsync();

        [OperationContract(Action = "urn:Server1/GetReportData", ReplyAction = "urn:Server1/GetReportDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportDataUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ReportData GetReportData(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportData", ReplyAction = "urn:Server1/GetReportDataResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ReportData> GetReportDataAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaDates", ReplyAction = "urn:Server1/GetReportCriteriaDatesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportCriteriaDatesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportCriteriaDatesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportCriteriaDatesUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, QueryCriteriaItem> GetReportCriteriaDates(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaDates", ReplyAction = "urn:Server1/GetReportCriteriaDatesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> GetReportCriteriaDatesAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/TransformBarDataSet", ReplyAction = "urn:Server1/TransformBarDataSetResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TransformBarDataSetUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TransformBarDataSetSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TransformBarDataSetUnsupportedVersionFaultFault")]
        System.Data.DataSet TransformBarDataSet(System.Data.DataSet unprocessedData, System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/TransformBarDataSet", ReplyAction = "urn:Server1/TransformBarDataSetResponse")]
        System.Threading.Tasks.Task<System.Data.DataSet> TransformBarDataSetAsync(System.Data.DataSet unprocessedData, System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportGroups", ReplyAction = "urn:Server1/GetReportGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportGroupsUnsupportedVersionFaultFault")]
        AppServer.DataContracts.ReportGroups GetReportGroups(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportGroups", ReplyAction = "urn:Server1/GetReportGroupsResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.ReportGroups> GetReportGroupsAsync(System.Guid reportGUID, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetReportAnnotations", ReplyAction = "urn:Server1/GetReportAnnotationsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportAnnotationsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportAnnotationsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportAnnotationsUnsupportedVersionFaultFault")]
        int[] GetReportAnnotations(System.Guid cacheGuid);

        [OperationContract(Action = "urn:Server1/GetReportAnnotations", ReplyAction = "urn:Server1/GetReportAnnotationsResponse")]
        System.Threading.Tasks.Task<int[]> GetReportAnnotationsAsync(System.Guid cacheGuid);

        [OperationContract(Action = "urn:Server1/GetReportSlaImpacts", ReplyAction = "urn:Server1/GetReportSlaImpactsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportSlaImpactsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportSlaImpactsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportSlaImpactsUnsupportedVersionFaultFault")]
        string[] GetReportSlaImpacts(System.Guid cacheGuid);

        [OperationContract(Action = "urn:Server1/GetReportSlaImpacts", ReplyAction = "urn:Server1/GetReportSlaImpactsResponse")]
        System.Threading.Tasks.Task<string[]> GetReportSlaImpactsAsync(System.Guid cacheGuid);

        [OperationContract(Action = "urn:Server1/ProcessCriteria", ReplyAction = "urn:Server1/ProcessCriteriaResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ProcessCriteriaUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ProcessCriteriaSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ProcessCriteriaUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<string, QueryCriteriaItem> ProcessCriteria(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/ProcessCriteria", ReplyAction = "urn:Server1/ProcessCriteriaResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, QueryCriteriaItem>> ProcessCriteriaAsync(System.Guid reportGuid, System.Collections.Generic.Dictionary<string, QueryCriteriaItem> criteria);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationReportData", ReplyAction = "urn:Server1/GetDashboardCustomizationReportDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDashboardCustomizationReportDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDashboardCustomizationReportDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDashboardCustomizationReportDataUnsupportedVersionFaultFault")]
        string GetDashboardCustomizationReportData(SavedReport savedReport);

        [OperationContract(Action = "urn:Server1/GetDashboardCustomizationReportData", ReplyAction = "urn:Server1/GetDashboardCustomizationReportDataResponse")]
        System.Threading.Tasks.Task<string> GetDashboardCustomizationReportDataAsync(SavedReport savedReport);

        [OperationContract(Action = "urn:Server1/ScheduleDashboard", ReplyAction = "urn:Server1/ScheduleDashboardResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ScheduleDashboardUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ScheduleDashboardSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ScheduleDashboardUnsupportedVersionFaultFault")]
        ResponseDefault ScheduleDashboard(DashboardScheduleRequestDTO request);

        [OperationContract(Action = "urn:Server1/ScheduleDashboard", ReplyAction = "urn:Server1/ScheduleDashboardResponse")]
        System.Threading.Tasks.Task<ResponseDefault> ScheduleDashboardAsync(DashboardScheduleRequestDTO request);

        [OperationContract(Action = "urn:Server1/IsGoogleChromeInstalledOnTheServer", ReplyAction = "urn:Server1/IsGoogleChromeInstalledOnTheServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsGoogleChromeInstalledOnTheServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsGoogleChromeInstalledOnTheServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsGoogleChromeInstalledOnTheServerUnsupportedVersionFaultFault")]
        bool IsGoogleChromeInstalledOnTheServer();

        [OperationContract(Action = "urn:Server1/IsGoogleChromeInstalledOnTheServer", ReplyAction = "urn:Server1/IsGoogleChromeInstalledOnTheServerResponse")]
        System.Threading.Tasks.Task<bool> IsGoogleChromeInstalledOnTheServerAsync();

        [OperationContract(Action = "urn:Server1/GetScheduleInformation", ReplyAction = "urn:Server1/GetScheduleInformationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleInformationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleInformationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleInformationUnsupportedVersionFaultFault")]
        DashboardScheduleRequestDTO GetScheduleInformation(int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/GetScheduleInformation", ReplyAction = "urn:Server1/GetScheduleInformationResponse")]
        System.Threading.Tasks.Task<DashboardScheduleRequestDTO> GetScheduleInformationAsync(int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/RemoveDashboardToSchedule", ReplyAction = "urn:Server1/RemoveDashboardToScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveDashboardToScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveDashboardToScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveDashboardToScheduleUnsupportedVersionFaultFault")]
        void RemoveDashboardToSchedule(int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/RemoveDashboardToSchedule", ReplyAction = "urn:Server1/RemoveDashboardToScheduleResponse")]
        System.Threading.Tasks.Task RemoveDashboardToScheduleAsync(int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/GetHighChartsData", ReplyAction = "urn:Server1/GetHighChartsDataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetHighChartsDataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetHighChartsDataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetHighChartsDataUnsupportedVersionFaultFault")]
        string GetHighChartsData(SavedReport savedReport);

        [OperationContract(Action = "urn:Server1/GetHighChartsData", ReplyAction = "urn:Server1/GetHighChartsDataResponse")]
        System.Threading.Tasks.Task<string> GetHighChartsDataAsync(SavedReport savedReport);

        [OperationContract(Action = "urn:Server1/AddSavedReportToFavorites", ReplyAction = "urn:Server1/AddSavedReportToFavoritesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddSavedReportToFavoritesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddSavedReportToFavoritesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddSavedReportToFavoritesUnsupportedVersionFaultFault")]
        void AddSavedReportToFavorites(int savedReportId);

        [OperationContract(Action = "urn:Server1/AddSavedReportToFavorites", ReplyAction = "urn:Server1/AddSavedReportToFavoritesResponse")]
        System.Threading.Tasks.Task AddSavedReportToFavoritesAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/RemoveSavedReportFromFavorites", ReplyAction = "urn:Server1/RemoveSavedReportFromFavoritesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RemoveSavedReportFromFavoritesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RemoveSavedReportFromFavoritesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RemoveSavedReportFromFavoritesUnsupportedVersionFaultFault")]
        void RemoveSavedReportFromFavorites(int savedReportId);

        [OperationContract(Action = "urn:Server1/RemoveSavedReportFromFavorites", ReplyAction = "urn:Server1/RemoveSavedReportFromFavoritesResponse")]
        System.Threading.Tasks.Task RemoveSavedReportFromFavoritesAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/IsSavedReportFavorite", ReplyAction = "urn:Server1/IsSavedReportFavoriteResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsSavedReportFavoriteUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsSavedReportFavoriteSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsSavedReportFavoriteUnsupportedVersionFaultFault")]
        bool IsSavedReportFavorite(int savedReportId);

        [OperationContract(Action = "urn:Server1/IsSavedReportFavorite", ReplyAction = "urn:Server1/IsSavedReportFavoriteResponse")]
        System.Threading.Tasks.Task<bool> IsSavedReportFavoriteAsync(int savedReportId);

        [OperationContract(Action = "urn:Server1/GetAllFavoritesSavedReports", ReplyAction = "urn:Server1/GetAllFavoritesSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllFavoritesSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllFavoritesSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllFavoritesSavedReportsUnsupportedVersionFaultFault")]
        FavoriteSavedReportDto[] GetAllFavoritesSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllFavoritesSavedReports", ReplyAction = "urn:Server1/GetAllFavoritesSavedReportsResponse")]
        System.Threading.Tasks.Task<FavoriteSavedReportDto[]> GetAllFavoritesSavedReportsAsync();

        [OperationContract(Action = "urn:Server1/GetAllCustomTabularSavedReports", ReplyAction = "urn:Server1/GetAllCustomTabularSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllCustomTabularSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllCustomTabularSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllCustomTabularSavedReportsUnsupportedVersionFaultFault")]
        SavedReportRaw[] GetAllCustomTabularSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllCustomTabularSavedReports", ReplyAction = "urn:Server1/GetAllCustomTabularSavedReportsResponse")]
        System.Threading.Tasks.Task<SavedReportRaw[]> GetAllCustomTabularSavedReportsAsync();

        [OperationContract(Action = "urn:Server1/GetAllSavedReports", ReplyAction = "urn:Server1/GetAllSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSavedReportsUnsupportedVersionFaultFault")]
        SavedReportRaw[] GetAllSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllSavedReports", ReplyAction = "urn:Server1/GetAllSavedReportsResponse")]
        System.Threading.Tasks.Task<SavedReportRaw[]> GetAllSavedReportsAsync();

        [OperationContract(Action = "urn:Server1/GetAllPublicSavedReports", ReplyAction = "urn:Server1/GetAllPublicSavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllPublicSavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllPublicSavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllPublicSavedReportsUnsupportedVersionFaultFault")]
        SavedReportRaw[] GetAllPublicSavedReports();

        [OperationContract(Action = "urn:Server1/GetAllPublicSavedReports", ReplyAction = "urn:Server1/GetAllPublicSavedReportsResponse")]
        System.Threading.Tasks.Task<SavedReportRaw[]> GetAllPublicSavedReportsAsync();

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReports", ReplyAction = "urn:Server1/GetAllV54SavedReportsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllV54SavedReportsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllV54SavedReportsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllV54SavedReportsUnsupportedVersionFaultFault")]
        SavedReport[] GetAllV54SavedReports();

        [OperationContract(Action = "urn:Server1/GetAllV54SavedReports", ReplyAction = "urn:Server1/GetAllV54SavedReportsResponse")]
        System.Threading.Tasks.Task<SavedReport[]> GetAllV54SavedReportsAsync();

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsForZUser", ReplyAction = "urn:Server1/GetAllSavedReportsForZUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllSavedReportsForZUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllSavedReportsForZUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllSavedReportsForZUserUnsupportedVersionFaultFault")]
        SavedReport[] GetAllSavedReportsForZUser(int user_id);

        [OperationContract(Action = "urn:Server1/GetAllSavedReportsForZUser", ReplyAction = "urn:Server1/GetAllSavedReportsForZUserResponse")]
        System.Threading.Tasks.Task<SavedReport[]> GetAllSavedReportsForZUserAsync(int user_id);

        [OperationContract(Action = "urn:Server1/GetAllReportSetsForZUser", ReplyAction = "urn:Server1/GetAllReportSetsForZUserResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllReportSetsForZUserUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllReportSetsForZUserSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllReportSetsForZUserUnsupportedVersionFaultFault")]
        ReportSet[] GetAllReportSetsForZUser(int user_id);

        [OperationContract(Action = "urn:Server1/GetAllReportSetsForZUser", ReplyAction = "urn:Server1/GetAllReportSetsForZUserResponse")]
        System.Threading.Tasks.Task<ReportSet[]> GetAllReportSetsForZUserAsync(int user_id);

        [OperationContract(Action = "urn:Server1/GetReportSetById", ReplyAction = "urn:Server1/GetReportSetByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportSetByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportSetByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportSetByIdUnsupportedVersionFaultFault")]
        ReportSet GetReportSetById(int reportset_id);

        [OperationContract(Action = "urn:Server1/GetReportSetById", ReplyAction = "urn:Server1/GetReportSetByIdResponse")]
        System.Threading.Tasks.Task<ReportSet> GetReportSetByIdAsync(int reportset_id);

        [OperationContract(Action = "urn:Server1/RunServerUpdate", ReplyAction = "urn:Server1/RunServerUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunServerUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunServerUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunServerUpdateUnsupportedVersionFaultFault")]
        EDBResult RunServerUpdate(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunServerUpdate", ReplyAction = "urn:Server1/RunServerUpdateResponse")]
        System.Threading.Tasks.Task<EDBResult> RunServerUpdateAsync(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunUpdate", ReplyAction = "urn:Server1/RunUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunUpdateUnsupportedVersionFaultFault")]
        int RunUpdate(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunUpdate", ReplyAction = "urn:Server1/RunUpdateResponse")]
        System.Threading.Tasks.Task<int> RunUpdateAsync(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunMultipleServerUpdates", ReplyAction = "urn:Server1/RunMultipleServerUpdatesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/RunMultipleServerUpdatesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/RunMultipleServerUpdatesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/RunMultipleServerUpdatesUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<int, EDBResult> RunMultipleServerUpdates(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/RunMultipleServerUpdates", ReplyAction = "urn:Server1/RunMultipleServerUpdatesResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, EDBResult>> RunMultipleServerUpdatesAsync(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds);

        [OperationContract(Action = "urn:Server1/CollectLogCapture", ReplyAction = "urn:Server1/CollectLogCaptureResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CollectLogCaptureUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CollectLogCaptureSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CollectLogCaptureUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<int, EDBResult> CollectLogCapture(string commandType, int[] serverIds);

        [OperationContract(Action = "urn:Server1/CollectLogCapture", ReplyAction = "urn:Server1/CollectLogCaptureResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, EDBResult>> CollectLogCaptureAsync(string commandType, int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetXMLServerPropertiesByServerId", ReplyAction = "urn:Server1/GetXMLServerPropertiesByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetXMLServerPropertiesByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetXMLServerPropertiesByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetXMLServerPropertiesByServerIdUnsupportedVersionFaultFault")]
        string GetXMLServerPropertiesByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/GetXMLServerPropertiesByServerId", ReplyAction = "urn:Server1/GetXMLServerPropertiesByServerIdResponse")]
        System.Threading.Tasks.Task<string> GetXMLServerPropertiesByServerIdAsync(int serverId);

        [OperationContract(Action = "urn:Server1/DeleteServers", ReplyAction = "urn:Server1/DeleteServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteServersUnsupportedVersionFaultFault")]
        EDBResult DeleteServers(int[] serverIds);

        [OperationContract(Action = "urn:Server1/DeleteServers", ReplyAction = "urn:Server1/DeleteServersResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteServersAsync(int[] serverIds);

        [OperationContract(Action = "urn:Server1/TestServerConnection", ReplyAction = "urn:Server1/TestServerConnectionResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/TestServerConnectionUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/TestServerConnectionSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/TestServerConnectionUnsupportedVersionFaultFault")]
        int[] TestServerConnection(int[] serverIds);

        [OperationContract(Action = "urn:Server1/TestServerConnection", ReplyAction = "urn:Server1/TestServerConnectionResponse")]
        System.Threading.Tasks.Task<int[]> TestServerConnectionAsync(int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetDuplicateServerNamesFromDB", ReplyAction = "urn:Server1/GetDuplicateServerNamesFromDBResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDuplicateServerNamesFromDBUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDuplicateServerNamesFromDBSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDuplicateServerNamesFromDBUnsupportedVersionFaultFault")]
        string[] GetDuplicateServerNamesFromDB(int productId, string[] serverNames);

        [OperationContract(Action = "urn:Server1/GetDuplicateServerNamesFromDB", ReplyAction = "urn:Server1/GetDuplicateServerNamesFromDBResponse")]
        System.Threading.Tasks.Task<string[]> GetDuplicateServerNamesFromDBAsync(int productId, string[] serverNames);

        [OperationContract(Action = "urn:Server1/AddServers", ReplyAction = "urn:Server1/AddServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddServersUnsupportedVersionFaultFault")]
        Server[] AddServers(System.Collections.Hashtable serverPropTable, Server[] servers);

        [OperationContract(Action = "urn:Server1/AddServers", ReplyAction = "urn:Server1/AddServersResponse")]
        System.Threading.Tasks.Task<Server[]> AddServersAsync(System.Collections.Hashtable serverPropTable, Server[] servers);

        [OperationContract(Action = "urn:Server1/BulkAddServers", ReplyAction = "urn:Server1/BulkAddServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BulkAddServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BulkAddServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BulkAddServersUnsupportedVersionFaultFault")]
        string[] BulkAddServers(string csvContent);

        [OperationContract(Action = "urn:Server1/BulkAddServers", ReplyAction = "urn:Server1/BulkAddServersResponse")]
        System.Threading.Tasks.Task<string[]> BulkAddServersAsync(string csvContent);

        [OperationContract(Action = "urn:Server1/BulkAddServersCsvFile", ReplyAction = "urn:Server1/BulkAddServersCsvFileResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BulkAddServersCsvFileUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BulkAddServersCsvFileSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BulkAddServersCsvFileUnsupportedVersionFaultFault")]
        string[] BulkAddServersCsvFile(string csvContent, bool preview);

        [OperationContract(Action = "urn:Server1/BulkAddServersCsvFile", ReplyAction = "urn:Server1/BulkAddServersCsvFileResponse")]
        System.Threading.Tasks.Task<string[]> BulkAddServersCsvFileAsync(string csvContent, bool preview);

        [OperationContract(Action = "urn:Server1/BatchAddRDCS", ReplyAction = "urn:Server1/BatchAddRDCSResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BatchAddRDCSUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BatchAddRDCSSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BatchAddRDCSUnsupportedVersionFaultFault")]
        string[] BatchAddRDCS(string csvContent);

        [OperationContract(Action = "urn:Server1/BatchAddRDCS", ReplyAction = "urn:Server1/BatchAddRDCSResponse")]
        System.Threading.Tasks.Task<string[]> BatchAddRDCSAsync(string csvContent);

        [OperationContract(Action = "urn:Server1/BuildCSVTemplateForBulkAddServers", ReplyAction = "urn:Server1/BuildCSVTemplateForBulkAddServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/BuildCSVTemplateForBulkAddServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/BuildCSVTemplateForBulkAddServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/BuildCSVTemplateForBulkAddServersUnsupportedVersionFaultFault")]
        string BuildCSVTemplateForBulkAddServers(string backupProductName, System.Nullable<int> dusId);

        [OperationContract(Action = "urn:Server1/BuildCSVTemplateForBulkAddServers", ReplyAction = "urn:Server1/BuildCSVTemplateForBulkAddServersResponse")]
        System.Threading.Tasks.Task<string> BuildCSVTemplateForBulkAddServersAsync(string backupProductName, System.Nullable<int> dusId);

        [OperationContract(Action = "urn:Server1/EditServers", ReplyAction = "urn:Server1/EditServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/EditServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/EditServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/EditServersUnsupportedVersionFaultFault")]
        EDBResult EditServers(System.Collections.Hashtable serverPropTable, int[] servers);

        [OperationContract(Action = "urn:Server1/EditServers", ReplyAction = "urn:Server1/EditServersResponse")]
        System.Threading.Tasks.Task<EDBResult> EditServersAsync(System.Collections.Hashtable serverPropTable, int[] servers);

        [OperationContract(Action = "urn:Server1/CheckServerConnectionStatus", ReplyAction = "urn:Server1/CheckServerConnectionStatusResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CheckServerConnectionStatusUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CheckServerConnectionStatusSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CheckServerConnectionStatusUnsupportedVersionFaultFault")]
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>> CheckServerConnectionStatus(int[] requestIds);

        [OperationContract(Action = "urn:Server1/CheckServerConnectionStatus", ReplyAction = "urn:Server1/CheckServerConnectionStatusResponse")]
        System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<int, System.Collections.Generic.KeyValuePair<string, string>>> CheckServerConnectionStatusAsync(int[] requestIds);

        [OperationContract(Action = "urn:Server1/GetServerById", ReplyAction = "urn:Server1/GetServerByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerByIdUnsupportedVersionFaultFault")]
        Server GetServerById(int serverId);

        [OperationContract(Action = "urn:Server1/GetServerById", ReplyAction = "urn:Server1/GetServerByIdResponse")]
        System.Threading.Tasks.Task<Server> GetServerByIdAsync(int serverId);

        [OperationContract(Action = "urn:Server1/GetServersByIds", ReplyAction = "urn:Server1/GetServersByIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServersByIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServersByIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServersByIdsUnsupportedVersionFaultFault")]
        Server[] GetServersByIds(int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetServersByIds", ReplyAction = "urn:Server1/GetServersByIdsResponse")]
        System.Threading.Tasks.Task<Server[]> GetServersByIdsAsync(int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetServerPropertiesByServerIds", ReplyAction = "urn:Server1/GetServerPropertiesByServerIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerPropertiesByServerIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerPropertiesByServerIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerPropertiesByServerIdsUnsupportedVersionFaultFault")]
        System.Collections.Hashtable GetServerPropertiesByServerIds(int[] list);

        [OperationContract(Action = "urn:Server1/GetServerPropertiesByServerIds", ReplyAction = "urn:Server1/GetServerPropertiesByServerIdsResponse")]
        System.Threading.Tasks.Task<System.Collections.Hashtable> GetServerPropertiesByServerIdsAsync(int[] list);

        [OperationContract(Action = "urn:Server1/GetBackupServerZoneAssignments", ReplyAction = "urn:Server1/GetBackupServerZoneAssignmentsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupServerZoneAssignmentsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupServerZoneAssignmentsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupServerZoneAssignmentsUnsupportedVersionFaultFault")]
        BackupServerZoningAssignment[] GetBackupServerZoneAssignments(int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetBackupServerZoneAssignments", ReplyAction = "urn:Server1/GetBackupServerZoneAssignmentsResponse")]
        System.Threading.Tasks.Task<BackupServerZoningAssignment[]> GetBackupServerZoneAssignmentsAsync(int[] serverIds);

        [OperationContract(Action = "urn:Server1/SetBackupServerZoneAssignments", ReplyAction = "urn:Server1/SetBackupServerZoneAssignmentsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetBackupServerZoneAssignmentsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetBackupServerZoneAssignmentsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetBackupServerZoneAssignmentsUnsupportedVersionFaultFault")]
        EDBResult SetBackupServerZoneAssignments(BackupServerZoningAssignment[] zoningAssignment);

        [OperationContract(Action = "urn:Server1/SetBackupServerZoneAssignments", ReplyAction = "urn:Server1/SetBackupServerZoneAssignmentsResponse")]
        System.Threading.Tasks.Task<EDBResult> SetBackupServerZoneAssignmentsAsync(BackupServerZoningAssignment[] zoningAssignment);

        [OperationContract(Name = "DecommissionServer", Action = "urn:Server1/DecommissionServer", ReplyAction = "urn:Server1/DecommissionServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DecommissionServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DecommissionServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DecommissionServerUnsupportedVersionFaultFault")]
        void DecommissionServer(int[] serverIds);

        [OperationContract(Action = "urn:Server1/DecommissionServer", ReplyAction = "urn:Server1/DecommissionServerResponse")]
        System.Threading.Tasks.Task DecommissionServerAsync(int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetServerWithScheduleGroupPropertiesList", ReplyAction = "urn:Server1/GetServerWithScheduleGroupPropertiesListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerWithScheduleGroupPropertiesListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerWithScheduleGroupPropertiesListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerWithScheduleGroupPropertiesListUnsupportedVersionFaultFault")]
        ServerWithScheduleGroupProperties[] GetServerWithScheduleGroupPropertiesList();

        [OperationContract(Action = "urn:Server1/GetServerWithScheduleGroupPropertiesList", ReplyAction = "urn:Server1/GetServerWithScheduleGroupPropertiesListResponse")]
        System.Threading.Tasks.Task<ServerWithScheduleGroupProperties[]> GetServerWithScheduleGroupPropertiesListAsync();

        [OperationContract(Action = "urn:Server1/GetUpdateTypesSupportedByServer", ReplyAction = "urn:Server1/GetUpdateTypesSupportedByServerResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUpdateTypesSupportedByServerUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUpdateTypesSupportedByServerSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUpdateTypesSupportedByServerUnsupportedVersionFaultFault")]
        string[] GetUpdateTypesSupportedByServer(int serverId);

        [OperationContract(Action = "urn:Server1/GetUpdateTypesSupportedByServer", ReplyAction = "urn:Server1/GetUpdateTypesSupportedByServerResponse")]
        System.Threading.Tasks.Task<string[]> GetUpdateTypesSupportedByServerAsync(int serverId);

        [OperationContract(Action = "urn:Server1/GetServerList", ReplyAction = "urn:Server1/GetServerListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerListUnsupportedVersionFaultFault")]
        Server[] GetServerList();

        [OperationContract(Action = "urn:Server1/GetServerList", ReplyAction = "urn:Server1/GetServerListResponse")]
        System.Threading.Tasks.Task<Server[]> GetServerListAsync();

        [OperationContract(Action = "urn:Server1/SetEffectiveDDDate", ReplyAction = "urn:Server1/SetEffectiveDDDateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetEffectiveDDDateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetEffectiveDDDateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetEffectiveDDDateUnsupportedVersionFaultFault")]
        EDBResult SetEffectiveDDDate(serverPolicyPair[] serverPolicyPairs, System.DateTime date);

        [OperationContract(Action = "urn:Server1/SetEffectiveDDDate", ReplyAction = "urn:Server1/SetEffectiveDDDateResponse")]
        System.Threading.Tasks.Task<EDBResult> SetEffectiveDDDateAsync(serverPolicyPair[] serverPolicyPairs, System.DateTime date);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaHTMLString", ReplyAction = "urn:Server1/GetReportCriteriaHTMLStringResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetReportCriteriaHTMLStringUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetReportCriteriaHTMLStringSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetReportCriteriaHTMLStringUnsupportedVersionFaultFault")]
        string GetReportCriteriaHTMLString(int criteriaId);

        [OperationContract(Action = "urn:Server1/GetReportCriteriaHTMLString", ReplyAction = "urn:Server1/GetReportCriteriaHTMLStringResponse")]
        System.Threading.Tasks.Task<string> GetReportCriteriaHTMLStringAsync(int criteriaId);

        [OperationContract(Action = "urn:Server1/SetReportDataCriteriaSavedReport", ReplyAction = "urn:Server1/SetReportDataCriteriaSavedReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetReportDataCriteriaSavedReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetReportDataCriteriaSavedReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetReportDataCriteriaSavedReportUnsupportedVersionFaultFault")]
        void SetReportDataCriteriaSavedReport(int savedreportId, System.Guid reportGuid, System.Guid operationGuid);

        [OperationContract(Action = "urn:Server1/SetReportDataCriteriaSavedReport", ReplyAction = "urn:Server1/SetReportDataCriteriaSavedReportResponse")]
        System.Threading.Tasks.Task SetReportDataCriteriaSavedReportAsync(int savedreportId, System.Guid reportGuid, System.Guid operationGuid);

        [OperationContract(Action = "urn:Server1/GetServerViewList", ReplyAction = "urn:Server1/GetServerViewListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerViewListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerViewListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerViewListUnsupportedVersionFaultFault")]
        ServerView[] GetServerViewList();

        [OperationContract(Action = "urn:Server1/GetServerViewList", ReplyAction = "urn:Server1/GetServerViewListResponse")]
        System.Threading.Tasks.Task<ServerView[]> GetServerViewListAsync();

        [OperationContract(Action = "urn:Server1/AddServerGroup", ReplyAction = "urn:Server1/AddServerGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddServerGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddServerGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddServerGroupUnsupportedVersionFaultFault")]
        AddServerGroupResponse AddServerGroup(AddServerGroupRequest request);

        [OperationContract(Action = "urn:Server1/AddServerGroup", ReplyAction = "urn:Server1/AddServerGroupResponse")]
        System.Threading.Tasks.Task<AddServerGroupResponse> AddServerGroupAsync(AddServerGroupRequest request);

        [OperationContract(Action = "urn:Server1/UpdateServerGroup", ReplyAction = "urn:Server1/UpdateServerGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateServerGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateServerGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateServerGroupUnsupportedVersionFaultFault")]
        void UpdateServerGroup(ServerGroup servergroup);

        [OperationContract(Action = "urn:Server1/UpdateServerGroup", ReplyAction = "urn:Server1/UpdateServerGroupResponse")]
        System.Threading.Tasks.Task UpdateServerGroupAsync(ServerGroup servergroup);

        [OperationContract(Action = "urn:Server1/DeleteServerGroups", ReplyAction = "urn:Server1/DeleteServerGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteServerGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteServerGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteServerGroupsUnsupportedVersionFaultFault")]
        void DeleteServerGroups(int[] groupIds);

        [OperationContract(Action = "urn:Server1/DeleteServerGroups", ReplyAction = "urn:Server1/DeleteServerGroupsResponse")]
        System.Threading.Tasks.Task DeleteServerGroupsAsync(int[] groupIds);

        [OperationContract(Action = "urn:Server1/GetServerGroupsByIds", ReplyAction = "urn:Server1/GetServerGroupsByIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerGroupsByIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerGroupsByIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerGroupsByIdsUnsupportedVersionFaultFault")]
        ServerGroup[] GetServerGroupsByIds(int[] groupIds);

        [OperationContract(Action = "urn:Server1/GetServerGroupsByIds", ReplyAction = "urn:Server1/GetServerGroupsByIdsResponse")]
        System.Threading.Tasks.Task<ServerGroup[]> GetServerGroupsByIdsAsync(int[] groupIds);

        [OperationContract(Action = "urn:Server1/GetServerGroupList", ReplyAction = "urn:Server1/GetServerGroupListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerGroupListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerGroupListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerGroupListUnsupportedVersionFaultFault")]
        ServerGroup[] GetServerGroupList();

        [OperationContract(Action = "urn:Server1/GetServerGroupList", ReplyAction = "urn:Server1/GetServerGroupListResponse")]
        System.Threading.Tasks.Task<ServerGroup[]> GetServerGroupListAsync();

        [OperationContract(Action = "urn:Server1/GetClientViewList", ReplyAction = "urn:Server1/GetClientViewListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetClientViewListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetClientViewListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetClientViewListUnsupportedVersionFaultFault")]
        ClientView[] GetClientViewList(int serverId);

        [OperationContract(Action = "urn:Server1/GetClientViewList", ReplyAction = "urn:Server1/GetClientViewListResponse")]
        System.Threading.Tasks.Task<ClientView[]> GetClientViewListAsync(int serverId);

        [OperationContract(Action = "urn:Server1/DashboardSettingsRead", ReplyAction = "urn:Server1/DashboardSettingsReadResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DashboardSettingsReadUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DashboardSettingsReadSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DashboardSettingsReadUnsupportedVersionFaultFault")]
        DashboardSettings DashboardSettingsRead();

        [OperationContract(Action = "urn:Server1/DashboardSettingsRead", ReplyAction = "urn:Server1/DashboardSettingsReadResponse")]
        System.Threading.Tasks.Task<DashboardSettings> DashboardSettingsReadAsync();

        [OperationContract(Action = "urn:Server1/DashboardSettingsUpdate", ReplyAction = "urn:Server1/DashboardSettingsUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DashboardSettingsUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DashboardSettingsUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DashboardSettingsUpdateUnsupportedVersionFaultFault")]
        void DashboardSettingsUpdate(DashboardSettings settings);

        [OperationContract(Action = "urn:Server1/DashboardSettingsUpdate", ReplyAction = "urn:Server1/DashboardSettingsUpdateResponse")]
        System.Threading.Tasks.Task DashboardSettingsUpdateAsync(DashboardSettings settings);

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsRead", ReplyAction = "urn:Server1/ExportUNCPathSettingsReadResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportUNCPathSettingsReadUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportUNCPathSettingsReadSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportUNCPathSettingsReadUnsupportedVersionFaultFault")]
        ExportUNCPathSettings ExportUNCPathSettingsRead();

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsRead", ReplyAction = "urn:Server1/ExportUNCPathSettingsReadResponse")]
        System.Threading.Tasks.Task<ExportUNCPathSettings> ExportUNCPathSettingsReadAsync();

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsUpdate", ReplyAction = "urn:Server1/ExportUNCPathSettingsUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportUNCPathSettingsUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportUNCPathSettingsUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportUNCPathSettingsUpdateUnsupportedVersionFaultFault")]
        void ExportUNCPathSettingsUpdate(ExportUNCPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportUNCPathSettingsUpdate", ReplyAction = "urn:Server1/ExportUNCPathSettingsUpdateResponse")]
        System.Threading.Tasks.Task ExportUNCPathSettingsUpdateAsync(ExportUNCPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsRead", ReplyAction = "urn:Server1/ExportProviderPathSettingsReadResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportProviderPathSettingsReadUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportProviderPathSettingsReadSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportProviderPathSettingsReadUnsupportedVersionFaultFault")]
        ExportProviderPathSettings ExportProviderPathSettingsRead();

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsRead", ReplyAction = "urn:Server1/ExportProviderPathSettingsReadResponse")]
        System.Threading.Tasks.Task<ExportProviderPathSettings> ExportProviderPathSettingsReadAsync();

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsUpdate", ReplyAction = "urn:Server1/ExportProviderPathSettingsUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportProviderPathSettingsUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportProviderPathSettingsUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportProviderPathSettingsUpdateUnsupportedVersionFaultFault")]
        void ExportProviderPathSettingsUpdate(ExportProviderPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsUpdate", ReplyAction = "urn:Server1/ExportProviderPathSettingsUpdateResponse")]
        System.Threading.Tasks.Task ExportProviderPathSettingsUpdateAsync(ExportProviderPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsTest", ReplyAction = "urn:Server1/ExportProviderPathSettingsTestResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ExportProviderPathSettingsTestUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ExportProviderPathSettingsTestSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ExportProviderPathSettingsTestUnsupportedVersionFaultFault")]
        ResponseDefault ExportProviderPathSettingsTest(ExportProviderPathSettings settings);

        [OperationContract(Action = "urn:Server1/ExportProviderPathSettingsTest", ReplyAction = "urn:Server1/ExportProviderPathSettingsTestResponse")]
        System.Threading.Tasks.Task<ResponseDefault> ExportProviderPathSettingsTestAsync(ExportProviderPathSettings settings);

        [OperationContract(Action = "urn:Server1/GetDatabaseOperationList", ReplyAction = "urn:Server1/GetDatabaseOperationListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDatabaseOperationListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDatabaseOperationListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDatabaseOperationListUnsupportedVersionFaultFault")]
        DatabaseOperation[] GetDatabaseOperationList(string commandType, EStatusCode statusCode, ESchedulingStatus isScheduled);

        [OperationContract(Action = "urn:Server1/GetDatabaseOperationList", ReplyAction = "urn:Server1/GetDatabaseOperationListResponse")]
        System.Threading.Tasks.Task<DatabaseOperation[]> GetDatabaseOperationListAsync(string commandType, EStatusCode statusCode, ESchedulingStatus isScheduled);

        [OperationContract(Action = "urn:Server1/CancelRequest", ReplyAction = "urn:Server1/CancelRequestResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelRequestUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelRequestSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelRequestUnsupportedVersionFaultFault")]
        void CancelRequest(int[] requestIds);

        [OperationContract(Action = "urn:Server1/CancelRequest", ReplyAction = "urn:Server1/CancelRequestResponse")]
        System.Threading.Tasks.Task CancelRequestAsync(int[] requestIds);

        [OperationContract(Action = "urn:Server1/GetBackupProductList", ReplyAction = "urn:Server1/GetBackupProductListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductListUnsupportedVersionFaultFault")]
        BackupProduct[] GetBackupProductList();

        [OperationContract(Action = "urn:Server1/GetBackupProductList", ReplyAction = "urn:Server1/GetBackupProductListResponse")]
        System.Threading.Tasks.Task<BackupProduct[]> GetBackupProductListAsync();

        [OperationContract(Action = "urn:Server1/GetBackupProductById", ReplyAction = "urn:Server1/GetBackupProductByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductByIdUnsupportedVersionFaultFault")]
        BackupProduct GetBackupProductById(int productId);

        [OperationContract(Action = "urn:Server1/GetBackupProductById", ReplyAction = "urn:Server1/GetBackupProductByIdResponse")]
        System.Threading.Tasks.Task<BackupProduct> GetBackupProductByIdAsync(int productId);

        [OperationContract(Action = "urn:Server1/GetBackupProductByServerId", ReplyAction = "urn:Server1/GetBackupProductByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductByServerIdUnsupportedVersionFaultFault")]
        BackupProduct GetBackupProductByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/GetBackupProductByServerId", ReplyAction = "urn:Server1/GetBackupProductByServerIdResponse")]
        System.Threading.Tasks.Task<BackupProduct> GetBackupProductByServerIdAsync(int serverId);

        [OperationContract(Action = "urn:Server1/GetServerUpdateTypesByProductId", ReplyAction = "urn:Server1/GetServerUpdateTypesByProductIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerUpdateTypesByProductIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerUpdateTypesByProductIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerUpdateTypesByProductIdUnsupportedVersionFaultFault")]
        string[] GetServerUpdateTypesByProductId(int productId);

        [OperationContract(Action = "urn:Server1/GetServerUpdateTypesByProductId", ReplyAction = "urn:Server1/GetServerUpdateTypesByProductIdResponse")]
        System.Threading.Tasks.Task<string[]> GetServerUpdateTypesByProductIdAsync(int productId);

        [OperationContract(Action = "urn:Server1/GetBackupProductsByServerIds", ReplyAction = "urn:Server1/GetBackupProductsByServerIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetBackupProductsByServerIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetBackupProductsByServerIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetBackupProductsByServerIdsUnsupportedVersionFaultFault")]
        BackupProduct[] GetBackupProductsByServerIds(int[] list);

        [OperationContract(Action = "urn:Server1/GetBackupProductsByServerIds", ReplyAction = "urn:Server1/GetBackupProductsByServerIdsResponse")]
        System.Threading.Tasks.Task<BackupProduct[]> GetBackupProductsByServerIdsAsync(int[] list);

        [OperationContract(Action = "urn:Server1/GetXMLPropertiesDefinitionByProductId", ReplyAction = "urn:Server1/GetXMLPropertiesDefinitionByProductIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetXMLPropertiesDefinitionByProductIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetXMLPropertiesDefinitionByProductIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetXMLPropertiesDefinitionByProductIdUnsupportedVersionFaultFault")]
        string GetXMLPropertiesDefinitionByProductId(int productId);

        [OperationContract(Action = "urn:Server1/GetXMLPropertiesDefinitionByProductId", ReplyAction = "urn:Server1/GetXMLPropertiesDefinitionByProductIdResponse")]
        System.Threading.Tasks.Task<string> GetXMLPropertiesDefinitionByProductIdAsync(int productId);

        [OperationContract(Action = "urn:Server1/GetAllPossibleTypesOfUpdate", ReplyAction = "urn:Server1/GetAllPossibleTypesOfUpdateResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllPossibleTypesOfUpdateUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllPossibleTypesOfUpdateSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllPossibleTypesOfUpdateUnsupportedVersionFaultFault")]
        string[] GetAllPossibleTypesOfUpdate();

        [OperationContract(Action = "urn:Server1/GetAllPossibleTypesOfUpdate", ReplyAction = "urn:Server1/GetAllPossibleTypesOfUpdateResponse")]
        System.Threading.Tasks.Task<string[]> GetAllPossibleTypesOfUpdateAsync();

        [OperationContract(Action = "urn:Server1/GetDUSList", ReplyAction = "urn:Server1/GetDUSListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSListUnsupportedVersionFaultFault")]
        DUS[] GetDUSList();

        [OperationContract(Action = "urn:Server1/GetDUSList", ReplyAction = "urn:Server1/GetDUSListResponse")]
        System.Threading.Tasks.Task<DUS[]> GetDUSListAsync();

        [OperationContract(Action = "urn:Server1/GetDUSListForProducts", ReplyAction = "urn:Server1/GetDUSListForProductsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSListForProductsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSListForProductsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSListForProductsUnsupportedVersionFaultFault")]
        DUS[] GetDUSListForProducts(int[] productIds);

        [OperationContract(Action = "urn:Server1/GetDUSListForProducts", ReplyAction = "urn:Server1/GetDUSListForProductsResponse")]
        System.Threading.Tasks.Task<DUS[]> GetDUSListForProductsAsync(int[] productIds);

        [OperationContract(Action = "urn:Server1/GetDUSByServerId", ReplyAction = "urn:Server1/GetDUSByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSByServerIdUnsupportedVersionFaultFault")]
        DUS GetDUSByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/GetDUSByServerId", ReplyAction = "urn:Server1/GetDUSByServerIdResponse")]
        System.Threading.Tasks.Task<DUS> GetDUSByServerIdAsync(int serverId);

        [OperationContract(Action = "urn:Server1/AddDUSRDC", ReplyAction = "urn:Server1/AddDUSRDCResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddDUSRDCUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddDUSRDCSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddDUSRDCUnsupportedVersionFaultFault")]
        EDBResult AddDUSRDC(DUS dusRDC);

        [OperationContract(Action = "urn:Server1/AddDUSRDC", ReplyAction = "urn:Server1/AddDUSRDCResponse")]
        System.Threading.Tasks.Task<EDBResult> AddDUSRDCAsync(DUS dusRDC);

        [OperationContract(Action = "urn:Server1/UpdateDUSRDC", ReplyAction = "urn:Server1/UpdateDUSRDCResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/UpdateDUSRDCUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/UpdateDUSRDCSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/UpdateDUSRDCUnsupportedVersionFaultFault")]
        EDBResult UpdateDUSRDC(DUS dusRDC);

        [OperationContract(Action = "urn:Server1/UpdateDUSRDC", ReplyAction = "urn:Server1/UpdateDUSRDCResponse")]
        System.Threading.Tasks.Task<EDBResult> UpdateDUSRDCAsync(DUS dusRDC);

        [OperationContract(Action = "urn:Server1/GetDUSByHostId", ReplyAction = "urn:Server1/GetDUSByHostIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDUSByHostIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDUSByHostIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDUSByHostIdUnsupportedVersionFaultFault")]
        DUS GetDUSByHostId(int hostId);

        [OperationContract(Action = "urn:Server1/GetDUSByHostId", ReplyAction = "urn:Server1/GetDUSByHostIdResponse")]
        System.Threading.Tasks.Task<DUS> GetDUSByHostIdAsync(int hostId);

        [OperationContract(Action = "urn:Server1/ToggleDUSRDC", ReplyAction = "urn:Server1/ToggleDUSRDCResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/ToggleDUSRDCUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/ToggleDUSRDCSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/ToggleDUSRDCUnsupportedVersionFaultFault")]
        EDBResult ToggleDUSRDC(bool enable, int[] hostIds);

        [OperationContract(Action = "urn:Server1/ToggleDUSRDC", ReplyAction = "urn:Server1/ToggleDUSRDCResponse")]
        System.Threading.Tasks.Task<EDBResult> ToggleDUSRDCAsync(bool enable, int[] hostIds);

        [OperationContract(Action = "urn:Server1/PushNotificationPackage", ReplyAction = "urn:Server1/PushNotificationPackageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PushNotificationPackageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PushNotificationPackageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PushNotificationPackageUnsupportedVersionFaultFault")]
        EDBResult PushNotificationPackage(int hostNodeId, int packageId, System.DateTime startDatetime);

        [OperationContract(Action = "urn:Server1/PushNotificationPackage", ReplyAction = "urn:Server1/PushNotificationPackageResponse")]
        System.Threading.Tasks.Task<EDBResult> PushNotificationPackageAsync(int hostNodeId, int packageId, System.DateTime startDatetime);

        [OperationContract(Action = "urn:Server1/CancelPackage", ReplyAction = "urn:Server1/CancelPackageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/CancelPackageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/CancelPackageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/CancelPackageUnsupportedVersionFaultFault")]
        EDBResult CancelPackage(int packageId, int destinationHostNodeId);

        [OperationContract(Action = "urn:Server1/CancelPackage", ReplyAction = "urn:Server1/CancelPackageResponse")]
        System.Threading.Tasks.Task<EDBResult> CancelPackageAsync(int packageId, int destinationHostNodeId);

        [OperationContract(Action = "urn:Server1/PushChangeRdcsStatusNotification", ReplyAction = "urn:Server1/PushChangeRdcsStatusNotificationResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PushChangeRdcsStatusNotificationUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PushChangeRdcsStatusNotificationSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PushChangeRdcsStatusNotificationUnsupportedVersionFaultFault")]
        EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid);

        [OperationContract(Action = "urn:Server1/PushChangeRdcsStatusNotification", ReplyAction = "urn:Server1/PushChangeRdcsStatusNotificationResponse")]
        System.Threading.Tasks.Task<EDBResult> PushChangeRdcsStatusNotificationAsync(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType, string userSid);

        [OperationContract(Action = "urn:Server1/GetLatestDcfuRdcPackage", ReplyAction = "urn:Server1/GetLatestDcfuRdcPackageResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetLatestDcfuRdcPackageUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetLatestDcfuRdcPackageSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetLatestDcfuRdcPackageUnsupportedVersionFaultFault")]
        Package GetLatestDcfuRdcPackage();

        [OperationContract(Action = "urn:Server1/GetLatestDcfuRdcPackage", ReplyAction = "urn:Server1/GetLatestDcfuRdcPackageResponse")]
        System.Threading.Tasks.Task<Package> GetLatestDcfuRdcPackageAsync();

        [OperationContract(Action = "urn:Server1/GetRdcUpgradePackageList", ReplyAction = "urn:Server1/GetRdcUpgradePackageListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetRdcUpgradePackageListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetRdcUpgradePackageListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetRdcUpgradePackageListUnsupportedVersionFaultFault")]
        Package[] GetRdcUpgradePackageList();

        [OperationContract(Action = "urn:Server1/GetRdcUpgradePackageList", ReplyAction = "urn:Server1/GetRdcUpgradePackageListResponse")]
        System.Threading.Tasks.Task<Package[]> GetRdcUpgradePackageListAsync();

        [OperationContract(Action = "urn:Server1/GetDcfuExchangePackagesList", ReplyAction = "urn:Server1/GetDcfuExchangePackagesListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDcfuExchangePackagesListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDcfuExchangePackagesListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDcfuExchangePackagesListUnsupportedVersionFaultFault")]
        DcfuExchangePackage[] GetDcfuExchangePackagesList();

        [OperationContract(Action = "urn:Server1/GetDcfuExchangePackagesList", ReplyAction = "urn:Server1/GetDcfuExchangePackagesListResponse")]
        System.Threading.Tasks.Task<DcfuExchangePackage[]> GetDcfuExchangePackagesListAsync();

        [OperationContract(Action = "urn:Server1/GetServerSchedule", ReplyAction = "urn:Server1/GetServerScheduleResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerScheduleUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerScheduleSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerScheduleUnsupportedVersionFaultFault")]
        ServerSchedule[] GetServerSchedule(int serverId, string commandType);

        [OperationContract(Action = "urn:Server1/GetServerSchedule", ReplyAction = "urn:Server1/GetServerScheduleResponse")]
        System.Threading.Tasks.Task<ServerSchedule[]> GetServerScheduleAsync(int serverId, string commandType);

        [OperationContract(Action = "urn:Server1/GetServerSchedulesByServerIds", ReplyAction = "urn:Server1/GetServerSchedulesByServerIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetServerSchedulesByServerIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetServerSchedulesByServerIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetServerSchedulesByServerIdsUnsupportedVersionFaultFault")]
        ServerSchedule[] GetServerSchedulesByServerIds(string commandType, int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetServerSchedulesByServerIds", ReplyAction = "urn:Server1/GetServerSchedulesByServerIdsResponse")]
        System.Threading.Tasks.Task<ServerSchedule[]> GetServerSchedulesByServerIdsAsync(string commandType, int[] serverIds);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupById", ReplyAction = "urn:Server1/GetScheduleGroupByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupByIdUnsupportedVersionFaultFault")]
        ScheduleGroup GetScheduleGroupById(int groupId);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupById", ReplyAction = "urn:Server1/GetScheduleGroupByIdResponse")]
        System.Threading.Tasks.Task<ScheduleGroup> GetScheduleGroupByIdAsync(int groupId);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupByName", ReplyAction = "urn:Server1/GetScheduleGroupByNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupByNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupByNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupByNameUnsupportedVersionFaultFault")]
        ScheduleGroup GetScheduleGroupByName(string scheduleName);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupByName", ReplyAction = "urn:Server1/GetScheduleGroupByNameResponse")]
        System.Threading.Tasks.Task<ScheduleGroup> GetScheduleGroupByNameAsync(string scheduleName);

        [OperationContract(Action = "urn:Server1/SaveScheduleGroup", ReplyAction = "urn:Server1/SaveScheduleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SaveScheduleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SaveScheduleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SaveScheduleGroupUnsupportedVersionFaultFault")]
        SaveScheduleGroupResponse SaveScheduleGroup(SaveScheduleGroupRequest request);

        [OperationContract(Action = "urn:Server1/SaveScheduleGroup", ReplyAction = "urn:Server1/SaveScheduleGroupResponse")]
        System.Threading.Tasks.Task<SaveScheduleGroupResponse> SaveScheduleGroupAsync(SaveScheduleGroupRequest request);

        [OperationContract(Action = "urn:Server1/DeleteScheduleGroup", ReplyAction = "urn:Server1/DeleteScheduleGroupResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/DeleteScheduleGroupUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/DeleteScheduleGroupSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/DeleteScheduleGroupUnsupportedVersionFaultFault")]
        EDBResult DeleteScheduleGroup(int groupId);

        [OperationContract(Action = "urn:Server1/DeleteScheduleGroup", ReplyAction = "urn:Server1/DeleteScheduleGroupResponse")]
        System.Threading.Tasks.Task<EDBResult> DeleteScheduleGroupAsync(int groupId);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupViewList", ReplyAction = "urn:Server1/GetScheduleGroupViewListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupViewListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupViewListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupViewListUnsupportedVersionFaultFault")]
        ScheduleGroupView[] GetScheduleGroupViewList(EScheduleGroupType type);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupViewList", ReplyAction = "urn:Server1/GetScheduleGroupViewListResponse")]
        System.Threading.Tasks.Task<ScheduleGroupView[]> GetScheduleGroupViewListAsync(EScheduleGroupType type);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupList", ReplyAction = "urn:Server1/GetScheduleGroupListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetScheduleGroupListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetScheduleGroupListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetScheduleGroupListUnsupportedVersionFaultFault")]
        ScheduleGroupForDisplay[] GetScheduleGroupList(EScheduleGroupType type, bool showUnscheduled);

        [OperationContract(Action = "urn:Server1/GetScheduleGroupList", ReplyAction = "urn:Server1/GetScheduleGroupListResponse")]
        System.Threading.Tasks.Task<ScheduleGroupForDisplay[]> GetScheduleGroupListAsync(EScheduleGroupType type, bool showUnscheduled);

        [OperationContract(Action = "urn:Server1/AssignScheduleGroupToMultipleServers", ReplyAction = "urn:Server1/AssignScheduleGroupToMultipleServersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AssignScheduleGroupToMultipleServersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AssignScheduleGroupToMultipleServersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AssignScheduleGroupToMultipleServersUnsupportedVersionFaultFault")]
        EDBResult AssignScheduleGroupToMultipleServers(int scheduleGroupId, System.Collections.Generic.Dictionary<string, int[]> servers);

        [OperationContract(Action = "urn:Server1/AssignScheduleGroupToMultipleServers", ReplyAction = "urn:Server1/AssignScheduleGroupToMultipleServersResponse")]
        System.Threading.Tasks.Task<EDBResult> AssignScheduleGroupToMultipleServersAsync(int scheduleGroupId, System.Collections.Generic.Dictionary<string, int[]> servers);

        [OperationContract(Action = "urn:Server1/GetDatabaseMaintenanceScheduleIds", ReplyAction = "urn:Server1/GetDatabaseMaintenanceScheduleIdsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetDatabaseMaintenanceScheduleIdsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetDatabaseMaintenanceScheduleIdsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetDatabaseMaintenanceScheduleIdsUnsupportedVersionFaultFault")]
        int[] GetDatabaseMaintenanceScheduleIds();

        [OperationContract(Action = "urn:Server1/GetDatabaseMaintenanceScheduleIds", ReplyAction = "urn:Server1/GetDatabaseMaintenanceScheduleIdsResponse")]
        System.Threading.Tasks.Task<int[]> GetDatabaseMaintenanceScheduleIdsAsync();

        [OperationContract(Action = "urn:Server1/PauseResumeAllSchedules", ReplyAction = "urn:Server1/PauseResumeAllSchedulesResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/PauseResumeAllSchedulesUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/PauseResumeAllSchedulesSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/PauseResumeAllSchedulesUnsupportedVersionFaultFault")]
        PauseResumeScheduleResult PauseResumeAllSchedules();

        [OperationContract(Action = "urn:Server1/PauseResumeAllSchedules", ReplyAction = "urn:Server1/PauseResumeAllSchedulesResponse")]
        System.Threading.Tasks.Task<PauseResumeScheduleResult> PauseResumeAllSchedulesAsync();

        [OperationContract(Action = "urn:Server1/GetTimeZoneInfoById", ReplyAction = "urn:Server1/GetTimeZoneInfoByIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneInfoByIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneInfoByIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneInfoByIdUnsupportedVersionFaultFault")]
        System.TimeZoneInfo GetTimeZoneInfoById(int timezoneId);

        [OperationContract(Action = "urn:Server1/GetTimeZoneInfoById", ReplyAction = "urn:Server1/GetTimeZoneInfoByIdResponse")]
        System.Threading.Tasks.Task<System.TimeZoneInfo> GetTimeZoneInfoByIdAsync(int timezoneId);

        [OperationContract(Action = "urn:Server1/GetTimeZoneList", ReplyAction = "urn:Server1/GetTimeZoneListResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneListUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneListSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneListUnsupportedVersionFaultFault")]
        TimeZone[] GetTimeZoneList();

        [OperationContract(Action = "urn:Server1/GetTimeZoneList", ReplyAction = "urn:Server1/GetTimeZoneListResponse")]
        System.Threading.Tasks.Task<TimeZone[]> GetTimeZoneListAsync();

        [OperationContract(Name = "GetTimeZoneListWithParam", Action = "urn:Server1/GetTimeZoneListWithParam", ReplyAction = "urn:Server1/GetTimeZoneListWithParamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneListWithParamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneListWithParamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneListWithParamUnsupportedVersionFaultFault")]
        TimeZone[] GetTimeZoneListWithParam(bool getLogicalTimeZones);

        [OperationContract(Action = "urn:Server1/GetTimeZoneListWithParam", ReplyAction = "urn:Server1/GetTimeZoneListWithParamResponse")]
        System.Threading.Tasks.Task<TimeZone[]> GetTimeZoneListWithParamAsync(bool getLogicalTimeZones);

        [OperationContract(Action = "urn:Server1/GetTimeZoneByServerId", ReplyAction = "urn:Server1/GetTimeZoneByServerIdResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetTimeZoneByServerIdUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetTimeZoneByServerIdSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetTimeZoneByServerIdUnsupportedVersionFaultFault")]
        TimeZone GetTimeZoneByServerId(int serverId);

        [OperationContract(Action = "urn:Server1/GetTimeZoneByServerId", ReplyAction = "urn:Server1/GetTimeZoneByServerIdResponse")]
        System.Threading.Tasks.Task<TimeZone> GetTimeZoneByServerIdAsync(int serverId);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomizationSettings", ReplyAction = "urn:Server1/SetDashboardCustomizationSettingsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SetDashboardCustomizationSettingsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SetDashboardCustomizationSettingsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SetDashboardCustomizationSettingsUnsupportedVersionFaultFault")]
        void SetDashboardCustomizationSettings(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings);

        [OperationContract(Action = "urn:Server1/SetDashboardCustomizationSettings", ReplyAction = "urn:Server1/SetDashboardCustomizationSettingsResponse")]
        System.Threading.Tasks.Task SetDashboardCustomizationSettingsAsync(DashboardCustomization settings, DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings);

        [OperationContract(Action = "urn:Server1/SendEmailWithPdfInBase64Format", ReplyAction = "urn:Server1/SendEmailWithPdfInBase64FormatResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/SendEmailWithPdfInBase64FormatUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/SendEmailWithPdfInBase64FormatSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/SendEmailWithPdfInBase64FormatUnsupportedVersionFaultFault")]
        ResponseDefault SendEmailWithPdfInBase64Format(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/SendEmailWithPdfInBase64Format", ReplyAction = "urn:Server1/SendEmailWithPdfInBase64FormatResponse")]
        System.Threading.Tasks.Task<ResponseDefault> SendEmailWithPdfInBase64FormatAsync(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid);

        [OperationContract(Action = "urn:Server1/GetUIXMLMetadata", ReplyAction = "urn:Server1/GetUIXMLMetadataResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUIXMLMetadataUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUIXMLMetadataSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUIXMLMetadataUnsupportedVersionFaultFault")]
        string GetUIXMLMetadata();

        [OperationContract(Action = "urn:Server1/GetUIXMLMetadata", ReplyAction = "urn:Server1/GetUIXMLMetadataResponse")]
        System.Threading.Tasks.Task<string> GetUIXMLMetadataAsync();

        [OperationContract(Action = "urn:Server1/IsAdmin", ReplyAction = "urn:Server1/IsAdminResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/IsAdminUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/IsAdminSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/IsAdminUnsupportedVersionFaultFault")]
        bool IsAdmin();

        [OperationContract(Action = "urn:Server1/IsAdmin", ReplyAction = "urn:Server1/IsAdminResponse")]
        System.Threading.Tasks.Task<bool> IsAdminAsync();

        [OperationContract(Action = "urn:Server1/GetAllGroups", ReplyAction = "urn:Server1/GetAllGroupsResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetAllGroupsUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetAllGroupsSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetAllGroupsUnsupportedVersionFaultFault")]
        GroupInfo[] GetAllGroups();

        [OperationContract(Action = "urn:Server1/GetAllGroups", ReplyAction = "urn:Server1/GetAllGroupsResponse")]
        System.Threading.Tasks.Task<GroupInfo[]> GetAllGroupsAsync();

        [OperationContract(Action = "urn:Server1/GetUsersByGroupName", ReplyAction = "urn:Server1/GetUsersByGroupNameResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/GetUsersByGroupNameUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/GetUsersByGroupNameSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/GetUsersByGroupNameUnsupportedVersionFaultFault")]
        AppServer.DataContracts.UserInfo[] GetUsersByGroupName(string groupName);

        [OperationContract(Action = "urn:Server1/GetUsersByGroupName", ReplyAction = "urn:Server1/GetUsersByGroupNameResponse")]
        System.Threading.Tasks.Task<AppServer.DataContracts.UserInfo[]> GetUsersByGroupNameAsync(string groupName);

        [OperationContract(Action = "urn:Server1/AddUsers", ReplyAction = "urn:Server1/AddUsersResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Server1/AddUsersUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Server1/AddUsersSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Server1/AddUsersUnsupportedVersionFaultFault")]
        void AddUsers(string groupName, AppServer.DataContracts.UserInfo[] users);

        [OperationContract(Action = "urn:Server1/AddUsers", ReplyAction = "urn:Server1/AddUsersResponse")]
        System.Threading.Tasks.Task AddUsersAsync(string groupName, AppServer.DataContracts.UserInfo[] users);

    }
    
    [ServiceContract(Name = "Reports", Namespace = "", ConfigurationName = "PelroRix.Reports")]
    public interface Reports {
        
        [OperationContract(Action = "urn:Reports/GetReportDataStream", ReplyAction = "urn:Reports/GetReportDataStreamResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Reports/GetReportDataStreamUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Reports/GetReportDataStreamSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Reports/GetReportDataStreamUnsupportedVersionFaultFault")]
        Stream GetReportDataStream(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid, string[] savedReport);
        
        [OperationContract(Action = "urn:Reports/GetReportDataStream", ReplyAction = "urn:Reports/GetReportDataStreamResponse")]
        Task<Stream> GetReportDataStreamAsync(Guid reportGuid, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid, string[] savedReport);
        
        [OperationContract(Action = "urn:Reports/CancelReport", ReplyAction = "urn:Reports/CancelReportResponse")]
        [FaultContract(typeof(UnauthorizedFault), Action = "urn:Reports/CancelReportUnauthorizedFaultFault")]
        [FaultContract(typeof(SQLServerFault), Action = "urn:Reports/CancelReportSQLServerFaultFault")]
        [FaultContract(typeof(UnsupportedVersionFault), Action = "urn:Reports/CancelReportUnsupportedVersionFaultFault")]
        bool CancelReport(Guid operationGuid);
        
        [OperationContract(Action = "urn:Reports/CancelReport", ReplyAction = "urn:Reports/CancelReportResponse")]
        Task<bool> CancelReportAsync(Guid operationGuid);
    }

    // The operations with a ref parameter, as the proxy sends them: wrapped messages named as the contract's
    // operation, parameter and result.
    [MessageContract(WrapperName = "AddZone", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZoneRequest {
        [MessageBodyMember(Name = "zone", Namespace = "", Order = 0)]
        public AppServer.DataContracts.Zone type;
    }
    
    [MessageContract(WrapperName = "AddZoneResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddZoneResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddZoneResult;
        
        [MessageBodyMember(Name = "zone", Namespace = "", Order = 1)]
        public AppServer.DataContracts.Zone type;
    }
    
    [MessageContract(WrapperName = "AddServerGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddServerGroupRequest {
        [MessageBodyMember(Name = "servergroup", Namespace = "", Order = 0)]
        public ServerGroup type;
    }
    
    [MessageContract(WrapperName = "AddServerGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class AddServerGroupResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult AddServerGroupResult;
        
        [MessageBodyMember(Name = "servergroup", Namespace = "", Order = 1)]
        public ServerGroup type;
    }
    
    [MessageContract(WrapperName = "SaveScheduleGroup", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveScheduleGroupRequest {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public ScheduleGroup sg;
    }
    
    [MessageContract(WrapperName = "SaveScheduleGroupResponse", WrapperNamespace = "", IsWrapped = true)]
    public partial class SaveScheduleGroupResponse {
        [MessageBodyMember(Namespace = "", Order = 0)]
        public EDBResult SaveScheduleGroupResult;
        
        [MessageBodyMember(Namespace = "", Order = 1)]
        public ScheduleGroup sg;
    }
}
