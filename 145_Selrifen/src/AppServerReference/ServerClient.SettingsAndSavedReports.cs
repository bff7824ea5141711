/*
 * Sends calls for product keys, database and configuration settings, license usage, callbacks,
 * report permissions, encryption keys, SharepointApiBLL lookups, socks servers and saved reports
 * to the remote Server1 service through the channel that ClientBase supplies. Most operations come
 * as a pair. A public overload takes plain arguments and packs them into a request object. An
 * explicit Server1 implementation hands that object to base.Channel and returns the channel's
 * Task. Five operations skip the wrapper and pass their arguments straight to the channel. No
 * method here awaits, validates or catches anything, so argument checks and error handling are
 * left to the channel, the service and the caller.
 */
namespace AppServerReference{

    /// <summary>
    /// Server1 client.
    /// </summary>
    public partial class ServerClient : System.ServiceModel.ClientBase<Server1>, Server1 {
        /// <summary>
        /// Explicit Server1 member, so it can only be called through a Server1 reference, which is
        /// how the public overload below reaches it. The EditorBrowsable Advanced attribute lets
        /// editors hide it from ordinary completion lists. It returns the channel's Task without
        /// awaiting it, so the response, or any fault, reaches the caller when they await.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddProductKeyResponse> AppServerReference.Server1.AddProductKeyAsync(AppServerReference.AddProductKeyRequest request) {
            return base.Channel.AddProductKeyAsync(request);
        }

