/*
 * Handles data access for report definitions and report data in SQL Server. Metadata lookups go
 * through named stored procedures and come back as Report objects, raw DataSets or scalar output
 * parameters. Report runs are built as T-SQL batch text, and the criteria setup and teardown come
 * from CriteriaMetadataDAL. A report with a non-empty ReportCacheInterface first runs that
 * interface with three OUTPUT counts, which come back as the first result set before the report
 * rows; the same criteria dictionary is given one random CacheGuid entry, reused by later calls
 * that receive it. GetData loads results into a DataSet shaped by an XML schema and can serve or
 * store whole DataSets in a memory cache when the ReportMemcacheEnabled config parameter is
 * positive. The stream variants hand the batch to ReportStream instead.
 */
using Common;
using Common.Enums;
using Entities;
using Entities.Reports;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;


namespace DAL.ReportDAL
{
    /// <summary>
    /// Execute_GetList, Execute_Get and Execute_StoredProcedure come from the ItemDAO base, which
    /// is parameterised with Report and ReportMaterializator.
    /// </summary>
    public class ReportDAL : ItemDAO<Report, ReportMaterializator>
    {
        /// <summary>
        /// The constructor is protected, so callers reach the class through Instance; it builds the
        /// fixed GUID list passed to the MemCache that GetData consults.
        /// </summary>
        protected ReportDAL()
        {
            List<string> dscadenceReportsWithCache = new List<string>();
            dscadenceReportsWithCache.Add("F562DFCF-F85F-4dff-866C-E27B57ED9E58");
            dscadenceReportsWithCache.Add("544288A6-7E6D-459c-9F4B-6EDA6FA12131");
            dscadenceReportsWithCache.Add("0D430A58-87DE-4C43-89D4-1455CD358733");
            dscadenceReportsWithCache.Add("82DEADE2-9347-4EBA-93C5-292B942738B1");
            dscadenceReportsWithCache.Add("E928DB62-7C12-4c4f-B502-162BB592CE14");
            dscadenceReportsWithCache.Add("C7C8BDC4-DA66-4022-9116-FA734D01F16D");
            dscadenceReportsWithCache.Add("DC095541-645D-4828-957C-A6D80628F192");
            dscadenceReportsWithCache.Add("82B4D812-633D-44be-AE16-4BBF3B52B95E");
            dscadenceReportsWithCache.Add("ABE7E932-540E-4d45-85F2-172504074FD7");
            dscadenceReportsWithCache.Add("E3DA3AFB-A0BA-48b7-9C06-AC4E72C14E94");
            dscadenceReportsWithCache.Add("5B23722F-7FEE-434b-BAA7-8E208C20539A");
            dscadenceReportsWithCache.Add("61F73183-703D-4731-B13E-E04A321F20E0");
            dscadenceReportsWithCache.Add("77F5C958-A7BE-4570-8530-966D3264749A");
            dscadenceReportsWithCache.Add("FD74C3C4-FF9B-4038-BCBF-7895BF3D4925");
            dscadenceReportsWithCache.Add("2AE1A5A1-30AF-4943-AF3C-51E01299DC72");
            dscadenceReportsWithCache.Add("82A3F23A-2798-432A-BFE0-DAFAD7E093C8");
            dscadenceReportsWithCache.Add("A1BEB487-F81D-4320-92C6-969C8F1A196F");
            dscadenceReportsWithCache.Add("5B069A09-0D3F-4C92-8A89-6BF6A9BB67F1");
            dscadenceReportsWithCache.Add("AA1B7F60-7037-4ECA-A4F7-D8E138F6CED3");

            memCache = new MemCache(dscadenceReportsWithCache);
        }
        /// <summary>
        /// Creates the instance on first access and returns the same object afterwards; the stored
        /// reference is cast back to ReportDAL on each read.
        /// </summary>
        public static ReportDAL Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ReportDAL();
                }

