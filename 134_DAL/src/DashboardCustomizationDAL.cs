/*
 * Reads and writes dashboard customizations through named stored procedures, returning
 * DashboardCustomization entities built by DashboardCustomizationMaterializator. Simple reads pass
 * input parameters to the inherited Execute_GetList. SetDashboardCustomizationSettings instead
 * drives one SqlCommand on its own connection and transaction: it saves the customization, reads
 * back its id, deletes that id's metadata rows and inserts the new ones, committing only if every
 * step reports OK. SetDashboardCustomization does its work inside DbHelper.RunTransaction. The
 * delete methods return the procedure's @error_code as an EDBResult.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace DAL
{
    using Common;
    using Common.Enums;
    using DAL.Helpers;
    using Entities;
    using System.Data;

    public class DashboardCustomizationDAL : DAL.Helpers.ItemDAO<Entities.DashboardCustomization, DashboardCustomizationMaterializator>
    {
        /// <summary>
        /// Constructor de la clase. Se reporta a la clase base ItemDAO.
        /// </summary>
        protected DashboardCustomizationDAL() : base() { }

        /// <summary>
        /// Setter y getter del singleton.
        /// </summary>
        public new static DashboardCustomizationDAL Instance
        {
            get
            {
                // The instance is built on the first read of this property and reused afterwards;
                // the cast turns the inherited _instance field back into this type.
                if (_instance == null)
                    _instance = new DashboardCustomizationDAL();

                return (DashboardCustomizationDAL)_instance;
            }
        }

        /// <summary>
        /// Gets dashboard customization list
        /// </summary>
        public List<DashboardCustomization> GetAllDashboardsCustomization(String sid, string rolename)
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            // Both filters go to the procedure as VarChar inputs.
            listParameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            listParameters.AddInputParameter("@rolename", SqlDbType.VarChar, rolename);

            return this.Execute_GetList("UmpGetAllDashboardsCustomization", listParameters);
        }

        public List<DashboardCustomization> GetAllDashboardsCustomizationWithNoFilter()
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            // The list is empty on purpose: this procedure takes no parameters.
            return this.Execute_GetList("UmpGetAllDashboardsCustomizationWithNoFilter", listParameters);
        }

        public DashboardCustomization GetDashboardCustomizationById(int id)
        {
            // Reuses the search with only the id set, so @dashboardName is null; FirstOrDefault
            // gives null when no row matches and the first row when several do.
            return GetDashboardCustomizationSearch(id, null).FirstOrDefault();
        }

        public List<DashboardCustomization> GetDashboardCustomizationSearch(int? id, string dashboardName)
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();
            listParameters.AddInputParameter("@id", SqlDbType.Int, id);
            listParameters.AddInputParameter("@dashboardName", SqlDbType.VarChar, dashboardName == null ? null : dashboardName);

            return this.Execute_GetList("UmpGetDashboardsCustomizationSearch", listParameters);
        }

        public EDBResult SetDashboardCustomizationSettings(DashboardCustomization settings, List<DashboardMetadata> dmlist, string sid, string rolename)
        {
            EDBResult errorCode = EDBResult.OK;

            // The command and its connection belong to this method alone, which opens, commits or
            // rolls back, and closes them. All three procedures run on this one command so they
            // share one transaction.
            SqlCommand command = DbHelper.CreateSqlCommand(DbHelper.GetConnection(), "UmpUpdateDashboardCustomization");
            command.Connection.Open();

            try
            {
                command.Transaction = command.Connection.BeginTransaction();

                // @dashboardsettings_id is InputOutput, so the id the procedure writes back
                // replaces the caller's value.
                SqlParameter parameter = command.Parameters.AddWithValue("@dashboardsettings_id", settings.DashboardSettingsId);
                parameter.Direction = System.Data.ParameterDirection.InputOutput;
                command.Parameters.AddWithValue("@dashboardname", settings.DashboardName);
                command.Parameters.AddWithValue("@sid", sid);
                command.Parameters.AddWithValue("@rolename", rolename);
                command.ExecuteNonQuery();
                // The id is stored on the settings object, so later steps and the caller see the
                // saved id.
                settings.DashboardSettingsId = (int)command.Parameters["@dashboardsettings_id"].Value;
                // Parameters are cleared before each reuse of the command; otherwise the next
                // procedure would receive the previous call's parameters as well.
                command.Parameters.Clear();

                // Existing metadata for this dashboard is removed before the loop inserts the new
                // list, so the result is a full replacement rather than a merge.
                command.CommandText = "UmpDeleteDashboardMetadataInfo";
                command.Parameters.AddWithValue("@dashboardsettings_id", settings.DashboardSettingsId);
                command.ExecuteNonQuery();
                command.Parameters.Clear();

                command.CommandText = "UmpSaveDashboardMetadataInfo";

                // With an empty dmlist the loop does not run, errorCode stays OK, and the commit
                // leaves the dashboard with no metadata rows.
                for (int i = 0; i < dmlist.Count; i++)
                {
                    command.Parameters.AddWithValue("@dashboardsettings_id", settings.DashboardSettingsId);
                    command.Parameters.AddWithValue("@savedreport_guid", dmlist[i].SavedReportGuid);
                    command.Parameters.AddWithValue("@reportderivedtype_guid", dmlist[i].DerivedTypeGuid);
                    command.Parameters.AddWithValue("@tile_num", dmlist[i].TileNumber);
                    command.Parameters.AddWithValue("@tile_control", dmlist[i].TileControlName);
                    command.Parameters.AddWithValue("@preferred_height", dmlist[i].PreferredHeight);
                    command.Parameters.AddWithValue("@preferred_width", dmlist[i].PreferredWidth);
                    // Each insert reports its status through @error_code, which is read right
                    // after execution.
                    command.Parameters.AddWithValue("@error_code", 0).Direction = System.Data.ParameterDirection.Output;
                    command.ExecuteNonQuery();
                    errorCode = (EDBResult)command.Parameters["@error_code"].Value;

                    if (errorCode != EDBResult.OK)
                    {
                        // The first non-OK code rolls back everything, including the update and
                        // the delete, and ends the loop; that code is what the method returns.
                        command.Transaction.Rollback();
                        break;
                    }

                    command.Parameters.Clear();
                }

                // Commit runs only when every insert returned OK; after a rollback it must be
                // skipped.
                if (errorCode == EDBResult.OK)
                    command.Transaction.Commit();
            }
            catch (Exception)
            {
                // Any exception becomes UNKNOWN_ERROR rather than propagating. The rollback is
                // attempted, and a failure of the rollback itself is swallowed, which includes the
                // case where no transaction was ever started.
                errorCode = EDBResult.UNKNOWN_ERROR;
                try
                {
                    command.Transaction.Rollback();
                }
                catch { }
            }
            finally
            {
                // The connection is closed on every path, whether the transaction was committed or
                // rolled back.
                command.Connection.Close();
            }

            return errorCode;
        }

        /// <summary>
        /// Deletes a dashboard customization
        /// </summary>
        public EDBResult DeleteUserDashboardsCustomization(String sid, string dashboardName)
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            listParameters.AddInputParameter("@sid", SqlDbType.VarChar, sid);
            listParameters.AddInputParameter("@dashboardname", SqlDbType.VarChar, dashboardName);
            // The output parameter is added last, because the return value is read from the final
            // list entry; adding parameters after it would make the method read the wrong one.
            listParameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            // Execution.
            this.Execute_StoredProcedure("UmpDeleteUserDashboardsCustomization", listParameters);

            // Output.
            return (EDBResult)listParameters[listParameters.Count - 1].Value;
        }

        /// <summary>
        /// Function that creates default dashboard on the fly dynamically for first time login
        /// </summary>
        public bool CreateDefaultDashboardIfThereIsNoDashboardAtAll(String sid, string rolename)
        {
            List<SqlParameter> listParameters = new List<SqlParameter>()
            {
                new SqlParameter("@sid", sid),
                new SqlParameter("@rolename", rolename)
            };

            // Only the DashboardCreated column of the first row of the first table is read; the
            // procedure must return at least one row, or the indexer throws.
            string rr = DbHelper.ExecuteDataSet("CreateDefaultDashboardIfThereIsNoDashboardAtAll", listParameters).Tables[0].Rows[0]["DashboardCreated"].ToString();

            bool dashCreated = true;

            // The check is an exact, case-sensitive match on "YES". Any other text, such as "yes"
            // or an empty string from a NULL column, gives false.
            if(rr != "YES")
                dashCreated = false;

            return dashCreated;
        }


        /// <summary>
        /// Deletes a dashboard customization with the specified id
        /// </summary>
        public EDBResult DeleteUserDashboardsCustomizationByid(int id)
        {
            List<SqlParameter> listParameters = new List<SqlParameter>();

            listParameters.AddInputParameter("@id", SqlDbType.Int, id);

            // As in the delete by name, @error_code must remain the last parameter for the
            // final-entry read to work.
            listParameters.AddOutputParameter("@error_code", SqlDbType.Int, 0);

            // Execution.
            this.Execute_StoredProcedure("UmpDeleteUserDashboardsCustomizationById", listParameters);

            // Output.
            return (EDBResult)listParameters[listParameters.Count - 1].Value;
        }

        public int SetDashboardCustomization(Entities.DashboardCustomization dashboardCustomization, int? user_id, string rolename, int user_id_owner, string type_dashboard, int? zonetype_id, SqlTransaction tx = null)
        {
            // The incoming id is captured first, so the method can tell whether the output must be
            // read back.
            var idDashboardCustomization = dashboardCustomization.DashboardSettingsId;
            // An owner id of zero is rejected before any database work starts.
            if (user_id_owner == 0) throw new Exception("user_id_owner cannot be zero");
            DbHelper.RunTransaction((trans) =>
            {
                var parameters = new List<SqlParameter>();
                parameters.AddInputOutputParameter("@id", SqlDbType.Int, dashboardCustomization.DashboardSettingsId);
                parameters.Add(new SqlParameter("@dashboardName", dashboardCustomization.DashboardName));
                // Casting to object lets ?? fall back to DBNull.Value, so a null id is sent as SQL
                // NULL.
                parameters.Add(new SqlParameter("@user_id", (object)user_id ?? DBNull.Value));
                parameters.Add(new SqlParameter("@rolename", rolename));
                parameters.Add(new SqlParameter("@user_id_owner", user_id_owner));
                parameters.Add(new SqlParameter("@type_dashboard", type_dashboard));
                parameters.Add(new SqlParameter("@zonetype_id", (object)zonetype_id ?? DBNull.Value));
                DbHelper.ExecuteNonQuerySP(trans, "UmpSetDashboardsCustomization", parameters);
                // The output is read only for a new record. For example, an id of 0 returns
                // whatever the procedure writes into @id, such as 42, while an existing id of 7
                // returns 7 unchanged.
                if (idDashboardCustomization == 0)
                    idDashboardCustomization = int.Parse(parameters[0].Value.ToString());
            }, tx);
            return idDashboardCustomization;
        }
    }

    public class DashboardCustomizationMaterializator : DAL.Helpers.MaterializatorBase<Entities.DashboardCustomization>
    {
        protected override Entities.DashboardCustomization ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<Entities.DashboardCustomization>();
        }
    }
}
