/*
 * Reads, deletes and saves custom report types through stored procedures, scoped by the caller's
 * SID and role. Reads go through the ItemDAO helpers and CustomReportTypeRawMaterializator.
 * Deletion opens its own connection so that a batch of ids runs in one transaction. Saving writes
 * the report type first, then uses the returned id to find or build the matching global default
 * saved report and stores the criteria XML on it through SavedReportDAL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities.Reports;
using Common;
using System.Data;
using System.Xml.Linq;
using System.Data.SqlClient;
using Common.Enums;
namespace DAL.ReportDAL
{
    public class CustomReportTypeDAL : ItemDAO<CustomReportTypeRaw, CustomReportTypeRawMaterializator>
    {
        protected CustomReportTypeDAL() : base() { }

        public static CustomReportTypeDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new CustomReportTypeDAL();
                return _instance as CustomReportTypeDAL;
            }
        }

        public List<CustomReportTypeRaw> GetCustomReportTypesList(string userSid, string role)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // This parameter is built with the SqlParameter constructor, so its SQL type is
            // inferred from the string, while @role is typed explicitly as VarChar.
            sqlParams.Add(new SqlParameter("@user_sid", userSid));
            sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
            return Execute_GetList("UmpGetCustomReportTypesList", sqlParams);
        }

        public CustomReportTypeRaw GetCustomReportTypeById(int customreporttype_id, string userSid, string role)
        {
            var sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@customreporttype_id", SqlDbType.Int, customreporttype_id);
            sqlParams.AddInputParameter("@role", SqlDbType.VarChar, role);
            sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return Execute_Get("UmpGetCustomReportTypeById", sqlParams);

        }

        /// <summary>
        /// Returns Fail without touching the database when no ids are given. Otherwise one command
        /// and one transaction cover every id: either all deletes commit and Success is returned,
        /// or a non-Success code rolls the batch back and an exception is thrown.
        /// </summary>
        public EDBResult DeleteCustomReportTypes(string userSid, string role, params int[] customreporttype_ids)
        {

            var result = EDBResult.Fail;
            if (customreporttype_ids == null || customreporttype_ids.Length == 0)
            {
                return result;
            }

            using (var conn = DbHelper.GetConnection(null, "DeleteCustomReportTypes"))
            {
                var cmd = DbHelper.CreateSqlCommand(conn, "UmpDeleteCustomReportTypeById", null);
                cmd.Connection.Open();
                var hasError = false;
                try
                {
                    cmd.Transaction = cmd.Connection.BeginTransaction();
                    for (int i = 0; i < customreporttype_ids.Length; i++)
                    {
                        cmd.Parameters.AddWithValue("@role", role);
                        cmd.Parameters.AddWithValue("@user_sid", userSid);
                        cmd.Parameters.AddWithValue("@customreporttype_id", customreporttype_ids[i]);
                        // @error_code must stay the last parameter added, because the next line
                        // reads the result from the final position.
                        cmd.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
                        cmd.ExecuteNonQuery();
                        result = (EDBResult)cmd.Parameters[cmd.Parameters.Count - 1].Value;
                        if (result != EDBResult.Success)
                        {
                            hasError = true;
                            // Example: for ids {5, 7, 9}, if 7 returns a non-Success code the loop
                            // stops, 9 is never sent, and the delete of 5 is undone by the
                            // rollback below.
                            break;
                        }
                        // Clearing after each successful call stops the next iteration from adding
                        // a second set of parameters with the same names.
                        cmd.Parameters.Clear();
                    } // end for loop
                    if (!hasError)
                    {
                        cmd.Transaction.Commit();
                    }
                    else
                    {
                        result = EDBResult.Fail;
                        try
                        {
                            // A failure during rollback is swallowed, so the exception thrown next
                            // is the one the caller sees.
                            cmd.Transaction.Rollback();
                        }
                        catch
                        {

                        }
                        throw new Exception("Could not delete custom report");
                    }

                }
                finally
                {
                    conn.Close();
                }
            }
            return result;
        }

        /// <summary>
        /// Create a new report type in SQL server from the passed data and save it.
        /// </summary>
        /// <returns>The id of the saved report type and the database result</returns>
        public KeyValuePair<int, EDBResult> SaveCustomReportType(CustomReportTypeRaw newReportType, string userSid, string userName, string role, bool overwrite, XElement metadata, XElement criteria)
        {
            // Outputs are read back by position, @errorcode as the last entry and @reporttype_id
            // as the one before it, so new parameters must be added before these two. A null
            // metadata throws before the save, and a null criteria throws only after the report
            // type has already been saved.
            var sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@reporttype_name", SqlDbType.VarChar, newReportType.customreporttype_name);
            sqlParams.AddInputParameter("@reporttype_sql", SqlDbType.VarChar, newReportType.customreporttype_sql);
            sqlParams.AddInputParameter("@accessSettings", SqlDbType.Int, newReportType.accessSettings);
            sqlParams.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            sqlParams.AddInputParameter("@user_name", SqlDbType.VarChar, userName);
            sqlParams.AddInputParameter("@shared_metadata", SqlDbType.Xml, metadata.ToString(SaveOptions.DisableFormatting));
            sqlParams.AddInputOutputParameter("@reporttype_id", SqlDbType.Int, newReportType.customreporttype_id);
            sqlParams.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            // Logs a T-SQL script mirroring this call, with the values inlined and both outputs
            // selected at the end.
            Log.Info("Calling: \n" + @"DECLARE @reporttype_idParam INT 
DECLARE @errorcodeParam INT 
EXEC UmpSaveCustomReportType 
@reporttype_name='" + newReportType.customreporttype_name + "'" +
",\n@reporttype_sql='" + newReportType.customreporttype_sql + "'" +
",\n@accessSettings=" + newReportType.accessSettings.ToString() +
",\n@user_sid='" + userSid + "'" +
",\n@user_name='" + userName + "'" +
",\n@shared_metadata='" + metadata.ToString(SaveOptions.DisableFormatting) + "'" +
",\n@reporttype_id = @reporttype_idParam OUTPUT" +
",\n@errorcode = @errorcodeParam OUTPUT" + @"
SELECT @reporttype_idParam 
SELECT @errorcodeParam 
");

            Execute_StoredProcedure("UmpSaveCustomReportType", sqlParams);
            // On any non-Success code the id is reported as 0 and no template report is written.
            if ((EDBResult)sqlParams[sqlParams.Count - 1].Value != EDBResult.Success)
            {
                return new KeyValuePair<int, EDBResult>(0, (EDBResult)sqlParams[sqlParams.Count - 1].Value);
            }

            //Changes for Bug 22078
            int reportTypeId = 0;
            // @reporttype_id is input-output: the current id goes in, and the id produced by the
            // procedure comes back here and is copied onto newReportType.
            reportTypeId = (int)sqlParams[sqlParams.Count - 2].Value;
            newReportType.customreporttype_id = reportTypeId;
            
            // The returned pair is fixed here, so the template save below cannot change it, though
            // an exception from that save still propagates.
            KeyValuePair<int, EDBResult> event_id_edbresult = new KeyValuePair<int, EDBResult>(reportTypeId, (EDBResult)sqlParams[sqlParams.Count - 1].Value);
            SavedReportRaw sr = null;
            try
            {
                // Looks up the report type name prefixed with Global^. A match has its access
                // settings synced to the report type, while any lookup exception is swallowed and
                // leaves sr null, which leads to creating a new report.
                sr = SavedReportDAL.Instance.GetSavedReportByName("Global^" + newReportType.customreporttype_name, newReportType.customreporttype_id, null, null);
                // If we're allowed to changed the report, this is a way to keep it in sync with the setting, because of #20644
                if (sr != null)
                {
                    sr.access_settings = newReportType.accessSettings;
                }
            }
            catch
            {

            }

            if (sr == null)
            {
                // The new template is a visible global default tied to the new report type id,
                // with id 0 and a fresh GUID.
                sr = new SavedReportRaw()
                {
                    associated_alerts = 0,
                    commandobject_id = 0,
                    reportderivedtype_id = reportTypeId,
                    savedreport_id = 0,
                    savedreport_guid = Guid.NewGuid(),
                    savedreport_name = newReportType.customreporttype_name,
                    is_hidden = false,
                    is_global_default = true,
                    access_settings = newReportType.accessSettings

                };
            }
            // Criteria keeps its formatting, unlike the metadata sent above.
            sr.savedreport_xml = criteria.ToString(SaveOptions.None);
            SavedReportDAL.Instance.SaveTemplateReport(sr, userSid, role);
            //End of Changes for Bug 22078
            return event_id_edbresult;
        }

    }

    public class CustomReportTypeRawMaterializator : MaterializatorBase<CustomReportTypeRaw>
    {
        #region IMaterializator Members
        /// <summary>
        /// Maps the current reader row to a CustomReportTypeRaw through the reader's generic
        /// ReadObject.
        /// </summary>
        override protected CustomReportTypeRaw ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<CustomReportTypeRaw>();
        }
        #endregion
    }
}
