/*
 * Lets callers invoke the remote Server1 service operations for zones, zone types, tenants, SLA
 * profiles, targets, clients, annotations, price lists, versions and licensing, each returning a
 * Task that completes when the reply arrives. Most operations come as a pair of methods. A public
 * overload takes plain values, packs them into a new request object and calls the explicit Server1
 * member through an interface cast. That explicit member passes the request unchanged to
 * base.Channel, the channel held by ClientBase, and returns its task. The remaining operations
 * take plain values or a ready-made request and call base.Channel directly. No method here keeps
 * state between calls; the only thing they share is the inherited channel.
 */
namespace AppServerReference
{
    public partial class ServerClient : System.ServiceModel.ClientBase<AppServerReference.Server1>, AppServerReference.Server1
    {
        /// <summary>
        /// Packs the zone type into a fresh UpdateZoneTypeRequest and sends it through the
        /// interface member, so the caller gets the wrapped UpdateZoneTypeResponse and reads its
        /// result from there.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateZoneTypeResponse> UpdateZoneTypeAsync(AppServerReference.ZoneType type)
        {
            // A new request object is built on every call, so concurrent calls on this client
            // never share or overwrite each other's request fields.
            AppServerReference.UpdateZoneTypeRequest inValue = new AppServerReference.UpdateZoneTypeRequest();
            inValue.type = type;
            // The cast is needed because the request-typed member is implemented explicitly. It
            // can only be reached through the Server1 type, and without the cast this name would
            // resolve back to the public overload on the class.
            return ((AppServerReference.Server1)(this)).UpdateZoneTypeAsync(inValue);
        }

        /// <summary>
        /// Passes the id straight to the channel with no request wrapper. The returned task carries
        /// no value, so a caller learns the outcome only by awaiting it.
        /// </summary>
        public System.Threading.Tasks.Task DeleteZoneTypeAsync(int id)
        {
            return base.Channel.DeleteZoneTypeAsync(id);
        }

        /// <summary>
        /// Forwards the already built request to the channel unchanged. The EditorBrowsable
        /// Advanced attribute hides this form from editor completion lists, steering callers to the
        /// int overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetZonesByParentResponse> AppServerReference.Server1.GetZonesByParentAsync(AppServerReference.GetZonesByParentRequest request)
        {
            return base.Channel.GetZonesByParentAsync(request);
        }

        /// <summary>
        /// Builds the request from a single parent id and routes it through the explicit member
        /// above. For example, a parentId of 5 travels as inValue.parentId = 5, and the zones come
        /// back inside GetZonesByParentResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetZonesByParentResponse> GetZonesByParentAsync(int parentId)
        {
            AppServerReference.GetZonesByParentRequest inValue = new AppServerReference.GetZonesByParentRequest();
            inValue.parentId = parentId;
            return ((AppServerReference.Server1)(this)).GetZonesByParentAsync(inValue);
        }

        /// <summary>
        /// Unlike most operations here, this one is public, takes the request object itself and has
        /// no plain-value overload, so the caller must create and fill the AddZoneRequest before
        /// calling.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddZoneResponse> AddZoneAsync(AppServerReference.AddZoneRequest request)
        {
            return base.Channel.AddZoneAsync(request);
        }

        /// <summary>
        /// Explicit member reached only from the three-argument overload below; it hands the
        /// request to the channel as is.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddZonesRulesResponse> AppServerReference.Server1.AddZonesRulesAsync(AppServerReference.AddZonesRulesRequest request)
        {
            return base.Channel.AddZonesRulesAsync(request);
        }

        /// <summary>
        /// Copies the product id, server name and tenant array into the request fields one by one.
        /// No check is made for a null name or a null or empty array; whatever is passed is what
        /// the request holds.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddZonesRulesResponse> AddZonesRulesAsync(int productId, string serverName, string[] tenants)
        {
            AppServerReference.AddZonesRulesRequest inValue = new AppServerReference.AddZonesRulesRequest();
            inValue.productId = productId;
            inValue.serverName = serverName;
            inValue.tenants = tenants;
            return ((AppServerReference.Server1)(this)).AddZonesRulesAsync(inValue);
        }

        /// <summary>
        /// Request-typed form of AddZonesAsync, called only through the Server1 interface cast in
        /// the overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddZonesResponse> AppServerReference.Server1.AddZonesAsync(AppServerReference.AddZonesRequest request)
        {
            return base.Channel.AddZonesAsync(request);
        }

        /// <summary>
        /// Packs a server id and the tenant names into one request. The array reference is stored
        /// as given, with no validation or de-duplication done here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddZonesResponse> AddZonesAsync(int serverId, string[] tenants)
        {
            AppServerReference.AddZonesRequest inValue = new AppServerReference.AddZonesRequest();
            inValue.serverId = serverId;
            inValue.tenants = tenants;
            return ((AppServerReference.Server1)(this)).AddZonesAsync(inValue);
        }