                return (ReportDAL)_instance;
            }
        }
        /// <summary>
        /// Returns every derived report type under one base type id, as produced by
        /// UmpSelectReportDerivedTypesByReportBaseTypeId.
        /// </summary>
        public List<Report> GetReportListByReportTypeId(int reportBaseTypeId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportbasetype_id", SqlDbType.Int, reportBaseTypeId);
            Log.Debug("GetReportListByReportTypeId - UmpSelectReportDerivedTypesByReportBaseTypeId:" + reportBaseTypeId);
            return Execute_GetList("UmpSelectReportDerivedTypesByReportBaseTypeId", parameters);
        }
        /// <summary>
        /// Takes the same procedure and parameters as GetReportListByDashboardNameAsDataSet, but
        /// returns materialised Report objects instead of the raw tables.
        /// </summary>
        public List<Report> GetReportListByDashboardName(string name, string role)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@dashboard_name", SqlDbType.VarChar, name);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            return Execute_GetList("UmpSelectReportDerivedTypesByDashboardName", parameters);
        }
        /// <summary>
        /// Returns the untyped result of the same procedure, for callers that need columns the
        /// Report entity does not carry.
        /// </summary>
        public DataSet GetReportListByDashboardNameAsDataSet(string name, string role)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@dashboard_name", SqlDbType.VarChar, name);
            parameters.AddInputParameter("@role", SqlDbType.VarChar, role);
            return DbHelper.ExecuteDataSet("UmpSelectReportDerivedTypesByDashboardName", parameters);
        }
        public bool IsReportTabularType(Guid reportGuid)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.Add(new SqlParameter("@reportGuid", reportGuid));

            DataSet result = DbHelper.ExecuteDataSet("CheckIfReportIsTabularType", parameters);


            // Only the presence of rows matters, not their contents, so an empty first table means
            // the report is not tabular.
            bool value = result.Tables[0].Rows.Count > 0;
            return value;
        }

        public List<Report> GetReportDerivedTypes()
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            Log.Debug("GetReportDerivedTypes - UmpSelectReportDerivedTypes");
            return Execute_GetList("UmpSelectReportDerivedTypes", parameters);
        }

        /// <summary>
        /// Returns the single Report for the derived type GUID by way of the base class's
        /// Execute_Get.
        /// </summary>
        public Report GetReportByGUID(Guid reportGUID)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_guid", SqlDbType.UniqueIdentifier, reportGUID);
            Log.Debug("GetReportByGUID - UmpSelectReportDerivedTypeByGuid:" + reportGUID);
            return Execute_Get("UmpSelectReportDerivedTypeByGuid", parameters);
        }

        /// <summary>
        /// Looks up by integer id rather than by GUID and otherwise works like GetReportByGUID.
        /// </summary>
        public Report GetReportById(int reportId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, reportId);
            Log.Debug("GetReportById - UmpSelectReportDerivedTypeById:" + reportId);
            return Execute_Get("UmpSelectReportDerivedTypeById", parameters);
        }
        public int GetBaseTypeIdByDerivedType(int derivedtypeId)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@reportderivedtype_id", SqlDbType.Int, derivedtypeId);
            parameters.AddOutputParameter("@reportbasetype_id", SqlDbType.Int, 0);
            Log.Debug("GetBaseTypeIdByDerivedType - UmpGetBaseTypeIdByDerivedType:" + derivedtypeId);
            Execute_StoredProcedure("UmpGetBaseTypeIdByDerivedType", parameters);
            // The output parameter was added last, so the last slot holds @reportbasetype_id after
            // execution; adding another parameter after it would move this index. The direct int
            // cast needs the procedure to set a non-null value.
            return (int)parameters[parameters.Count - 1].Value;
        }

        public int SetCustomerViewForReporting(string customView)
        {
            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@customView", SqlDbType.VarChar, customView);
            parameters.AddOutputParameter("@errorcode", SqlDbType.Int, 0);
            Log.Debug("SetCustomerViewForReporting - UmpSetCustomViewForReporting: " + customView);
            Execute_StoredProcedure("UmpSetCustomViewForReporting", parameters);
            // Reads @errorcode from the last slot, following the same rule as
            // GetBaseTypeIdByDerivedType; the procedure decides the meaning of the returned code.
            return (int)parameters[parameters.Count - 1].Value;
        }

        static private DataSet CreateReportDataSet(Report report, XmlDocument dataSchema)
        {
            Log.Debug("CreateReportDataSet - enter");
            XmlNodeList tables = dataSchema.SelectNodes("*/DataSet/DataTable");

            // A schema with no DataTable nodes stops the run here, before any query is sent.
            if (tables.Count == 0)
            {
                string message = string.Format("Report data scheme or interface metadata is not properly defined for report '{0}'. Please verify reportinterface_metadata_xml column of zrfx_reportderivedtype table and reportdataschema_xml column of zrfx_reportdataschema.", report.Name);
                Log.Error("CreateReportDataSet - ERROR: " + message);
                throw new Exception(message);
            }

            DataSet dataSet = new DataSet();
            foreach (XmlNode table in tables)
            {
                DataTable dataTable = new DataTable(table.Attributes["Name"].Value);
                XmlNode tableColumns = table.SelectSingleNode("Columns");
                // Only the exact lowercase value "true" marks a table as dynamic; "True" falls
                // through to the fixed-column branch.
                if (tableColumns != null && tableColumns.Attributes != null && tableColumns.Attributes["Dynamic"] != null && tableColumns.Attributes["Dynamic"].Value == "true")
                {
                    dataTable.ExtendedProperties.Add("Dynamic", true);
                }
                else
                {
                    XmlNodeList columns = table.SelectNodes("Columns/Column");
                    foreach (XmlNode column in columns)
                    {
                        dataTable.Columns.Add(column.Attributes["Name"].Value, TypeFromMetadata(column.Attributes["Type"].Value));
                    }
                }
                dataSet.Tables.Add(dataTable);
            }

            return dataSet;
        }

        /// <summary>
        /// Stores a new random GUID string under "CacheGuid". Dictionary.Add throws if the key
        /// already exists, which is why every caller checks ContainsKey first.
        /// </summary>
        private void AddCacheGuidCriteria(Dictionary<string, QueryCriteriaItem> criteria)
        {
            QueryCriteriaItem cacheGuidVal = new QueryCriteriaItem();
            cacheGuidVal.Values.Add(Guid.NewGuid().ToString());
            criteria.Add("CacheGuid", cacheGuidVal);
        }

        /// <summary>
        /// Holds the three OUTPUT counts returned by a report's cache interface. GetData leaves
        /// each at -1 when no cache counts were read.
        /// </summary>
        public struct CacheInfo
        {
            public int RowCount;
            public int AnnotationsCount;
            public int SlaProfileCount;
        };

        /// <summary>
        /// Runs the cache interface and then UmpGetCachedReportGroups in one batch through
        /// ExecuteStoredProcWithCriteria, with the report's ReportInterface and criteria. The first
        /// result set carries the three counts and the second carries one group string per row. If
        /// the caller's criteria lack a CacheGuid, one is added to the caller's dictionary, so
        /// later calls with the same dictionary share it.
        /// </summary>
        public List<string> GetCachedReportGroups(Report report, Dictionary<string, QueryCriteriaItem> criteria, 
            List<TimeZoneOffsetItem> timeZoneOffset, Dictionary<int, DateTime> timeZoneToDate, out CacheInfo chi)
        {
            Log.Info("GetCachedReportGroups: " + report.Name);

            if (string.IsNullOrEmpty(report.ReportCacheInterface))
                throw new Exception(string.Format("GetCachedReportGroups: Report '{0}' does not support caching.", report.Name));

            StringBuilder sb = new StringBuilder();
            if (!criteria.ContainsKey("CacheGuid"))
            {
                AddCacheGuidCriteria(criteria);
            }

            sb.AppendLine("DECLARE @row_count INT");
            sb.AppendLine("DECLARE @annotation_count INT");
            sb.AppendLine("DECLARE @slaprofile_count INT");
            // With a cache interface named dbo.X, this line becomes "EXEC dbo.X @row_count OUTPUT,
            // @annotation_count OUTPUT, @slaprofile_count OUTPUT", and the SELECT that follows
            // returns those three variables as a one-row result set.
            sb.AppendLine(String.Format("EXEC {0} {1} OUTPUT, {2} OUTPUT, {3} OUTPUT",
                report.ReportCacheInterface, "@row_count", "@annotation_count", "@slaprofile_count"));
            sb.AppendLine("SELECT @row_count, @annotation_count, @slaprofile_count");

            sb.AppendLine(String.Format("EXEC UmpGetCachedReportGroups"));

            List<string> result = new List<string>();

            using (SqlConnection conn = DbHelper.GetConnection(null, "GetCachedReportGroups"))
            {
                using (SqlDataReader reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteria(conn, report.ReportInterface, sb.ToString(), criteria, timeZoneOffset, null))
                {
                    // The counts are cast straight to int, so the first row must exist and each
                    // column must hold a non-null INT.
                    reader.Read();
                    chi.RowCount = (int)reader[0];
                    chi.AnnotationsCount = (int)reader[1];
                    chi.SlaProfileCount = (int)reader[2];
                    // Moves past the count row to the result of UmpGetCachedReportGroups; the
                    // first column of each row is collected in order.
                    reader.NextResult();

                    while (reader.Read())
                    {
                        result.Add((string)reader[0]);
                    }
                }
            }
            return result;

        }

        /// <summary>
        /// Maps each report name to its derived type id. Dictionary.Add throws if the procedure
        /// returns the same name twice.
        /// </summary>
        public static Dictionary<string, int> GetUsageRollupReportInfo()
        {
            Dictionary<string, int> result = new Dictionary<string, int>();

            using (SqlConnection conn = DbHelper.GetConnection(null, "GetUsageRollupReportInfo"))
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                DataReaderAdapter reader = DbHelper.ExecuteReaderEx(conn,"UmpGetRollupReportsInfo", parameters);
                while (reader.Read())
                {
                    result.Add(reader.GetString("reportderivedtype_name"),
                        reader.GetInt32("reportderivedtype_id"));
                }
            }
            return result;
        }

        public static void RollupMetricsData()
        {
            using (SqlConnection conn = DbHelper.GetConnection(null, "RollupMetricsData"))
            {
                List<SqlParameter> parameters = new List<SqlParameter>();
                parameters.AddOutputParameter("@errorFound", SqlDbType.Int);

                DbHelper.ExecuteProcedure(conn, "pmReportDataRollup", parameters);
            }
        }

        /// <summary>
        /// Returns the integer first column of every row the procedure yields for the given cache
        /// GUID, in reader order. No rows gives an empty list.
        /// </summary>
        public List<int> GetCachedReportAnnotations(Guid cacheGuid)
        {
            Log.Debug("GetCachedReportAnnotations: ");


            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@cache_guid", SqlDbType.UniqueIdentifier, cacheGuid);

            List<int> result = new List<int>();
            using (SqlConnection conn = DbHelper.GetConnection(null, "GetCachedReportAnnotations"))
            {
                using (SqlDataReader reader = DbHelper.ExecuteReader(conn, "UmpGetCachedReportAnnotations", parameters))
                {
                    while (reader.Read())
                    {
                        result.Add(reader.GetInt32(0));
                    }
                }
            }
            return result;
        }


        public Dictionary<int, string> GetErrorSets()
        {
            Log.Debug("GetErrorSets: ");

            Dictionary<int, string> result = new Dictionary<int, string>();
            using (SqlConnection conn = DbHelper.GetConnection(null, "GetErrorSets"))
            {
                using (SqlDataReader reader = DbHelper.ExecuteReader(conn, "UmpGetErrorSets"))
                {
                    while (reader.Read())
                    {
                        // Assignment by indexer, not Add, so a repeated id keeps the last name
                        // read and does not throw.
                        result[reader.GetInt32(0)] = reader.GetString(1);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Works like GetCachedReportAnnotations but collects the string first column of
        /// UmpGetCachedReportSlaImpacts.
        /// </summary>
        public List<string> GetCachedReportSlaImpacts(Guid cacheGuid)
        {
            Log.Debug("GetCachedReportSlaImpacts: ");

            List<SqlParameter> parameters = new List<SqlParameter>();
            parameters.AddInputParameter("@cache_guid", SqlDbType.UniqueIdentifier, cacheGuid);

            List<string> result = new List<string>();
            using (SqlConnection conn = DbHelper.GetConnection(null, "GetCachedReportSlaImpacts"))
            {
                using (SqlDataReader reader = DbHelper.ExecuteReader(conn, "UmpGetCachedReportSlaImpacts", parameters))
                {
                    while (reader.Read())
                    {
                        result.Add(reader.GetString(0));
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Runs only the cache interface, with a single literal argument of 0; for a cache
        /// interface named dbo.X the text is "dbo.X 0". Nothing runs when criteria is null or the
        /// report has no cache interface. Unlike the other cache paths, no CacheGuid is added here.
        /// </summary>
        public void CacheReportData(Report report, Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffsets)
        {
            Log.Debug("ReportDAL CacheData: " + report.Name);
            if ((criteria != null) && !String.IsNullOrEmpty(report.ReportCacheInterface))
            {
                string sql = report.ReportCacheInterface + String.Format(" {0}", 0);
                CriteriaMetadataDAL.Instance.ExecuteNonQueryWithCriteria(sql, criteria, timeZoneOffsets);
            }
        }


        /// <summary>
        /// Cancellation is keyed by the operation GUID that the async stream methods pass to
        /// InitAsync.
        /// </summary>
        public bool CancelReport(Guid operationGuid)
        {
            Log.Info("CancelReport: " + operationGuid);
            return ReportStream.Cancel(operationGuid);
        }

        /// <summary>
        /// Builds the batch and stream synchronously, then awaits InitAsync with the operation GUID
        /// so that CancelReport can refer to this run.
        /// </summary>
        public async Task<ReportStream> GetReportDataStreamAsync(Report report, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid,
                                                           List<TimeZoneOffsetItem> timeZoneOffset, Dictionary<int, DateTime> timeZoneToDate)
        {
            var reportData = GetUninitalizedReportDataStream(report, criteria, timeZoneOffset, timeZoneToDate);
            await reportData.InitAsync(operationGuid);
            return reportData;
        }

        /// <summary>
        /// Builds the full batch in a fixed order: the criteria preamble from CriteriaMetadataDAL,
        /// XACT_ABORT, an index on #criteria, the optional cache block, the report call, then the
        /// criteria epilogue. A new connection and the batch text are passed to ReportStream, and
        /// InitAsync must be called before the stream is used.
        /// </summary>
        public ReportStream GetUninitalizedReportDataStream(Report report, Dictionary<string, QueryCriteriaItem> criteria,
                                                           List<TimeZoneOffsetItem> timeZoneOffset, Dictionary<int, DateTime> timeZoneToDate)
        {
            bool useCaching = !string.IsNullOrEmpty(report.ReportCacheInterface);

            if (useCaching && !criteria.ContainsKey("CacheGuid"))
            {
                AddCacheGuidCriteria(criteria);
            }

            StringBuilder sb = new StringBuilder();
            CriteriaMetadataDAL.Instance.MakeStartOfSqlBatchForRunningProcWithCriteria(
                ref sb, criteria, timeZoneOffset, report.ReportInterface, timeZoneToDate);

            // With XACT_ABORT ON, a runtime error in any statement aborts the whole batch instead
            // of continuing with the later statements.
            sb.AppendLine("SET XACT_ABORT ON");
            // This index needs the preamble to have already created the #criteria temp table with
            // a criterianame column, so it must come after
            // MakeStartOfSqlBatchForRunningProcWithCriteria.
            sb.AppendLine("CREATE NONCLUSTERED INDEX #ix_criterianame " +
                                 " ON #criteria( criterianame )");

            if (useCaching)
            {
                sb.AppendLine("-- cached report");
                sb.AppendLine("DECLARE @row_count INT");
                sb.AppendLine("DECLARE @annotation_count INT");
                sb.AppendLine("DECLARE @slaprofile_count INT");
                sb.AppendLine(String.Format("EXEC {0} {1} OUTPUT, {2} OUTPUT, {3} OUTPUT",
                    report.ReportCacheInterface, "@row_count", "@annotation_count", "@slaprofile_count"));
                sb.AppendLine("SELECT @row_count, @annotation_count, @slaprofile_count");
            }

            // Ordinary reports run through UmpRunReport with the interface name as its argument,
            // while custom reports put their interface text straight into the batch as SQL.
            if (report.ReportBaseTypeId != ReportBaseTypeDAL.Instance.CustomReportBaseType.Id)
            {
                sb.AppendLine(String.Format("EXEC UmpRunReport \"{0}\"",
                                            report.ReportInterface));
            }
            else
            {
                // When the Support$InCustomReports parameter equals TRUE in any letter case, the
                // custom SQL goes through CustomReportUtil.ProcessDollarValue first; otherwise it
                // is used as stored.
                string queryMetadata = (string.Equals(ConfigParamDAL.GetConfigParam("Support$InCustomReports"),
                    "TRUE", StringComparison.OrdinalIgnoreCase))
                                           ? CustomReportUtil.ProcessDollarValue(report.ReportInterface)
                                           :
                                               report.ReportInterface;
                sb.AppendLine(queryMetadata);
            }


            // The epilogue must come last so that it follows the report's result sets.
            CriteriaMetadataDAL.Instance.MakeEndOfSqlBatchForRunningProcWithCriteria(ref sb);

            Log.Info("GetReportDataStream: " + report.Name + "\r\n" + sb.ToString());

            return new ReportStream(DbHelper.GetConnection(null, "GetUninitalizedReportDataStream"), sb.ToString());
        }

        public async Task<ReportStream> GetPagedCriteriaDataStreamAsync(Report report, Dictionary<string, QueryCriteriaItem> criteria, Guid operationGuid,
                                                           List<TimeZoneOffsetItem> timeZoneOffset, Dictionary<int, DateTime> timeZoneToDate)
        {
            var reportData = GetUninitalizedPagedCriteriaDataStream(report, criteria, timeZoneOffset, timeZoneToDate);
            await reportData.InitAsync(operationGuid);
            return reportData;
        }

        /// <summary>
        /// Builds the same batch layout as GetUninitalizedReportDataStream, but every report here
        /// runs through RunPagedCriteriaReport and there is no custom-report branch.
        /// </summary>
        public ReportStream GetUninitalizedPagedCriteriaDataStream(Report report, Dictionary<string, QueryCriteriaItem> criteria,
                                                           List<TimeZoneOffsetItem> timeZoneOffset, Dictionary<int, DateTime> timeZoneToDate)
        {
            // strip off PagedCriteria. to get view name
            string reportViewName = report.ReportInterface.Replace("PagedCriteria.", "");

            // The stripped view name is used only in the final EXEC; the preamble still gets the
            // unstripped ReportInterface. For example, "PagedCriteria.vwUsage" becomes "vwUsage".
            bool useCaching = !string.IsNullOrEmpty(report.ReportCacheInterface);

            if (useCaching && !criteria.ContainsKey("CacheGuid"))
            {
                AddCacheGuidCriteria(criteria);
            }

            StringBuilder sb = new StringBuilder();
            CriteriaMetadataDAL.Instance.MakeStartOfSqlBatchForRunningProcWithCriteria(ref sb,
                criteria, timeZoneOffset, report.ReportInterface, timeZoneToDate);

            sb.AppendLine("SET XACT_ABORT ON");
            sb.AppendLine("CREATE NONCLUSTERED INDEX #ix_criterianame " +
                                 " ON #criteria( criterianame )");

            if (useCaching)
            {
                sb.AppendLine("-- cached report");
                sb.AppendLine("DECLARE @row_count INT");
                sb.AppendLine("DECLARE @annotation_count INT");
                sb.AppendLine("DECLARE @slaprofile_count INT");
                sb.AppendLine(String.Format("EXEC {0} {1} OUTPUT, {2} OUTPUT, {3} OUTPUT",
                    report.ReportCacheInterface, "@row_count", "@annotation_count", "@slaprofile_count"));
                sb.AppendLine("SELECT @row_count, @annotation_count, @slaprofile_count");
            }

            sb.AppendLine(String.Format("EXEC RunPagedCriteriaReport \"{0}\"", reportViewName));


            CriteriaMetadataDAL.Instance.MakeEndOfSqlBatchForRunningProcWithCriteria(ref sb);

            Log.Info("GetReportDataStream: " + report.Name + "\r\n" + sb.ToString());

            return new ReportStream(DbHelper.GetConnection(null, "GetUninitalizedPagedCriteriaDataStream"), sb.ToString());
        }

        /// <summary>
        /// Returns report data as a DataSet shaped by dataSchema. The schema is built first, so a
        /// bad schema fails before the cache or database is touched. A null criteria skips the
        /// query and returns the empty schema DataSet. Otherwise a memory-cache hit is returned as
        /// a copy; on a miss the batch is run through ExecuteStoredProcWithCriteriaAsyncAndWait
        /// with cancelEvent, and result sets are poured into the schema tables by position.
        /// </summary>
        public DataSet GetData(Report report, AutoResetEvent cancelEvent, XmlDocument dataSchema,
            Dictionary<string, QueryCriteriaItem> criteria, List<TimeZoneOffsetItem> timeZoneOffset,
            Dictionary<int, DateTime> timeZoneToDate, out CacheInfo chi)
        {
            DataSet ret = CreateReportDataSet(report, dataSchema);

            Log.Debug("GetData: " + report.Name);

            // Each out field must be assigned before the method returns, and -1 marks counts that
            // were not read because the report has no cache interface or the cache answered.
            chi.RowCount = -1;
            chi.AnnotationsCount = -1;
            chi.SlaProfileCount = -1;

            bool isMemCacheEnabled = false;
            string isMemAppconfig = ConfigParamDAL.GetConfigParam("ReportMemcacheEnabled");
            // The parameter must parse as an integer, because Convert.ToInt32 throws on text such
            // as "yes"; a missing or empty value leaves the memory cache off.
            if (!string.IsNullOrEmpty(isMemAppconfig) && Convert.ToInt32(isMemAppconfig) > 0)
                isMemCacheEnabled = true;

            SqlConnection conn = null;
            SqlDataReader reader = null;
            try
            {
                if (criteria != null)
                {
                    if (isMemCacheEnabled)
                    {
                        System.Data.DataSet memCached = memCache.FindDataSet(report.GUID, criteria);
                        if (memCached != null)
                        {
                            // Returns a copy so that callers who change the DataSet do not change
                            // the cached one.
                            return memCached.Copy();
                        }
                    }

                    bool useCaching = !string.IsNullOrEmpty(report.ReportCacheInterface);

                    StringBuilder sb = new StringBuilder();

                    if (useCaching)
                    {
                        if (!criteria.ContainsKey("CacheGuid"))
                        {
                            AddCacheGuidCriteria(criteria);
                        }
                        sb.AppendLine("DECLARE @row_count INT");
                        sb.AppendLine("DECLARE @annotation_count INT");
                        sb.AppendLine("DECLARE @slaprofile_count INT");
                        sb.AppendLine(String.Format("EXEC {0} {1} OUTPUT, {2} OUTPUT, {3} OUTPUT",
                            report.ReportCacheInterface, "@row_count", "@annotation_count", "@slaprofile_count"));
                        sb.AppendLine("SELECT @row_count, @annotation_count, @slaprofile_count");

                        // With caching on, an ordinary report's interface is run by name with EXEC
                        // after the cache block, and a custom report's interface is added as raw
                        // SQL.
                        if (report.ReportBaseTypeId != ReportBaseTypeDAL.Instance.CustomReportBaseType.Id)
                        {
                            sb.AppendLine(String.Format("EXEC {0}", report.ReportInterface));
                        }
                        else
                        {
                            sb.AppendLine(report.ReportInterface);
                        }
                    }
                    else
                    {
                        // Without caching, an ordinary report leaves the batch text empty and the
                        // call below receives the interface only through its first argument; a
                        // custom report still adds its SQL text.
                        if (report.ReportBaseTypeId == ReportBaseTypeDAL.Instance.CustomReportBaseType.Id)
                        {
                            sb.AppendLine(report.ReportInterface);
                        }
                    }

                    
                    // The helper returns the open connection through conn, so the finally block
                    // can close it once reading is done.
                    reader = CriteriaMetadataDAL.Instance.ExecuteStoredProcWithCriteriaAsyncAndWait(report.ReportInterface, sb.ToString(), 
                        criteria, timeZoneOffset, timeZoneToDate, cancelEvent, out conn);

                    if (useCaching)
                    {
                        // The cache block's SELECT is the first result set, so it is read and
                        // skipped here; the schema tables then line up with the report's own
                        // result sets.
                        reader.Read();
                        chi.RowCount = (int)reader[0];
                        chi.AnnotationsCount = (int)reader[1];
                        chi.SlaProfileCount = (int)reader[2];
                        reader.NextResult();
                    }

                    using (reader)
                    {
                        int index = 0;
                        // The loop is a do-while, so the current result set is loaded before
                        // NextResult is called. A result set with no rows still uses up one schema
                        // table.
                        do
                        {
                            // A result set with no matching schema table throws. Fewer result sets
                            // than tables leaves the trailing tables empty.
                            if (index >= ret.Tables.Count)
                            {
                                string message = string.Format("ReportBLL CheckDataSetStructure: The number of data tables returned by data interface for report '{0}' does not match the number of data tables described in interface metadata. Please verify reportinterface_metadata_xml column of zrfx_reportderivedtype table and reportdataschema_xml column of zrfx_reportdataschema.", report.Name);
                                Log.Error("GetData - ERROR: " + message);
                                throw new Exception(message);
                            }

                            DataTable retTable = ret.Tables[index];

                            if ((retTable.ExtendedProperties != null) && (retTable.ExtendedProperties["Dynamic"] != null) && (retTable.ExtendedProperties["Dynamic"].Equals(true)))
                            {
                                // Add columns dynamically to ret
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    string columnName = reader.GetName(i);
                                    string testColumnName = columnName;
                                    // Repeated reader names get numeric suffixes: a second "Id"
                                    // becomes "Id_1" and a third "Id_2". Suffixes stop at 999
                                    // tries, after which Columns.Add throws on the duplicate name.
                                    for (int j = 1; (j < 1000) && (retTable.Columns.Contains(testColumnName)); j++)
                                    {
                                        testColumnName = columnName + "_" + j;
                                    }

                                    retTable.Columns.Add(testColumnName, reader.GetFieldType(i));
                                }

                                while(reader.Read())
                                {
                                    DataRow newRow = retTable.NewRow();
                                    for(int i = 0; i < reader.FieldCount; i++)
                                    {
                                        // Values are copied by ordinal, so reader column i fills
                                        // column i of the table, which assumes the table held no
                                        // columns before this result set.
                                        newRow[i] = reader[i];
                                    }
                                    retTable.Rows.Add(newRow);
                                }
                            }
                            else
                            {
                                while (reader.Read())
                                {
                                    try
                                    {
                                        DataRow newRow = retTable.NewRow();
                                        foreach (DataColumn column in retTable.Columns)
                                        {
                                            // Fixed columns are matched to reader columns by
                                            // Caption, which defaults to the column name given in
                                            // the schema. Extra reader columns are ignored. A
                                            // missing column or a value that cannot convert to the
                                            // column type throws, and that exception is rethrown
                                            // with its message in the text.
                                            newRow[column] = reader[column.Caption];
                                        }
                                        retTable.Rows.Add(newRow);
                                    }
                                    catch (Exception ex)
                                    {
                                        throw new Exception("ReportDAL GetData: Invalid data for column \"" + ex.Message + "\" while loading from DataColumn to new row.\n" +
                                            "Check name and datatype of column in interface \"" + report.ReportInterface + "\" and verify that it matches \"" + ex.Message + "\" in dbo.zrfx_reportdataschema");
                                    }
                                }
                            }
                            index++;
                        } while (reader.NextResult());
                    }

                    if (reader != null)
                    {
                        reader.Close();
                    }
                }

                if (isMemCacheEnabled)
                {
                    // Stores the DataSet that is also returned to the caller; later hits get
                    // copies of it.
                    memCache.AddReport(report.GUID, criteria, ret);
                }
            }
            finally
            {
                // The finally block runs on every exit, including the early cache-hit return, when
                // reader and conn are still null and are skipped.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (conn != null)
                {
                    conn.Close();	
                    conn.Dispose();
                }
            }
            return ret;
        }

        /// <summary>
        /// Compares each row's value in column, cast to string, with the name of the enum value. A
        /// non-string, non-null cell makes the cast throw, and a null cell does not match.
        /// </summary>
        private bool ColumnContainsValue(DataColumn column, EStatusCode value)
        {
            for (int i = 0; i < column.Table.Rows.Count; i++)
            {
                if ((string)column.Table.Rows[i][column] == value.ToString())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Maps schema type names to CLR types regardless of case: "INT" gives Int32, "Int64" gives
        /// Int64 and "float" gives Single. Any other name, such as "decimal", logs and throws.
        /// </summary>
        private static Type TypeFromMetadata(string metadataTypeName)
        {
            string lowercaseType = metadataTypeName.ToLower();
            switch (lowercaseType)
            {
                case "string":
                    return typeof(string);
                case "int":
                    return typeof(Int32);
                case "int64":
                    return typeof(Int64);
                case "float":
                    return typeof(float);
                case "datetime":
                    return typeof(DateTime);
                case "bool":
                    return typeof(bool);
                default:
                    string message = "ReportDAL TypeFromMetadata: Invalid column type: " + metadataTypeName;
                    Log.Error("TypeFromMetadata exception: " + message);
                    throw new Exception(message);
            }
        }
        /// <summary>
        /// Assigned once in the constructor and read only by GetData.
        /// </summary>
        private MemCache memCache = null;
    }
}
