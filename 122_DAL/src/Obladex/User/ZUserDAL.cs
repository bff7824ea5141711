/*
 * Reads and writes user records through stored procedures on one lazily created shared instance,
 * plus one direct SQL query that collects stored passwords. Lookups by name or id attach the
 * user's zones through ZoneDAL, and ZUserLogin builds on the name lookup before recording the
 * login. Batch operations send ids as a single-column Id table, read @error_code from the end of
 * the parameter list and map it with GetDBResult. AddZUser instead casts that code straight to
 * EDBResult, and DeleteZUser and UpdateZUser return nothing.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Entities.Group;
using Common;
using Common.Enums;

namespace DAL.Obladex.User
{
    public class ZUserDAL : ItemDAO<ZUserEntity, ZUserMaterializator>
    {
        /// <summary>
        /// Protected so callers get the object through Instance instead of constructing their own.
        /// </summary>
        protected ZUserDAL() { }

        /// <summary>
        /// Uses the inherited static _instance, which belongs to ItemDAO&lt;ZUserEntity,
        /// ZUserMaterializator&gt;. The first access creates the DAO, and later calls return that
        /// same object.
        /// </summary>
        public static ZUserDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ZUserDAL();

                return (ZUserDAL)_instance;
            }
        }

        public EDBResult AddZUser(ZUserEntity zUser)
        {

            // A null user is logged at info level and returns Failed without touching the
            // database.
            if (zUser == null)
            {
                Log.Info("Cannot add empty user");
                return EDBResult.Failed;
            }

            var parameters = new List<SqlParameter>();

            // @userId is added as an input with the value 0.
            parameters.AddInputParameter("@userId", SqlDbType.Int, 0);
            parameters.AddInputParameter("@userName", SqlDbType.VarChar, zUser.UserName);
            parameters.AddInputParameter("@password", SqlDbType.VarChar, zUser.Password);
            parameters.AddInputParameter("@emailAddress", SqlDbType.VarChar, zUser.EmailAddress);

            // ClientName and AuthenticationType are added only when non-null, so a null value
            // leaves the parameter out of the call entirely instead of sending it.
            if (zUser.ClientName != null)
                parameters.AddInputParameter("@defclientname", SqlDbType.VarChar, zUser.ClientName);

            if (zUser.AuthenticationType != null)
                parameters.AddInputParameter("@authenticationtype", SqlDbType.VarChar, zUser.AuthenticationType);

            // @error_code is added last so the final line can read it by index.
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);

            Log.Info($"Adding user, username is: {zUser.UserName}");
            // There is no try/catch here, so an exception from the procedure reaches the caller.
            this.Execute_StoredProcedure("UmpAddNonDomainUser", parameters);

            // The raw code is cast straight to EDBResult without GetDBResult. The result is
            // whichever enum member has that numeric value.
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public ZUserEntity GetZUser(string userName)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@userName", SqlDbType.VarChar, userName);

            var user = this.Execute_Get("UmpGetNonDomainUser", parameters);

            // Zones are loaded with a second call, keyed on the user's Id. When no user comes
            // back, null is returned and ZoneDAL is not called.
            if (user != null)
            {
                user.Zones = ZoneDAL.Instance.GetZonesByZUserId(user.Id);
            }

            return user;             
        }

        public Dictionary<string, string> GetAllZUserPasswords()
        {
            Dictionary<string, string> response = new Dictionary<string, string>();

            // Selects only rows with encryptionversion 2 and a non-null, non-empty password.
            // user_id is converted to text so it can key the string dictionary, and NOLOCK reads
            // without taking shared locks.
            string query = "SELECT CONVERT(VARCHAR, user_id) AS user_id, password FROM zuser WITH (NOLOCK) WHERE encryptionversion = 2 AND password IS NOT NULL AND LEN(password) > 0";

            SqlConnection connection = DbHelper.GetConnection(null, "GetAllZUserPasswords");

            try
            {
                DataReaderAdapter reader = DbHelper.ExecuteReaderEx(connection, query);

                while(reader.Read())
                {
                    // Dictionary.Add throws ArgumentException if the same user_id text appears
                    // twice.
                    response.Add(reader.GetString("user_id"), reader.GetString("password"));                    
                }
            }                        
            finally
            {
                // The connection is closed in finally, so it is released even when the query or
                // the reading throws.
                connection.Close();
            }

            return response;             
        }

        public ZUserEntity GetZUserById(int user_id)
        {

            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@user_id", SqlDbType.Int, user_id);

            // Fetches the user by id rather than by name, then attaches zones in the same way as
            // GetZUser.
            var user = this.Execute_Get("UmpGetNonDomainUserById", parameters);

            if (user != null)
            {
                user.Zones = ZoneDAL.Instance.GetZonesByZUserId(user.Id);
            }

            return user;
        }

        public void DeleteZUser(int userId, string userName)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@userId", SqlDbType.VarChar, userId);
            parameters.AddInputParameter("@userName", SqlDbType.VarChar, userName);

            Log.Info($"Deleting user, username is: {userName}");
            // Nothing is returned and no error code is read. Any exception from the procedure
            // propagates to the caller.
            this.Execute_StoredProcedure("UmpDeleteNonDomainUser", parameters);          
        }

        public EDBResult DeleteZUsers(int[] userIds)
        {
            // A null or empty array returns InvaildReportSet before any database call.
            if (userIds == null || userIds.Count() == 0)
            {
                Log.Error("Error empty users array");
                return EDBResult.InvaildReportSet;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            DataTable dataTable = GetIdsAsDataTable(userIds);

            parameters.AddInputParameter("@userIds", SqlDbType.Structured, dataTable);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpDeleteNonDomainUsers", parameters);
            }

            catch (Exception ex)
            {
                // The exception is only logged. The method does not return here, so it falls
                // through to read @error_code again and map it, and the result depends on that
                // output value.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Error deleting users, with error code:{0}, message:{1}", dbResult.ToString(), ex.Message));
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            // 0 gives Success, 6 gives DuplicateKey, and any other code gives InvaildReportSet.
            return GetDBResult(dbResult, EDBResult.InvaildReportSet);            
        }

        public void UpdateZUser(ZUserEntity zUser)
        {
            // A null user is logged and the method returns with no signal to the caller.
            if (zUser == null)
            {
                Log.Info("Cannot update empty user");
                return;
            }
            
            List<SqlParameter> parameters = new List<SqlParameter>();

            // All six fields are sent even when null, unlike AddZUser, which leaves out a null
            // ClientName or AuthenticationType.
            parameters.AddInputParameter("@uId", SqlDbType.Int, zUser.Id);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, zUser.UserName);
            parameters.AddInputParameter("@password", SqlDbType.VarChar, zUser.Password);
            parameters.AddInputParameter("@defclientname", SqlDbType.VarChar, zUser.ClientName);
            parameters.AddInputParameter("@emailAddress", SqlDbType.VarChar, zUser.EmailAddress);
            parameters.AddInputParameter("@authenticationtype", SqlDbType.VarChar, zUser.AuthenticationType);
            Log.Info($"Updating user, username is: {zUser.UserName}");
            // Nothing is returned and no error code is read, so failure shows only as an
            // exception.
            this.Execute_StoredProcedure("UmpUpdateNonDomainUser", parameters);
        }

        public int ZUserLogin(string userName, string password)
        {
            // -1 is the result for an unknown user or a password mismatch. Otherwise the matched
            // user's Id is returned.
            int userId = -1;

            // Goes through GetZUser, so a login attempt for an existing user also loads that
            // user's zones.
            var user = GetZUser(userName);

            if (user == null)
            {
                Log.Info($"Login failed. No user found or user, username is: {userName}");
            }
            else if(user.Password == null && password == null || user.Password == password)
            { 
                // Reached when the passwords are equal under C# string equality, which is ordinal
                // and case-sensitive, or when both are null. The login is then recorded under the
                // stored user name.
                userId = user.Id;
                List<SqlParameter> parameters = new List<SqlParameter>();

                parameters.AddInputParameter("@username", SqlDbType.VarChar, user.UserName);

                Log.Info($"User Logged-in, username is: {userName}");
                this.Execute_StoredProcedure("UmpNonDomainUserLoggedIn", parameters);
            }
            else
            {
                Log.Info($"Login failed. Password mismatch for user, username is: {userName}");
            }

            return userId;
        }

        /// <summary>
        /// Builds a one-column int table named Id with one row per element, in array order. A null
        /// array gives the column with no rows.
        /// </summary>
        private DataTable GetIdsAsDataTable(int[] Ids)
        {
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("Id", typeof(int));
            if (Ids == null)
            {
                return dataTable;
            }
            foreach(var Id in Ids)
            {
                dataTable.Rows.Add(Id);
            }
            return dataTable;
        }

        /// <summary>
        /// Same mapping as in ZRoleDAL: 0 gives Success, 6 gives DuplicateKey, and anything else
        /// gives failedCode.
        /// </summary>
        private EDBResult GetDBResult(int dbCode, EDBResult failedCode)
        {
            if (dbCode == 0)
                return EDBResult.Success;

            if (6 == dbCode)
                return EDBResult.DuplicateKey;

            return failedCode;

        }

        public EDBResult AssignUsersToRole(int roleId, int[] userIds)
        {

            // An empty or null user list returns Failed before any database call.
            if (userIds == null || userIds.Count() == 0)
            {
                Log.Error("Error empty users array");
                return EDBResult.Failed;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            DataTable dataTable = GetIdsAsDataTable(userIds);

            parameters.AddInputParameter("@userIds", SqlDbType.Structured, dataTable);
            parameters.AddInputParameter("@roleId", SqlDbType.Int, roleId);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpAssignRoleToObladexUsers", parameters);
            }

            catch (Exception ex)
            {
                // The exception is logged, and execution continues to the mapped result below.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Error assigning users roleId:{0}, with error code:{1}, message:{2}", roleId, dbResult.ToString(), ex.Message));
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            // A non-zero code other than 6 becomes Failed.
            return GetDBResult(dbResult, EDBResult.Failed);

        }

        public EDBResult UpdateZUserZoneAssignment(int user_id, int[] zonesIds)
        {

            // An empty or null zone list returns Failed before the procedure runs, so this method
            // never sends an empty zone set.
            if (zonesIds == null || zonesIds.Count() == 0)
            {
                Log.Error("Error empty zonesIds array");
                return EDBResult.Failed;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            DataTable dataTable = GetIdsAsDataTable(zonesIds);

            parameters.AddInputParameter("@zonesIds", SqlDbType.Structured, dataTable);
            parameters.AddInputParameter("@user_id", SqlDbType.Int, user_id);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpUpdateZUserZoneAssignment", parameters);
            }

            catch (Exception ex)
            {
                // The exception is logged, and execution continues to read and map the code.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Error Zone Assignment users user_id:{0}, with error code:{1}, message:{2}", user_id, dbResult.ToString(), ex.Message));
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            // Validation failure returns Failed, while a failing database code other than 6
            // returns InvaildReportSet.
            return GetDBResult(dbResult, EDBResult.InvaildReportSet);

        }
        public EDBResult UnassignUsersFromRole(int roleId, int[] userIds)
        {
            // An empty or null user list returns InvaildReportSet, unlike AssignUsersToRole, which
            // returns Failed.
            if (userIds == null || userIds.Count() == 0)
            {
                Log.Error("Error empty users array");
                return EDBResult.InvaildReportSet;
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            DataTable dataTable = GetIdsAsDataTable(userIds);

            parameters.AddInputParameter("@userIds", SqlDbType.Structured, dataTable);
            parameters.AddInputParameter("@roleId", SqlDbType.Int, roleId);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int);

            int dbResult;
            try
            {
                this.Execute_StoredProcedure("UmpUnassignRoleFromObladexUsers", parameters);
            }

            catch (Exception ex)
            {
                // The exception is logged, and execution continues to read and map the code.
                dbResult = (int)parameters[parameters.Count - 1].Value;

                Log.Error(String.Format("Error unassigning users roleId:{0}, with error code:{1}, message:{2}", roleId, dbResult.ToString(), ex.Message));
            }

            dbResult = (int)parameters[parameters.Count - 1].Value;

            // 0 gives Success, 6 gives DuplicateKey, and any other code gives InvaildReportSet.
            return GetDBResult(dbResult, EDBResult.InvaildReportSet);
        }
    }
}
