using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Security.Authentication;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using Common.Enums;
using AppServer.DataContracts;
using AppServer.FaultContracts;
using AppServer.Security;
using DAL;
using DAL.DBAdapter;
using Entities;
using Entities.Group;
using Entities.Reports;
using Entities.Zone;
using Common;
using Common.Security;

namespace BLL.Group
{
    using Group = AppServer.Security.Group;

    public class GroupBLL
    {
        /// <summary>
        /// Clears the cached most-privileged role for a SID after roster changes so role checks reflect current DB/AD state.
        /// </summary>
        public static void InvalidateMostPrivilegedRoleCache(string sid)
        {
            if (string.IsNullOrWhiteSpace(sid)) return;
            _mostPrivilegedRoleCache.TryRemove(sid, out _);
            _adGroupSidCache.TryRemove(sid, out _);
        }
        /// <summary>
        /// Map a user's data contract to an entity
        /// </summary>
        /// <param name="userInfo">the user data contract</param>
        public static UserEntity MapDataContractToEntity(UserInfo userInfo)
        {
            if (userInfo == null) return null;
            var user = new UserEntity();
            user.ID = userInfo.ID;
            user.SID = userInfo.SID;
            user.Name = userInfo.Name;
            user.EMail = userInfo.EMail;
            user.Group = userInfo.Group;
            user.UserGroupID = userInfo.UserGroupID;
            user.Zones = ZoneBLL.MapDataContractsToEntities(userInfo.Zones);
            return user;
        }
        /// <summary>
        /// Map a user's entity into a data contract
        /// </summary>
        /// <param name="entity">the user Entity</param>
        /// <returns>The datacontract of type <see cref="UserInfo" /></returns>
        public static UserInfo MapEntitytoDataContract(UserEntity entity)
        {
            if (entity == null) return null;
            return new UserInfo(entity.ID, entity.SID, entity.Name, entity.EMail, entity.Group, entity.UserGroupID, entity.DarkMode, ZoneBLL.MapEntitiesToDataContracts(entity.Zones));
        }
        /// <summary>
        ///    Map a list of user data contracts into a list of user Entities
        /// </summary>
        /// <param name="list">List of user data contracts</param>
        /// <returns>A list of <see cref="UserEntity" /></returns>
        public static List<UserEntity> MapDataContractsToEntities(List<UserInfo> list)
        {
            var output = new List<UserEntity>();
            foreach (UserInfo userInfo in list)
            {
                output.Add(MapDataContractToEntity(userInfo));
            }
            return output;
        }
        /// <summary>
        /// Map a list of User Entities to Data Contracts
        /// </summary>
        /// <param name="list">List of user Entities</param>
        /// <returns>List of users as Data Contracts <see cref="UserInfo" /></returns>
        public static List<UserInfo> MapEntitiesToDataContracts(List<UserEntity> list)
        {
            var output = new List<UserInfo>();
            foreach (UserEntity entity in list)
            {
                output.Add(MapEntitytoDataContract(entity));
            }
            return output;
        }
        /// <summary>
        /// Gets a list of all groups
        /// </summary>
        public static List<GroupInfo> GetAllGroups()
        {
            return SecurityManager.Instance.GetAllGroups().ConvertAll(delegate(Group group)
                                                                      {
                                                                          var info = new GroupInfo();
                                                                          info.Name = group.Name;
                                                                          info.Description = group.Description;
                                                                          return info;
                                                                      });
        }
        /// <summary>
        /// Gets all users that belongs to a group
        /// </summary>
        /// <param name="groupName">The group name</param>
        public static List<UserInfo> GetUsersByGroupName(string groupName)
        {
            var users = new List<UserInfo>();
            // Get group sids list
            Group group = SecurityManager.Instance.GetGroupByName(groupName);
            if (group != null)
            {
                List<string> groupSidsList = group.GetUsersSidsList();
                if (groupSidsList != null && groupSidsList.Count > 0)
                {
                    // Get users from cache
                    users = GetUsersBySids(groupSidsList);
                    // Search userSid and create user entities for those which where not found
                    if (users.Count < groupSidsList.Count)
                    {
                        // create LDAP query (SID is a composite value so it can't be assigned to a multi attribute with the "|"
                        var query = new StringBuilder("|");
                        foreach (string sid in groupSidsList)
                        {
                            if (users.Find(delegate(UserInfo item)
                                           {
                                               return item.SID == sid;
                                           }) == null)
                                query.Append("(objectSid=" + ConvertSidToOctetString(sid) + ")");
                        }
                        // do a search in active directory
                        Dictionary<string, UserInfo> newList = new Dictionary<string, UserInfo>();
                        foreach (UserInfo user in SearchActiveDirectory(query.ToString(), null, true, null, null))
                        {
                            if (!newList.ContainsKey(user.SID)) // Quick fix to avoid throwing exception when users are duplicated in AD
                            {
                                user.Group = groupName;
                                newList.Add(user.SID, user);
                                // Create user entity
                                UserEntity userEntity = MapDataContractToEntity(user);
                                UserDAL.Instance.AddUser(userEntity);
                                // Audit the addition
                                AuditAddingUser(userEntity);
                                users.Add(user);
                            }
                        }
                    }
                }
            }
            return users;
        }
        /// <summary>
        /// Gets all users
        /// </summary>     
        public static List<UserEntity> GetUserList()
        {
            return UserDAL.Instance.GetUserList();
        }
        /// <summary>
        /// Audit adding users
        /// </summary>
        /// <param name="user">The user</param>
        private static void AuditAddingUser(UserEntity user)
        {
            var changes = new List<AuditLogChange>()
            {   
                new AuditLogChange("dbo.zwebusers.username", "User Name", user.Name, null),
                new AuditLogChange("dbo.zwebusers.groupname", "User Group", user.Group, null),
                new AuditLogChange("dbo.zwebusers.useremail", "User Email", user.EMail, null),
                new AuditLogChange("dbo.zwebusers.lastaccessedreport_guid", "Last Accessed Report Guid", Common.Utils.GetAuditNullableValue(user.LastAccessedReportGuid), null),
                new AuditLogChange("dbo.zwebusers.usergroup_id", "User Group ID", Common.Utils.GetAuditNullableValue(user.UserGroupID), null)
           };

            // Add audit log entry
            AuditLogBLL.AddAuditLogEntry(user.SID, EAuditLogActionType.ADD, EAuditLogEntityType.ACCESS_USER_MGMT, 0, changes);
        }
        private static IDataCache<string, UserEntity> UserCache { get; }
        private static IDataCache<string, List<ZoneEntity>> ZoneCache { get; }

