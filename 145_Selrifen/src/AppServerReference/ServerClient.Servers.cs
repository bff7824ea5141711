/*
 * Wraps a WCF service contract in a client: each call goes to base.Channel, the channel that
 * ClientBase<Server1> provides for the Server1 contract, and that channel's Task is returned to
 * the caller without being awaited. Most operations come in pairs. One member is an explicit
 * Server1 implementation that takes a request message object and forwards it unchanged. The other
 * is a public overload that takes plain arguments, copies them into a new request, and calls the
 * explicit member through a cast of this to Server1. A few operations skip this and pass bare
 * arguments, or a request the caller built, straight to the channel. No member shown reads or
 * writes a field, so these methods need no particular call order among themselves.
 */
namespace AppServerReference {
    
    
    public partial class ServerClient : System.ServiceModel.ClientBase<Server1>, Server1 {
        
        /// <summary>
        /// Passes the bare id straight to the channel with no request wrapper. The returned Task
        /// carries no value, so the caller learns the outcome only when the task completes or
        /// faults. The method is not async, so nothing is awaited or caught here.
        /// </summary>
        public System.Threading.Tasks.Task RemoveSavedReportFromFavoritesAsync(int savedReportId) {
            return base.Channel.RemoveSavedReportFromFavoritesAsync(savedReportId);
        }
        
        /// <summary>
        /// Also forwards the plain int without a wrapper. The bool comes directly from the
        /// channel's Task&lt;bool&gt;, so unlike the paired operations below there is no response
        /// object to unpack.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsSavedReportFavoriteAsync(int savedReportId) {
            return base.Channel.IsSavedReportFavoriteAsync(savedReportId);
        }
        