        /// <summary>
        /// Forwards the GetTenantsRequest unchanged; the response type wraps the service's reply.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTenantsResponse> AppServerReference.Server1.GetTenantsAsync(AppServerReference.GetTenantsRequest request)
        {
            return base.Channel.GetTenantsAsync(request);
        }

        /// <summary>
        /// Wraps the single server id and dispatches through the explicit member, following the
        /// same build-then-cast pattern as the other lookups.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTenantsResponse> GetTenantsAsync(int serverId)
        {
            AppServerReference.GetTenantsRequest inValue = new AppServerReference.GetTenantsRequest();
            inValue.serverId = serverId;
            return ((AppServerReference.Server1)(this)).GetTenantsAsync(inValue);
        }

        /// <summary>
        /// Explicit member that sends the prepared UpdateZoneRequest to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateZoneResponse> AppServerReference.Server1.UpdateZoneAsync(AppServerReference.UpdateZoneRequest request)
        {
            return base.Channel.UpdateZoneAsync(request);
        }

        /// <summary>
        /// Places the whole Zone object into the request. Nothing here checks it for null or
        /// inspects its fields before sending.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateZoneResponse> UpdateZoneAsync(AppServerReference.Zone zone)
        {
            AppServerReference.UpdateZoneRequest inValue = new AppServerReference.UpdateZoneRequest();
            inValue.zone = zone;
            return ((AppServerReference.Server1)(this)).UpdateZoneAsync(inValue);
        }

        /// <summary>
        /// Direct channel call with a plain id; like DeleteZoneTypeAsync, it needs no request
        /// wrapper and yields a Task with no result.
        /// </summary>
        public System.Threading.Tasks.Task DeleteZoneAsync(int id)
        {
            return base.Channel.DeleteZoneAsync(id);
        }

        /// <summary>
        /// Forwards SearchZonesRequest to the channel unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SearchZonesResponse> AppServerReference.Server1.SearchZonesAsync(AppServerReference.SearchZonesRequest request)
        {
            return base.Channel.SearchZonesAsync(request);
        }

        /// <summary>
        /// Both search criteria go into the request exactly as given. No default is substituted
        /// here for a null filter or for any particular zoneTypeID value.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SearchZonesResponse> SearchZonesAsync(string filter, int zoneTypeID)
        {
            AppServerReference.SearchZonesRequest inValue = new AppServerReference.SearchZonesRequest();
            inValue.filter = filter;
            inValue.zoneTypeID = zoneTypeID;
            return ((AppServerReference.Server1)(this)).SearchZonesAsync(inValue);
        }

        /// <summary>
        /// Explicit request-typed form, reached from the string overload below.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetZoneEnforcementLevelResponse> AppServerReference.Server1.SetZoneEnforcementLevelAsync(AppServerReference.SetZoneEnforcementLevelRequest request)
        {
            return base.Channel.SetZoneEnforcementLevelAsync(request);
        }

        /// <summary>
        /// The level string is sent unvalidated; any check of allowed values has to happen on the
        /// receiving side or in the caller.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetZoneEnforcementLevelResponse> SetZoneEnforcementLevelAsync(string level)
        {
            AppServerReference.SetZoneEnforcementLevelRequest inValue = new AppServerReference.SetZoneEnforcementLevelRequest();
            inValue.level = level;
            return ((AppServerReference.Server1)(this)).SetZoneEnforcementLevelAsync(inValue);
        }

        /// <summary>
        /// Forwards the parameterless request object to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetZoneEnforcementLevelResponse> AppServerReference.Server1.GetZoneEnforcementLevelAsync(AppServerReference.GetZoneEnforcementLevelRequest request)
        {
            return base.Channel.GetZoneEnforcementLevelAsync(request);
        }

        /// <summary>
        /// Even with no inputs, an empty request object is still created, because the explicit
        /// member it routes through requires a request argument.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetZoneEnforcementLevelResponse> GetZoneEnforcementLevelAsync()
        {
            AppServerReference.GetZoneEnforcementLevelRequest inValue = new AppServerReference.GetZoneEnforcementLevelRequest();
            return ((AppServerReference.Server1)(this)).GetZoneEnforcementLevelAsync(inValue);
        }

        /// <summary>
        /// Sends the prepared AddSLAProfileRequest to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddSLAProfileResponse> AppServerReference.Server1.AddSLAProfileAsync(AppServerReference.AddSLAProfileRequest request)
        {
            return base.Channel.AddSLAProfileAsync(request);
        }

        /// <summary>
        /// Wraps the SLA profile in a request. The same wrapping is used for updates in
        /// UpdateSLAProfileAsync, and only the operation called differs.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddSLAProfileResponse> AddSLAProfileAsync(AppServerReference.SLAProfile slaProfile)
        {
            AppServerReference.AddSLAProfileRequest inValue = new AppServerReference.AddSLAProfileRequest();
            inValue.slaProfile = slaProfile;
            return ((AppServerReference.Server1)(this)).AddSLAProfileAsync(inValue);
        }

        /// <summary>
        /// Explicit member forwarding the by-id request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSLAProfileByIdResponse> AppServerReference.Server1.GetSLAProfileByIdAsync(AppServerReference.GetSLAProfileByIdRequest request)
        {
            return base.Channel.GetSLAProfileByIdAsync(request);
        }

