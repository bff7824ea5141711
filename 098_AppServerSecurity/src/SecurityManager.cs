/*
 * Keeps the AzMan policy store in step with the user table and hands out cached User objects. The
 * single instance opens the XML store named in configuration. UpdateUsers then puts each database
 * user into the AzMan group named by its Group field and removes members the database does not
 * list. GetUser builds Users against the opened application and caches them for a configured
 * lifetime; UpdateUsers clears that cache under the same lock. Group lookups re-read the store's
 * groups on each call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Principal;
using AuthZAdmin = AZROLESLib;

using Entities.Group;
using DAL;

namespace AppServer.Security
{
    public class SecurityManager
    {
        private AuthZAdmin.IAzApplication _azManApp;
        /// <summary>
        /// Keys are account names for token users and SIDs for SID users. Access is guarded by
        /// locking on the dictionary itself.
        /// </summary>
        private Dictionary<string, UserData> _userCache;

        internal class UserData
        {
            internal User Reference { get; set; }
            internal DateTime ExpirationTime { get; set; }
        }

        /// <summary>
        /// Two entries match when both SID and Group match, so one SID listed under two groups
        /// counts as two memberships. Name is ignored.
        /// </summary>
        internal class UserEntityEqualityComparer : IEqualityComparer<UserEntity>
        {
            public bool Equals(UserEntity x, UserEntity y)
            {
                return x.SID == y.SID && x.Group == y.Group;
            }

            public int GetHashCode(UserEntity obj)
            {
                return (obj.SID + "," + obj.Group).GetHashCode();
            }
        }

        class SecurityManagerCreator
        {
            /// <summary>
            /// Built on first use of the nested type. If the constructor throws, the error is
            /// logged and rethrown, and accesses to Instance then get a
            /// TypeInitializationException.
            /// </summary>
            internal static readonly SecurityManager _instance = NewSecurityManager();

            private static SecurityManager NewSecurityManager()
            {
                try
                {
                    return new SecurityManager();
                }
                catch (Exception ex)
                {
                    SecurityTrace.TraceLog("new SecurityManager exception " + ex);
                    throw;
                }
            }
        }

        public static SecurityManager Instance
        {
            get { return SecurityManagerCreator._instance; }
        }

        /// <summary>
        /// protected constructor
        /// </summary>
        protected SecurityManager()
        {
            string databasePath = ConfigurationManager.ConnectionStrings["LocalPolicyStore"].ConnectionString;
            string exeDirectory = Assembly.GetEntryAssembly().Location;
            string storeName = string.Format("msxml://{0}/{1}", Path.GetDirectoryName(exeDirectory).Replace(Path.DirectorySeparatorChar, '/'), databasePath);

            AuthZAdmin.AzAuthorizationStoreClass az = new AuthZAdmin.AzAuthorizationStoreClass();
            az.Initialize(0, storeName, null);
            string inifileAppName = ConfigurationManager.AppSettings["AppName"];
            _azManApp = az.OpenApplication(inifileAppName, null);
            _userCache = new Dictionary<string, UserData>();
            // Memberships are synchronized before the instance is handed out, so the first
            // Instance access pays for a full pass over users and groups.
            UpdateUsers();
        }

        public void UpdateUsers()
        {
            var users = UserDAL.Instance.GetUserList();
            // Rewrites each stored user's Name in Domain\User form. A SID that can't be translated
            // is logged; that user keeps its old name but still takes part in the sync below.
            foreach(UserEntity user in users)
            {
                try 
                {
                    var acctSID = new SecurityIdentifier(user.SID);
                    NTAccount acct = (NTAccount)acctSID.Translate(typeof(NTAccount));
                    user.Name = acct.ToString();
                    // Update user to show NT account (Domain\UserName) format
                    UserDAL.Instance.AddUser(user);
            }
                catch (Exception e)
                {
                    SecurityTrace.TraceLog(String.Format("Error: Unable to translate user SID {0} to NT account ", user.SID) + e);
            }
            }


            //Copying object from users
            var comparer = new UserEntityEqualityComparer();
            // The (SID, Group) pairs that the database says should exist.
            var usersSet = new HashSet<UserEntity>(users, comparer);

            // We will update db table that is used for actual authorization

            var groups = GetGroupList();

            lock (_userCache)
            {
                // Clearing here makes later GetUser calls rebuild Users from the new memberships
                // instead of returning old authorizations.
                _userCache.Clear();
                // Work with each group
                foreach (Group group in groups)
                {
                    var authUsersSet = new HashSet<UserEntity>(comparer);
                    var usersSids = group.GetUsersSidsList();
                    // Filling temp set of user names from dataabase(authorization)
                    foreach (string usersSid in usersSids)
                        authUsersSet.Add(new UserEntity { SID = usersSid, Group = group.Name});
                    // Checking that group contains users, which should not be there and deleting such users
                    foreach (UserEntity authUser in authUsersSet)
                    {
                        // Removes AzMan members whose (SID, this group) pair is missing from the
                        // database, including SIDs the database places in a different group.
                        if (!usersSet.Contains(authUser))
                        {
                            group.DeleteUser(authUser.SID);
                        }
                    }
                    // Check that group does not contain users, which should be there and adding such users
                    foreach (UserEntity user in usersSet)
                    {
                        // Only database users whose Group equals this group's name are added. A
                        // user naming a group that is not in the store is added nowhere.
                        if (user.Group == group.Name)
                        {
                            if (!authUsersSet.Contains(user))
                            {
                                group.AddUser(user.SID);
                            }
                        }
                    }
                }
            }
        }

        private List<Group> GetGroupList()
        {
            var groupList = new List<Group>();

            if (_azManApp.ApplicationGroups != null)
            {
                foreach (var obj in _azManApp.ApplicationGroups)
                {
                    AuthZAdmin.IAzApplicationGroup azGroup = obj as AuthZAdmin.IAzApplicationGroup;
                    if (azGroup != null)
                        groupList.Add(new Group(azGroup));
                }
            }

            return groupList;
        }

        /// <summary>
        /// Gets a cached reference to a user, keyed by the cacheKey.
        /// Uses createUser to create a new User if the cacheKey is not already used.
        /// </summary>
        /// <param name="cacheKey"></param>
        /// <param name="createUser"></param>
        /// <returns></returns>
        private User GetOrCreateCachedUser(string cacheKey, Func<User> createUser)
        {
            lock (_userCache)
            {
                UserData userData = null;
                if (_userCache.TryGetValue(cacheKey, out userData))
                {
                    // A cached entry is returned only before it expires; an expired one is dropped
                    // and rebuilt below.
                    if (DateTime.UtcNow <= userData.ExpirationTime)
                        return userData.Reference;
                    _userCache.Remove(cacheKey);
                }

                // A missing setting converts to 0, so entries expire as soon as they are made and
                // are rebuilt on almost every call.
                int cacheLifeTime = Convert.ToInt32(ConfigurationManager.AppSettings["UsersCacheLifeTimeMinutes"]);
                // createUser runs inside the lock, so a slow User build blocks all other lookups.
                // If it throws, nothing is cached.
                userData = new UserData
                {
                    Reference = createUser(),
                    ExpirationTime = DateTime.UtcNow.AddMinutes(cacheLifeTime)
                };
                _userCache.Add(cacheKey, userData);
                return userData.Reference;
            }
        }

        public User GetUser(string name, ulong userToken, string mostPriviligedRole = "")
        {
            // The key is the name alone, so a User built from an earlier token is returned for a
            // different token until it expires.
            return GetOrCreateCachedUser(name, () => new User(name, _azManApp, userToken, mostPriviligedRole));
        }

        public User GetUser(string name, string sid)
        {
            // A blank SID skips the cache and builds a new User on every call.
            if (string.IsNullOrWhiteSpace(sid))
                return new User(name, sid, _azManApp);
            else
                return GetOrCreateCachedUser(sid, () =>
                {
                    return new User(name, sid, _azManApp);
                });
        }

        public List<Group> GetAllGroups()
        {
            return GetGroupList();
        }

        public Group GetGroupByUserSid(string sid)
        {
            var groups = GetAllGroups();
            // Returns the first group that lists the SID, or null if none does.
            var group = groups.FirstOrDefault(group1 => group1.HasUser(sid));
            return group;
        }

        public Group GetGroupByName(string name)
        {
            AuthZAdmin.IAzApplicationGroup group = _azManApp.OpenApplicationGroup(name, null);
            if (group != null)
                return new Group(group);
            return null;
        }
    }
}
