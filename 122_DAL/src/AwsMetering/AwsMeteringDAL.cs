/*
 * Records and reads metering status for AWS and Azure through stored procedures, and lists stored
 * license keys with a direct query. The single instance lives in a nested holder class. The
 * procedure methods that write return a code taken from an @errorcode output parameter, which they
 * add last to their parameter lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Common;
using Common.Enums;
using DAL.DBAdapter;
using Entities.AwsMetering;

namespace DAL.AwsMetering
{
    public class AwsMeteringDAL : ItemDAO<AwsMeteringStatus, AwsMeteringStatusMaterializator>
    {
        private AwsMeteringDAL()
        {
        }

        /// <summary>
        /// The holder class's static field is created by the runtime's type initializer, which runs
        /// once, so every call returns the same object.
        /// </summary>
        public new static AwsMeteringDAL Instance
        {
            get
            {
                return AwsMeteringDalCreator.instance;
            }
        }

        public AwsMeteringStatus GetLastestAwsMeteringStatus()
        {
            Log.Debug("AwsMeteringDAL.GetLastestAwsMeteringStatus");
            List<SqlParameter> parameters = new List<SqlParameter>();

            // No parameters are sent, and the result is mapped through
            // AwsMeteringStatusMaterializator.
            return Execute_Get("GetLatestAwsMeteringStatus", parameters);
        }


        public EDBResult AddAwsMeteringStatus(DateTime startDatetime, DateTime startDatetimeLocal, int? requestId, int status, string message, int consecutiveFailures, string meteredKey)
        {
            Log.Debug("AwsMeteringDAL.AddAwsMeteringStatus");

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@startDatetime", SqlDbType.DateTime, startDatetime);
            parameters.AddInputParameter("@startDatetimeLocal", SqlDbType.DateTime, startDatetimeLocal);
            parameters.AddInputParameter("@status", SqlDbType.Int, status);
            parameters.AddInputParameter("@description", SqlDbType.VarChar, message);
            parameters.AddInputParameter("@consecutiveFailures", SqlDbType.Int, consecutiveFailures);
            parameters.AddInputParameter("@meteredKey", SqlDbType.VarChar, meteredKey);
            // A null requestId leaves @requestId out of the call entirely rather than passing a
            // database null.
            if (requestId.HasValue)
            {
                parameters.AddInputParameter("@requestId", SqlDbType.Int, requestId);
            }

            // @errorcode must remain the last parameter, because the return value is read from the
            // last list position.
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);

            Execute_StoredProcedure("AddAwsMeteringStatus", parameters);

            //Could be one of many errors, but if this returned nonsuccess we won't know here
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public EDBResult ScheduleAwsMeteringRequest(out int requestId, bool isAWS)
        {
            Log.Debug("AwsMeteringDAL.ScheduleAwsMeteringRequest");

            List<SqlParameter> parameters = new List<SqlParameter>();

            // @request_id is added first and @errorcode last, matching the indexes 0 and Count - 1
            // that are read after the call.
            parameters.AddOutputParameter("@request_id", SqlDbType.Int);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int);

            // isAWS picks the AWS procedure when true and the Azure one when false; both take the
            // same parameters.
            Execute_StoredProcedure(isAWS? "ScheduleAwsMeteringRequest" : "ScheduleAzureMeteringRequest", parameters);

            requestId = (int)parameters[0].Value;

            //Could be one of many errors, but if this returned nonsuccess we won't know here
            return (EDBResult)parameters[parameters.Count - 1].Value;
        }

        public Dictionary<string, string> GetAllLicenseKeys()
        {
            var output = new Dictionary<string, string>();
            // Style 121 renders start_datetime as yyyy-mm-dd hh:mi:ss.mmm text, which becomes the
            // dictionary key; rows with null or empty license keys are excluded.
            string query = "SELECT CONVERT(VARCHAR, start_datetime, 121) AS StartDatetime, license_key AS LicenseKey FROM license_metering WITH (NOLOCK) WHERE license_key IS NOT NULL AND LEN(license_key) > 0";

            using (var conn = DbHelper.GetConnection(null, "GetAllLicenseKeys"))
            {
                var reader = DbHelper.ExecuteReaderEx(conn, query);
                while (reader.Read())
                {
                    // Dictionary.Add throws if two rows share the same start time text.
                    output.Add(reader.GetString("StartDatetime"), reader.GetString("LicenseKey"));
                }
            }

            return output;
        }

        private class AwsMeteringDalCreator
        {
            internal static readonly AwsMeteringDAL instance = new AwsMeteringDAL();
        }
    }
}
