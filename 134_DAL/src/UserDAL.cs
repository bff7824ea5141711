/*
 * Manages web user records through stored procedures, using one shared instance. Deleting a user
 * first hands the user's alert configs and emailing schedules to an admin. Depending on the action
 * string, it then deletes the user's saved reports or moves them to the admin, and only then
 * removes the user row. Zone assignments are rewritten as an XML list of zone ids in one
 * transaction. Lookups turn rows into UserEntity objects through the inherited Execute_Get and
 * Execute_GetList.
 */
namespace DAL
{
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Text;
    using Entities.Group;
    using Common;
    using Common.Enums;

    public class UserDAL : ItemDAO<UserEntity, UserMaterializator>
    {
        public static UserDAL Instance { get { return UserDALCreator.instance; } }
        
        /// <summary>
        /// Protected rather than private, so subclasses can create further instances besides
        /// Instance.
        /// </summary>
        protected UserDAL() { }

        #region UserDALCreator
        private class UserDALCreator
        {
            internal static readonly UserDAL instance = new UserDAL();
        } 
        #endregion

        public void AddUser(UserEntity user)
        {
            //Create the command and set its properties
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, user.SID);
            parameters.AddInputParameter("@username", System.Data.SqlDbType.VarChar, user.Name);
            parameters.AddInputParameter("@groupname", System.Data.SqlDbType.VarChar, user.Group);
            parameters.AddInputParameter("@useremail", System.Data.SqlDbType.VarChar, user.EMail);
            parameters.AddInputParameter("@lastaccessedreport_guid", System.Data.SqlDbType.UniqueIdentifier, user.LastAccessedReportGuid);
            // A null UserGroupID or DarkMode is sent as DBNull so the column gets SQL NULL.
            parameters.AddInputParameter("@usergroup_id", System.Data.SqlDbType.Int, user.UserGroupID ?? (object)DBNull.Value);
            parameters.AddInputParameter("@darkmode", System.Data.SqlDbType.Bit, user.DarkMode ?? (object)DBNull.Value);
            
            //Execute the command
            Common.Log.Info("Adding user, username is: " + user.Name);
            Execute_StoredProcedure("UmpAddWebUser", parameters);
        }

        /// <summary>
        /// adminSid receives whatever the user owned. Any action other than "delete" or "reassign"
        /// leaves saved reports untouched.
        /// </summary>
        public void DeleteUser(string adminSid, string action, string sid)
        {
            // Alert configs and schedules are reassigned before the user row is deleted, so they
            // still have an owner afterwards.
            ReassignAlertConfigRunAs(adminSid, sid);
            ReassignEmailingSchedulesOwner(adminSid, sid);

            if (action == "delete")
            {
                DeleteUserReports(sid);
            }
            else if (action == "reassign")
            {
                ReassignUserReportsAndSchedules(adminSid, sid);
            }

            //Create the command and set its properties
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, sid);

