/*
 * Client-side proxy methods for a remote service contract, covering export path settings, queued
 * database operations, backup products, DUS and RDC packages, schedule groups, time zones,
 * dashboard settings, email and user groups. Most operations come in pairs: a hidden explicit
 * implementation of Server1 that hands a request message object to base.Channel, and a public
 * overload that takes plain arguments, copies them into a new request object and calls the hidden
 * member through a cast of this to Server1. A few operations take their arguments directly in the
 * contract, so they pass them to the channel with no request object. Every method returns the
 * channel's Task without awaiting it, so results and communication failures show up only when the
 * caller awaits; the class keeps no state of its own beyond the channel held by ClientBase.
 */
namespace AppServerReference {
    
    
    public partial class ServerClient : System.ServiceModel.ClientBase<AppServerReference.Server1>, AppServerReference.Server1 {
        
        /// <summary>
        /// Builds a request message with no fields set, so the server receives only the operation
        /// itself. The cast to Server1 is required because the member that takes the request object
        /// is an explicit interface implementation, which cannot be reached through a ServerClient
        /// reference; without the cast this line would not compile.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportUNCPathSettingsReadResponse> ExportUNCPathSettingsReadAsync() {
            AppServerReference.ExportUNCPathSettingsReadRequest inValue = new AppServerReference.ExportUNCPathSettingsReadRequest();
            return ((AppServerReference.Server1)(this)).ExportUNCPathSettingsReadAsync(inValue);
        }
        