        /// <summary>
        /// This explicit Server1 implementation can only be called through a Server1-typed
        /// reference. The Advanced editor-browsable state keeps it out of ordinary member listings,
        /// which points callers to the parameterless overload below. It forwards the request
        /// exactly as received and adds nothing to it.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllFavoritesSavedReportsResponse> Server1.GetAllFavoritesSavedReportsAsync(GetAllFavoritesSavedReportsRequest request) {
            return base.Channel.GetAllFavoritesSavedReportsAsync(request);
        }
        
        /// <summary>
        /// The operation takes no arguments, so the request is left empty. The cast to Server1 is
        /// what reaches the explicit member above. That member is not visible through the class
        /// type, so a plain call with inValue here would not compile.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllFavoritesSavedReportsResponse> GetAllFavoritesSavedReportsAsync() {
            GetAllFavoritesSavedReportsRequest inValue = new GetAllFavoritesSavedReportsRequest();
            return ((Server1)(this)).GetAllFavoritesSavedReportsAsync(inValue);
        }
        
        /// <summary>
        /// This is the explicit half of the custom tabular pair. It forwards the caller's request
        /// object as-is, so any fields the caller set reach the channel untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllCustomTabularSavedReportsResponse> Server1.GetAllCustomTabularSavedReportsAsync(GetAllCustomTabularSavedReportsRequest request) {
            return base.Channel.GetAllCustomTabularSavedReportsAsync(request);
        }
        
        /// <summary>
        /// Follows the same empty-request pattern as the favorites list. A new request is created
        /// on every call, so concurrent calls never share a request object.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllCustomTabularSavedReportsResponse> GetAllCustomTabularSavedReportsAsync() {
            GetAllCustomTabularSavedReportsRequest inValue = new GetAllCustomTabularSavedReportsRequest();
            return ((Server1)(this)).GetAllCustomTabularSavedReportsAsync(inValue);
        }
        
        /// <summary>
        /// This explicit member is what the overload below reaches through its cast. A caller that
        /// already has a GetAllSavedReportsRequest can call it directly by holding the client as
        /// Server1.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllSavedReportsResponse> Server1.GetAllSavedReportsAsync(GetAllSavedReportsRequest request) {
            return base.Channel.GetAllSavedReportsAsync(request);
        }
        
        /// <summary>
        /// Returns the whole GetAllSavedReportsResponse wrapper rather than unpacking it. Callers
        /// therefore read the reports from the response object's own members.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllSavedReportsResponse> GetAllSavedReportsAsync() {
            GetAllSavedReportsRequest inValue = new GetAllSavedReportsRequest();
            return ((Server1)(this)).GetAllSavedReportsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllPublicSavedReportsResponse> Server1.GetAllPublicSavedReportsAsync(GetAllPublicSavedReportsRequest request) {
            return base.Channel.GetAllPublicSavedReportsAsync(request);
        }
        
        /// <summary>
        /// Has the same shape as the saved-report list above. Only the request and response types
        /// differ, and those types alone decide which channel operation runs.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllPublicSavedReportsResponse> GetAllPublicSavedReportsAsync() {
            GetAllPublicSavedReportsRequest inValue = new GetAllPublicSavedReportsRequest();
            return ((Server1)(this)).GetAllPublicSavedReportsAsync(inValue);
        }
        
        /// <summary>
        /// Uses its own request and response types, separate from GetAllSavedReportsAsync. The two
        /// cannot be swapped by passing one request type to the other.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllV54SavedReportsResponse> Server1.GetAllV54SavedReportsAsync(GetAllV54SavedReportsRequest request) {
            return base.Channel.GetAllV54SavedReportsAsync(request);
        }
        
        /// <summary>
        /// Takes no arguments, like GetAllSavedReportsAsync, but builds a
        /// GetAllV54SavedReportsRequest. The call therefore reaches a different channel operation
        /// even though the two signatures look alike.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllV54SavedReportsResponse> GetAllV54SavedReportsAsync() {
            GetAllV54SavedReportsRequest inValue = new GetAllV54SavedReportsRequest();
            return ((Server1)(this)).GetAllV54SavedReportsAsync(inValue);
        }
        
        /// <summary>
        /// This explicit member receives the request already carrying user_id from the overload
        /// below. It does not read or change that value.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllSavedReportsForZUserResponse> Server1.GetAllSavedReportsForZUserAsync(GetAllSavedReportsForZUserRequest request) {
            return base.Channel.GetAllSavedReportsForZUserAsync(request);
        }
        
        /// <summary>
        /// Copies user_id into the request before forwarding. The value is not range-checked here,
        /// so an id of 0 or -5 reaches the channel exactly as given.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllSavedReportsForZUserResponse> GetAllSavedReportsForZUserAsync(int user_id) {
            GetAllSavedReportsForZUserRequest inValue = new GetAllSavedReportsForZUserRequest();
            inValue.user_id = user_id;
            return ((Server1)(this)).GetAllSavedReportsForZUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllReportSetsForZUserResponse> Server1.GetAllReportSetsForZUserAsync(GetAllReportSetsForZUserRequest request) {
            return base.Channel.GetAllReportSetsForZUserAsync(request);
        }
        
        /// <summary>
        /// Follows the same single-id pattern as the saved-report query above. Only the request
        /// type differs, so the same user_id value selects report sets instead of saved reports.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllReportSetsForZUserResponse> GetAllReportSetsForZUserAsync(int user_id) {
            GetAllReportSetsForZUserRequest inValue = new GetAllReportSetsForZUserRequest();
            inValue.user_id = user_id;
            return ((Server1)(this)).GetAllReportSetsForZUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReportSetByIdResponse> Server1.GetReportSetByIdAsync(GetReportSetByIdRequest request) {
            return base.Channel.GetReportSetByIdAsync(request);
        }
        
        /// <summary>
        /// Stores reportset_id in the request. A caller can first fetch the set by id here and then
        /// pass the same id to the next method to list its saved reports.
        /// </summary>
        public System.Threading.Tasks.Task<GetReportSetByIdResponse> GetReportSetByIdAsync(int reportset_id) {
            GetReportSetByIdRequest inValue = new GetReportSetByIdRequest();
            inValue.reportset_id = reportset_id;
            return ((Server1)(this)).GetReportSetByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllSavedReportsByReportSetIdResponse> Server1.GetAllSavedReportsByReportSetIdAsync(GetAllSavedReportsByReportSetIdRequest request) {
            return base.Channel.GetAllSavedReportsByReportSetIdAsync(request);
        }
        
        /// <summary>
        /// Takes the same reportset_id as GetReportSetByIdAsync and fills it in the same way. Only
        /// the request type decides which channel operation runs.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllSavedReportsByReportSetIdResponse> GetAllSavedReportsByReportSetIdAsync(int reportset_id) {
            GetAllSavedReportsByReportSetIdRequest inValue = new GetAllSavedReportsByReportSetIdRequest();
            inValue.reportset_id = reportset_id;
            return ((Server1)(this)).GetAllSavedReportsByReportSetIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllV54SavedReportsByReportSetIdResponse> Server1.GetAllV54SavedReportsByReportSetIdAsync(GetAllV54SavedReportsByReportSetIdRequest request) {
            return base.Channel.GetAllV54SavedReportsByReportSetIdAsync(request);
        }
        
        /// <summary>
        /// Mirrors the previous method with the V54 request type. A given reportset_id is forwarded
        /// to a different operation depending on which of the two methods is called.
        /// </summary>
        public System.Threading.Tasks.Task<GetAllV54SavedReportsByReportSetIdResponse> GetAllV54SavedReportsByReportSetIdAsync(int reportset_id) {
            GetAllV54SavedReportsByReportSetIdRequest inValue = new GetAllV54SavedReportsByReportSetIdRequest();
            inValue.reportset_id = reportset_id;
            return ((Server1)(this)).GetAllV54SavedReportsByReportSetIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RunServerUpdateResponse> Server1.RunServerUpdateAsync(RunServerUpdateRequest request) {
            return base.Channel.RunServerUpdateAsync(request);
        }
        
        /// <summary>
        /// Copies all five arguments into the request one by one. fromDate and toDate are nullable,
        /// so a null is stored as null rather than replaced with a default date. timeoutInSeconds
        /// is a string and is not parsed here, so "30" and "abc" both reach the channel exactly as
        /// written.
        /// </summary>
        public System.Threading.Tasks.Task<RunServerUpdateResponse> RunServerUpdateAsync(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            RunServerUpdateRequest inValue = new RunServerUpdateRequest();
            inValue.nServerUID = nServerUID;
            inValue.commandType = commandType;
            inValue.fromDate = fromDate;
            inValue.toDate = toDate;
            inValue.timeoutInSeconds = timeoutInSeconds;
            return ((Server1)(this)).RunServerUpdateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RunUpdateResponse> Server1.RunUpdateAsync(RunUpdateRequest request) {
            return base.Channel.RunUpdateAsync(request);
        }
        
        /// <summary>
        /// Has the same five parameters in the same order as RunServerUpdateAsync but builds a
        /// RunUpdateRequest. Switching a call from one method to the other changes only which
        /// channel operation receives the values.
        /// </summary>
        public System.Threading.Tasks.Task<RunUpdateResponse> RunUpdateAsync(int nServerUID, string commandType, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            RunUpdateRequest inValue = new RunUpdateRequest();
            inValue.nServerUID = nServerUID;
            inValue.commandType = commandType;
            inValue.fromDate = fromDate;
            inValue.toDate = toDate;
            inValue.timeoutInSeconds = timeoutInSeconds;
            return ((Server1)(this)).RunUpdateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RunMultipleServerUpdatesResponse> Server1.RunMultipleServerUpdatesAsync(RunMultipleServerUpdatesRequest request) {
            return base.Channel.RunMultipleServerUpdatesAsync(request);
        }
        
        /// <summary>
        /// Covers several servers at once through serverIds. Here commandType comes first, whereas
        /// the single-server overloads start with nServerUID. A positional call therefore cannot be
        /// moved between them without reordering its arguments.
        /// </summary>
        public System.Threading.Tasks.Task<RunMultipleServerUpdatesResponse> RunMultipleServerUpdatesAsync(string commandType, int[] serverIds, System.Nullable<System.DateTime> fromDate, System.Nullable<System.DateTime> toDate, string timeoutInSeconds) {
            RunMultipleServerUpdatesRequest inValue = new RunMultipleServerUpdatesRequest();
            inValue.commandType = commandType;
            inValue.serverIds = serverIds;
            inValue.fromDate = fromDate;
            inValue.toDate = toDate;
            inValue.timeoutInSeconds = timeoutInSeconds;
            return ((Server1)(this)).RunMultipleServerUpdatesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CollectLogCaptureResponse> Server1.CollectLogCaptureAsync(CollectLogCaptureRequest request) {
            return base.Channel.CollectLogCaptureAsync(request);
        }
        
        /// <summary>
        /// Uses the commandType-plus-serverIds pair seen in RunMultipleServerUpdatesAsync but has
        /// no date range or timeout. Only these two values reach the request.
        /// </summary>
        public System.Threading.Tasks.Task<CollectLogCaptureResponse> CollectLogCaptureAsync(string commandType, int[] serverIds) {
            CollectLogCaptureRequest inValue = new CollectLogCaptureRequest();
            inValue.commandType = commandType;
            inValue.serverIds = serverIds;
            return ((Server1)(this)).CollectLogCaptureAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetXMLServerPropertiesByServerIdResponse> Server1.GetXMLServerPropertiesByServerIdAsync(GetXMLServerPropertiesByServerIdRequest request) {
            return base.Channel.GetXMLServerPropertiesByServerIdAsync(request);
        }
        
        /// <summary>
        /// Sets a single serverId on the request. The response wrapper is returned as-is, so
        /// reading the properties from it is left to the caller.
        /// </summary>
        public System.Threading.Tasks.Task<GetXMLServerPropertiesByServerIdResponse> GetXMLServerPropertiesByServerIdAsync(int serverId) {
            GetXMLServerPropertiesByServerIdRequest inValue = new GetXMLServerPropertiesByServerIdRequest();
            inValue.serverId = serverId;
            return ((Server1)(this)).GetXMLServerPropertiesByServerIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteServersResponse> Server1.DeleteServersAsync(DeleteServersRequest request) {
            return base.Channel.DeleteServersAsync(request);
        }
        
        /// <summary>
        /// Puts the caller's array reference into the request. No null or empty check is made, so a
        /// null array or an array such as new int[0] is stored exactly as given.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteServersResponse> DeleteServersAsync(int[] serverIds) {
            DeleteServersRequest inValue = new DeleteServersRequest();
            inValue.serverIds = serverIds;
            return ((Server1)(this)).DeleteServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TestServerConnectionResponse> Server1.TestServerConnectionAsync(TestServerConnectionRequest request) {
            return base.Channel.TestServerConnectionAsync(request);
        }
        
        /// <summary>
        /// Fills its request the same way as DeleteServersAsync: one serverIds array, copied by
        /// reference assignment. Only the request type differs, so the same ids go to a connection
        /// test instead of a delete.
        /// </summary>
        public System.Threading.Tasks.Task<TestServerConnectionResponse> TestServerConnectionAsync(int[] serverIds) {
            TestServerConnectionRequest inValue = new TestServerConnectionRequest();
            inValue.serverIds = serverIds;
            return ((Server1)(this)).TestServerConnectionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDuplicateServerNamesFromDBResponse> Server1.GetDuplicateServerNamesFromDBAsync(GetDuplicateServerNamesFromDBRequest request) {
            return base.Channel.GetDuplicateServerNamesFromDBAsync(request);
        }
        
        /// <summary>
        /// Pairs productId with an array of names, and both go into the request unchanged. Repeated
        /// entries within serverNames itself are not removed here, so { "a", "a" } is sent with
        /// both elements.
        /// </summary>
        public System.Threading.Tasks.Task<GetDuplicateServerNamesFromDBResponse> GetDuplicateServerNamesFromDBAsync(int productId, string[] serverNames) {
            GetDuplicateServerNamesFromDBRequest inValue = new GetDuplicateServerNamesFromDBRequest();
            inValue.productId = productId;
            inValue.serverNames = serverNames;
            return ((Server1)(this)).GetDuplicateServerNamesFromDBAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddServersResponse> Server1.AddServersAsync(AddServersRequest request) {
            return base.Channel.AddServersAsync(request);
        }
        
        /// <summary>
        /// Sends a property table in the ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType
        /// type together with full Server objects. Nothing here compares the two arrays with each
        /// other or checks either one for null.
        /// </summary>
        public System.Threading.Tasks.Task<AddServersResponse> AddServersAsync(ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] serverPropTable, Server[] servers) {
            AddServersRequest inValue = new AddServersRequest();
            inValue.serverPropTable = serverPropTable;
            inValue.servers = servers;
            return ((Server1)(this)).AddServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BulkAddServersResponse> Server1.BulkAddServersAsync(BulkAddServersRequest request) {
            return base.Channel.BulkAddServersAsync(request);
        }
        
        /// <summary>
        /// Forwards the CSV text as one string without reading or splitting it. An empty string or
        /// malformed rows reach the channel unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<BulkAddServersResponse> BulkAddServersAsync(string csvContent) {
            BulkAddServersRequest inValue = new BulkAddServersRequest();
            inValue.csvContent = csvContent;
            return ((Server1)(this)).BulkAddServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BulkAddServersCsvFileResponse> Server1.BulkAddServersCsvFileAsync(BulkAddServersCsvFileRequest request) {
            return base.Channel.BulkAddServersCsvFileAsync(request);
        }
        
        /// <summary>
        /// Sends the same CSV text together with a preview flag. This client does nothing different
        /// for true and false; the two calls differ only in the value of that request field.
        /// </summary>
        public System.Threading.Tasks.Task<BulkAddServersCsvFileResponse> BulkAddServersCsvFileAsync(string csvContent, bool preview) {
            BulkAddServersCsvFileRequest inValue = new BulkAddServersCsvFileRequest();
            inValue.csvContent = csvContent;
            inValue.preview = preview;
            return ((Server1)(this)).BulkAddServersCsvFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BatchAddRDCSResponse> Server1.BatchAddRDCSAsync(BatchAddRDCSRequest request) {
            return base.Channel.BatchAddRDCSAsync(request);
        }
        
        /// <summary>
        /// Also takes raw CSV text, like BulkAddServersAsync, but wraps it in a
        /// BatchAddRDCSRequest. The same string reaches a different channel operation.
        /// </summary>
        public System.Threading.Tasks.Task<BatchAddRDCSResponse> BatchAddRDCSAsync(string csvContent) {
            BatchAddRDCSRequest inValue = new BatchAddRDCSRequest();
            inValue.csvContent = csvContent;
            return ((Server1)(this)).BatchAddRDCSAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<BuildCSVTemplateForBulkAddServersResponse> Server1.BuildCSVTemplateForBulkAddServersAsync(BuildCSVTemplateForBulkAddServersRequest request) {
            return base.Channel.BuildCSVTemplateForBulkAddServersAsync(request);
        }
        
        /// <summary>
        /// dusId is nullable, so a null is stored in the request as null and not turned into 0.
        /// backupProductName is copied without any check.
        /// </summary>
        public System.Threading.Tasks.Task<BuildCSVTemplateForBulkAddServersResponse> BuildCSVTemplateForBulkAddServersAsync(string backupProductName, System.Nullable<int> dusId) {
            BuildCSVTemplateForBulkAddServersRequest inValue = new BuildCSVTemplateForBulkAddServersRequest();
            inValue.backupProductName = backupProductName;
            inValue.dusId = dusId;
            return ((Server1)(this)).BuildCSVTemplateForBulkAddServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<EditServersResponse> Server1.EditServersAsync(EditServersRequest request) {
            return base.Channel.EditServersAsync(request);
        }
        
        /// <summary>
        /// Uses the same property-table type as AddServersAsync but names the target servers by int
        /// id instead of passing Server objects. The caller must therefore already know the ids of
        /// the servers to edit.
        /// </summary>
        public System.Threading.Tasks.Task<EditServersResponse> EditServersAsync(ArrayOfKeyValueOfanyTypeanyTypeKeyValueOfanyTypeanyType[] serverPropTable, int[] servers) {
            EditServersRequest inValue = new EditServersRequest();
            inValue.serverPropTable = serverPropTable;
            inValue.servers = servers;
            return ((Server1)(this)).EditServersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CheckServerConnectionStatusResponse> Server1.CheckServerConnectionStatusAsync(CheckServerConnectionStatusRequest request) {
            return base.Channel.CheckServerConnectionStatusAsync(request);
        }
        
        /// <summary>
        /// Takes requestIds, not serverIds as TestServerConnectionAsync does. Whatever ints are
        /// passed are stored in the requestIds field, so passing server ids here would send them
        /// under that name.
        /// </summary>
        public System.Threading.Tasks.Task<CheckServerConnectionStatusResponse> CheckServerConnectionStatusAsync(int[] requestIds) {
            CheckServerConnectionStatusRequest inValue = new CheckServerConnectionStatusRequest();
            inValue.requestIds = requestIds;
            return ((Server1)(this)).CheckServerConnectionStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerByIdResponse> Server1.GetServerByIdAsync(GetServerByIdRequest request) {
            return base.Channel.GetServerByIdAsync(request);
        }
        
        /// <summary>
        /// Wraps one serverId. The plural GetServersByIdsAsync below covers several ids in a single
        /// call and returns its own response type.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerByIdResponse> GetServerByIdAsync(int serverId) {
            GetServerByIdRequest inValue = new GetServerByIdRequest();
            inValue.serverId = serverId;
            return ((Server1)(this)).GetServerByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServersByIdsResponse> Server1.GetServersByIdsAsync(GetServersByIdsRequest request) {
            return base.Channel.GetServersByIdsAsync(request);
        }
        
        /// <summary>
        /// Stores the whole id array in the request at once, so fetching many servers takes one
        /// channel call instead of one call per id.
        /// </summary>
        public System.Threading.Tasks.Task<GetServersByIdsResponse> GetServersByIdsAsync(int[] serverIds) {
            GetServersByIdsRequest inValue = new GetServersByIdsRequest();
            inValue.serverIds = serverIds;
            return ((Server1)(this)).GetServersByIdsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerPropertiesByServerIdsResponse> Server1.GetServerPropertiesByServerIdsAsync(GetServerPropertiesByServerIdsRequest request) {
            return base.Channel.GetServerPropertiesByServerIdsAsync(request);
        }
        
        /// <summary>
        /// The parameter is named list and is stored in the request field of the same name. As
        /// elsewhere, the array is assigned as given, with no copy or check made here.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerPropertiesByServerIdsResponse> GetServerPropertiesByServerIdsAsync(int[] list) {
            GetServerPropertiesByServerIdsRequest inValue = new GetServerPropertiesByServerIdsRequest();
            inValue.list = list;
            return ((Server1)(this)).GetServerPropertiesByServerIdsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetBackupServerZoneAssignmentsResponse> Server1.GetBackupServerZoneAssignmentsAsync(GetBackupServerZoneAssignmentsRequest request) {
            return base.Channel.GetBackupServerZoneAssignmentsAsync(request);
        }
        
        /// <summary>
        /// Reads zone assignments for the given server ids. Its counterpart below writes
        /// assignments and takes BackupServerZoningAssignment objects instead of ids.
        /// </summary>
        public System.Threading.Tasks.Task<GetBackupServerZoneAssignmentsResponse> GetBackupServerZoneAssignmentsAsync(int[] serverIds) {
            GetBackupServerZoneAssignmentsRequest inValue = new GetBackupServerZoneAssignmentsRequest();
            inValue.serverIds = serverIds;
            return ((Server1)(this)).GetBackupServerZoneAssignmentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetBackupServerZoneAssignmentsResponse> Server1.SetBackupServerZoneAssignmentsAsync(SetBackupServerZoneAssignmentsRequest request) {
            return base.Channel.SetBackupServerZoneAssignmentsAsync(request);
        }
        
        /// <summary>
        /// Forwards the caller's assignment array unchanged. Building or validating the individual
        /// assignments is left entirely to the caller.
        /// </summary>
        public System.Threading.Tasks.Task<SetBackupServerZoneAssignmentsResponse> SetBackupServerZoneAssignmentsAsync(BackupServerZoningAssignment[] zoningAssignment) {
            SetBackupServerZoneAssignmentsRequest inValue = new SetBackupServerZoneAssignmentsRequest();
            inValue.zoningAssignment = zoningAssignment;
            return ((Server1)(this)).SetBackupServerZoneAssignmentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DecommissionServerResponse> Server1.DecommissionServerAsync(DecommissionServerRequest request) {
            return base.Channel.DecommissionServerAsync(request);
        }
        
        /// <summary>
        /// Accepts an array even though the name is singular, so several servers can be passed in
        /// one call. The array is stored exactly as given.
        /// </summary>
        public System.Threading.Tasks.Task<DecommissionServerResponse> DecommissionServerAsync(int[] serverIds) {
            DecommissionServerRequest inValue = new DecommissionServerRequest();
            inValue.serverIds = serverIds;
            return ((Server1)(this)).DecommissionServerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerWithScheduleGroupPropertiesListResponse> Server1.GetServerWithScheduleGroupPropertiesListAsync(GetServerWithScheduleGroupPropertiesListRequest request) {
            return base.Channel.GetServerWithScheduleGroupPropertiesListAsync(request);
        }
        
        /// <summary>
        /// Takes no arguments and sends an empty request, in the same way as the other list
        /// operations here.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerWithScheduleGroupPropertiesListResponse> GetServerWithScheduleGroupPropertiesListAsync() {
            GetServerWithScheduleGroupPropertiesListRequest inValue = new GetServerWithScheduleGroupPropertiesListRequest();
            return ((Server1)(this)).GetServerWithScheduleGroupPropertiesListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetUpdateTypesSupportedByServerResponse> Server1.GetUpdateTypesSupportedByServerAsync(GetUpdateTypesSupportedByServerRequest request) {
            return base.Channel.GetUpdateTypesSupportedByServerAsync(request);
        }
        
        /// <summary>
        /// Wraps one serverId. The response wrapper is returned without inspection, so reading the
        /// supported update types is left to the caller.
        /// </summary>
        public System.Threading.Tasks.Task<GetUpdateTypesSupportedByServerResponse> GetUpdateTypesSupportedByServerAsync(int serverId) {
            GetUpdateTypesSupportedByServerRequest inValue = new GetUpdateTypesSupportedByServerRequest();
            inValue.serverId = serverId;
            return ((Server1)(this)).GetUpdateTypesSupportedByServerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerListResponse> Server1.GetServerListAsync(GetServerListRequest request) {
            return base.Channel.GetServerListAsync(request);
        }
        
        /// <summary>
        /// Builds an empty request; the server list is whatever the response wrapper carries.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerListResponse> GetServerListAsync() {
            GetServerListRequest inValue = new GetServerListRequest();
            return ((Server1)(this)).GetServerListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetEffectiveDDDateResponse> Server1.SetEffectiveDDDateAsync(SetEffectiveDDDateRequest request) {
            return base.Channel.SetEffectiveDDDateAsync(request);
        }
        
        /// <summary>
        /// Unlike the update methods above, date is a plain DateTime, not a nullable one. A date
        /// value is therefore always placed in the request together with the serverPolicyPair
        /// array.
        /// </summary>
        public System.Threading.Tasks.Task<SetEffectiveDDDateResponse> SetEffectiveDDDateAsync(serverPolicyPair[] serverPolicyPairs, System.DateTime date) {
            SetEffectiveDDDateRequest inValue = new SetEffectiveDDDateRequest();
            inValue.serverPolicyPairs = serverPolicyPairs;
            inValue.date = date;
            return ((Server1)(this)).SetEffectiveDDDateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetReportCriteriaHTMLStringResponse> Server1.GetReportCriteriaHTMLStringAsync(GetReportCriteriaHTMLStringRequest request) {
            return base.Channel.GetReportCriteriaHTMLStringAsync(request);
        }
        
        /// <summary>
        /// Sends one criteriaId. The HTML string comes back inside the response wrapper and is not
        /// read or processed here.
        /// </summary>
        public System.Threading.Tasks.Task<GetReportCriteriaHTMLStringResponse> GetReportCriteriaHTMLStringAsync(int criteriaId) {
            GetReportCriteriaHTMLStringRequest inValue = new GetReportCriteriaHTMLStringRequest();
            inValue.criteriaId = criteriaId;
            return ((Server1)(this)).GetReportCriteriaHTMLStringAsync(inValue);
        }
        
        /// <summary>
        /// Passes its three arguments straight to the channel with no request wrapper. The two GUID
        /// strings are forwarded as text and not parsed, so any string value goes through.
        /// </summary>
        public System.Threading.Tasks.Task SetReportDataCriteriaSavedReportAsync(int savedreportId, string reportGuid, string operationGuid) {
            return base.Channel.SetReportDataCriteriaSavedReportAsync(savedreportId, reportGuid, operationGuid);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerViewListResponse> Server1.GetServerViewListAsync(GetServerViewListRequest request) {
            return base.Channel.GetServerViewListAsync(request);
        }
        
        /// <summary>
        /// Empty-request list call, following the same path as GetServerListAsync through a cast to
        /// Server1.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerViewListResponse> GetServerViewListAsync() {
            GetServerViewListRequest inValue = new GetServerViewListRequest();
            return ((Server1)(this)).GetServerViewListAsync(inValue);
        }
        
        /// <summary>
        /// Public but takes the request object itself, so there is no plain-argument overload here.
        /// The caller must build and fill an AddServerGroupRequest before calling.
        /// </summary>
        public System.Threading.Tasks.Task<AddServerGroupResponse> AddServerGroupAsync(AddServerGroupRequest request) {
            return base.Channel.AddServerGroupAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateServerGroupResponse> Server1.UpdateServerGroupAsync(UpdateServerGroupRequest request) {
            return base.Channel.UpdateServerGroupAsync(request);
        }
        
        /// <summary>
        /// Wraps a whole ServerGroup object in the request. Which of its members are used is
        /// decided by the receiving operation, not here.
        /// </summary>
        public System.Threading.Tasks.Task<UpdateServerGroupResponse> UpdateServerGroupAsync(ServerGroup servergroup) {
            UpdateServerGroupRequest inValue = new UpdateServerGroupRequest();
            inValue.servergroup = servergroup;
            return ((Server1)(this)).UpdateServerGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteServerGroupsResponse> Server1.DeleteServerGroupsAsync(DeleteServerGroupsRequest request) {
            return base.Channel.DeleteServerGroupsAsync(request);
        }
        
        /// <summary>
        /// Takes an array of group ids, stored as given. Deleting several groups needs only one
        /// call.
        /// </summary>
        public System.Threading.Tasks.Task<DeleteServerGroupsResponse> DeleteServerGroupsAsync(int[] groupIds) {
            DeleteServerGroupsRequest inValue = new DeleteServerGroupsRequest();
            inValue.groupIds = groupIds;
            return ((Server1)(this)).DeleteServerGroupsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerGroupsByIdsResponse> Server1.GetServerGroupsByIdsAsync(GetServerGroupsByIdsRequest request) {
            return base.Channel.GetServerGroupsByIdsAsync(request);
        }
        
        /// <summary>
        /// Uses the same groupIds field name as DeleteServerGroupsAsync. The same array can be
        /// passed to either method, with only the request type changing.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerGroupsByIdsResponse> GetServerGroupsByIdsAsync(int[] groupIds) {
            GetServerGroupsByIdsRequest inValue = new GetServerGroupsByIdsRequest();
            inValue.groupIds = groupIds;
            return ((Server1)(this)).GetServerGroupsByIdsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetServerGroupListResponse> Server1.GetServerGroupListAsync(GetServerGroupListRequest request) {
            return base.Channel.GetServerGroupListAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request to list every server group through the explicit member above.
        /// </summary>
        public System.Threading.Tasks.Task<GetServerGroupListResponse> GetServerGroupListAsync() {
            GetServerGroupListRequest inValue = new GetServerGroupListRequest();
            return ((Server1)(this)).GetServerGroupListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetClientViewListResponse> Server1.GetClientViewListAsync(GetClientViewListRequest request) {
            return base.Channel.GetClientViewListAsync(request);
        }
        
        /// <summary>
        /// Takes a serverId but uses its own request type, distinct from the server-level lookups
        /// above.
        /// </summary>
        public System.Threading.Tasks.Task<GetClientViewListResponse> GetClientViewListAsync(int serverId) {
            GetClientViewListRequest inValue = new GetClientViewListRequest();
            inValue.serverId = serverId;
            return ((Server1)(this)).GetClientViewListAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DashboardSettingsReadResponse> Server1.DashboardSettingsReadAsync(DashboardSettingsReadRequest request) {
            return base.Channel.DashboardSettingsReadAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request. The settings it returns use the DashboardSettings type, the same
        /// type that DashboardSettingsUpdateAsync below takes.
        /// </summary>
        public System.Threading.Tasks.Task<DashboardSettingsReadResponse> DashboardSettingsReadAsync() {
            DashboardSettingsReadRequest inValue = new DashboardSettingsReadRequest();
            return ((Server1)(this)).DashboardSettingsReadAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DashboardSettingsUpdateResponse> Server1.DashboardSettingsUpdateAsync(DashboardSettingsUpdateRequest request) {
            return base.Channel.DashboardSettingsUpdateAsync(request);
        }
        
        /// <summary>
        /// Sends the whole DashboardSettings object in one request. A caller can read the settings
        /// with the method above, change them, and pass the object back here.
        /// </summary>
        public System.Threading.Tasks.Task<DashboardSettingsUpdateResponse> DashboardSettingsUpdateAsync(DashboardSettings settings) {
            DashboardSettingsUpdateRequest inValue = new DashboardSettingsUpdateRequest();
            inValue.settings = settings;
            return ((Server1)(this)).DashboardSettingsUpdateAsync(inValue);
        }
        
        /// <summary>
        /// Like the other explicit members, this one can only be reached through a Server1
        /// reference. The caller builds the ExportUNCPathSettingsReadRequest and gets back the
        /// channel's response wrapper unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ExportUNCPathSettingsReadResponse> Server1.ExportUNCPathSettingsReadAsync(ExportUNCPathSettingsReadRequest request) {
            return base.Channel.ExportUNCPathSettingsReadAsync(request);
        }
    }
}