        /// <summary>
        /// Looks up one SLA profile by numeric id, wrapped in GetSLAProfileByIdRequest.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSLAProfileByIdResponse> GetSLAProfileByIdAsync(int id)
        {
            AppServerReference.GetSLAProfileByIdRequest inValue = new AppServerReference.GetSLAProfileByIdRequest();
            inValue.id = id;
            return ((AppServerReference.Server1)(this)).GetSLAProfileByIdAsync(inValue);
        }

        /// <summary>
        /// Explicit member forwarding the by-name request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetSLAProfileByNameResponse> AppServerReference.Server1.GetSLAProfileByNameAsync(AppServerReference.GetSLAProfileByNameRequest request)
        {
            return base.Channel.GetSLAProfileByNameAsync(request);
        }

        /// <summary>
        /// Same lookup keyed by the strName string instead of an id. The string is passed through
        /// as given, including null.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetSLAProfileByNameResponse> GetSLAProfileByNameAsync(string strName)
        {
            AppServerReference.GetSLAProfileByNameRequest inValue = new AppServerReference.GetSLAProfileByNameRequest();
            inValue.strName = strName;
            return ((AppServerReference.Server1)(this)).GetSLAProfileByNameAsync(inValue);
        }

        /// <summary>
        /// Forwards the empty GetAllSLAProfilesRequest.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllSLAProfilesResponse> AppServerReference.Server1.GetAllSLAProfilesAsync(AppServerReference.GetAllSLAProfilesRequest request)
        {
            return base.Channel.GetAllSLAProfilesAsync(request);
        }