        /// <summary>
        /// Advanced browsability keeps this request-object form out of default IntelliSense lists,
        /// leaving the plain-argument overload as the visible entry point. The body only forwards
        /// the message to the ClientBase channel, which performs the call, and returns that Task as
        /// is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportUNCPathSettingsUpdateResponse> AppServerReference.Server1.ExportUNCPathSettingsUpdateAsync(AppServerReference.ExportUNCPathSettingsUpdateRequest request) {
            return base.Channel.ExportUNCPathSettingsUpdateAsync(request);
        }
        
        /// <summary>
        /// The settings object is placed in the request unchanged, null included; this method does
        /// no validation, so anything the service needs checked has to be checked before calling.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportUNCPathSettingsUpdateResponse> ExportUNCPathSettingsUpdateAsync(AppServerReference.ExportUNCPathSettings settings) {
            AppServerReference.ExportUNCPathSettingsUpdateRequest inValue = new AppServerReference.ExportUNCPathSettingsUpdateRequest();
            inValue.settings = settings;
            return ((AppServerReference.Server1)(this)).ExportUNCPathSettingsUpdateAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the provider path read; the public parameterless overload
        /// below routes through here.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsReadResponse> AppServerReference.Server1.ExportProviderPathSettingsReadAsync(AppServerReference.ExportProviderPathSettingsReadRequest request) {
            return base.Channel.ExportProviderPathSettingsReadAsync(request);
        }
        
        /// <summary>
        /// Same shape as the UNC path read: an empty request object is built and sent through the
        /// explicit Server1 member, which passes it to the channel.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsReadResponse> ExportProviderPathSettingsReadAsync() {
            AppServerReference.ExportProviderPathSettingsReadRequest inValue = new AppServerReference.ExportProviderPathSettingsReadRequest();
            return ((AppServerReference.Server1)(this)).ExportProviderPathSettingsReadAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the update message to the channel; whether the update succeeded can be learned
        /// only from the response once the Task completes.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsUpdateResponse> AppServerReference.Server1.ExportProviderPathSettingsUpdateAsync(AppServerReference.ExportProviderPathSettingsUpdateRequest request) {
            return base.Channel.ExportProviderPathSettingsUpdateAsync(request);
        }
        
        /// <summary>
        /// Takes the same ExportProviderPathSettings type as the test call further down, so one
        /// settings object can be tested first and then saved with this method.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsUpdateResponse> ExportProviderPathSettingsUpdateAsync(AppServerReference.ExportProviderPathSettings settings) {
            AppServerReference.ExportProviderPathSettingsUpdateRequest inValue = new AppServerReference.ExportProviderPathSettingsUpdateRequest();
            inValue.settings = settings;
            return ((AppServerReference.Server1)(this)).ExportProviderPathSettingsUpdateAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the provider path test; it forwards to the channel like
        /// the others in this class.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsTestResponse> AppServerReference.Server1.ExportProviderPathSettingsTestAsync(AppServerReference.ExportProviderPathSettingsTestRequest request) {
            return base.Channel.ExportProviderPathSettingsTestAsync(request);
        }
        
        /// <summary>
        /// Wraps the settings into a test request instead of an update request; nothing here stores
        /// them, so what the test does with the settings depends only on the service operation.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportProviderPathSettingsTestResponse> ExportProviderPathSettingsTestAsync(AppServerReference.ExportProviderPathSettings settings) {
            AppServerReference.ExportProviderPathSettingsTestRequest inValue = new AppServerReference.ExportProviderPathSettingsTestRequest();
            inValue.settings = settings;
            return ((AppServerReference.Server1)(this)).ExportProviderPathSettingsTestAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the filtered list request to the channel; the filter values travel inside the
        /// request object built by the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDatabaseOperationListResponse> AppServerReference.Server1.GetDatabaseOperationListAsync(AppServerReference.GetDatabaseOperationListRequest request) {
            return base.Channel.GetDatabaseOperationListAsync(request);
        }
        
        /// <summary>
        /// All three filters are copied into the request unchanged. isScheduled is of the enum type
        /// ESchedulingStatus rather than bool, so it carries a value of that enum, and commandType
        /// is a free string that is passed as given, null or empty included.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDatabaseOperationListResponse> GetDatabaseOperationListAsync(string commandType, AppServerReference.EStatusCode statusCode, AppServerReference.ESchedulingStatus isScheduled) {
            AppServerReference.GetDatabaseOperationListRequest inValue = new AppServerReference.GetDatabaseOperationListRequest();
            inValue.commandType = commandType;
            inValue.statusCode = statusCode;
            inValue.isScheduled = isScheduled;
            return ((AppServerReference.Server1)(this)).GetDatabaseOperationListAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the cancel call; the id array reaches the channel inside the request
        /// object.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.CancelRequestResponse> AppServerReference.Server1.CancelRequestAsync(AppServerReference.CancelRequestRequest request) {
            return base.Channel.CancelRequestAsync(request);
        }
        
        /// <summary>
        /// The whole id array goes into one request, so several requests are cancelled in a single
        /// round trip; a null or empty array is forwarded as given, since no check is made here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.CancelRequestResponse> CancelRequestAsync(int[] requestIds) {
            AppServerReference.CancelRequestRequest inValue = new AppServerReference.CancelRequestRequest();
            inValue.requestIds = requestIds;
            return ((AppServerReference.Server1)(this)).CancelRequestAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the unfiltered backup product list request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductListResponse> AppServerReference.Server1.GetBackupProductListAsync(AppServerReference.GetBackupProductListRequest request) {
            return base.Channel.GetBackupProductListAsync(request);
        }
        
        /// <summary>
        /// No arguments: the request is sent with no fields set, in contrast to the by-id and
        /// by-server variants that follow.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetBackupProductListResponse> GetBackupProductListAsync() {
            AppServerReference.GetBackupProductListRequest inValue = new AppServerReference.GetBackupProductListRequest();
            return ((AppServerReference.Server1)(this)).GetBackupProductListAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the lookup by product id; it passes the message to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductByIdResponse> AppServerReference.Server1.GetBackupProductByIdAsync(AppServerReference.GetBackupProductByIdRequest request) {
            return base.Channel.GetBackupProductByIdAsync(request);
        }
        
        /// <summary>
        /// Copies the single product id into the request; any int, zero or negative included, is
        /// sent, and how an unknown id is answered is up to the service.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetBackupProductByIdResponse> GetBackupProductByIdAsync(int productId) {
            AppServerReference.GetBackupProductByIdRequest inValue = new AppServerReference.GetBackupProductByIdRequest();
            inValue.productId = productId;
            return ((AppServerReference.Server1)(this)).GetBackupProductByIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the per-server product lookup to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductByServerIdResponse> AppServerReference.Server1.GetBackupProductByServerIdAsync(AppServerReference.GetBackupProductByServerIdRequest request) {
            return base.Channel.GetBackupProductByServerIdAsync(request);
        }
        
        /// <summary>
        /// Single-server form; for several servers the batch method
        /// GetBackupProductsByServerIdsAsync sends all ids in one request instead of one call per
        /// server.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetBackupProductByServerIdResponse> GetBackupProductByServerIdAsync(int serverId) {
            AppServerReference.GetBackupProductByServerIdRequest inValue = new AppServerReference.GetBackupProductByServerIdRequest();
            inValue.serverId = serverId;
            return ((AppServerReference.Server1)(this)).GetBackupProductByServerIdAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the update type lookup for one product.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetServerUpdateTypesByProductIdResponse> AppServerReference.Server1.GetServerUpdateTypesByProductIdAsync(AppServerReference.GetServerUpdateTypesByProductIdRequest request) {
            return base.Channel.GetServerUpdateTypesByProductIdAsync(request);
        }
        
        /// <summary>
        /// Per-product form; GetAllPossibleTypesOfUpdateAsync further down asks for the unfiltered
        /// set with an empty request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetServerUpdateTypesByProductIdResponse> GetServerUpdateTypesByProductIdAsync(int productId) {
            AppServerReference.GetServerUpdateTypesByProductIdRequest inValue = new AppServerReference.GetServerUpdateTypesByProductIdRequest();
            inValue.productId = productId;
            return ((AppServerReference.Server1)(this)).GetServerUpdateTypesByProductIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the batch lookup message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetBackupProductsByServerIdsResponse> AppServerReference.Server1.GetBackupProductsByServerIdsAsync(AppServerReference.GetBackupProductsByServerIdsRequest request) {
            return base.Channel.GetBackupProductsByServerIdsAsync(request);
        }
        
        /// <summary>
        /// The parameter named list carries server ids and is assigned to the request's list field
        /// unchanged; a null or empty array is not intercepted here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetBackupProductsByServerIdsResponse> GetBackupProductsByServerIdsAsync(int[] list) {
            AppServerReference.GetBackupProductsByServerIdsRequest inValue = new AppServerReference.GetBackupProductsByServerIdsRequest();
            inValue.list = list;
            return ((AppServerReference.Server1)(this)).GetBackupProductsByServerIdsAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the XML properties definition lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetXMLPropertiesDefinitionByProductIdResponse> AppServerReference.Server1.GetXMLPropertiesDefinitionByProductIdAsync(AppServerReference.GetXMLPropertiesDefinitionByProductIdRequest request) {
            return base.Channel.GetXMLPropertiesDefinitionByProductIdAsync(request);
        }
        
        /// <summary>
        /// Copies the product id into the request; the response type carries whatever definition
        /// the service returns for that id.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetXMLPropertiesDefinitionByProductIdResponse> GetXMLPropertiesDefinitionByProductIdAsync(int productId) {
            AppServerReference.GetXMLPropertiesDefinitionByProductIdRequest inValue = new AppServerReference.GetXMLPropertiesDefinitionByProductIdRequest();
            inValue.productId = productId;
            return ((AppServerReference.Server1)(this)).GetXMLPropertiesDefinitionByProductIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the unfiltered update type request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllPossibleTypesOfUpdateResponse> AppServerReference.Server1.GetAllPossibleTypesOfUpdateAsync(AppServerReference.GetAllPossibleTypesOfUpdateRequest request) {
            return base.Channel.GetAllPossibleTypesOfUpdateAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request; compare GetServerUpdateTypesByProductIdAsync, which narrows the
        /// same kind of data to one product id.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAllPossibleTypesOfUpdateResponse> GetAllPossibleTypesOfUpdateAsync() {
            AppServerReference.GetAllPossibleTypesOfUpdateRequest inValue = new AppServerReference.GetAllPossibleTypesOfUpdateRequest();
            return ((AppServerReference.Server1)(this)).GetAllPossibleTypesOfUpdateAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the full DUS list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDUSListResponse> AppServerReference.Server1.GetDUSListAsync(AppServerReference.GetDUSListRequest request) {
            return base.Channel.GetDUSListAsync(request);
        }
        
        /// <summary>
        /// No filter is set on the request, so this asks for the full list; the product-filtered
        /// and per-server forms follow.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDUSListResponse> GetDUSListAsync() {
            AppServerReference.GetDUSListRequest inValue = new AppServerReference.GetDUSListRequest();
            return ((AppServerReference.Server1)(this)).GetDUSListAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the product-filtered DUS list request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDUSListForProductsResponse> AppServerReference.Server1.GetDUSListForProductsAsync(AppServerReference.GetDUSListForProductsRequest request) {
            return base.Channel.GetDUSListForProductsAsync(request);
        }
        
        /// <summary>
        /// The product id array goes into the request as given; passing several ids here replaces
        /// one call per product.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDUSListForProductsResponse> GetDUSListForProductsAsync(int[] productIds) {
            AppServerReference.GetDUSListForProductsRequest inValue = new AppServerReference.GetDUSListForProductsRequest();
            inValue.productIds = productIds;
            return ((AppServerReference.Server1)(this)).GetDUSListForProductsAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the DUS lookup by server id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDUSByServerIdResponse> AppServerReference.Server1.GetDUSByServerIdAsync(AppServerReference.GetDUSByServerIdRequest request) {
            return base.Channel.GetDUSByServerIdAsync(request);
        }
        
        /// <summary>
        /// Copies the server id into the request; compare GetDUSByHostIdAsync below, which looks up
        /// by host id through a separate operation and request type.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDUSByServerIdResponse> GetDUSByServerIdAsync(int serverId) {
            AppServerReference.GetDUSByServerIdRequest inValue = new AppServerReference.GetDUSByServerIdRequest();
            inValue.serverId = serverId;
            return ((AppServerReference.Server1)(this)).GetDUSByServerIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the add message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddDUSRDCResponse> AppServerReference.Server1.AddDUSRDCAsync(AppServerReference.AddDUSRDCRequest request) {
            return base.Channel.AddDUSRDCAsync(request);
        }
        
        /// <summary>
        /// Takes a DUS object, the same type UpdateDUSRDCAsync takes, and stores it in the
        /// request's dusRDC field unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddDUSRDCResponse> AddDUSRDCAsync(AppServerReference.DUS dusRDC) {
            AppServerReference.AddDUSRDCRequest inValue = new AppServerReference.AddDUSRDCRequest();
            inValue.dusRDC = dusRDC;
            return ((AppServerReference.Server1)(this)).AddDUSRDCAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the update message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateDUSRDCResponse> AppServerReference.Server1.UpdateDUSRDCAsync(AppServerReference.UpdateDUSRDCRequest request) {
            return base.Channel.UpdateDUSRDCAsync(request);
        }
        
        /// <summary>
        /// Same payload type and field name as the add call; only the request type, and so the
        /// operation invoked, differs.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateDUSRDCResponse> UpdateDUSRDCAsync(AppServerReference.DUS dusRDC) {
            AppServerReference.UpdateDUSRDCRequest inValue = new AppServerReference.UpdateDUSRDCRequest();
            inValue.dusRDC = dusRDC;
            return ((AppServerReference.Server1)(this)).UpdateDUSRDCAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the DUS lookup by host id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDUSByHostIdResponse> AppServerReference.Server1.GetDUSByHostIdAsync(AppServerReference.GetDUSByHostIdRequest request) {
            return base.Channel.GetDUSByHostIdAsync(request);
        }
        
        /// <summary>
        /// Copies the host id into the request and sends it through the explicit Server1 member.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDUSByHostIdResponse> GetDUSByHostIdAsync(int hostId) {
            AppServerReference.GetDUSByHostIdRequest inValue = new AppServerReference.GetDUSByHostIdRequest();
            inValue.hostId = hostId;
            return ((AppServerReference.Server1)(this)).GetDUSByHostIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the toggle message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ToggleDUSRDCResponse> AppServerReference.Server1.ToggleDUSRDCAsync(AppServerReference.ToggleDUSRDCRequest request) {
            return base.Channel.ToggleDUSRDCAsync(request);
        }
        
        /// <summary>
        /// One enable flag applies to every host id in the array, all sent in a single request; to
        /// enable some hosts and disable others, the caller makes two calls, one per flag value.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ToggleDUSRDCResponse> ToggleDUSRDCAsync(bool enable, int[] hostIds) {
            AppServerReference.ToggleDUSRDCRequest inValue = new AppServerReference.ToggleDUSRDCRequest();
            inValue.enable = enable;
            inValue.hostIds = hostIds;
            return ((AppServerReference.Server1)(this)).ToggleDUSRDCAsync(inValue);
        }
        
        /// <summary>
        /// This contract operation takes its three values directly, so there is no request wrapper
        /// and no hidden member: the arguments go straight to the channel and the result is an
        /// EDBResult rather than a response message.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EDBResult> PushNotificationPackageAsync(int hostNodeId, int packageId, System.DateTime startDatetime) {
            return base.Channel.PushNotificationPackageAsync(hostNodeId, packageId, startDatetime);
        }
        
        /// <summary>
        /// Also unwrapped. The argument order is package id first and destination host node id
        /// second, the reverse of PushNotificationPackageAsync; both are int, so swapping them
        /// compiles and sends the wrong ids without error.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EDBResult> CancelPackageAsync(int packageId, int destinationHostNodeId) {
            return base.Channel.CancelPackageAsync(packageId, destinationHostNodeId);
        }
        
        /// <summary>
        /// Forwards the status change notification message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.PushChangeRdcsStatusNotificationResponse> AppServerReference.Server1.PushChangeRdcsStatusNotificationAsync(AppServerReference.PushChangeRdcsStatusNotificationRequest request) {
            return base.Channel.PushChangeRdcsStatusNotificationAsync(request);
        }
        
        /// <summary>
        /// Copies the destination node, the ERemoteDcsActionType value and the user SID string into
        /// the request; userSid is passed as given and is not checked here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.PushChangeRdcsStatusNotificationResponse> PushChangeRdcsStatusNotificationAsync(int destinationHostNodeId, AppServerReference.ERemoteDcsActionType remoteDcsOperation, string userSid) {
            AppServerReference.PushChangeRdcsStatusNotificationRequest inValue = new AppServerReference.PushChangeRdcsStatusNotificationRequest();
            inValue.destinationHostNodeId = destinationHostNodeId;
            inValue.remoteDcsOperation = remoteDcsOperation;
            inValue.userSid = userSid;
            return ((AppServerReference.Server1)(this)).PushChangeRdcsStatusNotificationAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the latest package lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetLatestDcfuRdcPackageResponse> AppServerReference.Server1.GetLatestDcfuRdcPackageAsync(AppServerReference.GetLatestDcfuRdcPackageRequest request) {
            return base.Channel.GetLatestDcfuRdcPackageAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request; choosing which package counts as latest is left to the service,
        /// since nothing here selects one.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetLatestDcfuRdcPackageResponse> GetLatestDcfuRdcPackageAsync() {
            AppServerReference.GetLatestDcfuRdcPackageRequest inValue = new AppServerReference.GetLatestDcfuRdcPackageRequest();
            return ((AppServerReference.Server1)(this)).GetLatestDcfuRdcPackageAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the upgrade package list request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetRdcUpgradePackageListResponse> AppServerReference.Server1.GetRdcUpgradePackageListAsync(AppServerReference.GetRdcUpgradePackageListRequest request) {
            return base.Channel.GetRdcUpgradePackageListAsync(request);
        }
        
        /// <summary>
        /// No arguments; the request is sent with no fields set.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetRdcUpgradePackageListResponse> GetRdcUpgradePackageListAsync() {
            AppServerReference.GetRdcUpgradePackageListRequest inValue = new AppServerReference.GetRdcUpgradePackageListRequest();
            return ((AppServerReference.Server1)(this)).GetRdcUpgradePackageListAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the exchange package list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDcfuExchangePackagesListResponse> AppServerReference.Server1.GetDcfuExchangePackagesListAsync(AppServerReference.GetDcfuExchangePackagesListRequest request) {
            return base.Channel.GetDcfuExchangePackagesListAsync(request);
        }
        
        /// <summary>
        /// Parameterless, like the two package lookups above: it builds an empty request and calls
        /// through the Server1 cast.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDcfuExchangePackagesListResponse> GetDcfuExchangePackagesListAsync() {
            AppServerReference.GetDcfuExchangePackagesListRequest inValue = new AppServerReference.GetDcfuExchangePackagesListRequest();
            return ((AppServerReference.Server1)(this)).GetDcfuExchangePackagesListAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the single-server schedule request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetServerScheduleResponse> AppServerReference.Server1.GetServerScheduleAsync(AppServerReference.GetServerScheduleRequest request) {
            return base.Channel.GetServerScheduleAsync(request);
        }
        
        /// <summary>
        /// Sends one server id plus a command type string; the string is passed as given, so a
        /// mismatched or null value goes to the service unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetServerScheduleResponse> GetServerScheduleAsync(int serverId, string commandType) {
            AppServerReference.GetServerScheduleRequest inValue = new AppServerReference.GetServerScheduleRequest();
            inValue.serverId = serverId;
            inValue.commandType = commandType;
            return ((AppServerReference.Server1)(this)).GetServerScheduleAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the batch schedule request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetServerSchedulesByServerIdsResponse> AppServerReference.Server1.GetServerSchedulesByServerIdsAsync(AppServerReference.GetServerSchedulesByServerIdsRequest request) {
            return base.Channel.GetServerSchedulesByServerIdsAsync(request);
        }
        
        /// <summary>
        /// Batch form of GetServerScheduleAsync, but with commandType first and the id array
        /// second, the reverse of the single-server order; one command type applies to all ids in
        /// the array.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetServerSchedulesByServerIdsResponse> GetServerSchedulesByServerIdsAsync(string commandType, int[] serverIds) {
            AppServerReference.GetServerSchedulesByServerIdsRequest inValue = new AppServerReference.GetServerSchedulesByServerIdsRequest();
            inValue.commandType = commandType;
            inValue.serverIds = serverIds;
            return ((AppServerReference.Server1)(this)).GetServerSchedulesByServerIdsAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the schedule group lookup by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupByIdResponse> AppServerReference.Server1.GetScheduleGroupByIdAsync(AppServerReference.GetScheduleGroupByIdRequest request) {
            return base.Channel.GetScheduleGroupByIdAsync(request);
        }
        
        /// <summary>
        /// Copies the group id into the request; compare the name-based lookup below.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupByIdResponse> GetScheduleGroupByIdAsync(int groupId) {
            AppServerReference.GetScheduleGroupByIdRequest inValue = new AppServerReference.GetScheduleGroupByIdRequest();
            inValue.groupId = groupId;
            return ((AppServerReference.Server1)(this)).GetScheduleGroupByIdAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the schedule group lookup by name.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupByNameResponse> AppServerReference.Server1.GetScheduleGroupByNameAsync(AppServerReference.GetScheduleGroupByNameRequest request) {
            return base.Channel.GetScheduleGroupByNameAsync(request);
        }
        
        /// <summary>
        /// The name string is sent as given, with no trimming or case handling here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupByNameResponse> GetScheduleGroupByNameAsync(string scheduleName) {
            AppServerReference.GetScheduleGroupByNameRequest inValue = new AppServerReference.GetScheduleGroupByNameRequest();
            inValue.scheduleName = scheduleName;
            return ((AppServerReference.Server1)(this)).GetScheduleGroupByNameAsync(inValue);
        }
        
        /// <summary>
        /// Unlike most operations here, the public method takes the request message itself and
        /// passes it straight to the channel, so the caller must build and fill
        /// SaveScheduleGroupRequest.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SaveScheduleGroupResponse> SaveScheduleGroupAsync(AppServerReference.SaveScheduleGroupRequest request) {
            return base.Channel.SaveScheduleGroupAsync(request);
        }
        
        /// <summary>
        /// Unwrapped contract operation: the group id goes directly to the channel, and the outcome
        /// comes back as an EDBResult instead of a response message.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EDBResult> DeleteScheduleGroupAsync(int groupId) {
            return base.Channel.DeleteScheduleGroupAsync(groupId);
        }
        
        /// <summary>
        /// Forwards the schedule group view list request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupViewListResponse> AppServerReference.Server1.GetScheduleGroupViewListAsync(AppServerReference.GetScheduleGroupViewListRequest request) {
            return base.Channel.GetScheduleGroupViewListAsync(request);
        }
        
        /// <summary>
        /// Copies the EScheduleGroupType filter into the request; GetScheduleGroupListAsync below
        /// uses the same filter and adds a showUnscheduled flag.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupViewListResponse> GetScheduleGroupViewListAsync(AppServerReference.EScheduleGroupType type) {
            AppServerReference.GetScheduleGroupViewListRequest inValue = new AppServerReference.GetScheduleGroupViewListRequest();
            inValue.type = type;
            return ((AppServerReference.Server1)(this)).GetScheduleGroupViewListAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the schedule group list request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupListResponse> AppServerReference.Server1.GetScheduleGroupListAsync(AppServerReference.GetScheduleGroupListRequest request) {
            return base.Channel.GetScheduleGroupListAsync(request);
        }
        
        /// <summary>
        /// Both the group type and the showUnscheduled flag are copied into the request; they are
        /// independent fields, so each combination is a distinct query.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetScheduleGroupListResponse> GetScheduleGroupListAsync(AppServerReference.EScheduleGroupType type, bool showUnscheduled) {
            AppServerReference.GetScheduleGroupListRequest inValue = new AppServerReference.GetScheduleGroupListRequest();
            inValue.type = type;
            inValue.showUnscheduled = showUnscheduled;
            return ((AppServerReference.Server1)(this)).GetScheduleGroupListAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the assignment message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AssignScheduleGroupToMultipleServersResponse> AppServerReference.Server1.AssignScheduleGroupToMultipleServersAsync(AppServerReference.AssignScheduleGroupToMultipleServersRequest request) {
            return base.Channel.AssignScheduleGroupToMultipleServersAsync(request);
        }
        
        /// <summary>
        /// Sends one schedule group id together with the servers array, passed unchanged; one call
        /// assigns that group for every entry in the array.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AssignScheduleGroupToMultipleServersResponse> AssignScheduleGroupToMultipleServersAsync(int scheduleGroupId, AppServerReference.ArrayOfKeyValueOfstringArrayOfintty7Ep6D1KeyValueOfstringArrayOfintty7Ep6D1[] servers) {
            AppServerReference.AssignScheduleGroupToMultipleServersRequest inValue = new AppServerReference.AssignScheduleGroupToMultipleServersRequest();
            inValue.scheduleGroupId = scheduleGroupId;
            inValue.servers = servers;
            return ((AppServerReference.Server1)(this)).AssignScheduleGroupToMultipleServersAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the maintenance schedule id lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDatabaseMaintenanceScheduleIdsResponse> AppServerReference.Server1.GetDatabaseMaintenanceScheduleIdsAsync(AppServerReference.GetDatabaseMaintenanceScheduleIdsRequest request) {
            return base.Channel.GetDatabaseMaintenanceScheduleIdsAsync(request);
        }
        
        /// <summary>
        /// Takes no arguments and sends an empty request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDatabaseMaintenanceScheduleIdsResponse> GetDatabaseMaintenanceScheduleIdsAsync() {
            AppServerReference.GetDatabaseMaintenanceScheduleIdsRequest inValue = new AppServerReference.GetDatabaseMaintenanceScheduleIdsRequest();
            return ((AppServerReference.Server1)(this)).GetDatabaseMaintenanceScheduleIdsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the pause or resume request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.PauseResumeAllSchedulesResponse> AppServerReference.Server1.PauseResumeAllSchedulesAsync(AppServerReference.PauseResumeAllSchedulesRequest request) {
            return base.Channel.PauseResumeAllSchedulesAsync(request);
        }
        
        /// <summary>
        /// The request is sent with no fields set, so nothing in this call chooses between pausing
        /// and resuming; the caller cannot steer that from here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.PauseResumeAllSchedulesResponse> PauseResumeAllSchedulesAsync() {
            AppServerReference.PauseResumeAllSchedulesRequest inValue = new AppServerReference.PauseResumeAllSchedulesRequest();
            return ((AppServerReference.Server1)(this)).PauseResumeAllSchedulesAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the time zone lookup by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneInfoByIdResponse> AppServerReference.Server1.GetTimeZoneInfoByIdAsync(AppServerReference.GetTimeZoneInfoByIdRequest request) {
            return base.Channel.GetTimeZoneInfoByIdAsync(request);
        }
        
        /// <summary>
        /// Copies the numeric time zone id into the request; it is an int key for the service, not
        /// a System.TimeZoneInfo identifier string.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTimeZoneInfoByIdResponse> GetTimeZoneInfoByIdAsync(int timezoneId) {
            AppServerReference.GetTimeZoneInfoByIdRequest inValue = new AppServerReference.GetTimeZoneInfoByIdRequest();
            inValue.timezoneId = timezoneId;
            return ((AppServerReference.Server1)(this)).GetTimeZoneInfoByIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the parameterless time zone list request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneListResponse> AppServerReference.Server1.GetTimeZoneListAsync(AppServerReference.GetTimeZoneListRequest request) {
            return base.Channel.GetTimeZoneListAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request; GetTimeZoneListWithParamAsync below is the variant that carries
        /// a flag.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTimeZoneListResponse> GetTimeZoneListAsync() {
            AppServerReference.GetTimeZoneListRequest inValue = new AppServerReference.GetTimeZoneListRequest();
            return ((AppServerReference.Server1)(this)).GetTimeZoneListAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the flagged time zone list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneListWithParamResponse> AppServerReference.Server1.GetTimeZoneListWithParamAsync(AppServerReference.GetTimeZoneListWithParamRequest request) {
            return base.Channel.GetTimeZoneListWithParamAsync(request);
        }
        
        /// <summary>
        /// The getLogicalTimeZones flag is the only field set on the request; false and true are
        /// sent as distinct queries through the same operation.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTimeZoneListWithParamResponse> GetTimeZoneListWithParamAsync(bool getLogicalTimeZones) {
            AppServerReference.GetTimeZoneListWithParamRequest inValue = new AppServerReference.GetTimeZoneListWithParamRequest();
            inValue.getLogicalTimeZones = getLogicalTimeZones;
            return ((AppServerReference.Server1)(this)).GetTimeZoneListWithParamAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the time zone lookup by server id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTimeZoneByServerIdResponse> AppServerReference.Server1.GetTimeZoneByServerIdAsync(AppServerReference.GetTimeZoneByServerIdRequest request) {
            return base.Channel.GetTimeZoneByServerIdAsync(request);
        }
        
        /// <summary>
        /// Copies the server id into the request and routes through the Server1 cast like the other
        /// lookups.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTimeZoneByServerIdResponse> GetTimeZoneByServerIdAsync(int serverId) {
            AppServerReference.GetTimeZoneByServerIdRequest inValue = new AppServerReference.GetTimeZoneByServerIdRequest();
            inValue.serverId = serverId;
            return ((AppServerReference.Server1)(this)).GetTimeZoneByServerIdAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the dashboard settings message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetDashboardCustomizationSettingsResponse> AppServerReference.Server1.SetDashboardCustomizationSettingsAsync(AppServerReference.SetDashboardCustomizationSettingsRequest request) {
            return base.Channel.SetDashboardCustomizationSettingsAsync(request);
        }
        
        /// <summary>
        /// All six values go into one request unchanged: the settings, the metadata array, the
        /// applyToMe flag, the group name array and the two reset flags. Null arrays are not
        /// replaced with empty ones here, and the flags are independent, so the caller sets each
        /// one explicitly.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetDashboardCustomizationSettingsResponse> SetDashboardCustomizationSettingsAsync(AppServerReference.DashboardCustomization settings, AppServerReference.DashboardMetadata[] dmlist, bool applyToMe, string[] groups, bool resetUserSettings, bool overwriteAllPersonalSettings) {
            AppServerReference.SetDashboardCustomizationSettingsRequest inValue = new AppServerReference.SetDashboardCustomizationSettingsRequest();
            inValue.settings = settings;
            inValue.dmlist = dmlist;
            inValue.applyToMe = applyToMe;
            inValue.groups = groups;
            inValue.resetUserSettings = resetUserSettings;
            inValue.overwriteAllPersonalSettings = overwriteAllPersonalSettings;
            return ((AppServerReference.Server1)(this)).SetDashboardCustomizationSettingsAsync(inValue);
        }
        
        /// <summary>
        /// Forwards the email message to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SendEmailWithPdfInBase64FormatResponse> AppServerReference.Server1.SendEmailWithPdfInBase64FormatAsync(AppServerReference.SendEmailWithPdfInBase64FormatRequest request) {
            return base.Channel.SendEmailWithPdfInBase64FormatAsync(request);
        }
        
        /// <summary>
        /// pdfBase64 and imageBase64 are plain strings copied into the request without any encoding
        /// step, so the caller must already supply Base64 text; the other strings, the dashboard id
        /// and the SID are passed as given.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SendEmailWithPdfInBase64FormatResponse> SendEmailWithPdfInBase64FormatAsync(string to, string subject, string messageBody, string pdfFileName, string pdfBase64, string imageBase64, int idDashboard, string sid) {
            AppServerReference.SendEmailWithPdfInBase64FormatRequest inValue = new AppServerReference.SendEmailWithPdfInBase64FormatRequest();
            inValue.to = to;
            inValue.subject = subject;
            inValue.messageBody = messageBody;
            inValue.pdfFileName = pdfFileName;
            inValue.pdfBase64 = pdfBase64;
            inValue.imageBase64 = imageBase64;
            inValue.idDashboard = idDashboard;
            inValue.sid = sid;
            return ((AppServerReference.Server1)(this)).SendEmailWithPdfInBase64FormatAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the UI metadata lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetUIXMLMetadataResponse> AppServerReference.Server1.GetUIXMLMetadataAsync(AppServerReference.GetUIXMLMetadataRequest request) {
            return base.Channel.GetUIXMLMetadataAsync(request);
        }
        
        /// <summary>
        /// Parameterless; builds an empty request and calls through the Server1 cast.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetUIXMLMetadataResponse> GetUIXMLMetadataAsync() {
            AppServerReference.GetUIXMLMetadataRequest inValue = new AppServerReference.GetUIXMLMetadataRequest();
            return ((AppServerReference.Server1)(this)).GetUIXMLMetadataAsync(inValue);
        }
        
        /// <summary>
        /// Unwrapped contract operation returning Task&lt;bool&gt; directly, with no request or
        /// response message; the answer is known only once the Task completes.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsAdminAsync() {
            return base.Channel.IsAdminAsync();
        }
        
        /// <summary>
        /// Hidden request-object form of the group list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllGroupsResponse> AppServerReference.Server1.GetAllGroupsAsync(AppServerReference.GetAllGroupsRequest request) {
            return base.Channel.GetAllGroupsAsync(request);
        }
        
        /// <summary>
        /// Sends an empty request; GetUsersByGroupNameAsync below takes one of the group names to
        /// list its members.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAllGroupsResponse> GetAllGroupsAsync() {
            AppServerReference.GetAllGroupsRequest inValue = new AppServerReference.GetAllGroupsRequest();
            return ((AppServerReference.Server1)(this)).GetAllGroupsAsync(inValue);
        }
        
        /// <summary>
        /// Hidden form of the member lookup by group name.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetUsersByGroupNameResponse> AppServerReference.Server1.GetUsersByGroupNameAsync(AppServerReference.GetUsersByGroupNameRequest request) {
            return base.Channel.GetUsersByGroupNameAsync(request);
        }
        
        /// <summary>
        /// The group name is sent as given, with no normalisation in this method.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetUsersByGroupNameResponse> GetUsersByGroupNameAsync(string groupName) {
            AppServerReference.GetUsersByGroupNameRequest inValue = new AppServerReference.GetUsersByGroupNameRequest();
            inValue.groupName = groupName;
            return ((AppServerReference.Server1)(this)).GetUsersByGroupNameAsync(inValue);
        }
        
        /// <summary>
        /// Hidden request-object form of the add users call; like the other explicit members, it
        /// passes the message to the channel and returns that Task unawaited.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddUsersResponse> AppServerReference.Server1.AddUsersAsync(AppServerReference.AddUsersRequest request) {
            return base.Channel.AddUsersAsync(request);
        }
    }
}
