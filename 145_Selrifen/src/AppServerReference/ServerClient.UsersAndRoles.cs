/*
 * Client calls for rule groups, query criteria, rule zones, owners, non-domain users, roles,
 * report sets, saved-report assignments and zone types, all routed through the WCF channel
 * inherited from ClientBase<Server1>. Most operations come in pairs. A public method takes plain
 * arguments, packs them into a fresh request object, and casts this to Server1 to reach an
 * explicit interface implementation. That implementation hands the request to base.Channel and
 * returns the channel's task unchanged. A few operations skip the request object and pass their
 * primitive arguments straight to the channel. No state is kept here besides the inherited
 * channel, and nothing is validated or awaited before a task is returned.
 */
namespace AppServerReference {
    
    
    /// <summary>
    /// This class was generated automatically based on the data provided by the WSDL Service.
    /// You should avoid manually editing this file. Any changes might lead to incorrect behavior if the class is regenerated.
    /// </summary>
    public partial class ServerClient : System.ServiceModel.ClientBase<Server1>, Server1 {
        /// <summary>
        /// Implements AppServerReference.Server1.MoveUpRuleGroupAsync
        /// </summary>
        public System.Threading.Tasks.Task<MoveUpRuleGroupResponse> MoveUpRuleGroupAsync(int[] groupIds) {
            // Builds the request wrapper that the Server1 contract takes. The group id array is
            // stored by reference, not copied, and a null or empty array goes into the request
            // without any check.
            MoveUpRuleGroupRequest inValue = new MoveUpRuleGroupRequest();
            inValue.groupIds = groupIds;
            // The cast to Server1 is needed because the request-taking overload is an explicit
            // interface member, reachable only through the interface type. A plain call on this
            // would bind to the public int[] overload, which cannot accept a request argument, so
            // it would not compile.
            return ((Server1)(this)).MoveUpRuleGroupAsync(inValue);
        }
        
