/*
 * Reads the parameter rows that belong to one shared report, mapped by
 * SharedReportParamRawMaterializator through the list execution of the ItemDAO base.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Entities;
using Entities.Reports;
using Extensions = Common.Extensions;


namespace DAL.ReportDAL
{
    public class SharedReportParamDAL : ItemDAO<SharedReportParamRaw, SharedReportParamRawMaterializator>
    {
        protected SharedReportParamDAL() { }

        /// <summary>
        /// Created on first access and kept in ItemDAO's static _instance slot, then cast back to
        /// this class.
        /// </summary>
        public static SharedReportParamDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SharedReportParamDAL();
                }

                return (SharedReportParamDAL)_instance;
            }
        }

        /// <summary>
        /// Get all the Shared report params for a given sharedreport_id
        /// </summary>
        public List<SharedReportParamRaw> GetAllSharedReportParams(int sharedReport_id)
        {
            List<SqlParameter> paramList = new List<SqlParameter>();
            // Uses the same @sharedReport_id parameter name and casing as SharedReportDAL's
            // single-report lookup.
            paramList.AddInputParameter("@sharedReport_id", SqlDbType.Int, sharedReport_id);
            return this.Execute_GetList("UmpGetSharedReportParamsById", paramList);
        }
    }
}
