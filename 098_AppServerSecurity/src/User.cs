using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using AppServer.Security.Properties;
using AuthZAdmin = AZROLESLib;

namespace AppServer.Security
{
    public class User
    {
        private string _name;
        private AuthZAdmin.IAzClientContext _clientContext;
        private List<Task> _authorizedTasks;
        private List<Operation> _authorizedOperations;
        private AuthZAdmin.IAzApplication _azApplication;
        /// <summary>
        /// The index is the group id passed to GetDisallowedReports. A role name not in this map
        /// throws KeyNotFoundException while tasks are built.
        /// </summary>
        private Dictionary<string, int> groupMappings = new Dictionary<string, int>
        {
            { "Administrator", 0 },
            { "Operator", 1 },
            { "Standard User", 2 },
            { "Restricted User", 3 }
        };

        /// <summary>
        /// Creates User instance using the name of user and authlib object
        /// </summary>
        /// <param name="name">User name</param>
        /// <param name="azApplication">AZroles object</param>
        /// <remarks>
        /// It's assumed that user is domain user 
        /// and domain name is contained in user name (DOMAIN\\User)
        /// </remarks>
        public User(string name, AuthZAdmin.IAzApplication azApplication, ulong userToken, string mostPriviligedRole)
        {

            // Throws ArgumentOutOfRangeException when the name has no backslash, because IndexOf
            // returns -1.
            string domainName = name.Substring(0, name.IndexOf("\\"));
            Console.WriteLine("name: {0} || domain: {1}", name, domainName);
            Common.Log.Info("name: " + name + " || domain: " + domainName);

            // The token-based context reflects the caller's live group membership.
            _clientContext = azApplication.InitializeClientContextFromToken(userToken, null);

            _name = name;
            _authorizedOperations = new List<Operation>();
            _authorizedTasks = new List<Task>();
            _azApplication = azApplication;

            Console.WriteLine("Determining authorized operations for User = " + name);
            Common.Log.Info("User >> mostPriviligedRole >> Determining authorized operations for User = " + name);
            InitAuthorizedOperationsAndTasks(azApplication, mostPriviligedRole);
        }

        /// <summary>
        /// Creates User instance using the name of user and AuthLib object
        /// </summary>
        /// <param name="name"></param>
        /// <param name="azApplication"></param>
        public User(string name, string sid, AuthZAdmin.IAzApplication azApplication)
        {
            // Safely handle CA_DBA and other local user called as NULL SID
            if (string.IsNullOrEmpty(name))
            {
                // With no name the context is built from the SID, and the SID becomes the user's
                // Name, so the database lookup later matches by SID text.
                _clientContext = azApplication.InitializeClientContextFromStringSid(sid, 1, null);
                _name = sid;
            }
            else
            {
                // Normal User - No Tokens
                if (!name.Contains('\\'))
                {
                    Common.Log.Error("Invalid format of user name (" + name + "). Correct format is DOMAIN\\User.");
                    throw new Exception(string.Format("Invalid format of user name ({0}). Correct format is DOMAIN\\User.", name));
                }

                // Only the first two backslash-separated parts are used, as user then domain.
                _clientContext = azApplication.InitializeClientContextFromName(name.Split('\\')[1], name.Split('\\')[0], null);
                _name = name;
            }

            _authorizedOperations = new List<Operation>();
            _authorizedTasks = new List<Task>();
            _azApplication = azApplication;

            Console.WriteLine("Determining authorized operations for User = " + name);
            Common.Log.Info("User >> Determining authorized operations for User = " + name);
            InitAuthorizedOperationsAndTasks(azApplication);
        }

        #region Properties

        public string Name
        {
            get { return _name; }
        }

        /// <summary>
        /// List of user operations
        /// </summary>
        public List<Operation> AuthorizedOperations
        {
            get { return _authorizedOperations; }
        }

        /// <summary>
        /// List of user tasks
        /// </summary>
        public List<Task> AuthorizedTasks
        {
            get { return _authorizedTasks; }
        }

        #endregion

        /// <summary>
        /// Returns if user is authorized to execute an operation with a specified name
        /// </summary>
        /// <param name="name">Operation name</param>
        /// <returns>If operation is authorized for this user</returns>
        public bool IsOperationAuthorized(string name)
        {
            // Ordinal, case-sensitive match on the operation name.
            return _authorizedOperations.Any(op => string.Compare(op.Name, name) == 0);
        }

        /// <summary>
        /// Returns if user is admin
        /// To identify user as admin we should check if an operation which only user in admin group
        /// has, is authorized
        /// But in AzRoles library, only authorization of operation in particular contest can be checked
        /// We have to assume that if user has access to entire system (Global level), the user
        /// is admin
        /// </summary>
        public bool IsAdmin
        {
            get
            {
                // A user without the operation is not admin.
                Operation operation = _authorizedOperations.Find(op => string.Compare(op.Name, "GetUIXMLMetadata") == 0);

                return operation != null && operation.Scopes.Count == 0;
            }

        }

        /// <summary>
        /// Returns if user is authorized to execute a command
        /// To be authorized to execute a command, a user has to be authorized to 
        /// execute all commands included into the tasks
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool IsTaskAuthorized(string name)
        {

            // Checks against the operation list of the policy-store task, not the cached
            // _authorizedTasks.
            AuthZAdmin.IAzTask task = _azApplication.OpenTask(name, null);
            IEnumerable<string> ops = ((object[])task.Operations).Cast<string>();
            foreach (string op in ops)
            {
                if (!IsOperationAuthorized(op))
                    return false;
            }
            return true;
        }

