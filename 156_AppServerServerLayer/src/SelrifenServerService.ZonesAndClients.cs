/*
 * Serves the application server's operations on zone types, zones, SLA profiles, target ignore
 * dates and renaming rules, clients and their assigned items, client ignores, annotations, price
 * lists, version strings and product licences, as a thin layer over static BLL classes. Nearly
 * every public method carries a PrincipalPermission demand for an authenticated caller in a named
 * role, which .NET checks against the current principal before the body runs, throwing a
 * SecurityException on failure. The body then writes a debug entry naming UserName and forwards
 * its arguments to the matching BLL call. Many writes add the caller's SID from CallerIdentity,
 * and several client reads first resolve a WindowsIdentity and an unzoned-client visibility flag
 * to pass along. Beyond logging, two pieces of shared state appear: the zones cache version
 * counter bumped by AddZone, and the licence list held in _cacheHelper for thirty minutes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Security.Principal;
using AppServer.BaseLayer;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using AppServer.ServerLayer.Interfaces;
using BLL;
using Common;
using Common.AsyncCallbackProcessor;
using Common.Enums;
using Common.Security;
using Entities;

namespace AppServer.ServerLayer
{
    public partial class SelrifenServerService : ISelrifenApplicationServer, IReportData
    {
        # region ZoneType
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteZoneType")]
        public void DeleteZoneType(int id)
        {
            string userName = UserName;
            Log.Debug(string.Format("DeleteZoneType called by {0}", userName));
            // Zone type and zone writes hand the BLL the caller's effective SID alongside the id
            // or entity; reads in this region pass only their lookup arguments.
            ZoneTypeBLL.Delete(id, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZoneTypes")]
        public List<ZoneType> GetZoneTypes()
        {
            Log.Debug(string.Format("GetZoneTypes called by {0}", UserName));
            var returnValue = ZoneTypeBLL.GetZoneTypes();
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZoneTypeById")]
        public ZoneType GetZoneTypeById(int id)
        {
            Log.Debug(string.Format("GetZoneTypeById called by {0}", UserName));
            var returnValue = ZoneTypeBLL.GetZoneTypeById(id);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZoneTypeByName")]
        public ZoneType GetZoneTypeByName(string name)
        {
            Log.Debug(string.Format("GetZoneTypeByName called by {0}", UserName));
            var returnValue = ZoneTypeBLL.GetZoneTypeByName(name);
            return returnValue;
        }

        #endregion

        #region Zone

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddZone")]
        public EDBResult AddZone(ref Zone zone)
        {
            string userName = UserName;
            Log.Debug(string.Format("AddZone called by {0}", userName));
            var sid = CallerIdentity.GetEffectiveUserSid();
            // zone is passed by ref, so anything ZoneBLL.Add writes into it, or a replacement
            // object it assigns, reaches the caller through the same argument.
            var returnValue = ZoneBLL.Add(ref zone, sid);
            // The zone joins the Zones criterion's choices: its cached lookup goes, as AddorUpdateAllZoneType drops it.
            System.Threading.Interlocked.Increment(ref _zonesCacheVersion);
            // The counter is bumped whatever EDBResult Add returns; only an exception from
            // ZoneBLL.Add skips it. Interlocked keeps concurrent AddZone calls from losing an
            // increment.
            return returnValue;
        }

        /// <summary>
        /// Adds new rules based on the targets in each zone.  For each zone that is found
        /// that fits the product type, server, and tenant criteria, a new groupable rule will
        /// be created which simply specifies a target name with no parameters.  The rule is
        /// then assigned to the zone which yielded the tenant.
        /// </summary>
        /// <param name="productId">The product type to search for, must be >= 0</param>
        /// <param name="serverName">Server name to search for, not null, min length 1 char</param>
        /// <param name="tenants">List of tenents to search for, not null or empty array</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddZone")]
        public void AddZonesRules(int productId, string serverName, string[] tenants)
        {
            Log.Debug("AddZonesRules called by " + UserName);

            // A productId of 0 is accepted; only negatives abort. Each failed check here logs a
            // warning and returns normally without throwing, so the caller gets no sign that no
            // rules were added.
            if (productId < 0)
            {
                Log.Warn(string.Format("AddZonesRules called with {0}: {1}, aborting.", "productId", productId));
                return;
            }

            // Null, empty and all-whitespace server names all abort.
            if (string.IsNullOrWhiteSpace(serverName))
            {
                Log.Warn("AddZonesRules called with empty serverName, aborting.");
                return;
            }

            // Aborts on null, on an empty array, and on an array holding exactly one element equal
            // to string.Empty. Arrays such as {"", "a"} or {" "} pass and reach the BLL, so blank
            // entries mixed with others are not filtered at this layer.
            if (tenants == null || !tenants.Any() || (tenants.Count() == 1 && tenants[0] == string.Empty))
            {
                Log.Warn("AddZonesRules called with no tenants, aborting.");
                return;
            }

            // Reached only when all three checks have passed; the rule creation described above
            // happens inside ZoneBLL.AddZonesRules.
            ZoneBLL.AddZonesRules(productId, serverName, tenants);
        }

        /// <summary>
        /// Add new zones for a server and list of tenants, assuming no zones already exist for
        /// the tenant.
        /// </summary>
        /// <param name="serverId">Server ID zones are to be added to, not null, >= 0</param>
        /// <param name="tenants">List of tenants to add to the server, can't be null or empty array</param>
        /// <returns>
        /// A dictionary of new zones added.  Key is the tenant, value is the zone ID
        /// </returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddZone")]
        public Dictionary<string, int> AddZones(int serverId, string[] tenants)
        {
            // This method does no argument checks and writes no debug entry; serverId and tenants
            // are handed to ZoneBLL.AddZones as given, together with the caller's effective SID.
            string userSid = CallerIdentity.GetEffectiveUserSid();
            var returnValue = ZoneBLL.AddZones(serverId, tenants, userSid);
            return returnValue;
        }

        /// <summary>
        /// Get a list of tenants for a server, by server ID.  List will contain only one item
        /// if the input ID was a client.
        /// </summary>
        /// <param name="serverId">Zone Id to get tenants for, must be >= 0</param>
        /// <returns>
        /// A string array of tenants, without clients.  Each item should be unique.
        /// </returns>
        public string[] GetTenants(int serverId)
        {
            // No PrincipalPermission demand is declared on this method, unlike its neighbours, so
            // no role check runs at this layer before the BLL call; it also writes no debug entry.
            var returnValue = ZoneBLL.GetTenants(serverId);
            return returnValue;
        }

        /// <summary>
        /// Set a new zone enforcement system level.
        /// </summary>
        /// <param name="level">Any value between 'Low', 'Medium', 'High'</param>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "IsAdmin")]
        public void SetZoneEnforcementLevel(string level)
        {
            Log.Debug(string.Format("SetZoneEnforcementLevel called by {0}", UserName));
            // The level string goes to ZoneBLL unchanged; this layer does not compare it with Low,
            // Medium or High.
            ZoneBLL.SetZoneEnforcementLevel(level);
        }

        /// <summary>
        /// Get the current zone enforcement system level.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "IsAdmin")]
        public string GetZoneEnforcementLevel()
        {
            Log.Debug(string.Format("GetZoneEnforcementLevel called by {0}", UserName));
            var returnValue = ZoneBLL.GetZoneEnforcementLevel();
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateZone")]
        public void UpdateZone(Zone zone)
        {
            string userName = UserName;
            Log.Debug(string.Format("Update called by {0}", userName));
            // Unlike AddZone, neither UpdateZone nor DeleteZone bumps the zones cache version
            // counter.
            ZoneBLL.Update(zone, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteZone")]
        public void DeleteZone(int id)
        {
            string userName = UserName;
            Log.Debug(string.Format("DeleteZone called by {0}", userName));
            ZoneBLL.Delete(id, CallerIdentity.GetEffectiveUserSid());
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZonesByZoneType")]
        public List<Zone> GetZonesByZoneType(int typeId, bool immediateChildrenOnly)
        {
            Log.Debug(string.Format("GetZonesByZoneType called by {0}", UserName));
            var returnValue = ZoneBLL.GetZonesByZoneType(typeId, immediateChildrenOnly);
            return returnValue;
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientCountZonesByZoneType")]
        public Dictionary<String, Int32> GetClientCountZonesByZoneType(int typeId)
        {
            Log.Debug(string.Format("GetClientCountZonesByZoneType called by {0}", UserName));
            var returnValue = ZoneBLL.GetClientCountZonesByZoneType(typeId);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZonesByParent")]
        public List<Zone> GetZonesByParent(int parentId)
        {
            Log.Debug(string.Format("GetZonesByParent called by {0}", UserName));
            var returnValue = ZoneBLL.GetZonesByParent(parentId);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZoneById")]
        public Zone GetZoneById(int id)
        {
            Log.Debug(string.Format("GetZoneById called by {0}", UserName));
            var returnValue = ZoneBLL.GetZoneById(id);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZoneByName")]
        public Zone GetZoneByName(string fqName)
        {
            Log.Debug(string.Format("GetZoneByName called by {0}", UserName));
            var returnValue = ZoneBLL.GetZoneByName(fqName);
            return returnValue;
        }
        /// <summary>
        /// Used to return a collection of zones that a particular rule group is a member of
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetZoneByName")]
        public List<Zone> GetZonesByRuleId(int id)
        {
            // Access uses the GetZoneByName role; this lookup has no role of its own.
            Log.Debug(string.Format("GetZonesByRuleId called by {0}", UserName));
            var returnValue = ZoneBLL.GetZonesByRuleId(id);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SearchZones")]
        public List<Zone> SearchZones(string filter, int zoneTypeID)
        {
            Log.Debug(string.Format("GetZoneByName called by {0}", UserName));
            var returnValue = ZoneBLL.SearchZones(filter, zoneTypeID);
            return returnValue;
        }

        #endregion

        #region SLA

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddSLAProfile")]
        public void AddSLAProfile(SLAProfile slaProfile)
        {
            Log.Debug(string.Format("AddSLAProfile called by {0}", UserName));
            // SLA profile writes in this region pass no caller SID, except PruneSlaDetails, which
            // passes the effective SID.
            SLAProfileBLL.Add(slaProfile);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSLAProfileById")]
        public SLAProfile GetSLAProfileById(int id)
        {
            Log.Debug(string.Format("GetSLAProfileById called by {0}", UserName));
            var returnValue = SLAProfileBLL.GetSLAProfileById(id);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSLAProfileByName")]
        public SLAProfile GetSLAProfileByName(string strName)
        {
            Log.Debug(string.Format("GetSLAProfileByName called by {0}", UserName));
            var returnValue = SLAProfileBLL.GetSLAProfileByName(strName);
            return returnValue;
        }

        /// <summary>
        /// Listing all profiles is guarded by the GetSLAProfileById role, the same role the
        /// single-profile read demands.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSLAProfileById")]
        public List<SLAProfile> GetAllSLAProfiles()
        {
            Log.Debug(string.Format("GetAllSLAProfiles called by {0}", UserName));
            var returnValue = SLAProfileBLL.GetAllSLAProfiles();
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetNonArchivedSLAProfiles")]
        public List<SLAProfile> GetNonArchivedSLAProfiles(String filter)
        {
            Log.Debug(String.Format("GetNonArchivedSLAProfiles called by {0} (Entering)", UserName));
            var returnValue = SLAProfileBLL.GetNonArchivedSLAProfiles(filter);
            // The exiting entry is written only on a normal return; if the BLL throws, only the
            // entering entry appears in the log.
            Log.Debug(String.Format("GetNonArchivedSLAProfiles called by {0} (exiting)", UserName));
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "UpdateSLAProfile")]
        public void UpdateSLAProfile(SLAProfile slaProfile)
        {
            Log.Debug(string.Format("UpdateSLAProfile called by {0}", UserName));
            SLAProfileBLL.Update(slaProfile);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "ArchiveSLAProfile")]
        public void ArchiveSLAProfile(int id)
        {
            Log.Debug(string.Format("ArchiveSLAProfile called by {0}", UserName));
            SLAProfileBLL.Archive(id);
        }
        /// <summary>
        /// Starting the calculation is guarded by the GetSLAProfileById role, so any caller allowed
        /// to read a profile by id may also trigger it.
        /// </summary>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetSLAProfileById")]
        public void RunSLACalculation()
        {
            Log.Debug(string.Format("RunSLACalculation called by {0}", UserName));
            SLAProfileBLL.RunSLACalculation();
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "PruneSlaDetails")]
        public void PruneSlaDetails(DateTime pruneDate)
        {
            Log.Debug(String.Format("PruneSlaDetails called by {0} (Enter)", UserName));
            // pruneDate goes to the BLL unchanged, with the caller's effective SID.
            SLAProfileBLL.PruneSlaDetails(pruneDate, CallerIdentity.GetEffectiveUserSid());
            Log.Debug(String.Format("PruneSlaDetails called by {0} (exit)", UserName));
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetBackupDayOffsetHour")]
        public Int32 GetBackupDayOffsetHour()
        {
            Log.Debug(String.Format("GetBackupDayOffsetHour called by {0} (Enter)", UserName));
            var returnValue = SLAProfileBLL.GetBackupDayOffsetHour();
            Log.Debug(String.Format("GetBackupDayOffsetHour called by {0} (exit)", UserName));
            return returnValue;
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetBackupDayOffsetHour")]
        public void SetBackupDayOffsetHour(int nBackupDayOffsetHour)
        {
            Log.Debug(String.Format("SetBackupDayOffsetHour called by {0} (Enter)", UserName));
            // The hour value is not range-checked here; whatever integer arrives is handed to
            // SLAProfileBLL.
            SLAProfileBLL.SetBackupDayOffsetHour(nBackupDayOffsetHour);
            Log.Debug(String.Format("SetBackupDayOffsetHour called by {0} (exit)", UserName));
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAssignedClientsBySLAProfile")]
        public List<Client> GetAssignedClientsBySLAProfile(int nSLAProfileId)
        {
            Log.Debug(String.Format("GetAssignedClientsBySLAProfile called by {0} (Enter)", UserName));
            // The clients for a profile come from ClientBLL, not SLAProfileBLL.
            var returnValue = ClientBLL.GetAssignedClientsBySLAProfile(nSLAProfileId);
            Log.Debug(String.Format("GetAssignedClientsBySLAProfile called by {0} (exit)", UserName));
            return returnValue;
        }

        #endregion

        #region Targets And Ignore Date

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetTargetsByClientIds")]
        public List<TargetWithIgnoreDate> GetTargetsByClientIds(int[] clientIds)
        {
            Log.Debug(string.Format("GetTargetsByClientIds called by {0}", UserName));

            // The caller's identity is resolved once and used twice: to compute whether clients
            // without a zone may be included, and as the context handed to the BLL together with
            // that flag.
            WindowsIdentity context = GetSecurityContext();
            bool allowUnzonedClients = AreUnzonedClientsVisible(context);

            var returnValue = TargetWithIgnoreDateBLL.GetTargetsByClientIds(clientIds, allowUnzonedClients, context);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveIgnoreDateForTargets")]
        public EDBResult SaveIgnoreDateForTargets(int[] targetIds, DateTime? ignoreUntilDate)
        {
            Log.Debug(string.Format("SaveIgnoreDateForTargets called by {0}", UserName));
            var sid = CallerIdentity.GetEffectiveUserSid();
            // A null ignoreUntilDate is handed on as null; how the BLL treats it is decided in
            // TargetWithIgnoreDateBLL.
            var returnValue = TargetWithIgnoreDateBLL.SaveIgnoreDateForTargets(targetIds, ignoreUntilDate, sid);
            return returnValue;
        }

        #endregion

        #region Renaming Rule

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetTargetRenamingRules")]
        public List<TargetRenamingRule> GetTargetRenamingRules(int[] clientIds)
        {
            Log.Debug(string.Format("GetTargetRenamingRules called by {0}", UserName));

            WindowsIdentity context = GetSecurityContext();
            bool allowUnzonedClients = AreUnzonedClientsVisible(context);

            // Same identity and unzoned-visibility pattern as GetTargetsByClientIds.
            var returnValue = TargetRenamingRuleBLL.GetTargetRenamingRules(clientIds, allowUnzonedClients, context);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetTargetRenamingRules")]
        public void SetTargetRenamingRules(List<TargetRenamingRule> rules)
        {
            Log.Debug(string.Format("SetTargetRenamingRules called by {0}", UserName));
            // Unlike the other writes in this file, which pass GetEffectiveUserSid, this one
            // passes the logical SID, plus the plain UserName.
            TargetRenamingRuleBLL.SetTargetRenamingRules(rules, UserName, CallerIdentity.GetLogicalUserSid());
        }

        #endregion

        #region Client

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientsByZoneType")]
        public List<Client> GetClientsByZoneType(string typeName)
        {
            Log.Debug(string.Format("GetClientsByZoneType called by {0}", UserName));
            var returnValue = ClientBLL.GetClientsByZoneType(typeName);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientsByFqZone")]
        public ClientListSerialized GetClientsByFqZone(string fqZone)
        {
            Log.Debug(string.Format("GetClientsByFqZone called by {0}", UserName));
            var returnValue = ClientBLL.GetClientsByFqZone(fqZone);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientById")]
        public Client GetClientById(int id)
        {
            Log.Debug(string.Format("GetClientById called by {0}", UserName));
            var returnValue = ClientBLL.GetClientById(id);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientById")]
        public List<Client> GetClientsByClientNames(string[] clientNames)
        {
            Log.Debug(string.Format("GetClientsByClientNames called by {0}", UserName));
            // Name and id lookups by array reuse the GetClientById role.
            var returnValue = ClientBLL.GetClientsByClientNames(clientNames);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientById")]
        public List<Client> GetClientsByClientIds(string[] clientIds)
        {
            // The ids arrive as strings, unlike the int arrays taken by the identity-filtered
            // reads, and are passed to ClientBLL without conversion.
            Log.Debug(string.Format("GetClientsByClientIds called by {0}", UserName));
            var returnValue = ClientBLL.GetClientsByClientIds(clientIds);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientsByNamePatternAndZone")]
        public List<Client> GetClientsByNamePatternAndZone(string namePattern, int zoneID, int zoneTypeID)
        {
            Log.Debug(string.Format("GetClientsByNamePatternAndZone called by {0}", UserName));
            var returnValue = ClientBLL.GetClientsByNamePatternAndZone(namePattern, zoneID, zoneTypeID);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientsByPriceListId")]
        public List<Client> GetClientsByPriceListId(int priceListId)
        {
            Log.Debug(string.Format("GetClientsByPriceListId called by {0}", UserName));
            List<Client> returnValue = ClientBLL.GetClientsByPriceListId(priceListId);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientsNotAssignedToPriceLists")]
        public List<Client> GetClientsNotAssignedToPriceLists(string clientNamePattern)
        {
            Log.Debug(string.Format("GetClientsNotAssignedToPriceLists called by {0}", UserName));
            List<Client> returnValue = ClientBLL.GetClientsNotAssignedToPriceLists(clientNamePattern);

            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetClientsNotAssignedToSLA")]
        public List<Client> GetClientsNotAssignedToSLA(string clientNamePattern)
        {
            Log.Debug(string.Format("GetClientsNotAssignedToSLA called by {0}", UserName));
            var returnValue = ClientBLL.GetClientsNotAssignedToSLA(clientNamePattern);
            return returnValue;
        }

        #endregion

        #region ClientDefinitions

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetItemsAssignedToClients")]
        public Dictionary<string, List<AssignedItem>> GetItemsAssignedToClients(int[] clientIds)
        {
            Log.Debug(string.Format("GetItemsAssignedToClients called by {0}", UserName));

            var context = GetSecurityContext();
            // Same identity and unzoned-visibility pattern as GetTargetsByClientIds; the flag and
            // context go to ClientBLL with the ids.
            var allowUnzonedClients = AreUnzonedClientsVisible(context);

            var returnValue = ClientBLL.GetItemsAssignedToClients(clientIds, allowUnzonedClients, context);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetItemsAssignedToClients")]
        public List<ClientZone> GetZonesAssignedToClients(int[] clientIds)
        {
            Log.Debug(string.Format(@"GetZonesAssignedToClients called by {0}", UserName));

            var context = GetSecurityContext();
            var allowUnzonedClients = AreUnzonedClientsVisible(context);

            // Zone assignments come from ClientZoneBLL, with the same identity context and flag as
            // the item read above.
            var returnValue = ClientZoneBLL.GetZonesAssignedToClients(clientIds, allowUnzonedClients, context);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SaveItemsAssignedToClients")]
        public void SaveItemsAssignedToClients(int[] clientIds, Dictionary<string, List<AssignedItem>> assignedItems, Dictionary<string, List<AssignedItem>> unassignedItems)
        {
            Log.Debug(string.Format(@"SaveItemsAssignedToClients called by {0}", UserName));
            // Both dictionaries are handed on as given, along with the ids and effective SID; how
            // assigned and unassigned entries combine is decided in ClientBLL.
            ClientBLL.SaveItemsAssignedToClients(clientIds, assignedItems, unassignedItems, CallerIdentity.GetEffectiveUserSid());
        }

        #endregion

        #region ClientIgnore

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SetClientIgnores")]
        public void SetClientIgnores(List<ClientIgnore> ignores)
        {
            Log.Debug(string.Format(@"ClientIgnore called by {0}", UserName));
            // Both the user name and the effective SID travel with the ignore list.
            ClientIgnoreBLL.SetClientIgnores(ignores, UserName, CallerIdentity.GetEffectiveUserSid());
        }

        public List<ClientIgnore> GetIgnoredClientRanges(int[] clientIds)
        {
            Log.Debug(string.Format(@"GetIgnoredClientRanges called by {0}", UserName));
            // No PrincipalPermission demand is declared here, so no role check runs at this layer;
            // the BLL result is returned directly.
            return ClientIgnoreBLL.GetIgnoredClientRanges(clientIds);
        }

        #endregion

        #region Annotation

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "AddAnnotation")]
        public Guid AddAnnotation(Annotation annt, int[] clientIds, long[] backupIds)
        {
            Log.Debug(string.Format("AddAnnotation called by {0}", UserName));

            // A fresh key is generated for every call, so two identical annotation requests get
            // different keys.
            Guid key = Guid.NewGuid();

            // CreatedBy is overwritten with the caller's name on the passed-in object before it is
            // queued, so any value the client supplied is replaced and the queued work sees the
            // server-side name.
            annt.CreatedBy = UserName;

            // The delegate wraps AnnotationBLL.AddAnnotation so that it can be handed to the
            // callback processor instead of being called directly here.
            var addThis = new AddAnnotationAsyncDelegate(AnnotationBLL.AddAnnotation);

            // Arguments travel as an object array, so the compiler cannot check them against the
            // delegate's parameters; the order annt, clientIds, backupIds and their types must be
            // kept in step by hand.
            AsyncCallbackProcessor.Instance.ExecMethod(addThis, key, new object[] { annt, clientIds, backupIds });

            // The caller gets the generated key, not an annotation id; what becomes of the work
            // behind that key is handled by AsyncCallbackProcessor.
            return key;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAnnotationById")]
        public Annotation GetAnnotationById(int annId)
        {
            Log.Debug(string.Format("GetAnnotationById called by {0}", UserName));
            var returnValue = AnnotationBLL.GetAnnotationById(annId);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeleteAnnotation")]
        public void DeleteAnnotation(int annId)
        {
            Log.Debug(string.Format("DeleteAnnotation called by {0}", UserName));
            // Deletion passes only the id; no caller SID goes to the BLL.
            AnnotationBLL.DeleteAnnotation(annId);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAnnotationsByClientIdAndDateRange")]
        public List<Annotation> GetAnnotationsByClientIdAndDateRange(int[] clientId, DateTime dateFrom, DateTime dateTo, int? timeZoneId)
        {
            Log.Debug(string.Format("GetAnnotationsByClientIdAndDateRange called by {0}", UserName));
            // timeZoneId may be null and is forwarded as is, together with both dates.
            var returnValue = AnnotationBLL.GetAnnotationsByClientIdAndDateRange(clientId, dateFrom, dateTo, timeZoneId);
            return returnValue;
        }

        #endregion

        #region PriceList

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetAllPriceLists")]
        public List<PriceList> GetAllPriceLists(string filter)
        {
            Log.Debug(string.Format("GetAllPriceLists called by {0}", UserName));
            var returnValue = PriceListBLL.GetAllPriceLists(filter);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetPriceListById")]
        public PriceList GetPriceListById(int priceListId)
        {
            Log.Debug(string.Format("GetPriceListById called by {0}", UserName));
            var returnValue = PriceListBLL.GetPriceListById(priceListId);
            return returnValue;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "SavePriceList")]
        public EDBResult SavePriceList(PriceList pl)
        {
            Log.Debug(string.Format("SavePriceList called by {0}", UserName));
            // The EDBResult from the BLL is returned as is; this layer adds no interpretation.
            return PriceListBLL.SavePriceList(pl);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetPriceListById")]
        public bool IsPriceListAssigned(int[] pricelistIds)
        {
            Log.Debug(string.Format("IsPriceListAssigned called by {0}", UserName));
            // The assignment check reuses the GetPriceListById role.
            return PriceListBLL.IsPriceListAssigned(pricelistIds);
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "DeletePriceList")]
        public EDBResult DeletePriceList(int priceListId)
        {
            Log.Debug(string.Format("DeletePriceList called by {0}", UserName));
            // Like SavePriceList, no caller SID is passed to the BLL.
            return PriceListBLL.DeletePriceList(priceListId);
        }

        #endregion

        #region Versions

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetProductLicenses")]
        public List<String> GetVersions()
        {
            Log.Debug(string.Format("GetVersions called by {0}", UserName));
            List<String> returnValue = new List<String>();

            String stupidAssemblyVersion = TrimVersionZeros(Assembly.GetExecutingAssembly().GetName().Version.ToString());
            // The application line reports the file version of the executing assembly's file, read
            // from its location on disk, and is not trimmed.
            string selrifenFileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

            string fullDatabaseVersionInfoString = TrimVersionZeros(ConfigParamBLL.GetDatabaseVersionInfoString());
            string buildLabelString = ConfigParamBLL.GetDatabaseBuildLabelString();

            // Only an exactly empty label skips the suffix. With a label of 123, the trimmed 5.2
            // becomes 5.2.123.0.
            if (buildLabelString != "")
                fullDatabaseVersionInfoString = fullDatabaseVersionInfoString + "." + buildLabelString + ".0";

            // The list always holds exactly two entries, application first and database second.
            returnValue.Add("Application Version: " + selrifenFileVersion);
            returnValue.Add("Database Version: " + fullDatabaseVersionInfoString);

            return returnValue;
        }

        /// <summary>
        /// Removes the tacked on 0s at the end of the version.
        /// </summary>
        /// <param name="versionNumber"></param>
        /// <returns></returns>
        private string TrimVersionZeros(string versionNumber)
        {
            if (versionNumber.EndsWith(".0.0"))
                return versionNumber.Remove(versionNumber.Length - 4);

            if (versionNumber.EndsWith(".0"))
                return versionNumber.Remove(versionNumber.Length - 2);

            return versionNumber;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetProductLicenses")]
        public string GetDatabaseBuildLabelString()
        {
            // Returns the raw label with no logging and no trimming, guarded by the licence role.
            return ConfigParamBLL.GetDatabaseBuildLabelString();
        }

        #endregion Versions

        #region License

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true, Role = "GetProductLicenses")]
        public List<License> GetProductLicenses()
        {
            Log.Debug(string.Format("GetProductLicenses called by {0}", UserName));
            // A null from the cache is treated as a miss, whether the entry expired or was never
            // stored.
            var returnValue = _cacheHelper.GetFromCache<List<License>>("LICENSES");
            if (returnValue == null)
            {
                // Nothing here serialises misses, so concurrent callers on a cold cache may each
                // load the licences from GeneralSettingsBLL.
                returnValue = GeneralSettingsBLL.GetProductLicenses();
                // The entry expires 1800 seconds, thirty minutes, after it is stored. Licence
                // changes made elsewhere are seen here only after that, unless something else
                // removes the LICENSES entry first.
                _cacheHelper.AddToCache("LICENSES", returnValue, DateTimeOffset.Now.AddSeconds(1800d));
            }

            return returnValue;
        }

        #endregion License
    }
}
