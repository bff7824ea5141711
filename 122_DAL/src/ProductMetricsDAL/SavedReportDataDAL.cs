/*
 * Stores saved report criteria records and looks them up by hash, id or operation guid. Lookups
 * return one entity through the base class's Execute_Get, with the materializator mapping the row.
 * Writes go through Execute_StoredProcedure and are checked against the @errorcode output,
 * throwing on any code other than SUCCESS. Adding a record returns the criteria id that the
 * procedure writes back.
 */
using Common;
using Common.Enums;
using Entities.ProductMetrics;
using Extensions;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace DAL.ProductMetricsDAL
{
    public class SavedReportCriteriaDAL : ItemDAO<SavedReportCriteria, SavedReportCriteriaMaterializator>
    {

        protected SavedReportCriteriaDAL() : base() { }
        /// <summary>
        /// As in the other DALs, _instance belongs to this closed ItemDAO type, so the cast back to
        /// SavedReportCriteriaDAL holds.
        /// </summary>
        public static new SavedReportCriteriaDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SavedReportCriteriaDAL();
                }
                return _instance as SavedReportCriteriaDAL;
            }
        }

        /// <summary>
        /// Execute_Get returns a single entity built by SavedReportCriteriaMaterializator from the
        /// procedure's result.
        /// </summary>
        public SavedReportCriteria GetSavedReportCriteriaByHash(string hashString)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@criteria_hash", System.Data.SqlDbType.VarChar, hashString);
            return Execute_Get("UmpGetSavedReportCriteriaByHash", parameters);
        }

        public SavedReportCriteria GetSavedReportCriteriaById(int criteria_id)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@criteria_id", System.Data.SqlDbType.Int, criteria_id);
            return Execute_Get("UmpGetSavedReportCriteriaById", parameters);
        }
        public int AddSavedReportCriteria(SavedReportCriteria criteria)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // @criteria_id goes in from the entity and comes back from the procedure. It is read
            // from parameters[0] after the call, so it must stay first.
            parameters.AddInputOutputParameter("@criteria_id", System.Data.SqlDbType.Int, criteria.CriteriaId);
            parameters.AddInputParameter("@criteria_hash", System.Data.SqlDbType.VarChar, criteria.CriteriaHash);
            parameters.AddInputParameter("@criteria", System.Data.SqlDbType.VarChar, criteria.CriteriaXML);
            parameters.AddInputParameter("@clean_criteria", System.Data.SqlDbType.VarChar, criteria.CleanCriteriaXML);
            parameters.AddInputParameter("@savedreport_name", System.Data.SqlDbType.VarChar, criteria.SavedReportName);

            // Added last so that the check below finds it at parameters[Count - 1].
            parameters.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
            
            Execute_StoredProcedure("UmpAddSavedReportCriteria", parameters);
            EDBResult result = (EDBResult)parameters[parameters.Count - 1].Value;

            if (result != EDBResult.SUCCESS)
            {
                throw new Exception("AddSavedReportCriteria: " + result.ToString());
            }

            // return the criteria Id
            return (int)parameters[0].Value;
        }

        public int UpdateSavedReportCriteria(string savedReportName, Guid operationGuid, string criteriaHash)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // Here @errorcode is added first, so the result is read from parameters[0], the
            // opposite position to AddSavedReportCriteria.
            parameters.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);
            parameters.AddInputParameter("@savedreport_name", System.Data.SqlDbType.VarChar, savedReportName);
            parameters.AddInputParameter("@criteria_hash", System.Data.SqlDbType.VarChar, criteriaHash);
            parameters.AddInputParameter("@operation_guid", System.Data.SqlDbType.UniqueIdentifier, operationGuid);

            Execute_StoredProcedure("UmpUpdateSavedReportCriteria", parameters);
            EDBResult result = (EDBResult)parameters[0].Value;

            if (result != EDBResult.SUCCESS)
            {
                throw new Exception("UmpUpdateSavedReportCriteria: " + result.ToString());
            }

            // This reads the @errorcode parameter again, so the value returned is the code that
            // just passed the SUCCESS check.
            return (int)parameters[0].Value;
        }

        public SavedReportCriteria GetSavedReportCriteriaByOperationGuid(Guid operationguid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@operationguid", System.Data.SqlDbType.UniqueIdentifier, operationguid);
            return Execute_Get("UmpGetSavedReportCriteriaByOperationGuid", parameters);
        }
    }
    public class SavedReportCriteriaMaterializator : MaterializatorBase<SavedReportCriteria>
    {
        /// <summary>
        /// Maps the current reader row onto a SavedReportCriteria through the generic ReadObject
        /// helper.
        /// </summary>
        protected override SavedReportCriteria ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<SavedReportCriteria>();
        }
    }
}