        static GroupBLL()
        {
            UserCache = DataCache.Instance((string sid) => UserDAL.Instance.GetUserBySid(sid), 60);
            ZoneCache = DataCache.Instance<string, List<ZoneEntity>>((key) => ZoneDAL.Instance.GetZonesByUserSid(key), 60);
        }
        /// <summary>
        /// Get Users by list of SIDs
        /// </summary>
        /// <param name="sids"></param>
        public static List<UserInfo> GetUsersBySids(List<string> sids)
        {
            List<UserInfo> users = new List<UserInfo>();
            foreach (string sid in sids)
            {
                var user = UserCache[sid];               
                if (user == null)
                    continue;
                user.Zones = ZoneCache[sid];
                users.Add(MapEntitytoDataContract(user));
            }
            return users;
        }
        /// <summary>
        /// Gets a user by Sid
        /// </summary>        
        /// <param name="sid">user sid</param>
        /// <returns>Object of type <see cref="UserInfo" /></returns>
        public static UserInfo GetUserBySid(string sid)
        {
            return GetUsersBySids(new List<string>() { sid }).FirstOrDefault();
        }
        /// <summary>
        /// Determines whether a local <c>zwebusers</c> row exists for the given user SID.
        /// </summary>
        public static bool UserExistsInSelrifen(string sid)
        {
            if (string.IsNullOrWhiteSpace(sid))
                return false;
            try
            {
                UserEntity user = UserDAL.Instance.GetUserBySid(sid);
                return user != null;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Determines if a corresponding Selrifen user exists for a provided user along with
        /// determination as to whether they are a member of an authorized AD group for a Selrifen account.
        /// If a user is not immediately recognized, search AD for all of the identity's active group
        /// memberships and determine if any of them match an instance Selrifen's current role mappings. 
        /// </summary>
        public static bool PrincipalRecognizedInSelrifen(string userSid, string logonNameForDomainHint)
        {
            if (string.IsNullOrWhiteSpace(userSid))
                return false;
            try
            {
                Log.Info($"GroupBLL.PrincipalRecognizedInSelrifen: start sid={MaskSidForLog(userSid)}, logon={MaskIdentityForLog(logonNameForDomainHint)}");
                string domainHint = ParseDomainFromLogonName(logonNameForDomainHint);
                var adGroupSids = GetADGroupSIDSByUserSID(userSid, domainHint);
                var candidateSids = new List<string> { userSid };
                candidateSids.AddRange(adGroupSids);
                candidateSids = candidateSids.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
                // look for user sid match or AD group sid match
                if (GetUsersBySids(candidateSids).Count == 0)
                {
                    Log.Info($"GroupBLL.PrincipalRecognizedInSelrifen: no matched user/group sid for sid={MaskSidForLog(userSid)}");
                    return false;
                }
                TryProvisionUserFromRegisteredGroup(userSid, logonNameForDomainHint, adGroupSids);
                if (!ValidateLinkedGroupMembershipStillInActiveDirectory(userSid, adGroupSids))
                {
                    Log.Info($"GroupBLL.PrincipalRecognizedInSelrifen: linked group validation failed sid={MaskSidForLog(userSid)}");
                    return false;
                }
                Log.Info($"GroupBLL.PrincipalRecognizedInSelrifen: recognized sid={MaskSidForLog(userSid)}");
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("GroupBLL.PrincipalRecognizedInSelrifen failed", ex);
                return false;
            }
        }
        private static string MaskIdentityForLog(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return "(empty)";
            var v = value.Trim();
            if (v.Length <= 2)
                return new string('*', v.Length);
            if (v.Length <= 4)
                return v.Substring(0, 1) + new string('*', v.Length - 1);
            // Keep enough for correlation while reducing SIEM visibility of full identity strings.
            return v.Substring(0, 2) + new string('*', v.Length - 4) + v.Substring(v.Length - 2);
        }
        private static string MaskSidForLog(string sid)
        {
            if (string.IsNullOrWhiteSpace(sid))
                return "(empty)";
            var v = sid.Trim();
            // Keep efficient correlation while avoiding full SID exposure in logs.
            var capped = Math.Min(6, v.Length);
            return "..." + v.Substring(v.Length - capped);
        }
        /// <summary>
        /// When the user SID is not yet in <c>zwebusers</c>, copies the first matching member group that already exists there
        /// (same rules as <see cref="GroupBLL.AddUsers"/>). Uses the logon name hint for the name and email.
        /// </summary>
        private static void TryProvisionUserFromRegisteredGroup(string userSid, string logonNameForDomainHint, List<string> adGroupSids)
        {
            if (UserDAL.Instance.GetUserBySid(userSid) != null)
                return;
            foreach (string groupSid in adGroupSids)
            {
                var linkedUser = UserDAL.Instance.GetUserBySid(groupSid);
                if (linkedUser == null || string.IsNullOrEmpty(linkedUser.Group))
                    continue;
                string roleGroupName = linkedUser.Group;
                string email = TryGetEmailForProvisioning(userSid, logonNameForDomainHint);
                var info = new UserInfo
                {
                    Name = string.IsNullOrWhiteSpace(logonNameForDomainHint) ? userSid : logonNameForDomainHint,
                    EMail = email,
                    SID = userSid,
                    UserGroupID = linkedUser.ID
                };
                AddUsers(roleGroupName, new List<UserInfo> { info });
                UserBLL.CopyZonesBetweenUsers(groupSid, userSid);
                InvalidateMostPrivilegedRoleCache(userSid);
                UserCache.Refresh(userSid);
                ZoneCache.Refresh(userSid);
                break;
            }
        }
        /// <summary>
        /// Ensures the user's parent row in <c>zwebusers</c> (by <c>UserGroupID</c>) still has an AD objectSid
        /// that appears in the principal's current directory group list. Stops using a synced group after removal in AD.
        /// </summary>
        private static bool ValidateLinkedGroupMembershipStillInActiveDirectory(string userSid, List<string> adGroupSids)
        {
            var userRow = UserDAL.Instance.GetUserBySid(userSid);
            if (userRow == null || !userRow.UserGroupID.HasValue)
                return true;
            var users = UserDAL.Instance.GetUserList();
            var parent = users.FirstOrDefault(u => u.ID == userRow.UserGroupID.Value);
            if (parent == null || string.IsNullOrEmpty(parent.SID))
                return false;
            return adGroupSids.Any(g => string.Equals(g, parent.SID, StringComparison.OrdinalIgnoreCase));
        }
        /// <summary>
        /// Best-effort email for new local user rows; ignores directory errors.
        /// </summary>
        private static string TryGetEmailForProvisioning(string sid, string logonNameForDomainHint)
        {
            if (string.IsNullOrWhiteSpace(logonNameForDomainHint))
                return null;
            try
            {
                UserInfo match = FindUsers(logonNameForDomainHint, null, null).FirstOrDefault(u => u.SID == sid);
                return match?.EMail;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Extracts the domain portion from a Windows logon name (e.g. <c>DOMAIN\\user</c> or <c>user@domain.tld</c>).
        /// Returns null when no parseable UPN is present (e.g. service account context).
        /// </summary>
        private static string ParseDomainFromLogonName(string logonName)
        {
            if (string.IsNullOrWhiteSpace(logonName))
                return null;
            int backslash = logonName.IndexOf('\\');
            if (backslash > 0)
            {
                return logonName.Substring(0, backslash);
            }
            int at = logonName.IndexOf('@');
            if (at > 0)
            {
                return logonName.Substring(at + 1);
            }
            return null;
        }
        /// <summary>
        /// Gets a user by Sid and does not use caching.
        /// </summary>        
        /// <param name="sid">user sid</param>
        /// <returns>Object of type <see cref="UserInfo" /></returns>
        public static UserInfo GetUserBySidNoCache(string sid)
        {
            if (string.IsNullOrWhiteSpace(sid))
                return null;
            // 1) Exact SID in ZwebUsers (works for service accounts without AD — domain-joined machine; no AD LDAP call)
            UserEntity user = UserDAL.Instance.GetUserBySid(sid);
            if (user != null)
            {
                user.Zones = ZoneDAL.Instance.GetZonesByUserSid(sid);
                return MapEntitytoDataContract(user);
            }
            // 2) User's AD group SIDs when Selrifen directory lookup still works (Local System + domain computer account).
            // Order: domain LDAP on SID first (matches how groups are stored) — not FindAll by DOMAIN\user name (often misses with SYSTEM).
            var sidsToResolve = new List<string> { sid };
            sidsToResolve.AddRange(GetADGroupSIDSWithEffectiveUserName(sid));
            sidsToResolve = sidsToResolve.Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            List<UserInfo> matched = GetUsersBySids(sidsToResolve);
            return SelectPreferredUserInfo(matched);
        }
        /// <summary>
        /// Prefers the most privileged local Selrifen role when several user/group rows match (direct + AD groups).
        /// </summary>
        private static UserInfo SelectPreferredUserInfo(IList<UserInfo> users)
        {
            if (users == null || users.Count == 0)
                return null;
            UserInfo firstOperator = null;
            UserInfo firstStandard = null;
            foreach (UserInfo u in users)
            {
                if (u.Group == "Administrator")
                    return u;
                if (firstOperator == null && u.Group == "Operator")
                    firstOperator = u;
                else if (firstStandard == null && u.Group == "Standard User")
                    firstStandard = u;
            }
            return firstOperator ?? firstStandard ?? users[0];
        }

        internal static IEnumerable<string> GetUserGroupsBySids(IEnumerable<string> sids)
        {
            var sidsDataTable = new DataTable();
            sidsDataTable.Columns.Add(new DataColumn("Item", typeof(string)));
            foreach (var sid in sids)
                sidsDataTable.Rows.Add(sid);
            var parameters = new SqlParams();
            parameters.AddNew("@sids", sidsDataTable, false);               
            var result = DBAdapter.Instance.PerformQuery("GetWebUserGroupsBySids", parameters, ExtractGroupNames, System.Data.CommandType.StoredProcedure);
            return result;
        }
        /// <summary>
        /// Processes SP results
        /// </summary>
        /// <param name="reader">SqlDataReader</param>
        /// <returns>A list of user groups as strings</returns> 
        private static IEnumerable<string> ExtractGroupNames(SqlDataReader reader)
        {
            if (reader.IsEmpty(Logger.Instance)) return new string[0];
            var output = new List<string>();
            while (reader.Read())
            {
                var group = reader.Get<string>("GroupName");
                output.Add(group);
            }
            reader.Close();
            return output;
        }
        /// <summary>
        /// Gets all historical users by sid list. This method is used to identify which users were deleted
        /// comparing current active directory info with information from BixDb.zwebUsers table.
        /// </summary>
        public static List<UserInfo> GetHistoricUsersBySids(List<string> sids)
        {
            List<UserInfo> users = new List<UserInfo>();
            foreach (string sid in sids)
            {
                UserEntity user = UserDAL.Instance.GetHistoricUserBySid(sid);
                if (user != null)
                {
                    users.Add(MapEntitytoDataContract(user));
                }
            }
            return users;
        }
        /// <summary>
        /// Find users
        /// </summary>
        /// <param name="filter">filter</param>
        /// <param name="userName">userName</param>
        /// <param name="password">password</param>
        /// <returns>A list of users</returns>
        public static List<UserInfo> FindUsers(string filter, string userName, string password)
        {
            var users = new List<UserInfo>();
            if (!string.IsNullOrEmpty(filter))
            {
                // Split domain from user name
                string[] split = filter.Split('\\');
                string domain = (split.Length == 2) ? split[0] : string.Empty;
                string filterName = EscapeLdapFilterValue((split.Length == 2) ? split[1] : split[0]);
                string query = string.Format("|(name={0}*)(samaccountname={0}*)(userprincipalname={0}*)", filterName);                
                users = SearchActiveDirectory(query, domain, false, userName, password);
            }
            return users;
        }
        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP filter value
        /// </summary>
        /// <param name="value">raw value</param>
        private static string EscapeLdapFilterValue(string value)
        {
            var escaped = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\': escaped.Append("\\5c"); break;
                    case '*': escaped.Append("\\2a"); break;
                    case '(': escaped.Append("\\28"); break;
                    case ')': escaped.Append("\\29"); break;
                    case '\0': escaped.Append("\\00"); break;
                    default: escaped.Append(c); break;
                }
            }
            return escaped.ToString();
        }
        /// <summary>
        /// Removes users from a group
        /// </summary>
        /// <param name="currentUserSid">the user sid</param>
        /// <param name="action">the action</param>
        /// <param name="groupName">group name</param>
        /// <param name="sids">user SIDs</param>
        public static void RemoveUsers(string currentUserSid, string action, string groupName, List<string> sids)
        {            
            foreach (string sid in sids)
            {
                // Remove user
                UserDAL.Instance.DeleteUser(currentUserSid, action, sid);
                InvalidateMostPrivilegedRoleCache(sid);
                UserCache.Refresh(sid);
                ZoneCache.Refresh(sid);
                // Audit the removal
                AuditLogBLL.AddAuditLogEntry(currentUserSid, EAuditLogActionType.DELETE, EAuditLogEntityType.ACCESS_USER_MGMT, null, 
                    new List<AuditLogChange>() {
                        new AuditLogChange("dbo.zwebusers.sid", "User SID", sid, sid)
                    });
            }
            SecurityManager.Instance.UpdateUsers();
        }
        /// <summary>
        /// Add user to a specified group
        /// </summary>
        /// <param name="groupName">group name</param>
        /// <param name="users">UserInfo datacontract list</param>
        public static void AddUsers(string groupName, List<UserInfo> users)
        {
            // Get group
            Group group = SecurityManager.Instance.GetGroupByName(groupName);
            if (group != null)
            {
                foreach (UserInfo user in users)
                {
                    user.Group = groupName;
                    // Create entity                    
                    UserEntity userEntity = MapDataContractToEntity(user);
                    // Record changes in database
                    UserDAL.Instance.AddUser(userEntity);
                    InvalidateMostPrivilegedRoleCache(userEntity.SID);
                    // Audit the addition
                    AuditAddingUser(userEntity);
                }
            }
            SecurityManager.Instance.UpdateUsers();
        }

        /// <summary>
        /// Update dark mode flag for a current user
        /// </summary>
        /// <param name="sid">Identity Sid</param>
        /// <param name="darkMode">Value to set</param>
        public static void UpdateDarkModeFlag(string sid, bool darkMode)
        {
            UserInfo user = GetUserBySid(sid);
            UserEntity userEntity = MapDataContractToEntity(user);
            userEntity.DarkMode = darkMode;
            UserDAL.Instance.AddUser(userEntity);
        }

        /// <summary>
        /// Update zone assignment for a specified User
        /// </summary>
        /// <param name="sid">User id</param>
        /// <param name="zonesIds">Zones Ids to update</param>
        /// <param name="assignmentType">Zone assignment type</param>
        /// <param name="removeExistingAssignments">Remove existing assignments of a specified AssignmentType</param>
        public static void UpdateUserZoneAssignment(string sid, List<int> zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments)
        {
            var zonesIdsBeforeChanges = ZoneDAL.Instance.GetZonesByUserSid(sid).Where(it => it.UserZoneAssignmentType == assignmentType).Select(it => it.ID).ToList();

            if (!string.IsNullOrEmpty(sid) && zonesIds != null)
                UserDAL.Instance.UpdateUserZoneAssignment(sid, zonesIds, assignmentType, removeExistingAssignments);

            InvalidateMostPrivilegedRoleCache(sid);

            if (Common.Utils.AreIdListsEqual(zonesIds, zonesIdsBeforeChanges)) return;

            var userId = UserDAL.Instance.GetUserBySid(sid).ID;

            var removedChanges = new List<AuditLogChange>();
            var addedChanges = new List<AuditLogChange>();

            foreach (int zoneId in zonesIdsBeforeChanges)
            {
                if (!zonesIds.Contains(zoneId))
                {
                    removedChanges.Add(new AuditLogChange("dbo.zwebuserzone.user_id", "User ID", userId.ToString(), userId.ToString()));
                    removedChanges.Add(new AuditLogChange("dbo.zwebuserzone.zone_id", "Zone ID", zoneId.ToString(), zoneId.ToString()));
                    removedChanges.Add(new AuditLogChange("dbo.zwebuserzone.assignment_type", "Assignment Type", assignmentType.ToString(), assignmentType.ToString()));
                }
            }

            foreach (int zoneId in zonesIds)
            {
                if (!zonesIdsBeforeChanges.Contains(zoneId))
                {
                    addedChanges.Add(new AuditLogChange("dbo.zwebuserzone.user_id", "User ID", userId.ToString(), null));
                    addedChanges.Add(new AuditLogChange("dbo.zwebuserzone.zone_id", "Zone ID", zoneId.ToString(), null));
                    addedChanges.Add(new AuditLogChange("dbo.zwebuserzone.assignment_type", "Assignment Type", assignmentType.ToString(), null));
                }
            }

            if (removedChanges.Any())
            {
                AuditLogBLL.AddAuditLogEntry(sid, EAuditLogActionType.DELETE, EAuditLogEntityType.ACCESS_USER_MGMT, userId, removedChanges);
            }

            if (addedChanges.Any())
            {
                AuditLogBLL.AddAuditLogEntry(sid, EAuditLogActionType.ADD, EAuditLogEntityType.ACCESS_USER_MGMT, userId, addedChanges);
            }
        }
        /// <summary>
        /// Gets the AD group SIDs of a user, based on its SID  
        /// </summary>
        /// <param name="sid">UserSid</param>
        /// <param name="domain">Domain associated to the user</param>        
        /// <returns>A list of group SIDs</returns>
        public static List<string> GetADGroupSIDSByUserSID(string sid, string domain)
        {
            bool ldapQueryComplete;
            return GetADGroupSIDSByUserSID(sid, domain, out ldapQueryComplete);
        }

        public static List<string> GetADGroupSIDSByUserSID(string sid, string domain, out bool ldapQueryComplete)
        {
            ldapQueryComplete = true;
            var output = new List<string>();
            if (!string.IsNullOrEmpty(sid))
            {
                // Convert user sid to Binary
                string sidBinary = "objectSid=" + ConvertSidToOctetString(sid);
                try
                {
                    // Search for users as well just because it is faster and don't cause problems (just in case the SID belongs to a user)
                    var users = SearchActiveDirectory(sidBinary, domain, (string.IsNullOrEmpty(domain)), null, null);
                    if (users.Count > 0 && users[0].MemberOf != null)
                    {
                        foreach (string strDN in users[0].MemberOf)
                        {
                            var deGroup = new DirectoryEntry("LDAP://" + strDN);
                            if (deGroup.Properties.Contains("objectSid"))
                            {
                                var sIdGroup = new SecurityIdentifier((byte[])deGroup.Properties["objectSid"][0], 0);
                                output.Add(sIdGroup.Value);
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    ldapQueryComplete = false;
                    Log.Warn("Could not get user groups for user SID = " + sid + ":");
                    Log.Warn(exception.ToString());
                }
            }
            return output;
        }

        /// <summary>
        /// Returns AD group SIDs for the logical caller using the current Windows security context.
        /// Results are cached per SID (<see cref="AdGroupSidCacheMinutes"/>) so multiple callers in the same request
        /// do not each hit the directory. Only a successful complete LDAP query is cached (never an early failure snapshot).
        /// </summary>
        public static List<string> GetADGroupSIDSWithEffectiveUserName(string userSid)
        {
            if (string.IsNullOrWhiteSpace(userSid))
                return new List<string>();

            if (_adGroupSidCache.TryGetValue(userSid, out var cached) && cached.Expires > DateTime.UtcNow)
            {
                Log.Info($"GetADGroupSIDSWithEffectiveUserName: using cached AD group SIDs for SID {userSid}");
                return new List<string>(cached.Sids);
            }

            var results = new List<string>();
            try
            {
                string strLogicalUser = CallerIdentity.GetEffectiveUserName();
                string domainHint = ParseDomainFromLogonName(strLogicalUser);
                var groups = GetADGroupSIDSByUserSID(userSid, domainHint, out bool ldapOk);
                if (groups != null && groups.Count > 0)
                {
                    results.AddRange(groups);
                }
                if (!ldapOk)
                {
                    return new List<string>(results);
                }
            }
            catch (Exception ex)
            {
                Log.Warn($"GetADGroupSIDSWithEffectiveUserName: failed to resolve AD groups for SID {userSid}. " +
                         "Continuing with user SID only.");
                Log.Warn(ex.ToString());
                return results;
            }

            var snapshot = results.ToList();
            _adGroupSidCache.AddOrUpdate(
                userSid,
                (snapshot, DateTime.UtcNow.AddMinutes(AdGroupSidCacheMinutes)),
                (k, v) => (snapshot, DateTime.UtcNow.AddMinutes(AdGroupSidCacheMinutes)));
            RemoveExpiredAdGroupSidCacheEntries();
            return new List<string>(snapshot);
        }

        /// <summary>
        /// Gets the given user's Groups
        /// </summary>
        /// <param name="securityContext">The given user's security context</param>
        /// <returns>An Xml string of the given user's group names</returns>
        public static string GetAllowedSIDSForCurrentUserAsXmlString(WindowsIdentity securityContext)
        {
            List<string> groupNames = new List<string>();

            if (securityContext != null)
            {
                groupNames = new ReportSecurityContext(securityContext).Groups;
                groupNames.Add(securityContext.User.Value); // Add the user sid
                // Create an Xml string of the users
                StringBuilder sbGroupNames = new StringBuilder();
                foreach (string gn in groupNames)
                    sbGroupNames.Append("<Sid>").Append(gn).Append("</Sid>");
                return "<Sids>" + sbGroupNames + "</Sids>";
            }
            else
            {
                var callerSid = CallerIdentity.GetLogicalUserSid();
                if (string.IsNullOrWhiteSpace(callerSid))
                    return null;

                groupNames.Add(callerSid);
                groupNames.AddRange(GetADGroupSIDSWithEffectiveUserName(callerSid));

                StringBuilder sbGroupNames = new StringBuilder();
                foreach (string gn in groupNames)
                    sbGroupNames.Append("<Sid>").Append(gn).Append("</Sid>");
                return "<Sids>" + sbGroupNames + "</Sids>";
            }
        }

        /// <summary>
        /// Gets the given user's most privileged Role
        /// </summary>
        /// <param name="securityContext">A security context to be validated</param>
        /// <returns>The given user's most privileged Role</returns>
        public static string GetMostPrivilegedRoleForCurrentUser(WindowsIdentity securityContext)
        {
            string resultRole = null;

            var logicalSid = CallerIdentity.GetLogicalUserSid() ?? securityContext?.User?.Value;
            var sid = logicalSid;
            if (string.IsNullOrWhiteSpace(sid))
            {
                Log.Info("Current Identity is null.  Assuming user is Administrator");
                resultRole = "Administrator";
            }
            else if (_mostPrivilegedRoleCache.TryGetValue(sid, out var cachedRole) && cachedRole.Expires > DateTime.UtcNow)
            {
                Log.Info("useOptimized = False - Using cached role");
                resultRole = cachedRole.Role;
            }
            else
            {
                Log.Info("useOptimized = False");

                // Always use SID-based lookup when we have a caller SID; WindowsIdentity as service account does not
                // have Selrifen membership. AD group SIDs are appended via GetADGroupSIDSWithEffectiveUserName.
                var sidList = new List<string> { sid };
                sidList.AddRange(GetADGroupSIDSWithEffectiveUserName(sid));

                var users = GetUsersBySids(sidList);

                // Check for groups by order of highest privilege
                bool isOperator = false;
                bool isStandardOrHigher = false;
                foreach (UserInfo u in users)
                {
                    if (u.Group == "Administrator")
                    {
                        resultRole = u.Group;                        
                        _mostPrivilegedRoleCache.AddOrUpdate(
                            sid,
                            (resultRole, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)),
                            (k, v) => (resultRole, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)));
                        RemoveExpiredRoleCacheEntries();
                        return u.Group;
                    }
                    else if (u.Group == "Operator") isOperator = true;
                    else if (u.Group == "Standard User") isStandardOrHigher = true;
                }
                resultRole = isOperator ? "Operator" : (isStandardOrHigher ? "Standard User" : "Restricted User");                
                _mostPrivilegedRoleCache.AddOrUpdate(
                    sid,
                    (resultRole, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)),
                    (k, v) => (resultRole, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)));
                RemoveExpiredRoleCacheEntries();
            }

            return resultRole;
        }

        /// <summary>
        /// Updates User's last accessed report guid
        /// </summary>
        /// <param name="user_sid">The User's SID</param>
        /// <param name="lastAccessedReportGuid">The User's last accessed report guid</param>
        public static void UpdateUserLastAccessedReportGuid(string user_sid, Guid lastAccessedReportGuid)
        {
            UserDAL.Instance.UpdateUserLastAccessedReportGuid(user_sid, lastAccessedReportGuid);            
        }
        /// <summary>
        /// Search for users in active directory
        /// </summary>
        /// <param name="query">query</param>
        /// <param name="domain">domain</param>
        /// <param name="useGlobalCatalog">useGlobalCatalog</param>
        /// <param name="userName">userName</param>
        /// <param name="password">password</param>
        protected static List<UserInfo> SearchActiveDirectory(string query, string domain, bool useGlobalCatalog, string userName, string password)
        {
            var users = new List<UserInfo>();
            DirectoryEntry searchRoot = GetSearchRoot(domain, useGlobalCatalog, userName, password);
            if (searchRoot != null)
            {
                // Create Searcher
                var searcher = new DirectorySearcher();
                searcher.SearchRoot = searchRoot;
                // Get users or groups to be used
                searcher.Filter = string.Format("(&(|(&(objectCategory=person)(objectClass=user))(&(objectCategory=group)(objectClass=group)(groupType:1.2.840.113556.1.4.803:=2147483648)))({0}))",
                                               query);
                // Load properties
                searcher.PropertiesToLoad.Add("objectSid");
                searcher.PropertiesToLoad.Add("mail");
                searcher.PropertiesToLoad.Add("memberOf");
                searcher.PropertiesToLoad.Add("msDS-PrincipalName");
                searcher.CacheResults = false; // default is true after throws an error in win8
                searcher.ReferralChasing = ReferralChasingOption.None; // Avoid errors of type "taking too long to respond" by avoiding to lookup in every child domain                
                searcher.Sort = new SortOption("name", SortDirection.Ascending); // Sort by name need to consider the domain as well.
                SearchResultCollection searchResult = null;
                try
                {                    
                    // Perform the search
                    searchResult = searcher.FindAll();
                    // loop through results gathering AD group object identifiers                    
                    if (searchResult.Count > 0)
                    {                        
                        foreach (SearchResult result in searchResult)
                        {
                            UserInfo userInfo = ConvertToUserInfo(result);
                            if (userInfo != null)
                            {
                                users.Add(userInfo);
                            }
                        }
                    }
                    searchResult.Dispose();
                }
                catch (DirectoryServicesCOMException exception)
                {
                    if (exception.ErrorCode == -2147023570)
                        throw new FaultException<ActiveDirectoryLogonFailureFault>(new ActiveDirectoryLogonFailureFault(domain), "Invalid Credentials");
                    throw;
                }
                catch (ArgumentException)
                {
                } // ignore lost domain exceptions
            }
            return users;
        }
        /// <summary>
        /// Converts LDAP output to user info
        /// </summary>
        /// <param name="userItem">userItem</param>
        protected static UserInfo ConvertToUserInfo(SearchResult userItem)
        {
            var info = new UserInfo();
            if (!userItem.Properties.Contains("objectSid"))
            {
                // if the structure of the fetced user is different from expected throw an exception
                throw new Exception("Error fetching user information from active directory.");
            }
            var sIdGroup = new SecurityIdentifier((byte[])userItem.Properties["objectSid"][0], 0);
            info.SID = sIdGroup.Value;
            NTAccount objUser = null;
            try
            {
                objUser = (NTAccount)sIdGroup.Translate(typeof(NTAccount));
            }
            catch (IdentityNotMappedException)
            {
                // Where the runtime can't map the SID (Mono maps only well-known SIDs), the account name the directory holds.
                if (!userItem.Properties.Contains("msDS-PrincipalName"))
                    return null;
                objUser = new NTAccount((string)userItem.Properties["msDS-PrincipalName"][0]);
            }

            info.Name = objUser.ToString();
            // Get the local group of the user if any
            Group group = SecurityManager.Instance.GetGroupByUserSid(info.SID);
            if (group != null)
            {
                info.Group = group.Name;
            }
            // Get Email if any
            if (userItem.Properties.Contains("mail"))
            {
                info.EMail = (string)userItem.Properties["mail"][0];
            }
            // Get MemberOf if user or group has one
            if (userItem.Properties.Contains("memberOf") && userItem.Properties["memberOf"].Count > 0)
            {
                info.MemberOf = new List<string>();
                foreach (string memberOf in userItem.Properties["memberOf"])
                    info.MemberOf.Add(memberOf);
            }
            return info;
        }
        /// <summary>
        /// Converts a Sid to an octet string
        /// </summary>
        /// <param name="sid">sid</param>
        protected static string ConvertSidToOctetString(string sid)
        {
            var objSid = new SecurityIdentifier(sid);
            var sidBytes = new byte[objSid.BinaryLength];
            objSid.GetBinaryForm(sidBytes, 0);
            var strBuilder = new StringBuilder();
            for (int i = 0; i < sidBytes.Length; i++)
                strBuilder.AppendFormat("\\{0}", sidBytes[i].ToString("X2"));
            return strBuilder.ToString();
        }
        /// <summary>
        /// Get searchRoot
        /// </summary>
        protected static DirectoryEntry GetSearchRoot(string domainName, bool useGC, string userName, string password)
        {
            // Return the global catalog                        
            if (useGC)
            {
                var context = new DirectoryContext(DirectoryContextType.Forest);
                var gc = GlobalCatalog.FindOne(context);
                return new DirectoryEntry(gc.GetDirectorySearcher().SearchRoot.Path, userName, password);
            }
            if (!string.IsNullOrEmpty(domainName))
            {
                try
                {
                    var domainContext = new DirectoryContext(DirectoryContextType.Domain, domainName, userName, password);
                    var domain = Domain.GetDomain(domainContext);
                    return domain.GetDirectoryEntry();
                }
                catch (AuthenticationException)
                {
                    throw new FaultException<ActiveDirectoryLogonFailureFault>(new ActiveDirectoryLogonFailureFault(domainName), "Invalid Credentials");
                }
                catch (ActiveDirectoryServerDownException)
                {
                    throw new FaultException<ActiveDirectoryServerDownFault>(new ActiveDirectoryServerDownFault(domainName), "Server is unavailable");
                }
                catch (ActiveDirectoryObjectNotFoundException)
                {
                    return null;
                }
            }
            return new DirectoryEntry(string.Empty);
        }

        private const int RoleCacheMinutes = 10;
        private const int RoleCacheCleanupMaxPerPass = 50;
        private static readonly ConcurrentDictionary<string, (string Role, DateTime Expires)> _mostPrivilegedRoleCache = new ConcurrentDictionary<string, (string Role, DateTime Expires)>();

        private const int AdGroupSidCacheMinutes = 10;
        private const int AdGroupSidCacheCleanupMaxPerPass = 50;
        private static readonly ConcurrentDictionary<string, (List<string> Sids, DateTime Expires)> _adGroupSidCache = new ConcurrentDictionary<string, (List<string> Sids, DateTime Expires)>();

        /// <summary>
        /// Removes a bounded number of expired role-cache entries so expired rows do not accumulate indefinitely (TTL alone).
        /// </summary>
        private static void RemoveExpiredRoleCacheEntries()
        {
            var now = DateTime.UtcNow;
            int removed = 0;
            foreach (var key in _mostPrivilegedRoleCache.Keys)
            {
                if (removed >= RoleCacheCleanupMaxPerPass)
                    break;
                if (_mostPrivilegedRoleCache.TryGetValue(key, out var entry) && entry.Expires <= now
                    && _mostPrivilegedRoleCache.TryRemove(key, out _))
                {
                    removed++;
                }
            }
        }

        private static void RemoveExpiredAdGroupSidCacheEntries()
        {
            var now = DateTime.UtcNow;
            int removed = 0;
            foreach (var key in _adGroupSidCache.Keys)
            {
                if (removed >= AdGroupSidCacheCleanupMaxPerPass)
                    break;
                if (_adGroupSidCache.TryGetValue(key, out var entry) && entry.Expires <= now
                    && _adGroupSidCache.TryRemove(key, out _))
                {
                    removed++;
                }
            }
        }
        /// <summary>
        /// Gets the given user's most privileged Role
        /// </summary>
        /// <param name="securityContext">A security context to be validated</param>
        /// <returns>The given user's most privileged Role</returns>
        public static string GetMostPrivilegedRoleForCurrentUserOptimized(WindowsIdentity securityContext)
        {
            var sid = CallerIdentity.GetLogicalUserSid() ?? securityContext?.User?.Value;
            if (string.IsNullOrEmpty(sid) && (securityContext == null || securityContext.User == null))
            {
                Log.Info("Logical user and WindowsIdentity securityContext is null. Assuming user is Administrator");
                return "Administrator";
            }

            if (!string.IsNullOrEmpty(sid) && _mostPrivilegedRoleCache.TryGetValue(sid, out var cachedRoleOpt)
                && cachedRoleOpt.Expires > DateTime.UtcNow)
            {
                Log.Info("useOptimized = True - Using cached role");
                return cachedRoleOpt.Role;
            }

            Log.Info("useOptimized = True");

            // Get user authorization tokens
            var sidList = new List<string>();
            if (securityContext != null)
                sidList = new ReportSecurityContext(securityContext).Groups; // all the sids are being built here: sid.User + sid.Groups                                                                                               
            else
                    sidList.AddRange(GetADGroupSIDSWithEffectiveUserName(sid));
            sidList.Add(sid);

            // Optimize user memberships
            var groupNames = Logger.Instance.TimeFunction("GetMostPrivilegedRoleForCurrentUserOptimized => GetUserGroupsBySids", () => GetUserGroupsBySids(sidList));
            bool isOperator = false;
            bool isStandardUser = false;
            foreach (string g in groupNames)
            {
                if (g == "Administrator")
                {
                    var resultRoleOpt = g;
                    if (!string.IsNullOrEmpty(sid))
                    {
                        _mostPrivilegedRoleCache.AddOrUpdate(
                            sid,
                            (resultRoleOpt, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)),
                            (k, v) => (resultRoleOpt, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)));
                        RemoveExpiredRoleCacheEntries();
                    }
                    return resultRoleOpt;
                }

                isOperator |= g == "Operator";
                isStandardUser |= g == "Standard User";
            }
            var resultRoleOpt2 = isOperator ? "Operator" : (isStandardUser ? "Standard User" : "Restricted User");
            if (!string.IsNullOrEmpty(sid))
            {
                _mostPrivilegedRoleCache.AddOrUpdate(
                    sid,
                    (resultRoleOpt2, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)),
                    (k, v) => (resultRoleOpt2, DateTime.UtcNow.AddMinutes(RoleCacheMinutes)));
                RemoveExpiredRoleCacheEntries();
            }
            return resultRoleOpt2;
        }
    }
}