        /// <summary>
        /// Wraps the key in a new AddProductKeyRequest and routes it through the explicit member
        /// above. The cast to Server1 is required: without it the call would bind to this string
        /// overload, which cannot accept a request object, and the code would not compile. A null
        /// or empty key is put into the request untouched.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddProductKeyResponse> AddProductKeyAsync(string key) {
            AppServerReference.AddProductKeyRequest inValue = new AppServerReference.AddProductKeyRequest();
            inValue.key = key;
            return ((AppServerReference.Server1)(this)).AddProductKeyAsync(inValue);
        }

        /// <summary>
        /// Hands the DeleteProductKeyRequest to the channel without reading or changing any of its
        /// fields.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.DeleteProductKeyResponse> AppServerReference.Server1.DeleteProductKeyAsync(AppServerReference.DeleteProductKeyRequest request) {
            return base.Channel.DeleteProductKeyAsync(request);
        }

        /// <summary>
        /// Same shape as AddProductKeyAsync. It builds a different request type, and that type is
        /// what makes the channel call the delete operation rather than the add.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.DeleteProductKeyResponse> DeleteProductKeyAsync(string key) {
            AppServerReference.DeleteProductKeyRequest inValue = new AppServerReference.DeleteProductKeyRequest();
            inValue.key = key;
            return ((AppServerReference.Server1)(this)).DeleteProductKeyAsync(inValue);
        }

        /// <summary>
        /// Passes the whole settings request to the channel in one call, so the service receives
        /// all seven values together rather than one at a time.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SaveSQLServerSettingsResponse> AppServerReference.Server1.SaveSQLServerSettingsAsync(AppServerReference.SaveSQLServerSettingsRequest request) {
            return base.Channel.SaveSQLServerSettingsAsync(request);
        }

        /// <summary>
        /// Copies all seven arguments into one SaveSQLServerSettingsRequest, field by field. A
        /// field later added to that request type must also be set here, or it is sent with
        /// whatever a new request object holds. Example: with winAuth true, login and password are
        /// still sent exactly as given, because nothing here clears them. timeout and
        /// maxConnections get no range check, so 0 or a negative value reaches the service as is.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SaveSQLServerSettingsResponse> SaveSQLServerSettingsAsync(string serverName, string databaseName, bool winAuth, string login, string password, int timeout, int maxConnections) {
            AppServerReference.SaveSQLServerSettingsRequest inValue = new AppServerReference.SaveSQLServerSettingsRequest();
            inValue.serverName = serverName;
            inValue.databaseName = databaseName;
            inValue.winAuth = winAuth;
            inValue.login = login;
            inValue.password = password;
            inValue.timeout = timeout;
            inValue.maxConnections = maxConnections;
            return ((AppServerReference.Server1)(this)).SaveSQLServerSettingsAsync(inValue);
        }

        /// <summary>
        /// Read counterpart of the settings save. The request object is forwarded as received.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSQLServerSettingsResponse> AppServerReference.Server1.GetSQLServerSettingsAsync(AppServerReference.GetSQLServerSettingsRequest request) {
            return base.Channel.GetSQLServerSettingsAsync(request);
        }

        /// <summary>
        /// Takes no arguments but still builds an empty GetSQLServerSettingsRequest, because both
        /// the explicit member and the channel expect a request object. No field is set on it here.
        /// Whatever the service returns comes back in the GetSQLServerSettingsResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSQLServerSettingsResponse> GetSQLServerSettingsAsync() {
            AppServerReference.GetSQLServerSettingsRequest inValue = new AppServerReference.GetSQLServerSettingsRequest();
            return ((AppServerReference.Server1)(this)).GetSQLServerSettingsAsync(inValue);
        }

        /// <summary>
        /// Forwards a single-parameter lookup to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamResponse> AppServerReference.Server1.GetConfigParamAsync(AppServerReference.GetConfigParamRequest request) {
            return base.Channel.GetConfigParamAsync(request);
        }

        /// <summary>
        /// Packs the parameter name and the isEncrypted flag into one request. This client does not
        /// encrypt or decrypt anything; the flag is only carried to the service. An unknown or
        /// empty name is not caught here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetConfigParamResponse> GetConfigParamAsync(string name, bool isEncrypted) {
            AppServerReference.GetConfigParamRequest inValue = new AppServerReference.GetConfigParamRequest();
            inValue.name = name;
            inValue.isEncrypted = isEncrypted;
            return ((AppServerReference.Server1)(this)).GetConfigParamAsync(inValue);
        }

        /// <summary>
        /// Batch form of the parameter lookup, sent to the channel as a single call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamsResponse> AppServerReference.Server1.GetConfigParamsAsync(AppServerReference.GetConfigParamsRequest request) {
            return base.Channel.GetConfigParamsAsync(request);
        }

        /// <summary>
        /// Sends all names in one request with a single isEncrypted flag that covers the whole
        /// array. Names that need different flag values must therefore go in separate calls. A null
        /// or empty array is passed on unchecked.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetConfigParamsResponse> GetConfigParamsAsync(string[] paramNames, bool isEncrypted) {
            AppServerReference.GetConfigParamsRequest inValue = new AppServerReference.GetConfigParamsRequest();
            inValue.paramNames = paramNames;
            inValue.isEncrypted = isEncrypted;
            return ((AppServerReference.Server1)(this)).GetConfigParamsAsync(inValue);
        }

        /// <summary>
        /// Forwards the QueryValueRequest without looking at either of its two strings.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.QueryValueResponse> AppServerReference.Server1.QueryValueAsync(AppServerReference.QueryValueRequest request) {
            return base.Channel.QueryValueAsync(request);
        }

        /// <summary>
        /// The string parameter called request becomes the request field of the QueryValueRequest;
        /// it is not the request object itself. parms is a second string placed next to it. Neither
        /// string is parsed, split or escaped on this side.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.QueryValueResponse> QueryValueAsync(string request, string parms) {
            AppServerReference.QueryValueRequest inValue = new AppServerReference.QueryValueRequest();
            inValue.request = request;
            inValue.parms = parms;
            return ((AppServerReference.Server1)(this)).QueryValueAsync(inValue);
        }

        /// <summary>
        /// Host-scoped variant of the parameter lookup, forwarded unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetConfigParamForHostResponse> AppServerReference.Server1.GetConfigParamForHostAsync(AppServerReference.GetConfigParamForHostRequest request) {
            return base.Channel.GetConfigParamForHostAsync(request);
        }

        /// <summary>
        /// Same as GetConfigParamAsync plus hostnodeId, which names the host node the lookup is
        /// for. The id gets no range check, so 0 or a negative value is sent to the service as is.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetConfigParamForHostResponse> GetConfigParamForHostAsync(string name, bool isEncrypted, int hostnodeId) {
            AppServerReference.GetConfigParamForHostRequest inValue = new AppServerReference.GetConfigParamForHostRequest();
            inValue.name = name;
            inValue.isEncrypted = isEncrypted;
            inValue.hostnodeId = hostnodeId;
            return ((AppServerReference.Server1)(this)).GetConfigParamForHostAsync(inValue);
        }

        /// <summary>
        /// Forwards the update request. The returned Task completes only when the channel's call
        /// does.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateConfigParamResponse> AppServerReference.Server1.UpdateConfigParamAsync(AppServerReference.UpdateConfigParamRequest request) {
            return base.Channel.UpdateConfigParamAsync(request);
        }

        /// <summary>
        /// Bundles the name, the new value and isEncrypted into one UpdateConfigParamRequest. The
        /// value is sent exactly as passed: nothing here transforms it, whatever the flag says.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateConfigParamResponse> UpdateConfigParamAsync(string name, string value, bool isEncrypted) {
            AppServerReference.UpdateConfigParamRequest inValue = new AppServerReference.UpdateConfigParamRequest();
            inValue.name = name;
            inValue.value = value;
            inValue.isEncrypted = isEncrypted;
            return ((AppServerReference.Server1)(this)).UpdateConfigParamAsync(inValue);
        }

        /// <summary>
        /// Host-scoped update, passed to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateConfigParamForHostResponse> AppServerReference.Server1.UpdateConfigParamForHostAsync(AppServerReference.UpdateConfigParamForHostRequest request) {
            return base.Channel.UpdateConfigParamForHostAsync(request);
        }

        /// <summary>
        /// Builds the host-scoped update from the same three fields as UpdateConfigParamAsync plus
        /// hostnodeId. When the shared fields change, both methods need the same change.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateConfigParamForHostResponse> UpdateConfigParamForHostAsync(string name, string value, bool isEncrypted, int hostnodeId) {
            AppServerReference.UpdateConfigParamForHostRequest inValue = new AppServerReference.UpdateConfigParamForHostRequest();
            inValue.name = name;
            inValue.value = value;
            inValue.isEncrypted = isEncrypted;
            inValue.hostnodeId = hostnodeId;
            return ((AppServerReference.Server1)(this)).UpdateConfigParamForHostAsync(inValue);
        }

        /// <summary>
        /// One of the five direct calls. The channel method takes no arguments and yields a bare
        /// int, so no request or response wrapper is built.
        /// </summary>
        public System.Threading.Tasks.Task<int> GetInUseLicenseCountAsync() {
            return base.Channel.GetInUseLicenseCountAsync();
        }

        /// <summary>
        /// Direct call whose Task carries no result. Callers learn only whether the call completed
        /// or faulted, not any new count; GetInUseLicenseCountAsync reads the number.
        /// </summary>
        public System.Threading.Tasks.Task UpdateCurrentLicenseUsageCountAsync() {
            return base.Channel.UpdateCurrentLicenseUsageCountAsync();
        }

        /// <summary>
        /// Forwards the emailed rollup request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.EmailLicenseAndUsageRollupResponse> AppServerReference.Server1.EmailLicenseAndUsageRollupAsync(AppServerReference.EmailLicenseAndUsageRollupRequest request) {
            return base.Channel.EmailLicenseAndUsageRollupAsync(request);
        }

        /// <summary>
        /// Copies six values into the request. filetypes and addresses are single strings, so
        /// several file types or recipients must already be combined into those strings by the
        /// caller; nothing here splits or checks them. includeCriteria, includeReportDescription,
        /// subject and messageBody are sent as given.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EmailLicenseAndUsageRollupResponse> EmailLicenseAndUsageRollupAsync(string filetypes, string addresses, bool includeCriteria, bool includeReportDescription, string subject, string messageBody) {
            AppServerReference.EmailLicenseAndUsageRollupRequest inValue = new AppServerReference.EmailLicenseAndUsageRollupRequest();
            inValue.filetypes = filetypes;
            inValue.addresses = addresses;
            inValue.includeCriteria = includeCriteria;
            inValue.includeReportDescription = includeReportDescription;
            inValue.subject = subject;
            inValue.messageBody = messageBody;
            return ((AppServerReference.Server1)(this)).EmailLicenseAndUsageRollupAsync(inValue);
        }

        /// <summary>
        /// Forwards the request for the variant without addresses.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.EmailLicenseAndUsageRollupNoAddressResponse> AppServerReference.Server1.EmailLicenseAndUsageRollupNoAddressAsync(AppServerReference.EmailLicenseAndUsageRollupNoAddressRequest request) {
            return base.Channel.EmailLicenseAndUsageRollupNoAddressAsync(request);
        }

        /// <summary>
        /// Takes requestId in place of addresses, subject and message body. The request built here
        /// sets only requestId, filetypes and the two include flags.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EmailLicenseAndUsageRollupNoAddressResponse> EmailLicenseAndUsageRollupNoAddressAsync(int requestId, string filetypes, bool includeCriteria, bool includeReportDescription) {
            AppServerReference.EmailLicenseAndUsageRollupNoAddressRequest inValue = new AppServerReference.EmailLicenseAndUsageRollupNoAddressRequest();
            inValue.requestId = requestId;
            inValue.filetypes = filetypes;
            inValue.includeCriteria = includeCriteria;
            inValue.includeReportDescription = includeReportDescription;
            return ((AppServerReference.Server1)(this)).EmailLicenseAndUsageRollupNoAddressAsync(inValue);
        }

        /// <summary>
        /// Forwards the export request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.ExportLicenseAndUsageRollupResponse> AppServerReference.Server1.ExportLicenseAndUsageRollupAsync(AppServerReference.ExportLicenseAndUsageRollupRequest request) {
            return base.Channel.ExportLicenseAndUsageRollupAsync(request);
        }

        /// <summary>
        /// Only filetypes is set. The result comes back to the caller in
        /// ExportLicenseAndUsageRollupResponse rather than being emailed, which is the difference
        /// from the two methods above.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.ExportLicenseAndUsageRollupResponse> ExportLicenseAndUsageRollupAsync(string filetypes) {
            AppServerReference.ExportLicenseAndUsageRollupRequest inValue = new AppServerReference.ExportLicenseAndUsageRollupRequest();
            inValue.filetypes = filetypes;
            return ((AppServerReference.Server1)(this)).ExportLicenseAndUsageRollupAsync(inValue);
        }

        /// <summary>
        /// Forwards the callback lookup request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetCallbackInfoResponse> AppServerReference.Server1.GetCallbackInfoAsync(AppServerReference.GetCallbackInfoRequest request) {
            return base.Channel.GetCallbackInfoAsync(request);
        }

        /// <summary>
        /// The guid is a string, not a System.Guid, so no format check happens before sending. A
        /// malformed value is only rejected, if at all, on the service side.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetCallbackInfoResponse> GetCallbackInfoAsync(string guid) {
            AppServerReference.GetCallbackInfoRequest inValue = new AppServerReference.GetCallbackInfoRequest();
            inValue.guid = guid;
            return ((AppServerReference.Server1)(this)).GetCallbackInfoAsync(inValue);
        }

        /// <summary>
        /// Direct call with the operation guid as a plain string and no request object. The Task
        /// has no result, so a successful completion is the only sign the call went through.
        /// </summary>
        public System.Threading.Tasks.Task CancelCallbackAsync(string operationGuid) {
            return base.Channel.CancelCallbackAsync(operationGuid);
        }

        /// <summary>
        /// Forwards the request for one user group's disallowed reports.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDisallowedReportsResponse> AppServerReference.Server1.GetDisallowedReportsAsync(AppServerReference.GetDisallowedReportsRequest request) {
            return base.Channel.GetDisallowedReportsAsync(request);
        }

        /// <summary>
        /// Sends only the userGroup number. The disallowed list for that group arrives in
        /// GetDisallowedReportsResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDisallowedReportsResponse> GetDisallowedReportsAsync(int userGroup) {
            AppServerReference.GetDisallowedReportsRequest inValue = new AppServerReference.GetDisallowedReportsRequest();
            inValue.userGroup = userGroup;
            return ((AppServerReference.Server1)(this)).GetDisallowedReportsAsync(inValue);
        }

        /// <summary>
        /// Forwards the new disallowed-report list to the channel in a single call.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetDisallowedReportsResponse> AppServerReference.Server1.SetDisallowedReportsAsync(AppServerReference.SetDisallowedReportsRequest request) {
            return base.Channel.SetDisallowedReportsAsync(request);
        }

        /// <summary>
        /// Sends the user group with the disallowedReports array exactly as passed. Nothing here
        /// merges it with the current list or removes duplicates, and a null or empty array is
        /// forwarded unchanged.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetDisallowedReportsResponse> SetDisallowedReportsAsync(int userGroup, AppServerReference.ArrayOfKeyValueOfguidstringKeyValueOfguidstring[] disallowedReports) {
            AppServerReference.SetDisallowedReportsRequest inValue = new AppServerReference.SetDisallowedReportsRequest();
            inValue.userGroup = userGroup;
            inValue.disallowedReports = disallowedReports;
            return ((AppServerReference.Server1)(this)).SetDisallowedReportsAsync(inValue);
        }

        /// <summary>
        /// Forwards the encryption key request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetEncryptionKeyResponse> AppServerReference.Server1.SetEncryptionKeyAsync(AppServerReference.SetEncryptionKeyRequest request) {
            return base.Channel.SetEncryptionKeyAsync(request);
        }

        /// <summary>
        /// Puts encryptionKey into the request as given. No trimming, hashing or length check is
        /// done on this side.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetEncryptionKeyResponse> SetEncryptionKeyAsync(string encryptionKey) {
            AppServerReference.SetEncryptionKeyRequest inValue = new AppServerReference.SetEncryptionKeyRequest();
            inValue.encryptionKey = encryptionKey;
            return ((AppServerReference.Server1)(this)).SetEncryptionKeyAsync(inValue);
        }

        /// <summary>
        /// Forwards the key lookup request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetEncryptionKeyResponse> AppServerReference.Server1.GetEncryptionKeyAsync(AppServerReference.GetEncryptionKeyRequest request) {
            return base.Channel.GetEncryptionKeyAsync(request);
        }

        /// <summary>
        /// Sends defaultEncryptionKey along with the lookup. The client neither compares it with
        /// the result nor substitutes it, so the key that comes back is whatever the service puts
        /// in the response.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetEncryptionKeyResponse> GetEncryptionKeyAsync(string defaultEncryptionKey) {
            AppServerReference.GetEncryptionKeyRequest inValue = new AppServerReference.GetEncryptionKeyRequest();
            inValue.defaultEncryptionKey = defaultEncryptionKey;
            return ((AppServerReference.Server1)(this)).GetEncryptionKeyAsync(inValue);
        }

        /// <summary>
        /// Forwards the login check request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLValidateLoginResponse> AppServerReference.Server1.SharepointApiBLLValidateLoginAsync(AppServerReference.SharepointApiBLLValidateLoginRequest request) {
            return base.Channel.SharepointApiBLLValidateLoginAsync(request);
        }

        /// <summary>
        /// Wraps the LoginDTO in the request without inspecting it, so an incomplete or null dto is
        /// only noticed by the service.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLValidateLoginResponse> SharepointApiBLLValidateLoginAsync(AppServerReference.LoginDTO dto) {
            AppServerReference.SharepointApiBLLValidateLoginRequest inValue = new AppServerReference.SharepointApiBLLValidateLoginRequest();
            inValue.dto = dto;
            return ((AppServerReference.Server1)(this)).SharepointApiBLLValidateLoginAsync(inValue);
        }

        /// <summary>
        /// Forwards the site list request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetSitesResponse> AppServerReference.Server1.SharepointApiBLLGetSitesAsync(AppServerReference.SharepointApiBLLGetSitesRequest request) {
            return base.Channel.SharepointApiBLLGetSitesAsync(request);
        }

        /// <summary>
        /// Uses the same LoginDTO wrapping as the login check. Every SharepointApiBLL call here
        /// carries the dto again, because this class holds no login state between calls.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetSitesResponse> SharepointApiBLLGetSitesAsync(AppServerReference.LoginDTO dto) {
            AppServerReference.SharepointApiBLLGetSitesRequest inValue = new AppServerReference.SharepointApiBLLGetSitesRequest();
            inValue.dto = dto;
            return ((AppServerReference.Server1)(this)).SharepointApiBLLGetSitesAsync(inValue);
        }

        /// <summary>
        /// Forwards the request that pairs the dto with a site id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetDriversResponse> AppServerReference.Server1.SharepointApiBLLGetDriversAsync(AppServerReference.SharepointApiBLLGetDriversRequest request) {
            return base.Channel.SharepointApiBLLGetDriversAsync(request);
        }

        /// <summary>
        /// Adds siteId, a plain string, next to the dto. It is not checked against any earlier
        /// SharepointApiBLLGetSitesAsync result.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetDriversResponse> SharepointApiBLLGetDriversAsync(AppServerReference.LoginDTO dto, string siteId) {
            AppServerReference.SharepointApiBLLGetDriversRequest inValue = new AppServerReference.SharepointApiBLLGetDriversRequest();
            inValue.dto = dto;
            inValue.siteId = siteId;
            return ((AppServerReference.Server1)(this)).SharepointApiBLLGetDriversAsync(inValue);
        }

        /// <summary>
        /// Forwards the folder listing request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetDriverFoldersResponse> AppServerReference.Server1.SharepointApiBLLGetDriverFoldersAsync(AppServerReference.SharepointApiBLLGetDriverFoldersRequest request) {
            return base.Channel.SharepointApiBLLGetDriverFoldersAsync(request);
        }

        /// <summary>
        /// Sends the dto, driverId and folderPath together. folderPath is passed without
        /// normalising slashes or checking whether it is empty.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetDriverFoldersResponse> SharepointApiBLLGetDriverFoldersAsync(AppServerReference.LoginDTO dto, string driverId, string folderPath) {
            AppServerReference.SharepointApiBLLGetDriverFoldersRequest inValue = new AppServerReference.SharepointApiBLLGetDriverFoldersRequest();
            inValue.dto = dto;
            inValue.driverId = driverId;
            inValue.folderPath = folderPath;
            return ((AppServerReference.Server1)(this)).SharepointApiBLLGetDriverFoldersAsync(inValue);
        }

        /// <summary>
        /// Forwards the folder link request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetFolderLinkResponse> AppServerReference.Server1.SharepointApiBLLGetFolderLinkAsync(AppServerReference.SharepointApiBLLGetFolderLinkRequest request) {
            return base.Channel.SharepointApiBLLGetFolderLinkAsync(request);
        }

        /// <summary>
        /// Takes the same three values as SharepointApiBLLGetDriverFoldersAsync but builds a
        /// different request type. That type is what routes the call to a different operation on
        /// the channel.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SharepointApiBLLGetFolderLinkResponse> SharepointApiBLLGetFolderLinkAsync(AppServerReference.LoginDTO dto, string driverId, string folderPath) {
            AppServerReference.SharepointApiBLLGetFolderLinkRequest inValue = new AppServerReference.SharepointApiBLLGetFolderLinkRequest();
            inValue.dto = dto;
            inValue.driverId = driverId;
            inValue.folderPath = folderPath;
            return ((AppServerReference.Server1)(this)).SharepointApiBLLGetFolderLinkAsync(inValue);
        }

        /// <summary>
        /// Forwards the new socks server entry.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddSocksServerResponse> AppServerReference.Server1.AddSocksServerAsync(AppServerReference.AddSocksServerRequest request) {
            return base.Channel.AddSocksServerAsync(request);
        }

        /// <summary>
        /// Wraps a single SocksServer object. Adding several entries takes one call each.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddSocksServerResponse> AddSocksServerAsync(AppServerReference.SocksServer socksServer) {
            AppServerReference.AddSocksServerRequest inValue = new AppServerReference.AddSocksServerRequest();
            inValue.socksServer = socksServer;
            return ((AppServerReference.Server1)(this)).AddSocksServerAsync(inValue);
        }

        /// <summary>
        /// Forwards the socks server update.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateSocksServerResponse> AppServerReference.Server1.UpdateSocksServerAsync(AppServerReference.UpdateSocksServerRequest request) {
            return base.Channel.UpdateSocksServerAsync(request);
        }

        /// <summary>
        /// Takes the same SocksServer type as AddSocksServerAsync and no separate id. Whatever
        /// identifies the entry to update must therefore be carried inside the object itself.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateSocksServerResponse> UpdateSocksServerAsync(AppServerReference.SocksServer socksServer) {
            AppServerReference.UpdateSocksServerRequest inValue = new AppServerReference.UpdateSocksServerRequest();
            inValue.socksServer = socksServer;
            return ((AppServerReference.Server1)(this)).UpdateSocksServerAsync(inValue);
        }

        /// <summary>
        /// Forwards the batch of SavedReport objects.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateV54SavedReportsResponse> AppServerReference.Server1.UpdateV54SavedReportsAsync(AppServerReference.UpdateV54SavedReportsRequest request) {
            return base.Channel.UpdateV54SavedReportsAsync(request);
        }

        /// <summary>
        /// Sends SavedReport objects, while UpdateSavedReportsAsync below sends SavedReportRaw
        /// objects. Callers must pick the method that matches the type they hold.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateV54SavedReportsResponse> UpdateV54SavedReportsAsync(AppServerReference.SavedReport[] savedReports) {
            AppServerReference.UpdateV54SavedReportsRequest inValue = new AppServerReference.UpdateV54SavedReportsRequest();
            inValue.savedReports = savedReports;
            return ((AppServerReference.Server1)(this)).UpdateV54SavedReportsAsync(inValue);
        }

        /// <summary>
        /// Forwards the batch of SavedReportRaw objects.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateSavedReportsResponse> AppServerReference.Server1.UpdateSavedReportsAsync(AppServerReference.UpdateSavedReportsRequest request) {
            return base.Channel.UpdateSavedReportsAsync(request);
        }

        /// <summary>
        /// Sends the whole savedReportsRaw array in one request. A null or empty array is not
        /// filtered out here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateSavedReportsResponse> UpdateSavedReportsAsync(AppServerReference.SavedReportRaw[] savedReportsRaw) {
            AppServerReference.UpdateSavedReportsRequest inValue = new AppServerReference.UpdateSavedReportsRequest();
            inValue.savedReportsRaw = savedReportsRaw;
            return ((AppServerReference.Server1)(this)).UpdateSavedReportsAsync(inValue);
        }

        /// <summary>
        /// Forwards the cached-instance lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetCachedReportInstancesResponse> AppServerReference.Server1.GetCachedReportInstancesAsync(AppServerReference.GetCachedReportInstancesRequest request) {
            return base.Channel.GetCachedReportInstancesAsync(request);
        }

        /// <summary>
        /// Sends only the savedreport_id. The instances come back in
        /// GetCachedReportInstancesResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetCachedReportInstancesResponse> GetCachedReportInstancesAsync(int savedreport_id) {
            AppServerReference.GetCachedReportInstancesRequest inValue = new AppServerReference.GetCachedReportInstancesRequest();
            inValue.savedreport_id = savedreport_id;
            return ((AppServerReference.Server1)(this)).GetCachedReportInstancesAsync(inValue);
        }

        /// <summary>
        /// Forwards the lookup by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByIdResponse> AppServerReference.Server1.GetSavedReportByIdAsync(AppServerReference.GetSavedReportByIdRequest request) {
            return base.Channel.GetSavedReportByIdAsync(request);
        }

        /// <summary>
        /// Same id argument as GetSavedReportRawByIdAsync, but a different request type, which
        /// selects the non-raw form of the report.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportByIdResponse> GetSavedReportByIdAsync(int savedreport_id) {
            AppServerReference.GetSavedReportByIdRequest inValue = new AppServerReference.GetSavedReportByIdRequest();
            inValue.savedreport_id = savedreport_id;
            return ((AppServerReference.Server1)(this)).GetSavedReportByIdAsync(inValue);
        }

        /// <summary>
        /// Forwards the lookup keyed by command object.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByCommandObjectIdResponse> AppServerReference.Server1.GetSavedReportByCommandObjectIdAsync(AppServerReference.GetSavedReportByCommandObjectIdRequest request) {
            return base.Channel.GetSavedReportByCommandObjectIdAsync(request);
        }

        /// <summary>
        /// commandobject_id is a different kind of key from savedreport_id, even though both are
        /// ints. Passing one where the other is expected compiles but asks the service about the
        /// wrong record.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportByCommandObjectIdResponse> GetSavedReportByCommandObjectIdAsync(int commandobject_id) {
            AppServerReference.GetSavedReportByCommandObjectIdRequest inValue = new AppServerReference.GetSavedReportByCommandObjectIdRequest();
            inValue.commandobject_id = commandobject_id;
            return ((AppServerReference.Server1)(this)).GetSavedReportByCommandObjectIdAsync(inValue);
        }

        /// <summary>
        /// Forwards the raw lookup by id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportRawByIdResponse> AppServerReference.Server1.GetSavedReportRawByIdAsync(AppServerReference.GetSavedReportRawByIdRequest request) {
            return base.Channel.GetSavedReportRawByIdAsync(request);
        }

        /// <summary>
        /// Raw counterpart of GetSavedReportByIdAsync, built from the same single int.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportRawByIdResponse> GetSavedReportRawByIdAsync(int savedreport_id) {
            AppServerReference.GetSavedReportRawByIdRequest inValue = new AppServerReference.GetSavedReportRawByIdRequest();
            inValue.savedreport_id = savedreport_id;
            return ((AppServerReference.Server1)(this)).GetSavedReportRawByIdAsync(inValue);
        }

        /// <summary>
        /// Forwards the batch delete.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.DeleteSavedReportsResponse> AppServerReference.Server1.DeleteSavedReportsAsync(AppServerReference.DeleteSavedReportsRequest request) {
            return base.Channel.DeleteSavedReportsAsync(request);
        }

        /// <summary>
        /// All ids go in one request, so deleting several reports is a single round trip. Duplicate
        /// ids or an empty array are passed through as given.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.DeleteSavedReportsResponse> DeleteSavedReportsAsync(int[] savedreport_ids) {
            AppServerReference.DeleteSavedReportsRequest inValue = new AppServerReference.DeleteSavedReportsRequest();
            inValue.savedreport_ids = savedreport_ids;
            return ((AppServerReference.Server1)(this)).DeleteSavedReportsAsync(inValue);
        }

        /// <summary>
        /// Forwards the lookup by name.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByNameResponse> AppServerReference.Server1.GetSavedReportByNameAsync(AppServerReference.GetSavedReportByNameRequest request) {
            return base.Channel.GetSavedReportByNameAsync(request);
        }

        /// <summary>
        /// Pairs the name with derivedreport_id, so the same name can be looked up under different
        /// ids. The name is sent without trimming or case changes.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportByNameResponse> GetSavedReportByNameAsync(string savedreport_name, int derivedreport_id) {
            AppServerReference.GetSavedReportByNameRequest inValue = new AppServerReference.GetSavedReportByNameRequest();
            inValue.savedreport_name = savedreport_name;
            inValue.derivedreport_id = derivedreport_id;
            return ((AppServerReference.Server1)(this)).GetSavedReportByNameAsync(inValue);
        }

        /// <summary>
        /// Forwards the lookup by guid.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportByGuidResponse> AppServerReference.Server1.GetSavedReportByGuidAsync(AppServerReference.GetSavedReportByGuidRequest request) {
            return base.Channel.GetSavedReportByGuidAsync(request);
        }

        /// <summary>
        /// The guid travels as a string with no format check on this side.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportByGuidResponse> GetSavedReportByGuidAsync(string savedreport_guid) {
            AppServerReference.GetSavedReportByGuidRequest inValue = new AppServerReference.GetSavedReportByGuidRequest();
            inValue.savedreport_guid = savedreport_guid;
            return ((AppServerReference.Server1)(this)).GetSavedReportByGuidAsync(inValue);
        }

        /// <summary>
        /// Forwards the default saved report lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDefaultSavedReportByTypeGUIDResponse> AppServerReference.Server1.GetDefaultSavedReportByTypeGUIDAsync(AppServerReference.GetDefaultSavedReportByTypeGUIDRequest request) {
            return base.Channel.GetDefaultSavedReportByTypeGUIDAsync(request);
        }

        /// <summary>
        /// Takes the same reportderivedtype_guid string as the default template, last saved and
        /// by-type lookups below. Only the request type built here decides which of those
        /// operations the channel performs.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDefaultSavedReportByTypeGUIDResponse> GetDefaultSavedReportByTypeGUIDAsync(string reportderivedtype_guid) {
            AppServerReference.GetDefaultSavedReportByTypeGUIDRequest inValue = new AppServerReference.GetDefaultSavedReportByTypeGUIDRequest();
            inValue.reportderivedtype_guid = reportderivedtype_guid;
            return ((AppServerReference.Server1)(this)).GetDefaultSavedReportByTypeGUIDAsync(inValue);
        }

        /// <summary>
        /// Forwards the default template lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDefaultTemplateByDerivedTypeGUIDResponse> AppServerReference.Server1.GetDefaultTemplateByDerivedTypeGUIDAsync(AppServerReference.GetDefaultTemplateByDerivedTypeGUIDRequest request) {
            return base.Channel.GetDefaultTemplateByDerivedTypeGUIDAsync(request);
        }

        /// <summary>
        /// Same single guid argument as GetDefaultSavedReportByTypeGUIDAsync; only the request type
        /// differs.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDefaultTemplateByDerivedTypeGUIDResponse> GetDefaultTemplateByDerivedTypeGUIDAsync(string reportderivedtype_guid) {
            AppServerReference.GetDefaultTemplateByDerivedTypeGUIDRequest inValue = new AppServerReference.GetDefaultTemplateByDerivedTypeGUIDRequest();
            inValue.reportderivedtype_guid = reportderivedtype_guid;
            return ((AppServerReference.Server1)(this)).GetDefaultTemplateByDerivedTypeGUIDAsync(inValue);
        }

        /// <summary>
        /// Forwards the last saved report lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetLastSavedReportByTypeGUIDResponse> AppServerReference.Server1.GetLastSavedReportByTypeGUIDAsync(AppServerReference.GetLastSavedReportByTypeGUIDRequest request) {
            return base.Channel.GetLastSavedReportByTypeGUIDAsync(request);
        }

        /// <summary>
        /// Another lookup keyed by reportderivedtype_guid, sent as given.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetLastSavedReportByTypeGUIDResponse> GetLastSavedReportByTypeGUIDAsync(string reportderivedtype_guid) {
            AppServerReference.GetLastSavedReportByTypeGUIDRequest inValue = new AppServerReference.GetLastSavedReportByTypeGUIDRequest();
            inValue.reportderivedtype_guid = reportderivedtype_guid;
            return ((AppServerReference.Server1)(this)).GetLastSavedReportByTypeGUIDAsync(inValue);
        }

        /// <summary>
        /// Forwards the lookup by numeric type id.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportsByTypeResponse> AppServerReference.Server1.GetSavedReportsByTypeAsync(AppServerReference.GetSavedReportsByTypeRequest request) {
            return base.Channel.GetSavedReportsByTypeAsync(request);
        }

        /// <summary>
        /// Keys by the int reportderivedtype_id, whereas GetSavedReportsByTypeGUIDAsync keys the
        /// same kind of lookup by a guid string.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportsByTypeResponse> GetSavedReportsByTypeAsync(int reportderivedtype_id) {
            AppServerReference.GetSavedReportsByTypeRequest inValue = new AppServerReference.GetSavedReportsByTypeRequest();
            inValue.reportderivedtype_id = reportderivedtype_id;
            return ((AppServerReference.Server1)(this)).GetSavedReportsByTypeAsync(inValue);
        }

        /// <summary>
        /// Forwards the lookup by type guid.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSavedReportsByTypeGUIDResponse> AppServerReference.Server1.GetSavedReportsByTypeGUIDAsync(AppServerReference.GetSavedReportsByTypeGUIDRequest request) {
            return base.Channel.GetSavedReportsByTypeGUIDAsync(request);
        }

        /// <summary>
        /// String-keyed counterpart of GetSavedReportsByTypeAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSavedReportsByTypeGUIDResponse> GetSavedReportsByTypeGUIDAsync(string reportderivedtype_guid) {
            AppServerReference.GetSavedReportsByTypeGUIDRequest inValue = new AppServerReference.GetSavedReportsByTypeGUIDRequest();
            inValue.reportderivedtype_guid = reportderivedtype_guid;
            return ((AppServerReference.Server1)(this)).GetSavedReportsByTypeGUIDAsync(inValue);
        }

        /// <summary>
        /// Forwards the save request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SaveReportResponse> AppServerReference.Server1.SaveReportAsync(AppServerReference.SaveReportRequest request) {
            return base.Channel.SaveReportAsync(request);
        }

        /// <summary>
        /// Sends the report together with the overwrite flag. This client does not check whether a
        /// report already exists, and it does not change the report object before sending.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SaveReportResponse> SaveReportAsync(AppServerReference.SavedReport newReport, bool overwrite) {
            AppServerReference.SaveReportRequest inValue = new AppServerReference.SaveReportRequest();
            inValue.newReport = newReport;
            inValue.overwrite = overwrite;
            return ((AppServerReference.Server1)(this)).SaveReportAsync(inValue);
        }

        /// <summary>
        /// Forwards the rename request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.RenameSavedReportResponse> AppServerReference.Server1.RenameSavedReportAsync(AppServerReference.RenameSavedReportRequest request) {
            return base.Channel.RenameSavedReportAsync(request);
        }

        /// <summary>
        /// Sends the id, the new name and the new description in one request, so changing only the
        /// name still means passing a description value.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.RenameSavedReportResponse> RenameSavedReportAsync(int savedReportId, string newReportName, string newDescription) {
            AppServerReference.RenameSavedReportRequest inValue = new AppServerReference.RenameSavedReportRequest();
            inValue.savedReportId = savedReportId;
            inValue.newReportName = newReportName;
            inValue.newDescription = newDescription;
            return ((AppServerReference.Server1)(this)).RenameSavedReportAsync(inValue);
        }

        /// <summary>
        /// Direct call with the report id as a plain int. The Task carries no result.
        /// </summary>
        public System.Threading.Tasks.Task SetGlobalReportAsDefaultAsync(int savedReportId) {
            return base.Channel.SetGlobalReportAsDefaultAsync(savedReportId);
        }

        /// <summary>
        /// Same shape as SetGlobalReportAsDefaultAsync but calls a separate channel operation. Pick
        /// whichever of the two matches the report in question.
        /// </summary>
        public System.Threading.Tasks.Task SetPrivateReportAsDefaultAsync(int savedReportId) {
            return base.Channel.SetPrivateReportAsDefaultAsync(savedReportId);
        }

        /// <summary>
        /// Forwards the pruning settings request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetPruningSettingsResponse> AppServerReference.Server1.GetPruningSettingsAsync(AppServerReference.GetPruningSettingsRequest request) {
            return base.Channel.GetPruningSettingsAsync(request);
        }

        /// <summary>
        /// Like GetSQLServerSettingsAsync, it builds an empty request object only because the
        /// explicit member and the channel need one. The settings arrive in
        /// GetPruningSettingsResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetPruningSettingsResponse> GetPruningSettingsAsync() {
            AppServerReference.GetPruningSettingsRequest inValue = new AppServerReference.GetPruningSettingsRequest();
            return ((AppServerReference.Server1)(this)).GetPruningSettingsAsync(inValue);
        }
    }
}
