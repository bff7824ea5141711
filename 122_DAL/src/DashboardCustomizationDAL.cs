/*
 * Reads, saves and deletes dashboard customizations and their tile metadata, mostly through stored
 * procedures. Simple reads and deletes use the inherited helpers, and the deletes read an output
 * @error_code back as an EDBResult. The settings save drives one SqlCommand through an update, a
 * delete and one insert per tile, all inside a transaction it opens and closes itself.
 * SetDashboardCustomization instead hands its work to DbHelper.RunTransaction, forwarding an
 * optional transaction from the caller. A shared instance is built on first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Common;
using Common.Enums;
using DAL.DBAdapter;
using Entities;

namespace DAL
{
    public class DashboardCustomizationDAL :
        ItemDAO<DashboardCustomization, DashboardCustomizationMaterializator>
    {
        protected DashboardCustomizationDAL()
        {
        }

        public static new DashboardCustomizationDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new DashboardCustomizationDAL();
                return (DashboardCustomizationDAL) _instance;
            }
        }

        public List<DashboardCustomization> GetAllDashboardsCustomization(string sid, string rolename)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            parameters.AddInputParameter("@rolename", SqlDbType.VarChar, rolename);
            return Execute_GetList("UmpGetAllDashboardsCustomization", parameters);
        }

        public List<DashboardCustomization> GetAllDashboardsCustomizationWithNoFilter()
        {
            var parameters = new List<SqlParameter>();
            return Execute_GetList("UmpGetAllDashboardsCustomizationWithNoFilter", parameters);
        }

        /// <summary>
        /// Reuses the search with no name filter and takes the first match, so the result is null
        /// when nothing matches.
        /// </summary>
        public DashboardCustomization GetDashboardCustomizationById(int id)
        {
            return GetDashboardCustomizationSearch(id, null).FirstOrDefault();
        }

        public List<DashboardCustomization> GetDashboardCustomizationSearch(int? id, string dashboardName)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@id", SqlDbType.Int, id);
            parameters.AddInputParameter("@dashboardName", SqlDbType.VarChar, dashboardName == null ? (object)null : dashboardName);
            return Execute_GetList("UmpGetDashboardsCustomizationSearch", parameters);
        }

        /// <summary>
        /// Saves the settings and replaces all of the dashboard's tile metadata as one unit. The
        /// update returns the settings id, the old metadata for that id is deleted, and then one
        /// row is inserted per dmlist entry. The result is SUCCESS after a commit, the first
        /// failing insert's code after a rollback, or ERROR_DB if any step throws. An empty dmlist
        /// commits with every old tile row removed and none added.
        /// </summary>
        public EDBResult SetDashboardCustomizationSettings(DashboardCustomization settings,
            List<DashboardMetadata> dmlist, string sid, string rolename)
        {
            EDBResult errorCode = EDBResult.SUCCESS;
            // This connection belongs to the command alone; it is opened here and closed in
            // finally whatever the outcome.
            var conn = DbHelper.GetConnection(null, "SetDashboardCustomizationSettings");
            var command = DbHelper.CreateSqlCommand(conn, "UmpUpdateDashboardCustomization", null);
            command.Connection.Open();
            try
            {
                command.Transaction = command.Connection.BeginTransaction();
                // InputOutput lets the procedure send the settings id back, and every later step
                // uses that returned id as its key.
                command.Parameters.AddWithValue("@dashboardsettings_id", settings.DashboardSettingsId).Direction =
                    ParameterDirection.InputOutput;
                command.Parameters.AddWithValue("@dashboardname", settings.DashboardName);
                command.Parameters.AddWithValue("@sid", sid);
                command.Parameters.AddWithValue("@rolename", rolename);
                command.ExecuteNonQuery();
                // The id is written onto settings before the commit, so settings keeps it even
                // when a later insert rolls the transaction back.
                settings.DashboardSettingsId = (int) command.Parameters["@dashboardsettings_id"].Value;
                // The same command is reused for the next procedure, so the update's parameters
                // are cleared before the delete's are added.
                command.Parameters.Clear();
                command.CommandText = "UmpDeleteDashboardMetadataInfo";
                command.Parameters.AddWithValue("@dashboardsettings_id", settings.DashboardSettingsId);
                command.ExecuteNonQuery();
                command.Parameters.Clear();
                command.CommandText = "UmpSaveDashboardMetadataInfo";
                for (int i = 0; i < dmlist.Count; i++)
                {
                    command.Parameters.AddWithValue("@dashboardsettings_id", settings.DashboardSettingsId);
                    command.Parameters.AddWithValue("@savedreport_guid", dmlist[i].SavedReportGuid);
                    command.Parameters.AddWithValue("@reportderivedtype_guid", dmlist[i].DerivedTypeGuid);
                    command.Parameters.AddWithValue("@tile_num", dmlist[i].TileNumber);
                    command.Parameters.AddWithValue("@tile_control", dmlist[i].TileControlName);
                    command.Parameters.AddWithValue("@preferred_height", dmlist[i].PreferredHeight);
                    command.Parameters.AddWithValue("@preferred_width", dmlist[i].PreferredWidth);
                    command.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
                    command.ExecuteNonQuery();
                    errorCode = (EDBResult)command.Parameters["@error_code"].Value;
                    // On the first failing tile, the rollback undoes the settings update and the
                    // delete as well, and the loop stops. The commit check below then skips the
                    // commit.
                    if (errorCode != EDBResult.SUCCESS)
                    {
                        command.Transaction.Rollback();
                        break;
                    }

                    command.Parameters.Clear();
                }

                if (errorCode == EDBResult.SUCCESS)
                {
                    command.Transaction.Commit();
                }
            }
            catch
            {
                // Any exception maps to ERROR_DB. The rollback has its own try because the
                // transaction may be missing or already finished, and dropping its error lets
                // finally still close the connection.
                errorCode = EDBResult.ERROR_DB;
                try
                {
                    command.Transaction.Rollback();
                }
                catch
                {
                }
            }
            finally
            {
                command.Connection.Close();
            }

            return errorCode;
        }

        public EDBResult DeleteUserDashboardsCustomization(string sid, string dashboardName)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            parameters.AddInputParameter("@dashboardname", SqlDbType.VarChar, dashboardName);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);
            Execute_StoredProcedure("UmpDeleteUserDashboardsCustomization", parameters);
            return (EDBResult)parameters[parameters.Count-1].Value;
        }
        /// <summary>
        /// Returns true only when the first row of the first table has DashboardCreated equal to
        /// "YES", compared case-sensitively. An empty result makes the indexing throw.
        /// </summary>
        public bool CreateDefaultDashboardIfThereIsNoDashboardAtAll(string sid, string rolename)
        {
            return DbHelper.ExecuteDataSet("CreateDefaultDashboardIfThereIsNoDashboardAtAll",
                new List<SqlParameter>() { new SqlParameter("@sid", sid), new SqlParameter("@rolename", rolename) }).Tables[0].Rows[0]["DashboardCreated"].ToString() == "YES";
        }
        public EDBResult DeleteUserDashboardsCustomizationByid(int id)
        {
            var parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@id", SqlDbType.Int, id);
            parameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);
            Execute_StoredProcedure("UmpDeleteUserDashboardsCustomizationById", parameters);
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public int SetDashboardCustomization(DashboardCustomization dashboardCustomization, int? user_id, string rolename, int user_id_owner, string type_dashboard, int? zonetype_id, SqlTransaction tx = null)
        {
            int idDashboardCustomization = dashboardCustomization.DashboardSettingsId;
            // The owner check runs before any database work, so a zero owner fails without
            // touching the database.
            if (user_id_owner == 0)
            {
                throw new Exception("user_id_owner cannot be zero");
            }
            DbHelper.RunTransaction((trans) =>
            {
                var parameters = new List<SqlParameter>();
                parameters.AddInputOutputParameter("@id", SqlDbType.Int, dashboardCustomization.DashboardSettingsId);
                parameters.Add(new SqlParameter("@dashboardName", dashboardCustomization.DashboardName));
                // Null ids are sent as DBNull.Value because a parameter whose Value is null is not
                // sent as SQL NULL.
                parameters.Add(new SqlParameter("@user_id", (object)user_id ?? DBNull.Value));
                parameters.Add(new SqlParameter("@rolename", rolename));
                parameters.Add(new SqlParameter("@user_id_owner", user_id_owner));
                parameters.Add(new SqlParameter("@type_dashboard", type_dashboard));
                parameters.Add(new SqlParameter("@zonetype_id", (object)zonetype_id ?? DBNull.Value));

                DbHelper.ExecuteNonQuerySP(trans, "UmpSetDashboardsCustomization", parameters);
                if (idDashboardCustomization == 0)
                {
                    // parameters[0] is @id because it is added first, and its output is read
                    // through ToString and parsed back to an int.
                    idDashboardCustomization = int.Parse(parameters[0].Value.ToString());
                }
            }, tx);
            return idDashboardCustomization;
        }
    }
}
