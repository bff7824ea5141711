/*
 * Stores and reads web users and their related data through stored procedures, mapping rows to
 * UserEntity with UserMaterializator. Deleting a user first hands the user's alert configurations
 * and emailing schedules to an admin sid, then deletes or reassigns the saved reports, and only
 * then removes the user row. Zone assignments are replaced in one transaction from an XML list of
 * zone ids. A single instance, built on first use, is reached through Instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using Entities.Group;
using DAL.ReportDAL;

namespace DAL
{
	public class UserDAL : ItemDAO<UserEntity, UserMaterializator>
	{
        public static UserDAL Instance
        {
            get { return UserDALCreator.instance; }
        }

        protected UserDAL()
        {
        }

        #region Database related methods

        public void AddUser(UserEntity user)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", SqlDbType.VarChar, user.SID);
            parameters.AddInputParameter("@username", SqlDbType.VarChar, user.Name);
            parameters.AddInputParameter("@groupname", SqlDbType.VarChar, user.Group);
            parameters.AddInputParameter("@useremail", SqlDbType.VarChar, user.EMail);
            parameters.AddInputParameter("@lastaccessedreport_guid", SqlDbType.UniqueIdentifier, user.LastAccessedReportGuid);
            // When the boxed value is null, the parameter gets DBNull.Value so the procedure
            // receives SQL NULL.
            parameters.AddInputParameter("@usergroup_id", SqlDbType.Int, (object)user.UserGroupID ?? DBNull.Value);
            parameters.AddInputParameter("@darkmode", SqlDbType.Bit, (object)user.DarkMode ?? DBNull.Value);

            Log.Info("Adding user, username is: " + user.Name);
			Execute_StoredProcedure("UmpAddWebUser", parameters);
		}

		/// <summary>
		/// Alert configs and emailing schedules always move to adminSid first; then action "delete"
		/// removes the saved reports, "reassign" hands them to adminSid, and any other value leaves
		/// them as they are, before the user row is deleted last.
		/// </summary>
		public void DeleteUser(string adminSid, string action, string sid)
		{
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

			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            Log.Info("Deleting user, user sid is: " + sid);
			Execute_StoredProcedure("UmpDeleteWebUser", parameters);
		}

        public void DeleteUserReports(string sid)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, sid);
			Execute_StoredProcedure("UmpDeleteSavedReportsBySID", parameters);
		}

        private void ReassignAlertConfigRunAs(string adminSid, string sid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            parameters.AddInputParameter("@adminsid", SqlDbType.VarChar, adminSid);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("ReAssignAlertConfigRunAs", parameters);
        }

        private void ReassignEmailingSchedulesOwner(string adminSid, string sid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            parameters.AddInputParameter("@adminsid", SqlDbType.VarChar, adminSid);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Execute_StoredProcedure("UmpReAssignEmailingSchedulesOwner", parameters);
        }

		/// <summary>
		/// Resolves adminSid to its numeric user_id in zwebusers, passes the saved report ids of
		/// sid to SavedReportDAL so they get that owner, then calls ReassignEmailingSchedulesOwner.
		/// </summary>
		public void ReassignUserReportsAndSchedules(string adminSid, string sid)
		{
			List<int> reportIds = GetSavedReportsBySID(sid);
			SqlCommand command = new SqlCommand("SELECT user_id FROM zwebusers WITH(NOLOCK) WHERE sid = @sid");
			// AddWithValue needs DBNull.Value rather than null for the parameter to be sent as SQL
			// NULL.
			command.Parameters.AddWithValue("@sid", (object)adminSid ?? DBNull.Value);
			command.Connection = DbHelper.GetConnection();
			command.Connection.Open();
			try
			{
				int userID = (int)command.ExecuteScalar();
                // The connection is closed as soon as the id is read, before the reassignment
                // calls; the later Close in finally is harmless because closing a closed
                // SqlConnection does nothing.
                command.Connection.Close();

				SavedReportDAL.Instance.ReAssignSaveReportsOwner(reportIds.ToArray(), userID);
                ReassignEmailingSchedulesOwner(adminSid, sid);
			}
			finally
			{
				command.Connection.Close();
			}
		}

        public void EnsureLocalAccountIsAddedAsAdminUser()
        {
			List<SqlParameter> parameters = new List<SqlParameter>();
			Execute_StoredProcedure("WebUserEnsureUserSystemAsAdministrator", parameters);
        }

		/// <summary>
		/// Collects the first column of every row returned by UmpGetSavedReportsBySID as an int
		/// report id; the connection is closed in finally even if reading fails.
		/// </summary>
		public List<int> GetSavedReportsBySID(string userSid)
		{
			List<int> savedReportIdList = new List<int>();
			SqlConnection conn = DbHelper.GetConnection();
			try
			{
				List<SqlParameter> parameters = new List<SqlParameter>();
				parameters.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
				SqlDataReader reader = DbHelper.ExecuteReader(conn, "UmpGetSavedReportsBySID", parameters);
				while (reader.Read())
				{
					savedReportIdList.Add(reader.GetInt32(0));
				}
			}
			finally
			{
				conn.Close();
			}

			return savedReportIdList;
		}

		public UserEntity GetUserBySid(string sid)
		{
			List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
			return Execute_Get("UmpGetWebUserBySid", parameters);
		}

        public UserEntity GetHistoricUserBySid(string sid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
			parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
			return Execute_Get("UmpGetHistoricWebUserBySid", parameters);
        }

		public List<UserEntity> GetUserList()
		{
            // The cast selects the Execute_GetList overload that takes a parameter list, here
            // called with no parameters.
            return base.Execute_GetList("UmpGetWebUserList", (List<SqlParameter>)null);
		}

		/// <summary>
		/// Replaces or extends a user's zone assignments and returns EDBResult.Error instead of
		/// throwing on failure.
		/// </summary>
		public EDBResult UpdateUserZoneAssignment(string sid, List<int> zonesIds, EUserZoneAssignmentType assignmentType, bool removeExistingAssignments)
		{
            EDBResult result = EDBResult.Success;
			System.Text.StringBuilder zonesIdsSB = new System.Text.StringBuilder("<Zones>");

			// For zonesIds [3, 7] the XML is "<Zones><Zone>3</Zone><Zone>7</Zone></Zones>"; an
			// empty list gives "<Zones></Zones>".
			foreach (int zoneId in zonesIds)
			{
				zonesIdsSB.AppendFormat("<Zone>{0}</Zone>", zoneId);
			}

			zonesIdsSB.Append("</Zones>");

			SqlConnection conn = DbHelper.GetConnection();
			conn.Open();
			SqlTransaction trans = conn.BeginTransaction();
			try
			{
				// Remove and add share trans, so if the add fails the removal is rolled back too
				// and the user keeps the old assignments.
				if (removeExistingAssignments)
				{
					SqlCommand cmdRemove = DbHelper.CreateSqlCommand(conn, "UmpRemoveUserZoneAssignment");
					cmdRemove.CommandType = CommandType.StoredProcedure;
					cmdRemove.Transaction = trans;
					cmdRemove.Parameters.AddWithValue("@sid", sid);
					cmdRemove.ExecuteNonQuery();
				}

				SqlCommand cmdAdd = DbHelper.CreateSqlCommand(conn, "UmpAddUserZoneAssignment");
				cmdAdd.CommandType = CommandType.StoredProcedure;
				cmdAdd.Transaction = trans;
				cmdAdd.Parameters.AddWithValue("@sid", sid);
				cmdAdd.Parameters.AddWithValue("@zone_ids", zonesIdsSB.ToString());
				cmdAdd.Parameters.AddWithValue("@assignment_type", (int)assignmentType);
				cmdAdd.ExecuteNonQuery();
				cmdAdd.Parameters.Clear();

				trans.Commit();
			}
			catch (System.Exception ex)
			{
				result = EDBResult.Error;
				// Rollback errors are swallowed so the connection is still closed in finally.
				try
				{
					trans.Rollback();				
				}
				catch
				{

				}
			}
			finally
			{
				conn.Close();	
			}
			return result;
		}

        public void UpdateUserLastAccessedReportGuid(string user_sid, Guid lastAccessedReportGuid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", SqlDbType.VarChar, user_sid);
            parameters.AddInputParameter("@lastAccessedReportGuid", SqlDbType.UniqueIdentifier, lastAccessedReportGuid);
            Execute_StoredProcedure("UmpUpdateUserLastAccessedReportGuid", parameters);
        } 

		#endregion

		#region Singleton Pattern

		/// <summary>
		/// Holder whose explicit static constructor defers building the instance until
		/// UserDAL.Instance is first read; the runtime runs that initialization only once.
		/// </summary>
		class UserDALCreator
		{
			static UserDALCreator() { }
			internal static readonly UserDAL instance = new UserDAL();
		}
		#endregion
	}
}
