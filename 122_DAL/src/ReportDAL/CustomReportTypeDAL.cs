/*
 * Stores, reads and deletes custom report types through stored procedures, using the ItemDAO base
 * and CustomReportTypeRawMaterializator to turn rows into CustomReportTypeRaw objects. Reads pass
 * the user SID and role along with the query. The bulk delete opens its own connection and
 * transaction so a batch of ids is removed together or not at all. Saving runs in two steps: the
 * type row is saved first, and its new id is then used to create or update a global default saved
 * report through SavedReportDAL.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using Common;
using Entities;
using Entities.Reports;
using Common.Enums;
using System.Xml.Linq;
using Extensions = Common.Extensions;


namespace DAL.ReportDAL
{
    public class CustomReportTypeDAL : ItemDAO<CustomReportTypeRaw, CustomReportTypeRawMaterializator>
    {
        protected CustomReportTypeDAL() { }

        /// <summary>
        /// Created on first access and kept in the static _instance slot reached through ItemDAO,
        /// then cast back to this class on each read.
        /// </summary>
        public static CustomReportTypeDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new CustomReportTypeDAL();
                }

                return (CustomReportTypeDAL)_instance;
            }
        }

        public List<CustomReportTypeRaw> GetCustomReportTypesList(string userSid, string role)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            // @user_sid is added as a plain SqlParameter, so its SQL type is inferred from the
            // string, unlike @role, which is set to VarChar explicitly.
            paramList.Add(new SqlParameter("@user_sid", userSid));
            paramList.AddInputParameter("@role", SqlDbType.VarChar, role);
            return this.Execute_GetList("UmpGetCustomReportTypesList", paramList);
        }

        public CustomReportTypeRaw GetCustomReportTypeById(int customreporttype_id, string userSid, string role)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@customreporttype_id", SqlDbType.Int, customreporttype_id);
            paramList.AddInputParameter("@role", SqlDbType.VarChar, role);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            return this.Execute_Get("UmpGetCustomReportTypeById", paramList);
        }

        public EDBResult DeleteCustomReportTypes(string userSid, string role, params int[] customreporttype_ids)
        {
            // Null or empty input returns dbFailure before any connection is opened.
            if (customreporttype_ids == null || customreporttype_ids.Length == 0)
            {
                return EDBResult.dbFailure;
            }
            EDBResult result = EDBResult.dbFailure;
            SqlCommand cmd = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "DeleteCustomReportTypes"), "UmpDeleteCustomReportTypeById");
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            cmd.Connection.Open();
            bool error = false;
            try
            {

                // One transaction covers every id, so a failure undoes the deletions already run;
                // for ids {3, 7, 9}, a non-success result for 7 rolls back 3, and 9 is never
                // tried.
                cmd.Transaction = cmd.Connection.BeginTransaction();
                for (int i = 0; i < customreporttype_ids.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@role", role);
                    cmd.Parameters.AddWithValue("@user_sid", userSid);
                    cmd.Parameters.AddWithValue("@customreporttype_id", customreporttype_ids[i]);
                    //Specify the output parameter
                    cmd.Parameters.AddWithValue("@error_code", 0).Direction = ParameterDirection.Output;
                    cmd.ExecuteNonQuery();
                    // The status is read from the last parameter, which is @error_code only
                    // because it is added last in each pass.
                    result = (EDBResult)cmd.Parameters[(cmd.Parameters.Count - 1)].Value;

                    if (result != EDBResult.dbSuccess)
                    { //there was an issue   
                        error = true;
                        break;
                    }

                    // Clearing after each successful pass lets the next id add the same parameter
                    // names again from an empty collection.
                    cmd.Parameters.Clear();

                }
                // A rollback error is swallowed so the exception below is the one raised, which
                // means the method returns only after every id succeeded.
                if (!error)
                {
                    cmd.Transaction.Commit();
                }
                else
                {
                    result = EDBResult.dbFailure;
                    try { cmd.Transaction.Rollback(); }
                    catch { }
                    throw new Exception("Could not delete custom report");
                }
            }
            finally
            {
                cmd.Connection.Close();
            }
            return result;

        }



        /// <summary>
        /// Saves a custom report type and its global default template report
        /// </summary>
        public KeyValuePair<int, EDBResult> SaveCustomReportType(CustomReportTypeRaw newReportType, string userSid, string userName, string role, bool overwrite, XElement metadata, XElement criteria)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            paramList.AddInputParameter("@reporttype_name", SqlDbType.VarChar, newReportType.customreporttype_name);
            paramList.AddInputParameter("@reporttype_sql", SqlDbType.VarChar, newReportType.customreporttype_sql);
            paramList.AddInputParameter("@accessSettings", SqlDbType.Int, newReportType.accessSettings);
            paramList.AddInputParameter("@user_sid", SqlDbType.VarChar, userSid);
            paramList.AddInputParameter("@user_name", SqlDbType.VarChar, userName);
            paramList.AddInputParameter("@shared_metadata", SqlDbType.Xml, metadata.ToString(SaveOptions.DisableFormatting));
            // The positional reads below depend on this order: @reporttype_id must stay second to
            // last and @errorcode last; the current id goes in and the saved id comes back.
            paramList.AddInputOutputParameter("@reporttype_id", SqlDbType.Int, newReportType.customreporttype_id);
            paramList.AddOutputParameter("@errorcode", SqlDbType.Int, 0); // add output param for error code
            // Logs the call as a T-SQL EXEC script with every argument value written inline.
            Log.Info("Calling: \nDECLARE @reporttype_idParam INT \nDECLARE @errorcodeParam INT \nEXEC UmpSaveCustomReportType \n@reporttype_name='"+ newReportType.customreporttype_name + "',\n@reporttype_sql='"+newReportType.customreporttype_sql + "',\n@accessSettings="+ newReportType.accessSettings + ",\n@user_sid='"+ userSid + "',\n@user_name='"+ userName + "',\n@shared_metadata='"+ metadata.ToString(SaveOptions.DisableFormatting) + "',\n@reporttype_id = @reporttype_idParam OUTPUT,\n@errorcode = @errorcodeParam OUTPUT\nSELECT @reporttype_idParam \nSELECT @errorcodeParam \n");
            
            
            this.Execute_StoredProcedure("UmpSaveCustomReportType", paramList);
            // A non-success code stops here with id 0, before the id is written back or any saved
            // report is touched.
            if ((EDBResult)(paramList[paramList.Count - 1].Value) != EDBResult.dbSuccess)
            {
                return new KeyValuePair<int, EDBResult>(0, (EDBResult)(paramList[paramList.Count - 1].Value));
            }
            int newCustomReportType_id = 0;
            newCustomReportType_id = (int)(paramList[paramList.Count - 2].Value);
            // The caller's object receives the saved id, which the lookup and the new report's
            // reportderivedtype_id below both use.
            newReportType.customreporttype_id = newCustomReportType_id;
            
            //type_id got saved successfully, so we know it is ok
            KeyValuePair<int, EDBResult> retVal = new KeyValuePair<int, EDBResult>(newCustomReportType_id, (EDBResult)(paramList[paramList.Count - 1].Value));
            
            
            SavedReportRaw sr = null;
            try
            {
                //see if we have one, based on alert name and report name - if we do, overwrite it!!
                sr = SavedReportDAL.Instance.GetSavedReportByName("Global^" + newReportType.customreporttype_name, newCustomReportType_id, null, null);
                if (sr != null)
                {
                    sr.access_settings = newReportType.accessSettings;
                }
            }
            catch 
            {
               //no big deal
            }



            // A found report keeps its identity and only gets new access settings and XML;
            // otherwise a new visible global default is built with no alerts and a fresh GUID.
            SavedReportRaw savedReportRaw = sr ?? new SavedReportRaw()
            {
                associated_alerts = 0,
                commandobject_id = 0,
                reportderivedtype_id = newCustomReportType_id,
                savedreport_id = 0,// if we don't set this, then it won't find it and update it, it will always create a new saved one
                savedreport_guid = Guid.NewGuid(),
                savedreport_name = newReportType.customreporttype_name,
                is_hidden = false,
                is_global_default = true,
                access_settings = newReportType.accessSettings,
            };


            // The criteria XML keeps its formatting, while the metadata was sent unformatted; a
            // null criteria throws here, after the type is already stored.
            savedReportRaw.savedreport_xml = criteria.ToString(SaveOptions.None);
            SavedReportDAL.Instance.SaveTemplateReport(savedReportRaw, userSid, role);
                      

            // The result reflects only the type save; an exception from SaveTemplateReport
            // propagates instead.
            return retVal;
        }
    }
}