        public Operation GetOperation(string name)
        {
            Operation operation = _authorizedOperations.Find(op => string.Compare(op.Name, name) == 0);
            if (operation == null)
                throw new Exception(string.Format(Resources.ErrorMessage_OperationIsNotFound, name));
            return operation;
        }

        /// <summary>
        /// Operations must be filled before tasks, because IsTaskAuthorized reads
        /// _authorizedOperations.
        /// </summary>
        private void InitAuthorizedOperationsAndTasks(AuthZAdmin.IAzApplication azApplication, string mostPriviligedRole = "")
        {
            #region Operations
            // Initializate authorized operations by this user
            foreach (AuthZAdmin.IAzOperation operation in azApplication.Operations)
            {
                // The operation is allowed for this user if it's authorized in application context
                if (IsOperationAuthorizedForScope(operation.OperationID, ""))
                    _authorizedOperations.Add(new Operation(operation.Name, this));
                else
                { // The operation may be authorized for specified scopes
                    // Created on the first scope that grants access, so an operation is added at
                    // most once however many scopes allow it.
                    Operation operationToAdd = null;
                    foreach (AuthZAdmin.IAzScope scope in azApplication.Scopes)
                    {
                        if (IsOperationAuthorizedForScope(operation.OperationID, scope.Name))
                        {
                            if (operationToAdd == null)
                            {
                                operationToAdd = new Operation(operation.Name, this);
                                _authorizedOperations.Add(operationToAdd);
                            }
                            operationToAdd.Scopes.Add(new Scope(scope.Name));
                        }
                    }
                }
            }

            #endregion

            #region Tasks
            // Initializate authorized tasks by this user
            // A task should be included into the list if all operations included in this task are authorized for this user

            string userGroup = mostPriviligedRole;

            // An empty role means it is resolved from the database: the user's own row first, then
            // the first matching domain group.
            if (string.IsNullOrEmpty(userGroup))
            {

                List<Entities.Group.UserEntity> userList = DAL.UserDAL.Instance.GetUserList();
                if (userList == null || userList.Count == 0) throw new Exception("InitAuthorizedOperationsAndTasks: Error no users found in the Selrifen database");

                Entities.Group.UserEntity user = userList.Find(x => string.Compare(x.Name, this.Name, true) == 0);
                //if we could not find it go one-role-up
                if (user == null)
                {
                    string[] users = this.Name.Split('\\');
                    // Only expand Domain Users
                    if (users.Length == 2)
                    {
                        String domain = users[0];
                        String uname = users[1];

                        using (PrincipalContext pc = new PrincipalContext(ContextType.Domain, domain))
                        {
                            // GetAuthorizationGroups includes nested groups. The first group found
                            // in the table wins, in enumeration order, not by privilege.
                            UserPrincipal up = UserPrincipal.FindByIdentity(pc, this.Name);
                            if (up != null)
                            {
                                // grab all the groups of membership
                                var groups = up.GetAuthorizationGroups();

                                foreach(GroupPrincipal group in groups)
                                {
                                    string domainGroup = string.Format("{0}\\{1}", domain, group.Name);
                                    user = userList.Find(x => string.Compare(x.Name, domainGroup, true) == 0);
                                    if (user != null) break;
                                }
                            }
                        }
                    }
                }

                if (user == null) throw new RevokedUserAccessException("InitAuthorizedOperationsAndTasks: Error could not find user in the Selrifen database --> " + this.Name);
                userGroup = user.Group;

            }

            List<string> disallowedActions = new List<string>();
            // Administrators skip the report filter. Every other group name must be a key in
            // groupMappings.
            if (userGroup != "Administrator")
            {
                // Does not need to do anything for Admins because they have full access

                List<Entities.ReportSecurity> reportsNotAllowed = DAL.ReportSecurityDAL.Instance.GetDisallowedReports(this.groupMappings[userGroup]);
                foreach (Entities.ReportSecurity rs in reportsNotAllowed)
                {
                    disallowedActions.Add(rs.ActionName);
                }
            }

            foreach (AuthZAdmin.IAzTask task in azApplication.Tasks)
            {
                 // Role definitions are stored as tasks in AzMan, so they are skipped here.
                 if (task.IsRoleDefinition != 1 && IsTaskAuthorized(task.Name) 
                    && !disallowedActions.Contains(task.Name))
                {
                    Task t = new Task(task.Name, this);
                    foreach (string op in (object[])task.Operations)
                        t.Operations.Add(new Operation(op, this));
                    _authorizedTasks.Add(t);
                }
            }
            #endregion
        }

        /// <summary>
        /// Returns if operation is authorized for some scope
        /// </summary>
        /// <param name="operationId">Operation ID</param>
        /// <param name="scopeName">Scope name</param>
        /// <returns>
        /// Whether operation is authorized for a specified scope
        /// </returns>
        private bool IsOperationAuthorizedForScope(int operationId, string scopeName)
        {
            object[] operations = new object[] { operationId };
            object[] scopes = new object[] { scopeName };

            object result = _clientContext.AccessCheck("Auditstring", scopes, operations, null, null, null, null, null);
            // AccessCheck returns one result per operation, and 0 means no error, which is access
            // granted.
            return (int)((object[])result)[0] == 0;
        }
    }
}
