/*
 * Reads report base types through stored procedures: all of them, one by numeric id, or one by
 * GUID, each logged at debug level before the call. A lazily filled CustomReportBaseType property
 * fetches the type for one fixed GUID on first use and keeps it for later calls. The materializer
 * below turns each reader row into a ReportBaseType by generic object mapping. Access goes through
 * the lazily created Instance.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SqlClient;

using Entities.Reports;

using Common;
using DbHelper = DAL.DBAdapter.DBAdapter;

namespace DAL.ReportDAL
{
    //Reports
    public class ReportBaseTypeDAL : ItemDAO<ReportBaseType, ReportBaseTypeMaterializator>
    {
        #region ctor
        protected ReportBaseTypeDAL()
        { }
        #endregion //ctor

        #region properties
        public static ReportBaseTypeDAL Instance
        {
            get {
                // Created once on first access and returned on every later call.
                if (_instance == null)
                    _instance = new ReportBaseTypeDAL();
                return (ReportBaseTypeDAL)_instance;
            }
        }

        public static readonly Guid CustomReportBaseTypeGUID = new Guid("70990690-3B50-478E-AF4C-DD7E5E390E3B");
        private ReportBaseType _customReportBaseType;
        public ReportBaseType CustomReportBaseType
        {
            get
            {
                // Looked up by CustomReportBaseTypeGUID on first use; if the lookup yields null,
                // the field stays null and the next access queries again.
                if (_customReportBaseType == null)
                    _customReportBaseType = GetReportBaseTypeByGUID(CustomReportBaseTypeGUID);

                return _customReportBaseType;
            }
        }

        #endregion //properties

        #region Stored procedure calls

        /// <summary>
        /// Returns all report base types
        /// </summary>
        /// <returns></returns>
        public List<Entities.Reports.ReportBaseType> GetAllReportBaseTypes()
        {
            Log.Debug("GetAllReportBaseTypes - UmpSelectReportBaseTypes");
            // Sends no parameters: the null argument is typed as a SqlParameter list.
            return Execute_GetList("UmpSelectReportBaseTypes", (List<SqlParameter>)null);
        }//GetAllReportBaseTypes

        /// <summary>
        /// Retrieves a report base type
        /// </summary>
        /// <param name="reportBaseTypeId">The ID of the report base type to retrieve.</param>
        /// <returns>A report base type object.</returns>
        public Entities.Reports.ReportBaseType GetReportBaseTypeById(int reportBaseTypeId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportbasetype_id", SqlDbType.Int, reportBaseTypeId);

            // Logged before the call, so the id is recorded even if the procedure call throws.
            Log.Debug(String.Concat("GetReportBaseTypeById - UmpSelectReportBaseTypeById id=", reportBaseTypeId));
            return Execute_Get("UmpSelectReportBaseTypeById", parameters);
        }

        /// <summary>
        /// Retrieves a report base type
        /// </summary>
        /// <param name="reportGUID">The global unique ID of the report base type to retrieve.</param>
        /// <returns>A report base type object.</returns>
        public Entities.Reports.ReportBaseType GetReportBaseTypeByGUID(Guid reportGUID)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            // SqlDbType.UniqueIdentifier sends the Guid as a SQL Server uniqueidentifier value.
            parameters.AddInputParameter("@reportbasetype_guid", SqlDbType.UniqueIdentifier, reportGUID);

            // As with the id lookup, the GUID is logged before the call so it appears even when
            // the call fails.
            Log.Debug(String.Concat("GetReportBaseTypeByGUID - UmpSelectReportBaseTypeByGuid: ", reportGUID));
            return Execute_Get("UmpSelectReportBaseTypeByGuid", parameters);
        }

        #endregion //Stored procedure calls
    } //ReportBaseTypeDAL

    #region ReportBaseTypeMaterializator
    public class ReportBaseTypeMaterializator : MaterializatorBase<ReportBaseType>
    {
        #region ItemMaterializator Members

        /// <summary>
        /// Builds one ReportBaseType from the reader's current row, leaving the column-to-property
        /// mapping to the generic ReadObject helper.
        /// </summary>
        protected override ReportBaseType ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportBaseType>();
        }

        #endregion
    } //ReportBaseTypeMaterializator
    #endregion //ReportBaseTypeMaterializator
}
