using Common;
using Entities;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace DAL.ReportDAL
{
    /// <summary>
    /// Summary description for criteriaMetadataDAL.
    /// The primary key for this DAL is the CriteriaMetadata Name attribute. All calls to Get<CriteriaMetadata> accept this Name.
    /// </summary>
    public class CriteriaMetadataDAL : ItemDAO<CriteriaMetadata, CriteriaMetadataMaterializator>
    {
        // public accessor for sersingleton
        public static new CriteriaMetadataDAL Instance
        {
            get
            {
                // instantiate singleton on first use
                if (CriteriaMetadataDAL._instance == null)
                {
                    CriteriaMetadataDAL._instance = new CriteriaMetadataDAL();
                }
                return (CriteriaMetadataDAL)CriteriaMetadataDAL._instance;
            }
        }


        public CriteriaMetadataDAL()
        {
        }

        /// <summary>CriteriaName is the stored procedure parameter we're lookning for.</summary>
        public CriteriaMetadata GetCriteriaByName(string criteriaName)
        {
            List<SqlParameter> inParams = new List<SqlParameter>();

            inParams.AddInputParameter("@criteria_name", System.Data.SqlDbType.VarChar, criteriaName);

            return Execute_Get("UmpSelectCriteriaByName", inParams);
        }


        /// <summary>
        /// Executes the stored proc, expecting all data to be nothing but the values we need.
        /// Such as a SP like UmpSelectOperatingSystemIdsInCollection, All this Dao needs if the SELECT needs a "Name" field to work.
        /// </summary>
        public List<string> GetCriteriaQualifiers(string qualifierProcName)
        {
            Log.Debug("GetCriteriaQualifiers enter");

            List<string> qualifiers = new List<string>();
            // Run SP which will return the qualfiers : 
            // 		Date Scheduled	        <-- "Date Scheduled" will be critera name
            // 		Week Of Year Scheduled
            // 		Month Scheduled
            // 		Hour of Day		        <-- "Hour of Day" will be qualifier name
            // The names come from the DB server and need to be passed back to the client exactly as is
            using (SqlConnection connection = DbHelper.GetConnection(null, "GetCriteriaQualifiers"))
            using (DataReaderAdapter dr = DbHelper.ExecuteReaderEx(connection, qualifierProcName, null))
            {
                while (dr.Read())
                {
                    qualifiers.Add(dr.GetString("Name"));
                }
            }
            Log.Debug("GetCriteriaQualifiers exit");
            return qualifiers;
        }

        /// <summary>
        /// Executes the stored proc, expecting all data to be nothing but the values we need, an Id and a Name values.
        /// Such as a SP like UmpSelectOperatingSystemIdsInCollection, All this Dao needs if the SELECT needs a "Name" field to work.
        /// </summary>
        public List<LookupItem> GetCriteriaLookupItems(string criteriaProcName, string qualifier, string filter, Dictionary<string, QueryCriteriaItem> scopingCriteria)
        {
            Log.Debug("GetCriteriaLookupItems enter");

            if (filter.Contains("'"))
            {
                filter = filter.Replace("'", "''");
            }

            filter = Utils.FormatForSqlLike(filter);
            string sql = criteriaProcName + " @qualifier = '" + qualifier?.Replace("'", "''") + "', @filter = '" + filter.ToLower() + "'";

            // run our SP which will return our fields
            List<LookupItem> results = new List<LookupItem>();
            using (SqlConnection connection = DbHelper.GetConnection(null, "GetCriteriaLookupItems"))
            using (DataReaderAdapter dr = new DataReaderAdapter(ExecuteStoredProcWithCriteria(connection, sql, "", scopingCriteria, null)))
            {
                while (dr.Read())
                {
                    LookupItem newResult = new LookupItem();

                    // You need to name Id as "Id" in your SELECT for it to be copied back with this DAO
                    if (dr.HasField("Id"))
                    {
                        newResult.Id = dr.GetInt32("Id");
                    }
                    else
                    {
                        newResult.Id = 0;
                    }

                    // Name and Description are required fields from our SP to send back to the client, if your SP doesn't have
                    //	this then you'll error below here
                    newResult.Name = dr.GetString("Name");

                    results.Add(newResult);
                }
            }
            Log.Debug("GetCriteriaLookupItems exit");

            return results;
        }


        /// <summary>For a given sql server connection, we run the stored procedure of the given name.
        /// Caller must always close and dispose this reader!</summary>
        /// <param name="connection"></param>
        /// <param name="storedProcName"></param>
        /// <param name="criteria"></param>
        /// <returns></returns>
        public SqlDataReader ExecuteStoredProcWithCriteria(SqlConnection connection, string storedProcName, string execSql, Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffsets = null, Dictionary<int, DateTime> toDatePerServer = null, int? commandTimeout = null)
        {
            Log.Debug("ExecuteStoredProcWithCriteria enter");

            string sqlBatch = MakeSqlBatchForRunningProcWithCriteria(storedProcName, execSql, criteria, timeZoneOffsets, toDatePerServer);

            // Execute the query synchronously here
            SqlDataReader reader = DbHelper.ExecuteReader(connection, sqlBatch, commandTimeout);

            Log.Debug("ExecuteStoredProcWithCriteria exit");

            return reader;
        }

        #region Async
        public SqlDataReader ExecuteStoredProcWithCriteriaAsyncAndWait(string storedProcName, string execSql, Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffsets,
            Dictionary<int, DateTime> timeZoneToDate, System.Threading.AutoResetEvent cancelEvent, out SqlConnection connection)
        {
            Log.Debug("ExecuteStoredProcWithCriteriaAsync enter");

            string sqlBatch = MakeSqlBatchForRunningProcWithCriteria(storedProcName, execSql, criteria, timeZoneOffsets, timeZoneToDate);

            SqlDataReader reader = DbHelper.ExecuteReaderAsyncAndWait(sqlBatch, cancelEvent, out connection);

            Log.Debug("ExecuteStoredProcWithCriteriaAsync exit");

            return reader;
        }
        #endregion

        public void ExecuteNonQueryWithCriteria(string storedProcName, Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffsets = null)
        {
            Log.Debug("ExecuteNonQueryWithCriteria enter");

            string sqlBatch = MakeSqlBatchForRunningProcWithCriteria(storedProcName, "", criteria, timeZoneOffsets);

            Log.Debug("ExecuteNonQueryWithCriteria: " + storedProcName + "\n" + sqlBatch.ToString());

            // Execute the query synchronously here
            using (SqlCommand cmd = DbHelper.CreateSqlCommand(DbHelper.GetConnection(null, "ExecuteNonQueryWithCriteria"), sqlBatch))
            {
                try
                {
                    cmd.Connection.Open();
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    cmd.Connection.Close();
                }
            }
            Log.Debug("ExecuteNonQueryWithCriteria exit");
        }


        /// <summary>
        /// Starts a batch to be run synchronously or asynchronously.
        /// CALLER MUST call MakeEndOfSqlBatchForRunningProcWithCriteria after appending the SP or exec SQL
        /// </summary>
        /// <param name="sqlBatch"></param>
        /// <param name="criteria"> the filter criteria</param>
        public void MakeStartOfSqlBatchForRunningProcWithCriteria(ref StringBuilder sqlBatch, Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffsets, string storedProcName, Dictionary<int, DateTime> toDateTimezone = null)
        {
            // set up our criteria temp table here 
            sqlBatch.AppendLine("CREATE TABLE #criteria");
            sqlBatch.AppendLine("( criterianame VARCHAR(256) COLLATE database_default, qualifier VARCHAR(255) COLLATE database_default, isnegated BIT, value_string VARCHAR(MAX) COLLATE database_default,value_bigint BIGINT, value_datetime DATETIME, value_bool BIT)");
            sqlBatch.AppendLine("CREATE TABLE #criteria_clients( client_id INT, isnegated BIT)");
            sqlBatch.AppendLine("CREATE NONCLUSTERED INDEX #IX_criteria_clients ON #criteria_clients (client_id) ");
            sqlBatch.AppendLine("CREATE TABLE #client_isnegated (isnegated BIT)");

            bool clientCriteria = false;
            bool clientIsNegated = false; // scoping criteria for client criteria and backupclient criteria
            if (criteria != null)
            {
                Dictionary<long, bool> clients = new Dictionary<long, bool>();
                foreach (KeyValuePair<string, QueryCriteriaItem> criteriaitem in criteria)
                {
                    //this is Array model, can have more than one value per key. just change the criteria name to whatever they pass in, and can call it.
                    for (int i = 0; criteriaitem.Value.Values != null && i < criteriaitem.Value.Values.Count; i++)
                    {
                        string criteriaName = (string.IsNullOrEmpty(criteriaitem.Value.Name) ? criteriaitem.Key : criteriaitem.Value.Name);

                        bool processedAsClientCriteria = false;
                        if (storedProcName == "UmpGetReportDataForAssetsByClientIdTabular"
                            || storedProcName == "UmpSaveItemsAssignedToClients"
                            || storedProcName == "GetReportDataForInProgressJobs")
                        {
                            processedAsClientCriteria = true;
                        }

                        if (processedAsClientCriteria)
                        {
                            if (criteriaName == "client_id" || criteriaName == "BackupClients")
                            {
                                if (criteriaitem.Value.IsNegated)
                                    clientIsNegated = true;
                                long clientid = 0;
                                if (criteriaitem.Value.Values[i].GetType().Name == "Int64")
                                    clientid = (long)criteriaitem.Value.Values[i];
                                else
                                    clientid = (int)criteriaitem.Value.Values[i];
                                clients[clientid] = clientIsNegated;
                                clientCriteria = true;
                                continue;
                            }
                        }

                        // returns a single INSERT for each value in criteriaValue
                        // This doesn't catch the __DELETED__ case, but that means this is an orphaned
                        // or hand edited .rpt file, since the client always adds a blank value in that case.
                        List<string> insertClause = FormatCriteriaByTypeSql(criteriaName, criteriaitem.Value.Qualifier,
                            criteriaitem.Value.IsNegated, criteriaitem.Value.Values[i], criteriaitem.Value.IsTextFilter, criteriaitem.Value.UseCsv, i + 1);

                        if (insertClause != null)
                        {
                            foreach (string line in insertClause)
                            {
                                sqlBatch.AppendLine(line);
                            }
                        }
                    }
                }
                //  When users select different environments for a given server it can produce the same client_id twice.
                if (clientCriteria)
                {
                    //need to add a table to hold the client is negated so we don't have to keep passing it in as a parameter
                    if (clientIsNegated)
                        sqlBatch.AppendLine("INSERT INTO #client_isnegated (isnegated) VALUES (1)");
                    else
                        sqlBatch.AppendLine("INSERT INTO #client_isnegated (isnegated) VALUES (0)");

                    StringBuilder clientsQuery = new StringBuilder();
                    clientsQuery.AppendLine("INSERT INTO #criteria_clients ");
                    bool unionAll = true;
                    foreach (KeyValuePair<long, bool> client in clients)
                    {
                        if (!unionAll)
                            clientsQuery.Append(" UNION ALL ");
                        else
                            unionAll = false;

                        clientsQuery.Append("SELECT ");
                        clientsQuery.Append(client.Key.ToString() + ", " + (client.Value ? "1" : "0"));
                    }
                    sqlBatch.AppendLine(clientsQuery.ToString());
                }
            }

            sqlBatch.AppendLine("CREATE TABLE #timezoneoffsets( datefromutc DATETIME, datetoutc DATETIME, timezoneoffset INT, server_id INT )");
            if (timeZoneOffsets != null)
            {
                for (int i = 0; i < timeZoneOffsets.Count; ++i)
                {
                    sqlBatch.AppendLine(FormatTimeZoneOffsetSql(timeZoneOffsets[i]));
                }
            }

            sqlBatch.AppendLine("CREATE TABLE #timezonetodate( timezone_id INT, todate DATETIME )");
            if (toDateTimezone != null)
            {
                // For the toDateTimezone dictionary, the key is a time zone ID and the value is a datetime.
                // Each item is a pair of a time zone ID and associated date-time, which will be the non-inclusive
                // end date/time for all time-bound queries run in reports targeting the machines whose time zone ID matched with the given ID.
                foreach (KeyValuePair<int, DateTime> tzToDate in toDateTimezone)
                {
                    sqlBatch.AppendLine(FormatTimezoneToDateSql(tzToDate));
                }
            }
        }

        /// <summary>
        /// We don't have to add a bunch of conditional code to detect the last
        /// SELECT in the batch when running synchronously with the query governor
        /// </summary>
        public void MakeEndOfSqlBatchForRunningProcWithCriteria(ref StringBuilder sqlBatch)
        {
            sqlBatch.AppendLine("DROP TABLE #criteria");
            sqlBatch.AppendLine("DROP TABLE #timezoneoffsets");
            sqlBatch.AppendLine("DROP TABLE #timezonetodate");
            sqlBatch.AppendLine("DROP TABLE #criteria_clients");
            sqlBatch.AppendLine("DROP TABLE #client_isnegated ");
        }

        /// <summary>
        /// Passing in filter would give it a Where clause, only used when executing a stored proc
        /// which happens to have no parameters besides @filter - if you need filter and other
        /// criteria then use the stored proc param list and pass in criteria there.
        /// </summary>
        public string MakeSqlBatchForRunningProcWithCriteria(string storedProcName, string execSql, Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffsets, Dictionary<int, DateTime> toDatePerServer = null)
        {
            StringBuilder sqlBatch = new StringBuilder();

            MakeStartOfSqlBatchForRunningProcWithCriteria(ref sqlBatch, criteria, timeZoneOffsets, storedProcName, toDatePerServer);

            // the SP might not have done a return at all - it might be an ExecuteNonQueryWithCriteria call
            if (string.IsNullOrEmpty(execSql))
            {
                sqlBatch.AppendLine(string.Format("EXEC {0}", storedProcName));
            }
            else
            {
                sqlBatch.AppendLine(execSql);
            }

            MakeEndOfSqlBatchForRunningProcWithCriteria(ref sqlBatch);

            string sqlString = sqlBatch.ToString();
            Log.Info("MakeSqlBatchForRunningProcWithCriteria returning:\n" + sqlString);

            return sqlString;
        }

        /// <summary>
        /// Temp tables in sql 2005 and on don't work with the prepared command object in ODBC(using {{ } and ? params per the Query Governor code) so we wrap all the commands in straight up "set" statements and inject them text style instead.
        /// </summary>
        private string DateTimeToTimeStamp(DateTime value)
        {
            return "{ts '" + value.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'}";
        }

        private string FormatTimeZoneOffsetSql(TimeZoneOffsetItem tzo)
        {
            string result = string.Format("INSERT INTO #timezoneoffsets (datefromutc , datetoutc , timezoneoffset , server_id) VALUES({0}, {1}, {2}, {3} )",
                DateTimeToTimeStamp(tzo.dateFromUtc),
                DateTimeToTimeStamp(tzo.dateToUtc),
                tzo.timezoneOffset,
                tzo.server_id);

            Log.Debug("FormatTimeZoneOffsetSql: " + result);
            return result;
        }

        private string FormatTimezoneToDateSql(KeyValuePair<int, DateTime> tzToDate)
        {
            string result = string.Format("INSERT INTO #timezonetodate (timezone_id, todate) VALUES({0}, {1})",
                tzToDate.Key,
                DateTimeToTimeStamp(tzToDate.Value));

            Log.Debug("FormatTimezoneToDateSql: " + result);
            return result;
        }

        /// <summary>The groupBy criteria will require extra attention, since the groupby type order is important</summary>
        private bool IsGroupByCriteria(string criteriaName)
        {
            return string.Compare(criteriaName, "groupby", true) == 0;
        }

        /// <summary>
        /// The stored procedures all read from #tmpSearchParams instead of using passed in params,
        /// so we need these simple insert statements.
        /// </summary>
        /// <returns>A list of strings to add to the batch string</returns>
        private List<string> FormatCriteriaItemIntoTempTableSql(string criteriaName, string qualifier, bool isNegated, string stringValue, long? bigintValue, DateTime? datetimeValue, bool? boolValue, bool isTextFilter, bool useCsv, int? groupByOrder = null)
        {
            List<string> sqlCriteriaInserts = new List<string>();
            // for half parametrized inserts :
            string insertString = @"INSERT INTO #criteria (criterianame, qualifier, isnegated, value_string, value_bigint, value_datetime, value_bool) VALUES('{0}', '{1}', {2}, {3}, {4}, {5}, {6})";

            // escape single quotes contained in our string.
            string stringValueX = stringValue;

            if (stringValueX != null)
            {
                stringValueX = stringValueX.Replace("'", "''");
            }

            string criteriaNameX = criteriaName?.Replace("'", "''");
            string qualifierX = qualifier?.Replace("'", "''");

            string isNegatedX = (isNegated) ? "1" : "0";

            string bigintValueX, datetimeValueX, boolValueX, stringIntValueX;
            if (!IsGroupByCriteria(criteriaName))
            {
                bigintValueX = (bigintValue.HasValue) ? bigintValue.Value.ToString() : "NULL";
            }
            else
            {
                // we have a bogus BigInt value in the case of a groupby
                bigintValueX = (groupByOrder.HasValue) ? groupByOrder.Value.ToString() : "NULL";
            }
            datetimeValueX = (datetimeValue.HasValue) ? DateTimeToTimeStamp(datetimeValue.Value) : "NULL";
            boolValueX = (boolValue.HasValue) ? ((boolValue.Value == false) ? "0" : "1") : "NULL";

            // fix up ascii wildcard characters so they won't conflict with the like which needs % and _
            // if you pass in text filter, and pass in csv, and use commas
            // then we must insert the rows into the criteria table
            // with the stringValue containing only the value without commas
            if (!isTextFilter && !useCsv)
            {
                // the useCsv checkbox overrides the caller because it's important that
                //	values with commas work properly.
                if (ReportConstants.csvTextFilterCriteria.Contains(criteriaName))
                {
                    // fix the text filter and csv values
                    isTextFilter = true;
                    useCsv = true;
                }
            }

            if (!isTextFilter)
            {
                stringIntValueX = (stringValueX != null) ? "'" + stringValueX + "'" : "NULL";
                sqlCriteriaInserts.Add(string.Format(insertString, criteriaNameX, qualifierX, isNegatedX, stringIntValueX, bigintValueX, datetimeValueX, boolValueX));
            }
            else
            {
                // our datasource isn't a punctuation sensitive list like OS or An AV manufacturer.

                if (!string.IsNullOrEmpty(stringValueX))
                {
                    // fix the sql server ascii wildcard characters and the * to mean %, per filename text filter
                    stringValueX = stringValueX.Replace("%", "&%").Replace("_", "&_").Replace('*', '%');

                    // If this is true we're processing something like 'Application Name' 
                    if (useCsv)
                    {
                        // With csv, we know it's allowable to fully split up the data - so we loop for each comma separated value we find
                        string[] valueCsvList = stringValueX.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                        if (valueCsvList != null)
                        {
                            foreach (string valueCsv in valueCsvList)
                            {
                                string trimmedValueCsv = valueCsv.Trim();
                                if (!string.IsNullOrEmpty(trimmedValueCsv))
                                {
                                    stringIntValueX = "'" + trimmedValueCsv + "'";
                                    sqlCriteriaInserts.Add(string.Format(insertString, criteriaNameX, qualifierX, isNegatedX, stringIntValueX, bigintValueX, datetimeValueX, boolValueX));
                                }
                            }
                        }
                    }
                    else
                    {
                        // process this like normal, it's a single value, not a comma grouping.
                        stringIntValueX = "'" + stringValueX + "'";
                        sqlCriteriaInserts.Add(string.Format(insertString, criteriaNameX, qualifierX, isNegatedX, stringIntValueX, bigintValueX, datetimeValueX, boolValueX));
                    }
                }
            }
            return sqlCriteriaInserts;
        }

        /// <summary>For a given back end insert funciton, we need to figure out the type to pass
        /// to it, that this class will expect</summary>
        private List<string> FormatCriteriaByTypeSql(string criteriaName, string qualifier, bool isNegated, object criteriaValue, bool isTextFilter, bool useCsv, int? groupByOrder = null)
        {
            switch (criteriaValue.GetType().FullName)
            {
                //System.String
                case "System.String":
                    return FormatCriteriaItemIntoTempTableSql(
                    criteriaName,
                    qualifier,
                    isNegated,
                    (string)criteriaValue,
                    null,
                    null,
                    null,
                    isTextFilter,
                    useCsv,
                    groupByOrder
                    );

                //System.Int32
                case "System.Int32":
                    return FormatCriteriaItemIntoTempTableSql(
                    criteriaName,
                    qualifier,
                    isNegated,
                    null,
                    (int?)criteriaValue,
                    null,
                    null,
                    isTextFilter,
                    useCsv
                    );

                //System.Int64
                case "System.Int64":
                    return FormatCriteriaItemIntoTempTableSql(
                    criteriaName,
                    qualifier,
                    isNegated,
                    null,
                    (long?)criteriaValue,
                    null,
                    null,
                    isTextFilter,
                    useCsv
                    );

                //System.DateTime
                case "System.DateTime":
                    return FormatCriteriaItemIntoTempTableSql(
                    criteriaName,
                    qualifier,
                    isNegated,
                    null,
                    null,
                    (DateTime?)criteriaValue,
                    null,
                    isTextFilter,
                    useCsv
                    );

                //System.Boolean
                case "System.Boolean":
                    return FormatCriteriaItemIntoTempTableSql(
                    criteriaName,
                    qualifier,
                    isNegated,
                    null,
                    null,
                    null,
                    (bool?)criteriaValue,
                    isTextFilter,
                    useCsv
                    );

                default:
                    string error = String.Format("ReportDAL FormatCriteriaItemIntoTempTableSql: Invalid value type '{0}' for criteria '{1}'.", criteriaValue.GetType().FullName, criteriaName);
                    Log.Error("FormatCriteriaByTypeSql exception: " + error);
                    throw new Exception(error);
            }
        }
    }
}