        /// <summary>
        /// Builds an empty request, as there are no inputs, and dispatches through the interface
        /// member.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAllSLAProfilesResponse> GetAllSLAProfilesAsync()
        {
            AppServerReference.GetAllSLAProfilesRequest inValue = new AppServerReference.GetAllSLAProfilesRequest();
            return ((AppServerReference.Server1)(this)).GetAllSLAProfilesAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the filtered, non-archived listing.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetNonArchivedSLAProfilesResponse> AppServerReference.Server1.GetNonArchivedSLAProfilesAsync(AppServerReference.GetNonArchivedSLAProfilesRequest request)
        {
            return base.Channel.GetNonArchivedSLAProfilesAsync(request);
        }

        /// <summary>
        /// Differs from GetAllSLAProfilesAsync only in carrying a filter string in its request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetNonArchivedSLAProfilesResponse> GetNonArchivedSLAProfilesAsync(string filter)
        {
            AppServerReference.GetNonArchivedSLAProfilesRequest inValue = new AppServerReference.GetNonArchivedSLAProfilesRequest();
            inValue.filter = filter;
            return ((AppServerReference.Server1)(this)).GetNonArchivedSLAProfilesAsync(inValue);
        }

        /// <summary>
        /// Forwards the update request to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.UpdateSLAProfileResponse> AppServerReference.Server1.UpdateSLAProfileAsync(AppServerReference.UpdateSLAProfileRequest request)
        {
            return base.Channel.UpdateSLAProfileAsync(request);
        }

        /// <summary>
        /// Wraps the changed profile. Callers send the whole SLAProfile object, not a set of
        /// changed fields.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.UpdateSLAProfileResponse> UpdateSLAProfileAsync(AppServerReference.SLAProfile slaProfile)
        {
            AppServerReference.UpdateSLAProfileRequest inValue = new AppServerReference.UpdateSLAProfileRequest();
            inValue.slaProfile = slaProfile;
            return ((AppServerReference.Server1)(this)).UpdateSLAProfileAsync(inValue);
        }

        /// <summary>
        /// Takes the id directly with no wrapper and returns a Task with no value.
        /// </summary>
        public System.Threading.Tasks.Task ArchiveSLAProfileAsync(int id)
        {
            return base.Channel.ArchiveSLAProfileAsync(id);
        }

        /// <summary>
        /// Takes no arguments and calls the channel directly; the task only signals completion.
        /// </summary>
        public System.Threading.Tasks.Task RunSLACalculationAsync()
        {
            return base.Channel.RunSLACalculationAsync();
        }

        /// <summary>
        /// The DateTime is handed to the channel as is, with no conversion between local and
        /// universal time made here.
        /// </summary>
        public System.Threading.Tasks.Task PruneSlaDetailsAsync(System.DateTime pruneDate)
        {
            return base.Channel.PruneSlaDetailsAsync(pruneDate);
        }

        /// <summary>
        /// Returns a plain Task&lt;int&gt; from the channel, so the value needs no unwrapping from
        /// a response object.
        /// </summary>
        public System.Threading.Tasks.Task<int> GetBackupDayOffsetHourAsync()
        {
            return base.Channel.GetBackupDayOffsetHourAsync();
        }

        /// <summary>
        /// Sends the hour value with no range check on the client side. It is the setter paired
        /// with GetBackupDayOffsetHourAsync above.
        /// </summary>
        public System.Threading.Tasks.Task SetBackupDayOffsetHourAsync(int nBackupDayOffsetHour)
        {
            return base.Channel.SetBackupDayOffsetHourAsync(nBackupDayOffsetHour);
        }

        /// <summary>
        /// Explicit member forwarding the assigned-clients request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAssignedClientsBySLAProfileResponse> AppServerReference.Server1.GetAssignedClientsBySLAProfileAsync(AppServerReference.GetAssignedClientsBySLAProfileRequest request)
        {
            return base.Channel.GetAssignedClientsBySLAProfileAsync(request);
        }

        /// <summary>
        /// Wraps the profile id and routes it through the Server1 cast.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAssignedClientsBySLAProfileResponse> GetAssignedClientsBySLAProfileAsync(int id)
        {
            AppServerReference.GetAssignedClientsBySLAProfileRequest inValue = new AppServerReference.GetAssignedClientsBySLAProfileRequest();
            inValue.id = id;
            return ((AppServerReference.Server1)(this)).GetAssignedClientsBySLAProfileAsync(inValue);
        }

        /// <summary>
        /// Forwards the target lookup request unchanged.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTargetsByClientIdsResponse> AppServerReference.Server1.GetTargetsByClientIdsAsync(AppServerReference.GetTargetsByClientIdsRequest request)
        {
            return base.Channel.GetTargetsByClientIdsAsync(request);
        }

        /// <summary>
        /// Accepts a batch of client ids in one call; the array is stored in the request without
        /// copying or checks.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTargetsByClientIdsResponse> GetTargetsByClientIdsAsync(int[] clientIds)
        {
            AppServerReference.GetTargetsByClientIdsRequest inValue = new AppServerReference.GetTargetsByClientIdsRequest();
            inValue.clientIds = clientIds;
            return ((AppServerReference.Server1)(this)).GetTargetsByClientIdsAsync(inValue);
        }

        /// <summary>
        /// Explicit member for saving ignore dates.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SaveIgnoreDateForTargetsResponse> AppServerReference.Server1.SaveIgnoreDateForTargetsAsync(AppServerReference.SaveIgnoreDateForTargetsRequest request)
        {
            return base.Channel.SaveIgnoreDateForTargetsAsync(request);
        }

        /// <summary>
        /// ignoreUntilDate is nullable and is placed in the request as given, so a null value
        /// reaches the service rather than being replaced with a default date here.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SaveIgnoreDateForTargetsResponse> SaveIgnoreDateForTargetsAsync(int[] targetIds, System.Nullable<System.DateTime> ignoreUntilDate)
        {
            AppServerReference.SaveIgnoreDateForTargetsRequest inValue = new AppServerReference.SaveIgnoreDateForTargetsRequest();
            inValue.targetIds = targetIds;
            inValue.ignoreUntilDate = ignoreUntilDate;
            return ((AppServerReference.Server1)(this)).SaveIgnoreDateForTargetsAsync(inValue);
        }

        /// <summary>
        /// Forwards the renaming-rules query to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetTargetRenamingRulesResponse> AppServerReference.Server1.GetTargetRenamingRulesAsync(AppServerReference.GetTargetRenamingRulesRequest request)
        {
            return base.Channel.GetTargetRenamingRulesAsync(request);
        }

        /// <summary>
        /// Reads the rules for a set of clients; SetTargetRenamingRulesAsync below writes them back
        /// as TargetRenamingRule objects.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetTargetRenamingRulesResponse> GetTargetRenamingRulesAsync(int[] clientIds)
        {
            AppServerReference.GetTargetRenamingRulesRequest inValue = new AppServerReference.GetTargetRenamingRulesRequest();
            inValue.clientIds = clientIds;
            return ((AppServerReference.Server1)(this)).GetTargetRenamingRulesAsync(inValue);
        }

        /// <summary>
        /// Explicit member for storing renaming rules.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetTargetRenamingRulesResponse> AppServerReference.Server1.SetTargetRenamingRulesAsync(AppServerReference.SetTargetRenamingRulesRequest request)
        {
            return base.Channel.SetTargetRenamingRulesAsync(request);
        }

        /// <summary>
        /// Sends the full rule array in one request; no merging with existing rules happens on this
        /// side.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetTargetRenamingRulesResponse> SetTargetRenamingRulesAsync(AppServerReference.TargetRenamingRule[] rules)
        {
            AppServerReference.SetTargetRenamingRulesRequest inValue = new AppServerReference.SetTargetRenamingRulesRequest();
            inValue.rules = rules;
            return ((AppServerReference.Server1)(this)).SetTargetRenamingRulesAsync(inValue);
        }

        /// <summary>
        /// Forwards the zone-type client query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByZoneTypeResponse> AppServerReference.Server1.GetClientsByZoneTypeAsync(AppServerReference.GetClientsByZoneTypeRequest request)
        {
            return base.Channel.GetClientsByZoneTypeAsync(request);
        }

        /// <summary>
        /// Selects clients by zone type name as a string, unlike SearchZonesAsync, which takes a
        /// numeric zoneTypeID.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsByZoneTypeResponse> GetClientsByZoneTypeAsync(string typeName)
        {
            AppServerReference.GetClientsByZoneTypeRequest inValue = new AppServerReference.GetClientsByZoneTypeRequest();
            inValue.typeName = typeName;
            return ((AppServerReference.Server1)(this)).GetClientsByZoneTypeAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the fqZone lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByFqZoneResponse> AppServerReference.Server1.GetClientsByFqZoneAsync(AppServerReference.GetClientsByFqZoneRequest request)
        {
            return base.Channel.GetClientsByFqZoneAsync(request);
        }

        /// <summary>
        /// Passes the fqZone string through unchanged to the request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsByFqZoneResponse> GetClientsByFqZoneAsync(string fqZone)
        {
            AppServerReference.GetClientsByFqZoneRequest inValue = new AppServerReference.GetClientsByFqZoneRequest();
            inValue.fqZone = fqZone;
            return ((AppServerReference.Server1)(this)).GetClientsByFqZoneAsync(inValue);
        }

        /// <summary>
        /// Forwards the single-client request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientByIdResponse> AppServerReference.Server1.GetClientByIdAsync(AppServerReference.GetClientByIdRequest request)
        {
            return base.Channel.GetClientByIdAsync(request);
        }

        /// <summary>
        /// Wraps one int id; the matching client arrives inside GetClientByIdResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientByIdResponse> GetClientByIdAsync(int id)
        {
            AppServerReference.GetClientByIdRequest inValue = new AppServerReference.GetClientByIdRequest();
            inValue.id = id;
            return ((AppServerReference.Server1)(this)).GetClientByIdAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the name-based batch lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByClientNamesResponse> AppServerReference.Server1.GetClientsByClientNamesAsync(AppServerReference.GetClientsByClientNamesRequest request)
        {
            return base.Channel.GetClientsByClientNamesAsync(request);
        }

        /// <summary>
        /// Takes an array of client names and stores it in the request as given.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsByClientNamesResponse> GetClientsByClientNamesAsync(string[] clientNames)
        {
            AppServerReference.GetClientsByClientNamesRequest inValue = new AppServerReference.GetClientsByClientNamesRequest();
            inValue.clientNames = clientNames;
            return ((AppServerReference.Server1)(this)).GetClientsByClientNamesAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the id-based batch lookup.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByClientIdsResponse> AppServerReference.Server1.GetClientsByClientIdsAsync(AppServerReference.GetClientsByClientIdsRequest request)
        {
            return base.Channel.GetClientsByClientIdsAsync(request);
        }

        /// <summary>
        /// These clientIds are a string array, unlike the int[] clientIds taken by the other client
        /// operations here, so callers holding int ids must convert them first.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsByClientIdsResponse> GetClientsByClientIdsAsync(string[] clientIds)
        {
            AppServerReference.GetClientsByClientIdsRequest inValue = new AppServerReference.GetClientsByClientIdsRequest();
            inValue.clientIds = clientIds;
            return ((AppServerReference.Server1)(this)).GetClientsByClientIdsAsync(inValue);
        }

        /// <summary>
        /// Forwards the combined pattern-and-zone query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByNamePatternAndZoneResponse> AppServerReference.Server1.GetClientsByNamePatternAndZoneAsync(AppServerReference.GetClientsByNamePatternAndZoneRequest request)
        {
            return base.Channel.GetClientsByNamePatternAndZoneAsync(request);
        }

        /// <summary>
        /// Copies all three criteria into the request in one step; none is optional at this level,
        /// since the int parameters always carry a value.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsByNamePatternAndZoneResponse> GetClientsByNamePatternAndZoneAsync(string namePattern, int zoneID, int zoneTypeID)
        {
            AppServerReference.GetClientsByNamePatternAndZoneRequest inValue = new AppServerReference.GetClientsByNamePatternAndZoneRequest();
            inValue.namePattern = namePattern;
            inValue.zoneID = zoneID;
            inValue.zoneTypeID = zoneTypeID;
            return ((AppServerReference.Server1)(this)).GetClientsByNamePatternAndZoneAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the price-list client query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsByPriceListIdResponse> AppServerReference.Server1.GetClientsByPriceListIdAsync(AppServerReference.GetClientsByPriceListIdRequest request)
        {
            return base.Channel.GetClientsByPriceListIdAsync(request);
        }

        /// <summary>
        /// Wraps the price list id and dispatches through the Server1 interface.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsByPriceListIdResponse> GetClientsByPriceListIdAsync(int priceListId)
        {
            AppServerReference.GetClientsByPriceListIdRequest inValue = new AppServerReference.GetClientsByPriceListIdRequest();
            inValue.priceListId = priceListId;
            return ((AppServerReference.Server1)(this)).GetClientsByPriceListIdAsync(inValue);
        }

        /// <summary>
        /// Forwards the query for clients without a price list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsNotAssignedToPriceListsResponse> AppServerReference.Server1.GetClientsNotAssignedToPriceListsAsync(AppServerReference.GetClientsNotAssignedToPriceListsRequest request)
        {
            return base.Channel.GetClientsNotAssignedToPriceListsAsync(request);
        }

        /// <summary>
        /// Filters by clientNamePattern only, and sends the pattern as given.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsNotAssignedToPriceListsResponse> GetClientsNotAssignedToPriceListsAsync(string clientNamePattern)
        {
            AppServerReference.GetClientsNotAssignedToPriceListsRequest inValue = new AppServerReference.GetClientsNotAssignedToPriceListsRequest();
            inValue.clientNamePattern = clientNamePattern;
            return ((AppServerReference.Server1)(this)).GetClientsNotAssignedToPriceListsAsync(inValue);
        }

        /// <summary>
        /// Explicit member for clients lacking an SLA assignment.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetClientsNotAssignedToSLAResponse> AppServerReference.Server1.GetClientsNotAssignedToSLAAsync(AppServerReference.GetClientsNotAssignedToSLARequest request)
        {
            return base.Channel.GetClientsNotAssignedToSLAAsync(request);
        }

        /// <summary>
        /// Same shape as GetClientsNotAssignedToPriceListsAsync, but its request type names the SLA
        /// operation.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetClientsNotAssignedToSLAResponse> GetClientsNotAssignedToSLAAsync(string clientNamePattern)
        {
            AppServerReference.GetClientsNotAssignedToSLARequest inValue = new AppServerReference.GetClientsNotAssignedToSLARequest();
            inValue.clientNamePattern = clientNamePattern;
            return ((AppServerReference.Server1)(this)).GetClientsNotAssignedToSLAAsync(inValue);
        }

        /// <summary>
        /// Forwards the zone-assignment query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetZonesAssignedToClientsResponse> AppServerReference.Server1.GetZonesAssignedToClientsAsync(AppServerReference.GetZonesAssignedToClientsRequest request)
        {
            return base.Channel.GetZonesAssignedToClientsAsync(request);
        }

        /// <summary>
        /// Takes a batch of client ids and returns their zones in one response.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetZonesAssignedToClientsResponse> GetZonesAssignedToClientsAsync(int[] clientIds)
        {
            AppServerReference.GetZonesAssignedToClientsRequest inValue = new AppServerReference.GetZonesAssignedToClientsRequest();
            inValue.clientIds = clientIds;
            return ((AppServerReference.Server1)(this)).GetZonesAssignedToClientsAsync(inValue);
        }

        /// <summary>
        /// Explicit member for reading item assignments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetItemsAssignedToClientsResponse> AppServerReference.Server1.GetItemsAssignedToClientsAsync(AppServerReference.GetItemsAssignedToClientsRequest request)
        {
            return base.Channel.GetItemsAssignedToClientsAsync(request);
        }

        /// <summary>
        /// Read side of the item assignment pair; SaveItemsAssignedToClientsAsync below writes the
        /// changes.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetItemsAssignedToClientsResponse> GetItemsAssignedToClientsAsync(int[] clientIds)
        {
            AppServerReference.GetItemsAssignedToClientsRequest inValue = new AppServerReference.GetItemsAssignedToClientsRequest();
            inValue.clientIds = clientIds;
            return ((AppServerReference.Server1)(this)).GetItemsAssignedToClientsAsync(inValue);
        }

        /// <summary>
        /// Explicit member for saving item assignments.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SaveItemsAssignedToClientsResponse> AppServerReference.Server1.SaveItemsAssignedToClientsAsync(AppServerReference.SaveItemsAssignedToClientsRequest request)
        {
            return base.Channel.SaveItemsAssignedToClientsAsync(request);
        }

        /// <summary>
        /// Sends the client ids together with two separate arrays, one for items to assign and one
        /// for items to unassign, all in a single request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SaveItemsAssignedToClientsResponse> SaveItemsAssignedToClientsAsync(int[] clientIds, AppServerReference.ArrayOfKeyValueOfstringArrayOfAssignedItemMIK_P8A7eKeyValueOfstringArrayOfAssignedItemMIK_P8A7e[] assignedItems, AppServerReference.ArrayOfKeyValueOfstringArrayOfAssignedItemMIK_P8A7eKeyValueOfstringArrayOfAssignedItemMIK_P8A7e[] unassignedItems)
        {
            AppServerReference.SaveItemsAssignedToClientsRequest inValue = new AppServerReference.SaveItemsAssignedToClientsRequest();
            inValue.clientIds = clientIds;
            inValue.assignedItems = assignedItems;
            inValue.unassignedItems = unassignedItems;
            return ((AppServerReference.Server1)(this)).SaveItemsAssignedToClientsAsync(inValue);
        }

        /// <summary>
        /// Forwards the client-ignore request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SetClientIgnoresResponse> AppServerReference.Server1.SetClientIgnoresAsync(AppServerReference.SetClientIgnoresRequest request)
        {
            return base.Channel.SetClientIgnoresAsync(request);
        }

        /// <summary>
        /// Wraps the whole array of ClientIgnore entries; GetIgnoredClientRangesAsync below reads
        /// them back per client.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SetClientIgnoresResponse> SetClientIgnoresAsync(AppServerReference.ClientIgnore[] ignores)
        {
            AppServerReference.SetClientIgnoresRequest inValue = new AppServerReference.SetClientIgnoresRequest();
            inValue.ignores = ignores;
            return ((AppServerReference.Server1)(this)).SetClientIgnoresAsync(inValue);
        }

        /// <summary>
        /// Explicit member for reading ignored ranges.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetIgnoredClientRangesResponse> AppServerReference.Server1.GetIgnoredClientRangesAsync(AppServerReference.GetIgnoredClientRangesRequest request)
        {
            return base.Channel.GetIgnoredClientRangesAsync(request);
        }

        /// <summary>
        /// Batches the client ids into one request, as in the other multi-client lookups.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetIgnoredClientRangesResponse> GetIgnoredClientRangesAsync(int[] clientIds)
        {
            AppServerReference.GetIgnoredClientRangesRequest inValue = new AppServerReference.GetIgnoredClientRangesRequest();
            inValue.clientIds = clientIds;
            return ((AppServerReference.Server1)(this)).GetIgnoredClientRangesAsync(inValue);
        }

        /// <summary>
        /// Explicit member for adding an annotation.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.AddAnnotationResponse> AppServerReference.Server1.AddAnnotationAsync(AppServerReference.AddAnnotationRequest request)
        {
            return base.Channel.AddAnnotationAsync(request);
        }

        /// <summary>
        /// One annotation object is sent together with the client ids and the backup ids, the
        /// latter as long values, so a single call can attach it to several of each.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.AddAnnotationResponse> AddAnnotationAsync(AppServerReference.Annotation annt, int[] clientIds, long[] backupIds)
        {
            AppServerReference.AddAnnotationRequest inValue = new AppServerReference.AddAnnotationRequest();
            inValue.annt = annt;
            inValue.clientIds = clientIds;
            inValue.backupIds = backupIds;
            return ((AppServerReference.Server1)(this)).AddAnnotationAsync(inValue);
        }

        /// <summary>
        /// Forwards the by-id annotation request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAnnotationByIdResponse> AppServerReference.Server1.GetAnnotationByIdAsync(AppServerReference.GetAnnotationByIdRequest request)
        {
            return base.Channel.GetAnnotationByIdAsync(request);
        }

        /// <summary>
        /// Wraps annId and dispatches through the interface cast.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAnnotationByIdResponse> GetAnnotationByIdAsync(int annId)
        {
            AppServerReference.GetAnnotationByIdRequest inValue = new AppServerReference.GetAnnotationByIdRequest();
            inValue.annId = annId;
            return ((AppServerReference.Server1)(this)).GetAnnotationByIdAsync(inValue);
        }

        /// <summary>
        /// Calls the channel directly with the id and yields a Task with no result.
        /// </summary>
        public System.Threading.Tasks.Task DeleteAnnotationAsync(int annId)
        {
            return base.Channel.DeleteAnnotationAsync(annId);
        }

        /// <summary>
        /// Explicit member for the date-range annotation query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAnnotationsByClientIdAndDateRangeResponse> AppServerReference.Server1.GetAnnotationsByClientIdAndDateRangeAsync(AppServerReference.GetAnnotationsByClientIdAndDateRangeRequest request)
        {
            return base.Channel.GetAnnotationsByClientIdAndDateRangeAsync(request);
        }

        /// <summary>
        /// Packs the client ids, both range ends and an optional time zone id into one request. A
        /// null timeZoneId is stored as null, and no check is made here that dateFrom precedes
        /// dateTo.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAnnotationsByClientIdAndDateRangeResponse> GetAnnotationsByClientIdAndDateRangeAsync(int[] clientIds, System.DateTime dateFrom, System.DateTime dateTo, System.Nullable<int> timeZoneId)
        {
            AppServerReference.GetAnnotationsByClientIdAndDateRangeRequest inValue = new AppServerReference.GetAnnotationsByClientIdAndDateRangeRequest();
            inValue.clientIds = clientIds;
            inValue.dateFrom = dateFrom;
            inValue.dateTo = dateTo;
            inValue.timeZoneId = timeZoneId;
            return ((AppServerReference.Server1)(this)).GetAnnotationsByClientIdAndDateRangeAsync(inValue);
        }

        /// <summary>
        /// Forwards the price list listing request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetAllPriceListsResponse> AppServerReference.Server1.GetAllPriceListsAsync(AppServerReference.GetAllPriceListsRequest request)
        {
            return base.Channel.GetAllPriceListsAsync(request);
        }

        /// <summary>
        /// Wraps the filter string; there is no separate unfiltered overload.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetAllPriceListsResponse> GetAllPriceListsAsync(string filter)
        {
            AppServerReference.GetAllPriceListsRequest inValue = new AppServerReference.GetAllPriceListsRequest();
            inValue.filter = filter;
            return ((AppServerReference.Server1)(this)).GetAllPriceListsAsync(inValue);
        }

        /// <summary>
        /// Explicit member for reading one price list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetPriceListByIdResponse> AppServerReference.Server1.GetPriceListByIdAsync(AppServerReference.GetPriceListByIdRequest request)
        {
            return base.Channel.GetPriceListByIdAsync(request);
        }

        /// <summary>
        /// Wraps the id in GetPriceListByIdRequest and routes it through the Server1 cast.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetPriceListByIdResponse> GetPriceListByIdAsync(int priceListId)
        {
            AppServerReference.GetPriceListByIdRequest inValue = new AppServerReference.GetPriceListByIdRequest();
            inValue.priceListId = priceListId;
            return ((AppServerReference.Server1)(this)).GetPriceListByIdAsync(inValue);
        }

        /// <summary>
        /// Explicit member for saving a price list.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.SavePriceListResponse> AppServerReference.Server1.SavePriceListAsync(AppServerReference.SavePriceListRequest request)
        {
            return base.Channel.SavePriceListAsync(request);
        }

        /// <summary>
        /// Sends the whole PriceList object in one request.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.SavePriceListResponse> SavePriceListAsync(AppServerReference.PriceList pl)
        {
            AppServerReference.SavePriceListRequest inValue = new AppServerReference.SavePriceListRequest();
            inValue.pl = pl;
            return ((AppServerReference.Server1)(this)).SavePriceListAsync(inValue);
        }

        /// <summary>
        /// Calls the channel directly and returns its EDBResult without a wrapping response object.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.EDBResult> DeletePriceListAsync(int priceListId)
        {
            return base.Channel.DeletePriceListAsync(priceListId);
        }

        /// <summary>
        /// Forwards the assignment check to the channel.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.IsPriceListAssignedResponse> AppServerReference.Server1.IsPriceListAssignedAsync(AppServerReference.IsPriceListAssignedRequest request)
        {
            return base.Channel.IsPriceListAssignedAsync(request);
        }

        /// <summary>
        /// Checks several price list ids in one call; the per-id answers come back in
        /// IsPriceListAssignedResponse.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.IsPriceListAssignedResponse> IsPriceListAssignedAsync(int[] priceListIds)
        {
            AppServerReference.IsPriceListAssignedRequest inValue = new AppServerReference.IsPriceListAssignedRequest();
            inValue.priceListIds = priceListIds;
            return ((AppServerReference.Server1)(this)).IsPriceListAssignedAsync(inValue);
        }

        /// <summary>
        /// Forwards the empty version request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetVersionsResponse> AppServerReference.Server1.GetVersionsAsync(AppServerReference.GetVersionsRequest request)
        {
            return base.Channel.GetVersionsAsync(request);
        }

        /// <summary>
        /// Has no inputs but still builds an empty request for the explicit member.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetVersionsResponse> GetVersionsAsync()
        {
            AppServerReference.GetVersionsRequest inValue = new AppServerReference.GetVersionsRequest();
            return ((AppServerReference.Server1)(this)).GetVersionsAsync(inValue);
        }

        /// <summary>
        /// Explicit member for the database build label query.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetDatabaseBuildLabelStringResponse> AppServerReference.Server1.GetDatabaseBuildLabelStringAsync(AppServerReference.GetDatabaseBuildLabelStringRequest request)
        {
            return base.Channel.GetDatabaseBuildLabelStringAsync(request);
        }

        /// <summary>
        /// Same empty-request pattern as GetVersionsAsync.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetDatabaseBuildLabelStringResponse> GetDatabaseBuildLabelStringAsync()
        {
            AppServerReference.GetDatabaseBuildLabelStringRequest inValue = new AppServerReference.GetDatabaseBuildLabelStringRequest();
            return ((AppServerReference.Server1)(this)).GetDatabaseBuildLabelStringAsync(inValue);
        }

        /// <summary>
        /// Forwards the empty license request.
        /// </summary>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AppServerReference.GetProductLicensesResponse> AppServerReference.Server1.GetProductLicensesAsync(AppServerReference.GetProductLicensesRequest request)
        {
            return base.Channel.GetProductLicensesAsync(request);
        }

        /// <summary>
        /// Builds an empty GetProductLicensesRequest and routes it through the interface.
        /// </summary>
        public System.Threading.Tasks.Task<AppServerReference.GetProductLicensesResponse> GetProductLicensesAsync()
        {
            AppServerReference.GetProductLicensesRequest inValue = new AppServerReference.GetProductLicensesRequest();
            return ((AppServerReference.Server1)(this)).GetProductLicensesAsync(inValue);
        }

        /// <summary>
        /// Returns a plain Task&lt;bool&gt; straight from the channel with no request or response
        /// wrapper.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsLicensedAsync()
        {
            return base.Channel.IsLicensedAsync();
        }

        /// <summary>
        /// Same direct bool call as IsLicensedAsync, but against a separate channel operation.
        /// </summary>
        public System.Threading.Tasks.Task<bool> IsLicensedWithNonProductKeyAsync()
        {
            return base.Channel.IsLicensedWithNonProductKeyAsync();
        }
    }
}
