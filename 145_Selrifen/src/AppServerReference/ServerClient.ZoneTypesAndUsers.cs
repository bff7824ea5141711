/*
 * Exposes the service's operations as task-returning methods on a client that reaches the remote
 * service through the channel held by its ClientBase base class. Most operations come in pairs: a
 * public method copies its arguments one-to-one into a fresh request message object, then calls
 * the interface's request-taking member through a cast of this. That explicit interface member
 * passes the message to base.Channel and returns the channel's task as it is. A few operations
 * with plain parameters or plain results skip the message object and call the channel directly. No
 * fields are read or written here; the only state every call shares is the channel owned by the
 * base class, and the code requires no particular call order.
 */
namespace AppServerReference
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Threading.Tasks;


    public partial class ServerClient : ClientBase<Server1>, Server1 {
        
        /// <summary>
        /// Builds the request from its six arguments without checking any of them, so a null string
        /// or a null requestId is carried into the message as it stands. The task comes straight
        /// back from the channel and is not awaited here, so the caller decides when to wait for
        /// the response. For example, (5, "A", "pdf", path, 1, null) yields a request whose
        /// savedReportId is 5 and whose requestId has no value.
        /// </summary>
        public System.Threading.Tasks.Task<UNCExportSingleReportResponse> UNCExportSingleReportAsync(int savedReportId, string savedReportName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            UNCExportSingleReportRequest inValue = new UNCExportSingleReportRequest();
            inValue.savedReportId = savedReportId;
            inValue.savedReportName = savedReportName;
            inValue.fileTypes = fileTypes;
            inValue.uncpath = uncpath;
            inValue.saveOption = saveOption;
            inValue.requestId = requestId;
            // The cast is needed because the request-taking member is implemented explicitly, and
            // C# lets code reach an explicit interface member only through the interface type.
            // Calling the method by name on this would not bind to it.
            return ((Server1)(this)).UNCExportSingleReportAsync(inValue);
        }

        /// <summary>
        /// EditorBrowsableState.Advanced hides this message-level member from code completion in
        /// editors that honour the attribute, which steers callers toward the parameter overload
        /// below. The attribute changes nothing at run time.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UNCExportDashboardResponse> Server1.UNCExportDashboardAsync(UNCExportDashboardRequest request) {
            // Hands the request to the channel exposed by ClientBase without changing it. Nothing
            // in this method adds retries, timeouts or error handling beyond what the channel and
            // its binding already apply.
            return base.Channel.UNCExportDashboardAsync(request);
        }
        
        /// <summary>
        /// Follows the same packing steps as the single-report export, but names a dashboard view
        /// instead of passing a saved report id and name. The five arguments map one-to-one to
        /// request fields, and none of them is validated or trimmed.
        /// </summary>
        public System.Threading.Tasks.Task<UNCExportDashboardResponse> UNCExportDashboardAsync(string dashboardViewName, string fileTypes, string uncpath, int saveOption, System.Nullable<int> requestId) {
            UNCExportDashboardRequest inValue = new UNCExportDashboardRequest();
            inValue.dashboardViewName = dashboardViewName;
            inValue.fileTypes = fileTypes;
            inValue.uncpath = uncpath;
            inValue.saveOption = saveOption;
            inValue.requestId = requestId;
            return ((Server1)(this)).UNCExportDashboardAsync(inValue);
        }

        /// <summary>
        /// Message-level entry point for the export test. Like its siblings, it only forwards the
        /// request to the channel.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TestExportResponse> Server1.TestExportAsync(TestExportRequest request) {
            return base.Channel.TestExportAsync(request);
        }
        
        /// <summary>
        /// Puts the path, domain, user name and password strings into the request exactly as given.
        /// This method does no encoding or transformation of its own on them.
        /// </summary>
        public System.Threading.Tasks.Task<TestExportResponse> TestExportAsync(string uncpath, string domain, string username, string password) {
            TestExportRequest inValue = new TestExportRequest();
            inValue.uncpath = uncpath;
            inValue.domain = domain;
            inValue.username = username;
            inValue.password = password;
            return ((Server1)(this)).TestExportAsync(inValue);
        }
        
        /// <summary>
        /// This operation has no request or response message type: the contract member takes no
        /// arguments and yields a plain bool. The public method therefore calls the channel
        /// directly and needs no packing step.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsUncPathLoginConfiguredAsync() {
            return base.Channel.IsUncPathLoginConfiguredAsync();
        }
        
        /// <summary>
        /// Forwards a prepared name lookup request. The response type is whatever the channel
        /// returns for this contract member.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDashboardByNameResponse> Server1.GetDashboardByNameAsync(GetDashboardByNameRequest request) {
            return base.Channel.GetDashboardByNameAsync(request);
        }
        
        /// <summary>
        /// Wraps the single name argument in a request. A null name is sent as a null field rather
        /// than rejected here.
        /// </summary>
        public System.Threading.Tasks.Task<GetDashboardByNameResponse> GetDashboardByNameAsync(string name) {
            GetDashboardByNameRequest inValue = new GetDashboardByNameRequest();
            inValue.name = name;
            return ((Server1)(this)).GetDashboardByNameAsync(inValue);
        }

        /// <summary>
        /// Message-level form of the custom report type listing. It passes the request through to
        /// the channel unchanged.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCustomReportTypesListResponse> Server1.GetCustomReportTypesListAsync(GetCustomReportTypesListRequest request) {
            return base.Channel.GetCustomReportTypesListAsync(request);
        }
        
        /// <summary>
        /// An empty request object is still created because the contract's member takes a message
        /// instance even when the operation has no inputs. The call then goes through the interface
        /// cast like the others.
        /// </summary>
        public System.Threading.Tasks.Task<GetCustomReportTypesListResponse> GetCustomReportTypesListAsync() {
            GetCustomReportTypesListRequest inValue = new GetCustomReportTypesListRequest();
            return ((Server1)(this)).GetCustomReportTypesListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCustomReportTypeByIdResponse> Server1.GetCustomReportTypeByIdAsync(GetCustomReportTypeByIdRequest request) {
            return base.Channel.GetCustomReportTypeByIdAsync(request);
        }
        
        /// <summary>
        /// Copies the integer id into the request's customreporttype_id field. Because it is a
        /// value type, an id is always sent; 0 goes out as 0.
        /// </summary>
        public System.Threading.Tasks.Task<GetCustomReportTypeByIdResponse> GetCustomReportTypeByIdAsync(int customreporttype_id) {
            GetCustomReportTypeByIdRequest inValue = new GetCustomReportTypeByIdRequest();
            inValue.customreporttype_id = customreporttype_id;
            return ((Server1)(this)).GetCustomReportTypeByIdAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteCustomReportTypesResponse> Server1.DeleteCustomReportTypesAsync(DeleteCustomReportTypesRequest request) {
            return base.Channel.DeleteCustomReportTypesAsync(request);
        }
        
        /// <summary>
        /// The id array is placed into the request as the same reference, not a copy made here. An
        /// empty array and null are both passed on unchanged, and the service decides what either
        /// means.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteCustomReportTypesResponse> DeleteCustomReportTypesAsync(int[] customreporttype_ids) {
            DeleteCustomReportTypesRequest inValue = new DeleteCustomReportTypesRequest();
            inValue.customreporttype_ids = customreporttype_ids;
            return ((Server1)(this)).DeleteCustomReportTypesAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveCustomReportTypeResponse> Server1.SaveCustomReportTypeAsync(SaveCustomReportTypeRequest request) {
            return base.Channel.SaveCustomReportTypeAsync(request);
        }
        
        /// <summary>
        /// The report object and the overwrite flag are set side by side in the request. The
        /// CustomReportType instance itself is not inspected or cloned before sending.
        /// </summary>
        public System.Threading.Tasks.Task<SaveCustomReportTypeResponse> SaveCustomReportTypeAsync(CustomReportType newReport, bool overwrite) {
            SaveCustomReportTypeRequest inValue = new SaveCustomReportTypeRequest();
            inValue.newReport = newReport;
            inValue.overwrite = overwrite;
            return ((Server1)(this)).SaveCustomReportTypeAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ReAssignSaveReportsOwnerResponse> Server1.ReAssignSaveReportsOwnerAsync(ReAssignSaveReportsOwnerRequest request) {
            return base.Channel.ReAssignSaveReportsOwnerAsync(request);
        }
        
        /// <summary>
        /// accessSettings is nullable, so passing null sends the request with no value for that
        /// field, which differs from sending 0. webUserId is a plain int and always carries a
        /// number. For example, (ids, 12, null) sends webUserId 12 with accessSettings left empty.
        /// </summary>
        public System.Threading.Tasks.Task<ReAssignSaveReportsOwnerResponse> ReAssignSaveReportsOwnerAsync(int[] saveReportIds, int webUserId, System.Nullable<int> accessSettings) {
            ReAssignSaveReportsOwnerRequest inValue = new ReAssignSaveReportsOwnerRequest();
            inValue.saveReportIds = saveReportIds;
            inValue.webUserId = webUserId;
            inValue.accessSettings = accessSettings;
            return ((Server1)(this)).ReAssignSaveReportsOwnerAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUserListResponse> Server1.GetUserListAsync(GetUserListRequest request) {
            return base.Channel.GetUserListAsync(request);
        }
        
        /// <summary>
        /// Takes no parameters, yet it still builds an empty GetUserListRequest, because the
        /// interface member it calls accepts only that message type.
        /// </summary>
        public System.Threading.Tasks.Task<GetUserListResponse> GetUserListAsync() {
            GetUserListRequest inValue = new GetUserListRequest();
            return ((Server1)(this)).GetUserListAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<PopulateDynamicColumnsResponse> Server1.PopulateDynamicColumnsAsync(PopulateDynamicColumnsRequest request) {
            return base.Channel.PopulateDynamicColumnsAsync(request);
        }
        
        /// <summary>
        /// Five arguments map to five request fields. The columnList and reportCriteria arrays pass
        /// through by reference, and the two strings go in as given, without parsing.
        /// </summary>
        public System.Threading.Tasks.Task<PopulateDynamicColumnsResponse> PopulateDynamicColumnsAsync(string sharedMetadataXml, string viewState, string groupBy, ColumnInfo[] columnList, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] reportCriteria) {
            PopulateDynamicColumnsRequest inValue = new PopulateDynamicColumnsRequest();
            inValue.sharedMetadataXml = sharedMetadataXml;
            inValue.viewState = viewState;
            inValue.groupBy = groupBy;
            inValue.columnList = columnList;
            inValue.reportCriteria = reportCriteria;
            return ((Server1)(this)).PopulateDynamicColumnsAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCriteriaLookupItemsResponse> Server1.GetCriteriaLookupItemsAsync(GetCriteriaLookupItemsRequest request) {
            return base.Channel.GetCriteriaLookupItemsAsync(request);
        }
        
        /// <summary>
        /// Uses the same criteria array type as PopulateDynamicColumnsAsync, so a criteria array
        /// built for one call can be passed as scopingCriteria here without conversion. The other
        /// three strings are copied unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<GetCriteriaLookupItemsResponse> GetCriteriaLookupItemsAsync(string criteriaName, string qualifier, string filter, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] scopingCriteria) {
            GetCriteriaLookupItemsRequest inValue = new GetCriteriaLookupItemsRequest();
            inValue.criteriaName = criteriaName;
            inValue.qualifier = qualifier;
            inValue.filter = filter;
            inValue.scopingCriteria = scopingCriteria;
            return ((Server1)(this)).GetCriteriaLookupItemsAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCriteriaQualifiersResponse> Server1.GetCriteriaQualifiersAsync(GetCriteriaQualifiersRequest request) {
            return base.Channel.GetCriteriaQualifiersAsync(request);
        }
        
        /// <summary>
        /// Sends the single qualifierProcName string as the only request field. An empty or null
        /// value is not caught before the call.
        /// </summary>
        public System.Threading.Tasks.Task<GetCriteriaQualifiersResponse> GetCriteriaQualifiersAsync(string qualifierProcName) {
            GetCriteriaQualifiersRequest inValue = new GetCriteriaQualifiersRequest();
            inValue.qualifierProcName = qualifierProcName;
            return ((Server1)(this)).GetCriteriaQualifiersAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZoneTypesResponse> Server1.GetZoneTypesAsync(GetZoneTypesRequest request) {
            return base.Channel.GetZoneTypesAsync(request);
        }
        
        /// <summary>
        /// Parameterless listing call; the empty request exists only to satisfy the message-typed
        /// contract member.
        /// </summary>
        public System.Threading.Tasks.Task<GetZoneTypesResponse> GetZoneTypesAsync() {
            GetZoneTypesRequest inValue = new GetZoneTypesRequest();
            return ((Server1)(this)).GetZoneTypesAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZoneTypeByIdResponse> Server1.GetZoneTypeByIdAsync(GetZoneTypeByIdRequest request) {
            return base.Channel.GetZoneTypeByIdAsync(request);
        }
        
        /// <summary>
        /// The id is copied into the request's id field. The same single-int shape recurs in the
        /// zone-by-id and zones-by-rule calls below, each with its own request type.
        /// </summary>
        public System.Threading.Tasks.Task<GetZoneTypeByIdResponse> GetZoneTypeByIdAsync(int id) {
            GetZoneTypeByIdRequest inValue = new GetZoneTypeByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetZoneTypeByIdAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZoneTypeByNameResponse> Server1.GetZoneTypeByNameAsync(GetZoneTypeByNameRequest request) {
            return base.Channel.GetZoneTypeByNameAsync(request);
        }
        
        /// <summary>
        /// Looks a zone type up by its name string; the name is not normalised in any way before it
        /// is sent.
        /// </summary>
        public System.Threading.Tasks.Task<GetZoneTypeByNameResponse> GetZoneTypeByNameAsync(string name) {
            GetZoneTypeByNameRequest inValue = new GetZoneTypeByNameRequest();
            inValue.name = name;
            return ((Server1)(this)).GetZoneTypeByNameAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZoneByIdResponse> Server1.GetZoneByIdAsync(GetZoneByIdRequest request) {
            return base.Channel.GetZoneByIdAsync(request);
        }
        
        /// <summary>
        /// Same shape as GetZoneTypeByIdAsync but uses GetZoneByIdRequest. Mixing up the two would
        /// query a different contract member even for the same id value.
        /// </summary>
        public System.Threading.Tasks.Task<GetZoneByIdResponse> GetZoneByIdAsync(int id) {
            GetZoneByIdRequest inValue = new GetZoneByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetZoneByIdAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZoneByNameResponse> Server1.GetZoneByNameAsync(GetZoneByNameRequest request) {
            return base.Channel.GetZoneByNameAsync(request);
        }
        
        /// <summary>
        /// The argument is fqName and is copied into the request field of the same name. The string
        /// is not split or parsed on the client side.
        /// </summary>
        public System.Threading.Tasks.Task<GetZoneByNameResponse> GetZoneByNameAsync(string fqName) {
            GetZoneByNameRequest inValue = new GetZoneByNameRequest();
            inValue.fqName = fqName;
            return ((Server1)(this)).GetZoneByNameAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZonesByRuleIdResponse> Server1.GetZonesByRuleIdAsync(GetZonesByRuleIdRequest request) {
            return base.Channel.GetZonesByRuleIdAsync(request);
        }
        
        /// <summary>
        /// Packs one int as id into GetZonesByRuleIdRequest. The plural response type comes back
        /// from the channel without any filtering here.
        /// </summary>
        public System.Threading.Tasks.Task<GetZonesByRuleIdResponse> GetZonesByRuleIdAsync(int id) {
            GetZonesByRuleIdRequest inValue = new GetZonesByRuleIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetZonesByRuleIdAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZonesByZoneTypeResponse> Server1.GetZonesByZoneTypeAsync(GetZonesByZoneTypeRequest request) {
            return base.Channel.GetZonesByZoneTypeAsync(request);
        }
        
        /// <summary>
        /// Both arguments are value types, so the request always carries typeId and
        /// immediateChildrenOnly. For example, (3, true) sends typeId 3 with the flag set to true.
        /// </summary>
        public System.Threading.Tasks.Task<GetZonesByZoneTypeResponse> GetZonesByZoneTypeAsync(int typeId, bool immediateChildrenOnly) {
            GetZonesByZoneTypeRequest inValue = new GetZonesByZoneTypeRequest();
            inValue.typeId = typeId;
            inValue.immediateChildrenOnly = immediateChildrenOnly;
            return ((Server1)(this)).GetZonesByZoneTypeAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetClientCountZonesByZoneTypeResponse> Server1.GetClientCountZonesByZoneTypeAsync(GetClientCountZonesByZoneTypeRequest request) {
            return base.Channel.GetClientCountZonesByZoneTypeAsync(request);
        }
        
        /// <summary>
        /// Takes only typeId, unlike GetZonesByZoneTypeAsync, so there is no child-depth flag to
        /// send for this count query.
        /// </summary>
        public System.Threading.Tasks.Task<GetClientCountZonesByZoneTypeResponse> GetClientCountZonesByZoneTypeAsync(int typeId) {
            GetClientCountZonesByZoneTypeRequest inValue = new GetClientCountZonesByZoneTypeRequest();
            inValue.typeId = typeId;
            return ((Server1)(this)).GetClientCountZonesByZoneTypeAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddZoneTypeResponse> Server1.AddZoneTypeAsync(AddZoneTypeRequest request) {
            return base.Channel.AddZoneTypeAsync(request);
        }
        
        /// <summary>
        /// The ZoneType instance is put into the request under the field name type. The object is
        /// not copied or checked before sending.
        /// </summary>
        public System.Threading.Tasks.Task<AddZoneTypeResponse> AddZoneTypeAsync(ZoneType type) {
            AddZoneTypeRequest inValue = new AddZoneTypeRequest();
            inValue.type = type;
            return ((Server1)(this)).AddZoneTypeAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CopyZonesBetweenUsersResponse> Server1.CopyZonesBetweenUsersAsync(CopyZonesBetweenUsersRequest request) {
            return base.Channel.CopyZonesBetweenUsersAsync(request);
        }
        
        /// <summary>
        /// Argument order matters: the first string goes into UserSidFrom and the second into
        /// UserSidTo. Swapping the arguments swaps which value lands in each field.
        /// </summary>
        public System.Threading.Tasks.Task<CopyZonesBetweenUsersResponse> CopyZonesBetweenUsersAsync(string UserSidFrom, string UserSidTo) {
            CopyZonesBetweenUsersRequest inValue = new CopyZonesBetweenUsersRequest();
            inValue.UserSidFrom = UserSidFrom;
            inValue.UserSidTo = UserSidTo;
            return ((Server1)(this)).CopyZonesBetweenUsersAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RemoveUsersResponse> Server1.RemoveUsersAsync(RemoveUsersRequest request) {
            return base.Channel.RemoveUsersAsync(request);
        }
        
        /// <summary>
        /// Copies three strings and an array into the request in parameter order. None is checked
        /// here, so a null sids array, an empty one and a filled one are all sent as they are.
        /// </summary>
        public System.Threading.Tasks.Task<RemoveUsersResponse> RemoveUsersAsync(string currentUserSid, string action, string groupName, string[] sids) {
            RemoveUsersRequest inValue = new RemoveUsersRequest();
            inValue.currentUserSid = currentUserSid;
            inValue.action = action;
            inValue.groupName = groupName;
            inValue.sids = sids;
            return ((Server1)(this)).RemoveUsersAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindUsersResponse> Server1.FindUsersAsync(FindUsersRequest request) {
            return base.Channel.FindUsersAsync(request);
        }
        
        /// <summary>
        /// Sends the filter together with a user name and password that are copied into the request
        /// unchanged. This method does no handling of the credentials beyond placing them in the
        /// message.
        /// </summary>
        public System.Threading.Tasks.Task<FindUsersResponse> FindUsersAsync(string filter, string userName, string password) {
            FindUsersRequest inValue = new FindUsersRequest();
            inValue.filter = filter;
            inValue.userName = userName;
            inValue.password = password;
            return ((Server1)(this)).FindUsersAsync(inValue);
        }
        
        /// <summary>
        /// Plain-return operation: the channel yields the ERole value directly, so there is no
        /// request or response wrapper and no explicit interface forwarder for this method.
        /// </summary>
        public System.Threading.Tasks.Task<ERole> GetMostPrivilegedRoleForCurrentUserAsync() {
            return base.Channel.GetMostPrivilegedRoleForCurrentUserAsync();
        }
        
        /// <summary>
        /// Direct channel call that returns the bool flag for the caller's identity as the service
        /// sees it. No arguments are sent.
        /// </summary>
        public System.Threading.Tasks.Task<bool> GetDarkModeFlagForCurrentUserAsync() {
            return base.Channel.GetDarkModeFlagForCurrentUserAsync();
        }
        
        /// <summary>
        /// Returns a non-generic Task, so awaiting it confirms completion but yields no value. The
        /// bool argument is passed straight to the channel without a message wrapper.
        /// </summary>
        public System.Threading.Tasks.Task UpdateDarkModeFlagForCurrentUserAsync(bool darkMode) {
            return base.Channel.UpdateDarkModeFlagForCurrentUserAsync(darkMode);
        }
        
        /// <summary>
        /// Forwards the batch lookup request to the channel; the sids array inside it is whatever
        /// the public overload received.
        /// </summary>
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUsersBySIDSResponse> Server1.GetUsersBySIDSAsync(GetUsersBySIDSRequest request) {
            return base.Channel.GetUsersBySIDSAsync(request);
        }
        
        /// <summary>
        /// Wraps the string array in a request by reference. An empty array still produces a call
        /// to the service.
        /// </summary>
        public System.Threading.Tasks.Task<GetUsersBySIDSResponse> GetUsersBySIDSAsync(string[] sids) {
            GetUsersBySIDSRequest inValue = new GetUsersBySIDSRequest();
            inValue.sids = sids;
            return ((Server1)(this)).GetUsersBySIDSAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUserBySidNoCacheResponse> Server1.GetUserBySidNoCacheAsync(GetUserBySidNoCacheRequest request) {
            return base.Channel.GetUserBySidNoCacheAsync(request);
        }
        
        /// <summary>
        /// Single-sid variant of the user lookup. It copies one string into the request and sends
        /// it through the interface cast.
        /// </summary>
        public System.Threading.Tasks.Task<GetUserBySidNoCacheResponse> GetUserBySidNoCacheAsync(string sid) {
            GetUserBySidNoCacheRequest inValue = new GetUserBySidNoCacheRequest();
            inValue.sid = sid;
            return ((Server1)(this)).GetUserBySidNoCacheAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateUserZoneAssignmentResponse> Server1.UpdateUserZoneAssignmentAsync(UpdateUserZoneAssignmentRequest request) {
            return base.Channel.UpdateUserZoneAssignmentAsync(request);
        }
        
        /// <summary>
        /// Copies all four arguments without checking them. The enum value is sent as given,
        /// whether or not it matches a named member of EUserZoneAssignmentType, and
        /// removeExistingAssignments is always present because it is a bool.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateUserZoneAssignmentResponse> UpdateUserZoneAssignmentAsync(string sid, int[] zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments) {
            UpdateUserZoneAssignmentRequest inValue = new UpdateUserZoneAssignmentRequest();
            inValue.sid = sid;
            inValue.zonesIds = zonesIds;
            inValue.assignmentType = assignmentType;
            inValue.removeExistingAssignments = removeExistingAssignments;
            return ((Server1)(this)).UpdateUserZoneAssignmentAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUserEmailFromActiveDirectoryResponse> Server1.GetUserEmailFromActiveDirectoryAsync(GetUserEmailFromActiveDirectoryRequest request) {
            return base.Channel.GetUserEmailFromActiveDirectoryAsync(request);
        }
        
        /// <summary>
        /// Both username and sid are copied into the request. Either may be null; no rule in this
        /// method requires one or the other to be set.
        /// </summary>
        public System.Threading.Tasks.Task<GetUserEmailFromActiveDirectoryResponse> GetUserEmailFromActiveDirectoryAsync(string username, string sid) {
            GetUserEmailFromActiveDirectoryRequest inValue = new GetUserEmailFromActiveDirectoryRequest();
            inValue.username = username;
            inValue.sid = sid;
            return ((Server1)(this)).GetUserEmailFromActiveDirectoryAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetCommandTypeByNameResponse> Server1.GetCommandTypeByNameAsync(GetCommandTypeByNameRequest request) {
            return base.Channel.GetCommandTypeByNameAsync(request);
        }
        
        /// <summary>
        /// Wraps a single name string. It follows the same pattern as the dashboard and zone type
        /// name lookups, but uses its own request type.
        /// </summary>
        public System.Threading.Tasks.Task<GetCommandTypeByNameResponse> GetCommandTypeByNameAsync(string name) {
            GetCommandTypeByNameRequest inValue = new GetCommandTypeByNameRequest();
            inValue.name = name;
            return ((Server1)(this)).GetCommandTypeByNameAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetActivitiesByRequestIdResponse> Server1.GetActivitiesByRequestIdAsync(GetActivitiesByRequestIdRequest request) {
            return base.Channel.GetActivitiesByRequestIdAsync(request);
        }
        
        /// <summary>
        /// requestId here is a plain int, unlike the nullable requestId in the export methods, so a
        /// value is always sent.
        /// </summary>
        public System.Threading.Tasks.Task<GetActivitiesByRequestIdResponse> GetActivitiesByRequestIdAsync(int requestId) {
            GetActivitiesByRequestIdRequest inValue = new GetActivitiesByRequestIdRequest();
            inValue.requestId = requestId;
            return ((Server1)(this)).GetActivitiesByRequestIdAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRequestsByServerIdAndCommandTypeResponse> Server1.GetRequestsByServerIdAndCommandTypeAsync(GetRequestsByServerIdAndCommandTypeRequest request) {
            return base.Channel.GetRequestsByServerIdAndCommandTypeAsync(request);
        }
        
        /// <summary>
        /// Packs the int serverId and the commandType string into one request. The command type
        /// travels as free text, not as an enum.
        /// </summary>
        public System.Threading.Tasks.Task<GetRequestsByServerIdAndCommandTypeResponse> GetRequestsByServerIdAndCommandTypeAsync(int serverId, string commandType) {
            GetRequestsByServerIdAndCommandTypeRequest inValue = new GetRequestsByServerIdAndCommandTypeRequest();
            inValue.serverId = serverId;
            inValue.commandType = commandType;
            return ((Server1)(this)).GetRequestsByServerIdAndCommandTypeAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRequestByIdResponse> Server1.GetRequestByIdAsync(GetRequestByIdRequest request) {
            return base.Channel.GetRequestByIdAsync(request);
        }
        
        /// <summary>
        /// Copies the int requestId into GetRequestByIdRequest and forwards it through the
        /// interface cast.
        /// </summary>
        public System.Threading.Tasks.Task<GetRequestByIdResponse> GetRequestByIdAsync(int requestId) {
            GetRequestByIdRequest inValue = new GetRequestByIdRequest();
            inValue.requestId = requestId;
            return ((Server1)(this)).GetRequestByIdAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetFieldsWithDisplayNamesResponse> Server1.GetFieldsWithDisplayNamesAsync(GetFieldsWithDisplayNamesRequest request) {
            return base.Channel.GetFieldsWithDisplayNamesAsync(request);
        }
        
        /// <summary>
        /// Sends the typename string as given. Nothing here resolves or checks it against local
        /// types.
        /// </summary>
        public System.Threading.Tasks.Task<GetFieldsWithDisplayNamesResponse> GetFieldsWithDisplayNamesAsync(string typename) {
            GetFieldsWithDisplayNamesRequest inValue = new GetFieldsWithDisplayNamesRequest();
            inValue.typename = typename;
            return ((Server1)(this)).GetFieldsWithDisplayNamesAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUserErrorCategoriesResponse> Server1.GetUserErrorCategoriesAsync(GetUserErrorCategoriesRequest request) {
            return base.Channel.GetUserErrorCategoriesAsync(request);
        }
        
        /// <summary>
        /// Parameterless; it builds an empty request purely to call the message-typed interface
        /// member.
        /// </summary>
        public System.Threading.Tasks.Task<GetUserErrorCategoriesResponse> GetUserErrorCategoriesAsync() {
            GetUserErrorCategoriesRequest inValue = new GetUserErrorCategoriesRequest();
            return ((Server1)(this)).GetUserErrorCategoriesAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUserErrorMappingsResponse> Server1.GetUserErrorMappingsAsync(GetUserErrorMappingsRequest request) {
            return base.Channel.GetUserErrorMappingsAsync(request);
        }
        
        /// <summary>
        /// Same shape as GetUserErrorCategoriesAsync but targets the mappings operation with its
        /// own request and response types.
        /// </summary>
        public System.Threading.Tasks.Task<GetUserErrorMappingsResponse> GetUserErrorMappingsAsync() {
            GetUserErrorMappingsRequest inValue = new GetUserErrorMappingsRequest();
            return ((Server1)(this)).GetUserErrorMappingsAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateUserErrorCategoryResponse> Server1.UpdateUserErrorCategoryAsync(UpdateUserErrorCategoryRequest request) {
            return base.Channel.UpdateUserErrorCategoryAsync(request);
        }
        
        /// <summary>
        /// Copies categoryId and categoryName into the request in that order. The name string is
        /// not trimmed or checked for being empty.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateUserErrorCategoryResponse> UpdateUserErrorCategoryAsync(int categoryId, string categoryName) {
            UpdateUserErrorCategoryRequest inValue = new UpdateUserErrorCategoryRequest();
            inValue.categoryId = categoryId;
            inValue.categoryName = categoryName;
            return ((Server1)(this)).UpdateUserErrorCategoryAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteUserErrorMappingResponse> Server1.DeleteUserErrorMappingAsync(DeleteUserErrorMappingRequest request) {
            return base.Channel.DeleteUserErrorMappingAsync(request);
        }
        
        /// <summary>
        /// A mapping is identified by three values, categoryId, productId and errorCode, and all
        /// three are copied into the request. The two ints are always present; errorCode may be
        /// null.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteUserErrorMappingResponse> DeleteUserErrorMappingAsync(int categoryId, int productId, string errorCode) {
            DeleteUserErrorMappingRequest inValue = new DeleteUserErrorMappingRequest();
            inValue.categoryId = categoryId;
            inValue.productId = productId;
            inValue.errorCode = errorCode;
            return ((Server1)(this)).DeleteUserErrorMappingAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateUserErrorMappingResponse> Server1.UpdateUserErrorMappingAsync(UpdateUserErrorMappingRequest request) {
            return base.Channel.UpdateUserErrorMappingAsync(request);
        }
        
        /// <summary>
        /// oldProductId is nullable while newProductId is not, so an update can be sent with no old
        /// product value but always carries a new one. For example, (2, 7, null, "E1", null) sends
        /// newProductId 7 and leaves oldProductId and oldErrorCode empty.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateUserErrorMappingResponse> UpdateUserErrorMappingAsync(int categoryId, int newProductId, System.Nullable<int> oldProductId, string newErrorCode, string oldErrorCode) {
            UpdateUserErrorMappingRequest inValue = new UpdateUserErrorMappingRequest();
            inValue.categoryId = categoryId;
            inValue.newProductId = newProductId;
            inValue.oldProductId = oldProductId;
            inValue.newErrorCode = newErrorCode;
            inValue.oldErrorCode = oldErrorCode;
            return ((Server1)(this)).UpdateUserErrorMappingAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllActiveImagesResponse> Server1.GetAllActiveImagesAsync(GetAllActiveImagesRequest request) {
            return base.Channel.GetAllActiveImagesAsync(request);
        }
        
        /// <summary>
        /// Parameterless image listing; the empty GetAllActiveImagesRequest satisfies the
        /// message-typed contract member.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllActiveImagesResponse> GetAllActiveImagesAsync() {
            GetAllActiveImagesRequest inValue = new GetAllActiveImagesRequest();
            return ((Server1)(this)).GetAllActiveImagesAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetImageResponse> Server1.GetImageAsync(GetImageRequest request) {
            return base.Channel.GetImageAsync(request);
        }
        
        /// <summary>
        /// Sends the image name with the factoryDefault flag. Because the flag is a bool, it is
        /// always present in the request.
        /// </summary>
        public System.Threading.Tasks.Task<GetImageResponse> GetImageAsync(string name, bool factoryDefault) {
            GetImageRequest inValue = new GetImageRequest();
            inValue.name = name;
            inValue.factoryDefault = factoryDefault;
            return ((Server1)(this)).GetImageAsync(inValue);
        }
        
        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetImageResponse> Server1.SetImageAsync(SetImageRequest request) {
            return base.Channel.SetImageAsync(request);
        }
        
        /// <summary>
        /// Takes the file content as a string and sends it unchanged alongside the name. This
        /// method does no byte conversion or size check of its own.
        /// </summary>
        public System.Threading.Tasks.Task<SetImageResponse> SetImageAsync(string name, string base64File) {
            SetImageRequest inValue = new SetImageRequest();
            inValue.name = name;
            inValue.base64File = base64File;
            return ((Server1)(this)).SetImageAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTicketTemplateFilesResponse> Server1.GetTicketTemplateFilesAsync(GetTicketTemplateFilesRequest request) {
            return base.Channel.GetTicketTemplateFilesAsync(request);
        }
        
        /// <summary>
        /// Parameterless listing call; it builds an empty request and forwards it through the
        /// interface cast.
        /// </summary>
        public System.Threading.Tasks.Task<GetTicketTemplateFilesResponse> GetTicketTemplateFilesAsync() {
            GetTicketTemplateFilesRequest inValue = new GetTicketTemplateFilesRequest();
            return ((Server1)(this)).GetTicketTemplateFilesAsync(inValue);
        }

        [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LoadTemplateFileTextResponse> Server1.LoadTemplateFileTextAsync(LoadTemplateFileTextRequest request) {
            return base.Channel.LoadTemplateFileTextAsync(request);
        }
        
        /// <summary>
        /// Copies the fileName string into the request as given. Any path characters inside it are
        /// passed on without checking on this side.
        /// </summary>
        public System.Threading.Tasks.Task<LoadTemplateFileTextResponse> LoadTemplateFileTextAsync(string fileName) {
            LoadTemplateFileTextRequest inValue = new LoadTemplateFileTextRequest();
            inValue.fileName = fileName;
            return ((Server1)(this)).LoadTemplateFileTextAsync(inValue);
        }
    }
}
