/*
 * Records report executions in two steps: one call inserts a start entry and returns its database
 * id, and a later call uses that id to store the end time. Both calls go through the shared
 * ItemDAO instance and Execute_StoredProcedure, passing output parameters that the procedure
 * fills.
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
    public class ReportExecutionDataDAL : ItemDAO<ReportExecutionData, ReportDataMaterializator>
    {

        protected ReportExecutionDataDAL() : base() { }
        public static new ReportExecutionDataDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ReportExecutionDataDAL();
                }
                return _instance as ReportExecutionDataDAL;
            }
        }

        public int AddReportDataEntry(ReportExecutionData ReportData)
        {
            // if action type is don't log, user should be 0
            if (ReportData.ActionType == EReportDataActionType.DoNotLog || ReportData.ActionType == EReportDataActionType.DoNotSave ||
                ReportData.ActionType == EReportDataActionType.DoNotLogNoWait)
            {
                // This changes the caller's ReportExecutionData object, so User stays "0" after
                // the call for all three action types.
                ReportData.User = "0";
            }

            List<SqlParameter> parameters = new List<SqlParameter>();

            // @reportdata_id is sent in and read back out. It must stay first, because the new id
            // is read from parameters[0] at the end.
            parameters.AddInputOutputParameter("@reportdata_id", System.Data.SqlDbType.Int, ReportData.Id);
            parameters.AddInputParameter("@start_time", System.Data.SqlDbType.DateTime, ReportData.StartTime);
            parameters.AddInputParameter("@user_sid", System.Data.SqlDbType.VarChar, ReportData.User);
            parameters.AddInputParameter("@reportderivedtype_guid", System.Data.SqlDbType.UniqueIdentifier, ReportData.DerivedReportGuid);
            parameters.AddInputParameter("@operation_guid", System.Data.SqlDbType.UniqueIdentifier, ReportData.OperationGuid);
            parameters.AddInputParameter("@action_type", System.Data.SqlDbType.VarChar, ReportData.ActionType);
            parameters.AddInputParameter("@criteria_id", System.Data.SqlDbType.Int, ReportData.CriteriaId);
            // @errorcode must stay the last parameter added, since the check below reads it from
            // parameters[Count - 1].
            parameters.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpAddReportDataEntry", parameters);
            EDBResult result = (EDBResult)parameters[parameters.Count - 1].Value;
            // Any code other than SUCCESS throws with the enum name in the message, so a failed
            // insert returns no id.
            if (result != EDBResult.SUCCESS)
            {
                throw new Exception("Report data entry failed with error: " + result.ToString());
            }

            // return the report id
            return (int)parameters[0].Value;
        }

        public void SetReportDataEntryEndTime(int id, DateTime endTime)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();

            parameters.AddInputParameter("@reportdata_id", System.Data.SqlDbType.Int, id);
            parameters.AddInputParameter("@end_time", System.Data.SqlDbType.DateTime, endTime);
            parameters.AddOutputParameter("@errorcode", System.Data.SqlDbType.Int, 0);

            Execute_StoredProcedure("UmpSetReportDataEntryEndTime", parameters);
        }
    }
    public class ReportDataMaterializator : MaterializatorBase<ReportExecutionData>
    {
        protected override ReportExecutionData ReadSingleObject(DataReaderAdapter dataReader)
        {
            return dataReader.ReadObject<ReportExecutionData>();
        }
    }
}
