/*
 * Looks up report base types by id, by GUID or all at once through stored procedures, logging each
 * call at debug level. It also exposes the custom report base type, identified by a fixed GUID, as
 * a lazily loaded property. Rows are turned into ReportBaseType objects by
 * ReportBaseTypeMaterializator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Entities.Reports;
using Common;

namespace DAL.ReportDAL
{
    public class ReportBaseTypeDAL : ItemDAO<ReportBaseType, ReportBaseTypeMaterializator>
    {
        protected ReportBaseTypeDAL() : base() { }

        /// <summary>
        /// The GUID for the custom report base type
        /// </summary>
        public readonly static Guid CustomReportBaseTypeGUID = new Guid("70990690-3B50-478E-AF4C-DD7E5E390E3B");

        /// <summary>
        /// Created on first access, then reused on every later read.
        /// </summary>
        public static ReportBaseTypeDAL Instance
        {
            get
            {
                if (_instance == null)
                    _instance = new ReportBaseTypeDAL();
                return _instance as ReportBaseTypeDAL;
            }
        }
        private ReportBaseType _customReportBaseType;
        /// <summary>
        /// Loads by CustomReportBaseTypeGUID on first read and caches the result on this instance.
        /// If the lookup yields null, nothing is cached and the next read queries again.
        /// </summary>
        public ReportBaseType CustomReportBaseType
        {
            get
            {
                if (_customReportBaseType == null)
                {
                    _customReportBaseType = GetReportBaseTypeByGUID(CustomReportBaseTypeGUID);
                }
                return _customReportBaseType;
            }
        }

        public List<ReportBaseType> GetAllReportBaseTypes()
        {
            Log.Debug("GetAllReportBaseTypes - UmpSelectReportBaseTypes");
            // Calls the base overload that takes only the procedure name, so no parameters are
            // sent.
            return base.Execute_GetList("UmpSelectReportBaseTypes");
        }
        public ReportBaseType GetReportBaseTypeById(int reportBaseTypeId)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            sqlParams.AddInputParameter("@reportbasetype_id", SqlDbType.Int, reportBaseTypeId);
            Log.Debug("GetReportBaseTypeById - UmpSelectReportBaseTypeById id=" + reportBaseTypeId);
            return Execute_Get("UmpSelectReportBaseTypeById", sqlParams);
        }
        public ReportBaseType GetReportBaseTypeByGUID(Guid reportGUID)
        {
            List<SqlParameter> sqlParams = new List<SqlParameter>();
            // The GUID is sent typed as UniqueIdentifier to match the Guid value.
            sqlParams.AddInputParameter("@reportbasetype_guid", SqlDbType.UniqueIdentifier, reportGUID);
            Log.Debug("GetReportBaseTypeByGUID - UmpSelectReportBaseTypeByGuid: " + reportGUID);
            return Execute_Get("UmpSelectReportBaseTypeByGuid", sqlParams);
        }
    }


    /// <summary>
    /// Materializes a report base type from the data reader.
    /// </summary>
    public class ReportBaseTypeMaterializator : MaterializatorBase<ReportBaseType>
    {
        #region IMaterializator Members
        override protected ReportBaseType ReadSingleObject(DataReaderAdapter dataReader)
        {
            // Maps the current row to a ReportBaseType through the reader's generic ReadObject.
            return dataReader.ReadObject<ReportBaseType>();
        }
        #endregion
    }
}
