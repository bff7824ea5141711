// Data types the Server1 contract names, written from their callers in this project; the enums carry the members
// of the product's own enums of the same name (023 Common.Enums, 118 AppServer.DataContracts, 097 BLL).
namespace AppServerReference {
    public partial class Activity { }
    public partial class AddServerGroupRequest { }
    public partial class AddServerGroupResponse { }
    public partial class AddZoneRequest { }
    public partial class AddZoneResponse { }
    public partial class AdditionalInfoExportReport { }
    public partial class AdminCustomSqlSettings { }
    public partial class AdminTagReportEntity { }
    public partial class Alert { }
    public partial class AlertConfig { }
    public partial class AlertConfigType { }
    public partial class AlertOutcomeType { }
    public partial class Annotation { }
    public partial class ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType { }
    public partial class ArrayOfKeyValueOfguidstringKeyValueOfguidstring { }
    public partial class ArrayOfKeyValueOfstringArrayOfAssignedItemMIK_P8A7eKeyValueOfstringArrayOfAssignedItemMIK_P8A7e { }
    public partial class ArrayOfKeyValueOfstringArrayOfintty7Ep6D1KeyValueOfstringArrayOfintty7Ep6D1 { }
    public partial class ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e { }
    public partial class ArrayOfXElement { }
    public partial class AuditLogChange { }
    public partial class AwsMeteringStatus { }
    public partial class BackupProduct { }
    public partial class BackupServerZoningAssignment { }
    public partial class CallbackInfo { }
    public partial class Client { }
    public partial class ClientIgnore { }
    public partial class ClientListSerialized { }
    public partial class ClientView { }
    public partial class ClientZone { }
    public partial class CmdbPartialClient { }
    public partial class ColumnInfo { }
    public partial class CommandType { }
    public partial class CustomReportType { }
    public partial class CustomReportTypeRaw { }
    public partial class Dashboard { }
    public partial class DashboardCustomization { }
    public partial class DashboardCustomizationDefault { }
    public partial class DashboardDTO { }
    public partial class DashboardEmailingSchedule { }
    public partial class DashboardInfo { }
    public partial class DashboardListResponse { }
    public partial class DashboardScheduleRequestDTO { }
    public partial class DashboardSettings { }
    public partial class DataCollectorSettings { }
    public partial class DatabaseOperation { }
    public partial class DriverDTO { }
    public enum EAltaVexExportType { htm = 1, csv = 2 }
    public enum EAuditLogActionType { Add = 1, ADD = Add, Create = Add, eCreate = Add, Insert = Add, AddEntity = Add, AddedEntity = Add, Delete = 2, DELETE = Delete, eDelete = Delete, DeleteEntity = Delete, Update = 3, Edit = Update, EDIT = Update, eUpdate = Update, Change = Update, EditEntity = Update, UpdatedEntity = Update }
    public enum EAuditLogEntityType { ACCESS_USER_MGMT = 1, Client = 2, Server = 3, SERVER = Server, ServerGroups = 4, Rule = 5, eRuleGroup = 6, TargetRenamingRule = 7, ClientRangeIgnore = 8, AlertConfig = 9, EmailBloc = 10, EmailingSchedule = 11, SavedReport = 12, Tag = 13, DeviceUpdateServer = 14, BackupServerZoningAssignment = 15, SnowInstanceApiConnection = 16, ProductKey = 17, Settings = 18 }
    public enum EDBResult { Success = 0, SUCCESS = Success, OK = Success, eOK = Success, dbSuccess = Success, DB_OK = Success, DB_EXECUTION_SUCCESS = Success, RECORDOK = Success, NONE = Success, Failure = 2, FAILURE = Failure, Fail = Failure, Failed = Failure, dbFailure = Failure, Error = Failure, ERROR = Failure, SPError = Failure, INVALID_PARAMETER = Failure, DB_EXECUTION_FAILURE = Failure, Failed_Add = Failure, InsertFailed = Failure, UpdateFailed = Failure, DB_NO_PERMISSION_TO_DELETE = 3, NameCollision = 5, DB_NAME_COLLISION = NameCollision, ServerAlreadyInQueue = NameCollision, ITEM_ALREADY_EXISTS = 6, DuplicateKey = ITEM_ALREADY_EXISTS, Failed_Add_Relation_Changed = ITEM_ALREADY_EXISTS, DOES_NOT_EXIST_FAILURE = 7, Failed_Update = DOES_NOT_EXIST_FAILURE, RoleNotExists = DOES_NOT_EXIST_FAILURE, ERROR_DB = 9, UNKNOWN_ERROR = ERROR_DB, EXCEPTION = ERROR_DB, INVALID_CALL_FAILURE = 11, Failed_Delete = INVALID_CALL_FAILURE, InvaildReportSet = INVALID_CALL_FAILURE, DUSNotEnabled = 12 }
    public enum ERemoteDcsActionType { Disable = 0, Enable = 1 }
    public enum ERole { None = 0, Administrator = 1, Operator = 2, StandardUser = 3, RestrictedUser = 4 }
    public enum ERunMetricsResult { Failure = 0, GeneralFailure = Failure, NotRun = Failure, Disabled = 1, PMMetricsDisabled = Disabled, TelemetryDisabled = Disabled, Success = 2 }
    public enum EScheduleFrequency { eHourly = 0, eDaily = 1, eMonthly = 2, eQuarterly = 3, eInterval = 4, Daily = eHourly, Weekly = eDaily, Monthly = eMonthly, Quarterly = eQuarterly, Minutes = eInterval }
    public enum EScheduleGroupHours { None = 0, Zero = 1 << 0, One = 1 << 1, Two = 1 << 2, Three = 1 << 3, Four = 1 << 4, Five = 1 << 5, Six = 1 << 6, Seven = 1 << 7, Eight = 1 << 8, Nine = 1 << 9, Ten = 1 << 10, Eleven = 1 << 11, Twelve = 1 << 12, Thirteen = 1 << 13, Fourteen = 1 << 14, Fifteen = 1 << 15, Sixteen = 1 << 16, Seventeen = 1 << 17, Eighteen = 1 << 18, Nineteen = 1 << 19, Twenty = 1 << 20, TwentyOne = 1 << 21, TwentyTwo = 1 << 22, TwentyThree = 1 << 23 }
    public enum EScheduleGroupType { RunCommand = 0, Daily = 1 }
    public enum EScheduleGroupWeekDayWeekOfMonth { Undefined = 0, First = 1, Second = 2, Third = 3, Fourth = 4, Last = 5 }
    public enum EScheduleGroupWeekDays { Undefined = 0, Monday = 1 << 0, Tuesday = 1 << 1, Wednesday = 1 << 2, Thursday = 1 << 3, Friday = 1 << 4, Saturday = 1 << 5, Sunday = 1 << 6, Alldays = Monday | Tuesday | Wednesday | Thursday | Friday | Saturday | Sunday }
    public enum ESchedulePriority { Low = 1, Normal = 2, High = 3 }
    public enum ESchedulingStatus { All = -1, NotScheduled = 0, Scheduled = 1 }
    public enum EStatusCode { Successful = 0, InProgress = 1, Failed = 2, Pending = 3, Unscheduled = 4, Aborting = 5, NeverProcessed = 6 }
    public enum EUserZoneAssignmentType { None = 0, InChargeOf = 1, InChargeOfZoneSubtree = 2, InChargeOfZoneOnly = 3, Include = InChargeOf, IncludeAll = InChargeOfZoneSubtree, Exclude = InChargeOfZoneOnly }
    public enum EZipEmailFileLimits { Always = 0, Over_500_MB = 500, Over_1000_MB = 1000, Over_2000_MB = 2000, Over_5000_MB = 5000, Never = -1 }
    public partial class EmailBloc { }
    public enum EnumExportProviderConfiguration { NONE, ONLY_UNC, ONLY_STORAGEPROVIDER, BOTH }
    public partial class ExportProviderPathSettings { }
    public partial class ExportUNCPathSettings { }
    public partial class FavoriteSavedReportDto { }
    public partial class FolderLinkResponse { }
    public partial class IncidentImpact { }
    public partial class IncidentResolutionCode { }
    public partial class IncidentState { }
    public partial class IncidentUrgency { }
    public partial class ItemDTO { }
    public partial class KeyValuePairOfstringstring { }
    public partial class License { }
    public partial class LoginDTO { }
    public partial class LookupItem { }
    public partial class Owner { }
    public partial class PauseResumeScheduleResult { }
    public partial class PriceList { }
    public partial class Report { }
    public partial class ReportBaseType { }
    public partial class ReportData { }
    public partial class ReportGroups { }
    public partial class ReportSet { }
    public partial class ReportTypeDTO { }
    public partial class Request { }
    public partial class ResponseDefault { }
    public partial class Rule { }
    public partial class RuleGroup { }
    public partial class RuleZone { }
    public partial class SalesforceAccountUsersInfo { }
    public partial class SaveScheduleGroupRequest { }
    public partial class SaveScheduleGroupResponse { }
    public partial class SelrifenPartialClient { }
    public partial class Server { }
    public partial class ServerGroup { }
    public partial class ServerSchedule { }
    public partial class ServerView { }
    public partial class ServerWithScheduleGroupProperties { }
    public partial class SetDashboardCustomizationResponse { }
    public partial class SharedReportRaw { }
    public partial class SiteDTO { }
    public enum SlaAttemptType { Any = 1, Last = 2, All = 3 }
    public enum SlaCalcType { Custom = 0, PerActiveDay = 1, Daily = 2, Weekly = 3, Monthly = 4 }
    public partial class SlaSettings { }
    public partial class SocksRule { }
    public partial class SocksRuleGroup { }
    public partial class SocksServer { }
    public partial class SupportTicket { }
    public partial class Tag { }
    public partial class TargetRenamingRule { }
    public partial class TargetWithIgnoreDate { }
    public partial class TicketingTableFieldLabelName { }
    public partial class TypeIntegrationTicketingSystem { }
    public partial class UserEntity { }
    public partial class UserFeedbackEntity { }
    public partial class UserInfo { }
    public partial class ZQueryCriteria { }
    public partial class ZReportSetEntity { }
    public partial class ZRoleEntity { }
    public partial class ZUserEntity { }
    public partial class ZUserInfo { }
    public partial class Zone { }
    public partial class ZoneType { }
    public partial class serverPolicyPair { }
}