        /// <summary>
        /// EditorBrowsableState.Advanced hides this request-taking overload from default
        /// IntelliSense lists, so callers normally use the plain-argument overload below. The
        /// explicit interface form also keeps it off the class's public surface.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<MoveDownRuleGroupResponse> Server1.MoveDownRuleGroupAsync(MoveDownRuleGroupRequest request) {
            // base.Channel is the proxy ClientBase provides for the Server1 contract. The task it
            // returns is passed back as is, so its completion, result or fault reaches the caller
            // directly.
            return base.Channel.MoveDownRuleGroupAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.MoveDownRuleGroupAsync
        /// </summary>
        public System.Threading.Tasks.Task<MoveDownRuleGroupResponse> MoveDownRuleGroupAsync(int[] groupIds) {
            // Packs the int array exactly as MoveUpRuleGroupAsync does: a new request per call,
            // with the caller's array held by reference and not inspected.
            MoveDownRuleGroupRequest inValue = new MoveDownRuleGroupRequest();
            inValue.groupIds = groupIds;
            // Routes through the explicit Server1 implementation above, which forwards the request
            // to the channel.
            return ((Server1)(this)).MoveDownRuleGroupAsync(inValue);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.MoveToRuleGroupAsync
        /// </summary>
        public System.Threading.Tasks.Task MoveToRuleGroupAsync(int groupToMoveId, int positionEnum, int posRefRuleId) {
            // Unlike the paired operations, the three ints go straight to the channel with no
            // request wrapper, so there is no explicit overload to route through. The plain Task
            // carries only completion or failure. positionEnum is an int here, so any value the
            // caller supplies is sent without a range check.
            return base.Channel.MoveToRuleGroupAsync(groupToMoveId, positionEnum, posRefRuleId);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetMaxZQueryCriteriaIdAsync
        /// </summary>
        public System.Threading.Tasks.Task<int> GetMaxZQueryCriteriaIdAsync() {
            // Parameterless call passed directly to the channel. The Task<int> result is whatever
            // integer the service returns, with no client-side adjustment.
            return base.Channel.GetMaxZQueryCriteriaIdAsync();
        }
        
        /// <summary>
        /// Explicit Server1 implementation for adding query criteria. It is reached only through
        /// the cast in the public overload below, or by callers holding a Server1 reference.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddZQueryCriteriaResponse> Server1.AddZQueryCriteriaAsync(AddZQueryCriteriaRequest request) {
            // The request is forwarded unchanged, and the channel's task is returned without
            // awaiting.
            return base.Channel.AddZQueryCriteriaAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddZQueryCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddZQueryCriteriaResponse> AddZQueryCriteriaAsync(ZQueryCriteria[] zqcs) {
            // The whole ZQueryCriteria array goes into one request, so every entry travels in a
            // single call rather than one call per item.
            AddZQueryCriteriaRequest inValue = new AddZQueryCriteriaRequest();
            inValue.zqcs = zqcs;
            // The cast selects the explicit request overload. Without it, overload resolution
            // would only see the array-taking public method.
            return ((Server1)(this)).AddZQueryCriteriaAsync(inValue);
        }
        
        /// <summary>
        /// Hidden, request-based form of the set lookup. It passes the wrapper through to the
        /// channel untouched.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZQueryCriteriaSetByIdResponse> Server1.GetZQueryCriteriaSetByIdAsync(GetZQueryCriteriaSetByIdRequest request) {
            // Forwards to the channel. A failed call shows up through the returned task, not
            // through any handling here.
            return base.Channel.GetZQueryCriteriaSetByIdAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetZQueryCriteriaSetByIdAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetZQueryCriteriaSetByIdResponse> GetZQueryCriteriaSetByIdAsync(int zqcsId) {
            // Only the numeric set id is placed in the request. No lookup, caching or check for a
            // zero or negative id happens on the client side.
            GetZQueryCriteriaSetByIdRequest inValue = new GetZQueryCriteriaSetByIdRequest();
            inValue.zqcsId = zqcsId;
            // Dispatches through the Server1 interface to the explicit implementation above.
            return ((Server1)(this)).GetZQueryCriteriaSetByIdAsync(inValue);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteZQueryCriteriaSetAsync
        /// </summary>
        public System.Threading.Tasks.Task DeleteZQueryCriteriaSetAsync(int zqcsId) {
            // Direct channel call with the id and no request wrapper. The non-generic Task reports
            // only whether the delete call completed or faulted.
            return base.Channel.DeleteZQueryCriteriaSetAsync(zqcsId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleCriteriaResponse> Server1.GetRuleCriteriaAsync(GetRuleCriteriaRequest request) {
            // Forwards the criteria lookup request to the channel unchanged.
            return base.Channel.GetRuleCriteriaAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetRuleCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetRuleCriteriaResponse> GetRuleCriteriaAsync(int id) {
            // Wraps the single rule id. The response type is whatever GetRuleCriteriaResponse the
            // channel produces.
            GetRuleCriteriaRequest inValue = new GetRuleCriteriaRequest();
            inValue.id = id;
            // The cast reaches the explicit GetRuleCriteriaAsync implementation, which forwards to
            // the channel.
            return ((Server1)(this)).GetRuleCriteriaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddRuleCriteriaResponse> Server1.AddRuleCriteriaAsync(AddRuleCriteriaRequest request) {
            // Passes the add request straight to the channel. The task returned is the channel's
            // own.
            return base.Channel.AddRuleCriteriaAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddRuleCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddRuleCriteriaResponse> AddRuleCriteriaAsync(ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            // The criteria array of the generated key-value type is stored in the request as
            // given. A null array is not replaced with an empty one.
            AddRuleCriteriaRequest inValue = new AddRuleCriteriaRequest();
            inValue.criteria = criteria;
            // Interface cast routes to the explicit AddRuleCriteriaAsync implementation.
            return ((Server1)(this)).AddRuleCriteriaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateRuleCriteriaResponse> Server1.UpdateRuleCriteriaAsync(UpdateRuleCriteriaRequest request) {
            // Forwards the update request unchanged.
            return base.Channel.UpdateRuleCriteriaAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UpdateRuleCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task<UpdateRuleCriteriaResponse> UpdateRuleCriteriaAsync(int id, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            // Both fields of the update are set on one new request. They are independent, so the
            // order of the two assignments has no effect.
            UpdateRuleCriteriaRequest inValue = new UpdateRuleCriteriaRequest();
            inValue.id = id;
            // The same key-value array type as in AddRuleCriteriaAsync, so an array built for
            // adding can be passed here unchanged.
            inValue.criteria = criteria;
            // Dispatches through the explicit Server1 implementation.
            return ((Server1)(this)).UpdateRuleCriteriaAsync(inValue);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteRuleCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task DeleteRuleCriteriaAsync(int id) {
            // Direct delete by id with no request wrapper. Only completion or failure comes back.
            return base.Channel.DeleteRuleCriteriaAsync(id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CriteriaToXMLResponse> Server1.CriteriaToXMLAsync(CriteriaToXMLRequest request) {
            // Forwards the conversion request. Any transformation of the criteria happens on the
            // service, not in this client.
            return base.Channel.CriteriaToXMLAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.CriteriaToXMLAsync
        /// </summary>
        public System.Threading.Tasks.Task<CriteriaToXMLResponse> CriteriaToXMLAsync(ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            // Uses the same key-value array type as the add and update calls, so criteria prepared
            // for those can be sent here as they are.
            CriteriaToXMLRequest inValue = new CriteriaToXMLRequest();
            inValue.criteria = criteria;
            return ((Server1)(this)).CriteriaToXMLAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleZonesResponse> Server1.GetRuleZonesAsync(GetRuleZonesRequest request) {
            // Forwards the zone lookup request to the channel.
            return base.Channel.GetRuleZonesAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetRuleZonesAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetRuleZonesResponse> GetRuleZonesAsync(int ruleId) {
            // Only the rule id is sent. Results come back in GetRuleZonesResponse.
            GetRuleZonesRequest inValue = new GetRuleZonesRequest();
            inValue.ruleId = ruleId;
            return ((Server1)(this)).GetRuleZonesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddRuleZonesResponse> Server1.AddRuleZonesAsync(AddRuleZonesRequest request) {
            // Passes the add request straight through.
            return base.Channel.AddRuleZonesAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddRuleZonesAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddRuleZonesResponse> AddRuleZonesAsync(RuleZone[] ruleZones) {
            // The RuleZone array is sent whole in one request. Its elements are not inspected or
            // filtered here.
            AddRuleZonesRequest inValue = new AddRuleZonesRequest();
            inValue.ruleZones = ruleZones;
            return ((Server1)(this)).AddRuleZonesAsync(inValue);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteRuleZonesAsync
        /// </summary>
        public System.Threading.Tasks.Task DeleteRuleZonesAsync(int ruleId) {
            // Deletes by rule id directly on the channel. Unlike AddRuleZonesAsync, it takes one
            // rule id rather than zone objects, and no request wrapper is built.
            return base.Channel.DeleteRuleZonesAsync(ruleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetRuleZoneCriteriaResponse> Server1.GetRuleZoneCriteriaAsync(GetRuleZoneCriteriaRequest request) {
            // Forwards the zone-criteria lookup request.
            return base.Channel.GetRuleZoneCriteriaAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetRuleZoneCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetRuleZoneCriteriaResponse> GetRuleZoneCriteriaAsync(int ruleId) {
            // Wraps the rule id for the explicit overload above.
            GetRuleZoneCriteriaRequest inValue = new GetRuleZoneCriteriaRequest();
            inValue.ruleId = ruleId;
            return ((Server1)(this)).GetRuleZoneCriteriaAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddRuleZoneCriteriaResponse> Server1.AddRuleZoneCriteriaAsync(AddRuleZoneCriteriaRequest request) {
            // Passes the add request to the channel unchanged.
            return base.Channel.AddRuleZoneCriteriaAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddRuleZoneCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddRuleZoneCriteriaResponse> AddRuleZoneCriteriaAsync(int ruleId, ArrayOfKeyValueOfstringQueryCriteriaItemMIK_P8A7eKeyValueOfstringQueryCriteriaItemMIK_P8A7e[] criteria) {
            // The rule id and its key-value criteria array share one request, so both reach the
            // service in a single call.
            AddRuleZoneCriteriaRequest inValue = new AddRuleZoneCriteriaRequest();
            inValue.ruleId = ruleId;
            inValue.criteria = criteria;
            // Routed through the Server1 interface cast to the explicit implementation.
            return ((Server1)(this)).AddRuleZoneCriteriaAsync(inValue);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteRuleZoneCriteriaAsync
        /// </summary>
        public System.Threading.Tasks.Task DeleteRuleZoneCriteriaAsync(int ruleId) {
            // Direct channel delete keyed by rule id. The non-generic Task gives no result value.
            return base.Channel.DeleteRuleZoneCriteriaAsync(ruleId);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOwnersResponse> Server1.GetOwnersAsync(GetOwnersRequest request) {
            // Forwards the owner list request.
            return base.Channel.GetOwnersAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetOwnersAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetOwnersResponse> GetOwnersAsync() {
            // The request object carries no fields. It is still created because the explicit
            // Server1 overload takes a request argument.
            GetOwnersRequest inValue = new GetOwnersRequest();
            return ((Server1)(this)).GetOwnersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOwnerByIdResponse> Server1.GetOwnerByIdAsync(GetOwnerByIdRequest request) {
            // Forwards the owner-by-id request.
            return base.Channel.GetOwnerByIdAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetOwnerByIdAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetOwnerByIdResponse> GetOwnerByIdAsync(int id) {
            // Wraps the single owner id. No client-side check is made on its value.
            GetOwnerByIdRequest inValue = new GetOwnerByIdRequest();
            inValue.id = id;
            return ((Server1)(this)).GetOwnerByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddNonDomainUserResponse> Server1.AddNonDomainUserAsync(AddNonDomainUserRequest request) {
            // Passes the add-user request through to the channel.
            return base.Channel.AddNonDomainUserAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddNonDomainUserAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddNonDomainUserResponse> AddNonDomainUserAsync(ZUserEntity nonDomainUser) {
            // The ZUserEntity is put in the request by reference. Changes the caller makes to the
            // same object are not isolated by this method.
            AddNonDomainUserRequest inValue = new AddNonDomainUserRequest();
            inValue.nonDomainUser = nonDomainUser;
            return ((Server1)(this)).AddNonDomainUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindNonDomainUserResponse> Server1.FindNonDomainUserAsync(FindNonDomainUserRequest request) {
            // Forwards the find-by-name request.
            return base.Channel.FindNonDomainUserAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.FindNonDomainUserAsync
        /// </summary>
        public System.Threading.Tasks.Task<FindNonDomainUserResponse> FindNonDomainUserAsync(string userName) {
            // The user name is stored as given, with no trimming, case change or null check.
            FindNonDomainUserRequest inValue = new FindNonDomainUserRequest();
            inValue.userName = userName;
            return ((Server1)(this)).FindNonDomainUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindNonDomainUserByUserIdResponse> Server1.FindNonDomainUserByUserIdAsync(FindNonDomainUserByUserIdRequest request) {
            // Forwards the find-by-id request.
            return base.Channel.FindNonDomainUserByUserIdAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.FindNonDomainUserByUserIdAsync
        /// </summary>
        public System.Threading.Tasks.Task<FindNonDomainUserByUserIdResponse> FindNonDomainUserByUserIdAsync(int user_id) {
            // Wraps the numeric user id in the user_id field, spelled as the request type defines
            // it.
            FindNonDomainUserByUserIdRequest inValue = new FindNonDomainUserByUserIdRequest();
            inValue.user_id = user_id;
            return ((Server1)(this)).FindNonDomainUserByUserIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateNonDomainUserResponse> Server1.UpdateNonDomainUserAsync(UpdateNonDomainUserRequest request) {
            // Passes the update request through.
            return base.Channel.UpdateNonDomainUserAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UpdateNonDomainUserAsync
        /// </summary>
        public System.Threading.Tasks.Task<UpdateNonDomainUserResponse> UpdateNonDomainUserAsync(ZUserEntity nonDomainUser) {
            // Same entity wrapping as AddNonDomainUserAsync, but sent as an update request.
            UpdateNonDomainUserRequest inValue = new UpdateNonDomainUserRequest();
            inValue.nonDomainUser = nonDomainUser;
            return ((Server1)(this)).UpdateNonDomainUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteNonDomainUserResponse> Server1.DeleteNonDomainUserAsync(DeleteNonDomainUserRequest request) {
            // Forwards the single-user delete request.
            return base.Channel.DeleteNonDomainUserAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteNonDomainUserAsync
        /// </summary>
        public System.Threading.Tasks.Task<DeleteNonDomainUserResponse> DeleteNonDomainUserAsync(int userId, string userName) {
            // Both userId and userName go into the request. This method does not check that they
            // refer to the same user; that is left to the service.
            DeleteNonDomainUserRequest inValue = new DeleteNonDomainUserRequest();
            inValue.userId = userId;
            inValue.userName = userName;
            return ((Server1)(this)).DeleteNonDomainUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteNonDomainUsersResponse> Server1.DeleteNonDomainUsersAsync(DeleteNonDomainUsersRequest request) {
            // Forwards the bulk delete request.
            return base.Channel.DeleteNonDomainUsersAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteNonDomainUsersAsync
        /// </summary>
        public System.Threading.Tasks.Task<DeleteNonDomainUsersResponse> DeleteNonDomainUsersAsync(int[] userIds) {
            // The whole id array goes in one request, in contrast to DeleteNonDomainUserAsync,
            // which sends one id plus a name.
            DeleteNonDomainUsersRequest inValue = new DeleteNonDomainUsersRequest();
            inValue.userIds = userIds;
            return ((Server1)(this)).DeleteNonDomainUsersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LoginNonDomainUserResponse> Server1.LoginNonDomainUserAsync(LoginNonDomainUserRequest request) {
            // Forwards the login request. The outcome is whatever LoginNonDomainUserResponse the
            // channel task produces.
            return base.Channel.LoginNonDomainUserAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.LoginNonDomainUserAsync
        /// </summary>
        public System.Threading.Tasks.Task<LoginNonDomainUserResponse> LoginNonDomainUserAsync(string userName, string password) {
            // The user name and password are copied into the request fields exactly as passed.
            LoginNonDomainUserRequest inValue = new LoginNonDomainUserRequest();
            inValue.userName = userName;
            inValue.password = password;
            return ((Server1)(this)).LoginNonDomainUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AssignUsersToRoleResponse> Server1.AssignUsersToRoleAsync(AssignUsersToRoleRequest request) {
            // Forwards the role assignment request.
            return base.Channel.AssignUsersToRoleAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AssignUsersToRoleAsync
        /// </summary>
        public System.Threading.Tasks.Task<AssignUsersToRoleResponse> AssignUsersToRoleAsync(int roleId, int[] userIds) {
            // One role id is paired with many user ids, so a single call assigns every listed user
            // to that role.
            AssignUsersToRoleRequest inValue = new AssignUsersToRoleRequest();
            inValue.roleId = roleId;
            inValue.userIds = userIds;
            return ((Server1)(this)).AssignUsersToRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnassignUsersFromRoleResponse> Server1.UnassignUsersFromRoleAsync(UnassignUsersFromRoleRequest request) {
            // Forwards the unassignment request.
            return base.Channel.UnassignUsersFromRoleAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UnassignUsersFromRoleAsync
        /// </summary>
        public System.Threading.Tasks.Task<UnassignUsersFromRoleResponse> UnassignUsersFromRoleAsync(int roleId, int[] userIds) {
            // Mirrors AssignUsersToRoleAsync with the same two fields, but builds the unassign
            // request type.
            UnassignUsersFromRoleRequest inValue = new UnassignUsersFromRoleRequest();
            inValue.roleId = roleId;
            inValue.userIds = userIds;
            return ((Server1)(this)).UnassignUsersFromRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateZUserZoneAssignmentResponse> Server1.UpdateZUserZoneAssignmentAsync(UpdateZUserZoneAssignmentRequest request) {
            // Forwards the zone assignment update.
            return base.Channel.UpdateZUserZoneAssignmentAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UpdateZUserZoneAssignmentAsync
        /// </summary>
        public System.Threading.Tasks.Task<UpdateZUserZoneAssignmentResponse> UpdateZUserZoneAssignmentAsync(int user_id, int[] zonesIds) {
            // Sends the user id together with the zone id array. The client does no merging with
            // the user's current zones.
            UpdateZUserZoneAssignmentRequest inValue = new UpdateZUserZoneAssignmentRequest();
            inValue.user_id = user_id;
            inValue.zonesIds = zonesIds;
            return ((Server1)(this)).UpdateZUserZoneAssignmentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZRolesResponse> Server1.GetZRolesAsync(GetZRolesRequest request) {
            // Forwards the role list request.
            return base.Channel.GetZRolesAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetZRolesAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetZRolesResponse> GetZRolesAsync() {
            // Empty request, created only because the explicit overload takes one.
            GetZRolesRequest inValue = new GetZRolesRequest();
            return ((Server1)(this)).GetZRolesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZRolesAssignedToUserResponse> Server1.GetZRolesAssignedToUserAsync(GetZRolesAssignedToUserRequest request) {
            // Forwards the per-user role lookup.
            return base.Channel.GetZRolesAssignedToUserAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetZRolesAssignedToUserAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetZRolesAssignedToUserResponse> GetZRolesAssignedToUserAsync(int userId) {
            // Wraps the user id for the lookup.
            GetZRolesAssignedToUserRequest inValue = new GetZRolesAssignedToUserRequest();
            inValue.userId = userId;
            return ((Server1)(this)).GetZRolesAssignedToUserAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddZRoleResponse> Server1.AddZRoleAsync(AddZRoleRequest request) {
            // Passes the add-role request through.
            return base.Channel.AddZRoleAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddZRoleAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddZRoleResponse> AddZRoleAsync(ZRoleEntity zRole) {
            // The ZRoleEntity is placed in the request by reference.
            AddZRoleRequest inValue = new AddZRoleRequest();
            inValue.zRole = zRole;
            return ((Server1)(this)).AddZRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateZRoleResponse> Server1.UpdateZRoleAsync(UpdateZRoleRequest request) {
            // Forwards the role update request.
            return base.Channel.UpdateZRoleAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UpdateZRoleAsync
        /// </summary>
        public System.Threading.Tasks.Task<UpdateZRoleResponse> UpdateZRoleAsync(ZRoleEntity zRole) {
            // Same wrapping as AddZRoleAsync, but sent as an update request.
            UpdateZRoleRequest inValue = new UpdateZRoleRequest();
            inValue.zRole = zRole;
            return ((Server1)(this)).UpdateZRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteZRoleResponse> Server1.DeleteZRoleAsync(DeleteZRoleRequest request) {
            // Forwards the role delete request.
            return base.Channel.DeleteZRoleAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteZRoleAsync
        /// </summary>
        public System.Threading.Tasks.Task<DeleteZRoleResponse> DeleteZRoleAsync(int[] roleIds) {
            // Takes an array of role ids, so several roles are removed in one call.
            DeleteZRoleRequest inValue = new DeleteZRoleRequest();
            inValue.roleIds = roleIds;
            return ((Server1)(this)).DeleteZRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AssignReportSetsToRolesResponse> Server1.AssignReportSetsToRolesAsync(AssignReportSetsToRolesRequest request) {
            // Forwards the report-set-to-role assignment request.
            return base.Channel.AssignReportSetsToRolesAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AssignReportSetsToRolesAsync
        /// </summary>
        public System.Threading.Tasks.Task<AssignReportSetsToRolesResponse> AssignReportSetsToRolesAsync(int[] roleIds, int[] reportSetIds) {
            // Both arguments are arrays and go into one request. How role ids pair with report set
            // ids is decided by the service; this code only sends both.
            AssignReportSetsToRolesRequest inValue = new AssignReportSetsToRolesRequest();
            inValue.roleIds = roleIds;
            inValue.reportSetIds = reportSetIds;
            return ((Server1)(this)).AssignReportSetsToRolesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnassignReportSetsFromRolesResponse> Server1.UnassignReportSetsFromRolesAsync(UnassignReportSetsFromRolesRequest request) {
            // Forwards the unassignment request.
            return base.Channel.UnassignReportSetsFromRolesAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UnassignReportSetsFromRolesAsync
        /// </summary>
        public System.Threading.Tasks.Task<UnassignReportSetsFromRolesResponse> UnassignReportSetsFromRolesAsync(int[] roleIds, int[] reportSetIds) {
            // Same two arrays as the assign call, sent in the unassign request type.
            UnassignReportSetsFromRolesRequest inValue = new UnassignReportSetsFromRolesRequest();
            inValue.roleIds = roleIds;
            inValue.reportSetIds = reportSetIds;
            return ((Server1)(this)).UnassignReportSetsFromRolesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZReportSetsResponse> Server1.GetZReportSetsAsync(GetZReportSetsRequest request) {
            // Forwards the report set list request.
            return base.Channel.GetZReportSetsAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetZReportSetsAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetZReportSetsResponse> GetZReportSetsAsync() {
            // Creates an empty request for the fieldless list operation.
            GetZReportSetsRequest inValue = new GetZReportSetsRequest();
            return ((Server1)(this)).GetZReportSetsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetZReportSetsAssignedToRoleResponse> Server1.GetZReportSetsAssignedToRoleAsync(GetZReportSetsAssignedToRoleRequest request) {
            // Forwards the per-role report set lookup.
            return base.Channel.GetZReportSetsAssignedToRoleAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.GetZReportSetsAssignedToRoleAsync
        /// </summary>
        public System.Threading.Tasks.Task<GetZReportSetsAssignedToRoleResponse> GetZReportSetsAssignedToRoleAsync(int roleId) {
            // Wraps the role id for the lookup.
            GetZReportSetsAssignedToRoleRequest inValue = new GetZReportSetsAssignedToRoleRequest();
            inValue.roleId = roleId;
            return ((Server1)(this)).GetZReportSetsAssignedToRoleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddZReportSetResponse> Server1.AddZReportSetAsync(AddZReportSetRequest request) {
            // Passes the add request through.
            return base.Channel.AddZReportSetAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddZReportSetAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddZReportSetResponse> AddZReportSetAsync(ZReportSetEntity zReportSet) {
            // The ZReportSetEntity is stored in the request by reference.
            AddZReportSetRequest inValue = new AddZReportSetRequest();
            inValue.zReportSet = zReportSet;
            return ((Server1)(this)).AddZReportSetAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateZReportSetResponse> Server1.UpdateZReportSetAsync(UpdateZReportSetRequest request) {
            // Forwards the report set update request.
            return base.Channel.UpdateZReportSetAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UpdateZReportSetAsync
        /// </summary>
        public System.Threading.Tasks.Task<UpdateZReportSetResponse> UpdateZReportSetAsync(ZReportSetEntity zReportSet) {
            // Same wrapping as AddZReportSetAsync, sent as an update request.
            UpdateZReportSetRequest inValue = new UpdateZReportSetRequest();
            inValue.zReportSet = zReportSet;
            return ((Server1)(this)).UpdateZReportSetAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteZReportSetResponse> Server1.DeleteZReportSetAsync(DeleteZReportSetRequest request) {
            // Forwards the report set delete request.
            return base.Channel.DeleteZReportSetAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.DeleteZReportSetAsync
        /// </summary>
        public System.Threading.Tasks.Task<DeleteZReportSetResponse> DeleteZReportSetAsync(int[] reportSetIds) {
            // Deletes every report set whose id appears in the array in one call.
            DeleteZReportSetRequest inValue = new DeleteZReportSetRequest();
            inValue.reportSetIds = reportSetIds;
            return ((Server1)(this)).DeleteZReportSetAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AssignSavedReportsToReportSetsResponse> Server1.AssignSavedReportsToReportSetsAsync(AssignSavedReportsToReportSetsRequest request) {
            // Forwards the saved-report assignment request.
            return base.Channel.AssignSavedReportsToReportSetsAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AssignSavedReportsToReportSetsAsync
        /// </summary>
        public System.Threading.Tasks.Task<AssignSavedReportsToReportSetsResponse> AssignSavedReportsToReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            // Two id arrays go in together, report sets first and saved reports second, matching
            // the request's field names.
            AssignSavedReportsToReportSetsRequest inValue = new AssignSavedReportsToReportSetsRequest();
            inValue.reportSetIds = reportSetIds;
            inValue.savedReportIds = savedReportIds;
            return ((Server1)(this)).AssignSavedReportsToReportSetsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AssignV54SavedReportsToReportSetsResponse> Server1.AssignV54SavedReportsToReportSetsAsync(AssignV54SavedReportsToReportSetsRequest request) {
            // Forwards the V54 assignment request, a separate contract operation from
            // AssignSavedReportsToReportSetsAsync.
            return base.Channel.AssignV54SavedReportsToReportSetsAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AssignV54SavedReportsToReportSetsAsync
        /// </summary>
        public System.Threading.Tasks.Task<AssignV54SavedReportsToReportSetsResponse> AssignV54SavedReportsToReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            // Same field layout as AssignSavedReportsToReportSetsAsync, but a distinct request
            // type, so the two cannot be swapped.
            AssignV54SavedReportsToReportSetsRequest inValue = new AssignV54SavedReportsToReportSetsRequest();
            inValue.reportSetIds = reportSetIds;
            inValue.savedReportIds = savedReportIds;
            return ((Server1)(this)).AssignV54SavedReportsToReportSetsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnassignSavedReportsFromReportSetsResponse> Server1.UnassignSavedReportsFromReportSetsAsync(UnassignSavedReportsFromReportSetsRequest request) {
            // Forwards the saved-report unassignment request.
            return base.Channel.UnassignSavedReportsFromReportSetsAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UnassignSavedReportsFromReportSetsAsync
        /// </summary>
        public System.Threading.Tasks.Task<UnassignSavedReportsFromReportSetsResponse> UnassignSavedReportsFromReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            // Packs both id arrays into the unassign request type.
            UnassignSavedReportsFromReportSetsRequest inValue = new UnassignSavedReportsFromReportSetsRequest();
            inValue.reportSetIds = reportSetIds;
            inValue.savedReportIds = savedReportIds;
            return ((Server1)(this)).UnassignSavedReportsFromReportSetsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UnassignV54SavedReportsFromReportSetsResponse> Server1.UnassignV54SavedReportsFromReportSetsAsync(UnassignV54SavedReportsFromReportSetsRequest request) {
            // Forwards the V54 unassignment request.
            return base.Channel.UnassignV54SavedReportsFromReportSetsAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.UnassignV54SavedReportsFromReportSetsAsync
        /// </summary>
        public System.Threading.Tasks.Task<UnassignV54SavedReportsFromReportSetsResponse> UnassignV54SavedReportsFromReportSetsAsync(int[] reportSetIds, int[] savedReportIds) {
            // Mirrors UnassignSavedReportsFromReportSetsAsync using the V54 request type.
            UnassignV54SavedReportsFromReportSetsRequest inValue = new UnassignV54SavedReportsFromReportSetsRequest();
            inValue.reportSetIds = reportSetIds;
            inValue.savedReportIds = savedReportIds;
            return ((Server1)(this)).UnassignV54SavedReportsFromReportSetsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AssignV54SavedReportToQualifierResponse> Server1.AssignV54SavedReportToQualifierAsync(AssignV54SavedReportToQualifierRequest request) {
            // Forwards the V54 qualifier assignment request.
            return base.Channel.AssignV54SavedReportToQualifierAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AssignV54SavedReportToQualifierAsync
        /// </summary>
        public System.Threading.Tasks.Task<AssignV54SavedReportToQualifierResponse> AssignV54SavedReportToQualifierAsync(int qualifierId, int[] savedReportIds) {
            // One qualifier id with many saved report ids, so every listed report is sent for that
            // qualifier in a single call.
            AssignV54SavedReportToQualifierRequest inValue = new AssignV54SavedReportToQualifierRequest();
            inValue.qualifierId = qualifierId;
            inValue.savedReportIds = savedReportIds;
            return ((Server1)(this)).AssignV54SavedReportToQualifierAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AssignV20SavedReportToQualifierResponse> Server1.AssignV20SavedReportToQualifierAsync(AssignV20SavedReportToQualifierRequest request) {
            // Forwards the V20 qualifier assignment request.
            return base.Channel.AssignV20SavedReportToQualifierAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AssignV20SavedReportToQualifierAsync
        /// </summary>
        public System.Threading.Tasks.Task<AssignV20SavedReportToQualifierResponse> AssignV20SavedReportToQualifierAsync(int qualifierId, int[] savedReportIds) {
            // Same shape as the V54 qualifier call, but a distinct request type and contract
            // operation.
            AssignV20SavedReportToQualifierRequest inValue = new AssignV20SavedReportToQualifierRequest();
            inValue.qualifierId = qualifierId;
            inValue.savedReportIds = savedReportIds;
            return ((Server1)(this)).AssignV20SavedReportToQualifierAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddorUpdateAllZoneTypeResponse> Server1.AddorUpdateAllZoneTypeAsync(AddorUpdateAllZoneTypeRequest request) {
            // Forwards the combined zone-type request to the channel.
            return base.Channel.AddorUpdateAllZoneTypeAsync(request);
        }
        
        /// <summary>
        /// Implements AppServerReference.Server1.AddorUpdateAllZoneTypeAsync
        /// </summary>
        public System.Threading.Tasks.Task<AddorUpdateAllZoneTypeResponse> AddorUpdateAllZoneTypeAsync(ZoneType type, Zone[] zonesToInsert, Zone[] zonesToUpdate, int[] zonesToDelete) {
            // Four fields are packed into one request: the zone type, zones to insert, zones to
            // update and ids to delete. All three changes therefore reach the service in a single
            // call. None of the arrays are checked for null or for overlap between them.
            AddorUpdateAllZoneTypeRequest inValue = new AddorUpdateAllZoneTypeRequest();
            inValue.type = type;
            inValue.zonesToInsert = zonesToInsert;
            inValue.zonesToUpdate = zonesToUpdate;
            inValue.zonesToDelete = zonesToDelete;
            // The interface cast routes the combined request to the explicit implementation above.
            return ((Server1)(this)).AddorUpdateAllZoneTypeAsync(inValue);
        }
        
        /// <summary>
        /// Hidden, request-based form of the zone type update. Like the other explicit members, it
        /// only forwards.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateZoneTypeResponse> Server1.UpdateZoneTypeAsync(UpdateZoneTypeRequest request) {
            // Returns the channel's task unchanged, so the caller awaits the service's own reply.
            return base.Channel.UpdateZoneTypeAsync(request);
        }
    }
}