            //Execute the command
            Common.Log.Info("Deleting user, user sid is: " + sid);
            Execute_StoredProcedure("UmpDeleteWebUser", parameters);
        }

        public void DeleteUserReports(string sid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@user_sid", System.Data.SqlDbType.VarChar, sid);

            Execute_StoredProcedure("UmpDeleteSavedReportsBySID", parameters);
        }

        private void ReassignAlertConfigRunAs(string adminSid, string sid)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, sid);
            parameterList.AddInputParameter("@adminsid", System.Data.SqlDbType.VarChar, adminSid);
            // @errorcode is bound as an output but its value is not read here.
            parameterList.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("ReAssignAlertConfigRunAs", parameterList);
        }

        private void ReassignEmailingSchedulesOwner(string adminSid, string sid)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, sid);
            parameterList.AddInputParameter("@adminsid", System.Data.SqlDbType.VarChar, adminSid);
            parameterList.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpReAssignEmailingSchedulesOwner", parameterList);
        }

        /// <summary>
        /// Moves the user's saved reports to the admin named by adminSid, then reassigns the
        /// emailing schedules again.
        /// </summary>
        public void ReassignUserReportsAndSchedules(string adminSid, string sid)
        {
            // The report ids are read before the admin lookup, using a connection of their own.
            List<int> savedReportIDList = GetSavedReportsBySID(sid);
            SqlCommand cmd = new SqlCommand("SELECT user_id FROM zwebusers WITH(NOLOCK) WHERE sid = @sid");
            // A null adminSid is sent as an empty string rather than as a null parameter value.
            cmd.Parameters.AddWithValue("@sid", (object)adminSid ?? string.Empty);

            cmd.Connection = DbHelper.GetConnection();
            cmd.Connection.Open();
            try
            {
                // If no row matches adminSid, ExecuteScalar returns null and the cast to int
                // throws, so nothing is reassigned.
                int adminUserID = (int)cmd.ExecuteScalar();
                // Closed early so this connection is not held open while SavedReportDAL and the
                // schedule reassignment open their own; the finally close is then a harmless
                // repeat.
                cmd.Connection.Close();

                ReportDAL.SavedReportDAL.Instance.ReAssignSaveReportsOwner(savedReportIDList.ToArray(), adminUserID);
                ReassignEmailingSchedulesOwner(adminSid, sid);
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public void EnsureLocalAccountIsAddedAsAdminUser()
        {
            Execute_StoredProcedure("WebUserEnsureUserSystemAsAdministrator", new List<SqlParameter>());
        }

        /// <summary>
        /// Returns the integer in the first column of each row from UmpGetSavedReportsBySID, or an
        /// empty list when there are no rows.
        /// </summary>
        public List<int> GetSavedReportsBySID(string userSid)
        {
            List<int> items = new List<int>();

            SqlConnection connection = DbHelper.GetConnection();
            try
            {
                List<SqlParameter> parameterList = new List<SqlParameter>();
                parameterList.AddInputParameter("@user_sid", System.Data.SqlDbType.VarChar, userSid);

                SqlDataReader reader = DbHelper.ExecuteReader(connection, "UmpGetSavedReportsBySID", parameterList);
                while (reader.Read())
                {
                    items.Add(reader.GetInt32(0));
                }
            }
            finally
            {
                connection.Close();
            }

            return items;
        }
        
        public UserEntity GetUserBySid(string sid)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, sid);
            return Execute_Get("UmpGetWebUserBySid", parameterList);
        }

        public UserEntity GetHistoricUserBySid(string sid)
        {
            List<SqlParameter> parameterList = new List<SqlParameter>();
            parameterList.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, sid);
            return Execute_Get("UmpGetHistoricWebUserBySid", parameterList);
        }

        public List<UserEntity> GetUserList()
        {
            return Execute_GetList("UmpGetWebUserList");
        }

        /// <summary>
        /// Returns ERROR instead of throwing when any step fails.
        /// </summary>
        public EDBResult UpdateUserZoneAssignment(string sid, List<int> zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments)
        {
            // For zones [4, 9] this builds "<Zones><Zone>4</Zone><Zone>9</Zone></Zones>"; an empty
            // list gives "<Zones></Zones>".
            StringBuilder zoneIdsForXmlInsert = new StringBuilder("<Zones>");
            foreach (int zoneId in zonesIds)
            {
                zoneIdsForXmlInsert.AppendFormat("<Zone>{0}</Zone>", zoneId);
            }
            zoneIdsForXmlInsert.Append("</Zones>");

            EDBResult result = EDBResult.RECORDOK;

            SqlConnection connection = DbHelper.GetConnection();
            connection.Open();
            // The remove and the add share one transaction, so a failed add also undoes the
            // removal of the old assignments.
            SqlTransaction transaction = connection.BeginTransaction();
            try
            {
                if (removeExistingAssignments)
                {
                    SqlCommand removeAssignmentsCommand = DbHelper.CreateSqlCommand(connection, "UmpRemoveUserZoneAssignment");
                    removeAssignmentsCommand.Transaction = transaction;
                    removeAssignmentsCommand.Parameters.AddWithValue("@sid", sid);
                    removeAssignmentsCommand.ExecuteNonQuery();
                }

                SqlCommand addAssignmentsCommand = DbHelper.CreateSqlCommand(connection, "UmpAddUserZoneAssignment");
                addAssignmentsCommand.Transaction = transaction;
                addAssignmentsCommand.Parameters.AddWithValue("@sid", sid);
                addAssignmentsCommand.Parameters.AddWithValue("@zone_ids", zoneIdsForXmlInsert.ToString());
                // The enum is sent as its integer value.
                addAssignmentsCommand.Parameters.AddWithValue("@assignment_type", (int)assignmentType);
                addAssignmentsCommand.ExecuteNonQuery(); 
                addAssignmentsCommand.Parameters.Clear();
                transaction.Commit();
            }
            catch
            {
                result = EDBResult.ERROR; 
                try
                {
                    // A failing rollback is swallowed so ERROR is still returned.
                    transaction.Rollback();
                }
                catch { }
            }
            finally
            {
                connection.Close();
            }
            return result;
        }

        public void UpdateUserLastAccessedReportGuid(string user_sid, Guid lastAccessedReportGuid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", System.Data.SqlDbType.VarChar, user_sid);
            parameters.AddInputParameter("@lastAccessedReportGuid", System.Data.SqlDbType.UniqueIdentifier, lastAccessedReportGuid);

            Execute_StoredProcedure("UmpUpdateUserLastAccessedReportGuid", parameters);
        }
    }
}
